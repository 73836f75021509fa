// Stand-in for the OS clipboard: keeps the text in memory; the console window layer's `clipboard`
// command prints it.
using ZenriVel.UI.Services.Clipboard;

namespace ZenriVel.Tray.Stubs;

/// <summary>The clipboard stand-in.</summary>
public sealed class ConsoleClipboard : IClipboardService
{
    private volatile string? _text;

    /// <summary>The text on the clipboard, or null when it is empty.</summary>
    public string? Text => _text;

    public void Clear() => _text = null;

    public bool SetUnicodeText(string text)
    {
        _text = text;
        return true;
    }
}
