/*
 * Backs a small dialog that asks which kind of interactive group to create. Each of three commands
 * stores Jukebox, Soundboard or MagicToy in NewInteractiveGroupType and closes the dialog with
 * true. The cancel command closes it with false and leaves the property unchanged.
 */
using CommunityToolkit.Mvvm.Input;
using ZenriVel.UI;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.Shows;

public sealed class NewInteractiveGroupTypeViewModel : ViewModelBase, IWindowAwareViewModel
{
	#region Fields

	private readonly IWindowService _windowService;
	private readonly RelayCommand _newJukeboxCmd;
	private readonly RelayCommand _newSoundboardCmd;
	private readonly RelayCommand _newMagicToyCmd;
	private readonly RelayCommand _cancelCmd;
	/// <summary>
	/// Starts as the choice prompt text from resources.
	/// </summary>
	private string _windowTitle = UI.Properties.Resources.InteractiveGroupChoicePrompt;

	#endregion

	#region Constructor(s)

	public NewInteractiveGroupTypeViewModel(IWindowService windowService)
	{
		_windowService = windowService;
	

		_newJukeboxCmd = new RelayCommand(Jukebox_OnClick);
		_newSoundboardCmd = new RelayCommand(Soundboard_OnClick);
		_newMagicToyCmd = new RelayCommand(MagicToy_OnClick);
		_cancelCmd = new RelayCommand(CancelCmdOnClick);
	}

	#endregion

	#region Properties

	private IWindowService WindowService => _windowService;

	/// <summary>
	/// Keeps the enum's default value until a choice command runs, so it is meaningful only after
	/// the dialog closed with true.
	/// </summary>
	private InteractiveGroupType _newInteractiveGroupType;

	public InteractiveGroupType NewInteractiveGroupType
	{
		get => _newInteractiveGroupType;
		private set => _newInteractiveGroupType = value;
	}

	public RelayCommand NewJukeboxCmd => _newJukeboxCmd;

	public RelayCommand NewSoundboardCmd => _newSoundboardCmd;

	public RelayCommand NewMagicToyCmd => _newMagicToyCmd;

	public RelayCommand CancelCmd => _cancelCmd;

	public string WindowTitle
	{
		get => _windowTitle;
		private set => SetProperty(ref _windowTitle, value);
	}

	#endregion

	#region Methods

	private void Jukebox_OnClick()
	{
		// The choice is stored before the dialog closes, so it can be read once the dialog
		// returns.
		NewInteractiveGroupType = InteractiveGroupType.Jukebox;
		WindowService.CloseDialog(this, true);
	}

	private void Soundboard_OnClick()
	{
		NewInteractiveGroupType = InteractiveGroupType.Soundboard;
		WindowService.CloseDialog(this, true);
	}

	private void MagicToy_OnClick()
	{
		NewInteractiveGroupType = InteractiveGroupType.MagicToy;
		WindowService.CloseDialog(this, true);
	}

	private void CancelCmdOnClick()
	{
		WindowService.CloseDialog(this, false);
	}

	/// <summary>
	/// Closing is never blocked, because this dialog holds no edits that need confirming.
	/// </summary>
	public bool CanCloseWindow() => true;

	#endregion
}
