using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.UI;
using ZenriVel.UI.Properties;
using ZenriVel.UI.Services.Windows;
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace ZenriVel.Tray.SDCards;

#if SUPPORTSDCARDS

public partial class SelectPlayTimeViewModel : ViewModelBase, ICardWizard
{
    [ObservableProperty]
    private bool isNextEnabled = true;

    [ObservableProperty]
    private bool playWhenHasPower = true;

    [ObservableProperty]
    private bool playWhenScheduled;

    [ObservableProperty]
    private bool playWhenTriggered;

    [ObservableProperty]
    private string triggerNumber = string.Empty;

    [ObservableProperty]
    private string playTitle = string.Empty;

    [ObservableProperty]
    private TimeSpan newStartTime;

    [ObservableProperty]
    private TimeSpan newEndTime;
    private readonly IWindowService windowService;
    private readonly ISDCardsController cardsController;

    [ObservableProperty]
    private int triggerTypeIndex;
    private bool selectAll;

    public SelectPlayTimeViewModel(IWindowService windowService, ISDCardsController cardsController)
    {
        this.windowService = windowService;
        this.cardsController = cardsController;
        cardsController.PropertyChanged += Controller_PropertyChanged;
        cardsController.ScheduleSelectionChanged += CardsController_ScheduleSelectionChanged;
        InitControls();
        // Edit mode: start from the stored play type rather than the defaults.
        PlayWhenScheduled = cardsController.PlayType == SDPlayType.OnSchedule;
        PlayWhenTriggered = cardsController.PlayType is SDPlayType.OnTrigger or SDPlayType.OnTriggerAndPower;
        PlayWhenHasPower = !PlayWhenScheduled && !PlayWhenTriggered;
        TriggerTypeIndex = cardsController.PlayType == SDPlayType.OnTriggerAndPower ? 1 : 0;
    }

    private void CardsController_ScheduleSelectionChanged(object? sender, EventArgs e)
    {
        var selectedCount = 0;
        DaySchedule? selection = null;
        foreach (var d in cardsController.Schedule)
        {
            if (d is { IsSelected :true, IsValid : true })
            {
                selectedCount++;
                selection = d;
            }
        }

        if (selectedCount == 1 && selection != null)
        {
            NewStartTime = selection.StartTime;
            NewEndTime = selection.EndTime;
        }
    }

    private void Controller_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case nameof(ISDCardsController.Schedule):
                OnPropertyChanged(nameof(Schedule));
                if (!CanHaveSchedule && PlayWhenScheduled)
                {
                    PlayWhenScheduled = false;
                    PlayWhenHasPower = true;
                }
                break;
            case nameof(ISDCardsController.CanHaveTrigger):
                OnPropertyChanged(nameof(CanHaveTrigger));
                if (!CanHaveTrigger && PlayWhenTriggered)
                {
                    PlayWhenTriggered = false;
                    PlayWhenHasPower = true;
                }
                break;
            case nameof(ISDCardsController.SelectedShow):
                InitControls();
                break;
            case nameof(ISDCardsController.DirectorDescription):
                OnPropertyChanged(nameof(HasPowerText));
                break;
        }
    }

    public DaySchedule[] Schedule => cardsController.Schedule;

    public string HasPowerText => string.Format(Resources.SDCardHasPower, cardsController.DirectorDescription);

    public bool CanHaveSchedule => cardsController.CanHaveSchedule;
    public bool CanHaveTrigger => cardsController.CanHaveTrigger;

    public bool SelectAll
    {
        get => selectAll;
        set
        {
            if (SetProperty(ref selectAll, value)) cardsController.SetAllSelectedDays(value);
        }
    }

    public Task<bool> OnNextStepAsync()
    {
        if (PlayWhenScheduled && CanHaveSchedule)
        {
            // at least one day must be scheduled to play.  Check to see that there's at least one day scheduled.
            if (Schedule.Count(d => d.IsValid) == 0)
            {
                windowService.ShowMessageBox(new MessageBoxOptions
                {
                    Caption = Resources.ScheduleTitle,
                    Message = Resources.SDCardNoSchedule
                });
                return Task.FromResult(false);
            }

            cardsController.PlayType = SDPlayType.OnSchedule;
        }
        else if (PlayWhenTriggered && CanHaveTrigger)
            cardsController.PlayType = TriggerTypeIndex == 1 ? SDPlayType.OnTriggerAndPower : SDPlayType.OnTrigger;
        else
            cardsController.PlayType = SDPlayType.OnPower;

        try
        {
            cardsController.UpdatePortAssignments(null, CancellationToken.None);
        }
        catch (Exception e)
        {
            windowService.ShowMessageBox(new MessageBoxOptions { Caption = Resources.Error, Message = Resources.CannotWritetoSDCard+e.Message });
            return Task.FromResult(false);
        }
        return Task.FromResult(true);
    }

    [RelayCommand]
    private void EditSelectedDays()
    {
        var selectedCount = 0;
        foreach (var item in Schedule)
        {
            if (item.IsSelected)
            {
                item.StartTime = NewStartTime;
                item.EndTime = NewEndTime;
                selectedCount++;
            }
        }
        if (selectedCount == 0)
        {
            windowService.ShowMessageBox(new MessageBoxOptions
            {
                Caption = Resources.EditSchedule, Message = Resources.SDCardNoDaysSelected
            });
        }
    }

    [RelayCommand]
    private void ClearSelectedDays()
    {
        foreach (var item in Schedule)
        {
            if (item.IsSelected)
            {
                item.StartTime = TimeSpan.Zero;
                item.EndTime = TimeSpan.Zero;
            }
        }
    }

    private void InitControls()
    {
        TriggerNumber = $"Trigger {cardsController.SelectedShow.Number}:";
        PlayTitle = string.Format(Resources.SDCardPlayTitle, cardsController.SelectedShow.Name);
    }
}
#endif
