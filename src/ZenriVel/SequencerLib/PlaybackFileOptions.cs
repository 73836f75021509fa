namespace ZenriVel.SequencerLib;

/// <summary>What to build a player file from: one sequence file.</summary>
public sealed record PlaybackFileOptions(string SequenceFilepath)
{
    /// <summary>One option per distinct, non-blank sequence file, in the given order.</summary>
    public static IEnumerable<PlaybackFileOptions> ForShow(IEnumerable<string> sequenceFiles) =>
        sequenceFiles
            .Where(f => !string.IsNullOrWhiteSpace(f))
            .Distinct()
            .Select(f => new PlaybackFileOptions(f))
            .ToList();
}
