using System.Net;

namespace ZenriVel.Tray.ControllerSetup;

/// <summary>
/// A network interface of this computer that a scan can run on.
/// </summary>
public sealed class NetworkInterfaceInfo
{
    /// <param name="id">The operating system's id of the interface.</param>
    /// <param name="name">Interface name, e.g. "eth0".</param>
    /// <param name="description">The operating system's description of the interface.</param>
    /// <param name="ipv4Address">Its IPv4 address, or null when it has none.</param>
    /// <param name="prefixLength">Length of the IPv4 subnet prefix (24 for 255.255.255.0).</param>
    public NetworkInterfaceInfo(string id, string name, string description, IPAddress? ipv4Address, int prefixLength)
    {
        Id = id;
        Name = name;
        Description = description;
        IPv4Address = ipv4Address;
        PrefixLength = prefixLength;
    }

    public string Id { get; }

    public string Name { get; }

    public string Description { get; }

    public IPAddress? IPv4Address { get; }

    public int PrefixLength { get; }

    public override string ToString() =>
        IPv4Address == null ? Name : $"{Name} ({IPv4Address}/{PrefixLength})";
}
