namespace ZenriVel.DotNetShared.Threading;

/// <summary>
/// Tracks background tasks: a task is running from <see cref="Add"/> until its work ends.
/// </summary>
public sealed class BackgroundTaskManager : IBackgroundTaskManager
{
    private readonly List<BackgroundTask> _running = new();
    private readonly object _lock = new();

    public event EventHandler<BackgroundTask>? TaskAdded;

    public event EventHandler<BackgroundTask>? TaskCompleted;

    /// <summary>A copy of the running tasks, safe to enumerate while tasks end.</summary>
    public IEnumerable<BackgroundTask> RunningTasks
    {
        get
        {
            lock (_lock)
                return _running.ToArray();
        }
    }

    public void Add(BackgroundTask task)
    {
        ArgumentNullException.ThrowIfNull(task);
        lock (_lock)
        {
            if (_running.Contains(task))
                return;
            _running.Add(task);
        }
        TaskAdded?.Invoke(this, task);
        // The continuation runs however the work ends, so a failed task is not left as running.
        task.Task.ContinueWith(_ => Complete(task), TaskScheduler.Default);
    }

    private void Complete(BackgroundTask task)
    {
        lock (_lock)
        {
            if (!_running.Remove(task))
                return;
        }
        TaskCompleted?.Invoke(this, task);
    }
}
