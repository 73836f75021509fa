/*
 * Builds the show player mode screen from five panel view models. Each is created once here and
 * given the same controller, so every panel reads and drives one player, and the panels that open
 * dialogs also get the window service. The mode reports a localized title and the FseqPlaylist
 * player mode.
 */
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.ShowControl;

public sealed class ShowPlayerViewModel : PlayerModeViewModelBase
{
    private readonly ShowPlayerCurrentShowViewModel _currentShowVm;
    private readonly ShowPlayerPlayingSequencesViewModel _playingSequencesVm;
    private readonly ShowPlayerUpcomingSequencesViewModel _upcomingSequencesVm;
    private readonly ShowPlayerUpcomingShowsViewModel _upcomingShowsVm;
    private readonly ShowPlayerOverrideSequencesViewModel _showOverridesVm;

    /// <summary>
    /// The override and upcoming sequence panels hook controller or queue events in their
    /// constructors, so building this class attaches those handlers at once.
    /// </summary>
    public ShowPlayerViewModel(IWindowService windowService, IShowPlayerController showPlayerController)
    {
        _currentShowVm = new ShowPlayerCurrentShowViewModel(windowService, showPlayerController);
        _playingSequencesVm = new ShowPlayerPlayingSequencesViewModel(showPlayerController);
        _upcomingSequencesVm = new ShowPlayerUpcomingSequencesViewModel(showPlayerController);
        _upcomingShowsVm = new ShowPlayerUpcomingShowsViewModel(windowService, showPlayerController);
        _showOverridesVm = new ShowPlayerOverrideSequencesViewModel(windowService, showPlayerController);
    }

    public override string Name => ZenriVel.UI.Properties.Resources.ShowPlayerPlaybackModeTitle;
    public override PlayerMode PlayerMode => PlayerMode.FseqPlaylist;
    public ShowPlayerCurrentShowViewModel CurrentShow => _currentShowVm;
    public ShowPlayerPlayingSequencesViewModel PlayingSequences => _playingSequencesVm;
    public ShowPlayerUpcomingSequencesViewModel UpcomingSequences => _upcomingSequencesVm;
    public ShowPlayerUpcomingShowsViewModel UpcomingShows => _upcomingShowsVm;
    public ShowPlayerOverrideSequencesViewModel ShowOverrides => _showOverridesVm;
}
