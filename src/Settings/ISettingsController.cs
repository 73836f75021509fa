using System.ComponentModel;
using ZenriVel.DotNetShared;
using ZenriVel.DotNetShared.Activation;

namespace ZenriVel.Tray.Settings;

/// <summary>
/// The program's settings. Every setter stores the value at once and applies it; PropertyChanged
/// is raised for each change, including the error messages.
/// </summary>
public interface ISettingsController : INotifyPropertyChanged
{
    /// <summary>Port of the listener that other RALLEREX programs connect to.</summary>
    int CommListenerPort { get; set; }

    int CommListenerPortDefault { get; }

    /// <summary>Why the listener could not use its port; null when it runs.</summary>
    string? CommListenerPortMessage { get; }

    bool OldMCP { get; set; }

    bool OscEnabled { get; set; }

    int OscPort { get; set; }

    /// <summary>Local address the OSC receiver listens on; null when none is chosen.</summary>
    string? OscIpAddress { get; set; }

    /// <summary>Why the OSC receiver could not start; null when it runs or is off.</summary>
    string? OscErrorMessage { get; }

    bool WebApiEnabled { get; set; }

    int WebApiPort { get; set; }

    /// <summary>Why the Web API port cannot be used (out of range); null when it can or the Web API is off.</summary>
    string? WebApiErrorMessage { get; }

    /// <summary>Name of the chosen theme.</summary>
    string ThemeName { get; set; }

    VideoPlaybackOptions VideoPlaybackOption { get; set; }

    /// <summary>Whether this installation can play video.</summary>
    bool SupportsVideo { get; }

    string SequenceFolder { get; }

    string MediaFolder { get; }

    string CommonDataFolder { get; }

    bool ExtendedLogging { get; set; }

    bool ShowRecentSequenceDetail { get; set; }

    /// <summary>The display the main window appears on.</summary>
    int DisplayNumber { get; set; }

    /// <summary>The licence state shared by the program.</summary>
    ILORActivation RALLEREXActivation { get; }

    /// <summary>Writes the settings to their file.</summary>
    void Save();
}
