using ZenriVel.PlayerLib;
using ZenriVel.PlayerLib.Comm;

namespace ZenriVel.Tray.ShowControl;

/// <summary>
/// One sequence playing: its channel events go to the outputs at their times, measured on the
/// player's clock from <see cref="Start"/>. It plays the marked part of the sequence RunTimes plus
/// RepeatTimes times.
/// </summary>
internal sealed class SequenceVoice
{
    private readonly SequenceEvent[] _events;
    private readonly List<SequenceEvent> _on = new();
    private readonly Outputs? _outputs;
    private int _next;
    private int _run;
    private DateTime? _pausedAt;

    public SequenceVoice(PlaybackItem item, SequenceFile file, Outputs? outputs, DateTime start, bool isBackground)
    {
        Item = item;
        _outputs = outputs;
        Start = start;
        IsBackground = isBackground;
        var run = item.Options.Run;
        MarkIn = run.MarkIn ?? TimeSpan.Zero;
        var end = run.MarkOut is { } o && o < file.Duration ? o : file.Duration;
        RunLength = end > MarkIn ? end - MarkIn : TimeSpan.Zero;
        Plays = Math.Max(1, run.RunTimes) + Math.Max(0, run.RepeatTimes);
        _events = file.Events.Where(e => e.End > MarkIn && e.Start < end).OrderBy(e => e.Start).ToArray();
        item.Duration = RunLength;
    }

    public PlaybackItem Item { get; }
    public DateTime Start { get; private set; }
    public bool IsBackground { get; }
    public TimeSpan MarkIn { get; }
    public TimeSpan RunLength { get; }
    public int Plays { get; }
    public bool IsPaused => _pausedAt is not null;

    /// <summary>When the last run ends (if never paused from now on).</summary>
    public DateTime End => Start + RunLength * Plays;

    /// <summary>Time since the start of the first run.</summary>
    public TimeSpan Elapsed(DateTime now) => (_pausedAt ?? now) - Start;

    /// <summary>Sends the events due at this time; returns false once every run has ended.</summary>
    public bool Update(DateTime now)
    {
        if (IsPaused)
            return true;
        var elapsed = now - Start;
        if (RunLength <= TimeSpan.Zero || elapsed >= RunLength * Plays)
        {
            Item.Position = RunLength;
            foreach (var e in _on.Where(e => e.End <= MarkIn + RunLength).ToList())
                Off(e);
            return false;
        }

        var run = elapsed < TimeSpan.Zero ? 0 : (int)(elapsed.Ticks / RunLength.Ticks);
        if (run != _run)
        {
            ChannelsOff();
            _run = run;
        }

        var position = MarkIn + (elapsed < TimeSpan.Zero ? TimeSpan.Zero : elapsed - RunLength * run);
        Item.Position = position - MarkIn;
        foreach (var e in _on.Where(e => e.End <= position).ToList())
            Off(e);
        for (; _next < _events.Length && _events[_next].Start <= position; _next++)
        {
            var e = _events[_next];
            if (e.End > position)
            {
                _on.Add(e);
                _outputs?.SetLevel(e.Network, e.Unit, e.Channel, e.Level);
            }
        }

        return true;
    }

    /// <summary>Moves to this time from the start of the first run.</summary>
    public void Seek(DateTime now, TimeSpan elapsed)
    {
        ChannelsOff();
        Start = now - elapsed;
        if (_pausedAt is not null)
            _pausedAt = now;
        _run = RunLength > TimeSpan.Zero && elapsed > TimeSpan.Zero ? (int)(elapsed.Ticks / RunLength.Ticks) : 0;
    }

    public void Pause(DateTime now) => _pausedAt ??= now;

    public void Resume(DateTime now)
    {
        if (_pausedAt is { } p)
            Start += now - p;
        _pausedAt = null;
    }

    /// <summary>Sets every channel this voice holds on back to zero.</summary>
    public void ChannelsOff()
    {
        foreach (var e in _on.ToList())
            Off(e);
        _next = 0;
    }

    private void Off(SequenceEvent e)
    {
        _on.Remove(e);
        // Another event of this voice may still hold the same channel.
        var other = _on.LastOrDefault(o => o.Network == e.Network && o.Unit == e.Unit && o.Channel == e.Channel);
        _outputs?.SetLevel(e.Network, e.Unit, e.Channel, other?.Level ?? 0);
    }
}
