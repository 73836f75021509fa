namespace ZenriVel.Tray;

/// <summary>
/// One progress report of the start or the shutdown.
/// </summary>
public class BootstrapProgress
{
    public BootstrapProgress(double completedPercentage, string message)
    {
        CompletedPercentage = completedPercentage;
        Message = message;
    }

    /// <summary>0 to 100.</summary>
    public double CompletedPercentage { get; }

    /// <summary>What is being done now.</summary>
    public string Message { get; }
}
