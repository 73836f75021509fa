/*
 * Keeps an observable list of shows in step with a shows controller and offers commands to create,
 * import, edit, remove, activate and inactivate shows. The list is filled from the controller at
 * construction and afterwards changed only by the controller's added, updated and removed events
 * and by Cleanup, so the commands never add or remove items themselves. Creating and editing open
 * an editor view model through the window service's dialog, and controller failures are reported
 * in message boxes. Cleanup must be called to detach the event handlers and empty the list.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.DotNetShared.Shows;
using ZenriVel.Tray.Networks;
using ZenriVel.Tray.Shows;
using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Clipboard;
using ZenriVel.UI.Services.Windows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ZenriVel.Tray.Shows;

public sealed class ShowListViewModel : ViewModelBase
{
    public ShowListViewModel(IWindowService windowService, IAppService appService, IClipboardService clipboardService, IShowsController showsController, INetworksController networksController)
    {
        Shows = new ObservableCollection<Show>();
        _windowService = windowService;
        _appService = appService;
        _clipboardService = clipboardService;
        _showsController = showsController;
        _networksController = networksController;
        AddNewShowCmd = new RelayCommand(AddNewShow);
        ImportShowCmd = new RelayCommand(ImportShow);
        // Edit and remove fall back to SelectedShow when invoked without a parameter, so their
        // can-execute checks accept either a parameter or a selection.
        EditShowCmd = new RelayCommand<Show>(EditShow, CanEditShow);
        RemoveShowCmd = new RelayCommand<Show>(RemoveShow, CanRemoveShow);
        ActivateShowCommand = new RelayCommand<Show>(ActivateShow);
        InactivateShowCommand = new RelayCommand<Show>(InactivateShow);

        // Handlers are attached before the initial load and detached in Cleanup; until then the
        // controller's events keep a reference to this view model.
        _showsController.ShowsAdded += ShowsAdded;
        _showsController.ShowsUpdated += ShowsUpdated;
        _showsController.ShowsRemoved += ShowsRemoved;

        AddShows(_showsController.GetShows());
    }

    public ObservableCollection<Show> Shows { get; } 
    public RelayCommand AddNewShowCmd { get; }
    public RelayCommand ImportShowCmd { get; }
    public RelayCommand<Show> EditShowCmd { get; }
    public RelayCommand<Show> RemoveShowCmd { get; }
    public RelayCommand<Show> ActivateShowCommand { get; }
    public RelayCommand<Show> InactivateShowCommand { get; }

    public Show? SelectedShow
    {
        get => _selectedShow;
        set
        {
            // SetProperty returns false for an unchanged value, so can-execute is re-evaluated
            // only on a real change of selection.
            if (SetProperty(ref _selectedShow, value))
            {
                EditShowCmd.NotifyCanExecuteChanged();
                RemoveShowCmd.NotifyCanExecuteChanged();
            }
        }
    }

    public override void Cleanup()
    {
        base.Cleanup();
        _showsController.ShowsAdded -= ShowsAdded;
        _showsController.ShowsUpdated -= ShowsUpdated; 
        _showsController.ShowsRemoved -= ShowsRemoved;

        // ToList takes a copy first because RemoveShows removes items from Shows while it
        // iterates; it also clears SelectedShow.
        RemoveShows(Shows.ToList());
    }

    private void AddNewShow()
    {
        // The new show is not put in Shows here; it appears only if the controller raises
        // ShowsAdded.
        var show = _showsController.CreateDefaultShow();
        ShowShowEditor(show, true);
    }

    private void ImportShow()
    {
        // Each chosen file is imported on its own. A null result shows that file's name in an
        // error box and the loop moves on, so one bad file does not stop the rest.
        foreach (var file in _windowService.ChooseFilesToOpen(true, null, UI.Properties.Resources.ImportShowFiles))
        {
            var show = _showsController.ImportShow(file);
            if (show is not null)
            {
                ShowShowEditor(show, false);
            }
            else
            {
                _windowService.ShowMessageBox(new MessageBoxOptions
                {
                    Buttons = MessageBoxButton.OK,
                    Image = MessageBoxImage.Error,
                    DefaultResult = MessageBoxResult.OK,
                    Caption = UI.Properties.Resources.ImportShowsErrorCaption,
                    Message = string.Format(UI.Properties.Resources.ImportShowsErrorFmtMessage, file)
                });
            }
        }       
    }

    private void EditShow(Show? show)
    {
        // A null parameter means the command came without one, so the current selection is used;
        // with neither, nothing happens.
        show ??= SelectedShow;
        if (show is null)
        {
            return;
        }

        ShowShowEditor(show, false);
    }

    private bool CanEditShow(Show? show)
    {
        return show is not null || SelectedShow is not null;
    }

    private void ShowShowEditor(Show show, bool isNewShow)
    {
        // The true flag, passed only for a new default show, gives the editor the new-show title.
        var viewModel = new EditShowViewModel(_windowService, _appService, _clipboardService, _showsController, _networksController, show, isNewShow); 

        _windowService.ShowDialog(viewModel);

        // The editor view model is cleaned up as soon as ShowDialog returns, whatever the dialog's
        // result.
        viewModel.Cleanup();
    }

    private void RemoveShow(Show? show)
    {
        show ??= SelectedShow;
        if (show is null)
        {
            return;
        }

        // Errors from the controller are shown with their message; Shows itself changes only
        // through the ShowsRemoved event.
        try
        {
            _showsController.RemoveShow(show);
        }
        catch (Exception x)
        {
            _windowService.ShowMessageBox(new MessageBoxOptions
            {
                Buttons = MessageBoxButton.OK,
                Message = x.Message,
                Image = MessageBoxImage.Error
            });
        }
    }

    private bool CanRemoveShow(Show? show)
    {
        return show is not null || SelectedShow is not null;
    }

    private void ActivateShow(Show? show)
    {
        if (show is not null)
        {
            // The save works on a copy, and the listed instance is replaced when ShowsUpdated
            // arrives.
            var newShow = new Show(show) { IsActive = true };
            if (!UpdateShow(newShow))
            {
                //Unable to activate for some reason. Revert.
                show.IsActive = false;
            }
        }
    }

    private void InactivateShow(Show? show)
    {
        if (show is not null)
        {
            // Unlike activation, a failed save leaves the original instance as it is and the
            // result is discarded.
            _ = UpdateShow(new Show(show) { IsActive = false });
        }
    }

    /// <summary>
    /// Returns true only when SaveShow does not throw. Schedule conflicts get a detailed message
    /// built from ConflictInfo, which needs that handler ahead of the general one; any other
    /// exception shows its own message, and both paths return false.
    /// </summary>
    private bool UpdateShow(Show show)
    {
        try
        {
            _showsController.SaveShow(show);
            return true;
        }
        catch (ScheduleConflictException x)
        {
            _windowService.ShowMessageBox(new MessageBoxOptions
            {
                Buttons = MessageBoxButton.OK,
                Message = ScheduleConflictMessageBuilder.GetMessage(x.ConflictInfo),
                Image = MessageBoxImage.Error
            });
        }
        catch (Exception x) 
        {
            _windowService.ShowMessageBox(new MessageBoxOptions
            {
                Buttons = MessageBoxButton.OK,
                Message = x.Message,
                Image = MessageBoxImage.Error
            });
        }

        return false;
    }
   
    private void ShowsRemoved(object? sender, ShowsEventArgs e)
    {
        RemoveShows(e.Shows);      
    }

    private void ShowsUpdated(object? sender, ShowsEventArgs e)
    {
        // The selection is kept by Id because the replacement is a different object; afterwards it
        // is looked up again and becomes null if no show with that Id remains.
        var selectedId = SelectedShow?.Id;

        foreach (var show in e.Shows)
        {
            var existing = Shows.FirstOrDefault(s => s.Id == show.Id);
            if (existing is not null)
            {
                // Replacing at the same index keeps the list position: an updated show at index 2
                // is removed and the new instance inserted back at 2. Shows with unknown Ids are
                // appended.
                var currentIndex = Shows.IndexOf(existing);
                Shows.Remove(existing);
                Shows.Insert(currentIndex, show);
            }
            else
            {
                Shows.Add(show);
            }
        }

        SelectedShow = Shows.FirstOrDefault(s => s.Id == selectedId);
    }

    private void ShowsAdded(object? sender, ShowsEventArgs e)
    {
        AddShows(e.Shows);
    }

    private void AddShows(IEnumerable<Show> shows)
    {
        foreach (var show in shows)
        {
            Shows.Add(show);
        }
    }

    private void RemoveShows(IEnumerable<Show> shows)
    {
        foreach (var show in shows)
        {
            // The selection is cleared before the item goes, which also refreshes the edit and
            // remove commands' can-execute state.
            if (SelectedShow is not null && SelectedShow.Id == show.Id)
            {
                SelectedShow = null;
            }

            // Matching is by Id, so the instance in the event arguments need not be the listed
            // object; Ids not found are skipped.
            var existing = Shows.FirstOrDefault(x => x.Id == show.Id);
            if (existing is not null)
            {
                Shows.Remove(existing);
            }
        }
    }

    private readonly IWindowService _windowService;
    private readonly IAppService _appService;
    private readonly IClipboardService _clipboardService;
    private readonly IShowsController _showsController;
    private readonly INetworksController _networksController;
    private Show? _selectedShow;
}
