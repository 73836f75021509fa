namespace ZenriVel.DotNetShared;

/// <summary>
/// How the show player plays the video of a media file.
/// </summary>
public enum VideoPlaybackOptions
{
    /// <summary>Video in a window.</summary>
    Windowed,

    /// <summary>Video full screen on the chosen display.</summary>
    FullScreen,

    /// <summary>Sound only; the video is not shown.</summary>
    AudioOnly,
}
