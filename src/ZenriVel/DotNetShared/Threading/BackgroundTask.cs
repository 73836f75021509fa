namespace ZenriVel.DotNetShared.Threading;

/// <summary>
/// Work running in the background, with a title for the user and its progress reports.
/// </summary>
public class BackgroundTask
{
    public BackgroundTask(string title, string description, Task task, Progress<BackgroundTaskProgress> progress)
    {
        Title = title;
        Description = description;
        Task = task;
        TaskProgress = progress;
    }

    public string Title { get; }

    public string Description { get; }

    /// <summary>The running work.</summary>
    public Task Task { get; }

    /// <summary>Progress reports of the work; subscribe to its ProgressChanged event.</summary>
    public Progress<BackgroundTaskProgress> TaskProgress { get; }
}
