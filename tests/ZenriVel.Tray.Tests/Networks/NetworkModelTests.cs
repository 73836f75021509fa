/*
 * Checks network model cloning and equality, the E1.31 multicast address for a universe, and the
 * free port search.
 */
using ZenriVel.DotNetShared;
using ZenriVel.Tray.Networks;
using Xunit;

namespace ZenriVel.Tray.Tests.Networks;

public class NetworkModelTests
{
    [Fact]
    public void DeepClone_keeps_type_id_and_values_and_equality_follows_kind_id_and_values()
    {
        var net = new E131Network { IPAddress = "127.0.0.1", StartDmxUniverse = 3, EndDmxUniverse = 5 };

        var clone = net.DeepClone();

        Assert.IsType<E131Network>(clone);
        Assert.NotSame(net, clone);
        Assert.Equal(net.Id, clone.Id);
        // Equal because the clone has the same kind, Id and values.
        Assert.Equal(net, clone);

        ((E131Network)clone).EndDmxUniverse = 6;
        Assert.NotEqual<NetworkBase>(net, clone);
        // The hash code is unchanged by the new EndDmxUniverse, so equal hashes do not mean equal
        // networks.
        Assert.Equal(net.GetHashCode(), clone.GetHashCode());

        // Another Id or another kind is another network, whatever the values.
        var art = new ArtNetNetwork();
        // Same values, but a new network gets its own Id, so it is a different network.
        Assert.NotEqual<NetworkBase>(net, new E131Network { IPAddress = "127.0.0.1", StartDmxUniverse = 3, EndDmxUniverse = 5 });
        // Same Id and port but a different kind is still a different network.
        Assert.NotEqual<NetworkBase>(art, new E131Network { Id = art.Id, Port = art.Port, StartDmxUniverse = 0, EndDmxUniverse = 0 });
    }

    /// <summary>
    /// The universe's high byte and low byte become the last two octets: 256 gives 1 and 0, and
    /// 63999 is 249 × 256 + 255.
    /// </summary>
    [Theory]
    [InlineData(1, "239.255.0.1")]
    [InlineData(256, "239.255.1.0")]
    [InlineData(63999, "239.255.249.255")]
    public void E131_multicast_address_follows_universe(int universe, string expected)
    {
        Assert.Equal(expected, NetworkUtils.GetE131MulticastAddress(universe).ToString());
    }

    [Fact]
    public void FindFreePort_skips_a_port_in_use()
    {
        var first = NetworkUtils.FindFreePort(20000, 500);
        Assert.InRange(first, 20000, 20499);

        using var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, first);
        listener.Start();
        // With that port held, a search starting from it must return another port.
        Assert.NotEqual(first, NetworkUtils.FindFreePort(first, 500));
    }
}
