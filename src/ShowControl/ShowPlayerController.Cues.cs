/*
 * Drives the live cue list. A cue is played as a one-run playback item that carries the cue's Id,
 * so later code can find the cue again from the playing voice. When a foreground cue voice ends
 * naturally, FinishVoice calls FollowCue, which starts the next active cue at the previous cue's
 * end time. As timecode leader, every Run sends the playing cue's list position plus its elapsed
 * time. As follower, incoming positions start or seek the cue they reach. _lastCueId and
 * _followedCueEnded are shared by these paths and keep a finished cue from being played again.
 */
using System.Net.Sockets;
using Microsoft.Extensions.Logging;
using ZenriVel.PlayerLib;
using ZenriVel.UI.Threading;

namespace ZenriVel.Tray.ShowControl;

/// <summary>
/// The live cue list: cues play on command and follow each other when set to; the timecode leader
/// plays the list through and sends its position, a follower plays the cue whose timecode the
/// incoming position reaches.
/// </summary>
public sealed partial class ShowPlayerController
{
    /// <summary>
    /// A follower seeks its playing cue only when its own elapsed time differs from the incoming
    /// offset by more than this. For example, 5.7 s against 5.0 s is 0.7 s off and seeks; 5.3 s
    /// against 5.0 s does not.
    /// </summary>
    private static readonly TimeSpan MaxTimecodeDrift = TimeSpan.FromMilliseconds(500);
    private Guid? _lastCueId;
    private TimecodeLink? _link;
    /// <summary>
    /// True while followers have been told the leader stopped, or while nothing has been sent yet.
    /// It makes the null stop message go out once instead of on every tick.
    /// </summary>
    private bool _leaderStopSent = true;
    /// <summary>
    /// Set when a cue ends in follower mode, so OnTimecode does not restart that same cue while the
    /// incoming positions still fall within its range.
    /// </summary>
    private bool _followedCueEnded;
    /// <summary>
    /// The previous received position, compared with the next one to detect a jump back of more
    /// than a second as a restart.
    /// </summary>
    private TimeSpan _lastTimecode;

    public void PlayCue(CueListItem cue)
    {
        lock (_lock)
        {
            if (!IsEnabled())
                return;
            var now = Now;
            // The start time and the clock reading are both now, so the cue plays from its mark
            // in.
            PlayCueNow(cue.Cue, now, now);
            // Run sends the new voice's first events, publishes the status and, as leader, sends
            // the new position.
            Run(now);
        }
    }

    public void PlayNextCue()
    {
        lock (_lock)
        {
            if (!IsEnabled())
                return;
            // NextCue treats a null last Id, or one no longer in the list, as the top of the list.
            if (NextCue(_lastCueId) is not { } next)
            {
                Log(LogLevel.Information, "No further active cue.");
                return;
            }

            var now = Now;
            PlayCueNow(next, now, now);
            Run(now);
        }
    }

    /// <summary>Plays a cue (its playback item has the cue's Id) in place of what plays now.</summary>
    private void PlayCueNow(Cue cue, DateTime at, DateTime now)
    {
        if (_main is not null)
            FinishVoice(_main, cut: true);
        _lastCueId = cue.Id;
        _followedCueEnded = false;
        // A cue runs once plus its repeats between its marks. Play as the start mode unpauses a
        // paused player, and the end options carry the cue's lights-off choice.
        var options = new PlayOptions(
            new SequenceOptions(cue.Filepath, string.IsNullOrEmpty(cue.Name) ? Path.GetFileNameWithoutExtension(cue.Filepath) : cue.Name, PlaySource.Cue),
            new PlayStartOptions(PlayPauseMode.Play),
            new PlayRunOptions(1, cue.RepeatTimes, cue.MarkIn, cue.MarkOut),
            new PlayEndOptions(PlayPauseMode.AsIs, cue.LightsOffAtEnd));
        // The item takes the cue's Id; FollowCue, CueStart and OnTimecode use it to tie the voice
        // back to its cue.
        StartVoice(new PlaybackItem(cue.Id, options), at, now, background: false);
    }

    /// <summary>At a cue's end: the next active cue when it auto-follows (the leader plays the whole list).</summary>
    private void FollowCue(SequenceVoice ended)
    {
        if (_status.PlayerMode == PlayerMode.TimecodeFollower)
        {
            _followedCueEnded = true;
            return;
        }

        var cue = _status.CueList.Select(c => c.Cue).FirstOrDefault(c => c.Id == ended.Item.Id);
        // The next cue starts only when the ended one is still listed and either auto-follows or
        // the player is leader, which plays every active cue in turn.
        if (cue is null || !(cue.AutoFollow || _status.PlayerMode == PlayerMode.TimecodeLeader) || NextCue(cue.Id) is not { } next)
            return;
        var now = Now;
        // Starting at the previous end rather than now closes the gap the tick leaves. If the cue
        // ended at 12:00:00.000 and this runs at .030, the next cue starts 30 ms in.
        PlayCueNow(next, ended.End <= now ? ended.End : now, now);
    }

    /// <summary>The first active cue after the one with this Id (from the top for null or an unknown Id).</summary>
    private Cue? NextCue(Guid? after)
    {
        var cues = _status.CueList.Select(c => c.Cue).ToList();
        // FindIndex gives -1 for an unknown Id, so a null and an unknown Id both skip nothing and
        // search from the first cue.
        var index = after is null ? -1 : cues.FindIndex(c => c.Id == after);
        return cues.Skip(index + 1).FirstOrDefault(c => c.IsActive);
    }

    private void BeginTimecode(PlayerMode mode)
    {
        var port = Settings.TimecodePort;
        try
        {
            if (mode == PlayerMode.TimecodeLeader)
            {
                // The leader starts the first active cue at once; the Run that SetPlayerMode makes
                // afterwards sends its first position.
                _link = TimecodeLink.CreateSender(port);
                if (NextCue(null) is { } first)
                {
                    var now = Now;
                    PlayCueNow(first, now, now);
                }
            }
            else
            {
                // The callback is routed through the dispatcher, so OnTimecode runs there and
                // takes the lock like any other operation.
                _link = TimecodeLink.CreateReceiver(port, p => UIDispatcher.QueueAction(() => OnTimecode(p)));
            }

            Log(LogLevel.Information, $"Timecode on UDP port {port} of this machine.");
        }
        catch (SocketException x)
        {
            // When the port cannot be opened, _link stays null, so SendTimecode and EndTimecode do
            // nothing.
            Log(LogLevel.Error, $"Cannot use UDP port {port} for timecode: {x.Message}");
        }
    }

    private void EndTimecode()
    {
        if (_link is null)
            return;
        // A leader that was still sending positions tells the followers it stopped before the link
        // closes.
        if (!_leaderStopSent)
            _link.Send(null);
        _leaderStopSent = true;
        _link.Dispose();
        _link = null;
    }

    /// <summary>The leader's position: the playing cue's timecode (or where it falls in the list) plus its time.</summary>
    private void SendTimecode(DateTime now)
    {
        if (_link is null)
            return;
        if (_main is { Item.SequenceSource: PlaySource.Cue } voice)
        {
            // While paused, Elapsed is frozen, so the same position is sent again on each tick.
            _link.Send(CueStart(voice.Item.Id) + voice.Elapsed(now));
            _leaderStopSent = false;
        }
        else if (!_leaderStopSent)
        {
            // Once no cue plays (stopped, or a non-cue sequence playing), one null goes out to
            // stop the followers.
            _link.Send(null);
            _leaderStopSent = true;
        }
    }

    private TimeSpan CueStart(Guid id)
    {
        // A cue with a timecode starts there; a cue without one starts where the previous active
        // cue's runs end. Example: an active cue with no timecode, 30 s long with one repeat, ends
        // at 60 s. A following cue with no timecode starts at 60 s, and one with timecode 100 s
        // starts at 100 s.
        var start = TimeSpan.Zero;
        foreach (var item in _status.CueList)
        {
            var cue = item.Cue;
            if (cue.Id == id)
                return cue.TimeCode ?? start;
            // Inactive cues take no time but do not reset the running start.
            if (!cue.IsActive)
                continue;
            // The length is the marked part, with the item's duration used when there is no mark
            // out. A zero or negative length adds nothing.
            var length = (cue.MarkOut ?? item.Duration) - (cue.MarkIn ?? TimeSpan.Zero);
            start = (cue.TimeCode ?? start) + (length > TimeSpan.Zero ? length * (1 + Math.Max(0, cue.RepeatTimes)) : TimeSpan.Zero);
        }

        // An Id not in the list gets the end of the list.
        return start;
    }

    /// <summary>A follower's incoming position (null: the leader stopped).</summary>
    private void OnTimecode(TimeSpan? position)
    {
        lock (_lock)
        {
            // Positions that were queued before a mode change or disposal are dropped.
            if (_disposed || _status.PlayerMode != PlayerMode.TimecodeFollower)
                return;
            var now = Now;
            if (position is not { } p)
            {
                // The log line appears only if something was playing, but the stop with lights off
                // always happens.
                if (_voices.Count > 0)
                    Log(LogLevel.Information, "The timecode stopped.");
                StopAll(lightsOff: true);
                // Clearing the last cue lets the next incoming position start its cue again.
                _lastCueId = null;
                Publish();
                return;
            }

            var restarted = p < _lastTimecode - TimeSpan.FromSeconds(1);
            _lastTimecode = p;
            // Picks the active cue with the latest timecode not after the position. Cues without a
            // timecode never match, since the lifted comparison with null is false.
            var cue = _status.CueList.Select(c => c.Cue)
                .Where(c => c.IsActive && c.TimeCode <= p)
                .MaxBy(c => c.TimeCode);
            if (cue is null)
                return;
            // Example: a cue at timecode 60 s and a position of 65 s give an offset of 5 s.
            var offset = p - cue.TimeCode!.Value;
            if (_main is { } voice && voice.Item.Id == cue.Id)
            {
                if ((voice.Elapsed(now) - offset).Duration() > MaxTimecodeDrift)
                {
                    // Seek moves the voice's start while it keeps playing. If this voice owns the
                    // media, the media player moves to the same point past the mark in.
                    voice.Seek(now, offset);
                    if (_mediaVoice == voice)
                        Media.Position = voice.MarkIn + offset;
                }
            }
            else if (cue.Id != _lastCueId || !_followedCueEnded || restarted)
            {
                // The cue is started back-dated by the offset, so it plays from where the leader
                // is. This happens for a different cue, for the last cue when it has not ended, or
                // after a restart.
                PlayCueNow(cue, now - offset, now);
            }

            Run(now);
        }
    }
}
