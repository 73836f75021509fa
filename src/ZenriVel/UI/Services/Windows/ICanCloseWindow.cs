namespace ZenriVel.UI.Services.Windows;

/// <summary>
/// Something that may refuse to let a window close (for example because of unsaved changes).
/// </summary>
public interface ICanCloseWindow
{
    /// <summary>Returns true when the window may close now.</summary>
    bool CanCloseWindow();
}
