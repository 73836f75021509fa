/*
 * Tests the player modes other than the show player through the show control page on a PlayerRig,
 * whose clock moves only when Step is called. It covers switching modes from the disabled player
 * and the unsaved-cue-list prompt when disabling, building, ordering, saving and playing a live
 * cue list with auto follow, and the timecode leader and follower exchanging ASCII timecode
 * datagrams over loopback UDP. The fake window service answers dialogs in the order the answers
 * are queued.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using ZenriVel.PlayerLib;
using ZenriVel.Tray.ShowControl;
using ZenriVel.UI.Services.Windows;
using Xunit;

namespace ZenriVel.Tray.Tests.ShowControl;

[Collection(DataFolderCollection.Name)]
public class LivePlayerTests
{
    [Fact]
    public async Task Modes_are_enabled_from_the_disabled_player_and_disabling_asks_about_an_unsaved_cue_list()
    {
        await using var rig = await PlayerRig.CreateAsync();
        var page = rig.Host.Main.ShowControlPage;
        var disabled = rig.PlayerVm.DisabledPlayerModeViewModel;
        // The player starts disabled.
        Assert.Equal(PlayerMode.None, page.PlayerMode);

        disabled.ShowPlayerModeCmd.Execute(null);
        // The show command starts the FSEQ playlist mode and makes the show mode view model the
        // selected one.
        Assert.Equal(PlayerMode.FseqPlaylist, page.PlayerMode);
        Assert.Same(rig.ShowMode, rig.PlayerVm.SelectedPlayerViewModel);
        // Each command is run on the disabled view model while another mode is still active, and
        // each switch must reach both the page and the selected view model.
        foreach (var (command, mode) in new[] { (disabled.TimecodeLeaderPlayerModeCmd, PlayerMode.TimecodeLeader),
                     (disabled.TimecodeFollowerPlayerModeCmd, PlayerMode.TimecodeFollower), (disabled.LivePlayerModeCmd, PlayerMode.LivePlayer) })
        {
            command.Execute(null);
            Assert.Equal(mode, page.PlayerMode);
            Assert.Equal(mode, rig.PlayerVm.SelectedPlayerViewModel.PlayerMode);
        }

        // An unsaved cue list: cancelling the question keeps the player on.
        var a = rig.Seq("a", 1);
        // The fake answers the file dialog with this sequence, so the new cue list holds one cue
        // and has not been saved.
        rig.Host.Windows.Answer(a);
        rig.PlayerVm.LivePlayerModeViewModel.CreateNewCuesCommand.Execute(null);
        // Cancel answers the question about the unsaved cue list.
        rig.Host.Windows.Answer(MessageBoxResult.Cancel);
        rig.PlayerVm.DisablePlayerCmd.Execute(null);
        Assert.Equal(PlayerMode.LivePlayer, page.PlayerMode);
        // Yes with a cancelled Save As keeps the changes and the player on too.
        rig.Host.Windows.Answer(MessageBoxResult.Yes, null);
        // Yes followed by a cancelled Save As leaves the list unsaved, so disabling stops.
        rig.PlayerVm.DisablePlayerCmd.Execute(null);
        Assert.Equal(PlayerMode.LivePlayer, page.PlayerMode);

        // No discards the changes, so the player is disabled.
        rig.Host.Windows.Answer(MessageBoxResult.No);
        rig.PlayerVm.DisablePlayerCmd.Execute(null);
        Assert.Equal(PlayerMode.None, page.PlayerMode);
        // The same disabled view model instance is selected again, not a new one.
        Assert.Same(disabled, rig.PlayerVm.SelectedPlayerViewModel);
    }

    [Fact]
    public async Task Cue_list_is_built_ordered_saved_and_played_with_auto_follow_skipping_inactive_cues()
    {
        await using var rig = await PlayerRig.CreateAsync();
        var live = rig.PlayerVm.LivePlayerModeViewModel;
        rig.PlayerVm.SelectedPlayerViewModel = live;
        // a and b are 1 s long, c 2 s.
        var paths = new[] { rig.Seq("a", 1), rig.Seq("b", 1), rig.Seq("c", 2) };
        // Several chosen files are given to the fake as one answer with '|' between the paths.
        rig.Host.Windows.Answer(string.Join('|', paths));
        live.CreateNewCuesCommand.Execute(null);

        // c up to the top: c, a, b.
        live.CueList[2].IsSelected = true;
        // c starts selected at index 2, so two moves up bring it to the top.
        live.MoveUpCommand.Execute(null);
        live.MoveUpCommand.Execute(null);
        Assert.Equal(new[] { "c", "a", "b" }, live.CueList.Select(c => c.Cue.Name));
        // Cue numbers follow the new order.
        Assert.Equal(new[] { 1, 2, 3 }, live.CueList.Select(c => c.Number));
        // The duration comes from the sequence file: c is 2 s.
        Assert.Equal(TimeSpan.FromSeconds(2), live.CueList[0].Duration);
        // c is deselected so that the later selection checks only see what playback highlights.
        live.CueList[0].IsSelected = false;

        // The callback edits the cue dialog's view model and returns true, which confirms the
        // edit.
        rig.Host.Windows.Answer(new Func<object, bool?>(vm => { ((EditCueViewModel)vm).AutoFollow = true; return true; }));
        live.EditCueCommand.Execute(live.CueList[0]);
        rig.Host.Windows.Answer(new Func<object, bool?>(vm => { ((EditCueViewModel)vm).IsActive = false; return true; }));
        live.EditCueCommand.Execute(live.CueList[1]);

        var file = Path.Combine(rig.Host.DataFolder, "list.rxcue");
        rig.Host.Windows.Answer(file);
        live.SaveCommand.Execute(null);
        // Loading the saved file keeps the new order.
        Assert.Equal(new[] { "c", "a", "b" }, CueShow.Load(file).Cues.Select(c => c.Name));

        // c plays (highlighted), follows on to b (a is inactive); b does not follow.
        live.PlayCueCommand.Execute(live.CueList[0]);
        // The playing queue item carries the cue's id.
        Assert.Equal(live.CueList[0].Cue.Id, rig.Status.PlayingQueue.Items.Single().Id);
        Assert.True(live.CueList[0].IsSelected);
        Assert.False(live.NotPlaying);
        // After 2.1 s c (2 s) has ended; auto follow skips inactive a and starts b.
        rig.Step(2.1);
        Assert.Equal(new[] { "b" }, rig.Playing);
        Assert.True(live.CueList[2].IsSelected);
        // b (1 s) ends, and since it has no auto follow nothing starts.
        rig.Step(1);
        Assert.Empty(rig.Playing);
        Assert.True(live.NotPlaying);
        Assert.Equal(new[] { "c", "b" }, rig.Started);

        // Play next after the last played (b) finds nothing; stop turns the lights off.
        live.PlayNextCommand.Execute(null);
        // b was the last cue played, and nothing comes after it.
        Assert.Empty(rig.Playing);
        live.PlayCueCommand.Execute(live.CueList[1]);
        live.StopPlaybackCommand.Execute(null);
        Assert.Empty(rig.Playing);

        // A new list after a change asks first; reopening the file restores the saved list.
        live.CueList.Clear();
        // Clearing the list and renaming it mark it as changed, so the new-list command asks
        // first; No lets it go on without saving.
        live.CueListName = "changed";
        rig.Host.Windows.Answer(MessageBoxResult.No);
        live.CreateNewShowWithCheckCommand.Execute(null);
        Assert.Contains(rig.Host.Windows.Messages, m => m.Buttons == MessageBoxButton.YesNoCancel);
        rig.Host.Windows.Answer(file);
        live.OpenCueShowCommand.Execute(null);
        // The reopened file brings back the active flags, so a is still inactive.
        Assert.Equal(new[] { true, false, true }, live.CueList.Select(c => c.Cue.IsActive));
        Assert.True(live.CueList[0].Cue.AutoFollow);
    }

    [Fact]
    public async Task Timecode_leader_sends_its_position_and_a_follower_plays_and_seeks_the_cue_it_reaches()
    {
        await using var rig = await PlayerRig.CreateAsync();
        // The same UDP port is where the follower listens and where the leader sends.
        var port = TestHost.FreePort(udp: true);
        rig.Host.Settings.Settings.TimecodePort = port;
        // a has timecode 0 s and b 4 s, and each sequence is 10 s long.
        var cues = new[] { (Name: "a", Seconds: 0.0), (Name: "b", Seconds: 4.0) }.Select(c => new CueListItem(new Cue
        {
            Name = c.Name, Filepath = rig.Seq(c.Name, 10), TimeCode = TimeSpan.FromSeconds(c.Seconds),
        })).ToList();
        foreach (var cue in cues)
            rig.Status.CueList.Add(cue);

        // Follower: a datagram at 00:00:05:15 starts b 1.5 s in; a later one far off seeks.
        rig.Player.SetPlayerMode(PlayerMode.TimecodeFollower);
        using (var sender = new UdpClient())
        {
            // 00:00:05:15 is read as 5.5 s, which here means 15 frames make half a second, so b,
            // which starts at 4 s, starts 1.5 s in.
            Send(sender, port, "00:00:05:15");
            await WaitFor(() => rig.Playing.Contains("b"));
            Assert.Equal(cues[1].Cue.Id, rig.Status.PlayingQueue.Items.Single().Id);
            Assert.Equal(TimeSpan.FromSeconds(1.5), rig.Status.PlayingQueue.Items.Single().Position);
            // 8 s is 4 s into b, so b seeks there instead of restarting.
            Send(sender, port, "00:00:08:00");
            await WaitFor(() => rig.Status.PlayingQueue.Items.Single().Position == TimeSpan.FromSeconds(4));
            // A STOP datagram stops playback.
            Send(sender, port, "STOP");
            await WaitFor(() => !rig.Playing.Any());
        }

        // Leader: plays the list from the top and sends where it is.
        rig.Player.SetPlayerMode(PlayerMode.LivePlayer);
        // The follower has been left before this bind, so the test can take the port and act as
        // the receiver of the leader's datagrams.
        using var listener = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
        rig.Player.SetPlayerMode(PlayerMode.TimecodeLeader);
        // The leader starts the list from its first cue at once.
        Assert.Equal(new[] { "a" }, rig.Playing);
        rig.Step(1);
        // The wait fails the test after 5 s if no datagram arrives.
        var received = await listener.ReceiveAsync().WaitAsync(TimeSpan.FromSeconds(5));
        Assert.Matches(@"^00:00:0\d:\d\d$", Encoding.ASCII.GetString(received.Buffer));
        // 1 s plus 9.5 s passes a's 10 s, and only b plays.
        rig.Step(9.5);
        Assert.Equal(new[] { "b" }, rig.Playing);
    }

    /// <summary>
    /// Timecode and commands travel as plain ASCII text, one message per datagram.
    /// </summary>
    private static void Send(UdpClient client, int port, string text) =>
        client.Send(Encoding.ASCII.GetBytes(text), new IPEndPoint(IPAddress.Loopback, port));

    /// <summary>
    /// The condition is polled every 20 ms up to 500 times, about 10 s, then asserted once more, so
    /// a timeout fails with the condition still false.
    /// </summary>
    private static async Task WaitFor(Func<bool> condition)
    {
        for (var i = 0; i < 500 && !condition(); i++)
            await Task.Delay(20);
        Assert.True(condition());
    }
}
