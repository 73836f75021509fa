/*
 * Presents the OSC and web API integration settings and writes each edited value straight through
 * to the settings controller. The constructor seeds the backing fields directly, bypassing the
 * setters, so loading does not echo values back; SelectedIpAddress is the exception and goes
 * through its setter. Error messages flow the other way, from the controller's PropertyChanged
 * event into two observable properties. The list of local interfaces is captured once, at
 * construction.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.DotNetShared;
using static ZenriVel.DotNetShared.NetworkUtils;
using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Windows;
using System.Collections.ObjectModel;
using System.Linq;

namespace ZenriVel.Tray.Settings
{
    public partial class IntegrationSettingsViewModel : ViewModelBase
    {
        private readonly IWindowService _windowService;
        private readonly IAppService _appService;
        private readonly ISettingsController _settingsController;

        public IntegrationSettingsViewModel(IWindowService windowService, IAppService appService,
            ISettingsController controller)
        {
            _windowService = windowService;
            _appService = appService;
            _settingsController = controller;

            _oscEnabled = controller.OscEnabled;
            _oscPort = controller.OscPort;
            _oscErrorMessage = controller.OscErrorMessage;
            _localIpAddresses = new ObservableCollection<InterfaceInfo>(NetworkUtils.GetAllIpAddressesOnLocalMachine());
            // The stored address is matched by string comparison with IPAddress.ToString().
            // Because this assigns the property rather than the field, a match or the fallback
            // below is also written back to the controller's OscIpAddress.
            SelectedIpAddress = _localIpAddresses.FirstOrDefault(n =>
                n.IPAddress.ToString() == controller.OscIpAddress);
            // If the stored address is not among the current interfaces, the first interface
            // replaces it. With no interfaces the selection stays null, SetProperty sees no
            // change, and nothing is written.
            if (SelectedIpAddress == null && LocalIpAddresses.Count > 0)
                SelectedIpAddress = LocalIpAddresses[0];
            _webApiEnabled = controller.WebApiEnabled;
            _webApiPort = controller.WebApiPort;
            _webApiErrorMessage = controller.WebApiErrorMessage;

            _settingsController.PropertyChanged += SettingsController_PropertyChanged;
        }

        private bool _oscEnabled;
        public bool OscEnabled
        {
            get => _oscEnabled;
            set
            {
                // SetProperty returns true only when the value differs, so the controller is
                // written only on a real change; the other setters follow the same rule.
                if (SetProperty(ref _oscEnabled, value))
                    _settingsController.OscEnabled = value;
            }
        }

        private int _oscPort;
        public int OscPort
        {
            get => _oscPort;
            set
            {
                if (SetProperty(ref _oscPort, value))
                    _settingsController.OscPort = value;
            }
        }

        private readonly ObservableCollection<InterfaceInfo> _localIpAddresses;
        public ObservableCollection<InterfaceInfo> LocalIpAddresses => _localIpAddresses;

        private InterfaceInfo? _selectedIpAddress;
        public InterfaceInfo? SelectedIpAddress
        {
            get => _selectedIpAddress;
            set
            {
                // Clearing the selection writes null to the controller's OscIpAddress.
                if (SetProperty(ref _selectedIpAddress, value))
                    _settingsController.OscIpAddress = value?.IPAddress.ToString();
            }
        }

        [ObservableProperty]
        private string? _oscErrorMessage;

        private bool _webApiEnabled;
        public bool WebApiEnabled
        {
            get => _webApiEnabled;
            set
            {
                if (SetProperty(ref _webApiEnabled, value))
                    _settingsController.WebApiEnabled = value;
            }
        }

        private int _webApiPort;
        public int WebApiPort
        {
            get => _webApiPort;
            set
            {
                if (SetProperty(ref _webApiPort, value))
                    _settingsController.WebApiPort = value;
            }
        }

        [ObservableProperty]
        private string? _webApiErrorMessage;

        /// <summary>
        /// Both suggestion commands assign through the property setters rather than the fields, so
        /// the port returned by FindFreePort(8000, 2000) is also stored in the controller.
        /// </summary>
        [RelayCommand]
        private void SuggestOscPort() => OscPort = NetworkUtils.FindFreePort(8000, 2000);
        [RelayCommand]
        private void SuggestApiPort() => WebApiPort = NetworkUtils.FindFreePort(8000, 2000);

        /// <summary>
        /// Only the two error messages are mirrored. Other controller changes, such as ports or the
        /// enabled flags, are not copied back into this view model after construction.
        /// </summary>
        private void SettingsController_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ISettingsController.OscErrorMessage))
                OscErrorMessage = _settingsController.OscErrorMessage;
            else if (e.PropertyName == nameof(ISettingsController.WebApiErrorMessage))
                WebApiErrorMessage = _settingsController.WebApiErrorMessage;
        }
    }
}
