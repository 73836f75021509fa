/*
 * Keeps an IP network's address in step with its address type while the network is edited, and
 * adds IP-specific checks to the save validation. The constructor subscribes to the edited
 * network's PropertyChanged and Cleanup unsubscribes. The handler writes a computed address when
 * the type becomes loopback or E1.31 multicast, or when the starting DMX universe changes under
 * multicast. For any other type it restores the last manually entered address. _lastIPAddress
 * records only addresses set while the type is Manual. IsIPAddressEditEnabled tells the view
 * whether the address may be typed in.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ZenriVel.DotNetShared;
using ZenriVel.Tray.Networks;
using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Windows;
using System.ComponentModel;
using System.Net;
using System.Text.RegularExpressions;
using IPNetwork = ZenriVel.Tray.Networks.IPNetwork;

namespace ZenriVel.Tray.Networks
{
    /// <summary>
    /// Subclasses must pass an IPNetwork, and the base class edits a deep clone of it, so every
    /// write below goes to the clone and not to the caller's instance.
    /// </summary>
    public abstract class EditIPNetworkViewModelBase : EditNetworkViewModelBase
    {
        private string _lastIPAddress;
        private bool _isIPAddressEditEnabled;

        protected EditIPNetworkViewModelBase(IWindowService windowService, IAppService appService, INetworksController networksController, IPNetwork network) : base(windowService, appService, networksController, network)
        {
            // A manual address is remembered at open so a later switch away from and back to
            // Manual can restore it; for other types _lastIPAddress stays null and editing stays
            // disabled by default.
            if (IPNetwork.IPAddressType == IPAddressType.Manual)
            {
                _lastIPAddress = IPNetwork.IPAddress;
                IsIPAddressEditEnabled = true;
            }

            // Network is already the clone set up by the base constructor, so this listens to
            // edits made through the dialog; Cleanup must run to detach the handler.
            IPNetwork.PropertyChanged += OnPropertyChanged;
        }

        protected IPNetwork IPNetwork => (IPNetwork)Network;

        /// <summary>
        /// Null when the network does not implement IDmxNetwork; both multicast branches below
        /// check for that before reading the universe.
        /// </summary>
        private IDmxNetwork DmxNetwork => Network as IDmxNetwork;

        public bool IsIPAddressEditEnabled
        {
            get => _isIPAddressEditEnabled;
            private set => SetProperty(ref _isIPAddressEditEnabled, value);
        }

        public override void Cleanup()
        {
            base.Cleanup();
            IPNetwork.PropertyChanged -= OnPropertyChanged;
        }

        public int MaxDMXUniverse => 999;

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IDmxNetwork.StartDmxUniverse))
            {
                // A universe change under any other address type leaves the address alone.
                if (DmxNetwork != null && IPNetwork.IPAddressType == IPAddressType.E131Multicast)
                {
                    UpdateE131MulticastAddress(DmxNetwork.StartDmxUniverse);
                }
            }
            else if (e.PropertyName == nameof(IPNetwork.IPAddressType))
            {
                if (IPNetwork.IPAddressType == IPAddressType.Loopback)
                {
                    UpdateLoopbackAddress();
                    // The address is now derived, so the view must not let it be edited.
                    IsIPAddressEditEnabled = false;
                }
                else if (IPNetwork.IPAddressType == IPAddressType.E131Multicast)
                {
                    if (DmxNetwork != null)
                    {
                        UpdateE131MulticastAddress(DmxNetwork.StartDmxUniverse);
                    }
                    IsIPAddressEditEnabled = false;
                }
                else
                {
                    // Reached for every type other than loopback and multicast. With no remembered
                    // manual address, for example a network opened as loopback and switched, the
                    // default address is used. Setting IPAddress here raises the IPAddress branch
                    // below, which records it again when the type is Manual.
                    IPNetwork.IPAddress = _lastIPAddress ?? global::ZenriVel.Tray.Networks.IPNetwork.DefaultIPAddress;
                    IsIPAddressEditEnabled = true;
                }
            }
            else if (e.PropertyName == nameof(IPNetwork.IPAddress))
            {
                // Addresses written by the loopback and multicast updates also arrive here but are
                // skipped, so they never overwrite the remembered manual address.
                if (IPNetwork.IPAddressType == IPAddressType.Manual)
                {
                    _lastIPAddress = IPNetwork.IPAddress;
                }
            }
        }

        private void UpdateE131MulticastAddress(int startUniverse)
        {
            // The address comes from NetworkUtils for the given starting universe and is stored as
            // dotted text.
            IPNetwork.IPAddress = NetworkUtils.GetE131MulticastAddress(startUniverse).ToString();
        }

        private void UpdateLoopbackAddress()
        {
            IPNetwork.IPAddress = IPAddress.Loopback.ToString();
        }

        protected override bool VerifyNetworkValuesForSave()
        {
            // Base checks run first, so their errors appear before any IP-specific one.
            if (!base.VerifyNetworkValuesForSave())
            {
                return false;
            }

            if (string.IsNullOrEmpty(IPNetwork.IPAddress) || !Regex.IsMatch(IPNetwork.IPAddress, @"^((?:[0-9]{1,3}\.){3}[0-9]{1,3})$"))
            {
                WindowService.ShowMessageBox(new MessageBoxOptions
                {
                    Buttons = MessageBoxButton.OK,
                    Message = ZenriVel.UI.Properties.Resources.IPAddressFormatError,
                    Caption = ZenriVel.UI.Properties.Resources.SaveNetworkError,
                    DefaultResult = MessageBoxResult.OK,
                    Image = MessageBoxImage.Error
                });
                return false;
            }

            // Ports 0 through 1023 are rejected, for example 80; 1024 and above pass.
            if (IPNetwork.Port < 1024)
            {
                WindowService.ShowMessageBox(new MessageBoxOptions
                {
                    Buttons = MessageBoxButton.OK,
                    Message = ZenriVel.UI.Properties.Resources.PortNumberRangeError,
                    Caption = ZenriVel.UI.Properties.Resources.SaveNetworkError,
                    DefaultResult = MessageBoxResult.OK,
                    Image = MessageBoxImage.Error
                });
                return false;
            }

            return true;
        }
    }
}
