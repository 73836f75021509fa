namespace ZenriVel.Tray.Shows;

/// <summary>
/// State of a backup or package run.
/// </summary>
public enum ProcessStatus
{
    /// <summary>Running.</summary>
    Processing,

    /// <summary>Finished successfully.</summary>
    Completed,

    /// <summary>Stopped by an error.</summary>
    Failed,

    /// <summary>Stopped by the user.</summary>
    Cancelled,
}

/// <summary>
/// Reports the status of a backup or package run for a show.
/// </summary>
public sealed class EventArgsProcessingShow : EventArgs
{
    /// <summary>Creates the arguments.</summary>
    public EventArgsProcessingShow(Show? show, ProcessStatus status)
    {
        Show = show;
        Status = status;
    }

    /// <summary>Gets the show being processed.</summary>
    public Show? Show { get; }

    /// <summary>Gets the status of the run.</summary>
    public ProcessStatus Status { get; }
}
