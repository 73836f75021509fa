namespace ZenriVel.UI.Services.App;

/// <summary>
/// A serial port with an FTDI adapter found on this computer.
/// </summary>
/// <param name="PortNumber">COM port number (COM3 is 3).</param>
/// <param name="Name">Port name, e.g. "COM3".</param>
/// <param name="MaxSpeed">Highest baud rate the adapter supports.</param>
public record FtdiSerialPort(int PortNumber, string Name, int MaxSpeed);
