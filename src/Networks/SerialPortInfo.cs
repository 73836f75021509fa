namespace ZenriVel.Tray.Networks;

/// <summary>
/// A COM port that a serial network may use.
/// </summary>
public sealed class SerialPortInfo
{
    /// <param name="portNumber">COM port number (COM3 is 3).</param>
    /// <param name="name">Port name, e.g. "COM3".</param>
    /// <param name="maxSpeed">Highest baud rate the port supports.</param>
    /// <param name="isVirtual">True for a port made by software rather than an adapter.</param>
    /// <param name="inUse">True when a stored serial network holds the port.</param>
    /// <param name="isMissing">True for a port a network names that is not present now.</param>
    public SerialPortInfo(int portNumber, string name, int maxSpeed, bool isVirtual, bool inUse, bool isMissing)
    {
        PortNumber = portNumber;
        Name = name;
        MaxSpeed = maxSpeed;
        IsVirtual = isVirtual;
        InUse = inUse;
        IsMissing = isMissing;
    }

    public int PortNumber { get; }

    public string Name { get; }

    public int MaxSpeed { get; }

    public bool IsVirtual { get; }

    public bool InUse { get; }

    public bool IsMissing { get; }

    /// <summary>True when the port is present on this computer now.</summary>
    public bool IsAttached => !IsMissing;

    public override string ToString() => Name + (InUse ? " (in use)" : "") + (IsMissing ? " (not attached)" : "");
}
