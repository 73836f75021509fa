using System.Text.Json.Serialization;
using CommunityToolkit.Mvvm.ComponentModel;
using ZenriVel.PlayerLib;

namespace ZenriVel.Tray.Shows;

/// <summary>
/// One entry of a <see cref="Playlist"/>: a sequence file. Equality stays by reference, because
/// the playlist editor finds, removes and moves the selected instance and the same file may be
/// listed twice; compare contents with <see cref="ValueEquals"/>.
/// </summary>
public sealed class Sequence : ObservableObject, IComparable<Sequence>
{
    private string _filepath = string.Empty;
    private TimeSpan? _duration;
    private string? _mediaFilepath;
    private string? _loadError;

    /// <summary>Creates an empty entry (for serializers).</summary>
    public Sequence()
    {
    }

    /// <summary>Creates an entry for a sequence file.</summary>
    public Sequence(string filepath)
    {
        _filepath = filepath;
    }

    /// <summary>Copies an entry, with its meta information.</summary>
    public Sequence(Sequence other)
    {
        _filepath = other._filepath;
        _duration = other._duration;
        _mediaFilepath = other._mediaFilepath;
        _loadError = other._loadError;
    }

    /// <summary>Gets or sets the path of the sequence file.</summary>
    public string Filepath
    {
        get => _filepath;
        set
        {
            if (SetProperty(ref _filepath, value ?? string.Empty))
            {
                OnPropertyChanged(nameof(Name));
            }
        }
    }

    /// <summary>Gets the file name without its folder and extension.</summary>
    [JsonIgnore]
    public string Name => Path.GetFileNameWithoutExtension(Filepath);

    /// <summary>Gets the duration read by <see cref="RefreshMetaInformation"/>, or null when unknown.</summary>
    [JsonIgnore]
    public TimeSpan? Duration
    {
        get => _duration;
        private set => SetProperty(ref _duration, value);
    }

    /// <summary>Gets the full path of the sequence's media file, or null (animation or unknown).</summary>
    [JsonIgnore]
    public string? MediaFilepath
    {
        get => _mediaFilepath;
        private set
        {
            if (SetProperty(ref _mediaFilepath, value))
            {
                OnPropertyChanged(nameof(IsMusical));
            }
        }
    }

    /// <summary>Gets whether the sequence has a media file.</summary>
    [JsonIgnore]
    public bool IsMusical => MediaFilepath is not null;

    /// <summary>Gets why the file could not be read at the last refresh, or null.</summary>
    [JsonIgnore]
    public string? LoadError
    {
        get => _loadError;
        private set => SetProperty(ref _loadError, value);
    }

    /// <summary>
    /// Reads the duration and media file from the sequence file. A missing or unreadable file
    /// clears them and sets <see cref="LoadError"/>.
    /// </summary>
    public void RefreshMetaInformation()
    {
        try
        {
            var file = SequenceFile.Load(Filepath);
            Duration = file.Duration;
            MediaFilepath = file.GetMediaFilepath(Filepath);
            LoadError = null;
        }
        catch (Exception x) when (x is IOException or UnauthorizedAccessException or InvalidDataException or ArgumentException or NotSupportedException)
        {
            Duration = null;
            MediaFilepath = null;
            LoadError = x.Message;
        }
    }

    /// <summary>Returns whether both entries name the same file.</summary>
    public bool ValueEquals(Sequence? other) => other is not null && string.Equals(Filepath, other.Filepath, StringComparison.Ordinal);

    /// <summary>Orders entries by file path (ordinal), so that sorts that fall back to the entry never throw.</summary>
    public int CompareTo(Sequence? other) => other is null ? 1 : string.CompareOrdinal(Filepath, other.Filepath);

    /// <inheritdoc />
    public override string ToString() => Filepath;
}
