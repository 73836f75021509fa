using System.Diagnostics.CodeAnalysis;
using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Clipboard;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.Settings;

[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
/// <summary>
/// A view-model that contains all the settings for the program, that normal people can change.
/// </summary>
public sealed class SettingsEntryViewModel : ViewModelBase
{
  private readonly IAppService appService;

  private readonly EditCommSettingsViewModel _editCommSettings;
  private readonly EditThemeSettingsViewModel _editThemeSettings;
  private readonly EditVideoSettingsViewModel _editVideoSettings;
  private readonly FolderSettingsViewModel _folderSettings;
  private readonly MobileSettingsViewModel _mobileSettings;
  private readonly AboutViewModel _about;
  private bool _autoLaunch;

  /// <summary>
  /// The settings for communication stuff
  /// </summary>
  public EditCommSettingsViewModel EditCommSettings => _editCommSettings;

  /// <summary>
  /// The settings for the theme stuff
  /// </summary>
  public EditThemeSettingsViewModel EditThemeSettings => _editThemeSettings;

  /// <summary>
  /// Settings for video stuff
  /// </summary>
  public EditVideoSettingsViewModel EditVideoSettings => _editVideoSettings;

  /// <summary>
  /// Settings for the folder views
  /// </summary>
  public FolderSettingsViewModel FolderSettings => _folderSettings;

  /// <summary>
  /// Settings for mobile devices
  /// </summary>
  public MobileSettingsViewModel MobileSettings => _mobileSettings;

  /// <summary>
  /// Settings for the about
  /// </summary>
  public AboutViewModel AboutSettings => _about;

  /// <summary>
  /// Setting for whether to automatically start the program at login
  /// </summary>
  public bool AutoLaunch
  {
    get { return _autoLaunch; }
    set 
    { 
      // The app service is updated only on a real change, so setting the same value again has no
      // side effect.
      if (SetProperty(ref _autoLaunch, value))
      {
        appService.AutoLaunch = value;
      }
    }
  }

  /// <summary>
  /// Initializes a new instance of the <see cref="SettingsEntryViewModel"/> class.
  /// </summary>
  public SettingsEntryViewModel(IWindowService windowService, IAppService appService, ISettingsController controller, IClipboardService clipboardService)
  {
    this.appService = appService;
    // All child pages share the same services and controller, so a change made on one page is seen
    // by the others through the controller.
    _editCommSettings = new EditCommSettingsViewModel(windowService, appService, controller);
    _editThemeSettings = new EditThemeSettingsViewModel(appService, controller);
    _editVideoSettings = new EditVideoSettingsViewModel(windowService, appService, controller);
    _folderSettings = new FolderSettingsViewModel(windowService, appService, controller);
    _mobileSettings = new MobileSettingsViewModel(appService, controller);
    _about = new AboutViewModel(appService, clipboardService, controller.RALLEREXActivation);

    // Read once at construction; a change made elsewhere after this point is not reflected here.
    _autoLaunch = appService.AutoLaunch;
  }
}
