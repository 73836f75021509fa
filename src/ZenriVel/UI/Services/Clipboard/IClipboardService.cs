namespace ZenriVel.UI.Services.Clipboard;

/// <summary>The system clipboard.</summary>
public interface IClipboardService
{
    void Clear();

    /// <summary>Puts the text on the clipboard; true when it worked.</summary>
    bool SetUnicodeText(string text);
}
