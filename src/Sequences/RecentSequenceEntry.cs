namespace ZenriVel.Tray.Sequences;

/// <summary>
/// A recently used sequence file.
/// </summary>
public sealed class RecentSequenceEntry
{
    /// <summary>Creates an entry for a file last written at <paramref name="lastWriteTime"/>.</summary>
    public RecentSequenceEntry(string fullPath, DateTime lastWriteTime)
    {
        FullPath = fullPath;
        LastWriteTime = lastWriteTime;
    }

    /// <summary>Gets the full path of the sequence file.</summary>
    public string FullPath { get; }

    /// <summary>Gets when the file was last written.</summary>
    public DateTime LastWriteTime { get; }

    /// <summary>Gets the file name without folder and extension.</summary>
    public string Name => Path.GetFileNameWithoutExtension(FullPath);

    /// <inheritdoc />
    public override string ToString() => $"{Name} ({FullPath})";
}
