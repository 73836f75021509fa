using System.ComponentModel;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using ZenriVel.UI;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.SDCards;

/// <summary>
/// ViewModel for the <see cref="NumberOfPortsView"/>.
/// </summary>
public partial class NumberOfPortsViewModel : ViewModelBase, ICardWizard
{
	#region Fields

	private readonly IWindowService windowService;
	private readonly ISDCardsController sdCardController;

	#endregion

	#region Observable Properties

	/// <summary>
	/// Gets/sets whether this is a Director One.
	/// </summary>
	public bool IsOne
	{
		get => sdCardController.FirstDirectorPortCount is 1;
		set
		{
			// Only a true value changes the count, so the radio-button group can clear this option
			// without wiping the choice. Setting the same count again does nothing.
			if ( value && sdCardController.FirstDirectorPortCount is not 1 )
			{
				sdCardController.FirstDirectorPortCount = 1;

				// This view model does not listen for the count's change, so it notifies
				// its own property and refreshes the dependent state.
				OnPropertyChanged();
				UpdateProperties();
			}
		}
	}

	[ObservableProperty]
	private bool canHaveFour;

	/// <summary>
	/// Gets/sets whether this is a Director Two.
	/// </summary>
	public bool IsTwo
	{
		get => sdCardController.FirstDirectorPortCount is 2;
		set
		{
			if ( value && sdCardController.FirstDirectorPortCount is not 2 )
			{
				sdCardController.FirstDirectorPortCount = 2;

				OnPropertyChanged();
				UpdateProperties();
			}
		}
	}

	/// <summary>
	/// Gets/sets whether this is a Director Four.
	/// </summary>
	public bool IsFour
	{
		get => sdCardController.FirstDirectorPortCount is 4;
		set
		{
			if ( value && sdCardController.FirstDirectorPortCount is not 4 )
			{
				sdCardController.FirstDirectorPortCount = 4;

				OnPropertyChanged();
				UpdateProperties();
			}
		}
	}

	[ObservableProperty]
	private string heading;

	/// <summary>
	/// Gets/sets whether this is a Director Gen 1.
	/// </summary>
	public bool IsGen1
	{
		get => sdCardController.DirectorGen is DirectorGen.Gen1;
		set
		{
			// As with the port count, false is ignored so that unchecking one generation when
			// another is picked does not reset it.
			if ( value && sdCardController.DirectorGen is not DirectorGen.Gen1 )
			{
				sdCardController.DirectorGen = DirectorGen.Gen1;

				OnPropertyChanged();
				UpdateProperties();
			}
		}
	}

	/// <summary>
	/// Gets/sets whether this is a Director Gen 3.
	/// </summary>
	public bool IsGen3
	{
		get => sdCardController.DirectorGen is DirectorGen.Gen3;
		set
		{
			if ( value && sdCardController.DirectorGen is not DirectorGen.Gen3 )
			{
				sdCardController.DirectorGen = DirectorGen.Gen3;

				OnPropertyChanged();
				UpdateProperties();
			}
		}
	}

	/// <summary>
	/// Gets/sets whether this is a Director Gen 4.
	/// </summary>
	public bool IsGen4
	{
		get => sdCardController.DirectorGen is DirectorGen.Gen4;
		set
		{
			if ( value && sdCardController.DirectorGen is not DirectorGen.Gen4 )
			{
				sdCardController.DirectorGen = DirectorGen.Gen4;

				OnPropertyChanged();
				UpdateProperties();
			}
		}
	}

	[ObservableProperty]
	private bool isNextEnabled;

	#endregion

	#region Constructors

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="windowService">Required <see cref="IWindowService"/> reference.</param>
	/// <param name="cardsController">Required <see cref="ISDCardsController"/> reference.</param>
	public NumberOfPortsViewModel( IWindowService windowService, ISDCardsController cardsController )
	{
		this.windowService = windowService;
		this.sdCardController = cardsController;

		// The generated property starts as an empty string until UpdateProperties formats the real
		// heading.
		Heading = string.Empty;

		// Property changed here to only handle what this view model cares about.
		sdCardController.PropertyChanged += OnSDCardsControllerPropertyChanged;
		// Runs once at construction so Next, the heading and the four-port option match a
		// controller that may already hold choices.
		UpdateProperties();
	}

	#endregion

	#region Methods

	/// <summary>
	/// Handles the <see cref="INotifyPropertyChanged.PropertyChanged"/> event for <see cref="ISDCardsController"/>.
	/// </summary>
	/// <param name="sender">The event sender.</param>
	/// <param name="e">The event arguments.</param>
	private void OnSDCardsControllerPropertyChanged( object? sender, PropertyChangedEventArgs e )
	{
		// Only a change of description triggers a refresh, because the heading and the four-port
		// check depend on the controller kind it reflects. Changes to the count and generation
		// made elsewhere are not picked up here.
		if ( e.PropertyName is nameof( ISDCardsController.DirectorDescription ) )
		{
			UpdateProperties();
		}
	}

	/// <summary>
	/// Stupid method to update the correct properties.
	/// </summary>
	private void UpdateProperties()
	{
		// CanHaveFour must be set before anyPortCount below, because that line reads it.
		CanHaveFour = sdCardController.DirectorKind is DirectorKind.Director4;

		// A stored count of four only counts as a choice when the controller kind allows four
		// ports, so switching to a kind without four ports disables Next even though IsFour may
		// still read true.
		var anyPortCount = IsOne || IsTwo || ( CanHaveFour && IsFour );
		var anyGen = IsGen1 || IsGen3 || IsGen4;

		IsNextEnabled = anyPortCount && anyGen;
		Heading = string.Format( UI.Properties.Resources.NumberOfPorts, sdCardController.DirectorDescription );
	}

	/// <summary>
	/// Handles the card wizard's next button.
	/// </summary>
	/// <remarks>
	/// This step doesn't need an async call, so the result is hard coded as true.
	/// </remarks>
	/// <returns>Returns true to allow the wizard to navigate to the next step.</returns>
	public Task<bool> OnNextStepAsync()
	{
		return Task.FromResult( true );
	}

	#endregion
}
