using System.Net;
using Xunit;
using Xunit.Abstractions;
using ZenriVel.Tray.ControllerSetup;
using ZenriVel.Tray.Stubs;

namespace ZenriVel.Tray.Tests.ControllerSetup;

[Collection(DataFolderCollection.Name)]
public class DebugScan(ITestOutputHelper output)
{
    [Theory]
    [InlineData(100)]
    [InlineData(100)]
    public async Task Probe(int ms)
    {
        await using var host = await TestHost.CreateAsync();
        using var dev = new ControllerDeviceStandIn(IPAddress.Parse("127.0.0.3"), 0);
        host.Settings.Settings.ControllerWebPort = dev.Port;
        var c = host.Bootstrap.SetupController;
        c.SelectedNetwork = new NetworkInterfaceInfo("lo", "lo", "", IPAddress.Loopback, 8);
        var r = new NetworkScanResult();
        var sw = System.Diagnostics.Stopwatch.StartNew();
        await c.ScanNetworkAsync(ms, r);
        output.WriteLine($"{ms}: {sw.ElapsedMilliseconds} ms, err={r.ErrorMessage}, items={string.Join(",", r.Items)}");
    }
}
