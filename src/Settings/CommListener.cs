/*
 * Accepts TCP connections on the loopback address at one port and writes each connection, each
 * received line and each disconnect to the communication log. The constructor starts an accept
 * loop, and that loop hands every client to its own reading task. Both loops share one
 * cancellation token, and they share the client list, which is locked because the tasks run
 * concurrently. Dispose cancels the token, stops the listener and disposes the clients still open,
 * so their pending reads end.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace ZenriVel.Tray.Settings;

/// <summary>
/// The TCP listener on this machine (127.0.0.1) that other RALLEREX programs connect to. Each
/// connection and each line it sends go to the communication log.
/// </summary>
internal sealed class CommListener : IDisposable
{
    private const string Source = "Comm listener";
    private readonly TcpListener _listener;
    private readonly ICommunicationLog _log;
    private readonly CancellationTokenSource _cts = new();
    private readonly List<TcpClient> _clients = new();

    /// <summary>Binds the port and starts accepting; throws <see cref="SocketException"/> when the port cannot be used.</summary>
    public CommListener(int port, ICommunicationLog log)
    {
        _log = log;
        // With exclusive use, a port held by another socket makes Start throw SocketException,
        // which the caller turns into a message.
        _listener = new TcpListener(IPAddress.Loopback, port) { ExclusiveAddressUse = true };
        _listener.Start();
        // The accept loop runs unawaited; the exceptions it expects end it quietly.
        _ = AcceptAsync(_cts.Token);
    }

    /// <summary>
    /// Read from the bound endpoint, so it reports the port actually in use.
    /// </summary>
    public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

    private async Task AcceptAsync(CancellationToken token)
    {
        while (!token.IsCancellationRequested)
        {
            TcpClient client;
            try
            {
                client = await _listener.AcceptTcpClientAsync(token).ConfigureAwait(false);
            }
            catch (Exception e) when (e is OperationCanceledException or ObjectDisposedException or SocketException)
            {
                // A stopped listener, cancellation or socket error ends accepting; connections
                // already being served keep running until Dispose.
                return;
            }
            lock (_clients)
                _clients.Add(client);
            _ = ServeAsync(client, token);
        }
    }

    private async Task ServeAsync(TcpClient client, CancellationToken token)
    {
        var remote = client.Client.RemoteEndPoint?.ToString() ?? "?";
        _log.LogInfo(Source, $"{remote} connected on port {Port}");
        try
        {
            using var reader = new StreamReader(client.GetStream(), Encoding.UTF8);
            // ReadLineAsync gives null at the end of the stream, which ends the loop when the
            // remote side closes.
            while (await reader.ReadLineAsync(token).ConfigureAwait(false) is { } line)
                _log.LogInfo(Source, $"{remote}: {line}");
        }
        catch (Exception e) when (e is OperationCanceledException or IOException or ObjectDisposedException)
        {
        }
        finally
        {
            lock (_clients)
                _clients.Remove(client);
            client.Dispose();
        }
        // Placed after the finally, so a caught read error is also logged as a disconnect.
        _log.LogInfo(Source, $"{remote} disconnected");
    }

    public void Dispose()
    {
        _cts.Cancel();
        _listener.Stop();
        lock (_clients)
        {
            foreach (var client in _clients)
                client.Dispose();
            _clients.Clear();
        }
        _cts.Dispose();
    }
}
