// Stand-in for the audio/video player that plays musical sequences' media (an outside program):
// nothing is heard; the position runs by the clock while playing, and pause, volume and mute are kept.
// Each play, pause, stop and change of volume or mute prints `[media] ...` with the player's state.
using System.Diagnostics;
using ZenriVel.PlayerLib;

namespace ZenriVel.Tray.Stubs;

/// <summary>The media-player stand-in: a clock-driven player.</summary>
public sealed class ClockMediaPlayer : IRallerexMediaPlayer
{
    private readonly Stopwatch _clock = new();
    private TimeSpan _offset;
    private int _volume = 100;
    private bool _isMuted;

    /// <summary>The loaded media file, or null.</summary>
    public string? Media { get; private set; }

    public bool IsPlaying => _clock.IsRunning;

    public TimeSpan Position
    {
        get => _offset + _clock.Elapsed;
        set
        {
            _offset = value < TimeSpan.Zero ? TimeSpan.Zero : value;
            if (_clock.IsRunning) _clock.Restart(); else _clock.Reset();
        }
    }

    public int Volume
    {
        get => _volume;
        set
        {
            value = Math.Clamp(value, 0, 100);
            if (value == _volume) return;
            _volume = value;
            Print();
        }
    }

    public bool IsMuted
    {
        get => _isMuted;
        set
        {
            if (value == _isMuted) return;
            _isMuted = value;
            Print();
        }
    }

    public void Open(string mediaFilepath)
    {
        Media = mediaFilepath;
        _clock.Reset();
        _offset = TimeSpan.Zero;
    }

    public void Play()
    {
        if (Media is null) return;
        _clock.Start();
        Print();
    }

    public void Pause()
    {
        _clock.Stop();
        if (Media is not null) Print();
    }

    public void Stop()
    {
        if (Media is null) return;
        Media = null;
        _clock.Reset();
        _offset = TimeSpan.Zero;
        Print();
    }

    private void Print() => Console.WriteLine($"[media] {this}");

    public override string ToString() =>
        (Media is null ? "stopped" : $"{Path.GetFileName(Media)} {(IsPlaying ? "playing" : "paused")} at {Position:hh\\:mm\\:ss}")
        + $", volume {Volume}{(IsMuted ? ", muted" : "")}";
}
