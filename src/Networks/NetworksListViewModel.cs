/*
 * Presents the controller's networks as an observable list and routes the add, edit, remove,
 * import, export and log commands. The constructor subscribes to the controller's added, updated
 * and removed events, then loads the current networks, and Networks is changed only from those
 * handlers. Commands open dialogs or call the controller instead of editing the list themselves.
 * Adding shows a type-choice dialog and then the type-specific editor for the created network, and
 * the editor is chosen by the network's runtime type.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.Tray.Settings;
using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.Networks;

public sealed class NetworksListViewModel : ViewModelBase
{
    private readonly IWindowService _windowService;
    private readonly IAppService _appService;
    private readonly INetworksController _networksController;
    private readonly NetworkLogViewModel _networkLogViewModel;

    public NetworksListViewModel(
        IWindowService windowService,
        IAppService appService,
        INetworksController networksController,
        ZenriVel.UI.Services.Clipboard.IClipboardService clipboardService)
    {
        _windowService = windowService;
        _appService = appService;
        _networksController = networksController;
        // One log view model is built here, and each ShowNetworkLog call shows that same instance.
        _networkLogViewModel = new NetworkLogViewModel(networksController, clipboardService);
        Networks = new ObservableCollection<NetworkBase>();
        ShowNetworkLogCmd = new RelayCommand(ShowNetworkLog);
        AddNetworkCmd = new RelayCommand(AddNetwork);
        ImportCmd = new RelayCommand(ImportSetupFromZip);
        ExportCmd = new RelayCommand(ExportSetupToZip);
        // Edit and remove take an optional network parameter; when it is null, both the action and
        // its can-execute fall back to SelectedNetwork.
        EditNetworkCmd = new RelayCommand<NetworkBase?>(EditNetwork, CanEditNetwork);
        RemoveNetworkCmd = new RelayCommand<NetworkBase?>(RemoveNetwork, CanRemoveNetwork);
        NetworksController.NetworksAdded += Networks_NetworksAdded;
        NetworksController.NetworksUpdated += Networks_NetworksUpdated;
        NetworksController.NetworksRemoved += Networks_NetworksRemoved;
        LoadNetworks(NetworksController.GetNetworks());
    }

    private IAppService AppService => _appService;

    private INetworksController NetworksController => _networksController;

    public ObservableCollection<NetworkBase> Networks { get; }

    public RelayCommand ShowNetworkLogCmd { get; }
    public RelayCommand AddNetworkCmd { get; }
    public RelayCommand ImportCmd { get; }
    public RelayCommand ExportCmd { get; }
    public RelayCommand<NetworkBase?> EditNetworkCmd { get; }
    public RelayCommand<NetworkBase?> RemoveNetworkCmd { get; }
    private NetworkBase? _selectedNetwork;
    public NetworkBase? SelectedNetwork
    {
        get => _selectedNetwork;
        set
        {
            // SetProperty returns true only when the value actually changes, so can-execute is
            // re-evaluated only then; parameterless edit and remove depend on SelectedNetwork.
            if (SetProperty(ref _selectedNetwork, value))
            {
                EditNetworkCmd.NotifyCanExecuteChanged();
                RemoveNetworkCmd.NotifyCanExecuteChanged();
            }
        }
    }

    private void ShowNetworkLog()
    {
        _windowService.Show(_networkLogViewModel);
    }

    private void AddNetwork()
    {
        var addDialog = new NewNetworkTypeViewModel(_windowService,
            NetworksController);
        // ShowDialog returns a nullable bool and only an explicit true counts as confirmation, so
        // false or null skips the editor; Cleanup runs in every case.
        if (_windowService.ShowDialog(addDialog) == true)
        {
            if (addDialog.NewNetwork != null)
                AddNetwork(addDialog.NewNetwork);
        }
        addDialog.Cleanup();
    }

    private void AddNetwork(NetworkBase? newNetwork)
    {
        // A null argument falls back to the current selection; with neither, nothing opens.
        var network = newNetwork ?? SelectedNetwork;
        if (network == null) return;
        EditNetwork(network);
    }

    private bool CanEditNetwork(NetworkBase? network)
    {
        return (network ?? SelectedNetwork) != null;
    }

    private void EditNetwork(
        NetworkBase? networkToEdit)
    {
        EditNetworkViewModelBase? viewModel = null;
        // Pattern matching on the runtime type chooses the editor; a network that matches none of
        // the four cases leaves viewModel null, and the method returns without showing anything.
        switch (networkToEdit ?? SelectedNetwork)
        {
            case RALLEREXSerialNetwork rallerexNetwork:
                viewModel = new EditRALLEREXSerialNetworkViewModel(_windowService,
                    AppService,
                    NetworksController,
                    rallerexNetwork);
                break;

            case E131Network e131Network:
                viewModel = new EditE131NetworkViewModel(_windowService,
                    AppService,
                    NetworksController,
                    e131Network);
                break;

            case ArtNetNetwork artNetNetwork:
                viewModel = new EditArtNetNetworkViewModel(_windowService,
                    AppService,
                    NetworksController,
                    artNetNetwork);
                break;

            case DMXSerialNetwork dmxNetwork:
                viewModel = new EditDMXSerialNetworkViewModel(_windowService,
                    AppService,
                    NetworksController,
                    dmxNetwork);
                break;
        }

        if (viewModel == null) return;
        _windowService.ShowDialog(viewModel);
        viewModel.Cleanup();
    }

    private void RemoveNetwork(NetworkBase? toRemove)
    {
        var network = toRemove ?? SelectedNetwork;
        if (network == null) return;
        // Networks is not touched here; the entry leaves the list only when the controller raises
        // NetworksRemoved and RemoveNetworks runs.
        NetworksController.RemoveNetworks(network);
    }

    private bool CanRemoveNetwork(NetworkBase? network)
    {
        return (network ?? SelectedNetwork) != null;
    }

    private void Networks_NetworksRemoved(object? sender, 
        NetworksEventArgs e)
    {
        RemoveNetworks(e.Networks);
    }

    private void Networks_NetworksUpdated(object? sender, 
        NetworksEventArgs e)
    {
        foreach (var network in e.Networks)
        {
            // Entries are matched by Id, not by reference. A known Id is replaced at its old index
            // to keep the order: with [A(1), B(2), C(3)] and an update for Id 2, idx is 1, B is
            // removed and the new object inserted at 1, giving [A, B', C]. An unknown Id is
            // appended.
            var existingNetwork = Networks.FirstOrDefault(s =>
                s.Id == network.Id);
            if (existingNetwork != null)
            {
                var idx = Networks.IndexOf(existingNetwork);
                Networks.Remove(existingNetwork);
                Networks.Insert(idx, network);
            }
            else
            {
                Networks.Add(network);
            }
        }
    }

    private void Networks_NetworksAdded(object? sender, 
        NetworksEventArgs e)
    {
        // Added networks are appended without an Id check, so an Id already present would appear
        // twice.
        LoadNetworks(e.Networks);
    }

    private void LoadNetworks(IEnumerable<NetworkBase> networks)
    {
        foreach (var network in networks)
        {
            Networks.Add(network);
        }
    }

    private void RemoveNetworks(IEnumerable<NetworkBase> networksToRemove)
    {
        foreach (var network in networksToRemove)
        {
            // The selection is cleared by Id before removal, which also triggers the can-execute
            // refresh in the SelectedNetwork setter.
            if (SelectedNetwork != null &&
                SelectedNetwork.Id == network.Id)
                SelectedNetwork = null;
            var existing = Networks.FirstOrDefault(s => s.Id == network.Id);
            if (existing != null)
                Networks.Remove(existing);
        }
    }

    private void ImportSetupFromZip()
    {
        // Runs the import, then clears the log, then reloads; any resulting list changes arrive
        // through the controller's events.
        AppService.ImportNetworkSettings();
        NetworksController.ClearLog();
        NetworksController.ReloadNetworks();
    }

    private void ExportSetupToZip()
    {
        AppService.ExportNetworkSettings();
    }
}
