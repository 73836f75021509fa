namespace ZenriVel.PlayerLib;

/// <summary>
/// The audio/video player that plays a musical sequence's media (an outside program; a
/// clock-driven stand-in here). One media file at a time.
/// </summary>
public interface IRallerexMediaPlayer
{
    /// <summary>Loads a media file, stopped at its start.</summary>
    void Open(string mediaFilepath);

    /// <summary>Starts or resumes playing.</summary>
    void Play();

    /// <summary>Pauses; <see cref="Play"/> resumes from here.</summary>
    void Pause();

    /// <summary>Stops and unloads the media.</summary>
    void Stop();

    /// <summary>Position in the media; setting it seeks.</summary>
    TimeSpan Position { get; set; }

    /// <summary>Volume, 0..100.</summary>
    int Volume { get; set; }

    bool IsMuted { get; set; }
}
