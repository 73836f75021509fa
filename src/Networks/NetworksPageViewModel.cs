/*
 * Owns the networks list view model and exposes two summary values for the page: a badge with the
 * controller's network cache count and the overall communication status. Both are computed once at
 * construction. They are recomputed whenever the controller reports networks added, networks
 * removed or a status change.
 */
using System.Globalization;
using ZenriVel.Tray.Settings;
using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.Networks;

public sealed class NetworksPageViewModel : ViewModelBase
{
    private readonly NetworksListViewModel _networksList;
    private readonly INetworksController _networksController;

    public NetworksPageViewModel(
        IWindowService windowService,
        IAppService appService,
        INetworksController networksController,
        ZenriVel.UI.Services.Clipboard.IClipboardService clipboardService)
    {
        _networksController = networksController;
        // The list is constructed before the subscriptions below, so its event handlers are
        // attached ahead of these.
        _networksList = new NetworksListViewModel(windowService,
            appService,
            networksController,
            clipboardService);
        UpdateLabels();

        NetworksController.NetworksAdded += Networks_NetworksAdded;
        NetworksController.NetworksRemoved += Networks_NetworksRemoved;
        NetworksController.NetworkStatusChanged += Networks_NetworkStatusChanged;
    }

    public NetworksListViewModel NetworkList => _networksList;

    private INetworksController NetworksController => _networksController;

    private string _networkBadgeText = string.Empty;
    public string NetworkBadgeText
    {
        get => _networkBadgeText;
        private set => SetProperty(ref _networkBadgeText, value);
    }

    /// <summary>
    /// Good holds only until the constructor's first UpdateLabels call replaces it.
    /// </summary>
    private CommunicationStatus _networkStatus = CommunicationStatus.Good;
    public CommunicationStatus NetworkStatus
    {
        get => _networkStatus;
        private set => SetProperty(ref _networkStatus, value);
    }

    private void Networks_NetworksRemoved(object? sender, NetworksEventArgs e)
    {
        UpdateLabels();
    }

    private void Networks_NetworkStatusChanged(object? sender, 
        NetworkStatusChangedEventArgs e)
    {
        UpdateLabels();
    }

    private void Networks_NetworksAdded(object? sender, NetworksEventArgs e)
    {
        UpdateLabels();
    }


    /// <summary>
    /// Reads both values fresh from the controller rather than from event arguments, and
    /// SetProperty raises change notification only when a value differs. The count is formatted
    /// with the current culture.
    /// </summary>
    private void UpdateLabels()
    {
        NetworkBadgeText = NetworksController.NetworkCacheCount
            .ToString(CultureInfo.CurrentCulture);
        NetworkStatus = NetworksController.OverallStatus;
    }
}
