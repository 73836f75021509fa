using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace ZenriVel.Tray.ShowControl;

/// <summary>
/// Timecode between a leader and its followers on this machine: UDP datagrams to 127.0.0.1 on one
/// port, each "hh:mm:ss:ff" (30 frames a second) or "STOP".
/// </summary>
internal sealed class TimecodeLink : IDisposable
{
    public const int FramesPerSecond = 30;
    private const string StopText = "STOP";

    private readonly UdpClient _client;
    private readonly IPEndPoint _target;
    private readonly CancellationTokenSource _cancel = new();

    private TimecodeLink(UdpClient client, int port)
    {
        _client = client;
        _target = new IPEndPoint(IPAddress.Loopback, port);
    }

    /// <summary>A leader's link: sends to the port.</summary>
    public static TimecodeLink CreateSender(int port) => new(new UdpClient(AddressFamily.InterNetwork), port);

    /// <summary>A follower's link: listens on the port and hands each position (null for stop) to <paramref name="received"/>.</summary>
    public static TimecodeLink CreateReceiver(int port, Action<TimeSpan?> received)
    {
        var client = new UdpClient(AddressFamily.InterNetwork);
        client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
        client.Client.Bind(new IPEndPoint(IPAddress.Loopback, port));
        var link = new TimecodeLink(client, port);
        _ = link.ReceiveLoopAsync(received);
        return link;
    }

    public void Send(TimeSpan? position)
    {
        var text = position is { } p ? Format(p) : StopText;
        var bytes = Encoding.ASCII.GetBytes(text);
        try
        {
            _client.Send(bytes, bytes.Length, _target);
        }
        catch (SocketException)
        {
            // Nobody listening is no error for the leader.
        }
    }

    public static string Format(TimeSpan p) =>
        string.Create(CultureInfo.InvariantCulture, $"{(int)p.TotalHours:00}:{p.Minutes:00}:{p.Seconds:00}:{p.Milliseconds * FramesPerSecond / 1000:00}");

    /// <summary>Reads "hh:mm:ss:ff"; null for anything else.</summary>
    public static TimeSpan? Parse(string text)
    {
        var parts = text.Trim().Split(':');
        if (parts.Length != 4 || !parts.All(s => int.TryParse(s, NumberStyles.None, CultureInfo.InvariantCulture, out _)))
            return null;
        var n = parts.Select(s => int.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        return new TimeSpan(0, n[0], n[1], n[2]) + TimeSpan.FromSeconds((double)n[3] / FramesPerSecond);
    }

    private async Task ReceiveLoopAsync(Action<TimeSpan?> received)
    {
        while (!_cancel.IsCancellationRequested)
        {
            try
            {
                var result = await _client.ReceiveAsync(_cancel.Token).ConfigureAwait(false);
                var text = Encoding.ASCII.GetString(result.Buffer);
                if (text == StopText)
                    received(null);
                else if (Parse(text) is { } position)
                    received(position);
            }
            catch (OperationCanceledException)
            {
                return;
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (SocketException)
            {
                // A bad datagram; keep listening.
            }
        }
    }

    public void Dispose()
    {
        _cancel.Cancel();
        _client.Dispose();
        _cancel.Dispose();
    }
}
