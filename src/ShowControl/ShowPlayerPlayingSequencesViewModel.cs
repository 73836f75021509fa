/*
 * Exposes the player status's playing queue for display and offers two commands that act on one
 * playing item by its Id: copy it to the top of the queue, or stop it by removing it. The
 * collection belongs to the controller's status; this class keeps no copy and hooks no events.
 */
using CommunityToolkit.Mvvm.Input;
using ZenriVel.PlayerLib;
using ZenriVel.UI;
using System.Collections.ObjectModel;

namespace ZenriVel.Tray.ShowControl;

public sealed class ShowPlayerPlayingSequencesViewModel : ViewModelBase
{
    private readonly IShowPlayerController _showPlayerCtrl;
    private readonly RelayCommand<IPlaybackItem> _copyToTopCmd;
    private readonly RelayCommand<IPlaybackItem> _stopCmd;

    public ShowPlayerPlayingSequencesViewModel(IShowPlayerController showPlayerController)
    {
        _showPlayerCtrl = showPlayerController;
        // Both commands are disabled for a null parameter, and copy is also disabled for
        // internally generated items.
        _copyToTopCmd = new RelayCommand<IPlaybackItem>(HandleCopyToTopClicked, CanHandleCopyToTopClicked);
        _stopCmd = new RelayCommand<IPlaybackItem>(HandleStopClicked, CanHandleStopClicked);
    }

    private IShowPlayerController ShowPlayerCtrl => _showPlayerCtrl;
    /// <summary>
    /// Read through the controller on each access rather than stored.
    /// </summary>
    private IShowPlayerStatus ShowPlayerStatus => ShowPlayerCtrl.Status;

    public ReadOnlyObservableCollection<IPlaybackItem> PlayingItems => ShowPlayerStatus.PlayingQueue.Items;
    public RelayCommand<IPlaybackItem> CopyToTopCmd => _copyToTopCmd;
    public RelayCommand<IPlaybackItem> StopCmd => _stopCmd;

    private void HandleCopyToTopClicked(IPlaybackItem? item)
    {
        if (item is null)
        {
            return;
        }

        ShowPlayerCtrl.Copy(new[] { item.Id }, QueueLocation.AtTop);
    }

    private bool CanHandleCopyToTopClicked(IPlaybackItem? item)
    {
        if (item is null)
        {
            return false;
        }

        // can only copy data sequences
        return item.SequenceSource != PlaySource.InternalGenerated;
    }

    private void HandleStopClicked(IPlaybackItem? item)
    {
        if (item is null)
        {
            return;
        }

        // Stopping is done by removing the item by Id through the controller.
        ShowPlayerCtrl.Remove(new[] { item.Id });
    }

    private bool CanHandleStopClicked(IPlaybackItem? item)
    {
        if (item is null)
        {
            return false;
        }

        return true;
    }
}
