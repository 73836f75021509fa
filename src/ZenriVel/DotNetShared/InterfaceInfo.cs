using System.Net;

namespace ZenriVel.DotNetShared;

/// <summary>
/// An IP address of this computer and the network interface it belongs to.
/// </summary>
/// <param name="Name">Name of the network interface.</param>
/// <param name="IPAddress">The address.</param>
public sealed record InterfaceInfo(string Name, IPAddress IPAddress)
{
    public override string ToString() => $"{IPAddress} ({Name})";
}
