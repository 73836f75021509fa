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
}
