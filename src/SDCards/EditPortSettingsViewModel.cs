/*
 * Dialog model for one director port's protocol, serial speed and comment. The speed choices come
 * from the cards controller's list, and the protocol choices depend on the port's current
 * protocol. Each setter writes an accepted change straight to the DirectorPort, so edits reach the
 * port as they are made. Save and Cancel only close the dialog through the window service, with
 * true or false as the result.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.UI;
using ZenriVel.UI.Services.Windows;
using System.Diagnostics.CodeAnalysis;

namespace ZenriVel.Tray.SDCards;

public partial class EditPortSettingsViewModel : ZenriVel.UI.ViewModelBase, IWindowAwareViewModel {
    private readonly ZenriVel.UI.Services.Windows.IWindowService _windowService;
    private readonly ISDCardsController _cardsController;
    private readonly DirectorPort _directorPort;
    private readonly string _networkDescription;

    private readonly ObservableCollection<RALLEREXSerialPortSpeedInfo> _availableSerialSpeeds;
    private readonly ObservableCollection<PortProtocol> _availableProtocols;

    private PortProtocol _selectedProtocol;
    private RALLEREXSerialPortSpeedInfo _selectedSerialSpeed;
    private string _comment;

    public EditPortSettingsViewModel(ZenriVel.UI.Services.Windows.IWindowService windowService, ISDCardsController cardsController, DirectorPort directorPort) : base() {
        _windowService = windowService;
        _cardsController = cardsController;
        _directorPort = directorPort;

        _availableSerialSpeeds = new ObservableCollection<RALLEREXSerialPortSpeedInfo>(cardsController.RALLEREXSerialPortSpeeds);
        // First throws InvalidOperationException when no listed speed equals the port's PortSpeed,
        // so the controller's list must contain the port's current speed.
        _selectedSerialSpeed = AvailableSerialSpeeds.First(speed => speed.Speed == _directorPort.PortSpeed);

        _availableProtocols = new ObservableCollection<PortProtocol>();
        // DMX512 and RALLEREX ports may switch between the two; a port with any other protocol is
        // offered only its own protocol.
        if (_directorPort.PortProtocol == PortProtocol.DMX512 || _directorPort.PortProtocol == PortProtocol.RALLEREX) {
            AvailableProtocols.Add(PortProtocol.DMX512);
            AvailableProtocols.Add(PortProtocol.RALLEREX);
        }
        else {
            AvailableProtocols.Add(_directorPort.PortProtocol);
        }
        // The port's own protocol is always in AvailableProtocols, in both branches above, so this
        // initial selection is one of the offered items.
        _selectedProtocol = _directorPort.PortProtocol;
        // A null comment on the port shows as empty text, and the port keeps null until the user
        // edits the comment.
        _comment = _directorPort.Comment ?? string.Empty;

        // Built once here, so later changes to the port's name, number or network are not
        // reflected in this text.
        _networkDescription = $"Director: {_directorPort.DirectorName}, Port: {_directorPort.PortNumber}, Network: {_directorPort.NetworkDesc}";
    }

    public string NetworkDescription => _networkDescription;

    public ObservableCollection<RALLEREXSerialPortSpeedInfo> AvailableSerialSpeeds => _availableSerialSpeeds;

    public ObservableCollection<PortProtocol> AvailableProtocols => _availableProtocols;

    public PortProtocol SelectedProtocol {
        get => _selectedProtocol;
        set {
            // SetProperty returns false when the value is unchanged, so the port is written only
            // on a real change, and only after listeners are notified.
            if (SetProperty(ref _selectedProtocol, value)) {
                _directorPort.PortProtocol = value;
            }
        }
    }

    public RALLEREXSerialPortSpeedInfo SelectedSerialSpeed {
        get => _selectedSerialSpeed;
        set {
            if (SetProperty(ref _selectedSerialSpeed, value)) {
                // Reads Speed from the new selection, so the setter expects a non-null item from
                // AvailableSerialSpeeds.
                _directorPort.PortSpeed = value.Speed;
            }
        }
    }

    public string Comment {
        get => _comment; set {
            if (SetProperty(ref _comment, value)) {
                _directorPort.Comment = value;
            }
        }
    }

    [RelayCommand]
    void Save() {
        // Changes are already on the port when this runs, so the result only tells the caller
        // which button closed the dialog.
        _windowService.CloseDialog(this, result: true);
    }

    [RelayCommand]
    void Cancel() {
        _windowService.CloseDialog(this, result: false);
    }


    public string WindowTitle => "Edit Port Settings";

    /// <summary>
    /// The dialog may always be closed, including by the window's own close control.
    /// </summary>
    public bool CanCloseWindow() {
        return true;
    }
}
