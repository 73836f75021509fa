namespace ZenriVel.Tray.Networks;

/// <summary>
/// A network on a COM port.
/// </summary>
public abstract class SerialNetwork : NetworkBase
{
    private int _portNumber;

    protected SerialNetwork()
    {
    }

    protected SerialNetwork(SerialNetwork other) : base(other)
    {
        _portNumber = other._portNumber;
    }

    /// <summary>
    /// COM port number (COM3 is 3); 0 when no port is chosen.
    /// </summary>
    public int PortNumber
    {
        get => _portNumber;
        set => SetProperty(ref _portNumber, value);
    }

    protected override bool ValuesEqual(NetworkBase other)
    {
        return other is SerialNetwork s && s.PortNumber == PortNumber;
    }
}
