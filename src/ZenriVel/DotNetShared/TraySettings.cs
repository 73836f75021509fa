namespace ZenriVel.DotNetShared;

/// <summary>
/// The program's stored settings (kept as JSON by <see cref="JsonSettingsManager{T}"/>). Each
/// area adds the settings it keeps.
/// </summary>
public class TraySettings
{
    /// <summary>Address of the activation server (by default its stand-in on this machine).</summary>
    public string ActivationServerUrl { get; set; } = Activation.ActivationInet.DefaultServerUrl;
    /// <summary>The web port the controller setup's network scan asks each address on.</summary>
    public int ControllerWebPort { get; set; } = 80;

    /// <summary>The show player's audio volume, 0..100.</summary>
    public int PlayerVolume { get; set; } = 100;

    /// <summary>The show player's master dimmer, 0..100.</summary>
    public int PlayerDimming { get; set; } = 100;

    /// <summary>The UDP port (on this machine) that the timecode leader sends to and followers listen on.</summary>
    public int TimecodePort { get; set; } = 20560;

    /// <summary>Show file of the last on-demand show.</summary>
    public string LastOnDemandShowFilepath { get; set; } = string.Empty;

    /// <summary>Folder of the last opened or saved cue file.</summary>
    public string? LastCueFileDirectory { get; set; }

    /// <summary>TCP port (on this machine) of the listener that other RALLEREX programs connect to.</summary>
    public int CommListenerPort { get; set; } = DefaultCommListenerPort;

    /// <summary>The comm listener's port unless the user chose another.</summary>
    public const int DefaultCommListenerPort = 21580;

    /// <summary>Talk to other programs as the old MCP did.</summary>
    public bool OldMCP { get; set; }

    /// <summary>Whether the OSC receiver runs.</summary>
    public bool OscEnabled { get; set; }

    /// <summary>UDP port of the OSC receiver.</summary>
    public int OscPort { get; set; } = 8000;

    /// <summary>Local address the OSC receiver listens on; null for every address.</summary>
    public string? OscIpAddress { get; set; }

    /// <summary>Whether the Web API is on (no Web API server in this version).</summary>
    public bool WebApiEnabled { get; set; }

    /// <summary>Port of the Web API.</summary>
    public int WebApiPort { get; set; } = 8080;

    /// <summary>Name of the chosen theme; empty for the theme service's default.</summary>
    public string ThemeName { get; set; } = string.Empty;

    /// <summary>How the show player plays the video of a media file.</summary>
    [System.Text.Json.Serialization.JsonConverter(typeof(System.Text.Json.Serialization.JsonStringEnumConverter<VideoPlaybackOptions>))]
    public VideoPlaybackOptions VideoPlaybackOption { get; set; }

    /// <summary>Whether the log keeps debug lines too.</summary>
    public bool ExtendedLogging { get; set; }

    /// <summary>Whether the recent sequences list shows details.</summary>
    public bool ShowRecentSequenceDetail { get; set; }

    /// <summary>The display (1 = the main one) that the main window appears on.</summary>
    public int DisplayNumber { get; set; } = 1;

    /// <summary>Id of the preview the test console last tested.</summary>
    public string? TestConsolePreviewId { get; set; }
}
