/*
 * Settings passed to a window service's open-file dialog; every property has a default.
 */
namespace ZenriVel.UI.Services.Windows;

/// <summary>
/// Settings of an open-file dialog.
/// </summary>
public class OpenFileDialogOptions
{
    /// <summary>Dialog filter, "Label|*.ext[|Label|*.ext...]".</summary>
    public string Filter { get; set; } = string.Empty;

    /// <summary>
    /// The plain file picker sets this to the existing file's folder, else the last folder chosen,
    /// else empty.
    /// </summary>
    public string InitialDirectory { get; set; } = string.Empty;

    public string Title { get; set; } = string.Empty;

    public bool Multiselect { get; set; }

    public bool CheckFileExists { get; set; } = true;

    public IList<FileDialogCustomPlace> CustomPlaces { get; } = new List<FileDialogCustomPlace>();
}
