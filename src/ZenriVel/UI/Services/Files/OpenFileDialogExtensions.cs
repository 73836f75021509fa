using ZenriVel.UI.Services.Windows;

namespace ZenriVel.UI.Services.Files;

/// <summary>
/// A plain open-file dialog for any kind of file, for pickers that take more than one file kind.
/// </summary>
public static class OpenFileDialogExtensions
{
    private static string? _lastFolder;

    /// <summary>
    /// Lets the user pick files with no filter. The dialog opens in the existing file's folder,
    /// else in the folder last chosen here; a confirmed choice becomes the folder last chosen.
    /// </summary>
    /// <returns>The chosen files; empty when the user cancels.</returns>
    public static IEnumerable<string> OpenFileDialog(this IWindowService windowService, bool multiselect,
        string? existingFilepath)
    {
        var existingFolder = string.IsNullOrEmpty(existingFilepath) ? null : Path.GetDirectoryName(existingFilepath);
        var options = new OpenFileDialogOptions
        {
            Multiselect = multiselect,
            InitialDirectory = (string.IsNullOrEmpty(existingFolder) ? _lastFolder : existingFolder) ?? string.Empty,
        };
        var result = windowService.ShowOpenFileDialog(options);
        if (!result.DialogResult)
            return Enumerable.Empty<string>();
        _lastFolder = Path.GetDirectoryName(result.FileName);
        return result.FileNames;
    }
}
