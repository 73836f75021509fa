/*
 * Tests NetworksController through a TestHost. HostWith, from NetworksPageTests, starts a host
 * whose networks file already holds the given networks. Saves are checked against the licence
 * limits, value ranges and clashes with other networks. A refused save raises
 * InvalidOperationException and, in the cases checked, leaves the cache and the file at
 * NetworksController.FilePath unchanged. Accepted saves, updates and removals raise NetworksAdded,
 * NetworksUpdated and NetworksRemoved and are written to that file, which ReloadNetworks reads
 * back.
 */
using ZenriVel.DotNetShared.Activation;
using ZenriVel.Tray.Networks;
using Xunit;
using static ZenriVel.Tray.Tests.Networks.NetworksPageTests;

namespace ZenriVel.Tray.Tests.Networks;

/// <summary>The save rules and storage of the networks controller.</summary>
[Collection(DataFolderCollection.Name)]
public class NetworksControllerTests
{
    /// <summary>
    /// The networks file as stored on disk, for comparing before and after a save.
    /// </summary>
    private static string StoredText() => File.ReadAllText(NetworksController.FilePath);

    [Fact]
    public async Task Network_number_and_COM_port_must_not_be_used_by_another_network_matched_by_Id()
    {
        // Two RALLEREX networks stored earlier (the demo licence would allow only one new one).
        var one = new RALLEREXSerialNetwork { NetworkNumber = 1, PortNumber = 1 };
        var two = new RALLEREXSerialNetwork { NetworkNumber = 2, PortNumber = 2 };
        await using var host = await HostWith(one, two);
        var ctl = host.Bootstrap.NetworksController;
        // A snapshot to show that the refused saves below write nothing.
        var before = StoredText();

        // The clone keeps two's Id, so only the other network, one, counts as a clash.
        var sameNumber = (RALLEREXSerialNetwork)two.DeepClone();
        sameNumber.NetworkNumber = 1;
        var sameNumberError = Assert.Throws<InvalidOperationException>(() => ctl.SaveNetwork(sameNumber));
        var samePort = (RALLEREXSerialNetwork)two.DeepClone();
        samePort.PortNumber = 1;
        var samePortError = Assert.Throws<InvalidOperationException>(() => ctl.SaveNetwork(samePort));

        Assert.Contains("network 1 is already used", sameNumberError.Message);
        Assert.Contains("COM1 is already used", samePortError.Message);
        Assert.Equal(before, StoredText());
        // Both stored networks are unchanged and still in their order.
        Assert.Equal(new NetworkBase[] { one, two }, ctl.GetNetworks());

        // Its own number and port are no clash: a copy with the same Id replaces the stored one.
        var faster = (RALLEREXSerialNetwork)one.DeepClone();
        faster.Speed = 115200;
        ctl.SaveNetwork(faster);
        // The replacement keeps one's place in the list.
        Assert.Equal(new NetworkBase[] { faster, two }, ctl.GetNetworks());
    }

    [Fact]
    public async Task The_licence_limits_come_from_the_activation_and_a_network_beyond_them_is_refused()
    {
        await using var host = await HostWith(new RALLEREXSerialNetwork { NetworkNumber = 1, PortNumber = 1 });
        var ctl = host.Bootstrap.NetworksController;
        var features = host.Bootstrap.RALLEREXActivation.Features;
        // The default new network takes the next number and port after the stored one: 2 and 2.
        var second = ctl.CreateDefaultRALLEREXSerialNetwork();

        Assert.Equal((features.MaxRALLEREXNetworks, host.Bootstrap.RALLEREXActivation.MaxRallerexUnit),
            (ctl.MaxRALLEREXNetwork, ctl.MaxRALLEREXUnitId));
        Assert.Equal((2, 2), (second.NetworkNumber, second.PortNumber));
        var error = Assert.Throws<InvalidOperationException>(() => ctl.SaveNetwork(second));
        Assert.Contains($"allows {ActivationFeatures.DemoMaxRALLEREXNetworks} RALLEREX", error.Message);
        // The refused network was not added to the cache.
        Assert.Equal(1, ctl.NetworkCacheCount);
    }

    /// <summary>
    /// Traced ranges: E1.31 universes run from 1 to 63999 and Art-Net from 0 to 32767, and the end
    /// may not be below the start. Ports run from 1024 to 65535, and an address needs four parts,
    /// each at most 255.
    /// </summary>
    [Theory]
    [InlineData("E131", 0, 1, 5568, "127.0.0.1", "universes must be from 1 to 63999")]
    [InlineData("E131", 1, 64000, 5568, "127.0.0.1", "universes must be from 1 to 63999")]
    [InlineData("ArtNet", 0, 32768, 6454, "127.0.0.1", "universes must be from 0 to 32767")]
    [InlineData("ArtNet", 3, 2, 6454, "127.0.0.1", "end universe must not be below")]
    [InlineData("ArtNet", 0, 0, 65536, "127.0.0.1", "port must be from 1024 to 65535")]
    [InlineData("E131", 1, 1, 1023, "127.0.0.1", "port must be from 1024 to 65535")]
    [InlineData("E131", 1, 1, 5568, "127.0.0.256", "is not an IP address")]
    [InlineData("E131", 1, 1, 5568, "127.0.0", "is not an IP address")]
    public async Task IP_networks_out_of_range_or_malformed_are_refused(string kind, int start, int end, int port, string address, string message)
    {
        await using var host = await TestHost.CreateAsync();
        var ctl = host.Bootstrap.NetworksController;
        IPNetwork network = kind == "E131"
            ? new E131Network { StartDmxUniverse = start, EndDmxUniverse = end }
            : new ArtNetNetwork { StartDmxUniverse = start, EndDmxUniverse = end };
        network.Port = port;
        network.IPAddress = address;

        Assert.Contains(message, Assert.Throws<InvalidOperationException>(() => ctl.SaveNetwork(network)).Message);
        Assert.Empty(ctl.GetNetworks());
        // A refused first save creates no networks file.
        Assert.False(File.Exists(NetworksController.FilePath));
    }

    [Fact]
    public async Task A_DMX_adapter_serves_one_network()
    {
        await using var host = await HostWith(new DMXSerialNetwork { Adapter = "COM4" });
        var ctl = host.Bootstrap.NetworksController;

        // The default DMX network clashes on COM4, the adapter already in use.
        var error = Assert.Throws<InvalidOperationException>(() => ctl.SaveNetwork(ctl.CreateDefaultDMXSerialNetwork()));
        Assert.Contains("COM4 is already used", error.Message);
        // A fresh DMXSerialNetwork is refused as well; its reason is not checked.
        Assert.Throws<InvalidOperationException>(() => ctl.SaveNetwork(new DMXSerialNetwork()));
    }

    [Fact]
    public async Task Saved_networks_are_copies_and_removal_matches_by_Id_ignoring_unknown_ones()
    {
        await using var host = await TestHost.CreateAsync();
        var ctl = host.Bootstrap.NetworksController;
        var events = new List<string>();
        ctl.NetworksAdded += (_, e) => events.Add("added " + e.Networks.Count());
        ctl.NetworksUpdated += (_, e) => events.Add("updated " + e.Networks.Count());
        ctl.NetworksRemoved += (_, e) => events.Add("removed " + e.Networks.Count());
        var net = ctl.CreateDefaultE131Network();

        ctl.SaveNetwork(net);
        net.EndDmxUniverse = 5; // the caller's instance is not the stored one
        // Still 1, the default end universe, because the controller stored its own copy.
        Assert.Equal(1, ((E131Network)ctl.GetNetworks().Single()).EndDmxUniverse);
        ctl.SaveNetwork(net);
        // An unknown Id removes nothing and raises no event.
        ctl.RemoveNetworks(new E131Network());
        ctl.RemoveNetworks(net.DeepClone());

        Assert.Equal(new[] { "added 1", "updated 1", "removed 1" }, events);
        Assert.Empty(ctl.GetNetworks());
        // Removing the last network writes an empty JSON array.
        Assert.Equal("[]", StoredText());
    }

    [Fact]
    public async Task Reload_announces_the_old_networks_removed_and_the_file_s_added()
    {
        var old = new ArtNetNetwork();
        await using var host = await HostWith(old);
        var ctl = host.Bootstrap.NetworksController;
        var events = new List<(string, Guid)>();
        ctl.NetworksAdded += (_, e) => events.AddRange(e.Networks.Select(n => ("added", n.Id)));
        ctl.NetworksRemoved += (_, e) => events.AddRange(e.Networks.Select(n => ("removed", n.Id)));
        // An error status on the old network, used to show that the reload resets the overall
        // status to Good.
        ctl.ReportNetworkStatus(old.Id, CommunicationStatus.Error, "gone");
        var imported = new E131Network();
        // The file is overwritten directly, so only ReloadNetworks picks up the change.
        File.WriteAllText(NetworksController.FilePath, System.Text.Json.JsonSerializer.Serialize(new List<NetworkBase> { imported }));

        ctl.ReloadNetworks();

        // Removals are announced before additions.
        Assert.Equal(new[] { ("removed", old.Id), ("added", imported.Id) }, events);
        Assert.Equal(CommunicationStatus.Good, ctl.OverallStatus);
    }

    [Fact]
    public async Task An_unreadable_networks_file_starts_empty_and_is_logged()
    {
        await using var host = await TestHost.CreateAsync(folder =>
        {
            Directory.CreateDirectory(Path.Combine(folder, "Networks"));
            // An unknown $type makes the file unreadable.
            File.WriteAllText(Path.Combine(folder, "Networks", NetworksController.FileName), "[{\"$type\":\"Token Ring\"}]");
        });
        var ctl = host.Bootstrap.NetworksController;

        Assert.Empty(ctl.GetNetworks());
        // Exactly one error is logged.
        Assert.Equal(Microsoft.Extensions.Logging.LogLevel.Error, Assert.Single(ctl.LogItems).Level);
    }

    [Fact]
    public async Task Serial_ports_come_from_the_stand_in_marked_in_use_and_missing()
    {
        await using var host = await HostWith(new RALLEREXSerialNetwork { NetworkNumber = 1, PortNumber = 2 },
            new RALLEREXSerialNetwork { NetworkNumber = 2, PortNumber = 9 });

        var ports = host.Bootstrap.NetworksController.GetSerialPorts().ToList();

        // Ports come out in number order. COM9 is listed even though it is not attached, because a
        // network uses it.
        Assert.Equal(new[] { 1, 2, 3, 9 }, ports.Select(p => p.PortNumber));
        Assert.Equal(new[] { false, true, false, true }, ports.Select(p => p.InUse));
        Assert.Equal(new[] { true, true, true, false }, ports.Select(p => p.IsAttached));
    }
}
