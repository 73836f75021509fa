using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using ZenriVel.Tray.SDCards;
using ZenriVel.UI;
using ZenriVel.UI.Services.Windows;
using Res = ZenriVel.UI.Properties.Resources;

namespace ZenriVel.Tray.SDCards;

/// <summary>
/// Model for choosing the show.  The available shows will be those
/// that exist for existing shows, and all shows for new shows.
/// </summary>
public partial class SelectShowViewModel : ViewModelBase, ICardWizard
{
	/// <summary>
	/// Backing field for the <see cref="CardShows"/> property.
	/// </summary>
	private readonly ObservableCollection<SDCardShow> _cardShows;

	/// <summary>
	/// Provides accesses to windows for the application.
	/// </summary>
	private readonly IWindowService _windowService;
	
	/// <summary>
	/// Provides access to SD Card data for the current drive.
	/// </summary>
	private readonly ISDCardsController _cardsController;
	
	/// <summary>
	/// Gets and sets a message to display when no shows are available.
	/// </summary>
	[ObservablePropertyAttribute]
	private string _noShowsMessage;
	
	/// <summary>
	/// Gets and sets a value indicating whether it is OK to go forward
	/// to the next step.
	/// </summary>
	[ObservablePropertyAttribute]
	private bool _isNextEnabled;

	/// <summary>
	/// Initializes a new instance of the <see cref="SelectShowViewModel"/>
	/// class.
	/// </summary>
	/// <param name="windowService">
	/// Provides accesses to windows for the application.
	/// </param>
	/// <param name="cardsController">
	/// Provides access to SD Card data for the current drive.
	/// </param>
	public SelectShowViewModel(
		IWindowService windowService,
		ISDCardsController cardsController)
	{
		_noShowsMessage = string.Empty;
		_cardShows = new();
		_windowService = windowService;
		_cardsController = cardsController;

		// Fills the list before the handlers are attached, so the page shows the controller's
		// current state even if the controller never raises an event later.
		UpdateFromController();
		
		_cardsController.PropertyChanged += ControllerPropertyChanged;
		
		// handle the CardShowListUpdated separately from the
		// property, so that the update will always be done.
		_cardsController.CardShowListUpdated += Controller_CardShowListUpdated;
	}

	/// <summary>
	/// Updates the shows list when updated on the card controller.
	/// </summary>
	/// <param name="sender">
	/// Ignored.
	/// </param>
	/// <param name="e">
	/// Ignored.
	/// </param>
	private void Controller_CardShowListUpdated(
		object? sender,
		EventArgs e)
	{
		UpdateFromController();
	}

	/// <summary>
	/// Handles updates from the card controller.
	/// </summary>
	/// <param name="sender">
	/// Ignored.
	/// </param>
	/// <param name="e">
	/// A description of the event that occurred.
	/// </param>
	private void ControllerPropertyChanged(
		object? sender,
		PropertyChangedEventArgs e)
	{
		// Only a change to SelectedShow rebuilds the list. A change to IsNewShow alone does not
		// refilter until the show list or the selection changes.
		if (e.PropertyName == nameof(_cardsController.SelectedShow))
		{
			UpdateFromController();
		}
	}

	/// <summary>
	/// Gets the shows available on the card.
	/// </summary>
	public ObservableCollection<SDCardShow> CardShows => 
		_cardShows;

	/// <summary>
	/// Set the show with the shows path after the user
	/// has pressed Next.
	/// </summary>
	public async Task<bool> OnNextStepAsync()
	{
		// Save on the model the chosen show, or show a message and return
		// false if there is a problem.
		var cardShow = CardShows.FirstOrDefault(s => s.IsSelected);
        // This happens when the list is empty, which is the case where NoShowsMessage is shown
        // instead of a list. No message is raised, and the wizard stays on this step.
        if (cardShow is null)
        {
            return false;
        }

        try
        {
            // The selection is applied to the controller before the overwrite question. If the
            // user cancels, the controller keeps the new selection, and this step returns false.
            await _cardsController.SetSelectedShowAsync(cardShow);
        }
        catch (Exception e)
        {
            _windowService.ShowMessageBox(new MessageBoxOptions {
                Caption = "Error",
                Message =
                    $"Error adding show {cardShow.Name} to SD card:\n{e.Message}"
            });
            // Returning false keeps the wizard on this step after the error is shown.
            return false;
        }
        
        // if the show exists, warn the user.
        if (_cardsController.IsNewShow &&
            _cardsController.SelectedShow!.Exists &&
            _windowService.ShowMessageBox(new MessageBoxOptions {
                Caption = Res.SDCardShowAlreadyExistsTitle,
                Message = string.Format(Res.SDCardShowAlreadyExistsMessage,
                    _cardsController.SelectedShow.Name),
                Buttons = MessageBoxButton.OKCancel
            }) != MessageBoxResult.OK)
        {
            // Anything other than OK, such as closing the box, counts as a cancel and keeps the
            // user on this step.
            return false;
        }

        // otherwise, this step is complete.
        return true;
    }

	/// <summary>
	/// Update this model after the controller has changed state.
	/// </summary>
	private void UpdateFromController()
	{
		// update the shows list
		CardShows.Clear();

		// show all shows if this is a new show, otherwise only
		// show shows that already exist.
		if (_cardsController.IsNewShow)
		{
			// For a new show, every show is offered, including ones already on the card. Picking
			// one of those leads to the overwrite question in OnNextStepAsync.
			foreach (var s in _cardsController.CardShows)
			{
				CardShows.Add(s);
			}
		}
		else
		{
			foreach (var s in _cardsController.CardShows)
			{
				if (s.Exists)
				{
					CardShows.Add(s);
				}
			}
		}

		// default the selection to the first show
		// if there is not already a selection
		if (CardShows.Count > 0 && !CardShows.Any(s => s.IsSelected))
		{
			// Any existing selection is kept. For example, if the second show is already selected,
			// the first one is not marked as well.
			CardShows[0].IsSelected = true;
		}
		
		// update no-shows-message and next access
		IsNextEnabled = CardShows.Any(s => s.IsSelected);
		// When the list is empty, IsNextEnabled becomes false and this message is shown instead of
		// the list.
		NoShowsMessage = 
			CardShows.Count > 0 ? string.Empty : Res.SDCardNoShows;
	}
}
