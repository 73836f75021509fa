using Microsoft.Extensions.Logging;
using ZenriVel.Tray;
using ZenriVel.Tray.Networks;

namespace ZenriVel.PlayerLib.Comm;

/// <summary>
/// The output layer shared by the test console and the show player: one driver per stored network,
/// fed a level per channel of a unit. Networks are addressed by number: a RALLEREX serial network
/// by its <see cref="RALLEREXSerialNetwork.NetworkNumber"/>; the DMX networks (E1.31, Art-Net, DMX
/// serial) by <see cref="DmxNetworkNumberBase"/> plus their place among the stored DMX networks
/// (1001, 1002, ...). A driver that cannot open its port or socket, or fails to send, turns its
/// network's status bad with the reason in the network log; its levels are kept and sent once it opens.
/// Thread-safe.
/// </summary>
public sealed class Outputs : IOutputPortControl, IDisposable
{
    /// <summary>The first DMX network is number DmxNetworkNumberBase + 1 (RALLEREX numbers fit in a byte).</summary>
    public const int DmxNetworkNumberBase = 1000;

    private const string LogSource = "Outputs";

    private readonly object _lock = new();
    private readonly INetworksController? _networks;
    private readonly ICommunicationLog? _log;
    private readonly List<OutputDriver> _drivers = new();
    private readonly HashSet<int> _releasedPorts = new();
    private readonly Dictionary<Guid, string?> _problems = new();
    private double _dimming = 1.0;
    private bool _serialPaused;
    private bool _disposed;

    public Outputs(BootstrapController bootstrap)
    {
        ArgumentNullException.ThrowIfNull(bootstrap);
        _networks = bootstrap.NetworksController;
        _log = bootstrap.CommunicationLog;
        if (_networks != null)
        {
            _networks.NetworksAdded += OnNetworksChanged;
            _networks.NetworksUpdated += OnNetworksChanged;
            _networks.NetworksRemoved += OnNetworksChanged;
        }
        Refresh();
    }

    /// <summary>Scales every level sent (0..1); a change sends every level again.</summary>
    public double Dimming
    {
        get { lock (_lock) return _dimming; }
        set
        {
            lock (_lock)
            {
                var dimming = double.IsNaN(value) ? 1 : Math.Clamp(value, 0, 1);
                if (dimming == _dimming)
                    return;
                _dimming = dimming;
            }
            ForEachDriver(d => d.SendAll(Dimming));
        }
    }

    /// <summary>The number each network is addressed by, in the order given (see the class summary).</summary>
    public static IReadOnlyList<(NetworkBase Network, int Number)> NumberNetworks(IEnumerable<NetworkBase> networks)
    {
        var dmx = DmxNetworkNumberBase;
        return networks.Select(n => (n, n is RALLEREXSerialNetwork r ? r.NetworkNumber : ++dmx)).ToList();
    }

    /// <summary>Sets one channel (1-based) of a unit on a network to a level (0..255); an unknown network is ignored.</summary>
    public void SetLevel(int networkNumber, int unit, int channel, byte level)
    {
        OutputDriver? driver;
        lock (_lock)
            driver = _drivers.FirstOrDefault(d => d.NetworkNumber == networkNumber);
        if (driver != null)
            Run(driver, d => d.SetLevel(unit, channel, level, Dimming));
    }

    /// <summary>Turns every channel of every network off.</summary>
    public void AllOff() => ForEachDriver(d => d.AllOff());

    public void HandleCommPortControl(int port, bool giveBackToShow, string reason)
    {
        lock (_lock)
        {
            if (giveBackToShow ? !_releasedPorts.Remove(port) : !_releasedPorts.Add(port))
                return;
        }
        _log?.LogInfo(LogSource, giveBackToShow ? $"COM{port} is given back to the show: {reason}" : $"COM{port} is released: {reason}");
        ForEachDriver(d =>
        {
            if (d.PortNumber != port)
                return;
            if (giveBackToShow)
            {
                d.Open();
                d.SendAll(Dimming);
            }
            else
                d.Close();
        });
    }

    public void PauseSerialOutput() => SetSerialPaused(true);

    public void ResumeSerialOutput() => SetSerialPaused(false);

    /// <summary>Turns everything off and closes every port and socket.</summary>
    public void Dispose()
    {
        lock (_lock)
        {
            if (_disposed)
                return;
            _disposed = true;
        }
        if (_networks != null)
        {
            _networks.NetworksAdded -= OnNetworksChanged;
            _networks.NetworksUpdated -= OnNetworksChanged;
            _networks.NetworksRemoved -= OnNetworksChanged;
        }
        AllOff();
        lock (_lock)
        {
            foreach (var driver in _drivers)
                driver.Close();
            _drivers.Clear();
        }
    }

    private void OnNetworksChanged(object? sender, NetworksEventArgs e) => Refresh();

    /// <summary>Keeps the drivers of unchanged networks, closes those of changed or removed ones and opens new ones.</summary>
    private void Refresh()
    {
        var wanted = NumberNetworks(_networks?.GetNetworks() ?? Array.Empty<NetworkBase>());
        var opened = new List<OutputDriver>();
        List<(Guid Id, string Problem)> kept;
        lock (_lock)
        {
            if (_disposed)
                return;
            foreach (var old in _drivers.ToList())
            {
                if (wanted.Any(w => w.Number == old.NetworkNumber && w.Network.Equals(old.Network)))
                    continue;
                old.Close();
                _drivers.Remove(old);
                if (wanted.All(w => w.Network.Id != old.Network.Id))
                    _problems.Remove(old.Network.Id);
            }
            kept = _drivers.Select(d => (d.Network.Id, Problem: _problems.GetValueOrDefault(d.Network.Id))).Where(p => p.Problem != null).ToList()!;
            foreach (var (network, number) in wanted)
            {
                if (_drivers.Any(d => d.NetworkNumber == number && d.Network.Equals(network)))
                    continue;
                var driver = CreateDriver(network.DeepClone(), number);
                if (driver is SerialOutputDriver serial)
                    serial.IsPaused = _serialPaused;
                _drivers.Add(driver);
                opened.Add(driver);
            }
        }
        // A reload forgets the statuses: the problems of the drivers kept are told again.
        foreach (var (id, problem) in kept)
            if (_networks is NetworksController networks)
                networks.ReportNetworkStatus(id, CommunicationStatus.Error, problem);
        foreach (var driver in opened)
            Run(driver, d =>
            {
                if (d.PortNumber is not { } port || !IsReleased(port))
                    d.Open();
            });
    }

    private static OutputDriver CreateDriver(NetworkBase network, int number) => network switch
    {
        RALLEREXSerialNetwork r => new RALLEREXSerialDriver(r),
        DMXSerialNetwork d => new DMXSerialDriver(d, number),
        E131Network e => new E131Driver(e, number),
        ArtNetNetwork a => new ArtNetDriver(a, number),
        _ => throw new NotSupportedException($"No driver for {network.GetType().Name}."),
    };

    private bool IsReleased(int port)
    {
        lock (_lock)
            return _releasedPorts.Contains(port);
    }

    private void SetSerialPaused(bool paused)
    {
        lock (_lock)
        {
            if (_serialPaused == paused)
                return;
            _serialPaused = paused;
        }
        _log?.LogInfo(LogSource, paused ? "Serial output paused for the hardware utility." : "Serial output resumed.");
        ForEachDriver(d =>
        {
            if (d is not SerialOutputDriver serial)
                return;
            serial.IsPaused = paused;
            if (!paused)
                serial.SendAll(Dimming);
        });
    }

    private void ForEachDriver(Action<OutputDriver> action)
    {
        OutputDriver[] drivers;
        lock (_lock)
            drivers = _drivers.ToArray();
        foreach (var driver in drivers)
            Run(driver, action);
    }

    /// <summary>
    /// Runs work on a driver under the lock; a failure closes the driver and turns the network's
    /// status bad (once per problem); the first success after a problem turns it good again.
    /// </summary>
    private void Run(OutputDriver driver, Action<OutputDriver> work)
    {
        string? problem = null;
        bool changed;
        lock (_lock)
        {
            if (!_drivers.Contains(driver))
                return;
            try
            {
                work(driver);
            }
            catch (Exception e) when (e is IOException or UnauthorizedAccessException or InvalidOperationException
                                          or FormatException or ArgumentException or System.Net.Sockets.SocketException)
            {
                problem = e.Message;
                if (e is not System.Net.Sockets.SocketException)
                    driver.Close();
            }
            if (problem == null && !driver.IsOpen)
                return; // still closed (a released port): nothing new to report
            changed = !_problems.TryGetValue(driver.Network.Id, out var before) ? problem != null : before != problem;
            _problems[driver.Network.Id] = problem;
        }
        if (changed)
            ReportStatus(driver, problem);
    }

    // The networks controller keeps the status and logs the change with the reason.
    private void ReportStatus(OutputDriver driver, string? problem)
    {
        if (_networks is NetworksController networks)
            networks.ReportNetworkStatus(driver.Network.Id, problem == null ? CommunicationStatus.Good : CommunicationStatus.Error, problem);
        else if (problem != null)
            _log?.Log(LogLevel.Error, LogSource, $"{driver.Network}: {problem}");
    }
}
