using System.Collections.ObjectModel;

namespace ZenriVel.Tray.Sequences;

/// <summary>
/// Keeps what the sequencer start page shows: the most recent sequences on disk.
/// </summary>
public interface ISequencesController
{
    /// <summary>Gets the most recent sequences, newest first; changed on the UI thread.</summary>
    ObservableCollection<RecentSequenceEntry> RecentSequences { get; }
}
