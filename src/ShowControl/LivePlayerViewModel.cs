/*
 * Holds the live-player cue list, which is the controller's shared CueList, and tracks unsaved
 * edits with a dirty flag. Commands add, edit, remove and reorder cues; list-changing commands
 * renumber the list and mark it dirty. New, open and window-close pass through CheckForSave, which
 * can prompt the user and save first. Saving copies the list back into the current CueShow before
 * writing it to disk. Playback-queue changes are matched back to list items by cue Id, which
 * updates their selection and the NotPlaying flag.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.DotNetShared;
using ZenriVel.PlayerLib;
using ZenriVel.UI.Properties;
using ZenriVel.UI.Services.Windows;
using Microsoft.Extensions.Logging;

namespace ZenriVel.Tray.ShowControl;

public partial class LivePlayerViewModel : CueListPlayerModeViewModelBase, ICanCloseWindow {
    /// <summary>
    /// Null when no log factory exists, so every use goes through the null-conditional operator.
    /// </summary>
    private readonly ILogger? _logger = LogUtils.Instance.LogFactory?.CreateLogger<LivePlayerViewModel>();
    private readonly string _cueFileFilter;
    private readonly IWindowService _windowService;
    private readonly IShowPlayerController _playerController;

    private string? _currentFile;
    private CueShow? _currentShow;
    private bool _isDirty;
    private string _cueListName = string.Empty;

    public LivePlayerViewModel(IWindowService windowService, IShowPlayerController showPlayerController) {
        // File-dialog filter in the "description|pattern" form, shared by the open and save
        // dialogs.
        _cueFileFilter = Resources.CueFileType + $"|{Constants.UxCueFileGlob}";
        _windowService = windowService;
        _playerController = showPlayerController;

        // register this model to be consulted when someone wants
        // to close main or disable player window
        _windowService.RegisterClosingMainCheck(this);
        // Both checks call CanCloseWindow, so closing the main window and disabling the player
        // window prompt about unsaved changes in the same way.
        _windowService.RegisterDisablingPlayerCheck(this);

        // create a new Cues and update our UI
        CreateNewShow();

        // hookup to play queue changes
        _playerController.Status.PlayingQueue.Items.CollectionChanged += OnPlayingQueueChanged;
    }

    // Title used to display this mode
    public override string Name => Resources.LivePlayerPlaybackModeTitle;

    /// <inheritdoc />
    public override PlayerMode PlayerMode => PlayerMode.LivePlayer;

    // used when loading a show from disk/etc
    private void ReplaceShow(CueShow show) {
        // Reloading the same instance is skipped, so the list is not rebuilt and nothing is marked
        // dirty.
        if (ReferenceEquals(_currentShow, show)) {
            return;
        }

        _currentShow = show;
        // The property setter marks the show dirty, and so does the renumbering below; callers
        // that load a clean show reset _isDirty afterwards.
        CueListName = show.Name;

        CueList.Clear();
        foreach (var cue in _currentShow.Cues) {
            AddCueToListWithDuration(cue);
        }

        ReNumberListAndSetDirty();
    }

    public string CueListName {
        get => _cueListName;
        set {
            // SetProperty returns true only when the value actually changes, so assigning the same
            // name leaves the dirty flag alone.
            if (SetProperty(ref _cueListName, value)) {
                _isDirty = true;
            }
        }
    }

    /// <summary>
    /// This is the controller's own collection, so every edit here directly changes what the player
    /// uses.
    /// </summary>
    public ObservableCollection<CueListItem> CueList => _playerController.Status.CueList;

    /// <summary>
    /// Directory.Exists returns false for a null or missing path, so a first run falls back to the
    /// sequence folder.
    /// </summary>
    private string GetInitialFolder() =>
        Directory.Exists(_playerController.LastCueFileDirectory)
            ? _playerController.LastCueFileDirectory
            : _playerController.SequenceFolder;

    /// <summary>
    /// Returns true when the pending action may go ahead: the list is clean, the user chose No, or
    /// the user chose Yes and the save cleared the dirty flag. Cancel returns false.
    /// </summary>
    private bool CheckForSave() {
        if (_isDirty) {
            var res = _windowService.ShowMessageBox(
                new() {
                    Message = Resources.CueListSaveChanges, Caption = Resources.UnsavedChanges, Buttons = MessageBoxButton.YesNoCancel
                });
            if (res == MessageBoxResult.Cancel) {
                return false;
            }

            if (res == MessageBoxResult.Yes) {
                // If saving fails or the Save As dialog is cancelled, the list stays dirty and the
                // pending action stops, so the changes are kept.
                Save();
                return !_isDirty;
            }
        }

        return true;
    }

    /// <summary>
    /// Plays single cue
    /// </summary>
    /// <param name="item">Item to play</param>
    [RelayCommand]
    private void PlayCue(CueListItem item) {
        _playerController.PlayCue(item);
    }

    /// <summary>
    /// Stops playback of currently playing cues, if any
    /// </summary>
    [RelayCommand]
    private void StopPlayback() {
        _playerController.Stop(StopOption.TurnLightsOff);
    }

    /// <summary>
    /// Editor window for a single cue
    /// </summary>
    /// <param name="item">cue</param>
    [RelayCommand]
    private void EditCue(CueListItem? item) {
        if (item == null) {
            return;
        }

        // The dialog edits a copy of the fields, so cancelling leaves the cue untouched.
        var editViewModel = new EditCueViewModel(_windowService) {
            Name = item.Cue.Name,
            Notes = item.Cue.Notes,
            RepeatTimes = item.Cue.RepeatTimes,
            IsActive = item.Cue.IsActive,
            AutoFollow = item.Cue.AutoFollow,
            LightsOffAtEnd = item.Cue.LightsOffAtEnd,
            TimeCode = item.Cue.TimeCode,
            MarkIn = item.Cue.MarkIn,
            MarkOut = item.Cue.MarkOut
        };

        var dialogRes = _windowService.ShowDialog(editViewModel);
        if (dialogRes == true) {
            // The Id is reused so that OnPlayingQueueChanged can still match this cue. Filepath is
            // not edited in the dialog and is carried over from the old cue.
            var newCue = new Cue(item.Cue.Id) {
                Name = editViewModel.Name,
                Notes = editViewModel.Notes,
                RepeatTimes = editViewModel.RepeatTimes,
                IsActive = editViewModel.IsActive,
                AutoFollow = editViewModel.AutoFollow,
                LightsOffAtEnd = editViewModel.LightsOffAtEnd,
                TimeCode = editViewModel.TimeCode,
                MarkIn = editViewModel.MarkIn,
                MarkOut = editViewModel.MarkOut,
                Filepath = item.Cue.Filepath
            };
            item.Cue = newCue;

            _isDirty = true;
        }

        // Runs whether or not the dialog was accepted.
        editViewModel.Cleanup();
    }

    /// <summary>
    /// Removes a single cue from the list (this doesn't delete the file)
    /// </summary>
    /// <param name="item">cue to remove</param>
    [RelayCommand]
    private void RemoveCue(CueListItem? item) {
        if (item != null) {
            CueList.Remove(item);
            ReNumberListAndSetDirty();
        }
    }

    /// <summary>
    /// The show is built with the default name and then marked clean, even though ReplaceShow set
    /// the dirty flag.
    /// </summary>
    private void CreateNewShow() {
        ReplaceShow(CueShow.Create(Resources.CueListDefaultName));
        // With no file set, File.Exists(null) is false, so the next Save goes to SaveAs.
        _currentFile = null;
        // we're clean
        _isDirty = false;
    }

    [RelayCommand]
    private void CreateNewShowWithCheck() {
        if (!CheckForSave()) {
            return;
        }

        CreateNewShow();
    }

    [RelayCommand]
    private void OpenCueShow() {
        if (!CheckForSave()) {
            return;
        }

        try {
            var result = _windowService.ShowOpenFileDialog(
                new() {
                    Filter = _cueFileFilter,
                    InitialDirectory = GetInitialFolder(),
                    Title = Resources.CueFileOpenCaption,
                    Multiselect = false,
                    CheckFileExists = true
                });

            if (result.DialogResult) {
                _playerController.LastCueFileDirectory = Path.GetDirectoryName(result.FileName);

                // If Load throws, ReplaceShow is never reached, so the list, the current file and
                // the dirty flag stay as they were.
                ReplaceShow(CueShow.Load(result.FileName));
                _currentFile = result.FileName;
                _isDirty = false;
            }
        } catch (Exception e) {
            _logger?.LogError("Error loading cues, error: " + e);
            _windowService.ShowMessageBox(
                new() { Message = string.Format(Resources.CueFileOpenError, e.Message), Caption = Resources.CueFileOpenCaption });
        }
    }

    [RelayCommand]
    private void Save() {
        // if not file set, call saveas
        if (!File.Exists(_currentFile)) {
            SaveAs();
            return;
        }

        // save as the file we know about
        try {
            // The show object is non-null because the constructor always creates one. Its cues are
            // replaced in list order, so reordering and edits reach the file.
            _currentShow!.ReplaceAllCues(CueList.Select(c => c.Cue));
            _currentShow.Name = CueListName;
            _currentShow.Save(_currentFile);
            // Reached only when Save does not throw; after a failure the list stays dirty, and
            // CheckForSave then blocks the pending action.
            _isDirty = false;
        } catch (Exception e) {
            _logger?.LogError("Error loading cues, error: " + e);
            _windowService.ShowMessageBox(
                new() { Message = string.Format(Resources.CueFileSaveError, e.Message), Caption = Resources.CueFileSaveCaption });
        }
    }

    [RelayCommand]
    private void SaveAs() {
        try {
            SaveFileDialogResult result = _windowService.ShowSaveFileDialog(
                new() { Filter = _cueFileFilter, InitialDirectory = GetInitialFolder(), Title = Resources.CueFileSaveCaption });

            // A cancelled dialog changes nothing and leaves the dirty flag as it was.
            if (result.DialogResult) {
                _playerController.LastCueFileDirectory = Path.GetDirectoryName(result.FileName);

                // save as the file
                _currentShow!.ReplaceAllCues(CueList.Select(c => c.Cue));
                _currentShow.Name = CueListName;
                _currentShow.Save(result.FileName);
                // After a successful save, later plain saves go to this file.
                _currentFile = result.FileName;
                _isDirty = false;
            }
        } catch (Exception e) {
            _logger?.LogError("Error loading cues, error: " + e);
            _windowService.ShowMessageBox(
                new() { Message = string.Format(Resources.CueFileSaveError, e.Message), Caption = Resources.CueFileSaveCaption });
        }
    }

    /// <summary>
    /// Creates a series of new cues from selected files
    /// </summary>
    [RelayCommand]
    private void CreateNewCues() {
        var selectedFiles = _windowService.ShowMultiSequenceSelectionDialog(true, null, null);
        foreach (var file in selectedFiles) {
            // New cues are active, turn the lights off at the end, do not repeat, and have no
            // marks or time code.
            var newCue = new Cue {
                Name = Path.GetFileNameWithoutExtension(file),
                IsActive = true,
                Filepath = file,
                LightsOffAtEnd = true,
                RepeatTimes = 0,
                MarkIn = null,
                MarkOut = null,
                TimeCode = null,
                AutoFollow = false
            };
            // The duration is read once from the sequence metadata when the cue is added.
            AddCueToListWithDuration(newCue);
        }

        // Runs even when no files were chosen, so the list is still marked dirty.
        ReNumberListAndSetDirty();
    }

    [RelayCommand]
    private void MoveUp() {
        // not if first or nothing selected
        if (CueList.Count == 0 || CueList[0].IsSelected) {
            return;
        }

        // go from "1" up
        for (var i = 1; i < CueList.Count; i++) {
            // Going forward moves a selected block up as a unit. For example, A,B,C with B and C
            // selected: B moves to give B,A,C, then C moves to give B,C,A.
            if (CueList[i].IsSelected) {
                var selectedCue = CueList[i];
                CueList.RemoveAt(i);
                CueList.Insert(i - 1, selectedCue);
            }
        }

        ReNumberListAndSetDirty();
    }

    [RelayCommand]
    private void MoveDown() {
        // not if last or nothing selected
        if (CueList.Count == 0 || CueList[^1].IsSelected) {
            return;
        }

        // go from "second to last"->"top" backwards
        for (var i = CueList.Count - 2; i >= 0; i--) {
            // Going backward mirrors MoveUp. For example, A,B,C with A and B selected: B moves to
            // give A,C,B, then A moves to give C,A,B.
            if (CueList[i].IsSelected) {
                var selectedCue = CueList[i];
                CueList.RemoveAt(i);
                CueList.Insert(i + 1, selectedCue);
            }
        }

        ReNumberListAndSetDirty();
    }

    /// <summary>
    /// The controller decides which cue counts as next.
    /// </summary>
    [RelayCommand]
    private void PlayNext() => _playerController.PlayNextCue();

    // we are ok if we don't care about saving, or we've tried and error if we have to save
    public bool CanCloseWindow() => CheckForSave();

    private void ReNumberListAndSetDirty() {
        // Numbers start at 1 and follow the current list order.
        var curNum = 1;
        foreach (var cue in CueList) {
            cue.Number = curNum;
            ++curNum;
        }

        _isDirty = true;
    }

    private void AddCueToListWithDuration(Cue cue) {
        var meta = _playerController.SequenceMetaProvider.GetSequenceMeta(cue.Filepath);
        CueList.Add(new(cue) { Duration = meta.Duration });
    }

    // called when underlying playback queue changes
    private void OnPlayingQueueChanged(object? sender, NotifyCollectionChangedEventArgs e) {
        // Events from a sender of any other type are ignored.
        if (sender is ReadOnlyObservableCollection<IPlaybackItem> pq) {
            var anyPlaybackQueueItems = pq.Count > 0;
            // link backto CueList items for coloring UI and "show playing" feature
            foreach (var cueItem in CueList) {
                // The first queue item with the same cue Id becomes the link, or null when the cue
                // is not playing.
                var playing = pq.FirstOrDefault(p => p.Id == cueItem.Cue.Id);
                cueItem.PlayItem = playing;
                // Selection changes only while something is queued, so the last selection stays
                // after the queue empties.
                if (anyPlaybackQueueItems) {
                    cueItem.IsSelected = playing != null;
                }
            }

            NotPlaying = !anyPlaybackQueueItems;
        }
    }

    /// <summary>
    /// The toolkit generates a NotPlaying property with change notification. It starts true because
    /// nothing is queued at construction.
    /// </summary>
    [ObservableProperty]
    private bool _notPlaying = true;
}
