/*
 * Page-level state for show control. It owns a PlayerViewModel and mirrors the controller's player
 * mode, its playback state and the number of items in its playing queue into observable
 * properties. Mode and state refresh on any status property change, and the count on any queue
 * collection change. Cleanup detaches both handlers.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.PlayerLib;
using ZenriVel.UI;
using ZenriVel.UI.Services.Clipboard;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.ShowControl;

public sealed partial class ShowControlPageViewModel : ViewModelBase
{
    public ShowControlPageViewModel(IWindowService windowService, IShowPlayerController showPlayerController,
        IClipboardService clipboardService)
    {
        _showPlayerController = showPlayerController;

        Player = new PlayerViewModel(windowService, showPlayerController, clipboardService);
        // Reading the initial values before subscribing means the page shows the current mode and
        // state even if no status event follows.
        UpdatePlayerModeAndState();

        _showPlayerController.Status.PropertyChanged += Status_PropertyChanged;
        // The queue may already hold sequences, so the count is read here as well.
        PlayingSequencesCount = _showPlayerController.Status.PlayingQueue.Items.Count();
        _showPlayerController.Status.PlayingQueue.Items.CollectionChanged += Items_CollectionChanged;
    }

    private void Status_PropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        UpdatePlayerModeAndState();
    }

    private void UpdatePlayerModeAndState()
    {
        PlayerMode = _showPlayerController.Status.PlayerMode;
        PlaybackState = _showPlayerController.Status.PlaybackState;
    }

    private void Items_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        // The count is recounted in full on every change rather than adjusted from the event
        // arguments, so resets and multi-item changes still give the right total.
        PlayingSequencesCount = _showPlayerController.Status.PlayingQueue.Items.Count();
    }

    /// <summary>
    /// Removes the two handlers added in the constructor, so the status and queue events no longer
    /// reference this page.
    /// </summary>
    public override void Cleanup()
    {
        _showPlayerController.Status.PropertyChanged -= Status_PropertyChanged;
        _showPlayerController.Status.PlayingQueue.Items.CollectionChanged -= Items_CollectionChanged;
    }

    public PlayerViewModel Player { get; }

    /// <summary>
    /// The toolkit generates the PlayerMode, PlaybackState and PlayingSequencesCount properties
    /// from these fields. Each raises change notification only when its value differs.
    /// </summary>
    [ObservableProperty]
    private PlayerMode _playerMode;

    [ObservableProperty]
    private PlaybackState _playbackState;

    [ObservableProperty]
    private int _playingSequencesCount;

    private readonly IShowPlayerController _showPlayerController;

}
