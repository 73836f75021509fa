using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.Sequences;

/// <summary>
/// The view-model for the <see cref="SequencesPage"/>
/// </summary>
public sealed class SequencesPageViewModel : ViewModelBase
{
  private readonly SequencerStartPageViewModel _startPage;

  /// <summary>
  /// The view model for the <see cref="SequencerStartPage"/>
  /// </summary>
  public SequencerStartPageViewModel StartPage => _startPage;

  /// <summary>
  /// Initializes a new instance of the <see cref="SequencesPageViewModel"/> class.
  /// </summary>
  public SequencesPageViewModel(IWindowService windowService, IAppService appService, ISequencesController sequencesController)
  {
    // The start page is built once here and shares the same services, so both pages see the same
    // recent-sequence list from the controller.
    _startPage = new SequencerStartPageViewModel(windowService, appService, sequencesController);
  }
}
