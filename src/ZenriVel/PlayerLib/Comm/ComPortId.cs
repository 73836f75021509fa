namespace ZenriVel.PlayerLib.Comm;

/// <summary>
/// Names a serial port by its number (COM3 is 3).
/// </summary>
public sealed record ComPortId
{
    public ComPortId(byte portNumber)
    {
        PortNumber = portNumber;
    }

    public int PortNumber { get; }

    public override string ToString() => "COM" + PortNumber;
}
