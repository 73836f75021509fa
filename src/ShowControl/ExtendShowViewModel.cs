/*
 * Backs a dialog that picks how far to extend a show's end: by 15, 30, 45 or 60 minutes, or to a
 * custom end time, with 15 minutes selected at start. OK and Cancel close the dialog through the
 * window service with true or false. GetEndTime then turns the selection into a time by adding the
 * chosen minutes to the original end, or to the current time when no original end was given.
 */
using System;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.UI;
using ZenriVel.UI.Services.Windows;
using CommunityToolkit.Mvvm.ComponentModel;
using ZenriVel.UI.Properties;

namespace ZenriVel.Tray.ShowControl {
  public sealed partial class ExtendShowViewModel : ViewModelBase, IWindowAwareViewModel {
    private readonly global::System.Nullable<System.DateTime> originalEndTime;
    private readonly CommunityToolkit.Mvvm.Input.RelayCommand okCmd;
    private readonly CommunityToolkit.Mvvm.Input.RelayCommand cancelCmd;
    [ObservableProperty]
    private bool isExtended15Mins;
    [ObservableProperty]
    private bool isExtended30Mins;
    [ObservableProperty]
    private bool isExtended45Mins;
    [ObservableProperty]
    private bool isExtended60Mins;
    [ObservableProperty]
    private bool isExtendedCustomTime;
    [ObservableProperty]
    private System.DateTime endTime;

    public ExtendShowViewModel(
        IWindowService windowService,
        global::System.Nullable<System.DateTime> originalEndTime) {
      this.originalEndTime = originalEndTime;
      this.isExtended15Mins = true;

      // The custom end time starts at the original end, or at 15 minutes from now when there is
      // none.
      this.EndTime = originalEndTime ?? DateTime.Now.AddMinutes(
          15);

      this.okCmd = new RelayCommand(() => windowService.CloseDialog(
          this,
          true
      ));

      this.cancelCmd = new RelayCommand(() => windowService.CloseDialog(
          this,
          false
      ));
    }

    public global::System.Nullable<System.DateTime> OriginalEndTime => 
        this.originalEndTime;

    public string WindowTitle => Resources.ExtendShow;

    public RelayCommand OKCmd => this.okCmd;

    public RelayCommand CancelCmd => this.cancelCmd;

    public DateTime? GetEndTime() {
      // Without an original end, the base is the time of this call, not the time the dialog
      // opened.
      DateTime baseTime = this.OriginalEndTime ?? DateTime.Now;
      // The flags are checked in order and the first one set wins, so an original end of 20:00
      // with the 30-minute option set gives 20:30.
      if (this.IsExtended15Mins) return baseTime.AddMinutes(15);
      if (this.IsExtended30Mins) return baseTime.AddMinutes(30);
      if (this.IsExtended45Mins) return baseTime.AddMinutes(45);
      if (this.IsExtended60Mins) return baseTime.AddMinutes(60);
      if (this.IsExtendedCustomTime) return this.EndTime;
      // Null results when no option is set.
      return default(global::System.Nullable<System.DateTime>);
    }

    public bool CanCloseWindow() {
      return true;
    }
  }
}
