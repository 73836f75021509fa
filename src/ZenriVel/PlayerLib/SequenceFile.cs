using System.Text.Json;
using System.Text.Json.Serialization;

namespace ZenriVel.PlayerLib;

/// <summary>
/// A sequence file as written by the sequencer program and read here: its duration, its media
/// (audio) file if any, and its channel events. Stored as System.Text.Json.
/// </summary>
public sealed class SequenceFile
{
    private static readonly JsonSerializerOptions JsonOptions = new() { WriteIndented = true };

    /// <summary>Gets or sets the length of the sequence.</summary>
    [JsonRequired]
    public TimeSpan Duration { get; set; }

    /// <summary>
    /// Gets or sets the media file played with the sequence (musical sequences), or null for an
    /// animation sequence. A relative path is relative to the sequence file's folder.
    /// </summary>
    public string? MediaFile { get; set; }

    /// <summary>Gets or sets the channel events, each setting one channel to a level for a time.</summary>
    public List<SequenceEvent> Events { get; set; } = new();

    /// <summary>Gets whether the sequence has a media file (a musical sequence).</summary>
    [JsonIgnore]
    public bool HasMedia => !string.IsNullOrWhiteSpace(MediaFile);

    /// <summary>
    /// Reads a sequence file.
    /// </summary>
    /// <exception cref="IOException">The file cannot be read.</exception>
    /// <exception cref="InvalidDataException">The file is not a sequence file.</exception>
    public static SequenceFile Load(string path)
    {
        var json = File.ReadAllText(path);
        SequenceFile? file;
        try
        {
            file = JsonSerializer.Deserialize<SequenceFile>(json, JsonOptions);
        }
        catch (JsonException x)
        {
            throw new InvalidDataException($"'{path}' is not a sequence file: {x.Message}", x);
        }

        if (file is null || file.Duration < TimeSpan.Zero)
        {
            throw new InvalidDataException($"'{path}' is not a sequence file.");
        }

        file.Events ??= new();
        return file;
    }

    /// <summary>Writes this sequence to a file.</summary>
    public void Save(string path)
    {
        File.WriteAllText(path, JsonSerializer.Serialize(this, JsonOptions));
    }

    /// <summary>
    /// Returns the full path of the media file, resolving a relative path against the folder of
    /// <paramref name="sequenceFilepath"/>; null when the sequence has no media.
    /// </summary>
    public string? GetMediaFilepath(string sequenceFilepath)
    {
        if (!HasMedia)
        {
            return null;
        }

        if (Path.IsPathRooted(MediaFile))
        {
            return MediaFile;
        }

        var folder = Path.GetDirectoryName(Path.GetFullPath(sequenceFilepath)) ?? string.Empty;
        return Path.GetFullPath(Path.Combine(folder, MediaFile!));
    }
}

/// <summary>
/// One channel event of a sequence: from <see cref="Start"/> until <see cref="End"/> the channel
/// (network, unit, channel) is at <see cref="Level"/>.
/// </summary>
public sealed class SequenceEvent
{
    /// <summary>Gets or sets the network number.</summary>
    public int Network { get; set; }

    /// <summary>Gets or sets the unit (controller) id on the network.</summary>
    public int Unit { get; set; }

    /// <summary>Gets or sets the channel on the unit (1-based).</summary>
    public int Channel { get; set; }

    /// <summary>Gets or sets when the event starts, from the start of the sequence.</summary>
    public TimeSpan Start { get; set; }

    /// <summary>Gets or sets when the event ends, from the start of the sequence.</summary>
    public TimeSpan End { get; set; }

    /// <summary>Gets or sets the level, 0 (off) to 255 (full).</summary>
    public byte Level { get; set; }
}
