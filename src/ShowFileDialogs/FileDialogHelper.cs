/*
 * Shows open and save file dialogs for show, sequence and cue files through an IWindowService, and
 * remembers the folder of the last confirmed choice for each file kind. Each method builds options
 * with a filter, the caller's title or a resource default, a starting folder from
 * ResolveInitialDirectory and, when it is set, a custom place. On confirmation it stores the
 * chosen file's folder in a static field, so later dialogs of that kind open there. Show browse
 * and save share one such field, and so do cue browse and save; all of this state is shared by
 * every caller in the process.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.Generic;
using System.IO;



using ZenriVel.DotNetShared;
using ZenriVel.Tray.Models;
using ZenriVel.UI.Services.Windows;
using ZenriVel.UI.Properties;

using ZenriVel.UI;
using ZenriVel.UI.Services;


namespace ShowFileDialogs
{
    internal static class FileDialogHelper
    {
        /// <summary>
        /// These are filled once by the static constructor and all three hold the same directory,
        /// the one returned for PathIds.ShowFile, so every dialog kind falls back to and lists that
        /// folder.
        /// </summary>
        private static readonly string ShowFilesFolder;
        private static readonly string CueFilesFolder;
        private static readonly string DefaultShowFolder;
        /// <summary>
        /// Filter in the dialog's description|pattern form, limited to .lorcue files.
        /// </summary>
        private static readonly string CueFilter;

        /// <summary>
        /// Each stays null until a dialog of its kind is confirmed, which lets
        /// ResolveInitialDirectory fall through to the default folders.
        /// </summary>
        private static string? LastShowFolder;
        private static string? LastCueFolder;
        private static string? LastSequenceFolder;

        /// <summary>
        /// Runs once before the class is first used; DefaultShowFolder has to be set before the two
        /// folder fields copy it.
        /// </summary>
        static FileDialogHelper()
        {
            CueFilter = $"{Resources.CueFileType}|*.lorcue";
            DefaultShowFolder = RALLEREXPath.Instance.GetDirectory(PathIds.ShowFile);
            ShowFilesFolder = DefaultShowFolder;
            CueFilesFolder = DefaultShowFolder;
        }

        /// <summary>
        /// Returns every selected path, or an empty sequence (never null) when the dialog is
        /// cancelled.
        /// </summary>
        public static IEnumerable<string> BrowseShowFiles(IWindowService windowService, bool multiselect, string existingFilepath, string? windowTitle = null)
        {
            var options = new OpenFileDialogOptions()
            {
                Filter = RALLEREXPath.Instance.ShowFileFilter(),
                InitialDirectory = ResolveInitialDirectory(existingFilepath, LastShowFolder, ShowFilesFolder),
                Title = windowTitle ?? Resources.SelectShowFile,
                Multiselect = multiselect
            };

            if (!string.IsNullOrEmpty(ShowFilesFolder))
            {
                options.CustomPlaces.Add(new FileDialogCustomPlace(ShowFilesFolder));
            }

            var result = windowService.ShowOpenFileDialog(options);
            if (result.DialogResult)
            {
                // The remembered folder comes from FileName alone, even when multiselect returns
                // several files.
                LastShowFolder = Path.GetDirectoryName(result.FileName);
                return result.FileNames;
            }
            return System.Linq.Enumerable.Empty<string>();
        }

        /// <summary>
        /// Returns the chosen path, or null on cancel; a null existingFilename still becomes an
        /// empty suggested name rather than reaching the dialog.
        /// </summary>
        public static string? SaveShowFile(IWindowService windowService, string existingFilename, string? windowTitle = null)
        {
            var options = new SaveFileDialogOptions()
            {
                Filter = RALLEREXPath.Instance.ShowFileFilter(),
                InitialDirectory = ResolveInitialDirectory(existingFilename, LastShowFolder, ShowFilesFolder),
                Title = windowTitle ?? Resources.SelectShowFile,
                FileName = existingFilename ?? string.Empty,
            };

            if (!string.IsNullOrEmpty(ShowFilesFolder))
            {
                options.CustomPlaces.Add(new FileDialogCustomPlace(ShowFilesFolder));
            }

            var result = windowService.ShowSaveFileDialog(options);

            if (result.DialogResult)
            {
                LastShowFolder = Path.GetDirectoryName(result.FileName);
                return result.FileName;
            }
            return null;
        }

        /// <summary>
        /// Unlike the show and cue methods, the default title here depends on multiselect, and the
        /// fallback folder and custom place are the shared default show folder.
        /// </summary>
        public static IEnumerable<string> BrowseSequenceFiles(IWindowService windowService, bool multiselect, string existingFilepath, string? windowTitle = null)
        {
            var options = new OpenFileDialogOptions()
            {
                Filter = RALLEREXPath.Instance.SequenceFileFilter(true, true),
                InitialDirectory = ResolveInitialDirectory(existingFilepath, LastSequenceFolder, DefaultShowFolder),
                Multiselect = multiselect,
                Title = windowTitle ?? (multiselect ? Resources.SelectMultipleSequences : Resources.SelectSingleSequence)
            };

            if (!string.IsNullOrEmpty(DefaultShowFolder))
            {
                options.CustomPlaces.Add(new FileDialogCustomPlace(DefaultShowFolder));
            }

            var result = windowService.ShowOpenFileDialog(options);
            if (result.DialogResult)
            {
                LastSequenceFolder = Path.GetDirectoryName(result.FileName);
                return result.FileNames;
            }
            return System.Linq.Enumerable.Empty<string>();
        }

        /// <summary>
        /// Follows the same flow as BrowseShowFiles, but with the cue filter, cue captions and
        /// LastCueFolder.
        /// </summary>
        public static IEnumerable<string> BrowseCueFiles(IWindowService windowService, bool multiselect, string existingFilepath, string? windowTitle = null)
        {
            var options = new OpenFileDialogOptions()
            {
                Filter = CueFilter,
                InitialDirectory = ResolveInitialDirectory(existingFilepath, LastCueFolder, CueFilesFolder),
                Title = windowTitle ?? Resources.CueFileOpenCaption,
                Multiselect = multiselect
            };

            if (!string.IsNullOrEmpty(CueFilesFolder))
            {
                options.CustomPlaces.Add(new FileDialogCustomPlace(CueFilesFolder));
            }

            var result = windowService.ShowOpenFileDialog(options);
            if (result.DialogResult)
            {
                LastCueFolder = Path.GetDirectoryName(result.FileName);
                return result.FileNames;
            }
            return System.Linq.Enumerable.Empty<string>();
        }

        /// <summary>
        /// Save counterpart of BrowseCueFiles; saving also updates LastCueFolder, so the next cue
        /// browse opens where the file was saved.
        /// </summary>
        public static string? SaveCueFile(IWindowService windowService, string existingFilename, string? windowTitle = null)
        {
            var options = new SaveFileDialogOptions()
            {
                Filter = CueFilter,
                InitialDirectory = ResolveInitialDirectory(existingFilename, LastCueFolder, CueFilesFolder),
                Title = windowTitle ?? Resources.CueFileSaveCaption,
                FileName = existingFilename ?? string.Empty,
            };

            if (!string.IsNullOrEmpty(CueFilesFolder))
            {
                options.CustomPlaces.Add(new FileDialogCustomPlace(CueFilesFolder));
            }

            var result = windowService.ShowSaveFileDialog(options);

            if (result.DialogResult)
            {
                LastCueFolder = Path.GetDirectoryName(result.FileName);
                return result.FileName;
            }
            return null;
        }
        /// <summary>
        /// Example: existingFilepath C:\Shows\a.lor gives C:\Shows, while a null or empty path with
        /// a null lastFolder gives defaultFolder. The ! only silences the nullable warning, so a
        /// null default still comes back as null.
        /// </summary>
        private static string ResolveInitialDirectory(string? existingFilepath, string? lastFolder, string? defaultFolder)
        {
            string? possibleFolder = null;

            if (!string.IsNullOrEmpty(existingFilepath))
            {
                possibleFolder = Path.GetDirectoryName(existingFilepath);
            }

            // An existing path's folder wins, then the folder last used in this dialog kind, then
            // the default. Path.GetDirectoryName gives null for a root path such as "C:\" and an
            // empty string for a bare file name, so those cases also fall through to the last folder.
            return string.IsNullOrEmpty(possibleFolder) ? lastFolder ?? defaultFolder! : possibleFolder;
        }

    }
}
