using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.DotNetShared;
using ZenriVel.Tray.AppConfig.WindowsViewModels;
using ZenriVel.UI;
using ZenriVel.UI.Services.Windows;
using Microsoft.Extensions.Logging;

namespace ZenriVel.Tray.SDCards;

/// <summary>
/// The view model used for writing SD cards.
/// </summary>
public partial class SDCardWriterViewModel : ViewModelBase, ICardWizard
{
    #region Fields

    /// <summary>
    /// The window service.
    /// </summary>
    private readonly IWindowService WindowService;

    /// <summary>
    /// The SD cards controller.
    /// </summary>
    private readonly ISDCardsController cardsController;

    /// <summary>
    /// The cancellation token source.
    /// </summary>
    private CancellationTokenSource? cancellationTokenSource;

    #endregion Fields

    #region Public Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="SDCardWriterViewModel"/> class.
    /// </summary>
    /// <param name="windowService">The window service.</param>
    /// <param name="cardsController">The SD cards controller.</param>
    public SDCardWriterViewModel(IWindowService windowService, ISDCardsController cardsController)
    {
        this.Heading = string.Empty;
        this.ErrorList = new ObservableCollection<string>();
        this.ButtonEnabled = true;
        this.StatusMessage = string.Empty;
        this.WindowService = windowService;
        this.cardsController = cardsController;

        this.cardsController.DrivesChanged += this.OnDrivesChanged;
    }

    #endregion Public Constructors

    /// <summary>
    /// Gets the error list.
    /// </summary>
    /// <value>The error list.</value>
    public ObservableCollection<string> ErrorList { get; }

    /// <summary>
    /// Gets or sets a value indicating whether the next step is enabled.
    /// </summary>
    /// <value>The is next enabled.</value>
    public bool IsNextEnabled { get; set; }

    #region Public Methods

    /// <summary>
    /// Start the process of writing the files.
    /// </summary>
    /// <returns>The command.</returns>
    [RelayCommand]
    private async Task CreateCards()
    {
        // ------------------------------------------------------------
        // Perform all the initialization...
        // ------------------------------------------------------------
        this.cancellationTokenSource?.Dispose();
        // A fresh source per run, so a cancel from an earlier run cannot leave the new token
        // already cancelled and stop this write before it starts.
        this.cancellationTokenSource = new CancellationTokenSource();

        // Old errors are cleared before writing so a failed earlier run is not shown beside the
        // new one.
        this.ErrorList.Clear();
        this.IsWriting = true;
        // The button stays disabled until the write returns, so a second run cannot start and
        // replace the token source while the first still uses it.
        this.ButtonEnabled = false;
        this.StatusMessage = "Writing SD Cards...";

        // ------------------------------------------------------------
        // Collect the distinct director numbers of the port assignments.
        // ------------------------------------------------------------
        var directorNumbers = (
            from p in this.cardsController.PortAssignments
            select p.DirectorNumber
        ).Distinct().OrderBy(n => n).ToArray();

        // The result is created before the branch, so when no write happens its error array is
        // still read below and gives the error list.
        var result = new RALLEREXResult();

        // Exactly one distinct director number is required. No assignments (zero) or several
        // directors (two or more) both take the message box path and write nothing.
        if (directorNumbers.Length == 1)
        {
            // ------------------------------------------------------------
            // A single director, so write the card.
            // ------------------------------------------------------------
            var progress = new Progress<int>(this.HandleProgress);
            // Progress created here reports through the context it was built on, so HandleProgress
            // updates PercentComplete there rather than on the writer's thread.
            await this.cardsController.WriteSingleSD(result, progress, this.cancellationTokenSource.Token);
        }
        else
        {
            // ------------------------------------------------------------
            // Mismatched.
            // ------------------------------------------------------------
            this.WindowService.ShowMessageBox(new MessageBoxOptions
            {
                Caption = AppStrings.Error,
                Message = "The port assignments do not appear to be valid.",
            });
            result.AddError("The port assignments do not appear to be valid."); // else the refusal reads as a success
        }

        // Reached only when the write returns or completes without throwing; a thrown exception
        // leaves IsWriting true and the button disabled.
        this.IsWriting = false;
        this.ButtonEnabled = true;

        // A cancelled run shows no status or errors, since a partial result would look like a
        // finished write.
        if (this.cancellationTokenSource.IsCancellationRequested)
        {
            this.ClearStatus();
        }
        else
        {
            // Errors are copied even when a write finished, and HasErrors, set by this call, picks
            // the status text.
            this.AssignErrorList(result.ErrorArray);
            this.StatusMessage = this.HasErrors
                ? Resource.CheckErrorsSD
                : AppStrings.SDWrittenSuccessfullyRestart;
        }
    }

    /// <summary>
    /// Confirms we can go to the <see cref="ICardWizard.OnNextStepAsync"/> wizard step?
    /// </summary>
    /// <returns>True iff the step succeeded.</returns>
    public Task<bool> OnNextStepAsync()
    {
        // This is the last page, so moving forward is always refused.
        return Task.FromResult(false);
    }

    /// <summary>
    /// Called when this instance is canceled.
    /// </summary>
    public void Cancel()
    {
        if (this.IsWriting)
        {
            // Cancel only requests the stop; the write may still be running when the message box
            // is shown, so the user is told to wait.
            this.cancellationTokenSource?.Cancel();
            this.WindowService.ShowMessageBox(new MessageBoxOptions
            {
                Caption = AppStrings.QueryAppStatus,
                Message = AppStrings.MsgWaitCancelWrite,
            });
        }

        // Runs whether or not a write was in progress, so leaving the page always clears the
        // status and errors.
        this.ClearStatus();
    }

    #endregion Public Methods

    #region Private Methods

    /// <summary>
    /// Clears the status information.
    /// </summary>
    private void ClearStatus()
    {
        this.StatusMessage = string.Empty;
        this.AssignErrorList(Enumerable.Empty<string>());
    }

    /// <summary>
    /// Assigns to the error list.
    /// Clears the existing contents before assigning.
    /// </summary>
    /// <param name="list">The list.</param>
    private void AssignErrorList(IEnumerable<string> list)
    {
        this.ErrorList.Clear();
        foreach (var s in list)
        {
            this.ErrorList.Add(s);
        }

        // HasErrors is derived only here, so it never disagrees with the list contents.
        this.HasErrors = this.ErrorList.Count > 0;
    }

    /// <summary>
    /// Called when [drives changed].
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void OnDrivesChanged(object sender, EventArgs e)
    {
        // During a write, drive changes must not wipe the status or errors of the run in progress.
        if (!this.IsWriting)
        {
            this.ClearStatus();
        }
    }

    #endregion Private Methods

    /// <summary>
    /// Gets or sets the heading.
    /// </summary>
    /// <value>The heading.</value>
    [ObservableProperty]
    private string heading = string.Empty;

    /// <summary>
    /// Gets or sets the percentage complete.
    /// </summary>
    /// <value>The percentage complete.</value>
    [ObservableProperty]
    private int percentComplete;

    /// <summary>
    /// Gets or sets a value indicating whether this instance is writing.
    /// </summary>
    /// <value><c>true</c> if this instance is writing; otherwise, <c>false</c>.</value>
    [ObservableProperty]
    private bool isWriting;

    /// <summary>
    /// Gets or sets a value indicating whether this instance has errors.
    /// </summary>
    /// <value><c>true</c> if this instance has errors; otherwise, <c>false</c>.</value>
    [ObservableProperty]
    private bool hasErrors;

    /// <summary>
    /// Gets or sets a value indicating whether the button is enabled.
    /// </summary>
    /// <value><c>true</c> if the button is enabled; otherwise, <c>false</c>.</value>
    [ObservableProperty]
    private bool buttonEnabled = true;

    /// <summary>
    /// Gets or sets the status message.
    /// </summary>
    /// <value>The status message.</value>
    [ObservableProperty]
    private string statusMessage = string.Empty;

    /// <summary>
    /// Called when the progress changes.
    /// </summary>
    /// <param name="progress">The progress.</param>
    private void HandleProgress(int progress)
        => this.PercentComplete = progress;
}
