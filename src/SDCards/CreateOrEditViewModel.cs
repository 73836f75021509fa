/*
 * Wizard step that chooses between creating a new card and editing one. It starts with the
 * new-card option selected. On advancing, it copies that choice to the shared cards controller and
 * asks the controller to reset its show.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Runtime.CompilerServices;
using CommunityToolkit.Mvvm.Messaging;

namespace ZenriVel.Tray.SDCards;

public partial class CreateOrEditViewModel : ZenriVel.UI.ViewModelBase, ICardWizard {
    private readonly ZenriVel.UI.Services.Windows.IWindowService _windowService;
    private readonly ISDCardsController _cardsController;

    [ObservableProperty]
    bool isNextEnabled = true;

    public CreateOrEditViewModel(ZenriVel.UI.Services.Windows.IWindowService windowService, ISDCardsController cardsController) : base() {
        _windowService = windowService;
        _cardsController = cardsController;

        // Overrides the field's false default, so the new-card option is selected when the step
        // first appears.
        CardNew = true;
    }

    /// <summary>
    /// IsNewShow is written before ResetShow is called. The step never refuses to advance, because
    /// it returns an already completed true.
    /// </summary>
    public Task<bool> OnNextStepAsync() {
        _cardsController.IsNewShow = CardNew;
        _cardsController.ResetShow();

        return Task.FromResult(true);
    }

    [ObservableProperty]
    bool cardNew = false;

    [ObservableProperty]
    bool cardEdit = false;
}
