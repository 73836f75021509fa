/*
 * Drives the controller setup page through TestHost in three areas. Its utility commands show up
 * as lines in host.Launched. Its view switches between the utilities list and the network scan as
 * SetupController.SetupMode changes. It also runs network scans on loopback:
 * ControllerDeviceStandIn objects listen on loopback addresses at one shared port, and that port
 * is written to the settings' ControllerWebPort so the scan probes it. Scan wraps this, giving a
 * made-up interface address and prefix to ScanNetworkAsync and returning what it finds in order.
 * The hardware view models are built directly on the host's windows, app and SetupController.
 */
using System.Net;
using System.Net.Sockets;
using Xunit;
using ZenriVel.Tray.ControllerSetup;
using ZenriVel.Tray.Stubs;

namespace ZenriVel.Tray.Tests.ControllerSetup;

/// <summary>The controller setup page's jobs and the rules of its network scan (loopback only).</summary>
[Collection(DataFolderCollection.Name)]
public class ControllerSetupTests
{
    /// <summary>
    /// The controller view model behind the setup page, which holds the utilities list, the network
    /// scan and the current view.
    /// </summary>
    private static ControllerViewModel Page(TestHost host) => host.Main.ControllerSetupPage.ControllerSetupContent;

    /// <summary>Device stand-ins on the given loopback addresses, all on one free web port set in the settings.</summary>
    private static List<ControllerDeviceStandIn> Devices(TestHost host, params string[] addresses)
    {
        var devices = new List<ControllerDeviceStandIn>();
        foreach (var address in addresses)
            devices.Add(new ControllerDeviceStandIn(IPAddress.Parse(address), devices.Count == 0 ? 0 : devices[0].Port));
        // With no addresses, a port that was free a moment ago is stored, so the scan probes a
        // port nothing listens on.
        host.Settings.Settings.ControllerWebPort = devices.Count == 0 ? FreePort() : devices[0].Port;
        return devices;
    }

    private static int FreePort()
    {
        // Binding port 0 lets the system pick a free port. It is read and released at once, so it
        // is free at that moment but not reserved.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    /// <summary>Scans from a made-up interface address through the controller; the addresses found, in sorted order.</summary>
    private static async Task<List<string>> Scan(TestHost host, string address, int prefix, params string[] devices)
    {
        var standIns = Devices(host, devices);
        try
        {
            var setup = host.Bootstrap.SetupController;
            // The interface is made up, so the address and prefix alone decide which addresses are
            // probed.
            setup.SelectedNetwork = new NetworkInterfaceInfo("lo", "lo", "loopback", IPAddress.Parse(address), prefix);
            var result = new NetworkScanResult();
            await setup.ScanNetworkAsync(100, result);
            // A null ErrorMessage means the scan ran to its end without failing.
            Assert.Null(result.ErrorMessage);
            return result.SortedItems.Select(i => i.IPAddress.ToString()).ToList();
        }
        finally
        {
            // Disposed in finally so the listening ports are closed even when an assert fails.
            standIns.ForEach(d => d.Dispose());
        }
    }

    [Fact]
    public async Task Utility_commands_start_the_three_programs()
    {
        await using var host = await TestHost.CreateAsync();
        var list = Page(host).SetupUtilitiesList;

        list.OpenHardwareUtilCmd.Execute(null);
        list.OpenServoDogCmd.Execute(null);
        list.OpenPixConCmd.Execute(null);

        // The launch lines come out in the order the commands ran.
        Assert.Equal(new[] { "[launch] hardware utility", "[launch] ServoDog utility", "[launch] PixCon16 configuration" },
            host.Launched.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public async Task PixieLink_configuration_moves_on_to_the_network_scan_and_cancel_returns_to_the_list()
    {
        await using var host = await TestHost.CreateAsync();
        var page = Page(host);
        var modes = new List<ControllerSetupMode>();
        host.Bootstrap.SetupController.ModeChanged += (_, m) => modes.Add(m);

        page.SetupUtilitiesList.ConfigPixieLinkCmd.Execute(null);
        // Configuring PixieLink switches the view to the network scan at once.
        Assert.Same(page.NetworkScan, page.CurrentView);

        page.NetworkScan.CancelCommand.Execute(null);
        Assert.Same(page.SetupUtilitiesList, page.CurrentView);
        // The PixieLink command raises two mode changes, ConfigPixieLink then Scanning, and cancel
        // raises Normal.
        Assert.Equal(new[] { ControllerSetupMode.ConfigPixieLink, ControllerSetupMode.Scanning, ControllerSetupMode.Normal }, modes);
    }

    [Fact]
    public async Task Network_scan_finds_the_device_on_loopback_and_opens_its_page()
    {
        await using var host = await TestHost.CreateAsync();
        var scan = Page(host).NetworkScan;
        using var device = Devices(host, "127.0.0.1")[0];
        // No interface is selected yet, so scanning is not allowed.
        Assert.False(scan.CanScan);

        scan.SelectedNetwork = scan.NetworkInterfaces.First(i => IPAddress.Loopback.Equals(i.IPv4Address));
        Assert.True(scan.CanScan);
        await scan.PerformScanCommand.ExecuteAsync(null);

        var found = Assert.Single(scan.ScanResults);
        Assert.Equal(("127.0.0.1", "PixieLink stand-in 127.0.0.1"), (found.IPAddress.ToString(), found.Name));
        // After a scan that found something, results are shown, scanning is over and there is no
        // message.
        Assert.Equal((true, false, ""), (scan.HaveResults, scan.IsScanning, scan.ScanMessage));
        scan.OpenIpAddressCommand.Execute(found.IPAddress);
        Assert.Equal("[launch] browser http://127.0.0.1", host.Launched.ToString().Trim());
    }

    [Theory]
    // A wide subnet is cut to the /24 around the address.
    [InlineData("127.0.0.9", 8, "127.0.0.254 127.0.1.1 127.0.0.1", "127.0.0.1 127.0.0.254")]
    // A small subnet: its hosts only, not its network and broadcast addresses.
    [InlineData("127.0.0.9", 30, "127.0.0.8 127.0.0.10 127.0.0.11 127.0.0.12", "127.0.0.10")]
    [InlineData("127.0.0.9", 32, "127.0.0.9 127.0.0.10", "127.0.0.9")]
    public async Task Scan_covers_the_subnet_but_at_most_a_slash_24(string address, int prefix, string devices, string expected)
    {
        await using var host = await TestHost.CreateAsync();
        // The whole list is compared, order included.
        Assert.Equal(expected.Split(' '), await Scan(host, address, prefix, devices.Split(' ')));
    }

    [Fact]
    public async Task Scan_results_are_sorted_by_address_in_numeric_order()
    {
        await using var host = await TestHost.CreateAsync();
        // Sorted as text, the order would be .100, .20, .3; numeric order puts .3 first and .100
        // last.
        Assert.Equal(new[] { "127.0.0.3", "127.0.0.20", "127.0.0.100" },
            await Scan(host, "127.0.0.50", 24, "127.0.0.100", "127.0.0.20", "127.0.0.3"));
    }

    [Fact]
    public async Task Interfaces_all_have_an_IPv4_address_and_refresh_keeps_the_selection()
    {
        await using var host = await TestHost.CreateAsync();
        var scan = Page(host).NetworkScan;
        // An interface without an IPv4 address gives null here, which fails the check.
        Assert.All(scan.NetworkInterfaces, i => Assert.Equal(AddressFamily.InterNetwork, i.IPv4Address?.AddressFamily));
        var loopback = scan.NetworkInterfaces.First(i => IPAddress.Loopback.Equals(i.IPv4Address));
        scan.SelectedNetwork = loopback;
        var list = scan.NetworkInterfaces;

        scan.RefreshNetworksCommand.Execute(null);

        // Refresh updates the same collection instance rather than replacing it.
        Assert.Same(list, scan.NetworkInterfaces);
        Assert.NotSame(loopback, scan.SelectedNetwork);
        // The selection is a new object, matched to the old one by Id and IPv4 address.
        Assert.Equal((loopback.Id, loopback.IPv4Address), (scan.SelectedNetwork!.Id, scan.SelectedNetwork.IPv4Address));
        Assert.True(scan.IsItemSelected);
    }

    /// <summary>
    /// The four ways a scan can end without results, one for each case below.
    /// </summary>
    public enum Failure { NothingSelected, NoIPv4Address, BadPort, NothingAnswers }

    [Theory]
    [InlineData(Failure.NothingSelected, "Choose a network interface to scan.")]
    [InlineData(Failure.NoIPv4Address, "The network interface tun0 has no IPv4 address.")]
    [InlineData(Failure.BadPort, "The network scan failed:")]
    [InlineData(Failure.NothingAnswers, App.Constants.NO_RESULTS)]
    public async Task A_scan_that_finds_nothing_shows_a_message_and_ends(Failure failure, string message)
    {
        await using var host = await TestHost.CreateAsync();
        var scan = Page(host).NetworkScan;
        // No devices, so only a free port is stored and nothing answers the scan.
        Devices(host);
        scan.SelectedNetwork = failure switch
        {
            Failure.NothingSelected => null,
            Failure.NoIPv4Address => new NetworkInterfaceInfo("tun0", "tun0", "tunnel", null, 0),
            _ => new NetworkInterfaceInfo("lo", "lo", "loopback", IPAddress.Loopback, 30),
        };
        if (failure == Failure.BadPort)
            host.Settings.Settings.ControllerWebPort = 70000;

        await scan.PerformScanCommand.ExecuteAsync(null);

        Assert.StartsWith(message, scan.ScanMessage);
        // A failed or empty scan still sets HaveResults so the message is shown, and it leaves no
        // results.
        Assert.Equal((true, false, 0), (scan.HaveResults, scan.IsScanning, scan.ScanResults.Count));
    }

    [Fact]
    public async Task Mode_changes_are_raised_once_and_only_scanning_shows_the_scan()
    {
        await using var host = await TestHost.CreateAsync();
        var page = Page(host);
        var setup = host.Bootstrap.SetupController;
        var modes = new List<ControllerSetupMode>();
        setup.ModeChanged += (_, m) => modes.Add(m);

        setup.SetupMode = ControllerSetupMode.Scanning;
        // Setting the same mode again raises no second event.
        setup.SetupMode = ControllerSetupMode.Scanning;
        Assert.Same(page.NetworkScan, page.CurrentView);
        // Leaving Scanning, here for ViewInformation, puts the utilities list back.
        setup.SetupMode = ControllerSetupMode.ViewInformation;

        Assert.Same(page.SetupUtilitiesList, page.CurrentView);
        Assert.Equal(new[] { ControllerSetupMode.Scanning, ControllerSetupMode.ViewInformation }, modes);
    }

    [Fact]
    public async Task Changing_a_unit_id_reads_hex_ids_and_shows_an_error()
    {
        await using var host = await TestHost.CreateAsync();
        var utility = new HardwareUtilityViewModel(host.Windows, host.App, host.Bootstrap.SetupController, host.Bootstrap);
        // UnitId 0A and NewUnitId A are both read as hex 10, so the first change is refused as
        // already done.
        var config = new HardwareConfigViewModel(host.Windows, host.App, host.Bootstrap.SetupController, utility)
        {
            UnitId = "0A", NewUnitId = "A",
        };

        await config.ChangeUnitIdCommand.ExecuteAsync(null);
        config.UnitId = "0B";
        await config.ChangeUnitIdCommand.ExecuteAsync(null); // no network index: the change fails

        Assert.Equal("Unit Id A already changed.", host.Windows.Messages[0].Message);
        // The second message comes from the failed change; only the first message's text is
        // checked.
        Assert.Equal(2, host.Windows.Messages.Count);
    }

    [Fact]
    public async Task Refreshing_the_ports_ends_a_running_hardware_scan()
    {
        await using var host = await TestHost.CreateAsync();
        var utility = new HardwareUtilityViewModel(host.Windows, host.App, host.Bootstrap.SetupController, host.Bootstrap)
        {
            OptionAllDefined = true,
        };

        var scan = utility.PerformHardwareScanCommand.ExecuteAsync(null);
        // Gives the scan time to start before the ports are refreshed.
        await Task.Delay(200);
        utility.RefreshPortsCommand.Execute(null);

        // The scan task must finish within 10 s of the refresh instead of running on.
        Assert.Same(scan, await Task.WhenAny(scan, Task.Delay(10_000)));
        await utility.CancelCommand.ExecuteAsync(null);
    }
}
