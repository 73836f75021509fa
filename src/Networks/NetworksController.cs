/*
 * Stores the lighting networks as one JSON list in a file, checks each save against licence and
 * protocol rules, keeps each network's reported runtime status and writes changes to the shared
 * communication log. Every change builds a new list under _lock, writes it to disk and only then
 * swaps it in, so a failed write leaves both memory and file as they were. Log lines and events
 * come after the lock is released. Status reports from output threads update _status and queue the
 * change event to the UI dispatcher.
 */
using System.Collections.ObjectModel;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using ZenriVel.DotNetShared;
using ZenriVel.DotNetShared.Activation;
using ZenriVel.Tray.Models;
using ZenriVel.Tray.Stubs;
using ZenriVel.UI.Threading;

namespace ZenriVel.Tray.Networks;

/// <summary>
/// Keeps the stored networks in the data folder (<see cref="FilePath"/>), checks them on save,
/// writes the network log and keeps each network's status as the outputs report it.
/// Callers get copies; the stored networks are never handed out.
/// </summary>
public sealed class NetworksController : INetworksController
{
    /// <summary>Name of the networks file in the Networks folder (what export and import carry).</summary>
    public const string FileName = "Networks.json";

    /// <summary>RALLEREX network numbers run from 1 to this.</summary>
    public const int RALLEREXNetworkNumbers = 16;

    /// <summary>Universe ranges of the protocols.</summary>
    public const int MinE131Universe = 1, MaxE131Universe = 63999, MinArtNetUniverse = 0, MaxArtNetUniverse = 32767;

    /// <summary>Lowest UDP port a network may send to (as the edit dialog checks).</summary>
    public const int MinIPPort = 1024;

    private const string LogSource = "Networks";

    /// <summary>
    /// Shared by Load and Write; the "$type" discriminator on NetworkBase lets the list round-trip
    /// as its concrete network kinds.
    /// </summary>
    private static readonly JsonSerializerOptions _jsonOptions = new() { WriteIndented = true };

    /// <summary>
    /// Guards _networks and _status, which the UI and output threads reach together.
    /// </summary>
    private readonly object _lock = new();
    private readonly ILORActivation _activation;
    private readonly ICommunicationLog _log;
    /// <summary>
    /// Never changed in place: each change assigns a freshly built list.
    /// </summary>
    private List<NetworkBase> _networks = new();
    // Statuses the outputs reported; a stored network not in it is Good.
    private readonly Dictionary<Guid, CommunicationStatus> _status = new();

    public NetworksController(BootstrapController bootstrap)
    {
        ArgumentNullException.ThrowIfNull(bootstrap);
        _activation = bootstrap.RALLEREXActivation;
        // Must be set before Load on the next line, which logs a file it cannot read.
        _log = bootstrap.CommunicationLog;
        _networks = Load();
    }

    public event EventHandler<NetworksEventArgs>? NetworksAdded;
    public event EventHandler<NetworksEventArgs>? NetworksUpdated;
    public event EventHandler<NetworksEventArgs>? NetworksRemoved;
    public event EventHandler<NetworkStatusChangedEventArgs>? NetworkStatusChanged;

    /// <summary>The networks file.</summary>
    public static string FilePath => Path.Combine(RALLEREXPath.GetDirectory(PathIds.Networks), FileName);

    public int NetworkCacheCount
    {
        // Locked like every other read of _networks, because another thread may swap the list in
        // at any moment.
        get { lock (_lock) return _networks.Count; }
    }

    public CommunicationStatus OverallStatus
    {
        get { lock (_lock) return Overall(); }
    }

    public ObservableCollection<LogItem> LogItems => _log.Items;

    /// <summary>
    /// These licence values are read from the activation on each call, not cached, so a licence
    /// change shows at once.
    /// </summary>
    public int MaxRALLEREXNetwork => _activation.Features.MaxRALLEREXNetworks;

    public int MaxRALLEREXUnitId => _activation.MaxRallerexUnit;

    public bool AreDmxNetworksAllowed => _activation.Features.AreDmxNetworksAllowed;

    public bool IsRALLEREXEnhancedAllowed => _activation.Features.IsRALLEREXEnhancedAllowed;

    public IEnumerable<RALLEREXSerialPortSpeedInfo> RALLEREXSerialPortSpeeds => RALLEREXSerialPortSpeedInfo.StandardSpeeds;

    public IEnumerable<NetworkBase> GetNetworks()
    {
        // Clones are made and the sequence materialised inside the lock, so callers never hold or
        // enumerate the stored instances.
        lock (_lock) return _networks.Select(n => n.DeepClone()).ToArray();
    }

    public void SaveNetwork(NetworkBase network)
    {
        ArgumentNullException.ThrowIfNull(network);
        NetworkBase stored;
        bool added;
        lock (_lock)
        {
            // The network's own Id is left out of others, so saving an existing network again does
            // not clash with itself on number, port or adapter.
            Check(network, _networks.Where(n => n.Id != network.Id).ToList());
            // Stored as a clone, so later edits by the caller do not reach the stored copy.
            stored = network.DeepClone();
            // Works on a copy so that, if Write throws, _networks is still the old list.
            var list = _networks.ToList();
            var index = list.FindIndex(n => n.Id == stored.Id);
            added = index < 0;
            if (added)
                list.Add(stored);
            else
                list[index] = stored;
            Write(list);
            _networks = list;
        }
        _log.Log(LogLevel.Information, LogSource, $"{(added ? "Added" : "Saved")} {stored}");
        // The stored instance now sits in _networks, so handlers get another clone of it.
        var args = new NetworksEventArgs(stored.DeepClone());
        (added ? NetworksAdded : NetworksUpdated)?.Invoke(this, args);
    }

    public void RemoveNetworks(params NetworkBase[] networks)
    {
        ArgumentNullException.ThrowIfNull(networks);
        // Null entries are skipped and duplicate Ids collapse into one.
        var ids = networks.Where(n => n != null).Select(n => n.Id).ToHashSet();
        List<NetworkBase> removed;
        CommunicationStatus before, after;
        lock (_lock)
        {
            removed = _networks.Where(n => ids.Contains(n.Id)).ToList();
            // Nothing matched: no write, no log and no events.
            if (removed.Count == 0)
                return;
            // Compared with after: removing the only network in Error turns Overall from Error to
            // Good, so NetworkStatusChanged is raised.
            before = Overall();
            var list = _networks.Where(n => !ids.Contains(n.Id)).ToList();
            Write(list);
            _networks = list;
            // Drops statuses of networks that are gone, so they cannot count toward Overall.
            foreach (var n in removed)
                _status.Remove(n.Id);
            after = Overall();
        }
        foreach (var n in removed)
            _log.Log(LogLevel.Information, LogSource, $"Removed {n}");
        // These instances are no longer stored, so they are handed out without cloning.
        NetworksRemoved?.Invoke(this, new NetworksEventArgs(removed));
        if (before != after)
            NetworkStatusChanged?.Invoke(this, new NetworkStatusChangedEventArgs());
    }

    public void ReloadNetworks()
    {
        // The file is read outside the lock; when Load fails it returns an empty list, so the
        // reload ends with no networks.
        List<NetworkBase> old, loaded = Load();
        lock (_lock)
        {
            old = _networks;
            _networks = loaded;
            // Every reloaded network starts as Good.
            _status.Clear();
        }
        _log.Log(LogLevel.Information, LogSource, $"Loaded {loaded.Count} network(s) from the stored network settings");
        if (old.Count > 0)
            NetworksRemoved?.Invoke(this, new NetworksEventArgs(old));
        if (loaded.Count > 0)
            NetworksAdded?.Invoke(this, new NetworksEventArgs(loaded.Select(n => n.DeepClone())));
        // Raised on every reload, even with nothing before and nothing loaded.
        NetworkStatusChanged?.Invoke(this, new NetworkStatusChangedEventArgs());
    }

    /// <summary>
    /// Sets a stored network's status (the outputs call this; any thread). A change is logged and
    /// raises <see cref="NetworkStatusChanged"/> on the UI thread; unknown Ids are ignored.
    /// </summary>
    public void ReportNetworkStatus(Guid networkId, CommunicationStatus status, string? reason)
    {
        NetworkBase network;
        lock (_lock)
        {
            var found = _networks.FirstOrDefault(n => n.Id == networkId);
            // GetValueOrDefault yields Good (the enum's zero) for a network never reported, so a
            // first report of Good is not logged and raises nothing.
            if (found == null || _status.GetValueOrDefault(networkId) == status)
                return;
            _status[networkId] = status;
            // Cloned so the log line can be built outside the lock.
            network = found.DeepClone();
        }
        // Any status other than Good or Warning is logged as an error.
        var level = status switch
        {
            CommunicationStatus.Good => LogLevel.Information,
            CommunicationStatus.Warning => LogLevel.Warning,
            _ => LogLevel.Error,
        };
        _log.Log(level, LogSource, $"{network}: {status}{(string.IsNullOrEmpty(reason) ? "" : " - " + reason)}");
        // Queued rather than raised here, because this method runs on output threads and the event
        // is meant for the UI thread.
        UIDispatcher.QueueAction(() => NetworkStatusChanged?.Invoke(this, new NetworkStatusChangedEventArgs()));
    }

    public void ClearLog() => _log.Clear();

    public string GetFormattedLogText() => _log.GetFormattedText();

    public RALLEREXSerialNetwork CreateDefaultRALLEREXSerialNetwork()
    {
        // Takes the first free number from 1 to 16, or 1 when all are taken; Check will refuse
        // that duplicate on save.
        var number = GetAvailableRALLEREXNetworks().FirstOrDefault(n => !n.InUse)?.Number ?? 1;
        var ports = GetSerialPorts().Where(p => p.IsAttached).ToList();
        // Prefers an attached port no stored network uses, else the first attached one; with none
        // attached PortNumber is 0, which Check refuses.
        var port = ports.FirstOrDefault(p => !p.InUse) ?? ports.FirstOrDefault();
        return new RALLEREXSerialNetwork
        {
            NetworkNumber = number,
            PortNumber = port?.PortNumber ?? 0,
            Speed = RALLEREXSerialPortSpeedInfo.DefaultSpeed,
            IsEnhanced = false,
        };
    }

    public DMXSerialNetwork CreateDefaultDMXSerialNetwork()
    {
        HashSet<string> used;
        lock (_lock)
            used = _networks.OfType<DMXSerialNetwork>().Select(n => n.Adapter).ToHashSet();
        var adapters = GetSerialDmxAdapters().ToList();
        // Same choice for adapters: a free one first, else any, else an empty id that Check
        // refuses.
        var adapter = adapters.FirstOrDefault(a => !used.Contains(a.AdapterId)) ?? adapters.FirstOrDefault();
        return new DMXSerialNetwork
        {
            Adapter = adapter?.AdapterId ?? string.Empty,
            AdapterProtocol = GetSerialDmxProtocols().First().Protocol,
        };
    }

    // The IP networks start as manual 127.0.0.1 (IPNetwork's default), so nothing leaves this
    // computer until the user chooses an address.
    public E131Network CreateDefaultE131Network() => new() { StartDmxUniverse = MinE131Universe, EndDmxUniverse = MinE131Universe };

    public ArtNetNetwork CreateDefaultArtNetNetwork() => new() { StartDmxUniverse = MinArtNetUniverse, EndDmxUniverse = MinArtNetUniverse };

    public IEnumerable<RALLEREXNetworkInfo> GetAvailableRALLEREXNetworks()
    {
        HashSet<int> used;
        lock (_lock)
            used = _networks.OfType<RALLEREXSerialNetwork>().Select(n => n.NetworkNumber).ToHashSet();
        // Lists all 16 numbers whatever the licence; the licence count is enforced in Check.
        return Enumerable.Range(1, RALLEREXNetworkNumbers)
            .Select(i => new RALLEREXNetworkInfo(i, $"RALLEREX network {i}", used.Contains(i)))
            .ToArray();
    }

    /// <summary>
    /// The COM ports of the serial stand-in (USB DMX adapters left out; they are listed by
    /// <see cref="GetSerialDmxAdapters"/>), plus the ports stored networks name that are not present.
    /// </summary>
    public IEnumerable<SerialPortInfo> GetSerialPorts()
    {
        HashSet<int> used;
        lock (_lock)
            used = _networks.OfType<SerialNetwork>().Select(n => n.PortNumber).Where(p => p > 0).ToHashSet();
        var present = SerialDevices.Ports.Where(p => !p.IsDmxAdapter).Select(p => p.Number).ToHashSet();
        // Union keeps ports that stored networks name even when not plugged in; for example,
        // present 3 and 5 with a stored network on 7 lists COM3, COM5 and COM7 in that order.
        return present.Union(used)
            .Order()
            .Select(n => new SerialPortInfo(n, "COM" + n, SerialDevices.MaxSpeed, false, used.Contains(n), SerialDevices.Find(n) == null))
            .ToArray();
    }

    /// <summary>The USB DMX adapters of the serial stand-in; an adapter's id is its port name.</summary>
    public IEnumerable<DmxAdapterInfo> GetSerialDmxAdapters() =>
        SerialDevices.Ports.Where(p => p.IsDmxAdapter)
            .Select(p => new DmxAdapterInfo(p.Name, $"USB DMX adapter ({p.Name})"))
            .ToArray();

    public IEnumerable<DmxAdapterProtocolInfo> GetSerialDmxProtocols() => new[]
    {
        new DmxAdapterProtocolInfo(DmxAdapterProtocol.DmxUsbPro, "DMX USB Pro"),
        new DmxAdapterProtocolInfo(DmxAdapterProtocol.OpenDmx, "Open DMX"),
    };

    // The save rules; others are the stored networks with another Id. Throws with the user's message.
    private void Check(NetworkBase network, List<NetworkBase> others)
    {
        // Refuse throws, so the first broken rule is the one reported, and the order of the checks
        // decides the message.
        switch (network)
        {
            case RALLEREXSerialNetwork r:
                var rallerex = others.OfType<RALLEREXSerialNetwork>().ToList();
                // The licence count applies only to an Id not yet stored: with a limit of 2 and
                // two stored, a new third one is refused, while re-saving either of the two
                // passes.
                if (!_networks.Any(n => n.Id == r.Id) && rallerex.Count >= MaxRALLEREXNetwork)
                    Refuse($"Your licence allows {MaxRALLEREXNetwork} RALLEREX network(s).");
                if (r.NetworkNumber < 1 || r.NetworkNumber > RALLEREXNetworkNumbers)
                    Refuse($"The network number must be from 1 to {RALLEREXNetworkNumbers}.");
                if (rallerex.Any(n => n.NetworkNumber == r.NetworkNumber))
                    Refuse($"RALLEREX network {r.NetworkNumber} is already used by another network.");
                if (r.PortNumber < 1)
                    Refuse("Choose a COM port for the network.");
                // Compared against every serial kind among the others, so two networks cannot
                // share a COM port.
                if (others.OfType<SerialNetwork>().Any(n => n.PortNumber == r.PortNumber))
                    Refuse($"COM{r.PortNumber} is already used by another network.");
                if (r.Speed <= 0 || r.Speed > SerialDevices.MaxSpeed)
                    Refuse($"The port speed must be from 1 to {SerialDevices.MaxSpeed} baud.");
                if (r.IsEnhanced && !IsRALLEREXEnhancedAllowed)
                    Refuse("Your licence does not allow enhanced RALLEREX networks.");
                break;
            case DMXSerialNetwork d:
                CheckDmxAllowed();
                if (!Enum.IsDefined(d.AdapterProtocol))
                    Refuse("Choose a protocol for the DMX adapter.");
                if (d.Adapter.Length == 0)
                    Refuse("Choose a DMX adapter for the network.");
                if (others.OfType<DMXSerialNetwork>().Any(n => n.Adapter == d.Adapter))
                    Refuse($"The DMX adapter {d.Adapter} is already used by another network.");
                break;
            case IPNetwork ip:
                CheckDmxAllowed();
                if (!Enum.IsDefined(ip.IPAddressType))
                    Refuse("Choose how the address is set.");
                if (!NetworkUtils.IsValidIPv4Address(ip.IPAddress))
                    Refuse($"'{ip.IPAddress}' is not an IP address of the form 192.168.1.10 (four numbers 0-255).");
                // Both checks must pass: port 80 is refused by MinIPPort even though it is a valid
                // UDP port.
                if (ip.Port < MinIPPort || !NetworkUtils.IsValidPort(ip.Port))
                    Refuse($"The port must be from {MinIPPort} to 65535.");
                // Art-Net universes run 0 to 32767, E1.31 universes 1 to 63999; an E1.31 start of
                // 0 is refused.
                var (min, max) = ip is ArtNetNetwork ? (MinArtNetUniverse, MaxArtNetUniverse) : (MinE131Universe, MaxE131Universe);
                if (ip is IDmxNetwork u)
                {
                    if (u.StartDmxUniverse < min || u.EndDmxUniverse > max)
                        Refuse($"The universes must be from {min} to {max}.");
                    if (u.EndDmxUniverse < u.StartDmxUniverse)
                        Refuse("The end universe must not be below the start universe.");
                }
                break;
            default:
                // Any kind not handled above is refused, so it is never stored.
                Refuse($"Unknown kind of network: {network.GetType().Name}.");
                break;
        }
    }

    private void CheckDmxAllowed()
    {
        if (!AreDmxNetworksAllowed)
            Refuse("Your licence does not allow DMX, E1.31 or Art-Net networks.");
    }

    private static void Refuse(string message) => throw new InvalidOperationException(message);

    /// <summary>
    /// CommunicationStatus is ordered Good, Warning, Error, so Max gives the worst: Good and
    /// Warning give Warning, and an empty list gives Good. Callers hold _lock.
    /// </summary>
    private CommunicationStatus Overall() =>
        _networks.Select(n => _status.GetValueOrDefault(n.Id)).DefaultIfEmpty(CommunicationStatus.Good).Max();

    // Reads the networks file; a missing file is no networks, an unreadable one is logged and read as none.
    private List<NetworkBase> Load()
    {
        var path = FilePath;
        var list = new List<NetworkBase>();
        try
        {
            // Null entries are dropped, and for a repeated Id only the first entry is kept.
            if (File.Exists(path))
                list = (JsonSerializer.Deserialize<List<NetworkBase>>(File.ReadAllText(path), _jsonOptions) ?? new())
                    .Where(n => n != null)
                    .DistinctBy(n => n.Id)
                    .ToList();
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or JsonException or NotSupportedException)
        {
            // Only I/O, access, JSON and unsupported-type errors are caught here; any other
            // exception reaches the caller, which during construction fails the constructor.
            _log.Log(LogLevel.Error, LogSource, $"The stored networks could not be read from {path}: {e.Message}");
            list = new();
        }
        return list;
    }

    // Writes the whole list through a temp file, so a failed write leaves the old file.
    private static void Write(List<NetworkBase> list)
    {
        var path = FilePath;
        var temp = path + ".tmp";
        try
        {
            File.WriteAllText(temp, JsonSerializer.Serialize(list, _jsonOptions));
            // The temp file replaces the networks file in one move, so a write cut short never
            // leaves a half-written networks file.
            File.Move(temp, path, overwrite: true);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            // Removing the temp file is best effort; an IOException from the delete is ignored.
            try { File.Delete(temp); } catch (IOException) { }
            // Wrapped in the same exception type Refuse throws, so SaveNetwork and RemoveNetworks
            // callers handle one type that carries a message for the user.
            throw new InvalidOperationException($"The networks could not be stored: {e.Message}", e);
        }
    }
}
