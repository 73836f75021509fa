using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace ZenriVel.PlayerLib;

/// <summary>
/// Read-only view of an observable collection whose <c>CollectionChanged</c> is public.
/// <see cref="ReadOnlyObservableCollection{T}"/> keeps that event protected, yet callers subscribe to
/// <c>Items.CollectionChanged</c> directly; this forwards to the interface event, so the sender
/// stays the read-only collection.
/// </summary>
public class NotifyingReadOnlyObservableCollection<T> : ReadOnlyObservableCollection<T>
{
    public NotifyingReadOnlyObservableCollection(ObservableCollection<T> list) : base(list)
    {
    }

    /// <summary>Raised after the underlying collection changes; the sender is this collection.</summary>
    public new event NotifyCollectionChangedEventHandler? CollectionChanged
    {
        add => ((INotifyCollectionChanged)this).CollectionChanged += value;
        remove => ((INotifyCollectionChanged)this).CollectionChanged -= value;
    }
}
