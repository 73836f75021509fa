using System.Collections.ObjectModel;

namespace ZenriVel.PlayerLib;

/// <summary>
/// An ordered queue of playback items (the playing or the upcoming queue). Callers read
/// <see cref="Items"/>; the player edits the queue in place through the methods here, so the same
/// Items instance lives as long as the queue.
/// </summary>
public sealed class PlaybackQueue
{
    private readonly ObservableCollection<IPlaybackItem> _items = new();

    public PlaybackQueue()
    {
        Items = new NotifyingReadOnlyObservableCollection<IPlaybackItem>(_items);
    }

    /// <summary>The items in order, first is next (or the main one playing).</summary>
    public NotifyingReadOnlyObservableCollection<IPlaybackItem> Items { get; }

    /// <summary>The item with this Id, or null.</summary>
    public IPlaybackItem? Find(Guid id) => _items.FirstOrDefault(i => i.Id == id);

    /// <summary>Adds one item at the top or the bottom.</summary>
    public void Add(IPlaybackItem item, QueueLocation location = QueueLocation.AtBottom)
    {
        if (location == QueueLocation.AtTop)
        {
            _items.Insert(0, item);
        }
        else
        {
            _items.Add(item);
        }
    }

    /// <summary>Adds several items at the top or the bottom, keeping their order.</summary>
    public void AddRange(IEnumerable<IPlaybackItem> items, QueueLocation location = QueueLocation.AtBottom)
    {
        var index = location == QueueLocation.AtTop ? 0 : _items.Count;
        foreach (var item in items)
        {
            _items.Insert(index++, item);
        }
    }

    /// <summary>Removes the items with these Ids and returns them (unknown Ids are skipped).</summary>
    public IReadOnlyList<IPlaybackItem> Remove(IEnumerable<Guid> ids)
    {
        var removed = new List<IPlaybackItem>();
        foreach (var id in ids)
        {
            var item = Find(id);
            if (item is not null && _items.Remove(item))
            {
                removed.Add(item);
            }
        }

        return removed;
    }

    /// <summary>Removes and returns the first item, or null when empty.</summary>
    public IPlaybackItem? TakeFirst()
    {
        if (_items.Count == 0)
        {
            return null;
        }

        var first = _items[0];
        _items.RemoveAt(0);
        return first;
    }

    public void Clear() => _items.Clear();
}
