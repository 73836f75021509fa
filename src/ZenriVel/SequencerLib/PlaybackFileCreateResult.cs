/*
 * Records how one player-file build ended; each factory fills either the output path or the error,
 * and Succeeded checks only whether Error is null.
 */
namespace ZenriVel.SequencerLib;

/// <summary>Outcome of building one sequence's player file.</summary>
public sealed record PlaybackFileCreateResult(string SequenceFilepath, string? PlaybackFilepath, string? Error)
{
    public bool Succeeded => Error is null;

    public static PlaybackFileCreateResult Success(string sequenceFilepath, string playbackFilepath) =>
        new(sequenceFilepath, playbackFilepath, null);

    public static PlaybackFileCreateResult Failure(string sequenceFilepath, string error) =>
        new(sequenceFilepath, null, error);
}
