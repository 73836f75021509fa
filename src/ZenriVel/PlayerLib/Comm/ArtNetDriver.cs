using System.Buffers.Binary;
using ZenriVel.Tray.Networks;

namespace ZenriVel.PlayerLib.Comm;

/// <summary>
/// Sends Art-Net ArtDmx packets: one per universe (the 15-bit port-address), 512 slots, a sequence
/// number per universe counting 1..255 and round again (0 is "no sequence" in Art-Net).
/// </summary>
public sealed class ArtNetDriver : DmxUdpDriver
{
    /// <summary>The ArtDmx op code.</summary>
    public const ushort OpDmx = 0x5000;

    /// <summary>The Art-Net protocol version sent.</summary>
    public const ushort ProtocolVersion = 14;

    /// <summary>Length of an ArtDmx packet carrying 512 slots.</summary>
    public const int PacketLength = 18 + UniverseSize;

    public ArtNetDriver(ArtNetNetwork network, int networkNumber) : base(network, networkNumber)
    {
    }

    protected override (int Min, int Max) UniverseRange => (0, 32767);

    protected override byte FirstSequence => 0;

    protected override byte NextSequence(byte previous) => previous >= 255 ? (byte)1 : (byte)(previous + 1);

    protected override byte[] BuildPacket(int universe, byte sequence, byte[] slots) => BuildDmxPacket(universe, sequence, slots);

    /// <summary>Builds an ArtDmx packet carrying the 512 slots to the port-address <paramref name="universe"/>.</summary>
    public static byte[] BuildDmxPacket(int universe, byte sequence, byte[] slots)
    {
        var p = new byte[PacketLength];
        var span = p.AsSpan();
        "Art-Net\0"u8.CopyTo(span);
        BinaryPrimitives.WriteUInt16LittleEndian(span[8..], OpDmx);
        BinaryPrimitives.WriteUInt16BigEndian(span[10..], ProtocolVersion);
        p[12] = sequence;
        p[13] = 0; // physical port
        p[14] = (byte)(universe & 0xFF); // SubUni: sub-net and universe
        p[15] = (byte)((universe >> 8) & 0x7F); // Net
        BinaryPrimitives.WriteUInt16BigEndian(span[16..], UniverseSize);
        slots.AsSpan(0, UniverseSize).CopyTo(span[18..]);
        return p;
    }
}
