namespace ZenriVel.Tray.ControllerSetup;

/// <summary>
/// What the controller setup page is doing.
/// </summary>
public enum ControllerSetupMode
{
    /// <summary>The list of setup utilities.</summary>
    Normal,

    /// <summary>The hardware utility is closed.</summary>
    Disabled,

    /// <summary>The network scan for Ethernet controllers.</summary>
    Scanning,

    /// <summary>PixieLink configuration was asked for.</summary>
    ConfigPixieLink,

    /// <summary>The hardware utility asked for the unit-id editor.</summary>
    HardwareUtilityConfig,

    /// <summary>The unit-id editor is shown.</summary>
    HardwareConfig,

    /// <summary>Back to the hardware scan results.</summary>
    ViewInformation,
}
