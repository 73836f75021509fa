using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Clipboard;
using ZenriVel.UI.Services.Windows;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace ZenriVel.Tray.Shows
{
    /// <summary>
    /// Represents the ViewModel for editing a <see cref="Playlist"/>.
    /// </summary>
    public partial class EditPlaylistViewModel : ViewModelBase
    {
        /// <summary>
        /// Gets the <see cref="IWindowService"/> for this instance.
        /// </summary>
        private readonly IWindowService _windowService;

        /// <summary>
        /// Gets the <see cref="IAppService"/> for this instance.
        /// </summary>
        private readonly IAppService _appService;

        /// <summary>
        /// Gets the <see cref="IClipboardService"/> for this instance.
        /// </summary>
        private readonly IClipboardService _clipboardService;

        /// <summary>
        /// Gets the <see cref="Playlist"/> instance associated with this ViewModel.
        /// </summary>
        private readonly Playlist _playlist;

        /// <summary>
        /// Gets a <see cref="RelayCommand"/> used to add a sequence to the playlist.
        /// </summary>
        private readonly RelayCommand _addSequenceCmd;

        /// <summary>
        /// Gets a <see cref="RelayCommand"/> used to replace a sequence within the playlist.
        /// </summary>
        private readonly RelayCommand _replaceSequenceCmd;

        /// <summary>
        /// Gets a <see cref="RelayCommand"/> used to remove a sequence from the playlist.
        /// </summary>
        private readonly RelayCommand _removeSequenceCmd;

        /// <summary>
        /// Gets a <see cref="RelayCommand"/> used to move a sequence up in the playlist.
        /// </summary>
        private readonly RelayCommand _moveSequenceUpCmd;

        /// <summary>
        /// Gets a <see cref="RelayCommand"/> used to move a sequence down in the playlist.
        /// </summary>
        private readonly RelayCommand _moveSequenceDownCmd;

        /// <summary>
        /// Gets a <see cref="RelayCommand"/> used to edit a sequence.
        /// </summary>
        private readonly RelayCommand _editSequenceCmd;

        /// <summary>
        /// Gets a <see cref="RelayCommand{System.String}"/> used to edit a file.
        /// </summary>
        private readonly RelayCommand<string> _editFileCmd;

        /// <summary>
        /// Gets a <see cref="RelayCommand{System.String}"/> used to open the containing folder of a file.
        /// </summary>
        private readonly RelayCommand<string> _openContainingFolderCmd;

        /// <summary>
        /// Gets a <see cref="RelayCommand{System.String}"/> used to copy a file path to the clipboard.
        /// </summary>
        private readonly RelayCommand<string> _copyPathToClipboardCmd;

        /// <summary>
        /// The sequences currently selected in the UI.
        /// </summary>
        private readonly ObservableCollection<Sequence> _selectedSequences;

        /// <summary>
        /// Initializes a new instance of the <see cref="EditPlaylistViewModel" /> class.
        /// </summary>
        /// <param name="windowService"><see cref="IWindowService"/> to use with this view model.</param>
        /// <param name="appService"><see cref="IAppService"/> to use with this view model.</param>
        /// <param name="clipboardService"><see cref="IClipboardService"/> to use with this view model.</param>
        /// <param name="playlist">The <see cref="Playlist"/> associated with this ViewModel.</param>
        public EditPlaylistViewModel(
            IWindowService windowService,
            IAppService appService,
            IClipboardService clipboardService,
            Playlist playlist)
        {
            _windowService = windowService;
            _appService = appService;
            _clipboardService = clipboardService;

            _playlist = playlist;
            this.Playlist.RefreshMetaInformation();

            _addSequenceCmd = new RelayCommand(this.AddSequenceExec);
            _replaceSequenceCmd = new RelayCommand(this.ReplaceSequenceExec, this.ReplaceSequenceCanExec);
            _removeSequenceCmd = new RelayCommand(this.RemoveSequenceExec, this.RemoveSequenceCanExec);
            _moveSequenceUpCmd = new RelayCommand(this.MoveSequenceUpExec, this.MoveSequenceUpCanExec);
            _moveSequenceDownCmd = new RelayCommand(this.MoveSequenceDownExec, this.MoveSequenceDownCanExec);
            _editSequenceCmd = new RelayCommand(this.EditSequenceExec, this.EditSequenceCanExec);
            _editFileCmd = new RelayCommand<string>(this.EditFileExec, this.EditFileCanExec);
            _openContainingFolderCmd = new RelayCommand<string>(this.OpenContainingFolderExec, this.OpenContainingFolderCanExec);
            _copyPathToClipboardCmd = new RelayCommand<string>(this.CopyPathToClipboardExec, this.CopyPathToClipboardCanExec);

            _selectedSequences = new ObservableCollection<Sequence>();
            // Reordering changes indices without changing the selection, so
            // UpdateSelectedSequences never runs on a move. This subscription is what re-evaluates
            // the move commands after each Move, Add, Remove or replace in the playlist.
            this.Playlist.Sequences.CollectionChanged += this.OnSequencesCollectionChanged;
        }

        /// <summary>
        /// Gets the associated <see cref="Playlist"/> instance for editing.
        /// </summary>
        public Playlist Playlist => _playlist;

        /// <summary>
        /// Gets a <see cref="RelayCommand"/> used to add a sequence to the playlist.
        /// </summary>
        public RelayCommand AddSequenceCmd => _addSequenceCmd;

        /// <summary>
        /// Gets a <see cref="RelayCommand"/> used to replace a sequence within the playlist.
        /// </summary>
        public RelayCommand ReplaceSequenceCmd => _replaceSequenceCmd;

        /// <summary>
        /// Gets a <see cref="RelayCommand"/> used to remove a sequence from the playlist.
        /// </summary>
        public RelayCommand RemoveSequenceCmd => _removeSequenceCmd;

        /// <summary>
        /// Gets a <see cref="RelayCommand"/> used to move a sequence up in the playlist.
        /// </summary>
        public RelayCommand MoveSequenceUpCmd => _moveSequenceUpCmd;

        /// <summary>
        /// Gets a <see cref="RelayCommand"/> used to move a sequence down in the playlist.
        /// </summary>
        public RelayCommand MoveSequenceDownCmd => _moveSequenceDownCmd;

        /// <summary>
        /// Gets a <see cref="RelayCommand"/> used to edit a sequence.
        /// </summary>
        public RelayCommand EditSequenceCmd => _editSequenceCmd;

        /// <summary>
        /// Gets a <see cref="RelayCommand{System.String}"/> used to edit a file.
        /// </summary>
        public RelayCommand<string> EditFileCommand => _editFileCmd;

        /// <summary>
        /// Gets a <see cref="RelayCommand{System.String}"/> used to open the containing folder of a file.
        /// </summary>
        public RelayCommand<string> OpenContainingFolderCommand => _openContainingFolderCmd;

        /// <summary>
        /// Gets a <see cref="RelayCommand{System.String}"/> used to copy a file path to the clipboard.
        /// </summary>
        public RelayCommand<string> CopyPathToClipboardCommand => _copyPathToClipboardCmd;

        /// <summary>
        /// Gets the currently selected sequences from the UI.
        /// </summary>
        public ObservableCollection<Sequence> SelectedSequences => _selectedSequences;

        /// <summary>
        /// Resets the selected sequences managed by this view model.
        /// </summary>
        /// <param name="removedItems">The <see cref="Sequence"/> items which were removed from the selection.</param>
        /// <param name="addedItems">The <see cref="Sequence"/> item which were added to the selection.</param>
        public void UpdateSelectedSequences(IEnumerable<Sequence> addedItems, IEnumerable<Sequence> removedItems)
        {
            // Additions are applied before removals, so a sequence listed in both ends up
            // deselected. ObservableCollection allows duplicates, and Remove drops only the first
            // match.
            foreach (Sequence item in addedItems)
            {
                _selectedSequences.Add(item);
            }

            foreach (Sequence item in removedItems)
            {
                _selectedSequences.Remove(item);
            }

            // These commands' CanExecute depends on the selection, so the buttons stay stale until
            // this is raised.
            this.RemoveSequenceCmd.NotifyCanExecuteChanged();
            this.ReplaceSequenceCmd.NotifyCanExecuteChanged();
            this.MoveSequenceUpCmd.NotifyCanExecuteChanged();
            this.MoveSequenceDownCmd.NotifyCanExecuteChanged();
            this.EditSequenceCmd.NotifyCanExecuteChanged();
        }

        /// <summary>
        /// Executed when the <see cref="AddSequenceCmd"/> is invoked.
        /// </summary>
        private void AddSequenceExec()
        {
            // Each chosen path becomes a new Sequence appended at the end. An empty result adds
            // nothing, and a file already in the playlist is added again.
            var files = this.SelectSequences(true);
            foreach (var file in files)
            {
                this.Playlist.Sequences.Add(new Sequence(file));
            }
        }

        /// <summary>
        /// Executed when the <see cref="ReplaceSequenceCmd"/> is invoked.
        /// </summary>
        private void ReplaceSequenceExec()
        {
            // A replace needs a target, so with nothing selected the file dialog is never shown.
            if (!_selectedSequences.Any())
            {
                return;
            }

            // A single-select dialog, so only the first path is used. A cancelled dialog returns
            // no path and leaves the playlist unchanged.
            string? file = this.SelectSequences(false).FirstOrDefault();
            if (file == null)
            {
                return;
            }

            // The selection is copied first because replacing an item in the playlist can change
            // the UI selection, which feeds back into _selectedSequences while this loop runs.
            // Every selected entry gets the same file.
            foreach (var item in new List<Sequence>(_selectedSequences))
            {
                var idx = this.Playlist.Sequences.IndexOf(item);
                // Returns -1 for a selected item that is no longer in the playlist; such items are
                // skipped.
                if (idx != -1)
                {
                    this.Playlist.Sequences[idx] = new Sequence(file);
                }
            }
        }

        /// <summary>
        /// Executed when the <see cref="ReplaceSequenceCmd"/> is checked for an execution state.
        /// </summary>
        /// <returns>
        /// True if the system should allow invoking the command; otherwise false.
        /// </returns>
        private bool ReplaceSequenceCanExec()
        {
            // True exactly when at least one sequence is selected, because the range is null only
            // for an empty selection.
            return this.GetSelectedSequenceIndexRange().HasValue;
        }

        /// <summary>
        /// Executed when the <see cref="RemoveSequenceCmd"/> is invoked.
        /// </summary>
        private void RemoveSequenceExec()
        {
            // DoRemoveSequences copies its argument, so passing the live selection is fine even
            // though removals change the selection.
            this.DoRemoveSequences(_selectedSequences);
        }

        /// <summary>
        /// Executed when the <see cref="RemoveSequenceCmd"/> is checked for an execution state.
        /// </summary>
        /// <returns>
        /// True if the system should allow invoking the command; otherwise false.
        /// </returns>
        private bool RemoveSequenceCanExec()
        {
            return _selectedSequences.Any();
        }

        /// <summary>
        /// Executed when the <see cref="MoveSequenceUpCmd"/> is invoked.
        /// </summary>
        private void MoveSequenceUpExec()
        {
            var startIndex = this.GetSelectedSequenceIndexRange();
            if (startIndex.HasValue == false)
            {
                return;
            }

            // The selected block is gathered one slot above its current first item, clamped at 0.
            // For example, with selected indices 2, 4 and 5, newIndex starts at 1, and the items
            // are moved in playlist order into 1, 2 and 3, which also closes the gaps.
            int newIndex = Math.Max(0, startIndex.Value - 1);
            // Ascending order matters here: each Move puts the item into the next slot without
            // displacing an already placed selected item.
            foreach (var item in this.GetSelectedSequencesInIndexOrder())
            {
                var idx = this.Playlist.Sequences.IndexOf(item);
                this.Playlist.Sequences.Move(idx, newIndex);
                newIndex++;
            }
        }

        /// <summary>
        /// Executed when the <see cref="MoveSequenceUpCmd"/> is checked for an execution state.
        /// </summary>
        /// <returns>
        /// True if the system should allow invoking the command; otherwise false.
        /// </returns>
        private bool MoveSequenceUpCanExec()
        {
            // Rules: no selection gives false; one item at the top gives false; any gap in the
            // selection gives true, since moving up gathers the items; a contiguous block gives
            // true unless it already starts at 0. So {0,2} gives true and {0,1} gives false.
            var selected = this.GetSelectedSequencesWithIndexInOrder();
            if (selected.Any() == false)
            {
                return false;
            }

            var selectedIndex = selected.First().Index;
            if (selected.Count == 1 && selectedIndex == 0)
            {
                return false;
            }

            var expectedIndex = selectedIndex + 1;
            // expectedIndex tracks the next index a contiguous block would have. The first
            // mismatch shows a gap.
            foreach (var (Index, _) in selected.Skip(1))
            {
                if (Index != expectedIndex)
                {
                    return true;
                }

                expectedIndex++;
            }

            return selectedIndex != 0;
        }

        /// <summary>
        /// Executed when the <see cref="MoveSequenceDownCmd"/> is invoked.
        /// </summary>
        private void MoveSequenceDownExec()
        {
            var endIndex = this.GetSelectedSequenceIndexRange(false);
            if (endIndex.HasValue == false)
            {
                return;
            }

            var selectedSequences = this.GetSelectedSequencesInIndexOrder();
            // The target is the slot just after the block's last item, clamped to the last valid
            // index and to at least 0. With 5 items and indices 1 and 2 selected, newIndex starts
            // at 3.
            int newIndex = Math.Max(0, Math.Min(endIndex.Value + 1, this.Playlist.Sequences.Count - 1));
            foreach (var item in selectedSequences)
            {
                var idx = this.Playlist.Sequences.IndexOf(item);
                this.Playlist.Sequences.Move(idx, newIndex);
                newIndex = Math.Min(newIndex++, this.Playlist.Sequences.Count - 1);
            }
        }

        /// <summary>
        /// Executed when the <see cref="MoveSequenceDownCmd"/> is checked for an execution state.
        /// </summary>
        /// <returns>
        /// True if the system should allow invoking the command; otherwise false.
        /// </returns>
        private bool MoveSequenceDownCanExec()
        {
            // This mirrors MoveSequenceUpCanExec at the bottom end: empty gives false; one item at
            // the last index gives false; a gap gives true; a contiguous block gives true only if
            // it does not already end at the last index.
            var selected = this.GetSelectedSequencesWithIndexInOrder();
            if (selected.Any() == false)
            {
                return false;
            }

            var selectedIndex = selected.Last().Index;
            if (selected.Count == 1 && selectedIndex == this.Playlist.Sequences.Count - 1)
            {
                return false;
            }

            // Contiguity is checked from the first selected index, while the boundary test below
            // uses the last one.
            var expectedIndex = selected.First().Index + 1;
            foreach (var (Index, _) in selected.Skip(1))
            {
                if (Index != expectedIndex)
                {
                    return true;
                }

                expectedIndex++;
            }

            return selectedIndex < this.Playlist.Sequences.Count - 1;
        }

        /// <summary>
        /// Executed when the <see cref="EditSequenceCmd"/> is invoked.
        /// </summary>
        private void EditSequenceExec()
        {
            // Each selected file is opened through the app service one at a time, in selection
            // order rather than playlist order.
            foreach (Sequence sequence in _selectedSequences)
            {
                _appService.EditFile(sequence.Filepath);
            }
        }

        /// <summary>
        /// Executed when the <see cref="EditSequenceCmd"/> is checked for an execution state.
        /// </summary>
        /// <returns>
        /// True if the system should allow invoking the command; otherwise false.
        /// </returns>
        private bool EditSequenceCanExec()
        {
            return _selectedSequences.Any();
        }

        /// <summary>
        /// Executed when the <see cref="AddCleanupSequenceCommand"/> is executed.
        /// </summary>
        [RelayCommand]
        private void AddCleanupSequence()
        {
            // This uses the single-select dialog. When the dialog returns no path, the current
            // cleanup sequence is kept.
            var file = this.SelectSequences(false).FirstOrDefault();
            if (file != null)
            {
                this.Playlist.CleanupSequenceFilepath = file;
            }
        }

        /// <summary>
        /// Executed when the <see cref="RemoveCleanupSequenceCommand"/> is executed.
        /// </summary>
        [RelayCommand]
        private void RemoveCleanupSequence()
        {
            // Null means the playlist has no cleanup sequence.
            this.Playlist.CleanupSequenceFilepath = null;
        }

        /// <summary>
        /// Performs the actual removal of the selected sequences from the collection.
        /// </summary>
        /// <param name="sequences">The sequences being removed from the playlist sequences.</param>
        private void DoRemoveSequences(IEnumerable<Sequence> sequences)
        {
            // The input is copied because removing from the playlist can change the UI selection,
            // and the caller may pass that same live selection collection.
            foreach (var item in new List<Sequence>(sequences))
            {
                this.Playlist.Sequences.Remove(item);
            }
        }

        /// <summary>
        /// Event handler for when a sequence collection changes, triggers the validation check for these commands.
        /// </summary>
        /// <param name="sender">The object that is triggering the event.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> associated with the event.</param>
        private void OnSequencesCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            _moveSequenceUpCmd.NotifyCanExecuteChanged();
            _moveSequenceDownCmd.NotifyCanExecuteChanged();
        }

        /// <summary>
        /// Gets the selected sequences in the order they appear in the playlist collection.
        /// </summary>
        /// <returns>A <see cref="List{T}"/> of <see cref="Sequence"/> instances seleceted in the UI.</returns>
        private List<Sequence> GetSelectedSequencesInIndexOrder()
        {
            // This sorts by current playlist position, so callers can place items without
            // reordering them relative to each other.
            return _selectedSequences.OrderBy(x => this.Playlist.Sequences.IndexOf(x))
                                    .ToList();
        }

        /// <summary>
        /// Gets the selected sequences paired with their index in the playlist.
        /// </summary>
        /// <returns>A list of <see cref="Sequence"/> indexes and the sequences at those indexes.</returns>
        private List<(int Index, Sequence Sequence)> GetSelectedSequencesWithIndexInOrder()
        {
            // The tuples sort by index first, so the first and last entries give the lowest and
            // highest selected playlist positions. A selected item missing from the playlist would
            // get index -1 and sort first.
            return _selectedSequences.Select(x => (this.Playlist.Sequences.IndexOf(x), x))
                                    .OrderBy(x => x)
                                    .ToList();
        }

        /// <summary>
        /// Gets the index of the currently selected range of sequences from the list.
        /// </summary>
        /// <param name="isStart">Flag to indicate whether to return the start range or the end range of the selection.</param>
        /// <returns>The index of the currently selected range, or <c>null</c> if the list is empty.</returns>
        private int? GetSelectedSequenceIndexRange(bool isStart = true)
        {
            // Null stands for "no selection", so every caller checks HasValue before using the
            // index.
            if (_selectedSequences.Count == 0)
            {
                return null;
            }

            if (isStart)
            {
                return this.GetSelectedSequencesWithIndexInOrder().First().Index;
            }
            else
            {
                return this.GetSelectedSequencesWithIndexInOrder().Last().Index;
            }
        }

        /// <summary>
        /// Obtains the path/paths of sequences to add to the playlist.
        /// </summary>
        /// <param name="isSelectMultiple">True if multiple paths can be returned, false if only one is allowed.</param>
        /// <returns>The set of path/paths that will be selected.</returns>
        private IEnumerable<string> SelectSequences(bool isSelectMultiple)
        {
            // The title depends only on the flag: multi-select shows the multiple-sequence prompt,
            // and single-select shows the cleanup prompt.
            return _windowService.ShowRALLEREXLibraryFileSelectionDialog(
                multiselect: isSelectMultiple,
                defaultFilter: null,
                title: isSelectMultiple ? ZenriVel.UI.Properties.Resources.SelectMultipleSequences : ZenriVel.UI.Properties.Resources.SelectCleanupSequence);
        }

        /// <summary>
        /// Executed when the <see cref="EditFileCommand"/> runs.
        /// </summary>
        /// <param name="parameter">The parameter containing the path to the file to edit.</param>
        private void EditFileExec(string? parameter)
        {
            // This repeats the CanExecute test because Execute can be invoked directly, without
            // that check.
            if (string.IsNullOrWhiteSpace(parameter) == false)
            {
                _appService.EditFile(parameter);
            }
        }

        /// <summary>
        /// Executed to check whether the <see cref="EditFileCommand"/> can execute.
        /// </summary>
        /// <param name="parameter">The parameter containing the path to the file to edit.</param>
        /// <returns>True if the command can execute; otherwise false.</returns>
        private bool EditFileCanExec(string? parameter)
        {
            return string.IsNullOrWhiteSpace(parameter) == false;
        }

        /// <summary>
        /// Executed when the <see cref="OpenContainingFolderCommand"/> runs.
        /// </summary>
        /// <param name="parameter">The parameter containing the path to the file to open the folder for.</param>
        private void OpenContainingFolderExec(string? parameter)
        {
            // This repeats the CanExecute test because Execute can be invoked directly, without
            // that check.
            if (string.IsNullOrWhiteSpace(parameter) == false)
            {
                _appService.OpenFileLocation(parameter);
            }
        }

        /// <summary>
        /// Executed when the <see cref="OpenContainingFolderCommand"/> is checked to determine if it can execute.
        /// </summary>
        /// <param name="parameter">The parameter containing the path to the file to open the folder for.</param>
        /// <returns>True if the command can execute; otherwise false.</returns>
        private bool OpenContainingFolderCanExec(string? parameter)
        {
            return string.IsNullOrWhiteSpace(parameter) == false;
        }

        /// <summary>
        /// Executed when the <see cref="CopyPathToClipboardCommand"/> runs.
        /// </summary>
        /// <param name="parameter">The parameter containing the path to copy to the clipboard.</param>
        private void CopyPathToClipboardExec(string? parameter)
        {
            // Blank or whitespace paths are ignored, as in CanExecute.
            if (string.IsNullOrWhiteSpace(parameter) == false)
            {
                // Any clipboard failure is swallowed, so this command never throws into the UI and
                // a failed copy leaves no message.
                try
                {
                    // The clipboard is cleared before the text is set, so old content of other
                    // formats does not remain next to the path.
                    _clipboardService.Clear();
                    _clipboardService.SetUnicodeText(parameter);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Executed to check whether the <see cref="CopyPathToClipboardCommand"/> can execute.
        /// </summary>
        /// <param name="parameter">The parameter containing the path to copy to the clipboard.</param>
        /// <returns>True if the command can execute; otherwise false.</returns>
        private bool CopyPathToClipboardCanExec(string? parameter)
        {
            return string.IsNullOrWhiteSpace(parameter) == false;
        }
    }
}
