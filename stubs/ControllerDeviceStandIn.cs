// Stand-in for an Ethernet lighting controller (a PixieLink) on the LAN: it answers HTTP requests on
// one address's web port with a small page naming it, so the controller setup's network scan can find it.
// Start it on a loopback address only, e.g. `dotnet run --project src -- --device-standin 127.0.0.2`.
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;

namespace ZenriVel.Tray.Stubs;

/// <summary>The controller stand-in: a tiny web server on one address and port.</summary>
public sealed class ControllerDeviceStandIn : IDisposable
{
    private readonly TcpListener _listener;
    private readonly CancellationTokenSource _stop = new();

    /// <summary>Starts answering at once.</summary>
    /// <param name="address">Address to answer on (a loopback address).</param>
    /// <param name="port">Web port (0 takes a free one; see <see cref="Port"/>).</param>
    /// <param name="name">Name the page gives.</param>
    public ControllerDeviceStandIn(IPAddress address, int port = 80, string? name = null)
    {
        Name = name ?? $"PixieLink stand-in {address}";
        _listener = new TcpListener(address, port);
        _listener.Start();
        Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
        _ = AcceptLoopAsync();
    }

    public string Name { get; }

    public int Port { get; }

    /// <summary>
    /// Runs the stand-in from the command line (<c>--device-standin ADDRESS[:PORT] [SECONDS]</c>) until
    /// Ctrl+C or SIGTERM, or for that many seconds; false when the arguments do not ask for it.
    /// </summary>
    public static bool RunFromArgs(string[] args)
    {
        int i = Array.IndexOf(args, "--device-standin");
        if (i < 0)
            return false;
        var endPoint = i + 1 < args.Length && IPEndPoint.TryParse(args[i + 1], out var parsed) ? parsed : new IPEndPoint(IPAddress.Loopback, 80);
        if (endPoint.Port == 0)
            endPoint.Port = 80;
        if (!IPAddress.IsLoopback(endPoint.Address))
        {
            Console.Error.WriteLine("The device stand-in answers on loopback addresses only.");
            return true;
        }
        var seconds = i + 2 < args.Length && int.TryParse(args[i + 2], out var s) && s > 0 ? s : Timeout.Infinite;
        using var stopped = new ManualResetEventSlim();
        using var interrupt = PosixSignalRegistration.Create(PosixSignal.SIGINT, c => { c.Cancel = true; stopped.Set(); });
        using var terminate = PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; stopped.Set(); });
        using var device = new ControllerDeviceStandIn(endPoint.Address, endPoint.Port);
        Console.WriteLine($"[device] {device.Name} answers on http://{endPoint.Address}:{device.Port}/");
        stopped.Wait(seconds == Timeout.Infinite ? Timeout.Infinite : seconds * 1000);
        Console.WriteLine("[device] stopped");
        return true;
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
            try
            {
                client = await _listener.AcceptTcpClientAsync(_stop.Token);
            }
            catch (Exception e) when (e is OperationCanceledException or ObjectDisposedException or SocketException)
            {
                return;
            }
            _ = AnswerAsync(client);
        }
    }

    private async Task AnswerAsync(TcpClient client)
    {
        using (client)
        {
            try
            {
                var stream = client.GetStream();
                var buffer = new byte[4096];
                int length = 0, read;
                // Reads the request up to its blank line.
                while (length < buffer.Length && (read = await stream.ReadAsync(buffer.AsMemory(length), _stop.Token)) > 0)
                {
                    length += read;
                    if (Encoding.ASCII.GetString(buffer, 0, length).Contains("\r\n\r\n"))
                        break;
                }
                var body = Encoding.UTF8.GetBytes($"<html><head><title>{WebUtility.HtmlEncode(Name)}</title></head>" +
                                                  $"<body><h1>{WebUtility.HtmlEncode(Name)}</h1></body></html>");
                var head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/html; charset=utf-8\r\n" +
                                                   $"Content-Length: {body.Length}\r\nConnection: close\r\n\r\n");
                await stream.WriteAsync(head, _stop.Token);
                await stream.WriteAsync(body, _stop.Token);
            }
            catch (Exception e) when (e is IOException or OperationCanceledException or ObjectDisposedException or SocketException)
            {
            }
        }
    }
}
