namespace ZenriVel.Tray.Networks;

/// <summary>
/// A network sent over UDP/IP to an address and port, carrying a range of DMX universes.
/// </summary>
public abstract class IPNetwork : NetworkBase, IDmxNetwork
{
    /// <summary>Address given to a manual address when none was entered.</summary>
    public static string DefaultIPAddress => "127.0.0.1";

    /// <summary>The Art-Net UDP port.</summary>
    public const int DefaultArtNetPort = 6454;

    /// <summary>The E1.31 (sACN) UDP port.</summary>
    public const int DefaultE131Port = 5568;

    private IPAddressType _ipAddressType;
    private string _ipAddress = DefaultIPAddress;
    private int _port;
    private int _startDmxUniverse;
    private int _endDmxUniverse;

    protected IPNetwork(int port, int firstUniverse)
    {
        _port = port;
        _startDmxUniverse = _endDmxUniverse = firstUniverse;
    }

    protected IPNetwork(IPNetwork other) : base(other)
    {
        _ipAddressType = other._ipAddressType;
        _ipAddress = other._ipAddress;
        _port = other._port;
        _startDmxUniverse = other._startDmxUniverse;
        _endDmxUniverse = other._endDmxUniverse;
    }

    public IPAddressType IPAddressType
    {
        get => _ipAddressType;
        set => SetProperty(ref _ipAddressType, value);
    }

    /// <summary>
    /// Destination address in dotted form.
    /// </summary>
    public string IPAddress
    {
        get => _ipAddress;
        set => SetProperty(ref _ipAddress, value);
    }

    public int Port
    {
        get => _port;
        set => SetProperty(ref _port, value);
    }

    public int StartDmxUniverse
    {
        get => _startDmxUniverse;
        set => SetProperty(ref _startDmxUniverse, value);
    }

    public int EndDmxUniverse
    {
        get => _endDmxUniverse;
        set => SetProperty(ref _endDmxUniverse, value);
    }

    protected override bool ValuesEqual(NetworkBase other)
    {
        return other is IPNetwork n
               && n.IPAddressType == IPAddressType
               && n.IPAddress == IPAddress
               && n.Port == Port
               && n.StartDmxUniverse == StartDmxUniverse
               && n.EndDmxUniverse == EndDmxUniverse;
    }
}
