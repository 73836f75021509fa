using System.Net;

namespace ZenriVel.Tray.ControllerSetup;

/// <summary>
/// A controller that answered a network scan.
/// </summary>
public sealed class ScanResultItem
{
    /// <param name="ipAddress">Address that answered.</param>
    /// <param name="name">Name the controller gave, e.g. its web page's title.</param>
    public ScanResultItem(IPAddress ipAddress, string name)
    {
        IPAddress = ipAddress;
        Name = name;
    }

    public IPAddress IPAddress { get; }

    public string Name { get; }

    public override string ToString() => string.IsNullOrEmpty(Name) ? IPAddress.ToString() : $"{IPAddress} {Name}";
}
