using System.Diagnostics.CodeAnalysis;
using ZenriVel.UI;
using ZenriVel.UI.Services.App;

namespace ZenriVel.Tray.Settings;

[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
/// <summary>
/// A view-model for the display settings.
/// </summary>
public class MobileSettingsViewModel : ViewModelBase
{
  private readonly IAppService appService;
  private readonly ISettingsController settingsController;

  private int _displayNumber;

  /// <summary>
  /// The maximum number of displays supported
  /// </summary>
  public int MaxDisplayNumber => 9;
                                    /// <summary>
                                    /// The display that the main window should appear on.
                                    /// </summary>
  public int DisplayNumber
  {
    get { return _displayNumber; }
    set
    {
      // The controller is written only when the value actually changes; no range check against
      // MaxDisplayNumber is applied here.
      if (SetProperty(ref _displayNumber, value))
      {
        settingsController.DisplayNumber = value;
      }
    }
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="MobileSettingsViewModel"/> class.
  /// </summary>
  public MobileSettingsViewModel(IAppService appService, ISettingsController settingsController)
  {
    this.appService = appService;
    this.settingsController = settingsController;

    // The field is seeded directly rather than through the setter, so loading the page does not
    // write the value back to the controller.
    _displayNumber = settingsController.DisplayNumber;
  }
}
