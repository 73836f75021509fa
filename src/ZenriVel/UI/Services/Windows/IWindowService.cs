namespace ZenriVel.UI.Services.Windows;

/// <summary>
/// Opens windows, dialogs, message boxes and file dialogs for view models.
/// </summary>
public interface IWindowService
{
    /// <summary>Shows a message box and returns the button chosen.</summary>
    MessageBoxResult ShowMessageBox(MessageBoxOptions options);

    /// <summary>Shows the view model in a modal dialog; returns the result given to <see cref="CloseDialog"/>.</summary>
    bool? ShowDialog(object viewModel);

    /// <summary>Shows the view model in a modeless window.</summary>
    void Show(object viewModel);

    /// <summary>Closes the dialog showing the view model with the given result.</summary>
    void CloseDialog(object viewModel, bool? result);

    OpenFileDialogResult ShowOpenFileDialog(OpenFileDialogOptions options);

    SaveFileDialogResult ShowSaveFileDialog(SaveFileDialogOptions options);

    /// <summary>Adds a check asked before the main window closes.</summary>
    void RegisterClosingMainCheck(ICanCloseWindow check);

    /// <summary>Adds a check asked before the player is disabled.</summary>
    void RegisterDisablingPlayerCheck(ICanCloseWindow check);

    /// <summary>Asks every registered disabling-player check; true when all agree.</summary>
    bool CanDisablePlayer();

    /// <summary>Asks every registered closing-main check; true when all agree.</summary>
    bool CanCloseMain();
}
