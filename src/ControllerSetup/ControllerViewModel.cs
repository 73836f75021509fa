/*
 * Switches the visible controller-setup pane between a utilities list and a network scan. Both
 * child view models are built once in the constructor and reused, CurrentView starts on the
 * utilities list, and each ModeChanged event from the setup controller replaces CurrentView.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.ControllerSetup;

public partial class ControllerViewModel : ViewModelBase
{
    private readonly SetupUtilitiesListViewModel _setupUtilitiesList;
    private readonly NetworkScanViewModel _networkScan;

    public ControllerViewModel(
        IWindowService windowService,
        IAppService appService,
        IControllerSetupController setupController)
    {
        _setupUtilitiesList = new SetupUtilitiesListViewModel(windowService, appService, setupController);
        _networkScan = new NetworkScanViewModel(windowService, appService, setupController);

        // The list is the default, so the view is never null before the first ModeChanged event
        // arrives.
        CurrentView = SetupUtilitiesList;

        setupController.ModeChanged += SetupControllerOnModeChanged;
    }

    private void SetupControllerOnModeChanged(object? sender, ControllerSetupMode e)
    {
        // Only Scanning selects the scan pane; every other mode falls back to the utilities list.
        CurrentView = e == ControllerSetupMode.Scanning ? NetworkScan : SetupUtilitiesList;
    }

    public SetupUtilitiesListViewModel SetupUtilitiesList => _setupUtilitiesList;
    public NetworkScanViewModel NetworkScan => _networkScan;

    /// <summary>
    /// The toolkit generates a CurrentView property that raises change notification, so the bound
    /// view swaps when this field changes.
    /// </summary>
    [ObservableProperty]
    private ViewModelBase _currentView;
}
