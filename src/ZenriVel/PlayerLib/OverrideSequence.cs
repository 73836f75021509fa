using System.Text.Json.Serialization;

namespace ZenriVel.PlayerLib;

/// <summary>
/// One sequence of a show override: RunTimes is the number of plays, RepeatTimes extra repeats;
/// null marks mean the sequence's start or end. Equal by Id.
/// </summary>
public sealed class OverrideSequence : IEquatable<OverrideSequence>
{
    [JsonConstructor]
    public OverrideSequence(Guid id, string name, string filepath, bool lightsOffAtEnd, int runTimes, int repeatTimes,
        TimeSpan? markIn, TimeSpan? markOut)
    {
        Id = id;
        Name = name;
        Filepath = filepath;
        LightsOffAtEnd = lightsOffAtEnd;
        RunTimes = runTimes;
        RepeatTimes = repeatTimes;
        MarkIn = markIn;
        MarkOut = markOut;
    }

    /// <summary>Copy with the same Id.</summary>
    public OverrideSequence(OverrideSequence other)
        : this(other.Id, other.Name, other.Filepath, other.LightsOffAtEnd, other.RunTimes, other.RepeatTimes, other.MarkIn, other.MarkOut)
    {
    }

    public Guid Id { get; }
    public string Name { get; }
    public string Filepath { get; }
    public bool LightsOffAtEnd { get; }
    public int RunTimes { get; }
    public int RepeatTimes { get; }
    public TimeSpan? MarkIn { get; }
    public TimeSpan? MarkOut { get; }

    public bool Equals(OverrideSequence? other) => other is not null && other.Id == Id;

    public override bool Equals(object? obj) => Equals(obj as OverrideSequence);

    public override int GetHashCode() => Id.GetHashCode();

    public override string ToString() => Name;
}
