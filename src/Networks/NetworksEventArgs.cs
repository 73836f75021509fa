namespace ZenriVel.Tray.Networks;

/// <summary>
/// The networks that were added, updated or removed.
/// </summary>
public sealed class NetworksEventArgs : EventArgs
{
    public NetworksEventArgs(IEnumerable<NetworkBase> networks)
    {
        Networks = networks.ToArray();
    }

    public NetworksEventArgs(params NetworkBase[] networks) : this((IEnumerable<NetworkBase>)networks)
    {
    }

    public IEnumerable<NetworkBase> Networks { get; }
}

/// <summary>
/// Raised when a network's status, and so possibly the overall status, changed.
/// </summary>
public sealed class NetworkStatusChangedEventArgs : EventArgs
{
    public NetworkStatusChangedEventArgs(NetworkBase? network, CommunicationStatus status)
    {
        Network = network;
        Status = status;
    }

    /// <summary>The network whose status changed, or null for a change of all of them.</summary>
    public NetworkBase? Network { get; }

    /// <summary>The new status of <see cref="Network"/> (or the overall status when null).</summary>
    public CommunicationStatus Status { get; }
}
