namespace ZenriVel.Tray.Models;

/// <summary>
/// The protocol spoken to a USB DMX adapter.
/// </summary>
public enum DmxAdapterProtocol
{
    /// <summary>Framed messages to an adapter with its own DMX timing ("DMX USB Pro" style).</summary>
    DmxUsbPro,

    /// <summary>Raw DMX frames timed by the computer ("Open DMX" style).</summary>
    OpenDmx,
}
