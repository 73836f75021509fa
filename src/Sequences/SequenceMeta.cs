namespace ZenriVel.Tray.Sequences;

/// <summary>Meta data of one sequence file.</summary>
public sealed record SequenceMeta(string Filepath, TimeSpan Duration, string? MediaFilepath, bool IsValid)
{
    /// <summary>Meta of a file that could not be read.</summary>
    public static SequenceMeta Invalid(string filepath) => new(filepath, TimeSpan.Zero, null, false);
}
