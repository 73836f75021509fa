using ZenriVel.UI.Services.Themes;

namespace ZenriVel.UI.Services.App;

/// <summary>
/// What the application offers to view models: its identity, the OS shell and the other programs.
/// </summary>
public interface IAppService
{
    /// <summary>Version text shown to the user.</summary>
    string VersionString { get; }

    string ProductName { get; }

    string Copyright { get; }

    /// <summary>Version of the product, or null when it is unknown.</summary>
    Version? ProductVersion { get; }

    /// <summary>True when the licence page shows licence details.</summary>
    bool ShowLicenseInfo { get; }

    /// <summary>Whether the program starts when the user logs in.</summary>
    bool AutoLaunch { get; set; }

    IThemeService ThemeService { get; }

    /// <summary>Opens the file in the program that edits it.</summary>
    void EditFile(string filepath);

    /// <summary>Opens the file manager at the file's folder with the file selected.</summary>
    void OpenFileLocation(string filepath);

    /// <summary>Opens the file manager at the folder.</summary>
    void ExploreFolder(string folder);

    /// <summary>Lets the user choose another data folder; true when it changed.</summary>
    bool ChangeRALLEREXFolder();

    /// <summary>Opens the address in the web browser.</summary>
    void OpenUri(string uri);

    /// <summary>Runs the offline registration; true when it succeeded.</summary>
    bool RegisterOffline();

    void StartSequencer(SequencerCmdLineArgs args);

    void StartHardwareUtility();

    void StartServoDogUtility();

    void StartPixCon16Config();

    /// <summary>Lets the user pick a network settings file and imports it.</summary>
    void ImportNetworkSettings();

    /// <summary>Lets the user pick a file and exports the network settings to it.</summary>
    void ExportNetworkSettings();

    /// <summary>Serial ports with FTDI adapters, ordered by port number.</summary>
    IEnumerable<FtdiSerialPort> GetFTDISerialPorts();
}
