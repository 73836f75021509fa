/*
 * Exposes the player status's upcoming queue with commands to remove an item or move it to the top
 * of the queue, both by Id through the controller. Whether move-to-next is allowed depends on
 * which item is first. The class therefore listens to the queue's CollectionChanged and re-queries
 * that command on each change, and Cleanup detaches the handler.
 */
using CommunityToolkit.Mvvm.Input;
using ZenriVel.PlayerLib;
using ZenriVel.UI;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace ZenriVel.Tray.ShowControl;

public sealed class ShowPlayerUpcomingSequencesViewModel : ViewModelBase
{
    private readonly IShowPlayerController _showPlayerCtrl;
    private readonly RelayCommand<IPlaybackItem> _removeCmd;
    private readonly RelayCommand<IPlaybackItem> _moveToNextCmd;

    public ShowPlayerUpcomingSequencesViewModel(IShowPlayerController showPlayerController)
    {
        _showPlayerCtrl = showPlayerController;
        _removeCmd = new RelayCommand<IPlaybackItem>(HandleRemoveClicked);
        _moveToNextCmd = new RelayCommand<IPlaybackItem>(HandleMoveToNextClicked, CanHandleMoveToNextClicked);

        // Without this, the move button would keep the state computed for the old first item after
        // the queue changes.
        ShowPlayerStatus.UpcomingQueue.Items.CollectionChanged += Items_CollectionChanged;
    }

    private void Items_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        MoveToNextCmd.NotifyCanExecuteChanged();
    }

    private IShowPlayerController ShowPlayerCtrl => _showPlayerCtrl;
    private IShowPlayerStatus ShowPlayerStatus => ShowPlayerCtrl.Status;

    public RelayCommand<IPlaybackItem> RemoveCmd => _removeCmd;
    public RelayCommand<IPlaybackItem> MoveToNextCmd => _moveToNextCmd;

    public ReadOnlyObservableCollection<IPlaybackItem> QueuedItems => ShowPlayerStatus.UpcomingQueue.Items;

    public override void Cleanup()
    {
        base.Cleanup();
        ShowPlayerStatus.UpcomingQueue.Items.CollectionChanged -= Items_CollectionChanged;
    }

    private void HandleRemoveClicked(IPlaybackItem? item)
    {
        if (item is null)
        {
            return;
        }

        ShowPlayerCtrl.Remove(new[] { item.Id });
    }

    private void HandleMoveToNextClicked(IPlaybackItem? item)
    {
        if (item is null)
        {
            return;
        }

        ShowPlayerCtrl.Move(new[] { item.Id }, QueueLocation.AtTop);
    }

    private bool CanHandleMoveToNextClicked(IPlaybackItem? item)
    {
        if (item is null)
        {
            return false;
        }

        // For a queue [A, B, C], A gives false and B or C give true; on an empty queue
        // FirstOrDefault yields null, which differs from any Id, so the result is true.
        return ShowPlayerStatus.UpcomingQueue.Items.FirstOrDefault()?.Id != item.Id;
    }
}
