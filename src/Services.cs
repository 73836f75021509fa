/*
 * Shows the file dialogs for choosing show files to open or save and sequence files to open, and
 * remembers the folder of each confirmed choice for the next dialog. Its state lives in static
 * fields shared by every caller in the process: the documents folder, resolved once when the type
 * is first used; a sequence default equal to that folder; and separate remembered folders for
 * shows and for sequences. Each dialog asks GetInitialDirectory for its starting folder and pins
 * the documents folder as a custom place when one exists. Cancelling a dialog leaves the
 * remembered folders untouched.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZenriVel.DotNetShared;
using ZenriVel.UI.Services.Windows;
using ZenriVel.UI.Properties;

namespace ZenriVel.Tray
{
    internal static class Services
    {
        private static readonly string? _documentsDirectory;
        private static readonly string? _sequenceDirectory;
        /// <summary>
        /// Shared by the show open and save dialogs, so a save location also becomes the next open
        /// location and the reverse; it stays null until a show dialog is confirmed.
        /// </summary>
        private static string? _showDirectory;
        /// <summary>
        /// Kept apart from the show folder, so choosing sequences never changes where show dialogs
        /// start.
        /// </summary>
        private static string? _sequenceDialogDirectory;
        static Services()
        {
            _documentsDirectory = RALLEREXPath.Instance.GetDirectory(PathIds.Documents);
            _sequenceDirectory = _documentsDirectory;
        }

        public static IEnumerable<string> SelectShowFiles(IWindowService windowService, bool multiselect, string? existingFilepath, string? windowTitle = null)
        {
            var openFileDialog = new OpenFileDialogOptions
            {
                Filter = RALLEREXPath.Instance.ShowFileFilter(),
                InitialDirectory = GetInitialDirectory(existingFilepath, _showDirectory, _documentsDirectory),
                Title = windowTitle ?? Resources.SelectShowFile,
                Multiselect = multiselect,
            };
            if (!string.IsNullOrEmpty(_documentsDirectory))
                openFileDialog.CustomPlaces.Add(new FileDialogCustomPlace(_documentsDirectory));

            var dialogResult = windowService.ShowOpenFileDialog(openFileDialog);
            if (dialogResult.DialogResult)
            {
                // Only the folder of FileName is remembered, even when several files were
                // selected.
                _showDirectory = Path.GetDirectoryName(dialogResult.FileName);
                return dialogResult.FileNames;
            }
            // Cancel yields an empty sequence rather than null, so callers can enumerate the
            // result without a null check.
            return Enumerable.Empty<string>();
        }

        public static string? SelectSaveShowFilepath(IWindowService windowService, string filename, string? windowTitle = null)
        {
            // The suggested filename doubles as the existing path: a full path opens the dialog in
            // its folder, while a bare name falls back to the remembered or documents folder.
            var saveFileDialog = new SaveFileDialogOptions
            {
                Filter = RALLEREXPath.Instance.ShowFileFilter(),
                InitialDirectory = GetInitialDirectory(filename, _showDirectory, _documentsDirectory),
                Title = windowTitle ?? Resources.SelectShowFile,
                FileName = filename ?? string.Empty,
            };
            if (!string.IsNullOrEmpty(_documentsDirectory))
                saveFileDialog.CustomPlaces.Add(new FileDialogCustomPlace(_documentsDirectory));

            var dialogResult = windowService.ShowSaveFileDialog(saveFileDialog);
            if (dialogResult.DialogResult)
            {
                _showDirectory = Path.GetDirectoryName(dialogResult.FileName);
                return dialogResult.FileName;
            }
            // Null tells the caller the dialog was cancelled; the remembered show folder is
            // unchanged.
            return null;
        }

        public static IEnumerable<string> SelectSequenceFiles(IWindowService windowService, bool multiselect,
            string? existingFilepath, string? windowTitle = null)
        {
            // The filter is requested with both showNonRallerexFiles and showBackupFiles set.
            // Without a caller-supplied title, the wording depends on multiselect.
            var openFileDialog = new OpenFileDialogOptions
            {
                Filter = RALLEREXPath.Instance.SequenceFileFilter(showNonRallerexFiles: true, showBackupFiles: true),
                InitialDirectory = GetInitialDirectory(existingFilepath, _sequenceDialogDirectory, _sequenceDirectory),
                Multiselect = multiselect,
                Title = windowTitle ??
                        (multiselect ? Resources.SelectMultipleSequences : Resources.SelectCleanupSequence),
            };
            if (!string.IsNullOrEmpty(_sequenceDirectory))
                openFileDialog.CustomPlaces.Add(new FileDialogCustomPlace(_sequenceDirectory));

            var dialogResult = windowService.ShowOpenFileDialog(openFileDialog);
            if (dialogResult.DialogResult)
            {
                _sequenceDialogDirectory = Path.GetDirectoryName(dialogResult.FileName);
                return dialogResult.FileNames;
            }
            return Enumerable.Empty<string>();
        }

        /// <summary>
        /// Precedence is the existing file's folder, then the last folder used, then the default.
        /// For example, "C:\Shows\a.rxshow" gives "C:\Shows" whatever was used last. An empty
        /// existingFilepath, or a bare file name, skips straight to the remembered folder.
        /// </summary>
        private static string GetInitialDirectory(string? existingFilepath, string? lastDirectory, string? defaultDirectory)
        {
            string? dialogDirectory = null;
            if (!string.IsNullOrEmpty(existingFilepath))
                dialogDirectory = Path.GetDirectoryName(existingFilepath);
            // An empty dialogDirectory covers both a missing path and a bare name, because
            // GetDirectoryName returns an empty string for a name with no folder.
            return string.IsNullOrEmpty(dialogDirectory) ? lastDirectory ?? defaultDirectory! : dialogDirectory;
        }
    }
}
