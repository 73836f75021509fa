/*
 * Plays sequences for every player mode under one lock. A thread-pool timer, started by
 * SetPlayerMode and stopped for None, queues Tick on the UI dispatcher every 40 ms. Tick and most
 * operations call Run, which advances the shows and cues, updates every voice, and applies a
 * pending stop or pause once the foreground voice has ended. Run then starts the next item at the
 * previous end time. _main is the single foreground voice, _mediaVoice the one the media player
 * follows, and the others are background voices. Publish then copies the state to the status
 * object.
 */
using System.Collections.ObjectModel;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Extensions.Logging;
using ZenriVel.DotNetShared;
using ZenriVel.PlayerLib;
using ZenriVel.PlayerLib.Comm;
using ZenriVel.Tray.Sequences;
using ZenriVel.UI.Threading;

namespace ZenriVel.Tray.ShowControl;

/// <summary>
/// The show player, in-process: it plays sequence files (channel events to the outputs, media to
/// the media player) by its <see cref="Clock"/>, runs the active shows on their schedules, and the
/// live cue list, as leader or follower of a timecode. Every operation holds one lock; a timer (and
/// the operations themselves) advance the playback.
/// </summary>
public sealed partial class ShowPlayerController : IShowPlayerController, ISequenceMetaProvider, IDisposable
{
    /// <summary>
    /// The log keeps the latest 1000 entries; beyond that, the oldest is dropped.
    /// </summary>
    private const int MaxLogItems = 1000;
    private static readonly TimeSpan TickPeriod = TimeSpan.FromMilliseconds(40);
    /// <summary>
    /// Used for the overrides file: indented, with enums written as names.
    /// </summary>
    private static readonly JsonSerializerOptions JsonOptions = new() { WriteIndented = true, Converters = { new JsonStringEnumConverter() } };

    /// <summary>
    /// Taken by Tick and by the mode, level, queue, playback, show, cue and override operations, so
    /// playback state changes in one place at a time.
    /// </summary>
    private readonly object _lock = new();
    private readonly BootstrapController _bootstrap;
    private readonly ShowPlayerStatus _status = new();
    private readonly List<SequenceVoice> _voices = new();
    private readonly List<ScheduledShowOverride> _overrides = new();
    private readonly Timer _timer;
    /// <summary>
    /// The foreground voice. Only one is held: Run starts one only when this is null, and
    /// PlayCueNow and Play cut it first.
    /// </summary>
    private SequenceVoice? _main;
    /// <summary>
    /// Set only for a foreground voice whose file names a media file. The media player stops when
    /// that voice finishes.
    /// </summary>
    private SequenceVoice? _mediaVoice;
    /// <summary>
    /// A stop or pause waiting for the foreground voice to end; Run applies it then.
    /// </summary>
    private Pending _pending;
    /// <summary>
    /// 1 while a tick is queued on the dispatcher and not yet finished.
    /// </summary>
    private int _tickQueued;
    private bool _disposed;

    private enum Pending { None, Pause, Stop }

    public ShowPlayerController(BootstrapController bootstrap)
    {
        _bootstrap = bootstrap;
        var settings = bootstrap.TraySettings.Settings;
        // The timer is created idle; SetPlayerMode starts it.
        _timer = new Timer(OnTimer);
        // Applies the saved levels to the media player and the outputs. The values are unchanged,
        // so nothing is saved.
        SetVolume(settings.PlayerVolume);
        SetDimming(settings.PlayerDimming);
        LoadOverrides();
    }

    /// <summary>The player's clock (local time); tests set it to run a schedule quickly.</summary>
    public Func<DateTime> Clock { get; set; } = () => DateTime.Now;

    public IShowPlayerStatus Status => _status;

    public bool SupportsLiveShows => _bootstrap.RALLEREXActivation.Features.SupportsLiveShows;

    public ObservableCollection<LogItem> LogItems { get; } = new();

    public string? LastCueFileDirectory
    {
        get => Settings.LastCueFileDirectory;
        set
        {
            Settings.LastCueFileDirectory = value;
            // Each new value is saved at once.
            SaveSettings();
        }
    }

    public string SequenceFolder => RALLEREXPath.GetDirectory(PathIds.Sequences);

    public ISequenceMetaProvider SequenceMetaProvider => this;

    public string LastOnDemandShowFilepath => Settings.LastOnDemandShowFilepath;

    public event EventHandler<ScheduledShowOverrideChangedEventArgs>? ScheduledShowOverridesAdded;
    public event EventHandler<ScheduledShowOverrideChangedEventArgs>? ScheduledShowOverridesUpdated;
    public event EventHandler<ScheduledShowOverrideChangedEventArgs>? ScheduledShowOverridesRemoved;

    private TraySettings Settings => _bootstrap.TraySettings.Settings;

    private Outputs? Outputs => _bootstrap.Outputs;

    private IRallerexMediaPlayer Media => _bootstrap.MediaPlayer;

    private DateTime Now => Clock();

    // ---- modes ----

    public void SetPlayerMode(PlayerMode mode)
    {
        lock (_lock)
        {
            // LightOMusicLive is played as LivePlayer.
            if (mode == PlayerMode.LightOMusicLive)
                mode = PlayerMode.LivePlayer;
            if (mode == _status.PlayerMode)
                return;
            // The pattern covers the three live modes together, and the && then requires the
            // licence feature to be missing.
            if (mode is PlayerMode.LivePlayer or PlayerMode.TimecodeLeader or PlayerMode.TimecodeFollower && !SupportsLiveShows)
            {
                Log(LogLevel.Warning, $"The licence does not allow the {mode} mode.");
                // The mode stays unchanged. Refreshing it lets a view that shows the refused mode
                // read the old mode again.
                _status.Refresh(nameof(IShowPlayerStatus.PlayerMode));
                return;
            }

            // The mode is reported first, so that view models resyncing on later changes see it.
            _status.PlayerMode = mode;
            // Teardown goes in this order: playback stops with lights off, the show mode drops its
            // sessions and events, and the timecode link closes, sending a leader stop if one is
            // needed.
            StopAll(lightsOff: true);
            EndShowMode();
            EndTimecode();
            Log(LogLevel.Information, mode == PlayerMode.None ? "Player disabled." : $"Player mode: {mode}.");
            switch (mode)
            {
                case PlayerMode.None:
                    // For None the timer stops and no Run follows; only the status is published.
                    _timer.Change(Timeout.Infinite, Timeout.Infinite);
                    Media.Stop();
                    break;
                case PlayerMode.FseqPlaylist:
                    BeginShowMode();
                    break;
                case PlayerMode.TimecodeLeader:
                case PlayerMode.TimecodeFollower:
                    BeginTimecode(mode);
                    break;
            }

            if (mode == PlayerMode.None)
            {
                Publish();
                return;
            }

            // Any other mode starts the 40 ms timer and runs once straight away.
            _timer.Change(TickPeriod, TickPeriod);
            Run(Now);
        }
    }

    // ---- levels ----

    public void SetVolume(int volume)
    {
        lock (_lock)
        {
            // Out-of-range values are clamped: 130 becomes 100 and -5 becomes 0.
            volume = Math.Clamp(volume, 0, 100);
            Media.Volume = volume;
            _status.VolumeLevel = volume;
            // The settings are saved only when the value changes.
            if (Settings.PlayerVolume != volume)
            {
                Settings.PlayerVolume = volume;
                SaveSettings();
            }
        }
    }

    public void SetDimming(int dimming)
    {
        lock (_lock)
        {
            dimming = Math.Clamp(dimming, 0, 100);
            if (Outputs is { } outputs)
                outputs.Dimming = dimming / 100.0;
            _status.DimmingLevel = dimming;
            if (Settings.PlayerDimming != dimming)
            {
                Settings.PlayerDimming = dimming;
                SaveSettings();
            }
        }
    }

    public void Mute() => SetMuted(true);

    public void Unmute() => SetMuted(false);

    private void SetMuted(bool muted)
    {
        lock (_lock)
        {
            // Mute is not saved in the settings.
            Media.IsMuted = muted;
            _status.IsMuted = muted;
        }
    }

    // ---- log ----

    public void ClearLog() => UIDispatcher.QueueAction(() =>
    {
        // Clearing is queued on the dispatcher, the same way entries are added.
        lock (LogItems)
            LogItems.Clear();
    });

    public string GetFormattedLogText()
    {
        // Reads under the same lock that guards adding on the dispatcher.
        lock (LogItems)
            return string.Join(Environment.NewLine, LogItems);
    }

    private void Log(LogLevel level, string message)
    {
        // The entry's time comes from the player's clock when it is logged, not when it is added.
        var item = new LogItem(Now, level, message);
        UIDispatcher.QueueAction(() =>
        {
            lock (LogItems)
            {
                LogItems.Add(item);
                if (LogItems.Count > MaxLogItems)
                    LogItems.RemoveAt(0);
            }
        });
    }

    // ---- pause, stop ----

    public void Stop(StopOption option)
    {
        lock (_lock)
        {
            // AfterSong waits only while a foreground voice plays; otherwise the stop happens now.
            if (option == StopOption.AfterSong && _main is not null)
            {
                _pending = Pending.Stop;
                _status.PendingStopOption = StopOption.AfterSong;
                Log(LogLevel.Information, "The player stops after the current sequence.");
                return;
            }

            StopNow();
            // No Run follows, because nothing starts after a stop; publishing is enough.
            Publish();
        }
    }

    public void Pause(StopOption option)
    {
        lock (_lock)
        {
            // AfterSong waits only while a foreground voice plays and the player is not yet
            // paused.
            if (option == StopOption.AfterSong && _main is not null && !_status.IsPaused)
            {
                _pending = Pending.Pause;
                _status.PendingStopOption = StopOption.AfterSong;
                Log(LogLevel.Information, "The player pauses after the current sequence.");
                return;
            }

            PauseNow();
            Publish();
        }
    }

    public void Resume()
    {
        lock (_lock)
        {
            // Resume also cancels a pause that was waiting for the current sequence, even when
            // nothing is paused yet.
            if (_pending == Pending.Pause)
                ClearPending();
            if (!_status.IsPaused)
                return;
            var now = Now;
            foreach (var voice in _voices)
                voice.Resume(now);
            if (_mediaVoice is not null)
                Media.Play();
            _status.IsPaused = false;
            Log(LogLevel.Information, "Resumed.");
            Run(now);
        }
    }

    private void PauseNow()
    {
        // A pending stop or pause is dropped, even when the player is already paused.
        ClearPending();
        if (_status.IsPaused)
            return;
        var now = Now;
        foreach (var voice in _voices)
            voice.Pause(now);
        if (_mediaVoice is not null)
            Media.Pause();
        _status.IsPaused = true;
        Log(LogLevel.Information, "Paused.");
    }

    /// <summary>Stops what plays and the running show, lights off.</summary>
    private void StopNow()
    {
        ClearPending();
        // Used only to log Stopped when something was playing.
        var wasPlaying = _voices.Count > 0 || _session is not null;
        // The show stops until its next window (or another on-demand show).
        if (_due is not null)
            _handledWindows.Add(_due.Key);
        _due = null;
        // EndSession marks a running scheduled window handled and drops the on-demand show if it
        // was running. The next line drops a waiting on-demand show as well.
        EndSession(markHandled: true);
        _onDemand = null;
        StopAll(lightsOff: true);
        if (wasPlaying)
            Log(LogLevel.Information, "Stopped.");
    }

    private void ClearPending()
    {
        _pending = Pending.None;
        _status.PendingStopOption = null;
    }

    /// <summary>Stops every sequence and empties both queues.</summary>
    private void StopAll(bool lightsOff)
    {
        // Cutting each voice also takes it out of the playing queue.
        foreach (var voice in _voices.ToList())
            FinishVoice(voice, cut: true);
        _status.UpcomingQueue.Clear();
        _status.IsPaused = false;
        ClearPending();
        // Cutting a voice resets only the channels it holds; AllOff sets every output off.
        if (lightsOff)
            Outputs?.AllOff();
    }

    // ---- queues ----

    public void Copy(IEnumerable<Guid> ids, QueueLocation location)
    {
        lock (_lock)
        {
            // Items are looked up in the playing queue, then the upcoming one. Unknown Ids and
            // internally generated items are dropped, and each found item is copied through its
            // constructor.
            var copies = ids.Select(id => _status.PlayingQueue.Find(id) ?? _status.UpcomingQueue.Find(id))
                .OfType<PlaybackItem>()
                .Where(i => i.SequenceSource != PlaySource.InternalGenerated)
                .Select(i => new PlaybackItem(i))
                .ToList();
            _status.UpcomingQueue.AddRange(copies, location);
        }
    }

    public void Move(IEnumerable<Guid> ids, QueueLocation location)
    {
        lock (_lock)
            _status.UpcomingQueue.AddRange(_status.UpcomingQueue.Remove(ids), location);
    }

    public void Remove(IEnumerable<Guid> ids)
    {
        lock (_lock)
        {
            var list = ids.ToList();
            _status.UpcomingQueue.Remove(list);
            // A removed Id that is playing is cut, and Run then starts what follows.
            foreach (var voice in _voices.Where(v => list.Contains(v.Item.Id)).ToList())
                FinishVoice(voice, cut: true);
            Run(Now);
        }
    }

    public void Play(IEnumerable<PlayOptions> options)
    {
        lock (_lock)
        {
            var items = options.Select(o => new PlaybackItem(o)).ToList();
            // An empty request changes nothing, not even the playing sequence.
            if (items.Count == 0 || !IsEnabled())
                return;
            // The foreground sequence is cut, so the first new item starts at once.
            if (_main is not null)
                FinishVoice(_main, cut: true);
            _status.UpcomingQueue.AddRange(items, QueueLocation.AtTop);
            Run(Now);
        }
    }

    public void Add(IEnumerable<PlayOptions> options, QueueLocation location)
    {
        lock (_lock)
        {
            if (!IsEnabled())
                return;
            _status.UpcomingQueue.AddRange(options.Select(o => new PlaybackItem(o)).ToList(), location);
            Run(Now);
        }
    }

    private bool IsEnabled()
    {
        if (_status.PlayerMode != PlayerMode.None)
            return true;
        Log(LogLevel.Warning, "The player is disabled.");
        return false;
    }

    // ---- playback ----

    /// <summary>Advances the playback to the clock's time (the timer calls it; tests may too).</summary>
    public void Tick()
    {
        lock (_lock)
        {
            // Ticks queued before disposal or before a switch to None do nothing.
            if (_disposed || _status.PlayerMode == PlayerMode.None)
                return;
            try
            {
                Run(Now);
            }
            catch (Exception x)
            {
                // Errors are logged, not thrown into the dispatcher callback.
                Log(LogLevel.Error, $"Player error: {x.Message}");
            }
        }
    }

    private void OnTimer(object? state)
    {
        // The timer fires on the thread pool. If the previous tick is still queued or running,
        // this one is skipped, so ticks do not pile up when the dispatcher is slow.
        if (Interlocked.Exchange(ref _tickQueued, 1) == 1)
            return;
        UIDispatcher.QueueAction(() =>
        {
            try
            {
                Tick();
            }
            finally
            {
                // Cleared in finally, so a failed tick does not block later ones.
                Volatile.Write(ref _tickQueued, 0);
            }
        });
    }

    /// <summary>
    /// Sends what is due, ends finished sequences, and starts the next ones (from the upcoming
    /// queue, then from the running show or cue list), then publishes the status.
    /// </summary>
    private void Run(DateTime now)
    {
        // Show transitions come first, so a new show's startup items are in the queue for the loop
        // below.
        if (_status.PlayerMode == PlayerMode.FseqPlaylist)
            RunShows(now);
        // Each pass ends the finished voices and starts at most one foreground item. The guard
        // caps passes at 100 when files are missing or zero-length voices end at once. Pausing
        // stops the loop.
        for (var guard = 0; guard < 100 && !_status.IsPaused; guard++)
        {
            DateTime? mainEnded = null;
            // ToList is needed because finishing a voice removes it and may add the next cue's
            // voice.
            foreach (var voice in _voices.ToList())
            {
                if (voice.Update(now))
                    continue;
                // A foreground voice that ran out keeps its planned end time for the next start.
                if (voice == _main)
                    mainEnded = voice.End;
                FinishVoice(voice, cut: false);
            }

            // The loop stops while a foreground voice plays, including one FollowCue just started,
            // or when a start paused the player.
            if (_main is not null || _status.IsPaused)
                break;
            // A pending stop or pause takes effect now that the foreground sequence has ended.
            if (_pending != Pending.None)
            {
                if (_pending == Pending.Stop)
                    StopNow();
                else
                    PauseNow();
                break;
            }

            // The next item starts at the previous planned end if that time has passed. If the
            // last item ended at 12:00:00.000 and this runs at .040, the next starts 40 ms in, so
            // sequences follow without the tick's gap.
            var at = mainEnded is { } e && e <= now ? e : now;
            if (_status.PlayerMode == PlayerMode.FseqPlaylist && SwitchToOnDemand(now))
                continue;
            // The upcoming queue goes first; NextFromShow returns null when no show runs.
            var next = _status.UpcomingQueue.TakeFirst() as PlaybackItem ?? NextFromShow(now);
            if (next is null)
                break;
            StartVoice(next, at, now, background: false);
        }

        // Background sequences are handled after the foreground has settled, and not while paused.
        if (_status.PlayerMode == PlayerMode.FseqPlaylist && !_status.IsPaused)
            RunBackground(now);
        if (_status.PlayerMode == PlayerMode.TimecodeLeader)
            SendTimecode(now);
        Publish();
    }

    /// <summary>Starts a sequence; a missing or unreadable file is logged and skipped.</summary>
    private bool StartVoice(PlaybackItem item, DateTime at, DateTime now, bool background)
    {
        SequenceFile file;
        try
        {
            file = SequenceFile.Load(item.Filepath);
        }
        catch (Exception x) when (x is IOException or UnauthorizedAccessException or InvalidDataException or ArgumentException or NotSupportedException)
        {
            // The item is skipped, and Run then takes the next one.
            Log(LogLevel.Error, $"Skipped '{item.Name}': {x.Message}");
            return false;
        }

        // The voice starts at the given time, which may be in the past.
        var voice = new SequenceVoice(item, file, Outputs, at, background);
        _voices.Add(voice);
        if (background)
        {
            // Background items go to the bottom of the playing queue and the foreground item to
            // the top.
            _status.PlayingQueue.Add(item);
        }
        else
        {
            _main = voice;
            _status.PlayingQueue.Add(item, QueueLocation.AtTop);
            if (file.GetMediaFilepath(item.Filepath) is { } media)
            {
                _mediaVoice = voice;
                Media.Open(media);
                // The media starts as far past the mark in as the start was back-dated. A mark in
                // of 10 s and a start 40 ms ago give 10.04 s.
                Media.Position = voice.MarkIn + (now - at);
                Media.Play();
            }
        }

        // A zero-length file does not count as played for the show's loop pass.
        if (voice.RunLength > TimeSpan.Zero && _session is not null)
            _session.PlayedSinceRefill = true;
        Log(LogLevel.Information, $"Playing '{item.Name}'.");
        // Pause as the start mode pauses everything, this voice included. Play unpauses every
        // voice, and AsIs keeps the current state.
        switch (item.Options.Start.PauseMode)
        {
            case PlayPauseMode.Pause:
                PauseNow();
                break;
            case PlayPauseMode.Play when _status.IsPaused:
                _status.IsPaused = false;
                foreach (var v in _voices)
                    v.Resume(now);
                break;
        }

        if (_status.IsPaused)
        {
            // A voice started while paused waits paused, and so does its media.
            voice.Pause(now);
            if (_mediaVoice == voice)
                Media.Pause();
        }

        // Sends the events already due, so the first levels go out now rather than on the next
        // tick.
        voice.Update(now);
        return true;
    }

    /// <summary>Ends a sequence: cut (stopped or replaced) or at its natural end.</summary>
    private void FinishVoice(SequenceVoice voice, bool cut)
    {
        _voices.Remove(voice);
        _status.PlayingQueue.Remove(new[] { voice.Item.Id });
        var end = voice.Item.Options.End;
        // A natural end without lights-off leaves on the channels whose events reach past the
        // run's end; Update already turned off the others.
        if (cut || end.LightsOffAtEnd)
            voice.ChannelsOff();
        if (voice == _mediaVoice)
        {
            Media.Stop();
            _mediaVoice = null;
        }

        if (voice == _main)
            _main = null;
        Log(LogLevel.Information, cut ? $"Stopped '{voice.Item.Name}'." : $"Finished '{voice.Item.Name}'.");
        // A cut voice neither pauses at its end nor leads to the next cue.
        if (cut)
            return;
        // Pause at end becomes a pending pause, which Run applies once no foreground voice plays.
        if (end.PauseMode == PlayPauseMode.Pause)
            _pending = Pending.Pause;
        // Only a foreground cue that ended naturally leads to FollowCue.
        if (voice.Item.SequenceSource == PlaySource.Cue && !voice.IsBackground)
            FollowCue(voice);
    }

    private void Publish()
    {
        _status.ActiveShow = _session?.Event ?? ShowPlayerEvent.Empty;
        // The scheduled show is the running session unless that session is on-demand; otherwise it
        // is the window due now.
        _status.ScheduledShow = _session is { OnDemand: false } ? _session.Event : _due?.Event ?? ShowPlayerEvent.Empty;
        _status.OnDemandShow = _onDemand?.Event ?? ShowPlayerEvent.Empty;
        // Stopped means no show session runs, even while cue or queue sequences play.
        _status.IsStopped = _session is null;
        _status.PlaybackState = _status.IsPaused ? PlaybackState.Paused
            : _voices.Count > 0 ? PlaybackState.Playing : PlaybackState.Stopped;
    }

    // ---- sequence meta ----

    public SequenceMeta GetSequenceMeta(string filepath)
    {
        try
        {
            // Reads the file without the lock. An unreadable file gives an invalid entry instead
            // of an error.
            var file = SequenceFile.Load(filepath);
            return new SequenceMeta(filepath, file.Duration, file.GetMediaFilepath(filepath), true);
        }
        catch (Exception x) when (x is IOException or UnauthorizedAccessException or InvalidDataException or ArgumentException or NotSupportedException)
        {
            return SequenceMeta.Invalid(filepath);
        }
    }

    // ---- overrides ----

    private static string OverridesFile => Path.Combine(RALLEREXPath.GetDirectory(PathIds.CommonData), "ShowOverrides.json");

    public IEnumerable<ScheduledShowOverride> GetShowOverrides()
    {
        lock (_lock)
            return _overrides.Select(o => new ScheduledShowOverride(o)).ToList();
    }

    public void AddOrUpdateShowOverride(ScheduledShowOverride showOverride)
    {
        EventHandler<ScheduledShowOverrideChangedEventArgs>? raise;
        lock (_lock)
        {
            // An override with a known Id replaces the stored one; otherwise it is added. A copy
            // is stored either way.
            var index = _overrides.FindIndex(o => o.Id == showOverride.Id);
            if (index >= 0)
            {
                _overrides[index] = new ScheduledShowOverride(showOverride);
                raise = ScheduledShowOverridesUpdated;
            }
            else
            {
                _overrides.Add(new ScheduledShowOverride(showOverride));
                raise = ScheduledShowOverridesAdded;
            }

            SaveOverrides();
        }

        // The event is raised after the lock is released, with another copy of the override.
        raise?.Invoke(this, new ScheduledShowOverrideChangedEventArgs(new[] { new ScheduledShowOverride(showOverride) }));
    }

    public void RemoveShowOverrides(IEnumerable<Guid> ids)
    {
        List<ScheduledShowOverride> removed;
        lock (_lock)
        {
            var list = ids.ToList();
            removed = _overrides.Where(o => list.Contains(o.Id)).ToList();
            // With no match, nothing is saved and no event is raised.
            if (removed.Count == 0)
                return;
            _overrides.RemoveAll(removed.Contains);
            SaveOverrides();
        }

        ScheduledShowOverridesRemoved?.Invoke(this, new ScheduledShowOverrideChangedEventArgs(removed));
    }

    private void LoadOverrides()
    {
        // Without a file, the list stays empty.
        if (!File.Exists(OverridesFile))
            return;
        try
        {
            var list = JsonSerializer.Deserialize<List<ScheduledShowOverride>>(File.ReadAllText(OverridesFile), JsonOptions);
            // A null list and null entries read from the file are dropped.
            _overrides.AddRange(list?.Where(o => o is not null) ?? Enumerable.Empty<ScheduledShowOverride>());
        }
        catch (Exception x) when (x is IOException or UnauthorizedAccessException or JsonException or NotSupportedException)
        {
            // Read errors are only logged, and the list stays empty.
            Log(LogLevel.Error, $"Cannot read the sequence overrides: {x.Message}");
        }
    }

    private void SaveOverrides()
    {
        try
        {
            // The whole list is rewritten each time. If writing fails, the in-memory list still
            // holds the change.
            File.WriteAllText(OverridesFile, JsonSerializer.Serialize(_overrides, JsonOptions));
        }
        catch (Exception x) when (x is IOException or UnauthorizedAccessException)
        {
            Log(LogLevel.Error, $"Cannot save the sequence overrides: {x.Message}");
        }
    }

    private void SaveSettings()
    {
        try
        {
            _bootstrap.TraySettings.Save();
        }
        catch (Exception x) when (x is IOException or UnauthorizedAccessException)
        {
            Log(LogLevel.Error, $"Cannot save the settings: {x.Message}");
        }
    }

    public void Dispose()
    {
        lock (_lock)
        {
            // A second call does nothing.
            if (_disposed)
                return;
            _disposed = true;
            // The timer goes first, so no new tick is queued; a tick already queued finds
            // _disposed set.
            _timer.Dispose();
            // The link closes, sending a leader stop if positions were being sent.
            EndTimecode();
            EndShowMode();
            foreach (var voice in _voices.ToList())
                FinishVoice(voice, cut: true);
            Media.Stop();
        }
    }
}
