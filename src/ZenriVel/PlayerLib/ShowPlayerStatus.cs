/*
 * Holds the player's observable state: modes, levels and flags as generated properties, the two
 * playback queues, the cue list, and a read-only view of upcoming shows that only SetUpcomingShows
 * refills. The three show events all go through SetShowEvent, which stores the empty event in
 * place of null and raises StatusChangeNumber only when the stored value really changes, so one
 * counter tracks every show switch.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;

namespace ZenriVel.PlayerLib;

/// <summary>
/// The player's state: plain observable data. Show events start empty, never null; changing one
/// raises its own name and then <see cref="StatusChangeNumber"/>.
/// </summary>
public sealed partial class ShowPlayerStatus : ObservableObject, IPlayerStatusWriter
{
    /// <summary>
    /// Backing list of UpcomingShows; nothing outside this class can write it, so each change
    /// reaches subscribers through the read-only view.
    /// </summary>
    private readonly ObservableCollection<IShowPlayerEvent> _upcomingShows = new();

    public ShowPlayerStatus()
    {
        UpcomingShows = new ReadOnlyObservableCollection<IShowPlayerEvent>(_upcomingShows);
    }

    public PlaybackQueue PlayingQueue { get; } = new();

    public PlaybackQueue UpcomingQueue { get; } = new();

    public ReadOnlyObservableCollection<IShowPlayerEvent> UpcomingShows { get; }

    public ObservableCollection<CueListItem> CueList { get; } = new();

    [ObservableProperty]
    private PlayerMode _playerMode = PlayerMode.None;

    [ObservableProperty]
    private PlaybackState _playbackState = PlaybackState.Stopped;

    [ObservableProperty]
    private int _volumeLevel = 100;

    [ObservableProperty]
    private int _dimmingLevel = 100;

    [ObservableProperty]
    private bool _isMuted;

    [ObservableProperty]
    private bool _isStopped = true;

    [ObservableProperty]
    private bool _isPaused;

    [ObservableProperty]
    private StopOption? _pendingStopOption;

    [ObservableProperty]
    private int _statusChangeNumber;

    private IShowPlayerEvent _scheduledShow = ShowPlayerEvent.Empty;
    private IShowPlayerEvent _onDemandShow = ShowPlayerEvent.Empty;
    private IShowPlayerEvent _activeShow = ShowPlayerEvent.Empty;

    public IShowPlayerEvent ScheduledShow
    {
        get => _scheduledShow;
        set => SetShowEvent(ref _scheduledShow, value);
    }

    public IShowPlayerEvent OnDemandShow
    {
        get => _onDemandShow;
        set => SetShowEvent(ref _onDemandShow, value);
    }

    public IShowPlayerEvent ActiveShow
    {
        get => _activeShow;
        set => SetShowEvent(ref _activeShow, value);
    }

    /// <summary>Raises PropertyChanged for a value that did not change (a refused mode, so pickers snap back).</summary>
    public void Refresh(string propertyName) => OnPropertyChanged(propertyName);

    public void SetUpcomingShows(IEnumerable<IShowPlayerEvent> shows)
    {
        var list = shows.ToList();
        // Skips the refill when the new shows match the current ones item by item; ShowPlayerEvent
        // is a record, so fresh instances with equal values count as unchanged and raise no
        // collection events.
        if (list.SequenceEqual(_upcomingShows))
        {
            return;
        }

        // Clears and then re-adds one by one, so listeners see a Reset followed by one Add per
        // show.
        _upcomingShows.Clear();
        foreach (var show in list)
        {
            _upcomingShows.Add(show);
        }
    }

    private void SetShowEvent(ref IShowPlayerEvent field, IShowPlayerEvent? value, [System.Runtime.CompilerServices.CallerMemberName] string? propertyName = null)
    {
        // Null becomes the empty event first; a value equal to the stored one, such as null while
        // the field is already empty, raises nothing and leaves the counter alone.
        if (SetProperty(ref field, value ?? ShowPlayerEvent.Empty, propertyName))
        {
            StatusChangeNumber++;
        }
    }
}
