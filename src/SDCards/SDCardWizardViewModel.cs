using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Clipboard;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.SDCards;

/// <summary>
/// The SD-card wizard: creates the pages in their order and moves through them with Next, Back
/// and Cancel. Every page shares one <see cref="ISDCardsController"/>.
/// </summary>
/// <remarks>
/// A page is created when it is first entered, so it reads the controller state that the earlier
/// steps made (the play-time page needs the chosen show). The show choice and the pages after it
/// are created again once a new show session starts (new or edit chosen); the pages after the show
/// choice also when another show slot is chosen, or a show on the card is read again for editing.
/// </remarks>
public sealed partial class SDCardWizardViewModel : ViewModelBase
{
    /// <summary>
    /// One step of the wizard: the page type and how to create it.
    /// </summary>
    private sealed record Step(Type PageType, Func<ICardWizard> Create);

    private readonly ISDCardsController _cardsController;
    private readonly IReadOnlyList<Step> _steps;
    private readonly ICardWizard?[] _pages;
    private readonly int _selectShowStep;

    private DeviceChangeViewModel? _deviceChangePage;
    private INotifyPropertyChanged? _watchedPage;
    private SDCardShow? _pagesBuiltForShow;
    private int _stepIndex;

    /// <summary>
    /// The page shown.
    /// </summary>
    [ObservableProperty]
    private ICardWizard _currentPage;

    /// <summary>
    /// The 1-based number of the step shown.
    /// </summary>
    [ObservableProperty]
    private int _stepNumber;

    /// <summary>
    /// True while the card-removed page is shown.
    /// </summary>
    [ObservableProperty]
    private bool _isDeviceChanged;

    /// <summary>
    /// Creates the wizard on its first page.
    /// </summary>
    public SDCardWizardViewModel(IWindowService windowService, IAppService appService, IClipboardService clipboardService, ISDCardsController cardsController)
    {
        _cardsController = cardsController;

        _steps =
        [
            new(typeof(SelectCardViewModel), () => new SelectCardViewModel(windowService, cardsController)),
            new(typeof(CreateOrEditViewModel), () => new CreateOrEditViewModel(windowService, cardsController)),
            new(typeof(SelectShowViewModel), () => new SelectShowViewModel(windowService, cardsController)),
            new(typeof(SelectDeviceViewModel), () => new SelectDeviceViewModel(windowService, cardsController)),
            new(typeof(NumberOfPortsViewModel), () => new NumberOfPortsViewModel(windowService, cardsController)),
            new(typeof(EditPlaylistViewModel), () => new EditPlaylistViewModel(windowService, appService, clipboardService, cardsController, cardsController.Playlist)),
#if SUPPORTSDCARDS
            new(typeof(SelectPlayTimeViewModel), () => new SelectPlayTimeViewModel(windowService, cardsController)),
#endif
            new(typeof(ShowOptionsViewModel), () => new ShowOptionsViewModel(windowService, cardsController)),
            new(typeof(AssignPortsViewModel), () => new AssignPortsViewModel(windowService, cardsController)),
            new(typeof(FinalOptionsViewModel), () => new FinalOptionsViewModel(windowService, cardsController)),
            new(typeof(SDCardWriterViewModel), () => new SDCardWriterViewModel(windowService, cardsController)),
        ];
        _pages = new ICardWizard?[_steps.Count];
        _selectShowStep = IndexOf(typeof(SelectShowViewModel));

        _currentPage = GetPage(0);
        OnCurrentPageChanged(_currentPage);
        _stepNumber = 1;

        _cardsController.DrivesChanged += OnDrivesChanged;
    }

    /// <summary>
    /// The number of steps.
    /// </summary>
    public int StepCount => _steps.Count;

    /// <summary>
    /// Whether Next may be pressed: the page allows it and a later step exists.
    /// </summary>
    public bool CanGoNext => !IsDeviceChanged && CurrentPage.IsNextEnabled && NextStepIndex(_stepIndex) is not null;

    /// <summary>
    /// Whether Back may be pressed: there is an earlier step and no card is being written.
    /// </summary>
    public bool CanGoBack => (IsDeviceChanged || _stepIndex > 0) && !IsWriting;

    private bool IsWriting => CurrentPage is SDCardWriterViewModel { IsWriting: true };

    /// <summary>
    /// Completes the page (its <see cref="ICardWizard.OnNextStepAsync"/>) and, when it agrees, moves to the next step.
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanGoNext))]
    private async Task NextAsync()
    {
        var page = CurrentPage;
        if (!await page.OnNextStepAsync())
            return;

        // The card may have been removed while the page worked.
        if (!ReferenceEquals(page, CurrentPage) || IsDeviceChanged)
            return;

        if (page is CreateOrEditViewModel)
        {
            // ResetShow ran: the show choice and the pages after it must read the fresh state.
            DiscardPagesAfter(_selectShowStep - 1);
            _pagesBuiltForShow = null;
        }
        else if (page is SelectShowViewModel)
        {
            // Editing reads the stored show again, so pages holding earlier choices are stale.
            if (!_cardsController.IsNewShow || !ReferenceEquals(_pagesBuiltForShow, _cardsController.SelectedShow))
                DiscardPagesAfter(_selectShowStep);
            _pagesBuiltForShow = _cardsController.SelectedShow;
        }

        if (NextStepIndex(_stepIndex) is int next)
            GoTo(next);
    }

    /// <summary>
    /// Goes back one step (to the first one from the card-removed page).
    /// </summary>
    [RelayCommand(CanExecute = nameof(CanGoBack))]
    private void Back()
    {
        if (IsDeviceChanged)
        {
            GoTo(0);
            return;
        }

        LeaveWriter();
        GoTo(Math.Max(_stepIndex - 1, 0));
    }

    /// <summary>
    /// Stops a write in progress; otherwise goes back to the first step.
    /// </summary>
    [RelayCommand]
    private void Cancel()
    {
        if (CurrentPage is SDCardWriterViewModel { IsWriting: true } writer)
        {
            // Stop the write first; the page stays until the write has returned.
            writer.Cancel();
            return;
        }

        LeaveWriter();
        GoTo(0);
    }

    /// <inheritdoc/>
    public override void Cleanup()
    {
        _cardsController.DrivesChanged -= OnDrivesChanged;
        WatchPage(null);
        for (int i = 0; i < _pages.Length; i++)
        {
            (_pages[i] as ViewModelBase)?.Cleanup();
            _pages[i] = null;
        }
        _deviceChangePage?.Cleanup();
        base.Cleanup();
    }

    /// <summary>
    /// Shows the step, creating its page if needed.
    /// </summary>
    private void GoTo(int stepIndex)
    {
        _stepIndex = stepIndex;
        IsDeviceChanged = false;
        CurrentPage = GetPage(stepIndex);
        StepNumber = stepIndex + 1;
        RefreshCommands();
    }

    private ICardWizard GetPage(int stepIndex) => _pages[stepIndex] ??= _steps[stepIndex].Create();

    private int IndexOf(Type pageType)
    {
        for (int i = 0; i < _steps.Count; i++)
        {
            if (_steps[i].PageType == pageType)
                return i;
        }
        throw new InvalidOperationException($"The wizard has no {pageType.Name} step.");
    }

    private int? NextStepIndex(int stepIndex) => stepIndex + 1 < _steps.Count ? stepIndex + 1 : null;

    private void DiscardPagesAfter(int stepIndex)
    {
        for (int i = stepIndex + 1; i < _pages.Length; i++)
        {
            (_pages[i] as ViewModelBase)?.Cleanup();
            _pages[i] = null;
        }
    }

    /// <summary>
    /// Leaving the writer clears its status (and stops a write still running).
    /// </summary>
    private void LeaveWriter()
    {
        if (CurrentPage is SDCardWriterViewModel writer)
            writer.Cancel();
    }

    partial void OnCurrentPageChanged(ICardWizard value)
    {
        WatchPage(value as INotifyPropertyChanged);
    }

    private void WatchPage(INotifyPropertyChanged? page)
    {
        if (_watchedPage is not null)
            _watchedPage.PropertyChanged -= OnPagePropertyChanged;
        _watchedPage = page;
        if (_watchedPage is not null)
            _watchedPage.PropertyChanged += OnPagePropertyChanged;
    }

    private void OnPagePropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName is nameof(ICardWizard.IsNextEnabled) or nameof(SDCardWriterViewModel.IsWriting) or null or "")
        {
            RefreshCommands();
            if (e.PropertyName is nameof(SDCardWriterViewModel.IsWriting))
                CheckSelectedDrive();
        }
    }

    private void RefreshCommands()
    {
        OnPropertyChanged(nameof(CanGoNext));
        OnPropertyChanged(nameof(CanGoBack));
        NextCommand.NotifyCanExecuteChanged();
        BackCommand.NotifyCanExecuteChanged();
    }

    private void OnDrivesChanged(object? sender, EventArgs e) => CheckSelectedDrive();

    /// <summary>
    /// Shows the card-removed page when the card chosen on the first step is gone (not during a write).
    /// </summary>
    private void CheckSelectedDrive()
    {
        if (IsDeviceChanged || _stepIndex == 0 || IsWriting)
            return;

        var path = _cardsController.SelectedDrivePath;
        if (path is null || _cardsController.RemovableDrives.Any(d => string.Equals(d.RootPath, path, StringComparison.Ordinal)))
            return;

        LeaveWriter();
        IsDeviceChanged = true;
        CurrentPage = _deviceChangePage ??= new DeviceChangeViewModel();
        RefreshCommands();
    }
}
