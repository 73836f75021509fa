using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZenriVel.DotNetShared;
using ZenriVel.DotNetShared.Global;
using ZenriVel.UI.Properties;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.UI.ViewModels.Helpers
{
	/// <summary>
	/// Extension methods for the file picker service in presentation layer
	/// </summary>
	internal static class FilepickerExtensions
	{
		/// <summary>
		/// Resources.CueFileType is the label shown in the filter list, and only files ending in
		/// .xml are listed.
		/// </summary>
		private static readonly string _cueFilter = Resources.CueFileType + @"|*.xml";

		/// <summary>
		/// Last folders are static, so they are shared by every caller for the life of the process
		/// and are never saved. Show open and show save share the first field, sequence picking has
		/// its own, and cue open and save share the last.
		/// </summary>
		static string _lastShowDir;
		static string _lastSequenceDir;
		static string _lastCueDir;

		/// <summary>
		/// Shows the open file dialog to pick a show file to open.
		/// </summary>
		/// <param name="windowService">Our IWindowService</param>
		/// <param name="rallerexPath">The I/O API for all things related to RALLEREX paths</param>
		/// <param name="allowMultiple">allow picking multiple files</param>
		/// <param name="existingFilepath">If there is already an exiting file path to use</param>
		/// <param name="windowTitle">Optional override to the dialog window bar title to use instead of
		/// the defalt "Select Show File" message.</param>
		/// <returns>any file paths the user picked</returns>
		public static IEnumerable<string> PickShowFilesWithPermissions(this IWindowService windowService, ILORPath rallerexPath, 
			bool allowMultiple, string existingFilepath, string windowTitle = null)
		{
			var showDir = rallerexPath.GetDirectory(PathIds.FinalShows);

			var options = new OpenFileDialogOptions
			{
				Filter = rallerexPath.ShowFileFilter(),
				InitialDirectory = GetDirectory(existingFilepath, _lastShowDir, showDir),
				Title = windowTitle ?? Resources.SelectShowFile,
				Multiselect = allowMultiple
			};
			// The shortcut is added only when the default show folder resolves to a non-empty
			// path. With none, the dialog opens with no custom place.
			if (!string.IsNullOrEmpty(showDir))
			{
				options.CustomPlaces.Add(new FileDialogCustomPlace(showDir));
			}

			var result = windowService.ShowOpenFileDialog(options);

			if (result.DialogResult)
			{
				// Only the first picked file's folder is remembered, which matches the others when
				// several files come from one dialog.
				_lastShowDir = Path.GetDirectoryName(result.FileName);

				return result.FileNames;
			}

			// Cancelling returns an empty sequence, never null, and leaves the remembered folder
			// unchanged.
			return Enumerable.Empty<string>();
		}

		/// <summary>
		/// Shows a modal file dialog to get a save path to save a show file with, with given base path and file name 
		/// </summary>
		/// <param name="windowService">Our IWindowService</param>
		/// <param name="rallerexPath">The I/O API for all things related to RALLEREX paths</param>
		/// <param name="filename">last used save as path + filename or just filename to use</param>
		/// <param name="windowTitleOverride">Allows overriding of the window title with anything else.</param>
		/// <returns>full path + filename of final save path to use or null if cancelled</returns>
		public static string? SaveShowFileAsWithPermissions(this IWindowService windowService, ILORPath rallerexPath,
			string filename, string? windowTitleOverride = null)
		{
			var showdir = rallerexPath.GetDirectory(PathIds.FinalShows);

			var options = new SaveFileDialogOptions
			{
				Filter = rallerexPath.ShowFileFilter(),
				InitialDirectory = GetDirectory(filename, _lastShowDir, showdir),
				Title = windowTitleOverride ?? Resources.SelectShowFile,
				FileName = filename ?? string.Empty
			};
			if (!string.IsNullOrEmpty(showdir))
			{
				options.CustomPlaces.Add(new FileDialogCustomPlace(showdir));
			}

			var result = windowService.ShowSaveFileDialog(options);

			if (result.DialogResult)
			{
				// Saving remembers the folder in the same field the show open dialog reads, so the
				// next open starts where the last save went.
				_lastShowDir = Path.GetDirectoryName(result.FileName);

				return result.FileName;
			}

			// Null means cancelled. The remembered folder is left unchanged in that case.
			return null;
		}

		/// <summary>
		/// Get the last directory used for that section or the override backup directory
		/// </summary>
		/// <param name="filename">Existing filename to extract folder path from</param>
		/// <param name="lastDir">Last directory used for that particular section</param>
		/// <param name="backUpDir">Default folder to use if no last used one</param>
		/// <returns>directory path</returns>
		private static string GetDirectory(string filename, string lastDir, string backUpDir)
		{
			// Stays null for a null or empty filename, which is what lets the fallback chain below
			// reach the last-used and default folders.
			string? parsedDir = null;
			if (!string.IsNullOrEmpty(filename))
			{
				// We have to support passing filename, pos 0 (i.e. argument passed to the app) to select a file by default!
				parsedDir = Path.GetDirectoryName(filename);
			}
			// Path.GetDirectoryName returns null for a root path such as "C:\" but an empty string
			// for a bare file name such as "show.xml"; both fall through to the last-used folder
			// and then the default folder.
			return string.IsNullOrEmpty(parsedDir) ? lastDir ?? backUpDir : parsedDir;
		}

		/// <summary>
		/// Shows the select a sequence dialog
		/// </summary>
		/// <param name="windowService">Our IWindowService</param>
		/// <param name="allowMultiple">Do you want to allow the selection of more than one sequence?</param>
		/// <param name="existingFilepath">Last used filepath if any</param>
		/// <param name="windowTitle">Optional window title if you want to override the default window title</param>
		/// <returns>List of paths to show any sequences selected by the user</returns>
		public static IEnumerable<string> PickSequencesWindow(this IWindowService windowService, 
			bool allowMultiple, string existingFilepath, string? windowTitle = null)
		{
			// Unlike the show-file methods, this reads the static RALLEREXPath rather than an ILORPath
			// passed in, so callers cannot supply a different path source here.
			var showDir = RALLEREXPath.GetDirectory(PathIds.FinalShows);

			var options = new OpenFileDialogOptions
			{
				Filter = RALLEREXPath.SequenceFileFilter(true, true),
				InitialDirectory = GetDirectory(existingFilepath, _lastSequenceDir, showDir),
				Multiselect = allowMultiple,
				Title = windowTitle ?? (allowMultiple ? Resources.SelectMultipleSequences : Resources.SelectSingleSequence),
			};
			if (!string.IsNullOrEmpty(showDir))
			{
				options.CustomPlaces.Add(new FileDialogCustomPlace(showDir));
			}

			var result = windowService.ShowOpenFileDialog(options);

			if (result.DialogResult)
			{
				_lastSequenceDir = Path.GetDirectoryName(result.FileName);

				return result.FileNames;
			}

			return Enumerable.Empty<string>();
		}

		/// <summary>
		/// Shows the select a cue file dialog
		/// </summary>
		/// <param name="windowService">Our IWindowService</param>
		/// <param name="allowMultiple">allow picking multiple files</param>
		/// <param name="existingFilepath">Any existing file path to try and use first</param>
		/// <param name="windowTitle">Optional window title if you want to override the default window title</param>
		/// <returns>any file paths the user picked</returns>
		public static IEnumerable<string> PickCueFilesWithPermissions(this IWindowService windowService, 
			bool allowMultiple, string existingFilepath, string? windowTitle = null)
		{
			var showDir = RALLEREXPath.GetDirectory(PathIds.FinalShows);

			var options = new OpenFileDialogOptions
			{
				Filter = _cueFilter,
				InitialDirectory = GetDirectory(existingFilepath, _lastCueDir, showDir),
				Title = windowTitle ?? Resources.CueFileOpenCaption,
				Multiselect = allowMultiple,
			};
			if (!string.IsNullOrEmpty(showDir))
			{
				options.CustomPlaces.Add(new FileDialogCustomPlace(showDir));
			}

			var result = windowService.ShowOpenFileDialog(options);

			if (result.DialogResult)
			{
				// Picking and saving cue files share this field, so opening a cue file also moves
				// the start folder for the next cue save.
				_lastCueDir = Path.GetDirectoryName(result.FileName);

				return result.FileNames;
			}

			return Enumerable.Empty<string>();
		}

		/// <summary>
		/// Shows a modal file dialog to get a save path for a cue file
		/// </summary>
		/// <param name="windowService">Our IWindowService</param>
		/// <param name="rallerexPath">the RALLEREX path interface</param>
		/// <param name="filename">last used save as path + filename or just filename to use</param>
		/// <param name="windowTitle">Optional window title if you want to override the default window title</param>
		/// <returns>full path + filename of final save path to use or null if cancelled</returns>
		public static string? SaveCueFileAsWithPermissions(this IWindowService windowService, ILORPath rallerexPath, string filename, string? windowTitle = null)
		{
			// Cue files have no folder of their own here. The default start folder and shortcut
			// are the final shows folder, as for show files.
			var cueDir = rallerexPath.GetDirectory(PathIds.FinalShows);

			var options = new SaveFileDialogOptions
			{
				Filter = _cueFilter,
				InitialDirectory = GetDirectory(filename, _lastCueDir, cueDir),
				Title = windowTitle ?? Resources.CueFileSaveCaption,
				FileName = filename ?? string.Empty
			};
			if (!string.IsNullOrEmpty(cueDir))
			{
				options.CustomPlaces.Add(new FileDialogCustomPlace(cueDir));
			}

			var result = windowService.ShowSaveFileDialog(options);

			if (result.DialogResult)
			{
				_lastCueDir = Path.GetDirectoryName(result.FileName);

				return result.FileName;
			}

			return null;
		}
	}
}
