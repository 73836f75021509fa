/*
 * Runs a verification pass over one show on a background task and presents its outcome. Results
 * arrive through the verifier's ResultAdded event and are queued onto the UI dispatcher, progress
 * reports update VerifyProgress, and the warning and error counters are recomputed from the result
 * list. CanCheck and IsRunning flip for the length of a run, and Cancel signals a token source
 * that exists only while a run is in progress.
 */
using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ValsaTo.Models;
using ZenriVel.UI;
using ZenriVel.UI.Threading;

namespace ZenriVel.Tray.Shows;

public partial class VerifyViewModel : ViewModelBase
{
    private readonly IShowsController _showsController;
    private readonly Show _show;
    private readonly ObservableCollection<VResult> _results;

    [ObservableProperty] int checksPerformed;
    [ObservableProperty] int errorsDetected;
    [ObservableProperty] int warningsDetected;
    [ObservableProperty] bool canCheck;
    [ObservableProperty] bool isRunning;
    [ObservableProperty] int verifyProgress;

    private CancellationTokenSource? _cancellationTokenSource;

    public VerifyViewModel(IShowsController showsController, Show show)
    {
        _results = new ObservableCollection<VResult>();
        CanCheck = true;
        _showsController = showsController;
        _show = show;
    }

    public Show Show => _show;
    public ObservableCollection<VResult> Results => _results;

    [RelayCommand]
    async Task RunChecksAsync()
    {
        ChecksPerformed = 0;
        ErrorsDetected = 0;
        WarningsDetected = 0;
        CanCheck = false;
        IsRunning = true;

        Results.Clear();
        var verifier = new Verifier(Show);
        var progress = new Progress<int>();

        _cancellationTokenSource = new CancellationTokenSource();

        // Handlers are attached before the checks start and detached after they finish, so only
        // this run's reports reach them.
        verifier.ResultAdded += VerifierOnResultAdded;
        progress.ProgressChanged += ProgressOnProgressChanged;

        await Task.Run(() =>
        {
            verifier.PerformChecks(progress, _cancellationTokenSource.Token);
        });


        verifier.ResultAdded -= VerifierOnResultAdded;
        progress.ProgressChanged -= ProgressOnProgressChanged;

        ChecksPerformed = verifier.ChecksPerformed;

        // Clearing the field after disposal makes Cancel a no-op between runs.
        _cancellationTokenSource.Dispose();
        _cancellationTokenSource = null;
        IsRunning = false;
        CanCheck = true;
    }

    [RelayCommand]
    private void Cancel()
    {
        _cancellationTokenSource?.Cancel();
    }

    private void ProgressOnProgressChanged(object? sender, int e)
    {
        VerifyProgress = e;
    }

    private void VerifierOnResultAdded(object? sender, VResult e)
    {
        // ResultAdded is raised from the background task, so the collection and counters bound to
        // the UI are changed on the dispatcher instead.
        UIDispatcher.QueueAction(() =>
        {
            Results.Add(e);
            switch ( e.Severity )
            {
                case ResultSeverity.Warning:
                    // Counts are recomputed from Results: with two warnings already listed, a
                    // third sets WarningsDetected to 3, and other severities change neither
                    // counter.
                    WarningsDetected = Results.Count(r => r.Severity == ResultSeverity.Warning);
                    break;
                case ResultSeverity.Error:
                    ErrorsDetected = Results.Count(r => r.Severity == ResultSeverity.Error);
                    break;
            }
        }, UIDispatcherPriority.Render);
    }
}
