using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Clipboard;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.SDCards;

/// <summary>
/// ViewModel for a SD Cards page.
/// </summary>
public sealed class SDCardsPageViewModel : ViewModelBase
{
	#region Fields

	private readonly SDCardWizardViewModel cardWizardViewModel;

	#endregion

	/// <summary>
	/// Gets the page's <see cref="SDCardWizardViewModel"/>.
	/// </summary>
	public SDCardWizardViewModel StartView => cardWizardViewModel;

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="windowService">Required <see cref="IWindowService"/> reference.</param>
	/// <param name="appService">Required <see cref="IAppService"/> reference.</param>
	/// <param name="clipboardService">Required <see cref="IClipboardService"/> reference.</param>
	/// <param name="cardsController">Required <see cref="ISDCardsController"/> reference.</param>
	public SDCardsPageViewModel( IWindowService windowService, IAppService appService, IClipboardService clipboardService, ISDCardsController cardsController )
	{
		// The page creates and owns the wizard from the same services and controller, so every
		// step it starts shares one controller state.
		cardWizardViewModel = new SDCardWizardViewModel( windowService, appService, clipboardService, cardsController );
	}
}
