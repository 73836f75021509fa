using System.Collections.ObjectModel;

namespace ZenriVel.PlayerLib;

/// <summary>
/// Write side of the player's state, used by the player only. Each setter raises PropertyChanged
/// with the property's name when the value changes.
/// </summary>
public interface IPlayerStatusWriter : IShowPlayerStatus
{
    new PlayerMode PlayerMode { get; set; }

    new PlaybackState PlaybackState { get; set; }

    new int VolumeLevel { get; set; }

    new int DimmingLevel { get; set; }

    new bool IsMuted { get; set; }

    /// <summary>Setting it also increments <see cref="IShowPlayerStatus.StatusChangeNumber"/>.</summary>
    new IShowPlayerEvent ScheduledShow { get; set; }

    /// <summary>Setting it also increments <see cref="IShowPlayerStatus.StatusChangeNumber"/>.</summary>
    new IShowPlayerEvent OnDemandShow { get; set; }

    /// <summary>Setting it also increments <see cref="IShowPlayerStatus.StatusChangeNumber"/>.</summary>
    new IShowPlayerEvent ActiveShow { get; set; }

    new bool IsStopped { get; set; }

    new bool IsPaused { get; set; }

    new StopOption? PendingStopOption { get; set; }

    /// <summary>Replaces the content of <see cref="IShowPlayerStatus.UpcomingShows"/> in place.</summary>
    void SetUpcomingShows(IEnumerable<IShowPlayerEvent> shows);
}
