/*
 * Tests the show player mode on a PlayerRig whose clock moves only through Step, so timing is
 * exact and repeatable. The rig's shows start 10 s after its start time, which is why most tests
 * step 10.5 or 11 s before acting. The tests cover the scheduled show cycle, pause, stop and
 * resume, extending a show, on-demand shows, queue commands by item id, show overrides, volume,
 * mute and dimming as they reach the media player and fake serial devices, the player log, and the
 * playback file task list.
 */
using System.Collections.Concurrent;
using ZenriVel.DotNetShared.Threading;
using ZenriVel.PlayerLib;
using ZenriVel.SequencerLib;
using ZenriVel.Tray.Networks;
using ZenriVel.Tray.ShowControl;
using ZenriVel.Tray.Stubs;
using ZenriVel.UI.Services.Windows;
using ZenriVel.UI.Threading;
using Xunit;

namespace ZenriVel.Tray.Tests.ShowControl;

[Collection(DataFolderCollection.Name)]
public class ShowPlayerTests
{
    [Fact]
    public async Task Show_cycle_plays_startup_then_loops_over_the_background_until_the_end_then_shutdown()
    {
        await using var rig = await PlayerRig.CreateAsync();
        // The show runs 20 s with 2 s startup and animation sequences, a 3 s musical sequence with
        // media, a 5 s background and a 2 s shutdown.
        var show = rig.Show("evening", 20, [rig.Seq("s1", 2)], [rig.Seq("a1", 2)], [rig.Seq("m1", 3, "m1.mp3")],
            [rig.Seq("bg", 5)], [rig.Seq("sd", 2)]);
        var current = rig.ShowMode.CurrentShow;
        rig.PlayerVm.SelectedPlayerViewModel = rig.ShowMode;
        // At 1 s the show is listed as upcoming but not active yet.
        rig.Step(1);
        Assert.Equal(show.Filepath, rig.ShowMode.UpcomingShows.UpcomingShows[0].Filepath);
        Assert.True(current.NoActiveShow);

        // 10.1 s in all is past the show start, so the startup sequence plays.
        rig.Step(9.1);
        Assert.True(current.HasScheduledShow);
        // The end time is the start time plus the show's 20 s.
        Assert.Equal(PlayerRig.Start.Date.AddHours(18).AddSeconds(20), current.ScheduledShow.EndTime);
        Assert.Equal(new[] { "s1" }, rig.Playing);
        rig.Step(2);
        // Once s1 (2 s) ends, animation and background play together and the musical sequence
        // waits.
        Assert.Equal(new[] { "a1", "bg" }, rig.Playing);
        Assert.Equal(new[] { "m1" }, rig.Upcoming);
        // A page made while sequences play counts them; once cleaned up it no longer follows the status.
        var page = new ShowControlPageViewModel(rig.Host.Windows, rig.Player, rig.Host.Clipboard);
        // The page counts the two sequences already playing when it is made.
        Assert.Equal(2, page.PlayingSequencesCount);
        page.Cleanup();
        rig.Step(2);
        // The musical sequence hands its media file to the media player.
        Assert.EndsWith("m1.mp3", rig.Host.MediaPlayer.Media);
        Assert.Equal(PlaybackState.Playing, rig.Host.Main.ShowControlPage.PlaybackState);

        rig.Step(16);
        // The cycle repeats four times within 20 s, and the shutdown sequence comes once the end
        // time is reached.
        Assert.Equal(new[] { "s1", "a1", "bg", "m1", "a1", "bg", "m1", "a1", "bg", "m1", "a1", "bg", "m1", "sd" }, rig.Started);
        Assert.True(current.HasScheduledShow);
        rig.Step(2);
        Assert.Empty(rig.Playing);
        Assert.True(rig.Status.IsStopped);
        Assert.True(current.NoActiveShow);
        // The page made above still reports Playing because after Cleanup it no longer follows the
        // status.
        Assert.Equal(PlaybackState.Playing, page.PlaybackState);
        // After the show ends, the next start is 18:00 on the following day.
        Assert.Equal(PlayerRig.Start.Date.AddDays(1).AddHours(18), rig.Status.UpcomingShows[0].StartTime);
    }

    [Fact]
    public async Task Pause_and_stop_after_the_sequence_wait_for_its_end_and_resume_goes_on()
    {
        await using var rig = await PlayerRig.CreateAsync();
        // Three 2 s startup sequences; step 10.5 leaves "one" half a second in.
        rig.Show("s", 60, [rig.Seq("one", 2), rig.Seq("two", 2), rig.Seq("three", 2)], []);
        var current = rig.ShowMode.CurrentShow;
        rig.PlayerVm.SelectedPlayerViewModel = rig.ShowMode;
        rig.Step(10.5);

        // Pausing after the song only sets a pending option while "one" keeps playing.
        current.PauseShowAfterSongCommand.Execute(null);
        Assert.Equal(StopOption.AfterSong, current.PendingStopOption);
        Assert.True(current.IsPauseVisible);
        // When "one" ends, nothing plays, the show is paused and the pending option is cleared.
        rig.Step(2);
        Assert.Empty(rig.Playing);
        Assert.True(current.IsResumeVisible);
        Assert.Null(current.PendingStopOption);
        Assert.Equal(PlaybackState.Paused, rig.Status.PlaybackState);
        // While paused, time passes but the remaining sequences stay queued.
        rig.Step(5);
        Assert.Equal(new[] { "two", "three" }, rig.Upcoming);

        current.ResumeShowCommand.Execute(null);
        Assert.Equal(new[] { "two" }, rig.Playing);
        // An immediate pause keeps "two" in the playing queue without letting it end during the 5
        // s step.
        current.PauseShowImmediatelyCommand.Execute(null);
        rig.Step(5);
        Assert.Equal(new[] { "two" }, rig.Playing);
        current.ResumeShowCommand.Execute(null);

        current.StopShowAfterSongCommand.Execute(null);
        Assert.Equal(StopOption.AfterSong, current.PendingStopOption);
        Assert.True(current.IsNotStopped);
        // "two" ends within 2.1 s, and the stop empties both queues.
        rig.Step(2.1);
        Assert.Empty(rig.Playing);
        Assert.Empty(rig.Upcoming);
        Assert.False(current.IsNotStopped);
        Assert.True(current.NoActiveShow);
        // The stopped show does not start again within its window.
        rig.Step(3);
        // Only "one" and "two" ever started, so the show is not restarted within its window.
        Assert.Equal(new[] { "one", "two" }, rig.Started);
    }

    [Fact]
    public async Task Extend_moves_the_end_time_and_the_shutdown_comes_then()
    {
        await using var rig = await PlayerRig.CreateAsync();
        // A 20 s show looping a 2 s sequence, with a 1 s shutdown.
        rig.Show("s", 20, [], [rig.Seq("loop", 2)], shutdown: [rig.Seq("bye", 1)]);
        rig.PlayerVm.SelectedPlayerViewModel = rig.ShowMode;
        rig.Step(11);
        var end = rig.Status.ActiveShow.EndTime!.Value;

        // true confirms the extend dialog as it is, which here adds 15 minutes.
        rig.Host.Windows.Answer(true);
        rig.ShowMode.CurrentShow.ExtendShowCmd.Execute(null);
        Assert.Equal(end.AddMinutes(15), rig.Status.ActiveShow.EndTime);
        Assert.Equal(end.AddMinutes(15), rig.ShowMode.CurrentShow.ScheduledShow.EndTime);
        // Past the old end time the loop still plays and no shutdown has started.
        rig.Step(20);
        Assert.Equal(new[] { "loop" }, rig.Playing);

        // The callback switches the dialog to a custom end 3 s from now.
        rig.Host.Windows.Answer(new Func<object, bool?>(vm =>
        {
            var extend = (ExtendShowViewModel)vm;
            (extend.IsExtended15Mins, extend.IsExtendedCustomTime, extend.EndTime) = (false, true, rig.Time.AddSeconds(3));
            return true;
        }));
        rig.ShowMode.CurrentShow.ExtendShowCmd.Execute(null);
        // After 3.1 s the new end has passed, so the shutdown plays.
        rig.Step(3.1);
        Assert.Equal(new[] { "bye" }, rig.Playing);
    }

    [Fact]
    public async Task An_on_demand_show_goes_over_the_scheduled_one_and_hands_back_at_its_end()
    {
        await using var rig = await PlayerRig.CreateAsync();
        rig.Show("scheduled", 60, [], [rig.Seq("sched", 2)]);
        // The extra show is scheduled for 23:00, far outside this test's window, and runs 1800 s.
        var extra = rig.Show("extra", 1800, [rig.Seq("hello", 1)], [rig.Seq("party", 2)], at: new TimeSpan(23, 0, 0));
        var current = rig.ShowMode.CurrentShow;
        rig.PlayerVm.SelectedPlayerViewModel = rig.ShowMode;
        rig.Step(11);
        Assert.Equal(new[] { "sched" }, rig.Playing);

        // From the upcoming list (its end time is kept), after the current sequence.
        var upcoming = rig.Status.UpcomingShows.First(s => s.Filepath == extra.Filepath);
        // The dialog is set to play next and to end 10 s from now.
        rig.Host.Windows.Answer(new Func<object, bool?>(vm =>
        {
            var dialog = (ShowPlayerCreateOnDemandShowViewModel)vm;
            (dialog.IsPlayNext, dialog.EndTime) = (true, rig.Time.AddSeconds(10));
            return true;
        }));
        rig.ShowMode.UpcomingShows.OnDemandShowCmd.Execute(upcoming);
        Assert.True(current.HasOnDemandShow);
        // Playing next lets the current sequence finish first.
        Assert.Equal(new[] { "sched" }, rig.Playing);
        rig.Step(1.1);
        // 1.1 s later "sched" has ended and the on-demand show starts with its startup sequence.
        Assert.Equal(new[] { "hello" }, rig.Playing);
        Assert.Equal(extra.Filepath, rig.Status.ActiveShow.Filepath);
        // The controller records which show was last played on demand.
        Assert.Equal(extra.Filepath, rig.Host.Bootstrap.ShowPlayerController.LastOnDemandShowFilepath);

        // 9.5 s more passes the on-demand end, and the scheduled show takes over again.
        rig.Step(9.5);
        Assert.False(current.HasOnDemandShow);
        Assert.Equal(new[] { "sched" }, rig.Playing);
        Assert.Equal("scheduled", rig.Status.ActiveShow.Name);
    }

    [Fact]
    public async Task An_on_demand_show_set_to_start_later_reports_the_player_running_when_it_starts()
    {
        await using var rig = await PlayerRig.CreateAsync();
        var show = rig.Show("later", 60, [rig.Seq("one", 2)], [], at: new TimeSpan(23, 0, 0));
        var current = rig.ShowMode.CurrentShow;
        rig.PlayerVm.SelectedPlayerViewModel = rig.ShowMode;
        // The on-demand show is set to start 1 s from now, not at once.
        rig.Player.SetOnDemandShow(StopOption.Immediately, show.Filepath!, rig.Time.AddSeconds(1), null);
        var raised = new List<string?>();
        current.PropertyChanged += (_, e) => raised.Add(e.PropertyName);
        rig.Step(1.1);
        Assert.Equal(new[] { "one" }, rig.Playing);
        // The view model raises IsNotStopped when the show starts, so the view learns the player
        // is running.
        Assert.Contains(nameof(current.IsNotStopped), raised);
    }

    [Fact]
    public async Task Queue_operations_act_on_the_items_with_the_given_ids()
    {
        await using var rig = await PlayerRig.CreateAsync();
        // Four 2 s startup sequences: after 10.5 s "one" plays and the other three are queued.
        rig.Show("s", 60, [rig.Seq("one", 2), rig.Seq("two", 2), rig.Seq("three", 2), rig.Seq("four", 2)], []);
        var playing = rig.ShowMode.PlayingSequences;
        var upcoming = rig.ShowMode.UpcomingSequences;
        rig.PlayerVm.SelectedPlayerViewModel = rig.ShowMode;
        rig.Step(10.5);

        var one = playing.PlayingItems[0];
        // The copy goes to the top of the queue with a new id.
        playing.CopyToTopCmd.Execute(one);
        Assert.Equal(new[] { "one", "two", "three", "four" }, rig.Upcoming);
        Assert.NotEqual(one.Id, upcoming.QueuedItems[0].Id);

        var four = upcoming.QueuedItems[3];
        // The first queued item is already next and cannot be moved there.
        Assert.False(upcoming.MoveToNextCmd.CanExecute(upcoming.QueuedItems[0]));
        // four moves to next, and two is removed: "four", "one", "three".
        upcoming.MoveToNextCmd.Execute(four);
        upcoming.RemoveCmd.Execute(upcoming.QueuedItems.Single(i => i.Name == "two"));
        Assert.Equal(new[] { "four", "one", "three" }, rig.Upcoming);

        // Stopping by id hits only the playing "one", so the queued copy stays and four starts
        // next.
        playing.StopCmd.Execute(one);
        Assert.Equal(new[] { "four" }, rig.Playing);
        Assert.Equal(four.Id, playing.PlayingItems[0].Id);
        Assert.Equal(new[] { "one", "three" }, rig.Upcoming);
    }

    [Fact]
    public async Task Sequence_overrides_are_stored_edited_removed_and_fire_now_or_next()
    {
        await using var rig = await PlayerRig.CreateAsync();
        // The show loops a 5 s sequence; the override is a 1 s sequence.
        rig.Show("s", 60, [], [rig.Seq("show", 5)]);
        var flash = rig.Seq("flash", 1);
        var overrides = rig.ShowMode.ShowOverrides;
        rig.PlayerVm.SelectedPlayerViewModel = rig.ShowMode;
        rig.Step(10.5);

        rig.Host.Windows.Answer(Override(flash, now: true));
        overrides.AddCmd.Execute(null);
        var added = Assert.Single(overrides.Overrides);
        Assert.Equal(OverrideType.PlayNow, added.Type);
        // Added overrides are written to ShowOverrides.json under CommonData.
        Assert.Contains("flash", File.ReadAllText(Path.Combine(rig.Host.DataFolder, "CommonData", "ShowOverrides.json")));

        // Now: in place of the running sequence; run once and repeated once, then the show goes on.
        overrides.PlayCmd.Execute(added);
        // Play now replaces the running sequence, leaving one item in the playing queue.
        var item = Assert.Single(rig.Status.PlayingQueue.Items);
        Assert.Equal((PlaySource.ShowOverride, "flash"), (item.SequenceSource, item.Name));
        // Run once and repeated once, the 1 s flash lasts 2 s, so at 1.5 s it still plays and at
        // 2.1 s the show sequence is back.
        rig.Step(1.5);
        Assert.Equal(new[] { "flash" }, rig.Playing);
        rig.Step(0.6);
        Assert.Equal(new[] { "show", "flash", "show" }, rig.Started);

        // Edited to play next: it goes to the top of the upcoming queue.
        rig.Host.Windows.Answer(Override(flash, now: false));
        overrides.EditCmd.Execute(added);
        Assert.Equal(OverrideType.PlayNext, Assert.Single(overrides.Overrides).Type);
        // A play-next override goes to the top of the upcoming queue.
        overrides.PlayCmd.Execute(overrides.Overrides[0]);
        Assert.Equal("flash", rig.Upcoming.First());

        overrides.RemoveCmd.Execute(overrides.Overrides[0]);
        Assert.Empty(overrides.Overrides);
        // Removal reaches the controller too, not only the view model's list.
        Assert.Empty(rig.Player.GetShowOverrides());

        // Cleanup empties the list it mirrors.
        rig.Host.Windows.Answer(Override(flash, now: true));
        overrides.AddCmd.Execute(null);
        overrides.Cleanup();
        Assert.Empty(overrides.Overrides);
    }

    [Fact]
    public async Task Volume_mute_and_dimming_reach_the_media_player_and_the_levels_sent_at_the_events_times()
    {
        // Fake serial devices are installed and reset before the host starts, so no state from
        // earlier tests remains.
        SerialDevices.Install();
        SerialDevices.Reset();
        await using var rig = await PlayerRig.CreateAsync();
        // Network 1 on port 3 routes the sequence events, which are on network 1, to fake device
        // 3.
        rig.Host.Bootstrap.NetworksController.SaveNetwork(new RALLEREXSerialNetwork { NetworkNumber = 1, PortNumber = 3, Speed = 19200 });
        var com3 = SerialDevices.Find(3)!;
        // Levels of channels 1 and 2 on unit 1.
        int[] Levels() => [com3.Level(1, 1), com3.Level(1, 2)];
        var player = rig.PlayerVm;
        player.VolumeLevel = 40;
        player.ToggleMuteCmd.Execute(null);
        // 150 is above the range, and the view model keeps it at 100.
        player.DimmingLevel = 150;
        Assert.Equal((40, true), (rig.Host.MediaPlayer.Volume, rig.Host.MediaPlayer.IsMuted));
        Assert.Equal((40, true, 100), (player.VolumeLevel, player.IsMuted, player.DimmingLevel));
        player.ToggleMuteCmd.Execute(null);
        Assert.False(rig.Host.MediaPlayer.IsMuted);

        player.SelectedPlayerViewModel = player.LivePlayerModeViewModel;
        // Channel 1 is at 200 from 0 to 1 s, and channel 2 at 100 from 1 to 2 s.
        var cue = new CueListItem(new Cue { Filepath = rig.Seq("song", 3, "song.mp3", (1, 0, 1, 200), (2, 1, 2, 100)) });
        rig.Status.CueList.Add(cue);
        player.LivePlayerModeViewModel.PlayCueCommand.Execute(cue);
        Assert.EndsWith("song.mp3", rig.Host.MediaPlayer.Media);
        Assert.Equal(new[] { 200, 0 }, Levels());
        player.DimmingLevel = 50;
        // Dimming at 50 halves the level sent: 200 becomes 100.
        Assert.Equal(new[] { 100, 0 }, Levels());
        rig.Step(1.2);
        // At 1.2 s channel 1 has ended and channel 2 sends 100 at 50 % dimming, that is 50.
        Assert.Equal(new[] { 0, 50 }, Levels());
        rig.Step(1);
        Assert.Equal(new[] { 0, 0 }, Levels());
        // The dimming level is stored in the settings.
        Assert.Equal(50, rig.Host.Settings.Settings.PlayerDimming);
    }

    [Fact]
    public async Task Player_log_opens_as_a_window_records_a_skipped_missing_file_and_is_copied_and_cleared()
    {
        await using var rig = await PlayerRig.CreateAsync();
        var missing = rig.Seq("gone", 1);
        rig.Show("s", 60, [missing, rig.Seq("there", 1)], []);
        // The file is deleted after the show is saved, so playback finds it missing.
        File.Delete(missing);
        rig.PlayerVm.SelectedPlayerViewModel = rig.ShowMode;
        rig.Step(10.5);
        // The missing sequence is skipped and the next one plays.
        Assert.Equal(new[] { "there" }, rig.Playing);

        rig.PlayerVm.ShowPlayerLogCmd.Execute(null);
        // The fake window service records the shown log view model.
        var log = (PlayerLogViewModel)rig.Host.Windows.Dialogs.Single();
        Assert.Contains(log.LogItems, i => i.Level == Microsoft.Extensions.Logging.LogLevel.Error && i.Message.Contains("gone"));
        log.CopyCmd.Execute(null);
        Assert.Contains("Skipped 'gone'", rig.Host.Clipboard.Text);
        Assert.Contains("Playing 'there'", rig.Host.Clipboard.Text);
        log.ClearCmd.Execute(null);
        Assert.Empty(log.LogItems);
    }

    [Fact]
    public async Task Playback_file_tasks_leave_the_list_when_they_end_and_a_failed_build_enables_the_command_again()
    {
        await using var rig = await PlayerRig.CreateAsync();
        var manager = new BackgroundTaskManager();
        var ui = new QueuedDispatcher();
        // The dispatcher is global, and the finally block puts null back.
        UIDispatcher.Dispatcher = ui;
        var tasks = new PlaybackFileTasksViewModel(rig.Host.Windows, manager, rig.Player, rig.Host.Bootstrap.ShowsController, new FailingPlaybackFiles());
        try
        {
            // The task ends before its queued row is added.
            var work = new TaskCompletionSource();
            var ended = new TaskCompletionSource();
            // The handler signals when the manager reports the task done.
            manager.TaskCompleted += (_, _) => ended.SetResult();
            manager.Add(new BackgroundTask("build", "", work.Task, new()));
            work.SetResult();
            await ended.Task;
            // The queued UI actions run only after completion, in the order they were queued, and
            // the task must still end up out of the list.
            while (ui.Queue.TryDequeue(out var action))
                action();
            Assert.Empty(tasks.BackgroundTasks);
        }
        finally { UIDispatcher.Dispatcher = null; }

        var cues = CueShow.Create("list");
        cues.ReplaceAllCues([new Cue { Filepath = rig.Seq("a", 1) }]);
        cues.Save(Path.Combine(rig.Host.DataFolder, "list.rxcue"));
        rig.Host.Windows.Answer(Path.Combine(rig.Host.DataFolder, "list.rxcue"));
        // The failing service's faulted job makes the command throw the IOException.
        await Assert.ThrowsAsync<IOException>(() => tasks.CreatePlaybackFilesCommand.ExecuteAsync(null));
        // After the failure the command can run again.
        Assert.True(tasks.CreatePlaybackFilesCommand.CanExecute(null));
    }

    private sealed class QueuedDispatcher : IUIDispatcher
    {
        public ConcurrentQueue<Action> Queue { get; } = new();
        /// <summary>
        /// SendAction runs at once; QueueAction only queues, and the test runs the queue itself.
        /// </summary>
        public void SendAction(Action action) => action();
        public void QueueAction(Action action, UIDispatcherPriority priority) => Queue.Enqueue(action);
    }

    private sealed class FailingPlaybackFiles : IPlaybackFileService
    {
        /// <summary>
        /// The job's task is already faulted, so every build fails.
        /// </summary>
        public PlaybackFileCreateJob GetOrAddPlaybackFileCreateJob(PlaybackFileOptions options) =>
            new(options, new Progress<double>(), Task.FromException<PlaybackFileCreateResult>(new IOException("The disk is full.")));
    }

    /// <summary>
    /// The callback fills the override dialog with the path and the play-now flag and returns true
    /// to confirm it.
    /// </summary>
    private static Func<object, bool?> Override(string path, bool now) => vm =>
    {
        var dialog = (ShowPlayerEditOverrideSequenceViewModel)vm;
        (dialog.SequenceFilepath, dialog.IsPlayImmediately) = (path, now);
        return true;
    };
}
