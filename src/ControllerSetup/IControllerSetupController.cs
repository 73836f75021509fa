using System.Collections.ObjectModel;

namespace ZenriVel.Tray.ControllerSetup;

/// <summary>
/// Runs the controller setup page: its mode, the network interfaces and the network scan.
/// </summary>
public interface IControllerSetupController
{
    /// <summary>Raised with the new mode when <see cref="SetupMode"/> really changes.</summary>
    event EventHandler<ControllerSetupMode> ModeChanged;

    /// <summary>Raised when <see cref="SelectedNetwork"/> changes; the argument may be null.</summary>
    event EventHandler<NetworkInterfaceInfo?> SelectedNetworkChanged;

    ControllerSetupMode SetupMode { get; set; }

    /// <summary>This computer's network interfaces; one instance, refilled in place.</summary>
    ObservableCollection<NetworkInterfaceInfo> NetworkInterfaces { get; }

    /// <summary>The interface whose subnet is scanned, or null.</summary>
    NetworkInterfaceInfo? SelectedNetwork { get; set; }

    /// <summary>Reads the network interfaces again into <see cref="NetworkInterfaces"/>.</summary>
    void UpdateNetworkInterfaces();

    /// <summary>
    /// Scans the subnet of <see cref="SelectedNetwork"/> for controllers and fills
    /// <paramref name="result"/>; a failure sets its error message and throws nothing.
    /// </summary>
    /// <param name="timeoutMilliseconds">Time limit for each address.</param>
    Task ScanNetworkAsync(int timeoutMilliseconds, NetworkScanResult result);
}
