/*
 * Mirrors the comm and OSC settings of a settings controller for editing. The constructor copies
 * the controller's values into local fields, and each property setter writes a value back to the
 * controller only when it really changes. Error messages flow the other way: the controller's
 * PropertyChanged events update the two message properties. The list of local IP addresses is read
 * once at construction, and the selected entry is kept in step with the controller's OSC address
 * string.
 */
using ZenriVel.UI.Services.App;
using System.Collections.ObjectModel;
using ZenriVel.DotNetShared;
using System.Linq;
using System.ComponentModel;
using ZenriVel.UI.Services.Windows;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.ComponentModel;

namespace ZenriVel.Tray.Settings
{
    /// <summary>
    /// View model for editing the comm settings
    /// </summary>
    public partial class EditCommSettingsViewModel : ZenriVel.UI.ViewModelBase
    {
        private readonly IWindowService windowService;
        private readonly IAppService appService;
        private readonly ISettingsController controller;
        private int commListenerPort;
        private bool resetButtonVisible;
        private bool oldMCP;
        private bool oscEnabled;
        private int oscPort;
        private readonly ObservableCollection<InterfaceInfo> localIpAddresses;
        private InterfaceInfo? selectedIpAddress;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="windowService">The window service to use</param>
        /// <param name="appService">The app service to use</param>
        /// <param name="controller">The settings controller to use</param>
        public EditCommSettingsViewModel(IWindowService windowService, IAppService appService, ISettingsController controller)
        {
            this.windowService = windowService;
            this.appService = appService;
            this.controller = controller;

            this.commListenerPort = controller.CommListenerPort;
            this.oldMCP = controller.OldMCP;
            this.oscEnabled = controller.OscEnabled;
            this.oscPort = controller.OscPort;

            // The generated backing fields are set directly here to seed the messages. Later
            // updates come only through Controller_PropertyChanged.
            this.oscErrorMessage = controller.OscErrorMessage;
            this.listenerPortErrorMessage = controller.CommListenerPortMessage;

            // This must run after commListenerPort is set, because it compares that value with the
            // controller's default.
            this.CheckResetVisibleState();

            this.localIpAddresses = new ObservableCollection<InterfaceInfo>(NetworkUtils.GetAllIpAddressesOnLocalMachine());
            // The match compares IPAddress.ToString() with the controller's stored string. Because
            // this goes through the SelectedIpAddress setter, the fallback below writes the chosen
            // address back to the controller. For example, a stored address that is no longer on
            // the machine is replaced by the first listed one. If the list is empty, the selection
            // stays null and nothing is written.
            SelectedIpAddress = LocalIpAddresses.FirstOrDefault(n => n.IPAddress.ToString() == controller.OscIpAddress);
            if (SelectedIpAddress == null && LocalIpAddresses.Count > 0)
            {
                SelectedIpAddress = LocalIpAddresses[0];
            }

            // The handler is attached only after every field has been seeded from the controller.
            controller.PropertyChanged += this.Controller_PropertyChanged;
        }

        /// <summary>
        /// Comm listener port
        /// </summary>
        public int CommListenerPort
        {
            get => this.commListenerPort;
            set
            {
                // SetProperty returns false when the value is unchanged, so the controller write
                // and the reset check happen only on a real change.
                if (SetProperty(ref this.commListenerPort, value, "CommListenerPort"))
                {
                    this.controller.CommListenerPort = value;
                    this.CheckResetVisibleState();
                }
            }
        }

        /// <summary>
        /// Indicates if the reset button is visible
        /// </summary>
        public bool ResetButtonVisible
        {
            get => this.resetButtonVisible;
            set
            {
                _ = SetProperty(ref this.resetButtonVisible, value, "ResetButtonVisible");
            }
        }

        private void CheckResetVisibleState()
        {
            // The reset button shows only while the port differs from the controller's default.
            // ResetCommListener sets the port back to that default, which hides the button again
            // through this check.
            this.ResetButtonVisible = (this.CommListenerPort != this.controller.CommListenerPortDefault);
        }

        /// <summary>
        /// Indicates if on the 'old' MCP
        /// </summary>
        public bool OldMCP
        {
            get => this.oldMCP;
            set
            {
                if (SetProperty(ref this.oldMCP, value, "OldMCP"))
                {
                    this.controller.OldMCP = value;
                }
            }
        }

        /// <summary>
        /// Indicates if OSC is enabled
        /// </summary>
        public bool OscEnabled
        {
            get => this.oscEnabled;
            set
            {
                if (SetProperty(ref this.oscEnabled, value, "OscEnabled"))
                {
                    this.controller.OscEnabled = value;
                }
            }
        }

        /// <summary>
        /// The OSC port
        /// </summary>
        public int OscPort
        {
            get => this.oscPort;
            set
            {
                if (SetProperty(ref this.oscPort, value, "OscPort"))
                {
                    this.controller.OscPort = value;
                }
            }
        }

        /// <summary>
        /// Our local IP addresses
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<InterfaceInfo> LocalIpAddresses { get => this.localIpAddresses; }

        /// <summary>
        /// The selected IP Address
        /// </summary>
        public InterfaceInfo? SelectedIpAddress
        {
            get => this.selectedIpAddress;
            set
            {
                if (SetProperty(ref this.selectedIpAddress, value, nameof(SelectedIpAddress)))
                {
                    // Clearing the selection stores null as the controller's OSC address.
                    this.controller.OscIpAddress = value?.IPAddress.ToString();
                }
            }
        }

        /// <summary>
        /// Resets the comm listener
        /// </summary>
        [RelayCommand]
        private void ResetCommListener() => this.CommListenerPort = this.controller.CommListenerPortDefault;

        /// <summary>
        /// Suggests an OSC port
        /// </summary>
        [RelayCommand]
        private void SuggestOscPort() => this.OscPort = NetworkUtils.FindFreePort(8000, 2000);

        /// <summary>
        /// Only the two error message names are handled and any other property name is ignored.
        /// Port and flag changes made on the controller side are not copied back into this view
        /// model.
        /// </summary>
        private void Controller_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case (nameof(ISettingsController.OscErrorMessage)):
                    this.OscErrorMessage = this.controller.OscErrorMessage;
                    break;
                case (nameof(ISettingsController.CommListenerPortMessage)):
                    this.ListenerPortErrorMessage = this.controller.CommListenerPortMessage;
                    break;
            }
        }

        /// <summary>
        /// The OSC port error message
        /// </summary>
        [ObservableProperty]
        private string? oscErrorMessage;

        /// <summary>
        /// The listener port error message
        /// </summary>
        [ObservableProperty]
        private string? listenerPortErrorMessage;
    }
}
