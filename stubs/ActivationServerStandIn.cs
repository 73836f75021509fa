// Stand-in for the online activation server: a small HTTP server on this machine (127.0.0.1) that
// reads each activation request and always refuses it, so no activation token is ever issued and the
// licence check stays in force. Each request prints `[activation server] refused NAME`.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace ZenriVel.Tray.Stubs;

public sealed class ActivationServerStandIn : IDisposable
{
    /// <summary>The text of every refusal.</summary>
    public const string RefusalText = "This licence key is not registered for activation.";

    private readonly TcpListener _listener;
    private readonly CancellationTokenSource _stop = new();
    private int _requests;

    private ActivationServerStandIn(TcpListener listener)
    {
        _listener = listener;
        Url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/activate";
        _ = Task.Run(AcceptLoopAsync);
    }

    /// <summary>The address to send activation requests to.</summary>
    public string Url { get; }

    /// <summary>How many requests arrived.</summary>
    public int Requests => Volatile.Read(ref _requests);

    /// <summary>Where the `[activation server]` lines go (default: the console).</summary>
    public TextWriter? Output { get; set; }

    /// <summary>Listens on 127.0.0.1 at the port (0: any free port). Throws SocketException when it is taken.</summary>
    public static ActivationServerStandIn Start(int port = 0)
    {
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        return new ActivationServerStandIn(listener);
    }

    public void Dispose()
    {
        _stop.Cancel();
        _listener.Stop();
    }

    private async Task AcceptLoopAsync()
    {
        while (!_stop.IsCancellationRequested)
        {
            TcpClient client;
            try { client = await _listener.AcceptTcpClientAsync(_stop.Token); }
            catch (Exception) { return; }
            _ = Task.Run(() => AnswerAsync(client));
        }
    }

    private async Task AnswerAsync(TcpClient client)
    {
        using (client)
        {
            try
            {
                var stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.UTF8, false, 1024, leaveOpen: true);
                var length = 0;
                for (var line = await reader.ReadLineAsync(); !string.IsNullOrEmpty(line); line = await reader.ReadLineAsync())
                {
                    if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                        int.TryParse(line.AsSpan(15).Trim(), out length);
                }
                var body = new char[Math.Min(length, 64 * 1024)];
                var read = 0;
                while (read < body.Length)
                {
                    var n = await reader.ReadAsync(body.AsMemory(read));
                    if (n == 0) break;
                    read += n;
                }
                Interlocked.Increment(ref _requests);
                var name = "?";
                try
                {
                    if (System.Text.Json.JsonDocument.Parse(new string(body, 0, read)).RootElement.TryGetProperty("name", out var given))
                        name = given.ToString();
                }
                catch (System.Text.Json.JsonException)
                {
                    // Refused all the same.
                }
                (Output ?? Console.Out).WriteLine($"[activation server] refused {name}");
                var text = Encoding.UTF8.GetBytes(RefusalText);
                var head = Encoding.ASCII.GetBytes($"HTTP/1.1 403 Forbidden\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: {text.Length}\r\nConnection: close\r\n\r\n");
                await stream.WriteAsync(head);
                await stream.WriteAsync(text);
            }
            catch (Exception e) when (e is IOException or SocketException)
            {
                // A broken request gets no answer.
            }
        }
    }
}
