/*
 * Lists the background tasks reported by a task manager and offers a command that creates playback
 * files for the sequences the player may need. Manager events add or remove rows on the UI
 * dispatcher, and the status text follows the row count. The command picks its sources by player
 * mode: schedule overrides and active shows in the LightOMusic modes, or cue shows loaded from the
 * file browser otherwise. Each source becomes at most one job, and a set shared across the run
 * ensures each sequence file is claimed by only one job. Each job is registered with the manager,
 * and the command waits for all of them before enabling itself again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.DotNetShared.Threading;
using ZenriVel.PlayerLib;
using ZenriVel.SequencerLib;
using ZenriVel.Tray.Models.Shows;
using ZenriVel.Tray.Shows;
using ZenriVel.UI;
using ZenriVel.UI.Properties;
using ZenriVel.UI.Services.Windows;
using ZenriVel.UI.Threading;
using Microsoft.Extensions.Logging;

namespace ZenriVel.Tray.ShowControl;

public sealed partial class PlaybackFileTasksViewModel : ViewModelBase
{
	private readonly IWindowService windowService;
	private readonly IBackgroundTaskManager? backgroundTaskManager;
	private readonly IShowPlayerController? showPlayerController;
	private readonly IShowsController? showsController;
	private readonly IPlaybackFileService? playbackFileService;
	private readonly ObservableCollection<ObservableBackgroundTaskViewModel> backgroundTasks;

	[ObservableProperty] private bool hasTasks;

	[ObservableProperty] private string status;

	[ObservableProperty] private bool canCreatePlaybackFile;
	private readonly AsyncRelayCommand createPlaybackFilesCommand;

	public PlaybackFileTasksViewModel(
		IWindowService windowService,
		IBackgroundTaskManager backgroundTaskManager,
		IShowPlayerController showPlayerController,
		IShowsController showsController,
		IPlaybackFileService playbackFileService)
	{
		backgroundTasks = new ObservableCollection<ObservableBackgroundTaskViewModel>();
		status = string.Empty;

		this.windowService = windowService;
		// The can-execute check reads CanCreatePlaybackFile, but changing that property does not
		// refresh the command. Each change is therefore followed by a call to
		// NotifyCanExecuteChanged.
		createPlaybackFilesCommand = new AsyncRelayCommand(CreatePlaybackFiles, () => CanCreatePlaybackFile);
		this.backgroundTaskManager = backgroundTaskManager;
		this.showPlayerController = showPlayerController;
		this.showsController = showsController;
		this.playbackFileService = playbackFileService;

		CanCreatePlaybackFile = true;
		CreatePlaybackFilesCommand.NotifyCanExecuteChanged();
		backgroundTaskManager.TaskAdded += BackgroundTaskManager_OnTaskAdded;
		backgroundTaskManager.TaskCompleted += BackgroundTaskManager_OnTaskCompleted;

		// Tasks that were already running before this view model existed are shown as well; the
		// events are hooked first, so a task added in between is reported twice and gets one row.
		foreach (var task in backgroundTaskManager.RunningTasks)
			BackgroundTaskManager_OnTaskAdded(backgroundTaskManager, task);
	}

	public ObservableCollection<ObservableBackgroundTaskViewModel> BackgroundTasks => backgroundTasks;

	public AsyncRelayCommand CreatePlaybackFilesCommand => createPlaybackFilesCommand;

	private void BackgroundTaskManager_OnTaskAdded(object? sender, BackgroundTask task)
	{
		UIDispatcher.QueueAction(() =>
		{
			// The same task can be reported twice, from the constructor loop and from the event,
			// so a second report is dropped here.
			if (BackgroundTasks.Any(m => m.Task == task))
				return;
			HasTasks = true;
			BackgroundTasks.Add(new ObservableBackgroundTaskViewModel(task));
			UpdateStatus();
		});
	}

	private void BackgroundTaskManager_OnTaskCompleted(object? sender, BackgroundTask task)
	{
		// The lookup is queued to the UI dispatcher as well, behind the add queued before it, so a
		// task that completes before its add has run is still found.
		UIDispatcher.QueueAction(() =>
		{
			var taskViewModel = BackgroundTasks.FirstOrDefault(m => m.Task == task);
			if (taskViewModel != null)
			{
				BackgroundTasks.Remove(taskViewModel);
				taskViewModel.Cleanup();
				// HasTasks is taken from the manager's running tasks, not from the row count.
				HasTasks = backgroundTaskManager?.RunningTasks.Any() ?? false;
				UpdateStatus();
			}
		});
	}

	private void UpdateStatus()
	{
		switch (BackgroundTasks.Count)
		{
			case 0:
				Status = Resources.BackgroundTaskStatus_Empty;
				break;
			// The single and multiple cases use separate resource strings. Both receive the count
			// as format argument {0}.
			case 1: Status = string.Format(Resources.BackgroundTaskStatus_SingleTask, BackgroundTasks.Count);
				break;
			default: Status = string.Format(Resources.BackgroundTaskStatus_MultipleTasks, BackgroundTasks.Count);
				break;
		}
	}

	private async Task CreatePlaybackFiles()
	{
		if (showPlayerController == null)
			return;

		// The command stays disabled until all jobs have ended, failed or not.
		CanCreatePlaybackFile = false;
		createPlaybackFilesCommand.NotifyCanExecuteChanged();

		// The list is declared outside the try so the finally block can dispose the token sources
		// of the jobs that were created. If building the jobs throws, the list stays empty.
		var jobs = new List<(Task Task, CancellationTokenSource CancellationTokenSource)>();

		try
		{
			// This set is shared by every job builder in this run, so each sequence filepath goes
			// into at most one job.
			var generatedPlaybackFiles = new HashSet<string>();

			switch (showPlayerController.Status.PlayerMode)
			{
				case PlayerMode.LightOMusicLive:
				case PlayerMode.LightOMusic:
					{
						jobs = GetLightOMusicLiveCreatePlaybackFileJobs(generatedPlaybackFiles);
						break;
					}
				default:
					{
						jobs = GetSequencerCreatePlaybackFileJobs(generatedPlaybackFiles);
						break;
					}
			}

			// The builders are enumerated inside them, so the jobs are already running by this
			// point. If any job faults, this await rethrows, but the finally block still runs.
			await Task.WhenAll(jobs.Select(x => x.Task));
		}
		finally
		{
			foreach (var job in jobs)
				job.CancellationTokenSource.Dispose();

			CanCreatePlaybackFile = true;
			createPlaybackFilesCommand.NotifyCanExecuteChanged();
		}
	}

	private List<(Task Task, CancellationTokenSource CancellationTokenSource)> GetLightOMusicLiveCreatePlaybackFileJobs(HashSet<string> generatedPlaybackFiles)
	{
		var jobs = new List<(Task Task, CancellationTokenSource CancellationTokenSource)>();
		if (backgroundTaskManager == null ||
		    showsController == null ||
		    showPlayerController == null ||
			playbackFileService == null)
			return jobs;

		// Overrides are collected first, and their jobs are built before the show jobs, so
		// overrides claim their sequences first.
		var showOverrides = showPlayerController.GetShowOverrides();
		var shows = showsController.GetShows().Where(s => s.IsActive).ToList();
		var upcomingShows = showPlayerController.Status.UpcomingShows.ToList();
		var showsInPlaylist = new List<Show>();
		var processedFilepaths = new HashSet<string>();

		// Grab 1 show for each show in upcoming shows playlist, we only want to create unique Filepath.
		foreach (var show in upcomingShows)
		{
			// Each upcoming entry is matched to the first active show with the same filepath. An
			// entry with no match, a blank filepath or an already taken filepath adds nothing.
			var matchingShow = shows.FirstOrDefault(s => s.Filepath == show.Filepath);
			if (string.IsNullOrWhiteSpace(matchingShow?.Filepath) == false && processedFilepaths.Contains(matchingShow.Filepath) == false)
			{
				processedFilepaths.Add(matchingShow.Filepath);
				showsInPlaylist.Add(matchingShow);
			}
		}

		var today = DateTime.Today;
		// Active shows outside the upcoming list are added after it, only if their filepath is
		// unseen and MaxEndDate is today or later. Upcoming shows therefore keep their playlist
		// order at the front.
		foreach (var show in shows)
		{
			if (string.IsNullOrWhiteSpace(show.Filepath) == false &&
			    processedFilepaths.Contains(show.Filepath) == false &&
			    show.MaxEndDate >= today)
			{
				processedFilepaths.Add(show.Filepath);
				showsInPlaylist.Add(show);
			}
		}

		// The job builders are lazy iterators. AddRange runs them, and that run updates
		// generatedPlaybackFiles and registers each task, so the order of these two calls decides
		// which job gets a shared file.
		jobs.AddRange(GetOverrideCreatePlaybackJobs(backgroundTaskManager, playbackFileService, generatedPlaybackFiles, showOverrides));
		jobs.AddRange(GetLightOMusicShowCreatePlaybackJobs(backgroundTaskManager, playbackFileService, generatedPlaybackFiles, showsInPlaylist));
		return jobs;
	}

	private List<(Task Task, CancellationTokenSource CancellationTokenSource)> GetSequencerCreatePlaybackFileJobs(HashSet<string> generatedPlaybackFiles)
	{
		var jobs = new List<(Task Task, CancellationTokenSource CancellationTokenSource)>();
		if (backgroundTaskManager == null ||
		    showPlayerController == null ||
		    playbackFileService == null)
			return jobs;

		// Get unique cues between all sequencer files
		var files = windowService.GetFileBrowserFiles(true);
		var cueShows = new List<CueShow>();
		// A file that fails to load as a cue show is skipped, and the remaining files are still
		// used.
		foreach (var file in files)
		{
			try
			{
				cueShows.Add(CueShow.Load(file));
			}
			catch (Exception)
			{
				// ignored
			}
		}

		jobs.AddRange(GetCueShowCreatePlayBackBackgroundJobs(backgroundTaskManager, playbackFileService, generatedPlaybackFiles, cueShows));
		return jobs;
	}

	private static IEnumerable<(Task Task, CancellationTokenSource CancellationTokenSource)> GetCueShowCreatePlayBackBackgroundJobs(
		IBackgroundTaskManager backgroundTaskManager,
		IPlaybackFileService playbackFileService,
		HashSet<string> generatedPlaybackFiles,
		IEnumerable<CueShow> cueShows)
	{
		foreach (var show in cueShows)
		{
			// Sequences already claimed by an earlier show are removed. For example, if show A has
			// {x, y} and show B has {y, z}, A's job gets x and y and B's job gets only z. If B has
			// only {y}, no job is created for B.
			var distinctShowSequences = show.Cues
				.Select(s => s.Filepath)
				.Distinct()
				.Except(generatedPlaybackFiles)
				.ToList();
			if (distinctShowSequences.Any() == false)
				continue;

			// The sequences are claimed before the job starts, so the next show in this loop
			// already sees them as taken.
			generatedPlaybackFiles.UnionWith(distinctShowSequences);

			var cancellationTokenSource = new CancellationTokenSource();
			var progress = new Progress<BackgroundTaskProgress>();
			var task = CreatePlaybackFileJob(playbackFileService, distinctShowSequences, progress, cancellationTokenSource);           
			backgroundTaskManager.Add(new BackgroundTask(show.Name + Resources.PlaybackFileTasksViewModel_GetLightOMusicShowCreatePlaybackJobs, Resources.PlaybackFileTasksViewModel_GetCueShowCreatePlayBackBackgroundJobs, task, progress));
			yield return (task, cancellationTokenSource);
		}
	}

	/// <summary>
	/// Files are processed one after another, each awaited before the next starts. The result is
	/// one entry per file reached, so a run that stops early returns fewer results.
	/// </summary>
	private static async Task<List<PlaybackFileCreateResult>> CreatePlaybackFileJob(
		IPlaybackFileService playbackFileService,
		List<string> distinctShowSequences,
		IProgress<BackgroundTaskProgress> progress,
		CancellationTokenSource cancellationTokenSource)
	{
		var distinctShowSequenceCount = distinctShowSequences.Count;
		var totalShowProgress = 0d;
		var results = new List<PlaybackFileCreateResult>();
		foreach (var job in PlaybackFileOptions.ForShow(distinctShowSequences))
		{
			var sequenceName = Path.GetFileName(job.SequenceFilepath);
			// The create job comes from the service. Its Progress is used for per-file updates,
			// and its CreateTask gives the file's result.
			var createJob = playbackFileService.GetOrAddPlaybackFileCreateJob(job);
			// This copies the running total before the handler is attached, so the handler keeps
			// the total that applied when its own file started.
			var finishedFilesProgress = totalShowProgress;
			createJob.Progress.ProgressChanged += (_, p) =>
			{
				// The handler's progress p is per file, 0 to 100, and finishedFilesProgress freezes
				// the 100s of files already finished, so the show spans 0 to 100 overall. With
				// three files, 40% into the second gives (100 + 40) / 3, about 46.7.
				var jobProgress = (finishedFilesProgress + p) / distinctShowSequenceCount;
				progress.Report(new BackgroundTaskProgress(jobProgress, sequenceName));
			};
			// If a file's creation faults, this await throws. The job then ends without trying its
			// remaining files.
			results.Add(await createJob.CreateTask);
			totalShowProgress += 100;

			// The token is checked only after a file finishes. A cancel stops the job before the
			// next file, not during the current one.
			if (cancellationTokenSource.IsCancellationRequested)
				return results;
		}

		return results;
	}

	private static IEnumerable<(Task Task, CancellationTokenSource CancellationTokenSource)> GetLightOMusicShowCreatePlaybackJobs(
		IBackgroundTaskManager backgroundTaskManager,
		IPlaybackFileService playbackFileService,
		HashSet<string> generatedPlaybackFiles,
		IEnumerable<Show> shows)
	{
		foreach (var show in shows)
		{
			// Like the cue show builder, this removes sequences claimed by earlier shows or
			// overrides, and a show with nothing left is skipped.
			var distinctShowSequences = show.GetDistinctFilepaths().Except(generatedPlaybackFiles).ToList();
			if (distinctShowSequences.Any() == false)
				continue;

			generatedPlaybackFiles.UnionWith(distinctShowSequences);

			var cancellationTokenSource = new CancellationTokenSource();
			var progress = new Progress<BackgroundTaskProgress>();
			var task = CreatePlaybackFileJob(playbackFileService, distinctShowSequences, progress, cancellationTokenSource);
			backgroundTaskManager.Add(new BackgroundTask(show.Name + Resources.PlaybackFileTasksViewModel_GetLightOMusicShowCreatePlaybackJobs, Resources.PlaybackFileTasksViewModel_GetLightOMusicShowCreatePlaybackJobs, task, progress));
			yield return (task, cancellationTokenSource);
		}
	}

	private static IEnumerable<(Task Task, CancellationTokenSource CancellationTokenSource)> GetOverrideCreatePlaybackJobs(
		IBackgroundTaskManager backgroundTaskManager,
		IPlaybackFileService playbackFileService,
		HashSet<string> generatedPlaybackFiles,
		IEnumerable<ScheduledShowOverride> overrides)
	{
		// The sequences of all overrides are merged into a single job, not one job per override.
		// Duplicates and already claimed filepaths are removed first.
		var distinctShowSequences = overrides.SelectMany(@override => @override.Sequences).Select(s => s.Filepath).Distinct().Except(generatedPlaybackFiles).ToList();
		// If there are no overrides, or all their sequences are already claimed, no job or
		// background task is created.
		if (distinctShowSequences.Any() == false)
			yield break;

		generatedPlaybackFiles.UnionWith(distinctShowSequences);
			
		var cancellationTokenSource = new CancellationTokenSource();
		var progress = new Progress<BackgroundTaskProgress>();
		var task = CreatePlaybackFileJob(playbackFileService, distinctShowSequences, progress, cancellationTokenSource);
		backgroundTaskManager.Add(new BackgroundTask(Resources.PlaybackFileTasksViewModel_GetOverrideCreatePlaybackJobs, Resources.PlaybackFileTasksViewModel_GetOverrideCreatePlaybackJobs, task, progress));
		yield return (task, cancellationTokenSource);
	}
}
