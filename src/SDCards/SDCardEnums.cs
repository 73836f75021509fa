namespace ZenriVel.Tray.SDCards;

/// <summary>
/// The kind of stand-alone controller (director) that plays the SD card.
/// </summary>
public enum DirectorKind
{
    /// <summary>Mini Director: plays on power or trigger; it has no clock.</summary>
    MiniDirector,

    /// <summary>MP3 media player director.</summary>
    Mp3MediaPlayer,

    /// <summary>Director with up to four ports.</summary>
    Director4,

    /// <summary>WG director, which may drive several directors.</summary>
    WG,

    /// <summary>Classic director, the only kind whose clock can be set from the card.</summary>
    Classic,
}

/// <summary>
/// The hardware generation of the director.
/// </summary>
public enum DirectorGen
{
    Gen1,
    Gen3,
    Gen4,
    DIN14,
}

/// <summary>
/// The protocol spoken on one director port.
/// </summary>
public enum PortProtocol
{
    ENTTEC,
    DMX512,
    DMX512Enx,
    RALLEREX,
}

/// <summary>
/// When a show on the card plays. The names <see cref="AutoPlay"/>, <see cref="Schedule"/>,
/// <see cref="Trigger"/> and <see cref="TriggerShowing"/> are aliases of the <c>On...</c> values.
/// </summary>
public enum SDPlayType
{
    /// <summary>Plays whenever the director has power.</summary>
    OnPower = 0,

    /// <summary>Plays on the weekly schedule.</summary>
    OnSchedule = 1,

    /// <summary>Plays when its trigger input fires.</summary>
    OnTrigger = 2,

    /// <summary>Plays when triggered, and also on power.</summary>
    OnTriggerAndPower = 3,

    /// <summary>Alias of <see cref="OnPower"/>.</summary>
    AutoPlay = OnPower,

    /// <summary>Alias of <see cref="OnSchedule"/>.</summary>
    Schedule = OnSchedule,

    /// <summary>Alias of <see cref="OnTrigger"/>.</summary>
    Trigger = OnTrigger,

    /// <summary>Alias of <see cref="OnTriggerAndPower"/>.</summary>
    TriggerShowing = OnTriggerAndPower,
}

/// <summary>
/// How a show on the card repeats.
/// </summary>
public enum SDScheduleType
{
    /// <summary>Loops without end.</summary>
    Infinite,

    /// <summary>Plays once.</summary>
    Once,

    /// <summary>Plays the shows on the card in turn.</summary>
    RoundRobin,

    /// <summary>Plays once every 15 minutes.</summary>
    Every15Minutes,

    /// <summary>Plays once every 30 minutes.</summary>
    Every30Minutes,

    /// <summary>Plays once every hour.</summary>
    EveryHour,

    /// <summary>Plays once every two hours.</summary>
    Every2Hours,
}

/// <summary>
/// What the director does between two plays of a show.
/// </summary>
public enum SDBetweenShows
{
    /// <summary>Leaves the lights as the show ended them.</summary>
    Continue,

    /// <summary>Turns the lights off.</summary>
    Off,

    /// <summary>Plays the filler sequence.</summary>
    Filler,
}
