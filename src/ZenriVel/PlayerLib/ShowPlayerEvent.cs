namespace ZenriVel.PlayerLib;

/// <summary>Immutable show event; <see cref="Empty"/> stands for "no show".</summary>
public sealed record ShowPlayerEvent(string? Filepath, string Name, DateTime? StartTime, DateTime? EndTime) : IShowPlayerEvent
{
    /// <summary>The event meaning "no show".</summary>
    public static ShowPlayerEvent Empty { get; } = new(null, string.Empty, null, null);

    /// <summary>True when this event names a show file.</summary>
    public bool IsEmpty => string.IsNullOrEmpty(Filepath);

    public override string ToString() => IsEmpty ? string.Empty : Name;
}
