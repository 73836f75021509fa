using System.Collections.ObjectModel;
using Microsoft.Extensions.Logging;
using ZenriVel.UI.Threading;

namespace ZenriVel.Tray;

/// <summary>
/// The log of what happens on the lighting networks. Lines may come from any thread; they are added
/// to <see cref="Items"/> on the UI thread. Only the newest <see cref="MaxItems"/> lines are kept.
/// </summary>
public sealed class CommunicationLog : ICommunicationLog
{
    /// <summary>How many lines are kept.</summary>
    public const int MaxItems = 1000;

    /// <inheritdoc/>
    public ObservableCollection<LogItem> Items { get; } = new();

    /// <inheritdoc/>
    public void LogInfo(string source, string message) => Log(LogLevel.Information, source, message);

    /// <inheritdoc/>
    public void Log(LogLevel level, string source, string message)
    {
        var item = new LogItem(DateTime.Now, level, string.IsNullOrEmpty(source) ? message : $"{source}: {message}");
        UIDispatcher.QueueAction(() =>
        {
            Items.Add(item);
            while (Items.Count > MaxItems)
                Items.RemoveAt(0);
        });
    }

    /// <inheritdoc/>
    public void Clear() => UIDispatcher.SendAction(Items.Clear);

    /// <inheritdoc/>
    public string GetFormattedText()
    {
        string[] lines = Array.Empty<string>();
        UIDispatcher.SendAction(() => lines = Items.Select(i => i.ToString()).ToArray());
        return string.Join(Environment.NewLine, lines);
    }
}
