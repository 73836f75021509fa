namespace ZenriVel.UI.Services.Windows;

/// <summary>
/// A view model shown in its own window or dialog.
/// </summary>
public interface IWindowAwareViewModel : ICanCloseWindow
{
    /// <summary>Text of the window's title bar.</summary>
    string WindowTitle { get; }
}
