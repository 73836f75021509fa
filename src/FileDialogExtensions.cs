using ZenriVel.UI.Services.Windows;
using FileDialogHelper = global::ShowFileDialogs.FileDialogHelper;

namespace ZenriVel.Tray;

/// <summary>
/// File pickers for the view models: shows and sequences through <see cref="Services"/>, cue files
/// through <see cref="FileDialogHelper"/>. The folder memory is the helper's.
/// </summary>
internal static class FileDialogExtensions
{
    /// <summary>Lets the user pick show files to open (or import).</summary>
    public static IEnumerable<string> ChooseFilesToOpen(this IWindowService windowService, bool multiselect,
        string? existingFilepath, string? windowTitle = null) =>
        Services.SelectShowFiles(windowService, multiselect, existingFilepath, windowTitle);

    /// <summary>
    /// Lets the user pick sequences from the library. The dialog always offers the sequence
    /// filter; <paramref name="defaultFilter"/> has no counterpart in the helper and callers pass null.
    /// </summary>
    public static IEnumerable<string> ShowRALLEREXLibraryFileSelectionDialog(this IWindowService windowService,
        bool multiselect, string? defaultFilter, string? title) =>
        Services.SelectSequenceFiles(windowService, multiselect, null, title);

    /// <summary>Lets the user pick sequence files.</summary>
    public static IEnumerable<string> ShowMultiSequenceSelectionDialog(this IWindowService windowService,
        bool multiselect, string? existingFilepath, string? windowTitle) =>
        Services.SelectSequenceFiles(windowService, multiselect, existingFilepath, windowTitle);

    /// <summary>Lets the user pick sequence files, starting in the last sequence folder.</summary>
    public static IEnumerable<string> ShowOpenFileDialog(this IWindowService windowService, bool multiselect) =>
        Services.SelectSequenceFiles(windowService, multiselect, null);

    /// <summary>Lets the user pick cue files, starting in the last cue folder.</summary>
    public static IEnumerable<string> GetFileBrowserFiles(this IWindowService windowService, bool multiselect) =>
        FileDialogHelper.BrowseCueFiles(windowService, multiselect, string.Empty);
}
