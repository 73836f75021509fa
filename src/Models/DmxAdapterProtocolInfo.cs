namespace ZenriVel.Tray.Models;

/// <summary>
/// A DMX adapter protocol that may be chosen, with its display name.
/// </summary>
public sealed record DmxAdapterProtocolInfo(DmxAdapterProtocol Protocol, string Name)
{
    public override string ToString() => Name;
}
