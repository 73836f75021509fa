using System.Collections.ObjectModel;
using System.Collections.Specialized;
using CommunityToolkit.Mvvm.ComponentModel;

namespace ZenriVel.Tray.Shows;

/// <summary>
/// An ordered list of sequences, with an optional cleanup sequence played after it.
/// </summary>
public sealed class Playlist : ObservableObject
{
    private string? _cleanupSequenceFilepath;
    private ObservableCollection<Sequence> _sequences = new();

    /// <summary>Creates an empty playlist.</summary>
    public Playlist()
    {
        _sequences.CollectionChanged += OnSequencesChanged;
    }

    /// <summary>Deep copy: every entry is copied.</summary>
    public Playlist(Playlist other)
    {
        Sequences = new ObservableCollection<Sequence>(other.Sequences.Select(s => new Sequence(s)));
        _cleanupSequenceFilepath = other._cleanupSequenceFilepath;
    }

    /// <summary>
    /// Gets or sets the sequences in play order. An entry added to it later (the playlist editor)
    /// reads its meta information at once.
    /// </summary>
    public ObservableCollection<Sequence> Sequences
    {
        get => _sequences;
        set
        {
            _sequences.CollectionChanged -= OnSequencesChanged;
            _sequences = value ?? new();
            _sequences.CollectionChanged += OnSequencesChanged;
        }
    }

    /// <summary>Gets or sets the sequence played after the playlist ends, or null for none.</summary>
    public string? CleanupSequenceFilepath
    {
        get => _cleanupSequenceFilepath;
        set => SetProperty(ref _cleanupSequenceFilepath, value);
    }

    /// <summary>Reads each sequence's duration and media file from its file.</summary>
    public void RefreshMetaInformation()
    {
        foreach (var sequence in Sequences)
        {
            sequence.RefreshMetaInformation();
        }
    }

    private static void OnSequencesChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        foreach (var sequence in e.NewItems?.OfType<Sequence>() ?? [])
        {
            sequence.RefreshMetaInformation();
        }
    }

    /// <summary>Returns the sequence paths in order, then the cleanup sequence path if set.</summary>
    public IEnumerable<string> GetFilepaths()
    {
        foreach (var sequence in Sequences)
        {
            yield return sequence.Filepath;
        }

        if (!string.IsNullOrEmpty(CleanupSequenceFilepath))
        {
            yield return CleanupSequenceFilepath;
        }
    }

    /// <summary>Returns whether both playlists list the same files in the same order, with the same cleanup sequence.</summary>
    public bool ValueEquals(Playlist? other)
    {
        return other is not null
            && string.Equals(CleanupSequenceFilepath, other.CleanupSequenceFilepath, StringComparison.Ordinal)
            && Sequences.Count == other.Sequences.Count
            && Sequences.Zip(other.Sequences).All(p => p.First.ValueEquals(p.Second));
    }
}
