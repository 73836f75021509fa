namespace ZenriVel.PlayerLib.Comm;

/// <summary>
/// Opens serial ports for the output layer.
/// </summary>
public static class SerialPorts
{
    /// <summary>
    /// Opens a port at a baud rate. Set by whatever provides the ports (here the serial stand-in);
    /// while it is null no port can be opened.
    /// </summary>
    public static Func<ComPortId, int, ISerialConnection>? Opener { get; set; }

    /// <summary>Opens <paramref name="port"/>; throws when no port provider is set or the port cannot open.</summary>
    public static ISerialConnection Open(ComPortId port, int baudRate)
    {
        var opener = Opener ?? throw new InvalidOperationException($"No serial ports are available to open {port}.");
        return opener(port, baudRate);
    }
}
