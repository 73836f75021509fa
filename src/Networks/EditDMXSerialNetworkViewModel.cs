/*
 * Edits a serial DMX network by offering the detected adapters and protocols as choices. Each
 * selection is written through to the network model. The constructor loads both lists from the
 * networks controller and then matches the network's stored adapter id and protocol against them.
 * After that, the two selection setters keep the model in step with what the user picks.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using ZenriVel.Tray.Models;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.Networks;

public sealed class EditDMXSerialNetworkViewModel : EditNetworkViewModelBase
{
    private readonly ObservableCollection<DmxAdapterInfo> _availableDMXAdapters;
    private DmxAdapterInfo _selectedDMXAdapter;
    private readonly ObservableCollection<DmxAdapterProtocolInfo> _availableDMXAdapterProtocols;
    private DmxAdapterProtocolInfo _selectedDMXAdapterProtocol;
    public EditDMXSerialNetworkViewModel(IWindowService windowService, IAppService appService, INetworksController networksController, DMXSerialNetwork network) : base(windowService, appService, networksController, network)
    {
        // Both lists are copied once at construction, so adapters attached later will not appear
        // until the view model is created again.
        _availableDMXAdapters = new ObservableCollection<DmxAdapterInfo>(networksController.GetSerialDmxAdapters());
        _availableDMXAdapterProtocols = new ObservableCollection<DmxAdapterProtocolInfo>(networksController.GetSerialDmxProtocols());
        // The selection is null when the stored adapter id matches none of the detected adapters.
        _selectedDMXAdapter = AvailableDMXAdapters.FirstOrDefault(c => c.AdapterId == DMXSerialNetwork.Adapter);
        // The stored protocol must be present in the protocol list, because First throws when
        // nothing matches.
        _selectedDMXAdapterProtocol = AvailableDMXAdapterProtocols.First(o => o.Protocol == DMXSerialNetwork.AdapterProtocol);
    }
    public DMXSerialNetwork DMXSerialNetwork => (DMXSerialNetwork)Network;


    public ObservableCollection<DmxAdapterInfo> AvailableDMXAdapters => _availableDMXAdapters;
    public DmxAdapterInfo SelectedDMXAdapter
    {
        get => _selectedDMXAdapter;
        set
        {
            // SetProperty returns true only when the value actually changes, so the model is
            // written only on a real change.
            if(SetProperty(ref _selectedDMXAdapter, value))
            {
                // A cleared selection stores an empty string as the adapter id.
                this.DMXSerialNetwork.Adapter = _selectedDMXAdapter?.AdapterId ?? string.Empty;
            }
        }
    }


    public ObservableCollection<DmxAdapterProtocolInfo> AvailableDMXAdapterProtocols => _availableDMXAdapterProtocols;
    public DmxAdapterProtocolInfo SelectedDMXAdapterProtocol
    {
        get => _selectedDMXAdapterProtocol;
        set
        {
            if(SetProperty(ref _selectedDMXAdapterProtocol, value))
            {
                this.DMXSerialNetwork.AdapterProtocol = _selectedDMXAdapterProtocol.Protocol;
            }
        }
    }
}
