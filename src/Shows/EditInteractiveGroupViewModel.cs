using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.UI;
using RESX = ZenriVel.UI.Properties.Resources;
using System.Collections.ObjectModel;
using ZenriVel.UI.Services.Windows;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Clipboard;
using ZenriVel.Tray.Networks;

namespace ZenriVel.Tray.Shows;

/// <summary>
/// ViewModel for the UI for editing an Interactive Group
/// </summary>
public sealed partial class EditInteractiveGroupViewModel : ViewModelBase, IWindowAwareViewModel
{
    private readonly IWindowService _windowService;
    private readonly IAppService _appService;
    private readonly IClipboardService _clipboardService;
    private readonly INetworksController _networksController;

    /// <summary>
    /// Initializes a new instance of the EditInteractiveGroupViewModel class
    /// </summary>
    public EditInteractiveGroupViewModel(IWindowService windowService, IAppService appService, IClipboardService clipboardService, INetworksController networksController, InteractiveGroup interactiveGroup)
    {
        _windowService = windowService;
        _appService = appService;
        _clipboardService = clipboardService;
        _networksController = networksController;
        InteractiveGroup = interactiveGroup;

        // AvailableRALLEREXNetworks has to be filled before any trigger group is selected, because
        // selection searches this collection.
        var availableNetworks = _networksController.GetAvailableRALLEREXNetworks();
        AvailableRALLEREXNetworks = new ObservableCollection<RALLEREXNetworkInfo>(availableNetworks);

        _RemoveTriggerGroupCmd = new RelayCommand<TriggeredSequences>(
        triggerGroup =>
        {
            if (triggerGroup != null)
            {
                // Removing a group does not change SelectedTriggerGroup here, so the editors may
                // still show the removed group.
                InteractiveGroup.TriggeredSequences.Remove(triggerGroup);
            }
        },
        triggerGroup => triggerGroup != null);
        // This must run after the services and AvailableRALLEREXNetworks are assigned, because the
        // SelectedTriggerGroup setter looks up the network and builds a playlist editor. It stays
        // null when there are no trigger groups.
        SelectedTriggerGroup = InteractiveGroup.TriggeredSequences.FirstOrDefault();
        switch (interactiveGroup.Type)
        {
            case InteractiveGroupType.Jukebox:
                this.InteractiveGroupTypeName = RESX.InteractiveGroupJukeboxTitle;
                this.InteractiveGroupTypeDescription = RESX.InteractiveGroupJukeboxLongDescription;
                break;

            case InteractiveGroupType.Soundboard:
                this.InteractiveGroupTypeName = RESX.InteractiveGroupSoundboardTitle;
                this.InteractiveGroupTypeDescription = RESX.InteractiveGroupSoundboardLongDescription;
                break;

            case InteractiveGroupType.MagicToy:
                this.InteractiveGroupTypeName = RESX.InteractiveGroupMagicToyTitle;
                this.InteractiveGroupTypeDescription = RESX.InteractiveGroupMagicToyLongDescription;
                break;

            // Any type not listed falls back to the Jukebox title and description.
            default:
                this.InteractiveGroupTypeName = RESX.InteractiveGroupJukeboxTitle;
                this.InteractiveGroupTypeDescription = RESX.InteractiveGroupJukeboxLongDescription;
                break;
        }
    }

    /// <summary>
    /// Gets the title of show window when shown in WPF
    /// </summary>
    public string WindowTitle => RESX.EditInteractiveGroupTitle;

    /// <summary>
    /// Gets the InteractiveGroup being edited
    /// </summary>
    public InteractiveGroup InteractiveGroup { get; }

    private readonly RelayCommand<TriggeredSequences> _RemoveTriggerGroupCmd;

    /// <summary>
    /// Gets the command to remove a trigger group
    /// </summary>
    public RelayCommand<TriggeredSequences> RemoveSequenceGroupCmd => _RemoveTriggerGroupCmd;

    private TriggeredSequences? _SelectedTriggerGroup;

    /// <summary>
    /// Gets or sets the currently selected trigger Group
    /// </summary>
    public TriggeredSequences? SelectedTriggerGroup
    {
        get => _SelectedTriggerGroup;
        set
        {
            // SetProperty returns false when the same group is set again, so the playlist editor
            // is only rebuilt on a real change.
            if (SetProperty(ref _SelectedTriggerGroup, value))
            {
                if (_SelectedTriggerGroup is not null)
                {
                    // Get the network the trigger group is assigned to
                    this.SelectedRALLEREXNetwork = AvailableRALLEREXNetworks.FirstOrDefault(network => network.Number == _SelectedTriggerGroup.Trigger.Network);
                }

                if (_SelectedTriggerGroup is not null)
                {
                    // A fresh editor wraps the selected group's playlist each time the selection
                    // changes.
                    this.SelectedPlaylist = new EditPlaylistViewModel(this._windowService, this._appService, this._clipboardService, _SelectedTriggerGroup.Playlist);
                }
                else
                {
                    this.SelectedPlaylist = null;
                }
            }
        }
    }

    /// <summary>
    /// Gets the collection of available networks
    /// </summary>
    public ObservableCollection<RALLEREXNetworkInfo> AvailableRALLEREXNetworks { get; }

    private RALLEREXNetworkInfo? _SelectedRALLEREXNetwork;
    /// <summary>
    /// Gets or sets the currently selected network
    /// </summary>
    public RALLEREXNetworkInfo? SelectedRALLEREXNetwork
    {
        get => _SelectedRALLEREXNetwork;
        set
        {
            // Setting null leaves the trigger's network unchanged. Only a non-null change is
            // written through.
            if (SetProperty(ref _SelectedRALLEREXNetwork, value) && _SelectedRALLEREXNetwork != null)
            {
                if (_SelectedTriggerGroup != null)
                {
                    // The chosen network is written straight into the selected trigger, narrowed
                    // to a byte.
                    _SelectedTriggerGroup.Trigger.Network = (byte)_SelectedRALLEREXNetwork.Number;
                }
            }
        }
    }

    private EditPlaylistViewModel? _SelectedPlaylist;
    /// <summary>
    /// Gets the currently selected playlist
    /// </summary>
    public EditPlaylistViewModel? SelectedPlaylist
    {
        get => _SelectedPlaylist;
        private set => SetProperty(ref _SelectedPlaylist, value);
    }

    /// <summary>
    /// The maximum Unit ID currently in use on the network
    /// </summary>
    public int MaxRALLEREXUnitId => _networksController.MaxRALLEREXUnitId;

    /// <summary>
    /// Handles the OK Command
    /// </summary>
    [RelayCommand]
    private void OK()
    {
        // The dialog cannot be confirmed while the interactive group has no trigger groups.
        if (InteractiveGroup.TriggeredSequences.Count == 0)
        {
            _windowService.ShowMessageBox(new MessageBoxOptions
            {
                Buttons = MessageBoxButton.OK,
                Image = MessageBoxImage.Error,
                Caption = WindowTitle,
                DefaultResult = MessageBoxResult.OK,
                Message = RESX.NoTriggerGroupsError,
            });
            return;
        }

        // Checking stops at the first group with no sequences, so only that group's trigger name
        // is reported.
        foreach (var t in InteractiveGroup.TriggeredSequences)
        {
            if (t.Playlist.Sequences.Count == 0)
            {
                _windowService.ShowMessageBox(new MessageBoxOptions
                {
                    Buttons = MessageBoxButton.OK,
                    Image = MessageBoxImage.Error,
                    Caption = WindowTitle,
                    DefaultResult = MessageBoxResult.OK,
                    Message = string.Format(System.Globalization.CultureInfo.CurrentCulture, RESX.EmptyTriggerGroupErrorFormatString, t.Trigger.Name),
                });
                return;
            }
        }
        // The dialog only closes with true once every trigger group has at least one sequence.
        _windowService.CloseDialog(this, true);
    }

    /// <summary>
    /// Handles the Cancel Command
    /// </summary>
    [RelayCommand]
    private void Cancel()
    {
        // Cancel closes the dialog with false and runs no checks.
        _windowService.CloseDialog(this, false);
    }

    /// <summary>
    /// Handles the Add Trigger Group command
    /// </summary>
    [RelayCommand]
    private void AddSequenceGroup()
    {
        var newTriggerGroup = this.InteractiveGroup.CreateTriggeredSequences();
        if (InteractiveGroup.TriggeredSequences.Count > 0)
        {
            // Max would throw on an empty sequence, hence the Count check. The new group reuses
            // the highest unit ID in use and takes the next input after the highest one. For
            // example, inputs 3 and 5 give input 6, whichever unit they are on.
            newTriggerGroup.Trigger.UnitId = InteractiveGroup.TriggeredSequences.Max(ts => ts.Trigger.UnitId);
            newTriggerGroup.Trigger.InputNumber = (short)(this.InteractiveGroup.TriggeredSequences.Max(ts => ts.Trigger.InputNumber) + 1);
        }

        InteractiveGroup.TriggeredSequences.Add(newTriggerGroup);
        // Selecting the new group builds its playlist editor and syncs its network selection.
        this.SelectedTriggerGroup = newTriggerGroup;
    }

    /// <summary>
    /// Asks the view model if the window can be closed
    /// </summary>
    /// <returns>True if the window can be closed</returns>
    public bool CanCloseWindow() => true;

    [ObservableProperty]
    private string _InteractiveGroupTypeName;

    [ObservableProperty]
    private string _InteractiveGroupTypeDescription;
}
