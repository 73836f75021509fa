using System.Globalization;
using Microsoft.Extensions.Logging;

namespace ZenriVel.Tray;

/// <summary>
/// One entry of a log shown to the user (network log, player log).
/// </summary>
/// <param name="Time">When it happened (local time).</param>
/// <param name="Level">How serious it is.</param>
/// <param name="Message">What happened.</param>
public sealed record LogItem(DateTime Time, LogLevel Level, string Message)
{
    /// <summary>
    /// One line: time, level and message.
    /// </summary>
    public override string ToString() =>
        string.Create(CultureInfo.InvariantCulture, $"{Time:yyyy-MM-dd HH:mm:ss} {Level} {Message}");
}
