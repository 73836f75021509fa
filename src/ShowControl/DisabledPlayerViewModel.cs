/*
 * Offers the way out of the disabled playback mode: each of four commands asks the injected show
 * player controller to switch to one player mode, while this view model itself reports no mode.
 */
using CommunityToolkit.Mvvm.Input;
using ZenriVel.UI.Properties;

namespace ZenriVel.Tray.ShowControl;

/// <summary>
/// Represents the disabled playback mode.
/// </summary>
public sealed class DisabledPlayerViewModel : PlayerModeViewModelBase
{
    private readonly RelayCommand _showPlayerModeCmd;
    private readonly RelayCommand _livePlayerModeCmd;
    private readonly RelayCommand _timecodeLeaderPlayerModeCmd;
    private readonly RelayCommand _timecodeFollowerPlayerModeCmd;

    /// <summary>
    /// The controller is captured by the command lambdas, so SupportsLiveShows is read again each
    /// time a command's CanExecute is queried.
    /// </summary>
    public DisabledPlayerViewModel(IShowPlayerController showPlayerController)
    {
        _showPlayerModeCmd = new RelayCommand(() => showPlayerController.SetPlayerMode(PlayerMode.ShowPlayer));
        // The live, timecode leader and timecode follower switches are offered only when the
        // controller reports SupportsLiveShows; the show player switch has no such condition.
        _livePlayerModeCmd = new RelayCommand(() => showPlayerController.SetPlayerMode(PlayerMode.LivePlayer), () => showPlayerController.SupportsLiveShows);
        _timecodeLeaderPlayerModeCmd = new RelayCommand(() => showPlayerController.SetPlayerMode(PlayerMode.TimecodeLeaderPlayer), () => showPlayerController.SupportsLiveShows);
        _timecodeFollowerPlayerModeCmd = new RelayCommand(() => showPlayerController.SetPlayerMode(PlayerMode.TimecodeFollowerPlayer), () => showPlayerController.SupportsLiveShows);
    }

    public override string Name => Resources.PlayerMode_Disabled;
    public override PlayerMode PlayerMode => PlayerMode.None;

    public RelayCommand ShowPlayerModeCmd => _showPlayerModeCmd;

    public RelayCommand LivePlayerModeCmd => _livePlayerModeCmd;

    public RelayCommand TimecodeLeaderPlayerModeCmd => _timecodeLeaderPlayerModeCmd;

    public RelayCommand TimecodeFollowerPlayerModeCmd => _timecodeFollowerPlayerModeCmd;
}
