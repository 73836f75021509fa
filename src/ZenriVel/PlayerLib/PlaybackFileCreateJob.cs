using ZenriVel.SequencerLib;

namespace ZenriVel.PlayerLib;

/// <summary>A running build of one sequence's player file.</summary>
public sealed class PlaybackFileCreateJob
{
    public PlaybackFileCreateJob(PlaybackFileOptions options, Progress<double> progress, Task<PlaybackFileCreateResult> createTask)
    {
        Options = options;
        Progress = progress;
        CreateTask = createTask;
    }

    public PlaybackFileOptions Options { get; }

    /// <summary>Reports 0..100 as the build goes on.</summary>
    public Progress<double> Progress { get; }

    /// <summary>Completes with the result of the build.</summary>
    public Task<PlaybackFileCreateResult> CreateTask { get; }
}
