using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.UI;

namespace ZenriVel.Tray.SDCards;

public partial class EditPlaylistViewModel : ZenriVel.Tray.Shows.EditPlaylistViewModel, ICardWizard {
    private readonly ZenriVel.UI.Services.Windows.IWindowService _windowService;
    private readonly ISDCardsController _cardsController;

    [ObservableProperty]
    bool isNextEnabled = false;


    public EditPlaylistViewModel(ZenriVel.UI.Services.Windows.IWindowService windowService, ZenriVel.UI.Services.App.IAppService appService, ZenriVel.UI.Services.Clipboard.IClipboardService clipboardService, ISDCardsController cardsController, ZenriVel.Tray.Shows.Playlist playlist) : base(windowService, appService, clipboardService, playlist) {
        _windowService = windowService;
        _cardsController = cardsController;
        IsNextEnabled = _cardsController.Playlist.Sequences.Count > 0; // edit mode starts with the stored sequences

        // Next becomes available only while the playlist holds at least one sequence, and is
        // re-evaluated on every add, remove or reset.
        _cardsController.Playlist.Sequences.CollectionChanged += (sender, e) => {
            IsNextEnabled = _cardsController.Playlist.Sequences.Count > 0;
        };
    }

    public Task<bool> OnNextStepAsync() {
        return Task.FromResult(true);
    }
}
