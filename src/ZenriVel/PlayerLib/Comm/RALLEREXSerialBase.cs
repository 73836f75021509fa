namespace ZenriVel.PlayerLib.Comm;

/// <summary>
/// Talks to RALLEREX controllers on one serial port.
/// Every frame sent is [<see cref="FrameStart"/>, length, unit id, command, data...], where
/// length counts the bytes after it.
/// </summary>
public class RALLEREXSerialBase
{
    /// <summary>First byte of every frame.</summary>
    public const byte FrameStart = 0x7E;

    /// <summary>Unit id that every unit on the port listens to.</summary>
    public const byte AllUnits = 0x00;

    /// <summary>Keeps the units in the utility's control; sent to <see cref="AllUnits"/>.</summary>
    public const byte HeartBeatCommand = 0x01;

    /// <summary>Lets a unit take configuration changes.</summary>
    public const byte UnlockCommand = 0x02;

    /// <summary>Gives a unit a new unit id; the data is the new id.</summary>
    public const byte ChangeUnitIdCommand = 0x03;

    /// <summary>Sets one channel of a unit; the data is the channel (two bytes, high first, from 1) and the level.</summary>
    public const byte SetLevelCommand = 0x10;

    private readonly object _lock = new();
    private ISerialConnection? _connection;

    /// <summary>True while the port is open.</summary>
    public bool IsOpen => _connection != null;

    /// <summary>The open port; null until <see cref="Connect"/> succeeds and after <see cref="Disconnect"/>.</summary>
    public ComPortId? PortId { get; private set; }

    /// <summary>Opens <paramref name="port"/> at <paramref name="baudRate"/>, closing any port open before.</summary>
    public void Connect(ComPortId port, int baudRate)
    {
        lock (_lock)
        {
            CloseConnection();
            _connection = SerialPorts.Open(port, baudRate);
            PortId = port;
        }
    }

    /// <summary>Closes the port; does nothing when it is not open.</summary>
    public void Disconnect()
    {
        lock (_lock)
        {
            CloseConnection();
        }
    }

    public void SendHeartBeat() => Send(AllUnits, HeartBeatCommand);

    public void Unlock(byte unitId) => Send(unitId, UnlockCommand);

    public void ChangeUnitId(byte oldUnitId, byte newUnitId) => Send(oldUnitId, ChangeUnitIdCommand, newUnitId);

    /// <summary>Sets channel <paramref name="channel"/> (1..65535) of a unit to <paramref name="level"/> (0..255).</summary>
    public void SetLevel(byte unitId, int channel, byte level) =>
        Send(unitId, SetLevelCommand, (byte)(channel >> 8), (byte)channel, level);

    /// <summary>
    /// Sends poll <paramref name="command"/> to a unit and waits up to <paramref name="delay"/>
    /// for its reply. Returns the reply frame, or null when none came.
    /// </summary>
    public byte[]? DoPoll(byte unitId, byte command, TimeSpan delay)
    {
        lock (_lock)
        {
            var connection = RequireConnection();
            connection.Write(BuildFrame(unitId, command, Array.Empty<byte>()));
            return connection.Read(delay);
        }
    }

    /// <summary>Builds one frame: start, length, unit id, command, data.</summary>
    public static byte[] BuildFrame(byte unitId, byte command, byte[] data)
    {
        var frame = new byte[4 + data.Length];
        frame[0] = FrameStart;
        frame[1] = (byte)(2 + data.Length);
        frame[2] = unitId;
        frame[3] = command;
        data.CopyTo(frame, 4);
        return frame;
    }

    private void Send(byte unitId, byte command, params byte[] data)
    {
        lock (_lock)
        {
            RequireConnection().Write(BuildFrame(unitId, command, data));
        }
    }

    private ISerialConnection RequireConnection() =>
        _connection ?? throw new InvalidOperationException("The serial port is not open.");

    private void CloseConnection()
    {
        _connection?.Dispose();
        _connection = null;
        PortId = null;
    }
}
