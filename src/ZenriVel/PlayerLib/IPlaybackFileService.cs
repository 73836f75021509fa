using ZenriVel.SequencerLib;

namespace ZenriVel.PlayerLib;

/// <summary>Builds the player files of sequences in the background.</summary>
public interface IPlaybackFileService
{
    /// <summary>
    /// Starts building the player file of one sequence, or returns the job already running for
    /// the same sequence file.
    /// </summary>
    PlaybackFileCreateJob GetOrAddPlaybackFileCreateJob(PlaybackFileOptions options);
}
