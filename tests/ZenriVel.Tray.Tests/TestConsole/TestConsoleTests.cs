/*
 * These tests drive the test console through the pages of a freshly bootstrapped host and check
 * the levels that come out, either on the simulated COM3 unit or in UDP packets caught on a
 * loopback socket. Each test starts a host with StartAsync and adds or seeds a network. It then
 * moves page properties, commands or the controller, and reads Levels, or Receive and Parse.
 * Network numbers, units and channels are traced to concrete bytes, such as list index to channel,
 * percent to 0–255, and unit and channel overflow to universe.
 */
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using ZenriVel.DotNetShared;
using ZenriVel.PlayerLib.Comm;
using ZenriVel.Tray.Networks;
using ZenriVel.Tray.Stubs;
using ZenriVel.Tray.TestConsole;
using Xunit;

namespace ZenriVel.Tray.Tests.TestConsole;

/// <summary>The test console's jobs through the pages MainViewModel builds, read at the serial stand-in or a UDP socket.</summary>
[Collection(DataFolderCollection.Name)]
public class TestConsoleTests
{
    /// <summary>
    /// Looked up once for the class; every level assertion reads this port.
    /// </summary>
    private static readonly SimulatedPort Com3 = SerialDevices.Find(3)!;

    /// <summary>
    /// Installs the serial devices and resets them before bootstrapping, because the host opens its
    /// networks during CreateAsync.
    /// </summary>
    private static async Task<TestHost> StartAsync(Action<string>? seed = null)
    {
        SerialDevices.Install();
        SerialDevices.Reset();
        return await TestHost.CreateAsync(seed);
    }

    /// <summary>
    /// Network 1 on COM3 by default, which matches Com3; another port number gives a port that
    /// Levels does not read.
    /// </summary>
    private static RALLEREXSerialNetwork Rallerex(int port = 3) => new() { NetworkNumber = 1, PortNumber = port, Speed = 19200 };

    /// <summary>
    /// Reads each listed channel of the unit on COM3 and widens it to int so it can be compared
    /// with int arrays.
    /// </summary>
    private static int[] Levels(int unit, params int[] channels) => channels.Select(c => (int)Com3.Level(unit, c)).ToArray();

    [Fact]
    public async Task Channels_reach_the_unit_in_both_ranges_go_off_when_the_page_is_left_and_come_back_when_shown()
    {
        await using var host = await StartAsync();
        var page = host.Main.TestConsolePage.TestMenu.TestChannels;
        // Added on the networks page after the pages were built.
        host.Bootstrap.NetworksController.SaveNetwork(Rallerex());
        page.SelectedNetwork = page.NetworkList.Single();
        page.UnitId = 2;
        // The pixel part, not shown, picks the same unit: showing the page again must not send its levels.
        var pixels = host.Main.TestConsolePage.TestMenu.TestPixels;
        pixels.SelectedNetwork = pixels.NetworkList.Single();
        pixels.UnitId = 2;

        // List index i is channel i+1: index 2 at 50 percent gives channel 3 = 128 (50% of 255,
        // rounded up). Once Range255 is set, index 3 sends its raw 200 to channel 4, and channel 2
        // stays 0.
        page.ChannelList[2].Intensity = 50;
        page.Range255 = true;
        page.ChannelList[3].Intensity = 200;
        Assert.Equal(new[] { 0, 128, 200 }, Levels(2, 2, 3, 4));

        page.AllOnCmd.Execute(null);
        Assert.All(Levels(2, Enumerable.Range(1, 16).ToArray()), l => Assert.Equal(255, l));
        // Leaving the page zeroes all 16 channels; coming back restores the all-on levels.
        ConsoleCommands.PageChanged(host.Main.TestConsolePage, null);
        Assert.All(Levels(2, Enumerable.Range(1, 16).ToArray()), l => Assert.Equal(0, l));
        ConsoleCommands.PageChanged(null, host.Main.TestConsolePage);
        Assert.All(Levels(2, Enumerable.Range(1, 16).ToArray()), l => Assert.Equal(255, l));
    }

    [Fact]
    public async Task A_channel_of_an_E131_network_arrives_at_a_UDP_listener()
    {
        await using var host = await StartAsync();
        using var udp = Listener(out var port);
        var page = host.Main.TestConsolePage.TestMenu.TestChannels;
        // Universe 7 only, sent to the listener's own port.
        host.Bootstrap.NetworksController.SaveNetwork(new E131Network { IPAddress = "127.0.0.1", Port = port, StartDmxUniverse = 7, EndDmxUniverse = 7 });
        page.SelectedNetwork = page.NetworkList.Single(n => n.DeviceType == RALLEREXDeviceType.Pixel);

        page.ChannelList[4].Intensity = 100;

        // Earlier packets may still carry zeros, so the test waits for the one where channel 5
        // (slot offset 126 + 4) reads 255, which is 100 percent.
        var packet = ReceiveUntil(udp, p => p[126 + 4] == 255);
        Assert.Equal(7, (packet[113] << 8) | packet[114]);
    }

    [Theory]
    [InlineData("RGB", 4, 5, 6)]
    [InlineData("GRB", 5, 4, 6)]
    [InlineData("BGR", 6, 5, 4)]
    public async Task Pixel_colours_land_on_the_channels_of_the_colour_order(string order, int red, int green, int blue)
    {
        await using var host = await StartAsync();
        host.Bootstrap.NetworksController.SaveNetwork(Rallerex());
        var page = host.Main.TestConsolePage.TestMenu.TestPixels;
        page.SelectedNetwork = page.NetworkList.Single();
        page.SelectedColorOrder = order;

        // Pixel index 1 covers channels 4–6; the colour order decides which of them gets red,
        // green and blue. For example, GRB puts red on 5.
        page.PixelList[1].IntensityR = 100;
        page.PixelList[1].IntensityG = 50;
        Assert.Equal(new[] { 255, 128, 0 }, Levels(1, red, green, blue));

        page.AllBlueCmd.Execute(null);
        Assert.Equal(new[] { 0, 0, 255 }, Levels(1, red, green, blue));
        page.AllOffCmd.Execute(null);
        Assert.Equal(new[] { 0, 0, 0 }, Levels(1, red, green, blue));
    }

    [Fact]
    public async Task A_preview_test_drives_the_props_channels_while_shown_and_the_preview_is_kept()
    {
        // The preview file is written into the data folder before bootstrap so that it appears in
        // PreviewList.
        await using var host = await StartAsync(folder =>
        {
            var previews = Directory.CreateDirectory(RALLEREXPath.GetDirectory(PathIds.Previews));
            File.WriteAllText(Path.Combine(previews.FullName, "yard.json"), """
                { "Name": "Yard", "Props": [
                  { "Name": "Arch", "Network": 1, "Unit": 1, "StartChannel": 5, "ChannelCount": 4, "Rgb": false },
                  { "Name": "Tree", "Network": 1, "Unit": 2, "StartChannel": 1, "ChannelCount": 6, "Rgb": true } ] }
                """);
        });
        host.Bootstrap.NetworksController.SaveNetwork(Rallerex());
        var page = host.Main.TestConsolePage.TestMenu.TestPreview;

        page.SelectedPreview = page.PreviewList.Single();
        page.VisibilityChangedCmd.Execute(true);
        page.SelectedProp = page.PropList[1];
        // On the RGB Tree prop (unit 2, channels 1–6), the red test lights only the first channel
        // of each triple: 1 and 4 go to 128.
        page.TestList.Single(t => t.Name == TestConsoleController.RedTest).IsSelected = true;
        page.Intensity = 50;
        Assert.Equal(new[] { 128, 0, 0, 128, 0, 0 }, Levels(2, 1, 2, 3, 4, 5, 6));

        // Switching props clears the Tree and lights all four Arch channels (5–8 on unit 1), since
        // it is not RGB.
        page.SelectedProp = page.PropList[0];
        Assert.Equal(new[] { 0, 0 }, Levels(2, 1, 4));
        Assert.Equal(new[] { 128, 128, 128, 128 }, Levels(1, 5, 6, 7, 8));
        page.VisibilityChangedCmd.Execute(false);
        Assert.Equal(new[] { 0, 0, 0, 0 }, Levels(1, 5, 6, 7, 8));

        // Reads the settings file back; the kept preview id is the file name without its
        // extension.
        var stored = new JsonSettingsManager<TraySettings>(Program.SettingsFilePath);
        stored.Load();
        Assert.Equal("yard", stored.Settings.TestConsolePreviewId);
    }

    [Theory]
    [InlineData(ChannelEffectEnum.Off, 1, 1.0, 3)]
    [InlineData(ChannelEffectEnum.Off, 200, 1.0, 255)]
    [InlineData(ChannelEffectEnum.Value, 200, 0.5, 100)]
    public async Task Levels_scale_from_percent_or_raw_and_by_the_dimming(ChannelEffectEnum effect, int intensity, double dimming, int expected)
    {
        await using var host = await StartAsync();
        host.Bootstrap.NetworksController.SaveNetwork(Rallerex());
        host.Bootstrap.Outputs.Dimming = dimming;

        host.Bootstrap.TestConsoleController.SetIntensity(RALLEREXDeviceType.RALLEREX, 1, 1, 9, (byte)intensity, effect);

        Assert.Equal(expected, Com3.Level(1, 9));
    }

    [Theory]
    [InlineData("E1.31", 10)]
    [InlineData("Art-Net", 300)]
    public async Task UDP_packets_carry_the_universe_the_slot_and_a_rising_sequence(string kind, int start)
    {
        await using var host = await StartAsync();
        using var udp = Listener(out var port);
        host.Bootstrap.NetworksController.SaveNetwork(kind == "E1.31"
            ? new E131Network { IPAddress = "127.0.0.1", Port = port, StartDmxUniverse = start, EndDmxUniverse = start + 2 }
            // Art-Net has no multicast groups: it goes to the configured address whatever the address type.
            : new ArtNetNetwork { IPAddressType = IPAddressType.E131Multicast, IPAddress = "127.0.0.1", Port = port, StartDmxUniverse = start, EndDmxUniverse = start + 2 });
        var outputs = host.Bootstrap.Outputs;

        // Unit 2 is the second universe; channel 513 goes on into the next one.
        outputs.SetLevel(Outputs.DmxNetworkNumberBase + 1, 2, 513, 77);
        var first = Parse(kind, Receive(udp));
        outputs.SetLevel(Outputs.DmxNetworkNumberBase + 1, 2, 514, 78);
        var second = Parse(kind, Receive(udp));

        Assert.Equal(start + 2, first.Universe);
        Assert.Equal(new byte[] { 77, 0 }, first.Slots[..2]);
        Assert.Equal(new byte[] { 77, 78 }, second.Slots[..2]);
        // The first sequence number is 0 for E1.31 and 1 for Art-Net, and each later packet goes
        // up by one.
        Assert.Equal(kind == "E1.31" ? 0 : 1, first.Sequence);
        Assert.Equal(first.Sequence + 1, second.Sequence);
    }

    /// <summary>
    /// Case name and the text expected in the network log.
    /// </summary>
    public static TheoryData<string, string> Unreachable => new()
    {
        { "absent port", "COM9 does not exist" },
        { "port in use", "COM3 is in use" },
        { "malformed address", "'10.0.0' is not an IPv4 address" },
    };

    [Theory]
    [MemberData(nameof(Unreachable))]
    public async Task A_network_that_cannot_open_turns_bad_with_the_reason_in_the_log(string what, string reason)
    {
        // Opening COM3 before the host starts makes the host's own open fail; the using
        // declaration releases it at the end of the test.
        using var held = what == "port in use" ? SerialDevices.Open(new ComPortId(3), 19200) : null;
        NetworkBase network = what == "malformed address"
            ? new ArtNetNetwork { IPAddress = "10.0.0", Port = 6454 }
            : Rallerex(what == "absent port" ? 9 : 3);
        // Writing the networks file before bootstrap makes the host load the unreachable network
        // at start.
        await using var host = await StartAsync(_ => File.WriteAllText(NetworksController.FilePath,
            JsonSerializer.Serialize(new List<NetworkBase> { network })));
        var networks = host.Bootstrap.NetworksController;

        // Uses the device type and network number of the only loaded network, so the level is
        // routed to it and the failure shows in the status and log.
        host.Bootstrap.TestConsoleController.SetIntensity(host.Bootstrap.TestConsoleController.NetworkList[0].DeviceType,
            host.Bootstrap.TestConsoleController.NetworkList[0].NetworkNumber, 1, 1, 100, ChannelEffectEnum.Off);

        Assert.Equal(CommunicationStatus.Error, networks.OverallStatus);
        Assert.Contains(networks.LogItems, l => l.Message.Contains(reason));
    }

    private static UdpClient Listener(out int port)
    {
        // Port 0 lets the OS choose a free loopback port; the out parameter returns it.
        var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        // A 3-second timeout makes Receive throw instead of hanging when no packet arrives, so
        // ReceiveUntil also stops when nothing matches.
        udp.Client.ReceiveTimeout = 3000;
        port = ((IPEndPoint)udp.Client.LocalEndPoint!).Port;
        return udp;
    }

    private static byte[] Receive(UdpClient udp)
    {
        var from = new IPEndPoint(IPAddress.Any, 0);
        return udp.Receive(ref from);
    }

    private static byte[] ReceiveUntil(UdpClient udp, Func<byte[], bool> wanted)
    {
        while (true)
            if (Receive(udp) is var packet && wanted(packet))
                return packet;
    }

    // The universe, sequence and slots of an E1.31 data packet or an ArtDmx packet, after checking their fixed fields.
    private static (int Universe, int Sequence, byte[] Slots) Parse(string kind, byte[] p)
    {
        if (kind == "E1.31")
        {
            // 638 bytes is a 126-byte header plus 512 slots. Art-Net's 530 is an 18-byte header
            // plus 512.
            Assert.Equal(638, p.Length);
            Assert.Equal("ASC-E1.17\0\0\0"u8.ToArray(), p[4..16]);
            Assert.Equal(new byte[] { 0, 0, 0, 4 }, p[18..22]);
            Assert.Equal(new byte[] { 0, 0, 0, 2 }, p[40..44]);
            Assert.Equal(new byte[] { 0x02, 0xA1, 0, 0, 0, 1, 0x02, 0x01, 0 }, p[117..126]);
            // The E1.31 universe is big-endian in bytes 113–114 and the sequence is in byte 111.
            // Art-Net's universe is little-endian in bytes 14–15 and its sequence is in byte 12.
            return ((p[113] << 8) | p[114], p[111], p[126..]);
        }
        Assert.Equal(530, p.Length);
        Assert.Equal("Art-Net\0"u8.ToArray(), p[..8]);
        Assert.Equal(new byte[] { 0x00, 0x50, 0, 14 }, p[8..12]);
        Assert.Equal(new byte[] { 2, 0 }, p[16..18]);
        return (p[14] | (p[15] << 8), p[12], p[18..]);
    }
}
