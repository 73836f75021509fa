using System.ComponentModel;

namespace ZenriVel.PlayerLib;

/// <summary>A sequence in the playing or upcoming queue.</summary>
public interface IPlaybackItem : INotifyPropertyChanged
{
    /// <summary>Identity within the queues; a cue's item carries the cue's Id.</summary>
    Guid Id { get; }

    /// <summary>Display name.</summary>
    string Name { get; }

    /// <summary>Sequence file.</summary>
    string Filepath { get; }

    /// <summary>Where the item comes from.</summary>
    PlaySource SequenceSource { get; }

    /// <summary>Length of one run (zero when unknown).</summary>
    TimeSpan Duration { get; }

    /// <summary>Position within the current run.</summary>
    TimeSpan Position { get; }
}
