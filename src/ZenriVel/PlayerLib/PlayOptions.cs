namespace ZenriVel.PlayerLib;

/// <summary>Which sequence to play and where it comes from.</summary>
public sealed record SequenceOptions(string Filepath, string Name, PlaySource Source);

/// <summary>Pause state to apply when the sequence starts.</summary>
public sealed record PlayStartOptions(PlayPauseMode PauseMode);

/// <summary>
/// How often and which part to play: RunTimes is the number of plays, RepeatTimes extra repeats
/// after them; null marks mean the sequence's start or end.
/// </summary>
public sealed record PlayRunOptions(int RunTimes, int RepeatTimes, TimeSpan? MarkIn, TimeSpan? MarkOut);

/// <summary>Pause state and blackout to apply when the sequence ends.</summary>
public sealed record PlayEndOptions(PlayPauseMode PauseMode, bool LightsOffAtEnd);

/// <summary>Everything needed to play one sequence.</summary>
public sealed record PlayOptions(SequenceOptions Sequence, PlayStartOptions Start, PlayRunOptions Run, PlayEndOptions End);
