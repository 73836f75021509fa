using CommunityToolkit.Mvvm.Input;
using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Windows;
using System.Collections.ObjectModel;

namespace ZenriVel.Tray.Sequences;

/// <summary>
/// The view-model for the "Start Sequencer" page
/// </summary>
public sealed class SequencerStartPageViewModel : ViewModelBase
{
  private readonly IWindowService windowService;
  private readonly IAppService appService;
  private readonly ISequencesController sequencesController;

  private readonly RelayCommand _newAnimationSequenceCmd;
  private readonly RelayCommand _newMusicalSequenceCmd;
  private readonly RelayCommand _startSequencerCmd;

  /// <summary>
  /// Backing field for SelectedRecentSequence; null means nothing is selected.
  /// </summary>
  private RecentSequenceEntry? _selectedRecentSequence;

  /// <summary>
  /// The "New Blank Animation Sequence" command
  /// </summary>
  public RelayCommand NewAnimationSequenceCmd => _newAnimationSequenceCmd;

  /// <summary>
  /// The "New Music Sequence" command
  /// </summary>
  public RelayCommand NewMusicalSequenceCmd => _newMusicalSequenceCmd;

  /// <summary>
  /// The "Start Sequencer" command
  /// </summary>
  public RelayCommand StartSequencerCmd => _startSequencerCmd;

  /// <summary>
  /// A list of the most recent sequences on disk.
  /// </summary>
  public ObservableCollection<RecentSequenceEntry> RecentSequences => sequencesController.RecentSequences;


  /// <summary>
  /// The selected recent sequence or null, if nothing is selected
  /// </summary>
  public RecentSequenceEntry? SelectedRecentSequence
  {
    get => _selectedRecentSequence;
    set
    {
      if (SetProperty(ref _selectedRecentSequence, value))
      {
        if (_selectedRecentSequence != null)
        {
          // Choosing a recent sequence opens it at once, so selection acts as a command. Since
          // SetProperty only reports a change, reselecting the same entry does nothing until the
          // selection moves away or is cleared; clearing to null launches nothing.
          appService.StartSequencer(new SequencerCmdLineArgs() { FilesToEdit = new string[] { _selectedRecentSequence.FullPath } });
        }
      }
    }
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="SequencerStartPageViewModel"/> class.
  /// </summary>
  public SequencerStartPageViewModel(IWindowService windowService, IAppService appService, ISequencesController sequencesController)
  {
    this.windowService = windowService;
    this.appService = appService;
    this.sequencesController = sequencesController;

    // Each command builds a fresh argument object, so flags from one launch never carry into
    // another; the plain start command sets no file and no new-sequence flag.
    this._newAnimationSequenceCmd = new RelayCommand(() => appService.StartSequencer(new SequencerCmdLineArgs() { NewAnimationSequence = true }));
    this._newMusicalSequenceCmd = new RelayCommand(() => appService.StartSequencer(new SequencerCmdLineArgs() { NewMusicalSequence = true }));
    this._startSequencerCmd = new RelayCommand(() => appService.StartSequencer(new SequencerCmdLineArgs()));
  }
}
