namespace ZenriVel.UI.Services.Windows;

/// <summary>
/// How the window layer sizes a view model's window.
/// </summary>
public class WindowOptions
{
    /// <summary>True when the window takes the size of its content.</summary>
    public bool SizeToContent { get; init; }

    public bool IsDialog { get; init; }

    public double? MinWidth { get; init; }

    public double? MinHeight { get; init; }

    public double? MaxWidth { get; init; }

    /// <summary>
    /// A dialog that takes the size of its content within the given limits.
    /// </summary>
    public static WindowOptions CreateAutoSizedDialog(double? minWidth, double? minHeight, double? maxWidth) =>
        new() { SizeToContent = true, IsDialog = true, MinWidth = minWidth, MinHeight = minHeight, MaxWidth = maxWidth };
}
