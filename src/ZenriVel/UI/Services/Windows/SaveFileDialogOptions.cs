namespace ZenriVel.UI.Services.Windows;

/// <summary>
/// Settings of a save-file dialog.
/// </summary>
public class SaveFileDialogOptions
{
    /// <summary>Dialog filter, "Label|*.ext[|Label|*.ext...]".</summary>
    public string Filter { get; set; } = string.Empty;

    public string InitialDirectory { get; set; } = string.Empty;

    public string Title { get; set; } = string.Empty;

    /// <summary>File name proposed when the dialog opens.</summary>
    public string FileName { get; set; } = string.Empty;

    public IList<FileDialogCustomPlace> CustomPlaces { get; } = new List<FileDialogCustomPlace>();
}
