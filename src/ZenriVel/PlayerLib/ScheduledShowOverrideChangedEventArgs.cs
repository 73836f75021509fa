/*
 * Carries the overrides of one change, copied into a new list when built, so later changes to the
 * source leave it as it was.
 */
namespace ZenriVel.PlayerLib;

/// <summary>The overrides added, updated or removed.</summary>
public sealed class ScheduledShowOverrideChangedEventArgs : EventArgs
{
    public ScheduledShowOverrideChangedEventArgs(IEnumerable<ScheduledShowOverride> overrides)
    {
        Overrides = overrides.ToList();
    }

    public IReadOnlyList<ScheduledShowOverride> Overrides { get; }
}
