using CommunityToolkit.Mvvm.ComponentModel;

namespace ZenriVel.PlayerLib;

/// <summary>A row of the live cue list: the cue, its number and length, and what plays it.</summary>
public sealed partial class CueListItem : ObservableObject
{
    public CueListItem(Cue cue)
    {
        _cue = cue;
    }

    /// <summary>The cue; replaced whole when edited.</summary>
    [ObservableProperty]
    private Cue _cue;

    /// <summary>Length of the cue's sequence.</summary>
    [ObservableProperty]
    private TimeSpan _duration;

    /// <summary>Position in the list, from 1.</summary>
    [ObservableProperty]
    private int _number;

    [ObservableProperty]
    private bool _isSelected;

    /// <summary>The playback item playing this cue, or null.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsPlaying))]
    private IPlaybackItem? _playItem;

    public bool IsPlaying => PlayItem is not null;

    public override string ToString() => $"{Number}. {Cue.Name}{(IsPlaying ? " (playing)" : string.Empty)}";
}
