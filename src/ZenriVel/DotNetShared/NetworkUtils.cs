using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace ZenriVel.DotNetShared;

/// <summary>
/// Helpers for local addresses, free ports and DMX-over-IP addresses.
/// </summary>
public static class NetworkUtils
{
    /// <summary>
    /// Each IPv4 address of the interfaces that are up (loopback included), with its interface.
    /// </summary>
    /// <exception cref="NetworkInformationException">The interfaces cannot be read.</exception>
    public static IEnumerable<(NetworkInterface Nic, UnicastIPAddressInformation Address)> GetIPv4Addresses()
    {
        return NetworkInterface.GetAllNetworkInterfaces()
            .Where(nic => nic.OperationalStatus == OperationalStatus.Up || nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
            .SelectMany(nic => nic.GetIPProperties().UnicastAddresses
                .Where(unicast => unicast.Address.AddressFamily == AddressFamily.InterNetwork)
                .Select(unicast => (nic, unicast)))
            .ToList();
    }

    /// <summary>
    /// The IPv4 addresses of the interfaces that are up, loopback last. Loopback alone when no
    /// interface can be read.
    /// </summary>
    public static IEnumerable<InterfaceInfo> GetAllIpAddressesOnLocalMachine()
    {
        var result = new List<InterfaceInfo>();
        try
        {
            foreach (var (nic, unicast) in GetIPv4Addresses())
            {
                result.Add(new InterfaceInfo(nic.Name, unicast.Address));
            }
        }
        catch (NetworkInformationException)
        {
            // Fall through to loopback only.
        }
        catch (PlatformNotSupportedException)
        {
        }

        if (!result.Any(i => IPAddress.IsLoopback(i.IPAddress)))
        {
            result.Add(new InterfaceInfo("loopback", IPAddress.Loopback));
        }
        return result.OrderBy(i => IPAddress.IsLoopback(i.IPAddress)).ToList();
    }

    /// <summary>
    /// The first port from <paramref name="start"/> on, trying <paramref name="span"/> ports, on
    /// which nothing on this computer listens (TCP or UDP); 0 when none is free.
    /// </summary>
    public static int FindFreePort(int start, int span)
    {
        var taken = new HashSet<int>();
        try
        {
            var props = IPGlobalProperties.GetIPGlobalProperties();
            taken.UnionWith(props.GetActiveTcpListeners().Select(e => e.Port));
            taken.UnionWith(props.GetActiveUdpListeners().Select(e => e.Port));
        }
        catch (NetworkInformationException)
        {
        }
        catch (PlatformNotSupportedException)
        {
        }

        for (var port = Math.Max(start, IPEndPoint.MinPort + 1); port < start + span && port <= IPEndPoint.MaxPort; port++)
        {
            if (!taken.Contains(port) && CanBind(port))
            {
                return port;
            }
        }
        return 0;
    }

    private static bool CanBind(int port)
    {
        try
        {
            using var tcp = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            tcp.Bind(new IPEndPoint(IPAddress.Loopback, port));
            using var udp = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            udp.Bind(new IPEndPoint(IPAddress.Loopback, port));
            return true;
        }
        catch (SocketException)
        {
            return false;
        }
    }

    /// <summary>
    /// The E1.31 multicast address of a universe: 239.255.high byte.low byte.
    /// </summary>
    public static IPAddress GetE131MulticastAddress(int universe)
    {
        return new IPAddress(new byte[] { 239, 255, (byte)((universe >> 8) & 0xFF), (byte)(universe & 0xFF) });
    }

    /// <summary>
    /// True when the text is an IPv4 address in dotted form, four numbers 0-255.
    /// </summary>
    public static bool IsValidIPv4Address(string? text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }
        var parts = text.Split('.');
        return parts.Length == 4
               && parts.All(p => p.Length is >= 1 and <= 3 && p.All(char.IsAsciiDigit) && int.Parse(p, System.Globalization.CultureInfo.InvariantCulture) <= 255);
    }

    /// <summary>
    /// True for a port a program may listen on or send to (1-65535).
    /// </summary>
    public static bool IsValidPort(int port) => port is > IPEndPoint.MinPort and <= IPEndPoint.MaxPort;
}
