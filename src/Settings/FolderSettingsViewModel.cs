using System.Diagnostics.CodeAnalysis;
using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Windows;
using CommunityToolkit.Mvvm.Input;

namespace ZenriVel.Tray.Settings;

/// <summary>
/// The view-model for the "Export Folders" setting
/// </summary>
[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
public sealed class FolderSettingsViewModel : ViewModelBase
{
  private readonly IWindowService windowService;
  private readonly IAppService appService;
  private readonly ISettingsController controller;

  private readonly RelayCommand _sequenceLinkCmd;
  private readonly RelayCommand _mediaLinkCmd;
  private readonly RelayCommand _commonDataLinkCmd;
  private readonly RelayCommand _changeFolderCmd;

  /// <summary>
  /// Executes the SequenceLinkCmd command
  /// </summary>
  public RelayCommand SequenceLinkCmd => _sequenceLinkCmd;

  /// <summary>
  /// Executes the MediaLinkCmd command
  /// </summary>
  public RelayCommand MediaLinkCmd => _mediaLinkCmd;

  /// <summary>
  /// Executes the CommonDataLinkCmd command
  /// </summary>
  public RelayCommand CommonDataLinkCmd => _commonDataLinkCmd;

  /// <summary>
  /// Executes the ChangeFolderCmd command
  /// </summary>
  public RelayCommand ChangeFolderCmd => _changeFolderCmd;

  /// <summary>
  /// The path to the sequences folder
  /// </summary>
  public string SequenceFolder => controller.SequenceFolder;

  /// <summary>
  /// The path to the media folder
  /// </summary>
  public string MediaFolder => controller.MediaFolder;

  /// <summary>
  /// The path to the common data folder
  /// </summary>
  public string CommonDataFolder => controller.CommonDataFolder;


  /// <summary>
  /// Initializes a new instance of the <see cref="FolderSettingsViewModel"/> class.
  /// </summary>
  public FolderSettingsViewModel(IWindowService windowService, IAppService appService, ISettingsController controller)
  {
    this.windowService = windowService;
    this.appService = appService;
    this.controller = controller;

    // The folder path is read when the command runs, not when it is created, so a folder changed
    // later is still the one opened.
    this._sequenceLinkCmd = new RelayCommand(() => appService.ExploreFolder(SequenceFolder));
    this._mediaLinkCmd = new RelayCommand(() => appService.ExploreFolder(MediaFolder));
    this._commonDataLinkCmd = new RelayCommand(() => appService.ExploreFolder(CommonDataFolder));

    // Changing the folder goes through the app service; after a change the path properties are
    // announced again, so the paths shown follow.
    this._changeFolderCmd = new RelayCommand(() => { if (appService.ChangeRALLEREXFolder()) OnPropertyChanged(string.Empty); });
  }
}
