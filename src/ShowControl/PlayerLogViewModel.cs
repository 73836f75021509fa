/*
 * Exposes the player controller's log to a log window. The item collection is passed through from
 * the controller, Clear asks the controller to empty it, and Copy puts the controller's formatted
 * log text on the clipboard as Unicode text. The window can always close.
 */
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.UI;
using ZenriVel.UI.Services.Clipboard;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.ShowControl;

public sealed class PlayerLogViewModel : ViewModelBase, IWindowAwareViewModel
{
    public PlayerLogViewModel(IShowPlayerController playerController, IClipboardService clipboardService)
    {
        _playerController = playerController;
        _clipboardService = clipboardService;

        ClearCmd = new RelayCommand(HandleClear);
        CopyCmd = new RelayCommand(HandleCopy);
    }

    public string WindowTitle => UI.Properties.Resources.PlayerLog;

    /// <summary>
    /// No list is kept here; the property hands out whatever collection the controller exposes, so
    /// the view follows the controller's log directly.
    /// </summary>
    public ObservableCollection<LogItem> LogItems => _playerController.LogItems;

    public RelayCommand ClearCmd { get; }
    public RelayCommand CopyCmd { get; }

    public bool CanCloseWindow()
    {
        return true;
    }

    private void HandleClear()
    {
        _playerController.ClearLog();
    }

    private void HandleCopy()
    {
        // The clipboard text comes from the controller's formatting, not from the items as shown
        // in the view.
        _clipboardService.SetUnicodeText(_playerController.GetFormattedLogText());
    }

    private readonly IShowPlayerController _playerController;
    private readonly IClipboardService _clipboardService;
}
