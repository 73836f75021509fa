namespace ZenriVel.UI.Services.Themes;

/// <summary>A look the program can take.</summary>
public interface ITheme
{
    string Name { get; }
}
