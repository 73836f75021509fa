using System.Text.Json.Serialization;

namespace ZenriVel.PlayerLib;

/// <summary>
/// One cue of a live cue list: a sequence file with how to play it. Its Id is also the Id of the
/// playback item that plays it.
/// </summary>
public sealed class Cue
{
    /// <summary>New cue with a new Id.</summary>
    public Cue() : this(Guid.NewGuid())
    {
    }

    /// <summary>Cue with a given Id (an edited cue keeps the old one).</summary>
    [JsonConstructor]
    public Cue(Guid id)
    {
        Id = id;
    }

    /// <summary>Copy with the same Id.</summary>
    public Cue(Cue other) : this(other.Id)
    {
        Name = other.Name;
        Notes = other.Notes;
        Filepath = other.Filepath;
        RepeatTimes = other.RepeatTimes;
        IsActive = other.IsActive;
        AutoFollow = other.AutoFollow;
        LightsOffAtEnd = other.LightsOffAtEnd;
        TimeCode = other.TimeCode;
        MarkIn = other.MarkIn;
        MarkOut = other.MarkOut;
    }

    public Guid Id { get; }

    public string Name { get; set; } = string.Empty;

    public string Notes { get; set; } = string.Empty;

    /// <summary>Sequence file to play.</summary>
    public string Filepath { get; set; } = string.Empty;

    /// <summary>Extra plays after the first.</summary>
    public int RepeatTimes { get; set; }

    /// <summary>Inactive cues are skipped by play-next and auto-follow.</summary>
    public bool IsActive { get; set; } = true;

    /// <summary>When it ends, the next active cue starts.</summary>
    public bool AutoFollow { get; set; }

    public bool LightsOffAtEnd { get; set; }

    /// <summary>Timecode position at which a timecode follower starts this cue.</summary>
    public TimeSpan? TimeCode { get; set; }

    public TimeSpan? MarkIn { get; set; }

    public TimeSpan? MarkOut { get; set; }

    public override string ToString() => Name;
}
