// Stand-in for this computer's serial ports (USB-serial adapters COM1..COM4) and the lighting controllers
// on them. COM1..COM3 each carry RALLEREX controller units; COM4 is a USB DMX adapter (one DMX line, spoken
// to as unit 1). Each unit keeps its channel levels from the frames it receives (RALLEREXSerialBase
// framing), answers polls, and takes the unlock and unit-id change commands. The console command
// `device [COMn [unit]]` prints the ports, or one unit's levels.
using System.Globalization;
using ZenriVel.PlayerLib.Comm;

namespace ZenriVel.Tray.Stubs;

/// <summary>The serial ports stand-in.</summary>
public static class SerialDevices
{
    /// <summary>Highest speed the simulated ports take, in baud.</summary>
    public const int MaxSpeed = 500000;

    private static readonly SimulatedPort[] _ports =
    {
        new(1, false, (1, 1), (2, 1)),
        new(2, false, (1, 2)),
        new(3, false, (1, 1), (2, 2), (3, 1)),
        new(4, true, (1, 0)),
    };

    /// <summary>The ports present, by number.</summary>
    public static IReadOnlyList<SimulatedPort> Ports => _ports;

    /// <summary>The port of that number, or null when it is not present.</summary>
    public static SimulatedPort? Find(int portNumber) => _ports.FirstOrDefault(p => p.Number == portNumber);

    /// <summary>Makes the output layer open these ports and adds the `device` console command. Safe to call again.</summary>
    public static void Install()
    {
        SerialPorts.Opener = Open;
        ConsoleCommands.Register("device", "device [COMn [unit]]      list the serial stand-in's ports, or print a unit's channel levels", RunDeviceCommand);
    }

    /// <summary>Sets every unit back to its first id, unlocked state and all levels 0 (for tests).</summary>
    public static void Reset()
    {
        foreach (var port in _ports)
            port.Reset();
    }

    /// <summary>Opens a port: fails when it is absent, already open, or asked for a speed it does not take.</summary>
    public static ISerialConnection Open(ComPortId port, int baudRate)
    {
        var simulated = Find(port.PortNumber) ?? throw new IOException($"The port {port} does not exist.");
        if (baudRate <= 0 || baudRate > MaxSpeed)
            throw new ArgumentOutOfRangeException(nameof(baudRate), baudRate, $"{port} does not take {baudRate} baud.");
        return simulated.Open();
    }

    private static void RunDeviceCommand(string args, TextWriter output)
    {
        var parts = args.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
        {
            foreach (var p in _ports)
                output.WriteLine(p.Describe());
            return;
        }
        var number = int.TryParse(parts[0].ToUpperInvariant().Replace("COM", ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out var n) ? n : -1;
        var port = Find(number) ?? throw new ConsoleCommandException($"no port {parts[0]}");
        var unitId = parts.Length > 1 ? int.Parse(parts[1], CultureInfo.InvariantCulture) : 1;
        output.WriteLine(port.DescribeUnit(unitId));
    }
}

/// <summary>A simulated serial port and the units behind it.</summary>
public sealed class SimulatedPort
{
    /// <summary>Channels each unit keeps.</summary>
    public const int ChannelsPerUnit = 512;

    private readonly (byte Id, byte Type)[] _initialUnits;
    private readonly List<SimulatedUnit> _units = new();
    private Connection? _open;

    internal SimulatedPort(int number, bool isDmxAdapter, params (byte Id, byte Type)[] units)
    {
        Number = number;
        IsDmxAdapter = isDmxAdapter;
        _initialUnits = units;
        Reset();
    }

    public int Number { get; }

    public string Name => "COM" + Number;

    /// <summary>True for a USB DMX adapter (one DMX line as unit 1, answering no polls).</summary>
    public bool IsDmxAdapter { get; }

    /// <summary>True while a connection holds the port.</summary>
    public bool IsOpen
    {
        get { lock (this) return _open != null; }
    }

    /// <summary>A unit's level of a channel (1-based); 0 when the unit or channel is absent.</summary>
    public byte Level(int unitId, int channel)
    {
        lock (this)
        {
            var unit = _units.FirstOrDefault(u => u.Id == unitId);
            return unit != null && channel >= 1 && channel <= ChannelsPerUnit ? unit.Levels[channel - 1] : (byte)0;
        }
    }

    internal void Reset()
    {
        lock (this)
        {
            _units.Clear();
            foreach (var (id, type) in _initialUnits)
                _units.Add(new SimulatedUnit(id, type));
        }
    }

    internal ISerialConnection Open()
    {
        lock (this)
        {
            if (_open != null)
                throw new UnauthorizedAccessException($"{Name} is in use.");
            return _open = new Connection(this);
        }
    }

    internal string Describe()
    {
        lock (this)
        {
            var kind = IsDmxAdapter ? "USB DMX adapter" : "RALLEREX units " + string.Join(", ", _units.Select(u => u.Id.ToString("D2", CultureInfo.InvariantCulture)));
            return $"{Name}: {kind}{(_open != null ? " (open)" : "")}";
        }
    }

    internal string DescribeUnit(int unitId)
    {
        lock (this)
        {
            var unit = _units.FirstOrDefault(u => u.Id == unitId);
            if (unit == null)
                return $"{Name}: no unit {unitId:D2}";
            var last = Array.FindLastIndex(unit.Levels, l => l != 0) + 1;
            var rows = Math.Max(1, (last + 15) / 16);
            var text = new System.Text.StringBuilder($"{Name} unit {unit.Id:D2}{(unit.IsUnlocked ? " (unlocked)" : "")}:");
            for (var r = 0; r < rows; r++)
                text.Append(CultureInfo.InvariantCulture, $"{Environment.NewLine}  {r * 16 + 1,3}-{r * 16 + 16,3}: ")
                    .Append(string.Join(' ', unit.Levels.Skip(r * 16).Take(16)));
            return text.ToString();
        }
    }

    // Carries out one frame [start, length, unit id, command, data...]; returns the reply, if any.
    private byte[]? Receive(byte[] frame)
    {
        if (frame.Length < 4 || frame[0] != RALLEREXSerialBase.FrameStart || frame[1] != frame.Length - 2)
            return null;
        var (unitId, command, data) = (frame[2], frame[3], frame[4..]);
        lock (this)
        {
            var units = unitId == RALLEREXSerialBase.AllUnits ? _units.ToList() : _units.Where(u => u.Id == unitId).ToList();
            foreach (var unit in units)
            {
                switch (command)
                {
                    case RALLEREXSerialBase.HeartBeatCommand:
                        unit.LastHeartBeat = DateTime.UtcNow;
                        break;
                    case RALLEREXSerialBase.UnlockCommand:
                        unit.IsUnlocked = true;
                        break;
                    case RALLEREXSerialBase.ChangeUnitIdCommand when data.Length == 1 && unit.IsUnlocked
                        && data[0] != 0 && _units.All(u => u.Id != data[0]):
                        unit.Id = data[0];
                        unit.IsUnlocked = false;
                        break;
                    case RALLEREXSerialBase.SetLevelCommand when data.Length == 3:
                        var channel = (data[0] << 8) | data[1];
                        if (channel >= 1 && channel <= ChannelsPerUnit)
                            unit.Levels[channel - 1] = data[2];
                        break;
                    case PlayerPollCommands.DoGetUnitConfig or PlayerPollCommands.DoGetControllerConfig
                        when !IsDmxAdapter && unitId != RALLEREXSerialBase.AllUnits:
                        // Reply: unit id, type code, channel count / 256, command, subnet and universe as ASCII digits.
                        return new byte[] { unit.Id, unit.Type, ChannelsPerUnit / 256, command, (byte)'0', (byte)('0' + unit.Id % 10) };
                }
            }
        }
        return null;
    }

    private void Close(Connection connection)
    {
        lock (this)
            if (_open == connection)
                _open = null;
    }

    private sealed class Connection(SimulatedPort port) : ISerialConnection
    {
        private readonly Queue<byte[]> _replies = new();
        private bool _closed;

        public void Write(byte[] frame)
        {
            if (_closed)
                throw new InvalidOperationException($"{port.Name} is closed.");
            if (port.Receive(frame) is { } reply)
                lock (_replies)
                {
                    _replies.Enqueue(reply);
                    Monitor.PulseAll(_replies);
                }
        }

        public byte[]? Read(TimeSpan timeout)
        {
            var end = DateTime.UtcNow + timeout;
            lock (_replies)
            {
                while (_replies.Count == 0)
                {
                    var left = end - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero || !Monitor.Wait(_replies, left))
                        return null;
                }
                return _replies.Dequeue();
            }
        }

        public void Dispose()
        {
            _closed = true;
            port.Close(this);
        }
    }
}

/// <summary>A simulated controller unit: its id, type code and channel levels.</summary>
public sealed class SimulatedUnit(byte id, byte type)
{
    public byte Id { get; internal set; } = id;

    /// <summary>Type code the unit answers polls with.</summary>
    public byte Type { get; } = type;

    public byte[] Levels { get; } = new byte[SimulatedPort.ChannelsPerUnit];

    public bool IsUnlocked { get; internal set; }

    public DateTime LastHeartBeat { get; internal set; }
}
