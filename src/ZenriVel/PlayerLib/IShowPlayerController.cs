using System.Collections.ObjectModel;
using ZenriVel.Tray;
using ZenriVel.Tray.Sequences;

namespace ZenriVel.PlayerLib;

/// <summary>
/// The show player: one instance, shared by every show-control view model. Commands act at once;
/// results come back through <see cref="Status"/> and the events.
/// </summary>
public interface IShowPlayerController
{
    /// <summary>The player's state; the same object for the player's life.</summary>
    IShowPlayerStatus Status { get; }

    /// <summary>True when the licence allows the live player and the timecode modes.</summary>
    bool SupportsLiveShows { get; }

    /// <summary>Stops the running mode and starts this one; the same mode again does nothing.</summary>
    void SetPlayerMode(PlayerMode mode);

    /// <summary>Audio volume, 0..100.</summary>
    void SetVolume(int volume);

    /// <summary>Master dimmer over every output channel, 0..100.</summary>
    void SetDimming(int dimming);

    /// <summary>Mutes the audio.</summary>
    void Mute();

    /// <summary>Unmutes the audio.</summary>
    void Unmute();

    /// <summary>The player log; the same collection for the player's life.</summary>
    ObservableCollection<LogItem> LogItems { get; }

    void ClearLog();

    /// <summary>The log as text, one line per item.</summary>
    string GetFormattedLogText();

    /// <summary>Folder of the last opened or saved cue file, if any.</summary>
    string? LastCueFileDirectory { get; set; }

    /// <summary>Folder of the sequence files.</summary>
    string SequenceFolder { get; }

    /// <summary>Reads sequence lengths.</summary>
    ISequenceMetaProvider SequenceMetaProvider { get; }

    /// <summary>Plays this cue now; its playback item carries the cue's Id.</summary>
    void PlayCue(CueListItem cue);

    /// <summary>Plays the next active cue after the last one played.</summary>
    void PlayNextCue();

    /// <summary>Stops the running show or cues (Immediately, AfterSong, or TurnLightsOff).</summary>
    void Stop(StopOption option);

    /// <summary>Pauses the running show now or after the current sequence.</summary>
    void Pause(StopOption option);

    void Resume();

    /// <summary>Show file of the last on-demand show.</summary>
    string LastOnDemandShowFilepath { get; }

    /// <summary>Starts a show on demand, now or after the current sequence, with an optional start and end.</summary>
    void SetOnDemandShow(StopOption option, string filepath, DateTime? startTime, DateTime? endTime);

    /// <summary>Moves the active show's end; null or no active show changes nothing.</summary>
    void SetCurrentShowEndTime(DateTime? endTime);

    /// <summary>Copies these playing or upcoming items (copies get new Ids) into the upcoming queue.</summary>
    void Copy(IEnumerable<Guid> ids, QueueLocation location);

    /// <summary>Moves these upcoming items within the upcoming queue.</summary>
    void Move(IEnumerable<Guid> ids, QueueLocation location);

    /// <summary>Removes these items; a playing item stops.</summary>
    void Remove(IEnumerable<Guid> ids);

    /// <summary>Plays these sequences now.</summary>
    void Play(IEnumerable<PlayOptions> options);

    /// <summary>Adds these sequences to the upcoming queue.</summary>
    void Add(IEnumerable<PlayOptions> options, QueueLocation location);

    event EventHandler<ScheduledShowOverrideChangedEventArgs>? ScheduledShowOverridesAdded;

    event EventHandler<ScheduledShowOverrideChangedEventArgs>? ScheduledShowOverridesUpdated;

    event EventHandler<ScheduledShowOverrideChangedEventArgs>? ScheduledShowOverridesRemoved;

    /// <summary>The stored sequence overrides.</summary>
    IEnumerable<ScheduledShowOverride> GetShowOverrides();

    /// <summary>Stores an override: replaces the one with the same Id, else adds it.</summary>
    void AddOrUpdateShowOverride(ScheduledShowOverride showOverride);

    /// <summary>Removes the overrides with these Ids.</summary>
    void RemoveShowOverrides(IEnumerable<Guid> ids);
}
