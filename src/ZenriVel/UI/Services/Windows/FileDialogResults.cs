namespace ZenriVel.UI.Services.Windows;

/// <summary>
/// Answer of an open-file dialog.
/// </summary>
public class OpenFileDialogResult
{
    public OpenFileDialogResult(bool dialogResult, IEnumerable<string> fileNames)
    {
        DialogResult = dialogResult;
        FileNames = fileNames.ToArray();
    }

    /// <summary>True when the user confirmed the dialog.</summary>
    public bool DialogResult { get; }

    /// <summary>The first chosen file, or an empty string.</summary>
    public string FileName => FileNames.FirstOrDefault() ?? string.Empty;

    public IEnumerable<string> FileNames { get; }

    public static OpenFileDialogResult Cancelled { get; } = new(false, Array.Empty<string>());
}

/// <summary>
/// Answer of a save-file dialog.
/// </summary>
public class SaveFileDialogResult
{
    public SaveFileDialogResult(bool dialogResult, string fileName)
    {
        DialogResult = dialogResult;
        FileName = fileName;
    }

    /// <summary>True when the user confirmed the dialog.</summary>
    public bool DialogResult { get; }

    public string FileName { get; }

    public static SaveFileDialogResult Cancelled { get; } = new(false, string.Empty);
}
