using CommunityToolkit.Mvvm.Input;
using ZenriVel.Tray.Networks;
using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Clipboard;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.Shows;
/// <summary>
///     The view model for the interactive group list edit view
/// </summary>
public sealed class EditInteractiveGroupsViewModel : ViewModelBase
{
    private readonly IWindowService _windowService;
    private readonly IAppService appService;
    private readonly IClipboardService clipboardService;
    private readonly IShowsController showsController;
    private readonly INetworksController networksController;
    private readonly Show theShow;
    private readonly RelayCommand addInteractiveGroupCmd;
    private readonly RelayCommand<InteractiveGroup> removeInteractiveGroupCmd;
    private readonly RelayCommand<InteractiveGroup> editInteractiveGroupCmd;

    public EditInteractiveGroupsViewModel(IWindowService windowService, IAppService appService,
        IClipboardService clipboardService, IShowsController showsController,
        INetworksController networksController, Show show)
    {
        _windowService = windowService;
        this.appService = appService;
        this.clipboardService = clipboardService;
        this.showsController = showsController;
        this.networksController = networksController;
        theShow = show;
        this.addInteractiveGroupCmd = new RelayCommand(AddInteractiveGroupExec);
        this.removeInteractiveGroupCmd = new RelayCommand<InteractiveGroup>(RemoveInteractiveGroupExec, RemoveInteractiveGroupCanExec);
        this.editInteractiveGroupCmd = new RelayCommand<InteractiveGroup>(EditInteractiveGroupExec, EditInteractiveGroupCanExec);
    }

    public Show Show => theShow;
    public bool IsEditable => showsController.AreInteractiveGroupsAllowed;
    public RelayCommand AddInteractiveGroupCmd => addInteractiveGroupCmd;
    public RelayCommand<InteractiveGroup> RemoveInteractiveGroupCmd => removeInteractiveGroupCmd;
    public RelayCommand<InteractiveGroup> EditInteractiveGroupCmd => editInteractiveGroupCmd;

    /// <summary>
    ///     Show the new interactive group type dialog to add a new new group to the show
    /// </summary>
    private void AddInteractiveGroupExec()
    {
        var typeDialog = new NewInteractiveGroupTypeViewModel(_windowService);

        // ShowDialog returns a nullable bool, so only an explicit true counts as confirmed; false
        // or null means cancelled.
        if (_windowService.ShowDialog(typeDialog) == true)
        {
            //created a new item, so go add it
            var newGroup = theShow.CreateInteractiveGroup(typeDialog.NewInteractiveGroupType);
            var editedGroup = EditSelectedInteractiveGroup(newGroup);
            if (editedGroup is not null)
            {
                theShow.InteractiveGroups.Add(editedGroup);
            }
        }
    }


    /// <summary>
    ///     Removes the interactive group from the show.
    /// </summary>
    private void RemoveInteractiveGroupExec(InteractiveGroup? group)
    {
        if (group is not null)
        {
            theShow.InteractiveGroups.Remove(group);
        }
    }

    private bool RemoveInteractiveGroupCanExec(InteractiveGroup? arg) => arg is not null;

    private void EditInteractiveGroupExec(InteractiveGroup? group)
    {
        if (group is not null)
        {
            // The dialog edits a copy, so cancelling leaves the original group unchanged.
            var clone = new InteractiveGroup(group);
            var editedGroup = EditSelectedInteractiveGroup(clone);

            if (editedGroup is not null)
            {
                //replace the one that was there
                var loc = theShow.InteractiveGroups.IndexOf(group);
                if (loc >= 0)
                {
                    // Assigning by index keeps the group in the same position within the list.
                    theShow.InteractiveGroups[loc] = editedGroup;
                }
            }
        }
    }

    private bool EditInteractiveGroupCanExec(InteractiveGroup? arg) => arg is not null;

    /// <summary>
    ///     Shows the edit dialog with the selected InteractiveGroup, and will then return the changed value,
    ///     or null if the edit operation was cancelled.
    /// </summary>
    private InteractiveGroup? EditSelectedInteractiveGroup(InteractiveGroup group)
    {
        // The dialog changes the group in place; when confirmed, the same instance is returned.
        var viewModel = new EditInteractiveGroupViewModel(_windowService, this.appService, this.clipboardService,
            this.networksController, group);

        if (_windowService.ShowDialog(viewModel) == true)
        {
            return group;
        }

        return null;
    }
}
