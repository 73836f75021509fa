/*
 * Edit dialog for a serial network that turns list selections in the view into fields of the
 * cloned network. The constructor loads the available networks, serial ports and speeds from the
 * controller and preselects the items matching the stored values. The selection setters then write
 * each choice back to the network. Toggling the attached-only filter reloads the port list and
 * keeps the same port number selected when it is still listed. Changing IsEnhanced writes to the
 * network and refreshes the recommended-speed text.
 */
using CommunityToolkit.Mvvm.Input;
using ZenriVel.Tray.Networks;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Windows;
using ZenriVel.DotNetShared;
using System.Collections.ObjectModel;
using System.Linq;

namespace ZenriVel.Tray.Networks
{
    public sealed class EditRALLEREXSerialNetworkViewModel : EditNetworkViewModelBase
    {
        private readonly RelayCommand _rallerexNetworkSpeedsLinkCmd;
        private readonly ObservableCollection<RALLEREXNetworkInfo> _availableRALLEREXNetworks;
        private RALLEREXNetworkInfo _selectedRALLEREXNetwork;
        private readonly ObservableCollection<SerialPortInfo> _availableSerialPorts;
        private SerialPortInfo _selectedSerialPort;
        private bool _showAttachedSerialPortsOnly;
        private readonly ObservableCollection<RALLEREXSerialPortSpeedInfo> _availableSerialSpeeds;
        private RALLEREXSerialPortSpeedInfo _selectedSerialSpeed;
        private string _serialSpeedNote;

        public EditRALLEREXSerialNetworkViewModel(IWindowService windowService, IAppService appService, INetworksController networksController, RALLEREXSerialNetwork network) : base(windowService, appService, networksController, network)
        {
            // Fields are set directly so that building the lists does not write into the cloned network.
            _rallerexNetworkSpeedsLinkCmd = new RelayCommand(() => appService.OpenUri(RALLEREXPath.RALLEREXServer + "help/network-speeds"));
            _availableRALLEREXNetworks = new ObservableCollection<RALLEREXNetworkInfo>(networksController.GetAvailableRALLEREXNetworks());
            // If no listed network has the stored number, the selection starts as null and
            // NetworkNumber keeps its value.
            _selectedRALLEREXNetwork = _availableRALLEREXNetworks.FirstOrDefault(x => x.Number == RALLEREXNetwork.NetworkNumber);
            _availableSerialPorts = new ObservableCollection<SerialPortInfo>(networksController.GetSerialPorts());
            // A stored port missing from the list, such as a detached device, likewise starts with
            // no selection.
            _selectedSerialPort = _availableSerialPorts.FirstOrDefault(x => x.PortNumber == RALLEREXNetwork.PortNumber);
            _availableSerialSpeeds = new ObservableCollection<RALLEREXSerialPortSpeedInfo>(networksController.RALLEREXSerialPortSpeeds);
            // The speed selection must never be null (see SelectedSerialSpeed), so a stored speed
            // missing from the list is added to it.
            _selectedSerialSpeed = _availableSerialSpeeds.FirstOrDefault(x => x.Speed == RALLEREXNetwork.Speed);
            if (_selectedSerialSpeed == null)
            {
                // For example, a stored speed absent from the controller's list gets a new entry
                // wrapping it, appended at the end.
                _selectedSerialSpeed = new RALLEREXSerialPortSpeedInfo(RALLEREXNetwork.Speed);
                _availableSerialSpeeds.Add(_selectedSerialSpeed);
            }
            // Sets the initial recommended-speed text to match the stored enhanced flag.
            OnIsEnhancedUpdated();
        }

        public RelayCommand RallerexNetworkSpeedsLinkCmd => _rallerexNetworkSpeedsLinkCmd;
        public RALLEREXSerialNetwork RALLEREXNetwork => (RALLEREXSerialNetwork)Network;
        public ObservableCollection<RALLEREXNetworkInfo> AvailableRALLEREXNetworks => _availableRALLEREXNetworks;

        public RALLEREXNetworkInfo SelectedRALLEREXNetwork
        {
            get => _selectedRALLEREXNetwork;
            set
            {
                // A null selection leaves NetworkNumber unchanged, unlike the serial port setter.
                if (SetProperty(ref _selectedRALLEREXNetwork, value) && _selectedRALLEREXNetwork != null)
                {
                    RALLEREXNetwork.NetworkNumber = _selectedRALLEREXNetwork.Number;
                }
            }
        }

        public ObservableCollection<SerialPortInfo> AvailableSerialPorts => _availableSerialPorts;

        public SerialPortInfo SelectedSerialPort
        {
            get => _selectedSerialPort;
            set
            {
                if (SetProperty(ref _selectedSerialPort, value))
                {
                    if (value != null)
                    {
                        RALLEREXNetwork.PortNumber = value.PortNumber;
                    }
                    else
                    {
                        // Clearing the port selection stores 0 as the port number.
                        RALLEREXNetwork.PortNumber = 0;
                    }
                }
            }
        }

        public bool ShowAttachedSerialPortsOnly
        {
            get => _showAttachedSerialPortsOnly;
            set
            {
                if (SetProperty(ref _showAttachedSerialPortsOnly, value))
                {
                    // The controller is queried again on each toggle instead of filtering the
                    // current list, so turning the filter off brings back ports that were hidden.
                    var ports = NetworksController.GetSerialPorts();
                    if (_showAttachedSerialPortsOnly)
                    {
                        ports = ports.Where(x => x.IsAttached);
                    }

                    // Captured before the list is cleared so the same port can be found in the new
                    // list.
                    var previousPort = SelectedSerialPort;
                    AvailableSerialPorts.Clear();
                    foreach (var p in ports)
                    {
                        AvailableSerialPorts.Add(p);
                    }
                    // For example, with port 3 selected and the filter turned on while port 3 is
                    // not attached, nothing matches, so the selection becomes null and PortNumber
                    // becomes 0 through the setter.
                    SelectedSerialPort = AvailableSerialPorts.FirstOrDefault(x => x.PortNumber == previousPort?.PortNumber);
                }
            }
        }

        public ObservableCollection<RALLEREXSerialPortSpeedInfo> AvailableSerialSpeeds => _availableSerialSpeeds;

        public RALLEREXSerialPortSpeedInfo SelectedSerialSpeed
        {
            get => _selectedSerialSpeed;
            set
            {
                if (SetProperty(ref _selectedSerialSpeed, value))
                {
                    RALLEREXNetwork.Speed = value.Speed;
                }
            }
        }

        public string RecommendedSerialSpeed
        {
            get => _serialSpeedNote;
            private set => SetProperty(ref _serialSpeedNote, value);
        }

        public bool IsEnhanced
        {
            // No backing field: the value lives on the network, so it follows the cloned data
            // directly.
            get => RALLEREXNetwork.IsEnhanced;
            set
            {
                // The note is recomputed only on a real change.
                if (RALLEREXNetwork.IsEnhanced != value)
                {
                    RALLEREXNetwork.IsEnhanced = value;
                    OnIsEnhancedUpdated();
                }
            }
        }

        public bool IsEnhancedAllowed => NetworksController.IsRALLEREXEnhancedAllowed;

        private void OnIsEnhancedUpdated()
        {
            // Chooses between the enhanced and classic suggested-speed texts.
            RecommendedSerialSpeed = IsEnhanced ? ZenriVel.UI.Properties.Resources.RALLEREXEnhancedSuggestedSpeed : ZenriVel.UI.Properties.Resources.RALLEREXClassicSuggestedSpeed;
        }
    }


}
