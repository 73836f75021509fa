using System.Text.RegularExpressions;
using ZenriVel.Tray.Networks;

namespace ZenriVel.PlayerLib.Comm;

/// <summary>
/// Sends levels to the units on a serial port, one <see cref="RALLEREXSerialBase.SetLevelCommand"/>
/// frame a channel.
/// </summary>
public abstract class SerialOutputDriver : OutputDriver
{
    private readonly RALLEREXSerialBase _port = new();

    protected SerialOutputDriver(NetworkBase network, int networkNumber) : base(network, networkNumber)
    {
    }

    /// <summary>True while the hardware utility has the serial output paused: nothing is written.</summary>
    public bool IsPaused { get; set; }

    /// <summary>Speed the port is opened at.</summary>
    protected abstract int Speed { get; }

    /// <summary>Checks an address and gives the unit id and channel sent; false when the network has no such channel.</summary>
    protected abstract bool TryMap(int unit, int channel, out byte unitId, out int sentChannel);

    protected override void OpenCore()
    {
        if (PortNumber is not { } port || port < 1)
            throw new InvalidOperationException("No COM port is chosen.");
        if (port > 255)
            throw new IOException($"The port COM{port} does not exist.");
        _port.Connect(new ComPortId((byte)port), Speed);
    }

    protected override void CloseCore() => _port.Disconnect();

    protected override void Send(int unit, int channel, byte level)
    {
        if (!IsPaused && TryMap(unit, channel, out var unitId, out var sentChannel))
            _port.SetLevel(unitId, sentChannel, level);
    }
}

/// <summary>A RALLEREX serial network: unit ids 1..255, channels 1..65535 of each unit.</summary>
public sealed class RALLEREXSerialDriver : SerialOutputDriver
{
    public RALLEREXSerialDriver(RALLEREXSerialNetwork network) : base(network, network.NetworkNumber)
    {
    }

    public override int? PortNumber => ((RALLEREXSerialNetwork)Network).PortNumber;

    protected override int Speed => ((RALLEREXSerialNetwork)Network).Speed;

    protected override bool TryMap(int unit, int channel, out byte unitId, out int sentChannel)
    {
        unitId = (byte)unit;
        sentChannel = channel;
        return unit is >= 1 and <= 255 && channel is >= 1 and <= 65535;
    }
}

/// <summary>
/// A DMX serial network: a USB DMX adapter, which is a virtual COM port named by the adapter id
/// ("COM4"). It carries one DMX universe: unit 1, channels 1..512, sent to the adapter as unit 1.
/// </summary>
public sealed partial class DMXSerialDriver : SerialOutputDriver
{
    /// <summary>The DMX line speed the adapter port is opened at.</summary>
    public const int DmxSpeed = 250000;

    public DMXSerialDriver(DMXSerialNetwork network, int networkNumber) : base(network, networkNumber)
    {
    }

    public override int? PortNumber
    {
        get
        {
            var match = AdapterPortRegex().Match(((DMXSerialNetwork)Network).Adapter);
            return match.Success && int.TryParse(match.Groups[1].Value, out var n) ? n : null;
        }
    }

    protected override int Speed => DmxSpeed;

    protected override bool TryMap(int unit, int channel, out byte unitId, out int sentChannel)
    {
        unitId = 1;
        sentChannel = channel;
        return unit == 1 && channel is >= 1 and <= DmxUdpDriver.UniverseSize;
    }

    [GeneratedRegex(@"^\s*COM(\d+)\s*$", RegexOptions.IgnoreCase)]
    private static partial Regex AdapterPortRegex();
}
