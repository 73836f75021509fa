using ZenriVel.UI.Services.Windows;
using FileDialogHelper = global::ShowFileDialogs.FileDialogHelper;

namespace ZenriVel.Tray;

/// <summary>
/// The show editor's show-file dialogs; forwards to <see cref="FileDialogHelper"/>.
/// </summary>
internal static class ShowFileDialogHelper
{
    /// <summary>Asks where to save a show; null when the user cancels.</summary>
    public static string? PromptForSaveFilepath(IWindowService windowService, string existingFilename,
        string? windowTitle = null) =>
        FileDialogHelper.SaveShowFile(windowService, existingFilename, windowTitle);
}
