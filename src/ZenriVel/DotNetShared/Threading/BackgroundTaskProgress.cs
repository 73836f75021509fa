namespace ZenriVel.DotNetShared.Threading;

/// <summary>
/// One progress report of a background task.
/// </summary>
public class BackgroundTaskProgress
{
    public BackgroundTaskProgress(double percentComplete, string description)
    {
        PercentComplete = percentComplete;
        Description = description;
    }

    /// <summary>0 to 100.</summary>
    public double PercentComplete { get; }

    /// <summary>What the task is doing now.</summary>
    public string Description { get; }
}
