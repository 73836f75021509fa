using ZenriVel.PlayerLib;

namespace ZenriVel.Tray.Models.Shows;

/// <summary>
/// A request to play a show on demand: its file, when it takes over (now or after the current
/// sequence), and an optional start and end.
/// </summary>
public sealed record OnDemandShowRequest(StopOption When, string Filepath, DateTime? StartTime, DateTime? EndTime);
