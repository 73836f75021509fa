using CommunityToolkit.Mvvm.ComponentModel;

namespace ZenriVel.PlayerLib;

/// <summary>
/// A queued or playing sequence with the options it was started with. Equal by Id.
/// </summary>
public sealed partial class PlaybackItem : ObservableObject, IPlaybackItem, IEquatable<PlaybackItem>
{
    public PlaybackItem(Guid id, PlayOptions options, TimeSpan duration = default)
    {
        Id = id;
        Options = options;
        _duration = duration;
    }

    public PlaybackItem(PlayOptions options, TimeSpan duration = default) : this(Guid.NewGuid(), options, duration)
    {
    }

    /// <summary>Copy with a new Id and the position back at the start.</summary>
    public PlaybackItem(PlaybackItem other) : this(Guid.NewGuid(), other.Options, other.Duration)
    {
    }

    public Guid Id { get; }

    public PlayOptions Options { get; }

    public string Name => Options.Sequence.Name;

    public string Filepath => Options.Sequence.Filepath;

    public PlaySource SequenceSource => Options.Sequence.Source;

    [ObservableProperty]
    private TimeSpan _duration;

    [ObservableProperty]
    private TimeSpan _position;

    public bool Equals(PlaybackItem? other) => other is not null && other.Id == Id;

    public override bool Equals(object? obj) => Equals(obj as PlaybackItem);

    public override int GetHashCode() => Id.GetHashCode();

    public override string ToString() => Name;
}
