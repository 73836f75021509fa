using System.Collections.ObjectModel;
using System.ComponentModel;

namespace ZenriVel.PlayerLib;

/// <summary>
/// Read side of the player's state. The object, its queues and collections live as long as the
/// player; changes are raised through PropertyChanged with the property's name.
/// </summary>
public interface IShowPlayerStatus : INotifyPropertyChanged
{
    PlayerMode PlayerMode { get; }

    PlaybackState PlaybackState { get; }

    /// <summary>Sequences playing now (several when a background plays beneath).</summary>
    PlaybackQueue PlayingQueue { get; }

    /// <summary>Sequences to play next, first is next.</summary>
    PlaybackQueue UpcomingQueue { get; }

    /// <summary>Shows to come, from the active shows' schedules.</summary>
    ReadOnlyObservableCollection<IShowPlayerEvent> UpcomingShows { get; }

    /// <summary>Live cue list; the live player view model edits it in place.</summary>
    ObservableCollection<CueListItem> CueList { get; }

    /// <summary>Audio volume, 0..100.</summary>
    int VolumeLevel { get; }

    /// <summary>Master dimmer over every output channel, 0..100.</summary>
    int DimmingLevel { get; }

    bool IsMuted { get; }

    /// <summary>The scheduled show now due; never null (an empty event when none).</summary>
    IShowPlayerEvent ScheduledShow { get; }

    /// <summary>The on-demand show; never null (an empty event when none).</summary>
    IShowPlayerEvent OnDemandShow { get; }

    /// <summary>The show that plays: the on-demand one when set, else the scheduled one.</summary>
    IShowPlayerEvent ActiveShow { get; }

    bool IsStopped { get; }

    bool IsPaused { get; }

    /// <summary>Raised (incremented) whenever a show event changes.</summary>
    int StatusChangeNumber { get; }

    /// <summary>A stop or pause waiting for the current sequence to end, if any.</summary>
    StopOption? PendingStopOption { get; }
}
