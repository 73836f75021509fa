namespace ZenriVel.UI.Services.Windows;

/// <summary>
/// A folder offered as a shortcut in a file dialog.
/// </summary>
public class FileDialogCustomPlace
{
    public FileDialogCustomPlace(string path)
    {
        Path = path;
    }

    public string Path { get; }
}
