using Microsoft.Extensions.Logging;

namespace ZenriVel.DotNetShared;

/// <summary>
/// Holds the program's logger factory. Until the program sets one, <see cref="LogFactory"/> is
/// null and callers do not log.
/// </summary>
public sealed class LogUtils
{
    private LogUtils()
    {
    }

    public static LogUtils Instance { get; } = new();

    public ILoggerFactory? LogFactory { get; set; }
}
