namespace ZenriVel.PlayerLib;

/// <summary>
/// A show as the player sees it: scheduled, on demand, active or upcoming. An event with no
/// Filepath stands for "no show".
/// </summary>
public interface IShowPlayerEvent
{
    /// <summary>Show file; null or empty when there is no show.</summary>
    string? Filepath { get; }

    /// <summary>Display name.</summary>
    string Name { get; }

    /// <summary>When the show starts, if known.</summary>
    DateTime? StartTime { get; }

    /// <summary>When the show ends (its shutdown playlist plays then), if known.</summary>
    DateTime? EndTime { get; }
}
