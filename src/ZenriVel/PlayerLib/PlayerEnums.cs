namespace ZenriVel.PlayerLib;

/// <summary>What the player is doing right now.</summary>
public enum PlaybackState
{
    Stopped,
    Playing,
    Paused,
}

/// <summary>
/// When a stop, a pause or an on-demand show takes effect; TurnLightsOff stops at once and blacks
/// the outputs out.
/// </summary>
public enum StopOption
{
    /// <summary>At once.</summary>
    Immediately,

    /// <summary>When the sequence now playing ends.</summary>
    AfterSong,

    /// <summary>Alias of <see cref="AfterSong"/>.</summary>
    AfterSequence = AfterSong,

    /// <summary>At once, with every output channel set to zero.</summary>
    TurnLightsOff,
}

/// <summary>Where items go in a queue.</summary>
public enum QueueLocation
{
    AtTop,
    AtBottom,
}

/// <summary>Where a playing or queued sequence comes from.</summary>
public enum PlaySource
{
    /// <summary>A playlist of a scheduled show.</summary>
    Show,

    /// <summary>A playlist of the on-demand show.</summary>
    OnDemandShow,

    /// <summary>A sequence override fired by the user.</summary>
    ShowOverride,

    /// <summary>A cue of the cue list.</summary>
    Cue,

    /// <summary>Made by the player itself (fillers, blackout); cannot be copied.</summary>
    InternalGenerated,
}

/// <summary>Pause state to apply when a sequence starts or ends.</summary>
public enum PlayPauseMode
{
    /// <summary>Leave the pause state as it is.</summary>
    AsIs,

    /// <summary>Run (resume if paused).</summary>
    Play,

    /// <summary>Pause.</summary>
    Pause,
}

/// <summary>How a sequence override is fired.</summary>
public enum OverrideType
{
    /// <summary>Play at once, over what plays.</summary>
    PlayNow,

    /// <summary>Queue at the top of the upcoming queue.</summary>
    PlayNext,
}
