namespace ZenriVel.Tray.Networks;

/// <summary>
/// A network sent over UDP/IP to an address and port.
/// </summary>
public abstract class IPNetwork : NetworkBase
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

    protected IPNetwork(int port)
    {
        _port = port;
    }

    protected IPNetwork(IPNetwork other) : base(other)
    {
        _ipAddressType = other._ipAddressType;
        _ipAddress = other._ipAddress;
        _port = other._port;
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

    protected override bool ValuesEqual(NetworkBase other)
    {
        return other is IPNetwork n
               && n.IPAddressType == IPAddressType
               && n.IPAddress == IPAddress
               && n.Port == Port;
    }
}
