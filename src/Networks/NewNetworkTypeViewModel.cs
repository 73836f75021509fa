/*
 * Backs the dialog in which the user picks a type for a new network. Each create command asks the
 * controller for a default network of that type, stores it in NewNetwork and closes the dialog
 * with true. Cancel closes with false and leaves NewNetwork null, and the caller reads NewNetwork
 * after ShowDialog returns. The RALLEREX command is enabled by comparing in-use RALLEREX networks
 * with the controller's maximum, while the DMX serial, E1.31 and Art-Net commands share one flag.
 */
using System.Linq;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.Tray.Settings;
using ZenriVel.UI;
using ZenriVel.UI.Properties;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.Networks;

public sealed class NewNetworkTypeViewModel : ViewModelBase, 
    IWindowAwareViewModel
{
    private readonly IWindowService _windowService;
    private readonly INetworksController _networksController;

    public NewNetworkTypeViewModel(
        IWindowService windowService,
        INetworksController networksController)
    {
        _windowService = windowService;
        _networksController = networksController;
        NewRALLEREXSerialNetworkCmd = new RelayCommand(CreateDefaultRALLEREXSerialNetwork,
            CanAddRALLEREXSerial);
        NewDMXSerialNetworkCmd = new RelayCommand(CreateDefaultDMXSerialNetwork,
            CanAddDmxNetwork);
        NewE131NetworkCmd = new RelayCommand(CreateDefaultE131Network,
            CanAddDmxNetwork);
        NewArtNetNetworkCmd = new RelayCommand(CreateDefaultArtNetNetwork,
            CanAddDmxNetwork);
        CancelCmd = new RelayCommand(Cancel);
    }

    private INetworksController NetworksController => _networksController;

    public NetworkBase? NewNetwork { get; private set; }

    public RelayCommand NewRALLEREXSerialNetworkCmd { get; }
    public RelayCommand NewDMXSerialNetworkCmd { get; }
    public RelayCommand NewE131NetworkCmd { get; }
    public RelayCommand NewArtNetNetworkCmd { get; }
    public RelayCommand CancelCmd { get; }

    private string _windowTitle = Resources.DeviceChoicePrompt;

    public string WindowTitle
    {
        get => _windowTitle;
        private set => SetProperty(ref _windowTitle, value);
    }

    private void CreateDefaultRALLEREXSerialNetwork()
    {
        NewNetwork = NetworksController.CreateDefaultRALLEREXSerialNetwork();
        // NewNetwork is assigned before closing, so it is already set when the caller's ShowDialog
        // returns.
        _windowService.CloseDialog(this, true);
    }

    private bool CanAddRALLEREXSerial()
    {
        // Counts the in-use RALLEREX networks and compares with MaxRALLEREXNetwork using <=, so the command
        // stays enabled when the count equals the maximum.
        return NetworksController.GetAvailableRALLEREXNetworks()
                   .Count(x => x.InUse) <=
               NetworksController.MaxRALLEREXNetwork;
    }

    private void CreateDefaultDMXSerialNetwork()
    {
        NewNetwork = NetworksController.CreateDefaultDMXSerialNetwork();
        _windowService.CloseDialog(this, true);
    }

    /// <summary>
    /// The flag is read from the controller each time can-execute is evaluated, and nothing is
    /// cached here.
    /// </summary>
    private bool CanAddDmxNetwork()
    {
        return NetworksController.AreDmxNetworksAllowed;
    }

    private void CreateDefaultE131Network()
    {
        NewNetwork = NetworksController.CreateDefaultE131Network();
        _windowService.CloseDialog(this, true);
    }

    private void CreateDefaultArtNetNetwork()
    {
        NewNetwork = NetworksController.CreateDefaultArtNetNetwork();
        _windowService.CloseDialog(this, true);
    }

    private void Cancel()
    {
        // A false result makes the caller's == true check fail, so no editor opens.
        _windowService.CloseDialog(this, false);
    }

    /// <summary>
    /// Returns true unconditionally, so closing is never blocked; if the window closes before any
    /// create command runs, NewNetwork stays null.
    /// </summary>
    public bool CanCloseWindow()
    {
        return true;
    }
}
