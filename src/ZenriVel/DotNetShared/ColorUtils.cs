namespace ZenriVel.DotNetShared;

/// <summary>
/// Colour helpers for RGB pixels.
/// </summary>
public static class ColorUtils
{
    /// <summary>
    /// The orders in which a pixel takes its red, green and blue channels; each letter's position
    /// is that colour's channel offset ("GRB": green first, then red, then blue).
    /// </summary>
    public static readonly string[] RGBColorOrderChoices = { "RGB", "RBG", "GRB", "GBR", "BRG", "BGR" };
}
