using System.Buffers.Binary;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace ZenriVel.Tray.Settings;

/// <summary>
/// The OSC receiver: a UDP socket on a local address and port. Each OSC message received (also
/// inside bundles) goes to the communication log as its address and arguments.
/// </summary>
internal sealed class OscReceiver : IDisposable
{
    private const string Source = "OSC";
    private readonly UdpClient _udp;
    private readonly ICommunicationLog _log;
    private readonly CancellationTokenSource _cts = new();

    /// <summary>Binds the address and port and starts receiving; throws <see cref="SocketException"/> when they cannot be used.</summary>
    public OscReceiver(IPAddress address, int port, ICommunicationLog log)
    {
        _log = log;
        _udp = new UdpClient(address.AddressFamily) { ExclusiveAddressUse = true };
        try
        {
            _udp.Client.Bind(new IPEndPoint(address, port));
        }
        catch
        {
            _udp.Dispose();
            throw;
        }
        _ = ReceiveAsync(_cts.Token);
    }

    private async Task ReceiveAsync(CancellationToken token)
    {
        while (!token.IsCancellationRequested)
        {
            UdpReceiveResult packet;
            try
            {
                packet = await _udp.ReceiveAsync(token).ConfigureAwait(false);
            }
            catch (Exception e) when (e is OperationCanceledException or ObjectDisposedException)
            {
                return;
            }
            catch (SocketException)
            {
                continue;
            }
            foreach (var message in Parse(packet.Buffer))
                _log.LogInfo(Source, message);
        }
    }

    /// <summary>The messages of an OSC packet as text ("/address 1 0.5 text"); what cannot be read is named so.</summary>
    internal static IEnumerable<string> Parse(byte[] packet)
    {
        var result = new List<string>();
        try
        {
            ParseInto(packet, result);
        }
        catch (Exception e) when (e is ArgumentException or IndexOutOfRangeException or FormatException)
        {
            result.Add($"unreadable packet of {packet.Length} bytes");
        }
        return result;
    }

    private static void ParseInto(ReadOnlySpan<byte> packet, List<string> result)
    {
        var pos = 0;
        var head = ReadString(packet, ref pos);
        if (head == "#bundle")
        {
            pos += 8; // time tag
            while (pos < packet.Length)
            {
                var size = BinaryPrimitives.ReadInt32BigEndian(packet[pos..]);
                pos += 4;
                ParseInto(packet.Slice(pos, size), result);
                pos += size;
            }
            return;
        }
        if (!head.StartsWith('/'))
            throw new FormatException("not an OSC message");
        var text = new StringBuilder(head);
        var tags = pos < packet.Length ? ReadString(packet, ref pos) : ",";
        foreach (var tag in tags.TrimStart(','))
        {
            text.Append(' ');
            switch (tag)
            {
                case 'i':
                    text.Append(BinaryPrimitives.ReadInt32BigEndian(packet[pos..]).ToString(CultureInfo.InvariantCulture));
                    pos += 4;
                    break;
                case 'f':
                    text.Append(BinaryPrimitives.ReadSingleBigEndian(packet[pos..]).ToString(CultureInfo.InvariantCulture));
                    pos += 4;
                    break;
                case 's':
                    text.Append(ReadString(packet, ref pos));
                    break;
                case 'T' or 'F' or 'N':
                    text.Append(tag switch { 'T' => "true", 'F' => "false", _ => "nil" });
                    break;
                default:
                    // Other argument types are not read; the rest of the message is skipped.
                    result.Add(text.Append($"({tag}...)").ToString());
                    return;
            }
        }
        result.Add(text.ToString());
    }

    // An OSC string: ASCII, ended by a zero byte, padded to a multiple of four bytes.
    private static string ReadString(ReadOnlySpan<byte> packet, ref int pos)
    {
        var end = packet[pos..].IndexOf((byte)0);
        if (end < 0)
            throw new FormatException("unterminated string");
        var text = Encoding.ASCII.GetString(packet.Slice(pos, end));
        pos += (end + 4) & ~3;
        return text;
    }

    public void Dispose()
    {
        _cts.Cancel();
        _udp.Dispose();
        _cts.Dispose();
    }
}
