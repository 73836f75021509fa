namespace ZenriVel.UI.Services.Windows;

/// <summary>
/// What a message box shows and which buttons it offers.
/// </summary>
public class MessageBoxOptions
{
    public string Caption { get; set; } = string.Empty;

    public string Message { get; set; } = string.Empty;

    public MessageBoxButton Buttons { get; set; } = MessageBoxButton.OK;

    public MessageBoxImage Image { get; set; } = MessageBoxImage.None;

    /// <summary>The result given when the user just confirms (or answers nothing).</summary>
    public MessageBoxResult DefaultResult { get; set; } = MessageBoxResult.None;
}
