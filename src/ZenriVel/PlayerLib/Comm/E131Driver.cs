using System.Buffers.Binary;
using System.Net;
using System.Text;
using ZenriVel.DotNetShared;
using ZenriVel.Tray.Networks;
using IPNetwork = ZenriVel.Tray.Networks.IPNetwork;

namespace ZenriVel.PlayerLib.Comm;

/// <summary>
/// Sends E1.31 (streaming ACN) data packets: one per universe, 512 slots, priority 100, the
/// network's Id as the source CID, a sequence number per universe counting 0..255 and round again.
/// </summary>
public sealed class E131Driver : DmxUdpDriver
{
    /// <summary>Name the packets give as their source.</summary>
    public const string SourceName = "ZenriVel Tray";

    /// <summary>Length of a data packet carrying 512 slots.</summary>
    public const int PacketLength = 638;

    private static readonly byte[] AcnPacketIdentifier = "ASC-E1.17\0\0\0"u8.ToArray();

    public E131Driver(E131Network network, int networkNumber) : base(network, networkNumber)
    {
    }

    protected override (int Min, int Max) UniverseRange => (1, 63999);

    protected override byte FirstSequence => 255;

    protected override byte NextSequence(byte previous) => unchecked((byte)(previous + 1));

    protected override byte[] BuildPacket(int universe, byte sequence, byte[] slots) =>
        BuildDataPacket(Network.Id, universe, sequence, slots);

    protected override IPAddress Destination(int universe) =>
        ((IPNetwork)Network).IPAddressType == IPAddressType.E131Multicast
            ? NetworkUtils.GetE131MulticastAddress(universe)
            : base.Destination(universe);

    /// <summary>Builds an E1.31 data packet (root, framing and DMP layers) carrying the 512 slots.</summary>
    public static byte[] BuildDataPacket(Guid cid, int universe, byte sequence, byte[] slots)
    {
        var p = new byte[PacketLength];
        var span = p.AsSpan();
        // Root layer.
        BinaryPrimitives.WriteUInt16BigEndian(span[0..], 0x0010); // preamble size
        AcnPacketIdentifier.CopyTo(span[4..]);
        BinaryPrimitives.WriteUInt16BigEndian(span[16..], 0x7000 | (PacketLength - 16));
        BinaryPrimitives.WriteUInt32BigEndian(span[18..], 0x00000004); // VECTOR_ROOT_E131_DATA
        cid.TryWriteBytes(span.Slice(22, 16), bigEndian: true, out _);
        // Framing layer.
        BinaryPrimitives.WriteUInt16BigEndian(span[38..], 0x7000 | (PacketLength - 38));
        BinaryPrimitives.WriteUInt32BigEndian(span[40..], 0x00000002); // VECTOR_E131_DATA_PACKET
        Encoding.UTF8.GetBytes(SourceName).CopyTo(span[44..]);
        p[108] = 100; // priority
        p[111] = sequence;
        BinaryPrimitives.WriteUInt16BigEndian(span[113..], (ushort)universe);
        // DMP layer.
        BinaryPrimitives.WriteUInt16BigEndian(span[115..], 0x7000 | (PacketLength - 115));
        p[117] = 0x02; // VECTOR_DMP_SET_PROPERTY
        p[118] = 0xA1; // address and data type
        BinaryPrimitives.WriteUInt16BigEndian(span[121..], 0x0001); // address increment
        BinaryPrimitives.WriteUInt16BigEndian(span[123..], UniverseSize + 1); // start code and slots
        slots.AsSpan(0, UniverseSize).CopyTo(span[126..]); // start code 0 at 125
        return p;
    }
}
