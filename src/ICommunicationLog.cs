using System.Collections.ObjectModel;
using Microsoft.Extensions.Logging;

namespace ZenriVel.Tray;

/// <summary>
/// The log of what happens on the lighting networks.
/// </summary>
public interface ICommunicationLog
{
    /// <summary>Adds an information line.</summary>
    /// <param name="source">Who reports (e.g. "Hardware Utility").</param>
    /// <param name="message">What happened.</param>
    void LogInfo(string source, string message);

    /// <summary>The lines, oldest first; the same collection for the log's lifetime (UI thread).</summary>
    ObservableCollection<LogItem> Items { get; }

    /// <summary>Adds a line of the given level.</summary>
    void Log(LogLevel level, string source, string message);

    /// <summary>Removes every line.</summary>
    void Clear();

    /// <summary>The lines as text, one per line.</summary>
    string GetFormattedText();
}
