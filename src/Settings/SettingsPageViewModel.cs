using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Clipboard;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.Settings;

[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
/// <summary>
/// The view-model for the main page for settings
/// </summary>
public partial class SettingsPageViewModel : ViewModelBase
{
  private readonly ISettingsController controller;
  private readonly SettingsEntryViewModel _settingsEntry;

  /// <summary>
  /// Starts empty so the badge shows nothing before the first update.
  /// </summary>
  [ObservableProperty]  string? _settingsBadge = string.Empty;

  /// <summary>
  /// Initializes a new instance of the <see cref="SettingsPageViewModel"/> class.
  /// </summary>
  public SettingsPageViewModel(IWindowService windowService, IAppService appService, ISettingsController controller,
                               IClipboardService clipboardService)
  {
    this.controller = controller;
    _settingsEntry = new SettingsEntryViewModel(windowService, appService, controller, clipboardService);

    UpdateSettingsBadge();

    // Any controller property change recomputes the badge, whichever property changed.
    controller.PropertyChanged += Controller_PropertyChanged;
  }

  /// <summary>
  /// The settings
  /// </summary>
  public SettingsEntryViewModel SettingsEntry => _settingsEntry;

  private void UpdateSettingsBadge()
  {
    // The badge signals an OSC or comm listener port error.
    SettingsBadge = string.IsNullOrEmpty(controller.OscErrorMessage) && string.IsNullOrEmpty(controller.CommListenerPortMessage) 
                    ? string.Empty : ZenriVel.UI.Properties.Resources.Error;
  }

  private void Controller_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
  {
    UpdateSettingsBadge();
  }
}
