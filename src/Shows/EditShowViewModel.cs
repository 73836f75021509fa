/*
 * Backs a dialog for editing one show. The constructor keeps the caller's Show as a reference
 * point and builds a working Show from it. It hands that working Show, or its playlists, to child
 * viewmodels for schedule, options, verification, each playlist and the interactive groups.
 * Collection changes in those playlists and groups raise notifications for the matching section
 * titles, which carry an item count. Save and SaveAs store a new Show built from the working one
 * and, on success, make it both working and reference show before closing with true.
 * CanCloseWindow offers save, discard or stay when the two shows differ.
 */
using System;
using System.Collections.Specialized;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.DotNetShared.Shows;
using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Clipboard;
using ZenriVel.UI.Services.Windows;
using ZenriVel.Tray.Networks;

namespace ZenriVel.Tray.Shows;

/// <summary>
/// Viewmodel used for editing shows within the system. 
/// </summary>
public partial class EditShowViewModel : ViewModelBase, IWindowAwareViewModel
{
	#region Fields

	private readonly string _windowTitle;
	private readonly IWindowService _windowService;
	private readonly IAppService _appService;
	private readonly IClipboardService _clipboardService;
	private readonly IShowsController _showsController;
	private Show _show;
	private readonly EditShowScheduleViewModel _editScheduleViewModel;
	private readonly EditShowOptionsViewModel _editOptionsViewModel;
	private readonly VerifyViewModel _verifyViewModel;
	private readonly EditPlaylistViewModel _startupViewModel;
	private readonly EditPlaylistViewModel _shutdownViewModel;
	private readonly EditPlaylistViewModel _animationViewModel;
	private readonly EditPlaylistViewModel _musicalViewModel;
	private readonly EditPlaylistViewModel _backgroundViewModel;
	private readonly EditInteractiveGroupsViewModel _interactiveViewModel;

	#endregion

	#region Constructor(s)

	/// <summary>
	/// Creates a new viewmodel object.
	/// </summary>
	/// <param name="windowService">The window service to use.</param>
	public EditShowViewModel(IWindowService windowService, IAppService appService,
		IClipboardService clipboardService,  IShowsController showsController, INetworksController networksController, Show show,
		bool isNewShow)
	{
		_windowService = windowService;
		_appService = appService;
		_clipboardService = clipboardService;
		_showsController = showsController;

		// The caller's instance is kept as the reference point, and edits go to the copy made on
		// the next line. CanCloseWindow compares the two to detect unsaved changes.
		SetOriginalShow(show);

		// The child viewmodels below must be built after this assignment, because they receive the
		// working Show and its playlists through the Show property, not the caller's instance.
		_show = new Show(show);

		_editScheduleViewModel = new EditShowScheduleViewModel(_showsController, Show);
		_editOptionsViewModel = new EditShowOptionsViewModel(_showsController, networksController, Show);
		_verifyViewModel = new VerifyViewModel(_showsController, Show);
		_startupViewModel = new EditPlaylistViewModel(_windowService, _appService, _clipboardService, Show.Startup);
		_shutdownViewModel = new EditPlaylistViewModel(_windowService, _appService, _clipboardService, Show.Shutdown);
		_animationViewModel = new EditPlaylistViewModel(_windowService, _appService, _clipboardService, Show.Animation);
		_musicalViewModel = new EditPlaylistViewModel(_windowService, _appService, _clipboardService, Show.Musical);
		_backgroundViewModel = new EditPlaylistViewModel(_windowService, _appService, _clipboardService, Show.Background);
		_interactiveViewModel = new EditInteractiveGroupsViewModel(_windowService, _appService, _clipboardService,
			_showsController, networksController, Show);

		// Each handler only refreshes one section title. Cleanup must detach exactly these six
		// subscriptions, so any handler added here needs a matching removal there.
		Show.Startup.Sequences.CollectionChanged += StartupPlaylistOnCollectionChanged;
		Show.Shutdown.Sequences.CollectionChanged += ShutdownPlaylistOnCollectionChanged;
		Show.Animation.Sequences.CollectionChanged += AnimationPlaylistOnCollectionChanged;
		Show.Musical.Sequences.CollectionChanged += MusicalPlaylistOnCollectionChanged;
		Show.Background.Sequences.CollectionChanged += BackgroundPlaylistOnCollectionChanged;
		Show.InteractiveGroups.CollectionChanged += InteractiveGroupsOnCollectionChanged;

		// The title is fixed at construction and does not follow later renames or saves. For an
		// existing show, the show name is appended directly to the edit resource text, with no
		// separator added here.
		_windowTitle = isNewShow ? UI.Properties.Resources.NewShow : $"{UI.Properties.Resources.EditShow}{Show.Name}";
	}

	#endregion

	#region Properties

	public string WindowTitle => _windowTitle;

	private IWindowService WindowService => _windowService;
	private IAppService AppService => _appService;
	private IClipboardService ClipboardService => _clipboardService;
	private IShowsController ShowsController => _showsController;

	/// <summary>
	/// The reference point for CanCloseWindow and the target of Remove. It is replaced by the saved
	/// instance after each successful save.
	/// </summary>
	private Show _originalShow; 

	private void SetOriginalShow(Show show) => _originalShow = show; 
	
	public Show Show
	{
		get => _show;
		private set => SetProperty(ref _show, value);
	}

	public EditShowScheduleViewModel EditScheduleViewModel => _editScheduleViewModel;

	public EditShowOptionsViewModel EditOptionsViewModel => _editOptionsViewModel;

	public VerifyViewModel VerifyViewModel => _verifyViewModel;

	public EditPlaylistViewModel StartupViewModel => _startupViewModel;

	public EditPlaylistViewModel ShutdownViewModel => _shutdownViewModel;

	public EditPlaylistViewModel AnimationViewModel => _animationViewModel;

	public EditPlaylistViewModel MusicalViewModel => _musicalViewModel;

	public EditPlaylistViewModel BackgroundViewModel => _backgroundViewModel;

	public EditInteractiveGroupsViewModel InteractiveViewModel => _interactiveViewModel;

	/// <summary>
	/// These flags are read from the shows controller on every access, and no change notification
	/// is raised for them here.
	/// </summary>
	public bool AreBackgroundPlaylistsAllowed => ShowsController.AreBackgroundPlaylistsAllowed;

	public bool AreAnimationPlaylistsAllowed => ShowsController.AreAnimationPlaylistsAllowed;

	public bool AreMusicalPlaylistsAllowed => ShowsController.AreMusicalPlaylistsAllowed;

	public bool AreStartupPlaylistsAllowed => ShowsController.AreStartupPlaylistsAllowed;

	public bool AreShutdownPlaylistsAllowed => ShowsController.AreShutdownPlaylistsAllowed;

	public bool AreInteractiveGroupsAllowed => ShowsController.AreInteractiveGroupsAllowed;

	/// <summary>
	/// Each title is recomputed from the live count on every read; the collection handlers at the
	/// end of the class tell the view when to read it again.
	/// </summary>
	public string StartupTitle => MakeSectionTitle(UI.Properties.Resources.ShowSectionStartupTitle, Show.Startup.Sequences.Count);

	public string ShutdownTitle => MakeSectionTitle(UI.Properties.Resources.ShowSectionShutdownTitle, Show.Shutdown.Sequences.Count);

	public string AnimationTitle => MakeSectionTitle(UI.Properties.Resources.ShowSectionAnimationTitle, Show.Animation.Sequences.Count);

	public string MusicalTitle => MakeSectionTitle(UI.Properties.Resources.ShowSectionMusicalTitle, Show.Musical.Sequences.Count);

	public string BackgroundTitle => MakeSectionTitle(UI.Properties.Resources.ShowSectionBackgroundTitle, Show.Background.Sequences.Count);

	public string InteractiveTitle => MakeSectionTitle(UI.Properties.Resources.ShowSectionInteractiveGroupsTitle, Show.InteractiveGroups.Count);

	#endregion

	#region Methods

	/// <summary>
	/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
	/// </summary>
	public override void Cleanup()
	{
		// Removes the same handlers the constructor attached, one per collection, from the
		// collections reached through the current Show.
		base.Cleanup();

		Show.Startup.Sequences.CollectionChanged -= StartupPlaylistOnCollectionChanged;
		Show.Shutdown.Sequences.CollectionChanged -= ShutdownPlaylistOnCollectionChanged;
		Show.Animation.Sequences.CollectionChanged -= AnimationPlaylistOnCollectionChanged;
		Show.Musical.Sequences.CollectionChanged -= MusicalPlaylistOnCollectionChanged;
		Show.Background.Sequences.CollectionChanged -= BackgroundPlaylistOnCollectionChanged;
		Show.InteractiveGroups.CollectionChanged -= InteractiveGroupsOnCollectionChanged;
	}

	#region Commands

	[RelayCommand]
	private void Save()
	{
		// The dialog closes only when the save succeeded. A cancelled file prompt or a failed save
		// leaves the window open with the edits intact.
		if (SaveShow())
		{
			WindowService.CloseDialog(this, true);
		}
	}

	[RelayCommand]
	private void SaveAs()
	{
		if (SaveAsNewShow())
		{
			WindowService.CloseDialog(this, true);
		}
	}

	[RelayCommand]
	private void Cancel()
	{
		WindowService.CloseDialog(this, false);
	}
	
	[RelayCommand]
	private void Remove()
	{
		try
		{
			// Removes the reference show rather than the working copy. On failure the exception
			// message is shown; in either case the dialog stays open.
			ShowsController.RemoveShow(_originalShow);
		}
		catch (Exception ex)
		{
			WindowService.ShowMessageBox(new MessageBoxOptions
			{
				Buttons = MessageBoxButton.OK,
				Message = ex.Message,
				Image = MessageBoxImage.Error,
			});
		}
	}

	#endregion

	private static string MakeSectionTitle(string baseTitle, int childCount)
	{
		// A base of "Music" with 3 children gives "Music (3)". A count of 0 gives just "Music", so
		// empty sections show no count.
		if (childCount <= 0)
		{
			return baseTitle;
		}

		return $"{baseTitle} ({childCount})";
	}

	private bool SaveShow()
	{
		// A show that already has a file path is saved in place with its existing Id. A show with
		// no path goes through the same prompt as SaveAs.
		if (!string.IsNullOrEmpty(Show.Filepath))
		{
			return SaveShow(Show.Id, Show.Filepath);
		}
		return SaveAsNewShow();
	}

	private bool SaveAsNewShow()
	{
		// The current path is passed as the prompt's starting point. A null or empty result means
		// the prompt was dismissed, so nothing is saved and false is returned.
		var filepath = ShowFileDialogHelper.PromptForSaveFilepath(WindowService, Show.Filepath, null);
		if (string.IsNullOrEmpty(filepath))
		{
			return false;
		}

		// A fresh Guid gives the saved show an identity separate from the one being edited.
		return SaveShow(Guid.NewGuid(), filepath);
	}

	private bool SaveShow(Guid newId, string newFilepath)
	{
		try
		{
			// The controller receives a newly built Show carrying the given Id and path. The
			// working and reference shows are swapped in only after SaveShow returns, so a throw
			// leaves both untouched and the user can retry.
			var newShow = new Show(Show, newId, newFilepath);
			ShowsController.SaveShow(newShow);
			Show = newShow;
			// After this, the working and reference fields hold the same instance, so an immediate
			// close check compares the saved show with itself.
			SetOriginalShow(newShow);
			return true;
		}
		catch (ScheduleConflictException ex)
		{
			// Schedule conflicts get a message built from the conflict details. Any other failure
			// shows its raw exception message.
			WindowService.ShowMessageBox(new MessageBoxOptions
			{
				Buttons = MessageBoxButton.OK,
				Message = ScheduleConflictMessageBuilder.GetMessage(ex.ConflictInfo),
				Image = MessageBoxImage.Error,
			});
		}
		catch (Exception ex)
		{
			WindowService.ShowMessageBox(new MessageBoxOptions
			{
				Buttons = MessageBoxButton.OK,
				Message = ex.Message,
				Image = MessageBoxImage.Error,
			});
		}

		return false;
	}

	#endregion

	#region IWindowAwareViewModel impl

	public bool CanCloseWindow()
	{
		// If the shows are equal, the window closes without asking.
		if (_originalShow.Equals(Show))
		{
			return true;
		}

		// Cancel is the default result, so dismissing the box keeps the window open.
		var result = WindowService.ShowMessageBox(new MessageBoxOptions
		{
			Buttons = MessageBoxButton.YesNoCancel,
			Message = UI.Properties.Resources.ShowModifiedWarning,
			Caption = UI.Properties.Resources.ModifiedChangesMsgBoxTitle,
			DefaultResult = MessageBoxResult.Cancel,
			Image = MessageBoxImage.Warning
		});
		if ((result == MessageBoxResult.Cancel))
		{
			return false;
		}
		else if ((result == MessageBoxResult.Yes))
		{
			// Yes saves and lets the window close once saved; No discards.
			return SaveShow();
		}

		// The No answer discards the edits and allows the close.
		return true;
	}

	#endregion

	#region Event handlers

	/// <summary>
	/// Any change kind, whether add, remove, move or reset, refreshes the title, since each one can
	/// alter the count shown in it.
	/// </summary>
	private void InteractiveGroupsOnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
	{
		OnPropertyChanged(nameof(InteractiveTitle));
	}

	private void BackgroundPlaylistOnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
	{
		OnPropertyChanged(nameof(BackgroundTitle));
	}

	private void MusicalPlaylistOnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
	{
		OnPropertyChanged(nameof(MusicalTitle));
	}

	private void AnimationPlaylistOnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
	{
		OnPropertyChanged(nameof(AnimationTitle));
	}

	private void ShutdownPlaylistOnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
	{
		OnPropertyChanged(nameof(ShutdownTitle));
	}

	private void StartupPlaylistOnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
	{
		OnPropertyChanged(nameof(StartupTitle));
	}

	#endregion
}
