using System.Collections.ObjectModel;
using ZenriVel.Tray.Models;

namespace ZenriVel.Tray.Networks;

/// <summary>
/// Keeps the stored networks, runs their output, and reports changes and status. Events are
/// raised on the UI thread.
/// </summary>
public interface INetworksController
{
    /// <summary>Raised after networks were stored under a new Id (also after a reload).</summary>
    event EventHandler<NetworksEventArgs> NetworksAdded;

    /// <summary>Raised after stored networks were saved again; match them by Id.</summary>
    event EventHandler<NetworksEventArgs> NetworksUpdated;

    /// <summary>Raised after networks were removed (also before a reload).</summary>
    event EventHandler<NetworksEventArgs> NetworksRemoved;

    /// <summary>Raised when a network's status, and so possibly <see cref="OverallStatus"/>, changed.</summary>
    event EventHandler<NetworkStatusChangedEventArgs> NetworkStatusChanged;

    /// <summary>Number of stored networks.</summary>
    int NetworkCacheCount { get; }

    /// <summary>The worst status of the stored networks; Good when there are none.</summary>
    CommunicationStatus OverallStatus { get; }

    /// <summary>The network log; the same collection for the controller's lifetime.</summary>
    ObservableCollection<LogItem> LogItems { get; }

    /// <summary>How many RALLEREX serial networks the licence allows.</summary>
    int MaxRALLEREXNetwork { get; }

    /// <summary>Highest RALLEREX unit id the licence allows.</summary>
    int MaxRALLEREXUnitId { get; }

    /// <summary>Whether the licence allows DMX, E1.31 and Art-Net networks.</summary>
    bool AreDmxNetworksAllowed { get; }

    /// <summary>Whether the licence allows enhanced RALLEREX networks.</summary>
    bool IsRALLEREXEnhancedAllowed { get; }

    /// <summary>The speeds a RALLEREX serial network may use.</summary>
    IEnumerable<RALLEREXSerialPortSpeedInfo> RALLEREXSerialPortSpeeds { get; }

    /// <summary>The stored networks.</summary>
    IEnumerable<NetworkBase> GetNetworks();

    /// <summary>
    /// Stores a copy of the network: a new Id is added, a known Id replaced. Throws with a
    /// message for the user when the network breaks a rule; then nothing is stored.
    /// </summary>
    void SaveNetwork(NetworkBase network);

    /// <summary>Removes the stored networks with these Ids; unknown Ids are ignored.</summary>
    void RemoveNetworks(params NetworkBase[] networks);

    /// <summary>Reads the stored networks again (after an import).</summary>
    void ReloadNetworks();

    /// <summary>
    /// Sets a stored network's runtime status (the outputs call this, from any thread); a change is
    /// logged with the reason and raises <see cref="NetworkStatusChanged"/>. Unknown Ids are ignored.
    /// </summary>
    void ReportNetworkStatus(Guid networkId, CommunicationStatus status, string? reason);

    void ClearLog();

    /// <summary>The log as text, one line per entry.</summary>
    string GetFormattedLogText();

    /// <summary>An unsaved RALLEREX serial network with a fresh Id and default values.</summary>
    RALLEREXSerialNetwork CreateDefaultRALLEREXSerialNetwork();

    /// <summary>An unsaved DMX serial network with a fresh Id and default values.</summary>
    DMXSerialNetwork CreateDefaultDMXSerialNetwork();

    /// <summary>An unsaved E1.31 network with a fresh Id and default values.</summary>
    E131Network CreateDefaultE131Network();

    /// <summary>An unsaved Art-Net network with a fresh Id and default values.</summary>
    ArtNetNetwork CreateDefaultArtNetNetwork();

    /// <summary>Every RALLEREX network number that may be chosen, marked when in use.</summary>
    IEnumerable<RALLEREXNetworkInfo> GetAvailableRALLEREXNetworks();

    /// <summary>The COM ports present, and those stored networks name, marked when in use.</summary>
    IEnumerable<SerialPortInfo> GetSerialPorts();

    /// <summary>The USB DMX adapters present.</summary>
    IEnumerable<DmxAdapterInfo> GetSerialDmxAdapters();

    /// <summary>The protocols a DMX adapter may use.</summary>
    IEnumerable<DmxAdapterProtocolInfo> GetSerialDmxProtocols();
}
