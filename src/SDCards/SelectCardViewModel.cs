using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using ZenriVel.UI;
using ZenriVel.UI.Properties;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.SDCards;

/// <summary>
/// The WizardPage for selecting an SD card.
/// </summary>
public partial class SelectCardViewModel : ViewModelBase, ICardWizard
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
    /// The cached number of drives to prevent duplicate "Please select..." text.
    /// </summary>
    private int cachedCount = -1;

    #endregion Fields

    #region Public Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="SelectCardViewModel"/> class.
    /// </summary>
    /// <param name="windowService">The window service.</param>
    /// <param name="cardsController">The SD cards controller.</param>
    public SelectCardViewModel(IWindowService windowService, ISDCardsController cardsController)
    {
        this.SelectCardText = string.Empty;
        this.WindowService = windowService;
        this.cardsController = cardsController;

        this.cardsController.DrivesChanged += this.OnDrivesChanged;
        // Sets the text at once, since the drives event may not fire before the page is shown.
        this.UpdateText();
    }

    #endregion Public Constructors

    #region Public Properties

    /// <summary>
    /// Gets the removable drives.
    /// </summary>
    /// <value>The removable drives.</value>
    public ObservableCollection<DriveItem> RemovableDrives => this.cardsController.RemovableDrives;

    #endregion Public Properties

    #region Event Handlers

    /// <summary>
    /// Called when the drives change.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void OnDrivesChanged(object sender, EventArgs e)
    {
        // ------------------------------------------------------------
        // Only update the text when the number of drives has changed.
        // ------------------------------------------------------------
        var count = this.RemovableDrives.Count;
        // cachedCount starts at -1, so the first event always updates even when the drive count
        // equals the one seen in the constructor, which never sets the cache.
        if (count != this.cachedCount)
        {
            this.cachedCount = count;
            // Selection changes that keep the count the same do not pass this check; IsNextEnabled
            // is recomputed for them below.
            this.UpdateText();
        }
        // A changed choice of drive keeps the count, so Next is checked on every change.
        this.IsNextEnabled = this.RemovableDrives.Any(d => d.IsSelected);
    }

    #endregion Event Handlers

    #region Private Methods

    /// <summary>
    /// Updates the text.
    /// </summary>
    private void UpdateText()
    {
        // Zero drives asks the user to insert a card; one or more asks the user to pick one.
        this.SelectCardText = this.RemovableDrives.Count == 0
            ? Resources.SDCardInsert
            : Resources.SDCardSelect;

        this.HasDrives = this.RemovableDrives.Any();
        this.IsNextEnabled = this.RemovableDrives.Any(d => d.IsSelected);
    }

    #endregion Private Methods

    /// <summary>
    /// Confirms we can go to the <see cref="ICardWizard.OnNextStepAsync()"/> wizard step?
    /// </summary>
    /// <returns>True iff the step succeeded.</returns>
    public Task<bool> OnNextStepAsync()
    {
        // The controller refreshes the selected path before the check, so the next page writes to
        // the drive selected now.
        this.cardsController.UpdateSelectedDrivePath(); // Keep the path updated!
        // Moving on is refused when no drive is selected, even if Next was enabled.
        return Task.FromResult(this.RemovableDrives.Any(d => d.IsSelected));
    }

    /// <summary>
    /// Gets or sets a value indicating whether[is next enabled].
    /// </summary>
    /// <value><c>true</c> if [is next enabled]; otherwise, <c>false</c>.</value>
    [ObservableProperty]
    private bool isNextEnabled;

    /// <summary>
    /// Gets or sets a value indicating whether this instance has drives.
    /// </summary>
    /// <value><c>true</c> if this instance has drives; otherwise, <c>false</c>.</value>
    [ObservableProperty]
    private bool hasDrives;

    /// <summary>
    /// Gets or sets the select card text.
    /// </summary>
    /// <value>The select card text.</value>
    [ObservableProperty]
    private string selectCardText;
}
