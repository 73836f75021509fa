using CommunityToolkit.Mvvm.ComponentModel;
using ZenriVel.UI;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.SDCards;

/// <summary>
/// The view model used for selecting the kind of device.
/// </summary>
public partial class SelectDeviceViewModel : ViewModelBase, ICardWizard
{
    /// <summary>
    /// The window service.
    /// </summary>
    private readonly IWindowService WindowService;

    /// <summary>
    /// The SD cards controller.
    /// </summary>
    private readonly ISDCardsController cardsController;

    /// <summary>
    /// Initializes a new instance of the <see cref="SelectDeviceViewModel" /> class.
    /// </summary>
    /// <param name="windowService">The window service.</param>
    /// <param name="cardsController">The SD cards controller.</param>
    public SelectDeviceViewModel(IWindowService windowService, ISDCardsController cardsController)
    {
        this.IsNextEnabled = true;
        this.WindowService = windowService;
        this.cardsController = cardsController;

        // Any kind other than MiniDirector shows as the Mp3 choice, so exactly one of the two
        // flags starts true.
        this.IsMiniDirector = this.cardsController.DirectorKind == DirectorKind.MiniDirector;
        this.IsMp3Director = this.cardsController.DirectorKind != DirectorKind.MiniDirector;
    }

    /// <summary>
    /// Confirms we can go to the <see cref="ICardWizard.OnNextStepAsync()"/> wizard step?
    /// </summary>
    /// <returns>True iff the step succeeded.</returns>
    public Task<bool> OnNextStepAsync()
    {
        // Only two kinds are written back: Mp3MediaPlayer when the Mp3 flag is set, otherwise
        // MiniDirector. Any other starting kind becomes Mp3MediaPlayer.
        this.cardsController.DirectorKind = this.IsMp3Director
            ? DirectorKind.Mp3MediaPlayer
            : DirectorKind.MiniDirector;
        // This page has no invalid state, so moving forward always succeeds.
        return Task.FromResult(true);
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is next enabled.
    /// </summary>
    /// <value>
    /// <c>true</c> if this instance is next enabled; otherwise, <c>false</c>.
    /// </value>
    [ObservableProperty]
    private bool isNextEnabled;

    /// <summary>
    /// Gets or sets a value indicating whether this instance is mini director.
    /// </summary>
    /// <value><c>true</c> if this instance is mini director; otherwise, <c>false</c>.</value>
    [ObservableProperty]
    private bool isMiniDirector;

    /// <summary>
    /// Gets or sets a value indicating whether this instance is mp3 director.
    /// </summary>
    /// <value><c>true</c> if this instance is mp3 director; otherwise, <c>false</c>.</value>
    [ObservableProperty]
    private bool isMp3Director;
}
