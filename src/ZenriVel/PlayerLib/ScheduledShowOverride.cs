using System.Text.Json.Serialization;

namespace ZenriVel.PlayerLib;

/// <summary>
/// A sequence override of the show player: sequences the user can fire now or queue next over
/// the running show. Equal by Id (updates arrive as new instances with the same Id).
/// </summary>
public sealed class ScheduledShowOverride : IEquatable<ScheduledShowOverride>
{
    [JsonConstructor]
    public ScheduledShowOverride(Guid id, string name, OverrideType type, IReadOnlyList<OverrideSequence> sequences)
    {
        Id = id;
        Name = name;
        Type = type;
        Sequences = sequences.ToList();
    }

    /// <summary>Deep copy with the same Id.</summary>
    public ScheduledShowOverride(ScheduledShowOverride other)
        : this(other.Id, other.Name, other.Type, other.Sequences.Select(s => new OverrideSequence(s)).ToList())
    {
    }

    public Guid Id { get; }
    public string Name { get; }
    public OverrideType Type { get; }
    public IReadOnlyList<OverrideSequence> Sequences { get; }

    public bool Equals(ScheduledShowOverride? other) => other is not null && other.Id == Id;

    public override bool Equals(object? obj) => Equals(obj as ScheduledShowOverride);

    public override int GetHashCode() => Id.GetHashCode();

    public override string ToString() => Name;
}
