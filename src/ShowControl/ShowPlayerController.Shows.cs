/*
 * Runs scheduled and on-demand shows in the FseqPlaylist mode. UpdateSchedule finds the window due
 * now; RunShows, called first in every Run, ends a show at its end time and starts the due or
 * on-demand show. Starting a show queues its startup playlist. When the upcoming queue runs dry,
 * NextFromShow moves the session into a loop refilled with the animation and musical playlists.
 * After the end time, the session ends once its shutdown playlist has played. RunBackground keeps
 * one background sequence under the loop.
 */
using Microsoft.Extensions.Logging;
using ZenriVel.PlayerLib;
using ZenriVel.Tray.Shows;

namespace ZenriVel.Tray.ShowControl;

/// <summary>
/// The show player mode: the active shows run on their schedules (startup playlist, then the
/// animation and musical playlists loop with the background beneath until the end time, then the
/// shutdown playlist); an on-demand show goes over the scheduled one while set.
/// </summary>
public sealed partial class ShowPlayerController
{
    /// <summary>
    /// The longest time between schedule reads; UpdateSchedule shortens it when a window starts
    /// sooner.
    /// </summary>
    private static readonly TimeSpan ScheduleCheckPeriod = TimeSpan.FromSeconds(1);
    /// <summary>
    /// Keys of scheduled windows that finished or were stopped. UpdateSchedule skips them, so the
    /// same window does not start again within its time.
    /// </summary>
    private readonly HashSet<string> _handledWindows = new();
    private ShowSession? _session;
    /// <summary>
    /// The on-demand show set by SetOnDemandShow. It may still be waiting for its start time or for
    /// the current sequence.
    /// </summary>
    private ShowSession? _onDemand;
    /// <summary>
    /// The scheduled window due now, kept as the same session object while its key stays the same.
    /// </summary>
    private ShowSession? _due;
    private DateTime _nextScheduleCheck = DateTime.MinValue;
    /// <summary>
    /// The shows controller whose events were subscribed, kept so that the same instance is
    /// unsubscribed.
    /// </summary>
    private IShowsController? _showsEvents;

    private enum ShowPhase { Startup, Loop, Shutdown }

    /// <summary>A show to play: the scheduled window due now, or the on-demand show.</summary>
    private sealed class ShowSession(Show show, ShowPlayerEvent showEvent, bool onDemand, StopOption option)
    {
        public Show Show { get; } = show;
        public ShowPlayerEvent Event { get; set; } = showEvent;
        public bool OnDemand { get; } = onDemand;
        public StopOption Option { get; } = option;
        public ShowPhase Phase { get; set; }
        /// <summary>
        /// Refilled and PlayedSinceRefill together tell NextFromShow that a whole loop pass started
        /// nothing with a length.
        /// </summary>
        public bool Refilled { get; set; }
        public bool PlayedSinceRefill { get; set; }
        /// <summary>
        /// A round-robin index into the background playlist. StartSession does not reset it, so the
        /// rotation continues when a session starts again.
        /// </summary>
        public int BackgroundIndex { get; set; }
        public int BackgroundFailures { get; set; }
        /// <summary>
        /// Identifies a window by show file and start time in round-trip format, so the same show
        /// in two windows gets two keys.
        /// </summary>
        public string Key => $"{Event.Filepath}|{Event.StartTime:O}";
    }

    public void SetOnDemandShow(StopOption option, string filepath, DateTime? startTime, DateTime? endTime)
    {
        lock (_lock)
        {
            Show show;
            try
            {
                // A show the shows controller knows under the same full path is used; otherwise
                // the file is loaded. Load and path errors are logged and change nothing.
                show = ShowsController?.GetShows().FirstOrDefault(s => SamePath(s.Filepath, filepath)) ?? Show.Load(filepath);
            }
            catch (Exception x) when (x is IOException or UnauthorizedAccessException or InvalidDataException or ArgumentException or NotSupportedException)
            {
                Log(LogLevel.Error, $"Cannot start the show '{filepath}': {x.Message}");
                return;
            }

            Settings.LastOnDemandShowFilepath = filepath;
            SaveSettings();
            var now = Now;
            // A missing start time means now. A missing end time leaves the show looping until it
            // is stopped or given an end time.
            _onDemand = new ShowSession(new Show(show), new ShowPlayerEvent(filepath, show.Name, startTime ?? now, endTime), true, option);
            Log(LogLevel.Information, $"On-demand show '{show.Name}' set ({option}).");
            // Run lets RunShows take over at once if the start time has been reached.
            Run(now);
        }
    }

    public void SetCurrentShowEndTime(DateTime? endTime)
    {
        lock (_lock)
        {
            // Nothing happens for a null end time, without a running show, or once the show is
            // shutting down.
            if (endTime is null || _session is not { Phase: not ShowPhase.Shutdown } session)
                return;
            // The event is replaced through a record copy. The Run that follows begins the
            // shutdown if the new end time has passed and the player is not paused.
            session.Event = session.Event with { EndTime = endTime };
            Log(LogLevel.Information, $"Show '{session.Show.Name}' now ends at {endTime:HH:mm:ss}.");
            Run(Now);
        }
    }

    private IShowsController? ShowsController => _bootstrap.ShowsController;

    /// <summary>
    /// Both paths are made full and compared case-sensitively; null or empty paths never match.
    /// </summary>
    private static bool SamePath(string? a, string? b) =>
        !string.IsNullOrEmpty(a) && !string.IsNullOrEmpty(b) && string.Equals(Path.GetFullPath(a), Path.GetFullPath(b), StringComparison.Ordinal);

    private void BeginShowMode()
    {
        // MinValue makes the first Run read the schedule.
        _nextScheduleCheck = DateTime.MinValue;
        _showsEvents = ShowsController;
        if (_showsEvents is null)
            return;
        _showsEvents.ShowsAdded += OnShowsChanged;
        _showsEvents.ShowsUpdated += OnShowsChanged;
        _showsEvents.ShowsRemoved += OnShowsChanged;
    }

    private void EndShowMode()
    {
        if (_showsEvents is not null)
        {
            _showsEvents.ShowsAdded -= OnShowsChanged;
            _showsEvents.ShowsUpdated -= OnShowsChanged;
            _showsEvents.ShowsRemoved -= OnShowsChanged;
            _showsEvents = null;
        }

        // Playback is stopped by the caller beforehand; this only forgets the sessions and empties
        // the list of upcoming shows.
        _session = null;
        _onDemand = null;
        _due = null;
        _status.SetUpcomingShows(Array.Empty<IShowPlayerEvent>());
    }

    private void OnShowsChanged(object? sender, ShowsEventArgs e)
    {
        // Only forces a schedule read on the next Run, which does the read under the lock.
        lock (_lock)
            _nextScheduleCheck = DateTime.MinValue;
    }

    /// <summary>Reads the schedules, ends a show at its end time and starts the show now due.</summary>
    private void RunShows(DateTime now)
    {
        if (now >= _nextScheduleCheck)
            UpdateSchedule(now);
        // While paused, the schedule is still read, but no show starts or ends.
        if (_status.IsPaused)
            return;
        // A show whose end time has passed goes from startup or loop to shutdown. A show without
        // an end time never does.
        if (_session is { Phase: not ShowPhase.Shutdown, Event.EndTime: { } end } running && now >= end)
            BeginShutdown(running);
        // The on-demand show takes over once its start time is reached, unless its option is
        // AfterSong and a foreground sequence still plays. In that case SwitchToOnDemand takes
        // over between sequences.
        if (_onDemand is { } onDemand && _session != onDemand && onDemand.Event.StartTime <= now
            && (_session is null || onDemand.Option != StopOption.AfterSong || _main is null))
        {
            // markHandled false leaves a replaced scheduled window due. It starts again from its
            // startup playlist after the on-demand show ends.
            EndSession(markHandled: false);
            StartSession(onDemand);
        }
        else if (_session is null && _onDemand is null && _due is { } due)
        {
            // A scheduled window starts only when no show runs and no on-demand show is set, even
            // one whose start time is still ahead.
            StartSession(due);
        }
    }

    /// <summary>Between sequences: an on-demand show waiting for the current sequence takes over.</summary>
    private bool SwitchToOnDemand(DateTime now)
    {
        if (_onDemand is not { } onDemand || _session == onDemand || onDemand.Event.StartTime > now)
            return false;
        EndSession(markHandled: false);
        StartSession(onDemand);
        // True tells Run to loop again and start the first startup item.
        return true;
    }

    private void StartSession(ShowSession session)
    {
        _session = session;
        // The phase and counters are reset because one session object can be started more than
        // once, as a scheduled one is after an on-demand show.
        session.Phase = ShowPhase.Startup;
        session.Refilled = false;
        session.BackgroundFailures = 0;
        _status.UpcomingQueue.AddRange(Items(session, session.Show.Startup));
        Log(LogLevel.Information, $"Show '{session.Show.Name}' started.");
    }

    /// <summary>The next sequence of the running show when the upcoming queue is empty.</summary>
    private PlaybackItem? NextFromShow(DateTime now)
    {
        if (_session is not { } session)
            return null;
        switch (session.Phase)
        {
            case ShowPhase.Startup:
                session.Phase = ShowPhase.Loop;
                break;
            // The loop case applies when a whole pass started nothing with a length, for example
            // when every file is missing, empty or zero length. The playlists are not queued
            // again, and the show waits for its end time.
            case ShowPhase.Loop when session.Refilled && !session.PlayedSinceRefill:
                // A whole pass played nothing (all files missing): wait for the end time.
                return null;
            // An empty queue in shutdown means the shutdown playlist has played, so the window is
            // marked handled and the outputs go off.
            case ShowPhase.Shutdown:
                EndSession(markHandled: true);
                return null;
        }

        session.Refilled = true;
        session.PlayedSinceRefill = false;
        // Each pass queues the animation playlist followed by the musical one. If both are empty,
        // TakeFirst gives null and the next call waits as above.
        _status.UpcomingQueue.AddRange(Items(session, session.Show.Animation).Concat(Items(session, session.Show.Musical)));
        return _status.UpcomingQueue.TakeFirst() as PlaybackItem;
    }

    /// <summary>Keeps one background sequence playing beneath the loop.</summary>
    private void RunBackground(DateTime now)
    {
        var background = _voices.Where(v => v.IsBackground).ToList();
        // Outside the loop phase, background sequences are cut.
        if (_session is not { Phase: ShowPhase.Loop } session)
        {
            foreach (var voice in background)
                FinishVoice(voice, cut: true);
            return;
        }

        var files = session.Show.Background.GetFilepaths().ToList();
        // Nothing is started while a background sequence plays, when there are no files, or after
        // every file has failed in a row.
        if (background.Count > 0 || files.Count == 0 || session.BackgroundFailures >= files.Count)
            return;
        // Each file is tried at most once, round-robin: with 3 files and BackgroundIndex 4, file 1
        // is tried. A full round of failures sets BackgroundFailures to 3, which stops retries
        // until the session starts again.
        for (var i = 0; i < files.Count; i++)
        {
            var item = Item(files[session.BackgroundIndex++ % files.Count], session);
            if (StartVoice(item, now, now, background: true))
            {
                session.BackgroundFailures = 0;
                return;
            }

            session.BackgroundFailures++;
        }
    }

    private void BeginShutdown(ShowSession session)
    {
        session.Phase = ShowPhase.Shutdown;
        // Every voice, background included, is cut so the shutdown playlist starts with nothing
        // under it.
        foreach (var voice in _voices.ToList())
            FinishVoice(voice, cut: true);
        _status.UpcomingQueue.Clear();
        // Run starts the shutdown playlist, since no foreground voice is left.
        _status.UpcomingQueue.AddRange(Items(session, session.Show.Shutdown));
        Log(LogLevel.Information, $"Show '{session.Show.Name}' reached its end time.");
    }

    /// <summary>Ends the running show: its sequences stop, lights off.</summary>
    private void EndSession(bool markHandled)
    {
        if (_session is not { } session)
            return;
        _session = null;
        // Only scheduled windows that ended or were stopped are remembered; a replaced one stays
        // due.
        if (markHandled && !session.OnDemand)
        {
            _handledWindows.Add(session.Key);
            if (_due?.Key == session.Key)
                _due = null;
        }

        // The on-demand show is dropped only when it ended or was stopped, not when a newer
        // on-demand show replaced it.
        if (session.OnDemand && markHandled && _onDemand == session)
            _onDemand = null;
        foreach (var voice in _voices.ToList())
            FinishVoice(voice, cut: true);
        _status.UpcomingQueue.Clear();
        // Every output goes off, beyond the channels each voice held.
        Outputs?.AllOff();
        Log(LogLevel.Information, $"Show '{session.Show.Name}' ended.");
    }

    /// <summary>Finds the scheduled window due now and the upcoming ones.</summary>
    private void UpdateSchedule(DateTime now)
    {
        _nextScheduleCheck = now + ScheduleCheckPeriod;
        var windows = new List<(Show Show, DateTime Start, DateTime End)>();
        foreach (var show in ShowsController?.GetShows().Where(s => s.IsActive && !string.IsNullOrEmpty(s.Filepath)) ?? Enumerable.Empty<Show>())
        {
            foreach (var entry in show.ScheduleEntries.Where(e => e.Duration > TimeSpan.Zero))
            {
                // Days run from yesterday through a week ahead. Yesterday catches a window that
                // started before midnight and still runs.
                for (var day = now.Date.AddDays(-1); day <= now.Date.AddDays(7); day = day.AddDays(1))
                {
                    if (entry.StartsOn(day))
                        windows.Add((show, day + entry.StartTime, day + entry.StartTime + entry.Duration));
                }
            }
        }

        windows.Sort((a, b) => a.Start.CompareTo(b.Start));
        // Checked again at the next window's start at the latest.
        if (windows.FirstOrDefault(w => w.Start > now) is { Show: not null } next && next.Start < _nextScheduleCheck)
            _nextScheduleCheck = next.Start;
        // A new session is built for each window. The due one is the first by start time that
        // covers now and is not handled. For example, a 20:00 to 23:00 window is due at 21:00
        // unless it was already stopped.
        var due = windows.Select(w => new ShowSession(new Show(w.Show), new ShowPlayerEvent(w.Show.Filepath, w.Show.Name, w.Start, w.End), false, StopOption.Immediately))
            .FirstOrDefault(s => s.Event.StartTime <= now && now < s.Event.EndTime && !_handledWindows.Contains(s.Key));
        // _due is replaced only when the key changes, so a running session keeps its object and
        // phase across reads.
        if (due?.Key != _due?.Key)
            _due = due;
        // Up to ten windows that start after now are reported; the window running now is not among
        // them.
        _status.SetUpcomingShows(windows.Where(w => w.Start > now).Take(10)
            .Select(w => new ShowPlayerEvent(w.Show.Filepath, w.Show.Name, w.Start, w.End)));
    }

    private static IEnumerable<PlaybackItem> Items(ShowSession session, Playlist playlist) =>
        playlist.GetFilepaths().Where(p => !string.IsNullOrWhiteSpace(p)).Select(p => Item(p, session)).ToList();

    /// <summary>
    /// Show items keep the pause state, run once with no marks and leave the lights on at their
    /// end, so the next sequence follows on. The source tells on-demand shows from scheduled ones.
    /// </summary>
    private static PlaybackItem Item(string path, ShowSession session) =>
        new(new PlayOptions(
            new SequenceOptions(path, Path.GetFileNameWithoutExtension(path), session.OnDemand ? PlaySource.OnDemandShow : PlaySource.Show),
            new PlayStartOptions(PlayPauseMode.AsIs),
            new PlayRunOptions(1, 0, null, null),
            new PlayEndOptions(PlayPauseMode.AsIs, false)));
}
