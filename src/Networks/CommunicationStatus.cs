namespace ZenriVel.Tray.Networks;

/// <summary>
/// Runtime state of a network's output, ordered from best to worst.
/// </summary>
public enum CommunicationStatus
{
    Good,

    /// <summary>Output runs with problems (for example a failed send).</summary>
    Warning,

    /// <summary>No output (for example the port or adapter is missing or would not open).</summary>
    Error,
}
