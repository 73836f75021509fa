using System.Net;
using System.Net.Sockets;
using ZenriVel.DotNetShared;
using ZenriVel.Tray.Networks;
using IPNetwork = ZenriVel.Tray.Networks.IPNetwork;

namespace ZenriVel.PlayerLib.Comm;

/// <summary>
/// Sends DMX universes over UDP (E1.31, Art-Net). Unit 1 is the network's start universe, unit 2
/// the next, and so on; channels above 512 go on into the following universes:
/// universe = start + (unit - 1) + (channel - 1) / 512, slot = (channel - 1) % 512. Addresses past the
/// network's end universe are ignored. Each send carries the whole universe.
/// </summary>
public abstract class DmxUdpDriver : OutputDriver
{
    /// <summary>Slots in a DMX universe.</summary>
    public const int UniverseSize = 512;

    private readonly Dictionary<int, byte[]> _universes = new();
    private readonly Dictionary<int, byte> _sequences = new();
    private readonly SortedSet<int> _dirty = new();
    private UdpClient? _client;
    private IPAddress _address = IPAddress.Loopback;

    protected DmxUdpDriver(IPNetwork network, int networkNumber) : base(network, networkNumber)
    {
    }

    private IPNetwork IPNetwork => (IPNetwork)Network;

    private IDmxNetwork DmxNetwork => (IDmxNetwork)Network;

    /// <summary>Lowest and highest universe number the protocol allows.</summary>
    protected abstract (int Min, int Max) UniverseRange { get; }

    /// <summary>
    /// Finds the universe (its number) and slot (0-based) of a unit's channel; false when the network
    /// has no such universe.
    /// </summary>
    public static bool TryMap(int startUniverse, int endUniverse, int unit, int channel, out int universe, out int slot)
    {
        universe = slot = 0;
        if (unit < 1 || channel < 1)
            return false;
        universe = startUniverse + (unit - 1) + (channel - 1) / UniverseSize;
        slot = (channel - 1) % UniverseSize;
        return universe <= endUniverse;
    }

    protected override void OpenCore()
    {
        var (min, max) = UniverseRange;
        if (DmxNetwork.StartDmxUniverse < min || DmxNetwork.EndDmxUniverse > max || DmxNetwork.StartDmxUniverse > DmxNetwork.EndDmxUniverse)
            throw new InvalidOperationException($"The universes {DmxNetwork.StartDmxUniverse}-{DmxNetwork.EndDmxUniverse} are not in {min}-{max}.");
        if (!NetworkUtils.IsValidPort(IPNetwork.Port))
            throw new InvalidOperationException($"The port {IPNetwork.Port} is not a UDP port.");
        _address = IPNetwork.IPAddressType switch
        {
            IPAddressType.Loopback => IPAddress.Loopback,
            IPAddressType.E131Multicast when Network is E131Network => IPAddress.None, // one group per universe, see E131Driver.Destination
            _ => IPAddress.TryParse(IPNetwork.IPAddress?.Trim(), out var a) && a.AddressFamily == AddressFamily.InterNetwork
                 && IPNetwork.IPAddress!.Trim().Count(c => c == '.') == 3
                ? a
                : throw new FormatException($"The address '{IPNetwork.IPAddress}' is not an IPv4 address."),
        };
        _client = new UdpClient(AddressFamily.InterNetwork) { EnableBroadcast = true };
    }

    protected override void CloseCore()
    {
        _client?.Dispose();
        _client = null;
    }

    protected override void Send(int unit, int channel, byte level)
    {
        if (!TryMap(DmxNetwork.StartDmxUniverse, DmxNetwork.EndDmxUniverse, unit, channel, out var universe, out var slot))
            return;
        if (!_universes.TryGetValue(universe, out var slots))
            _universes[universe] = slots = new byte[UniverseSize];
        slots[slot] = level;
        _dirty.Add(universe);
    }

    protected override void Flush()
    {
        try
        {
            foreach (var universe in _dirty)
            {
                var sequence = NextSequence(_sequences.GetValueOrDefault(universe, FirstSequence));
                _sequences[universe] = sequence;
                var packet = BuildPacket(universe, sequence, _universes[universe]);
                _client!.Send(packet, packet.Length, new IPEndPoint(Destination(universe), IPNetwork.Port));
            }
        }
        finally
        {
            _dirty.Clear();
        }
    }

    /// <summary>The sequence number before the first packet of a universe.</summary>
    protected abstract byte FirstSequence { get; }

    /// <summary>The sequence number that follows <paramref name="previous"/>.</summary>
    protected abstract byte NextSequence(byte previous);

    /// <summary>One packet carrying a whole universe.</summary>
    protected abstract byte[] BuildPacket(int universe, byte sequence, byte[] slots);

    /// <summary>Where a universe's packets go: the network's address, or the universe's multicast group.</summary>
    protected virtual IPAddress Destination(int universe) => _address;
}
