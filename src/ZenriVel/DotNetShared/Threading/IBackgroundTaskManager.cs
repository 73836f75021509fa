namespace ZenriVel.DotNetShared.Threading;

/// <summary>
/// Keeps track of the background tasks that are running.
/// </summary>
public interface IBackgroundTaskManager
{
    /// <summary>Raised when a task is added.</summary>
    event EventHandler<BackgroundTask> TaskAdded;

    /// <summary>Raised when a task has ended (finished, failed or cancelled).</summary>
    event EventHandler<BackgroundTask> TaskCompleted;

    /// <summary>The tasks added and not yet ended.</summary>
    IEnumerable<BackgroundTask> RunningTasks { get; }

    /// <summary>Tracks the task until it ends.</summary>
    void Add(BackgroundTask task);
}
