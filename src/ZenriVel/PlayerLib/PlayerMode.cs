namespace ZenriVel.PlayerLib;

/// <summary>
/// Mode the show player runs in. Some modes are known by two names; each second name is an alias
/// of the same value, so a mode set under one name is reported under the other as well.
/// </summary>
public enum PlayerMode
{
    /// <summary>Player disabled: nothing plays, outputs are released.</summary>
    None = 0,

    /// <summary>Alias of <see cref="None"/>.</summary>
    Disabled = None,

    /// <summary>Show player: runs the active shows on their schedules.</summary>
    FseqPlaylist = 1,

    /// <summary>Alias of <see cref="FseqPlaylist"/>.</summary>
    ShowPlayer = FseqPlaylist,

    /// <summary>Alias of <see cref="FseqPlaylist"/> (the show mode builds the shows' playback files).</summary>
    LightOMusic = FseqPlaylist,

    /// <summary>Live player: plays the cue list on command.</summary>
    LivePlayer = 2,

    /// <summary>Timecode leader: plays the cue list and sends its position as timecode.</summary>
    TimecodeLeader = 3,

    /// <summary>Alias of <see cref="TimecodeLeader"/>.</summary>
    TimecodeLeaderPlayer = TimecodeLeader,

    /// <summary>Timecode follower: starts and seeks cues from the incoming timecode.</summary>
    TimecodeFollower = 4,

    /// <summary>Alias of <see cref="TimecodeFollower"/>.</summary>
    TimecodeFollowerPlayer = TimecodeFollower,

    /// <summary>Live show mode that builds the shows' playback files; no picker entry reports it.</summary>
    LightOMusicLive = 5,
}
