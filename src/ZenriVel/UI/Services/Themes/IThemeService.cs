namespace ZenriVel.UI.Services.Themes;

/// <summary>Lists the themes and switches between them.</summary>
public interface IThemeService
{
    IEnumerable<ITheme> GetAvailableThemes();

    ITheme GetCurrentTheme();

    void SetCurrentTheme(ITheme theme);
}
