/*
 * Drives the player panel. It builds one view model per player mode, keeps the selected one in
 * step with the controller's status, and forwards volume, dimming, mute and disable requests to
 * the controller. Selecting a mode pushes it to the controller. Every status change re-selects the
 * mode that matches the controller's current mode and re-raises the volume, dimming or mute
 * notification so bindings refresh.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.UI;
using ZenriVel.UI.Services.Clipboard;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.ShowControl;

public sealed class PlayerViewModel : ViewModelBase
{
    public PlayerViewModel(
        IWindowService windowService,
        IShowPlayerController showPlayerController,
        IClipboardService clipboardService)
    {
        _windowService = windowService;
        _playerController = showPlayerController;
        // Created once and reused, so every log command shows this same instance.
        _playerLogViewModel = new PlayerLogViewModel(showPlayerController, clipboardService);

        DisabledPlayerModeViewModel = new DisabledPlayerViewModel(showPlayerController);
        ShowPlayerModeViewModel = new ShowPlayerViewModel(windowService, showPlayerController);
        LivePlayerModeViewModel = new LivePlayerViewModel(windowService, showPlayerController);
        TimecodeLeaderPlayerModeViewModel = new TimecodeLeaderPlayerModeViewModel();
        TimecodeFollowerPlayerModeViewModel = new TimecodeFollowerPlayerModeViewModel();
        ShowPlayerLogCmd = new RelayCommand(HandlePlayerLog);
        ShowPlayerPreviewCmd = new RelayCommand(HandlePlayerPreview, () => false);
        ToggleMuteCmd = new RelayCommand(HandleToggleMute);
        DisablePlayerCmd = new RelayCommand(HandleDisablePlayer, CanHandleDisablePlayer);

        // SelectedPlayerViewModel is always picked from this list by PlayerMode with First, which
        // throws if the controller reports a mode that none of the five entries has.
        AvailablePlayerModes = new ObservableCollection<PlayerModeViewModelBase>(new PlayerModeViewModelBase[]
        {
            DisabledPlayerModeViewModel,
            ShowPlayerModeViewModel,
            LivePlayerModeViewModel,
            TimecodeLeaderPlayerModeViewModel,
            TimecodeFollowerPlayerModeViewModel,
        });

        _playerController.Status.PropertyChanged += Status_PropertyChanged;
        // The backing field starts null, so this assignment always counts as a change. It echoes
        // the controller's current mode back through SetPlayerMode and sets ModeTitle, which is
        // otherwise empty.
        SelectedPlayerViewModel = AvailablePlayerModes.First(c => c.PlayerMode == _playerController.Status.PlayerMode);
    }

    public RelayCommand ShowPlayerLogCmd { get; }
    public RelayCommand ShowPlayerPreviewCmd { get; }
    public RelayCommand ToggleMuteCmd { get; }
    public RelayCommand DisablePlayerCmd { get; }

    public ObservableCollection<PlayerModeViewModelBase> AvailablePlayerModes { get; }

    public PlayerModeViewModelBase SelectedPlayerViewModel
    {
        // Before any selection, the getter falls back to the disabled mode view model, so callers
        // never get null.
        get => _selectedPlayerViewModel ?? DisabledPlayerModeViewModel;
        set
        {
            // SetProperty returns false when the value equals the current one. A status event that
            // re-assigns the mode already selected therefore does not call SetPlayerMode again.
            if (SetProperty(ref _selectedPlayerViewModel, value))
            {
                _playerController.SetPlayerMode(value.PlayerMode);
                // The disable command's availability depends on the controller's mode, so it is
                // re-evaluated after each mode change.
                DisablePlayerCmd.NotifyCanExecuteChanged();
                ModeTitle = value.Name;
            }
        }
    }

    public DisabledPlayerViewModel DisabledPlayerModeViewModel { get; }
    public ShowPlayerViewModel ShowPlayerModeViewModel { get; }
    public LivePlayerViewModel LivePlayerModeViewModel { get; }
    public TimecodeLeaderPlayerModeViewModel TimecodeLeaderPlayerModeViewModel { get; }
    public TimecodeFollowerPlayerModeViewModel TimecodeFollowerPlayerModeViewModel { get; }

    public string ModeTitle
    {
        get => _modeTitle;
        set => SetProperty(ref _modeTitle, value);
    }

    /// <summary>
    /// Reads come from the controller status and writes go to the controller. The setter raises
    /// nothing itself; the new value appears once the status reports VolumeLevel and
    /// Status_PropertyChanged re-raises it.
    /// </summary>
    public int VolumeLevel
    {
        get => _playerController.Status.VolumeLevel;
        set => _playerController.SetVolume(value);
    }

    /// <summary>
    /// This property splits reads and writes the same way as VolumeLevel, and it refreshes on the
    /// DimmingLevel status change.
    /// </summary>
    public int DimmingLevel
    {
        get => _playerController.Status.DimmingLevel;
        set => _playerController.SetDimming(value);
    }

    public bool IsMuted => _playerController.Status.IsMuted;

    private void HandlePlayerLog()
    {
        _windowService.Show(_playerLogViewModel);
    }

    private void HandlePlayerPreview()
    {
    }

    private void HandleToggleMute()
    {
        // The choice follows the status flag, and the bound IsMuted refreshes only when the status
        // reports the change.
        if (IsMuted)
        {
            _playerController.Unmute();
        }
        else
        {
            _playerController.Mute();
        }
    }

    private void HandleDisablePlayer()
    {
        // The window service decides whether disabling may go ahead; if it declines, the mode
        // stays as it is. The selection then follows through the status event, not here.
        if (_windowService.CanDisablePlayer())
        {
            _playerController.SetPlayerMode(PlayerMode.Disabled);
        }
    }

    private bool CanHandleDisablePlayer()
    {
        // This check reads the controller's mode rather than the selected view model. The command
        // is disabled exactly while the controller is in Disabled mode.
        return _playerController.Status.PlayerMode != PlayerMode.Disabled;
    }

    private void Status_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Each status property change re-selects the matching mode, including volume or mute
        // changes, but the setter only acts when the mode actually differs.
        SelectedPlayerViewModel = AvailablePlayerModes.First(c => c.PlayerMode == _playerController.Status.PlayerMode);
        // Names are matched against IPlayerStatusWriter members. Any other property name re-raises
        // nothing here.
        if (e.PropertyName == nameof(IPlayerStatusWriter.IsMuted))
        {
            OnPropertyChanged(nameof(IsMuted));
        }
        else if (e.PropertyName == nameof(IPlayerStatusWriter.VolumeLevel))
        {
            OnPropertyChanged(nameof(VolumeLevel));
        }
        else if (e.PropertyName == nameof(IPlayerStatusWriter.DimmingLevel))
        {
            OnPropertyChanged(nameof(DimmingLevel));
        }
    }

    private readonly IWindowService _windowService;
    private readonly IShowPlayerController _playerController;
    private readonly PlayerLogViewModel _playerLogViewModel;
    private PlayerModeViewModelBase? _selectedPlayerViewModel;
    private string _modeTitle = string.Empty;
}
