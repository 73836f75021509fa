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
}
