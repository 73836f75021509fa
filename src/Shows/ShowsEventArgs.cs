namespace ZenriVel.Tray.Shows;

/// <summary>
/// Carries the shows that were added, updated or removed.
/// </summary>
public sealed class ShowsEventArgs : EventArgs
{
    /// <summary>Creates the arguments for the given shows.</summary>
    public ShowsEventArgs(IEnumerable<Show> shows)
    {
        Shows = shows.ToList();
    }

    /// <summary>Creates the arguments for the given shows.</summary>
    public ShowsEventArgs(params Show[] shows)
        : this((IEnumerable<Show>)shows)
    {
    }

    /// <summary>Gets the shows concerned (updated shows are new instances).</summary>
    public IReadOnlyList<Show> Shows { get; }
}
