/*
 * Provides a card-wizard step where the user chooses how an SD-card show repeats and what plays
 * between shows. The constructor reads the initial choices from the cards controller. The boolean
 * flags act as two option groups, and OnNextStepAsync turns them back into one schedule type and
 * one between-shows value in a fixed order of priority. A handler on the controller's
 * PropertyChanged refreshes the derived properties and leaves round-robin when it becomes
 * unavailable.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.Tray.Models;
using ZenriVel.UI;
using ZenriVel.UI.Services.Windows;
using Resources = ZenriVel.UI.Properties.Resources;

namespace ZenriVel.Tray.SDCards;

public partial class ShowOptionsViewModel : ViewModelBase, ICardWizard
{
    [ObservableProperty]
    private RepeatOption? _selectedRepeatOption;

    [ObservableProperty]
    private bool _isNextEnabled = true;

    [ObservableProperty]
    private bool _playActionLoop = true;

    /// <summary>
    /// Changes to this flag refresh CanChooseBetweenShows, because that property is true only for
    /// Once or Interval.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanChooseBetweenShows))]
    private bool _playActionOnce;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanChooseBetweenShows))]
    private bool _playActionInterval;

    /// <summary>
    /// Choosing round-robin turns off start-sequence selection through CanSelectStartSeq.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(CanSelectStartSeq))]
    private bool _playActionRoundRobin;

    [ObservableProperty]
    private string? _startSequence;

    /// <summary>
    /// BetweenShowsOn maps to SDBetweenShows.Off, and BetweenShowsOff maps to
    /// SDBetweenShows.Continue, both here and in OnNextStepAsync.
    /// </summary>
    [ObservableProperty]
    private bool _betweenShowsOn;

    [ObservableProperty]
    private bool _betweenShowsOff = true;

    [ObservableProperty]
    private bool _betweenShowsFiller;

    [ObservableProperty]
    private string? _fillerSequence;
    private readonly IWindowService _windowService;
    private readonly ISDCardsController _cardsController;

    public ShowOptionsViewModel(IWindowService windowService, ISDCardsController cardsController)
    {
        _windowService = windowService;
        _cardsController = cardsController;
        // The first option is the fallback when no option matches the stored schedule type, so
        // RepeatOptions must not be empty.
        SelectedRepeatOption = cardsController.RepeatOptions[0];
        // Edit mode: start from the stored choices rather than the defaults.
        SelectedRepeatOption = cardsController.RepeatOptions.FirstOrDefault(o => o.ScheduleType == cardsController.ScheduleType) ?? SelectedRepeatOption;
        PlayActionRoundRobin = cardsController.ScheduleType == SDScheduleType.RoundRobin;
        PlayActionOnce = cardsController.ScheduleType == SDScheduleType.Once;
        // This flag is set whenever GetInterval returns a value for the stored schedule type, not
        // only for a single type.
        PlayActionInterval = RepeatOption.GetInterval(cardsController.ScheduleType) is not null;
        PlayActionLoop = cardsController.ScheduleType == SDScheduleType.Infinite;
        BetweenShowsFiller = cardsController.BetweenShows == SDBetweenShows.Filler;
        BetweenShowsOn = cardsController.BetweenShows == SDBetweenShows.Off;
        BetweenShowsOff = cardsController.BetweenShows == SDBetweenShows.Continue;
        StartSequence = cardsController.StartSequencePath;
        FillerSequence = cardsController.FillerSequencePath;
        _cardsController.PropertyChanged += (_, args) => //just to have only one event handler
        {
            switch (args.PropertyName)
            {
                case nameof(ISDCardsController.CanPlayRoundRobin):
                    OnPropertyChanged(nameof(CanPlayRoundRobin));
                    // If round-robin becomes unavailable while it is selected, the choice switches
                    // to looping so the step is not left with an option it cannot use.
                    if (!CanPlayRoundRobin && PlayActionRoundRobin) //if we're in the wrong state when this changes, change our state
                    {
                        PlayActionRoundRobin = false;
                        PlayActionLoop = true;
                    }
                    break;
                // Both the show and its sequences feed the summary text, so a change to either
                // raises a change for WhenThisShowPlays.
                case nameof(ISDCardsController.SelectedShowSequences):
                case nameof(ISDCardsController.SelectedShow):
                    OnPropertyChanged(nameof(WhenThisShowPlays));
                    break;
            }
        };
    }

    public bool CanPlayRoundRobin =>
        _cardsController.CanPlayRoundRobin;

    public bool CanSelectStartSeq =>
        !PlayActionRoundRobin;

    public bool CanChooseBetweenShows =>
        PlayActionOnce || PlayActionInterval;

    public RepeatOption[] RepeatOptions =>
        _cardsController.RepeatOptions;

    public string WhenThisShowPlays
    {
        get
        {
            // SelectedShow is assumed to be set for every play type. AutoPlay also inserts the
            // director description before the show name, and any unlisted play type uses the
            // generic text.
            return _cardsController.PlayType switch
            {
                SDPlayType.Trigger or SDPlayType.TriggerShowing => string.Format(
                    Resources.SDCardPlayTypeTrigger,
                    _cardsController.SelectedShow!.Name),
                SDPlayType.AutoPlay => string.Format(
                    Resources.SDCardPlayTypeAlways,
                    _cardsController.DirectorDescription,
                    _cardsController.SelectedShow!.Name),
                SDPlayType.Schedule => string.Format(
                    Resources.SDCardPlayTypeSchedule,
                    _cardsController.SelectedShow!.Name),
                _ => string.Format(
                    Resources.SDCardPlayTypeGeneric,
                    _cardsController.SelectedShow!.Name),
            };
        }
    }

    [RelayCommand]
    private void SelectStartSequence()
    {
        // If the dialog returns no path, the current start sequence is kept rather than cleared.
        var file = _windowService.ShowOpenFileDialog(false)
            .FirstOrDefault();
        if (file != null)
        {
            StartSequence = file;
        }
    }

    [RelayCommand]
    private void ClearStartSequence() =>
        StartSequence = null;

    [RelayCommand]
    private void SelectFillerSequence()
    {
        // As with the start sequence, an empty result from the dialog leaves the filler sequence
        // unchanged.
        var file = _windowService.ShowOpenFileDialog(false)
            .FirstOrDefault();
        if (file != null)
        {
            FillerSequence = file;
        }
    }

    [RelayCommand]
    private void ClearFillerSequence()
    {
        FillerSequence = null;
    }

    public Task<bool> OnNextStepAsync()
    {
        // The checks run in priority order: round-robin, then once, then interval, then infinite.
        // For example, if both PlayActionOnce and PlayActionInterval are true, Once is the one
        // stored.
        if (PlayActionRoundRobin)
        {
            _cardsController.ScheduleType = SDScheduleType.RoundRobin;
        }
        else if (PlayActionOnce)
        {
            _cardsController.ScheduleType = SDScheduleType.Once;
        }
        else if (PlayActionInterval)
        {
            // With no repeat option selected, the first option's schedule type is used.
            var selected = SelectedRepeatOption ?? _cardsController.RepeatOptions[0];
            _cardsController.ScheduleType = selected.ScheduleType;
        }
        else
        {
            _cardsController.ScheduleType = SDScheduleType.Infinite;
        }

        // Filler is checked before BetweenShowsOn, and Continue is used when neither flag is set.
        if (BetweenShowsFiller)
        {
            _cardsController.BetweenShows = SDBetweenShows.Filler;
        }
        else if (BetweenShowsOn)
        {
            _cardsController.BetweenShows = SDBetweenShows.Off;
        }
        else
        {
            _cardsController.BetweenShows = SDBetweenShows.Continue;
        }
        // Both paths are copied even when null, so clearing a sequence here also clears it on the
        // controller.
        _cardsController.FillerSequencePath = FillerSequence;
        _cardsController.StartSequencePath = StartSequence;
        // The step never refuses to advance, because the result is always true.
        return Task.FromResult(true);
    }
}
