// Stand-in for the WPF themes (resource dictionaries): a few named themes; choosing one only prints
// `[theme] Name`.
using ZenriVel.UI.Services.Themes;

namespace ZenriVel.Tray.Stubs;

/// <summary>The theme service stand-in, with the themes Light, Dark and Blue.</summary>
public sealed class ConsoleThemeService : IThemeService
{
    private readonly Theme[] _themes = [new("Light"), new("Dark"), new("Blue")];
    private ITheme _current;

    /// <param name="initialTheme">Name of the theme to start with (Light when unknown).</param>
    public ConsoleThemeService(string? initialTheme = null)
    {
        _current = _themes.FirstOrDefault(t => string.Equals(t.Name, initialTheme, StringComparison.OrdinalIgnoreCase)) ?? _themes[0];
    }

    public IEnumerable<ITheme> GetAvailableThemes() => _themes;

    public ITheme GetCurrentTheme() => _current;

    public void SetCurrentTheme(ITheme theme)
    {
        ArgumentNullException.ThrowIfNull(theme);
        _current = _themes.FirstOrDefault(t => t.Name == theme.Name) ?? throw new ArgumentException($"Unknown theme {theme.Name}", nameof(theme));
        Console.WriteLine($"[theme] {_current.Name}");
    }

    private sealed record Theme(string Name) : ITheme
    {
        public override string ToString() => Name;
    }
}
