/*
 * Backs a dialog with two flags, IsStopImmediate and IsStopAfterSong; OK closes it through the
 * window service with a true result and Cancel with false, and the window may always close.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.UI;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.ShowControl;

public sealed partial class PauseShowViewModel : ViewModelBase, IWindowAwareViewModel
{
    public PauseShowViewModel(IWindowService windowService)
    {
        // Only IsStopAfterSong starts set, and nothing in this class keeps the two flags mutually
        // exclusive.
        IsStopImmediate = false;
        IsStopAfterSong = true;

        OKCmd = new RelayCommand(() =>
        {
            windowService.CloseDialog(this, true);
        });
        CancelCmd = new RelayCommand(() =>
        {
            windowService.CloseDialog(this, false);
        });
    }

    public string WindowTitle => UI.Properties.Resources.PauseShowWindowTitle;
    public RelayCommand OKCmd { get; }
    public RelayCommand CancelCmd { get; }

    [ObservableProperty]
    private bool isStopImmediate;

    [ObservableProperty]
    private bool isStopAfterSong;

    public bool CanCloseWindow()
    {
        return true;
    }
}
