/*
 * Holds a cue's editable fields as observable properties for a dialog: name, notes, flags, repeat
 * count, and optional time code and mark points. Save and Cancel close the dialog through the
 * injected window service, with true for Save and false for Cancel.
 */
using System;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.UI.Services.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using ZenriVel.UI;

namespace ZenriVel.Tray.ShowControl {
  public partial class EditCueViewModel : ViewModelBase, IWindowAwareViewModel {
    private readonly IWindowService windowService;
    [ObservableProperty]
    private string name;
    [ObservableProperty]
    private string notes;
    [ObservableProperty]
    private bool isActive;
    [ObservableProperty]
    private bool lightsOffAtEnd;
    [ObservableProperty]
    private bool autoFollow;
    [ObservableProperty]
    private int repeatTimes;
    [ObservableProperty]
    private global::System.Nullable<System.TimeSpan> timeCode;
    [ObservableProperty]
    private global::System.Nullable<System.TimeSpan> markIn;
    [ObservableProperty]
    private global::System.Nullable<System.TimeSpan> markOut;

    public EditCueViewModel(IWindowService windowService) {
      // Text fields start empty rather than null, while the nullable times start unset.
      this.name = string.Empty;
      this.notes = string.Empty;
      this.windowService = windowService;
    }

    public string WindowTitle => "Edit Cue";

    public bool CanCloseWindow() {
      return true;
    }

    [RelayCommand]
    private void Save() {
      this.windowService.CloseDialog(this, true);
    }

    [RelayCommand]
    private void Cancel() {
      this.windowService.CloseDialog(this, false);
    }
  }
}
