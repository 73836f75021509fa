/*
 * Backs a view for scanning a chosen network interface and listing what it finds. The interface
 * list and the current selection live on the setup controller, and this view model only forwards
 * them. It subscribes to the controller's SelectedNetworkChanged event so the selection flag and
 * the SelectedNetwork binding stay in step. A scan clears the earlier state, sets the scanning
 * flag and awaits the controller, which fills a NetworkScanResult. The result is then shown as an
 * error message, a no-results message or the sorted items.
 */
using System.Collections.ObjectModel;
using System.Net;
using System.Threading.Tasks;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.ControllerSetup;

public partial class NetworkScanViewModel : ViewModelBase
{
    #region Constructor, Destructors, and Cleanup

    public NetworkScanViewModel(IWindowService windowService, IAppService appService,
        IControllerSetupController setupController)
    {
        _windowService = windowService;
        _appService = appService;
        _setupController = setupController;
        HaveResults = false;

        // This handler is the only place IsItemSelected is set, so without the subscription
        // CanScan would stay false.
        _setupController.SelectedNetworkChanged += SetupControllerOnSelectedNetworkChanged;
    }

    #endregion

    #region Properties

    public ObservableCollection<NetworkInterfaceInfo> NetworkInterfaces => _setupController.NetworkInterfaces;
    /// <summary>
    /// The setter writes straight to the controller, and the view hears of the change through
    /// SelectedNetworkChanged rather than from this property.
    /// </summary>
    public NetworkInterfaceInfo? SelectedNetwork { get => _setupController.SelectedNetwork; set => _setupController.SelectedNetwork = value; }
    public ObservableCollection<ScanResultItem> ScanResults => _scanResults;

    /// <summary>
    /// Changing either flag raises a change notice for CanScan, so bindings re-read the combined
    /// value.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanScan))]
    private bool _isItemSelected = false;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanScan))]
    private bool _isScanning = false;

    [ObservableProperty]
    private bool _haveResults = false;

    [ObservableProperty]
    private string _scanMessage = string.Empty;

    #endregion

    #region Commands

    [RelayCommand]
    private async Task PerformScanAsync()
    {
        HaveResults = false;
        ScanMessage = string.Empty;
        ScanResults.Clear();
        // While this is true, CanScan is false, which blocks a second scan during the await.
        IsScanning = true;

        NetworkScanResult scanResult = new();
        // The controller fills scanResult in place; the value 100 is passed through unchanged.
        await _setupController.ScanNetworkAsync(100, scanResult);

        // An error message takes precedence, so no items are listed when the scan reports an
        // error.
        if (!string.IsNullOrEmpty(scanResult.ErrorMessage))
        {
            ScanMessage = scanResult.ErrorMessage;
        }
        else
        {
            if (scanResult.Items.Count == 0)
                ScanMessage = App.Constants.NO_RESULTS;
            else
            {
                foreach (ScanResultItem resultItem in scanResult.SortedItems)
                    ScanResults.Add(resultItem);
            }
        }
        
        IsScanning = false;
        // HaveResults is also set after an error or an empty scan, so the message area is shown in
        // those cases too.
        HaveResults = true;
    }

    [RelayCommand]
    private void RefreshNetworks()
    {
        IsScanning = false;
        _setupController.UpdateNetworkInterfaces();
    }

    [RelayCommand]
    private void Cancel()
    {
        IsScanning = false;
        _setupController.SetupMode = ControllerSetupMode.Normal;
    }

    [RelayCommand]
    private void OpenIpAddress(IPAddress? ipAddress)
    {
        // When ipAddress is null, the ?. gives null and string concatenation treats it as empty,
        // so only the prefix is opened.
        var uri = App.Constants.BROWSER_PREFIX + ipAddress?.ToString();
        _appService.OpenUri(uri);
    }

    #endregion

    public bool CanScan => IsItemSelected && !IsScanning;

    #region Private methods

    private void SetupControllerOnSelectedNetworkChanged(object? sender, NetworkInterfaceInfo e)
    {
        // The flag is read from the controller's current selection rather than from the event
        // argument e.
        IsItemSelected = _setupController.SelectedNetwork != null;
        OnPropertyChanged(nameof(SelectedNetwork));
    }

    #endregion

    #region Fields

    private readonly IControllerSetupController _setupController;
    private readonly IWindowService _windowService;
    private readonly IAppService _appService;
    private readonly ObservableCollection<ScanResultItem> _scanResults = new();

    #endregion
}
