/*
 * Drives the shows page through the view models that MainViewModel builds, with host.Windows
 * recording shown windows, dialogs, messages and closings. host.Windows.Answer queues replies that
 * the next dialogs, file pickers and message boxes take in turn. Dialog wraps a script that runs
 * against the opened view model and then returns what that dialog closed with. AddShow chains
 * these, so one call opens a new show's editor, runs an optional edit, answers the save-file
 * picker and saves. The tests then check the page's list, files on disk, shown messages, the
 * clipboard and the host's launch log.
 */
using ValsaTo.Models;
using ZenriVel.DotNetShared.Shows;
using ZenriVel.PlayerLib;
using ZenriVel.Tray.Shows;
using ZenriVel.UI.Services.Windows;
using Xunit;
using Res = ZenriVel.UI.Properties.Resources;

namespace ZenriVel.Tray.Tests.Shows;

/// <summary>The jobs of the shows page, through the view models as MainViewModel builds them.</summary>
[Collection(DataFolderCollection.Name)]
public class ShowsPageTests
{
    /// <summary>A ShowDialog answer: runs <paramref name="act"/> on the dialog, then returns what it closed with.</summary>
    private static Func<object, bool?> Dialog<T>(TestHost host, Action<T> act) => vm =>
    {
        // The script runs while the dialog is open, and it can queue further answers for dialogs
        // it opens itself.
        act((T)vm);
        // Matching by reference picks this dialog's own close out of every recorded close,
        // including those of nested dialogs the script opened.
        return host.Windows.Closed.LastOrDefault(c => ReferenceEquals(c.ViewModel, vm)).Result;
    };

    private static string Seq(TestHost host, string name, double seconds)
    {
        var path = Path.Combine(host.DataFolder, name);
        // Only the duration is set; the playlist editor reads it back as the sequence's length.
        new SequenceFile { Duration = TimeSpan.FromSeconds(seconds) }.Save(path);
        return path;
    }

    /// <summary>Adds a new show through the page and saves it at <paramref name="path"/>.</summary>
    private static Show AddShow(TestHost host, string path, Action<EditShowViewModel>? edit = null)
    {
        var list = host.Main.ShowsPage.ShowList;
        // The editor script queues the path just before Save, so the path answers the save-file
        // picker that the first save of a show with no file opens.
        host.Windows.Answer(Dialog<EditShowViewModel>(host, e => { edit?.Invoke(e); host.Windows.Answer(path); e.SaveCommand.Execute(null); }));
        list.AddNewShowCmd.Execute(null);
        // The show is found by path because the list may already hold others.
        return list.Shows.Single(s => s.Filepath == path);
    }

    [Fact]
    public async Task New_show_opens_the_editor_unsaved_and_its_first_save_asks_for_the_file()
    {
        await using var host = await TestHost.CreateAsync();
        var path = Path.Combine(host.DataFolder, "a.rxshow");

        var show = AddShow(host, path, e =>
        {
            Assert.Equal(Res.NewShow, e.WindowTitle);
            Assert.Null(e.Show.Filepath);
            e.Show.Name = "Porch";
        });

        // A record starting with "[save file]" shows that the save went through the file picker.
        Assert.Contains(host.Windows.Shown, s => s.StartsWith("[save file]"));
        Assert.Equal("Porch", show.Name);
        Assert.Equal("Porch", Show.Load(path).Name);
        Assert.Single(host.Main.ShowsPage.ShowList.Shows);
    }

    [Fact]
    public async Task Edit_save_updates_the_show_and_save_as_adds_another_with_a_new_id()
    {
        await using var host = await TestHost.CreateAsync();
        var list = host.Main.ShowsPage.ShowList;
        var show = AddShow(host, Path.Combine(host.DataFolder, "a.rxshow"));
        var copyPath = Path.Combine(host.DataFolder, "b.rxshow");

        // This show already has a file, so Save writes there with no path queued.
        host.Windows.Answer(Dialog<EditShowViewModel>(host, e => { e.Show.Name = "Renamed"; e.SaveCommand.Execute(null); }));
        list.EditShowCmd.Execute(show);
        // The path given after the script is the reply that SaveAs takes.
        host.Windows.Answer(Dialog<EditShowViewModel>(host, e => e.SaveAsCommand.Execute(null)), copyPath);
        // Shows[0] is the renamed show. Saving it as b.rxshow keeps it and adds a second entry
        // with a new id and the renamed contents.
        list.EditShowCmd.Execute(list.Shows[0]);

        Assert.Equal(2, list.Shows.Count);
        Assert.Equal((show.Id, "Renamed"), (list.Shows[0].Id, list.Shows[0].Name));
        Assert.NotEqual(show.Id, list.Shows[1].Id);
        Assert.Equal("Renamed", Show.Load(copyPath).Name);
        list.Cleanup();
        Assert.Empty(list.Shows);
    }

    [Fact]
    public async Task Closing_the_editor_with_changes_asks_and_no_keeps_the_file()
    {
        await using var host = await TestHost.CreateAsync();
        var show = AddShow(host, Path.Combine(host.DataFolder, "a.rxshow"));
        bool? cancelClose = null, noClose = null;

        host.Windows.Answer(Dialog<EditShowViewModel>(host, e =>
        {
            // With no edits the editor closes without a prompt, as the message count below
            // confirms.
            Assert.True(e.CanCloseWindow());
            e.Show.Name = "Changed";
            // At the unsaved-changes prompt, Cancel keeps the editor open and No lets it close
            // without saving, so the file keeps the old name.
            host.Windows.Answer(MessageBoxResult.Cancel);
            cancelClose = e.CanCloseWindow();
            host.Windows.Answer(MessageBoxResult.No);
            noClose = e.CanCloseWindow();
        }));
        host.Main.ShowsPage.ShowList.EditShowCmd.Execute(show);

        Assert.Equal((false, true), (cancelClose, noClose));
        // Both closes with changes prompted, and the first close, with no edits, did not.
        Assert.Equal(2, host.Windows.Messages.Count(m => m.Message == Res.ShowModifiedWarning));
        Assert.Equal(show.Name, Show.Load(show.Filepath!).Name);
    }

    [Fact]
    public async Task Closing_a_new_show_with_yes_and_a_cancelled_save_keeps_the_editor_open()
    {
        await using var host = await TestHost.CreateAsync();
        bool? yesClose = null;

        host.Windows.Answer(Dialog<EditShowViewModel>(host, e =>
        {
            e.Show.Name = "Changed";
            // Yes asks to save. The show has no file yet, so the save-file picker opens, and the
            // null reply cancels it, which keeps the editor open and adds nothing.
            host.Windows.Answer(MessageBoxResult.Yes, null);
            yesClose = e.CanCloseWindow();
        }));
        host.Main.ShowsPage.ShowList.AddNewShowCmd.Execute(null);

        Assert.False(yesClose);
        Assert.Empty(host.Main.ShowsPage.ShowList.Shows);
    }

    [Fact]
    public async Task Playlist_editing_adds_moves_replaces_removes_and_reaches_the_sequencer_folder_and_clipboard()
    {
        await using var host = await TestHost.CreateAsync();
        string a = Seq(host, "a.rxani", 5), b = Seq(host, "b.rxani", 7), c = Seq(host, "c.rxani", 9);

        var show = AddShow(host, Path.Combine(host.DataFolder, "a.rxshow"), e =>
        {
            Assert.True(e.AreAnimationPlaylistsAllowed);
            var p = e.AnimationViewModel;
            // The open-file reply joins several paths with "|", and each added sequence's duration
            // comes from its file: b is 7 seconds.
            host.Windows.Answer($"{a}|{b}");
            p.AddSequenceCmd.Execute(null);
            Assert.Equal(TimeSpan.FromSeconds(7), p.Playlist.Sequences[1].Duration);
            // The section title shows the sequence count in brackets.
            Assert.Equal(Res.ShowSectionAnimationTitle + " (2)", e.AnimationTitle);

            var editRequeried = false;
            // Changing the selection must raise CanExecuteChanged on the edit command, so the view
            // asks again whether editing is possible.
            p.EditSequenceCmd.CanExecuteChanged += (_, _) => editRequeried = true;
            p.UpdateSelectedSequences([p.Playlist.Sequences[1]], []);
            Assert.True(editRequeried);
            // b moves up to the top, giving [b, a], where moving up is no longer possible.
            p.MoveSequenceUpCmd.Execute(null);
            Assert.False(p.MoveSequenceUpCmd.CanExecute(null));
            // Editing launches the sequencer on b, which the "edit" line in host.Launched confirms
            // below.
            p.EditSequenceCmd.Execute(null);
            host.Windows.Answer(c);
            // Replace swaps the selected b for c, giving [c, a]. Selecting index 1 then removes a,
            // leaving [c].
            p.ReplaceSequenceCmd.Execute(null);
            p.UpdateSelectedSequences([p.Playlist.Sequences[1]], []);
            p.RemoveSequenceCmd.Execute(null);
            host.Windows.Answer(b);
            // b, which is no longer in the playlist, becomes the cleanup sequence.
            p.AddCleanupSequenceCommand.Execute(null);
            // Both commands take a path as their parameter. The file-manager launch and the
            // clipboard text are checked after the editor closes.
            p.OpenContainingFolderCommand.Execute(c);
            p.CopyPathToClipboardCommand.Execute(c);
        });

        Assert.Equal([c], show.Animation.Sequences.Select(s => s.Filepath));
        Assert.Equal(b, show.Animation.CleanupSequenceFilepath);
        Assert.Contains($"edit {b}", host.Launched.ToString());
        // The last file-manager line in the launch log must name c.
        Assert.Contains(c, host.Launched.ToString().Split('\n').Last(l => l.Contains("file manager")));
        Assert.Equal(c, host.Clipboard.Text);
    }

    [Fact]
    public async Task Schedule_entries_are_added_and_removed()
    {
        await using var host = await TestHost.CreateAsync();
        var show = AddShow(host, Path.Combine(host.DataFolder, "a.rxshow"), e =>
        {
            var s = e.EditScheduleViewModel;
            Assert.True(s.AreCalendarSchedulesAllowed);
            // The generic, weekday and weekend commands each add an entry, all at 18:00-22:00 as
            // the expected text shows. Removing the first leaves the weekday entry at index 0 and
            // the weekend entry at index 1.
            s.AddScheduleEntryCmd.Execute(null);
            s.AddWeekdaysEntryCmd.Execute(null);
            s.AddWeekendEntryCmd.Execute(null);
            s.RemoveScheduleEntryCmd.Execute(s.Show.ScheduleEntries[0]);
            s.Show.ScheduleEntries[1].EndDate = new DateTime(2030, 1, 31);
        });

        // ToString lists days in DayOfWeek order, so Sunday comes before Saturday. The date part
        // appears only on the entry given an end date.
        Assert.Equal(["Mon, Tue, Wed, Thu, Fri 18:00-22:00", "Sun, Sat 18:00-22:00, any date to 2030-01-31"],
            show.ScheduleEntries.Select(s => s.ToString()));
        AddShow(host, Path.Combine(host.DataFolder, "b.rxshow"), e =>
        {
            e.EditScheduleViewModel.AddScheduleEntryCmd.Execute(null);
            e.EditScheduleViewModel.RemoveAllScheduleEntriesCmd.Execute(null);
            // With no entries left, remove-all can no longer run.
            Assert.False(e.EditScheduleViewModel.RemoveAllScheduleEntriesCmd.CanExecute(null));
        });
    }

    [Fact]
    public async Task Activating_a_show_that_overlaps_an_active_one_is_refused_and_reverted()
    {
        await using var host = await TestHost.CreateAsync();
        var list = host.Main.ShowsPage.ShowList;
        // Both shows get the same entry from AddScheduleEntryCmd, so once one is active the
        // other's schedule overlaps it.
        Action<EditShowViewModel> daily = e => e.EditScheduleViewModel.AddScheduleEntryCmd.Execute(null);
        var a = AddShow(host, Path.Combine(host.DataFolder, "a.rxshow"), daily);
        var b = AddShow(host, Path.Combine(host.DataFolder, "b.rxshow"), daily);

        list.ActivateShowCommand.Execute(a);
        b.IsActive = true; // as the view's check box does
        // The controller refuses b, so the page turns the flag back off, keeps the stored show
        // inactive and shows exactly one message.
        list.ActivateShowCommand.Execute(b);

        Assert.True(list.Shows[0].IsActive);
        Assert.False(b.IsActive);
        Assert.False(host.Bootstrap.ShowsController.GetShows().Single(s => s.Id == b.Id).IsActive);
        var message = Assert.Single(host.Windows.Messages).Message;
        Assert.Contains("overlaps the schedule of the active show", message);

        // Once a is inactive, b activates without conflict.
        list.InactivateShowCommand.Execute(list.Shows[0]);
        list.ActivateShowCommand.Execute(list.Shows[1]);
        Assert.Equal([false, true], list.Shows.Select(s => s.IsActive));
    }

    [Fact]
    public async Task Startup_network_and_interactive_groups_need_a_trigger_group_with_sequences_before_ok()
    {
        await using var host = await TestHost.CreateAsync();
        var seq = Seq(host, "a.rxmus", 3);

        var show = AddShow(host, Path.Combine(host.DataFolder, "a.rxshow"), e =>
        {
            var options = e.EditOptionsViewModel;
            // The network is picked by index and compared below by Number with the controller's
            // own list.
            options.SelectedRALLEREXNetwork = options.AvailableRALLEREXNetworks[1];
            var groups = e.InteractiveViewModel;
            Assert.True(groups.IsEditable);
            // The replies are taken in order. The type picker chooses soundboard, then the group
            // editor script runs, and seq answers the open-file dialog that AddSequenceCmd opens
            // inside it.
            host.Windows.Answer(
                Dialog<NewInteractiveGroupTypeViewModel>(host, t => t.NewSoundboardCmd.Execute(null)),
                Dialog<EditInteractiveGroupViewModel>(host, g =>
                {
                    // OK with no trigger group shows NoTriggerGroupsError, and OK with an empty
                    // one shows the empty-group error for "Trigger 1". Only after seq is added
                    // does OK succeed.
                    g.OKCommand.Execute(null);
                    g.AddSequenceGroupCommand.Execute(null);
                    g.OKCommand.Execute(null);
                    g.SelectedPlaylist!.AddSequenceCmd.Execute(null);
                    g.OKCommand.Execute(null);
                }),
                seq);
            groups.AddInteractiveGroupCmd.Execute(null);
            // The first edit's Cancel discards the rename to "Gone", and the second edit's OK
            // keeps "Board".
            host.Windows.Answer(Dialog<EditInteractiveGroupViewModel>(host, g => { g.InteractiveGroup.Name = "Gone"; g.CancelCommand.Execute(null); }),
                Dialog<EditInteractiveGroupViewModel>(host, g => { g.InteractiveGroup.Name = "Board"; g.OKCommand.Execute(null); }));
            groups.EditInteractiveGroupCmd.Execute(e.Show.InteractiveGroups[0]);
            groups.EditInteractiveGroupCmd.Execute(e.Show.InteractiveGroups[0]);
            groups.AddInteractiveGroupCmd.Execute(null); // cancelled: nothing added
        });

        Assert.Equal([Res.NoTriggerGroupsError, string.Format(Res.EmptyTriggerGroupErrorFormatString, "Trigger 1")],
            host.Windows.Messages.Select(m => m.Message));
        Assert.Equal(host.Bootstrap.NetworksController.GetAvailableRALLEREXNetworks().ElementAt(1).Number, show.StartupTrigger.Network);
        var group = Assert.Single(show.InteractiveGroups);
        Assert.Equal((InteractiveGroupType.Soundboard, "Board"), (group.Type, group.Name));
        Assert.Equal(seq, group.TriggeredSequences.Single().Playlist.Sequences.Single().Filepath);
    }

    [Fact]
    public async Task Import_opens_good_files_in_the_editor_and_names_a_bad_one_in_an_error()
    {
        await using var host = await TestHost.CreateAsync();
        var good = Path.Combine(host.DataFolder, "good.rxshow");
        var bad = Path.Combine(host.DataFolder, "bad.rxshow");
        new Show { Name = "Imported" }.Save(good);
        File.WriteAllText(bad, "not a show");

        // Both files are chosen at once. The bad one is named in a single error and skipped, and
        // the good one is added and opened in a single editor.
        host.Windows.Answer($"{bad}|{good}");
        host.Main.ShowsPage.ShowList.ImportShowCmd.Execute(null);

        var error = Assert.Single(host.Windows.Messages);
        Assert.Equal(string.Format(Res.ImportShowsErrorFmtMessage, bad), error.Message);
        var editor = Assert.IsType<EditShowViewModel>(Assert.Single(host.Windows.Dialogs));
        Assert.Equal("Imported", editor.Show.Name);
        Assert.Equal(good, Assert.Single(host.Main.ShowsPage.ShowList.Shows).Filepath);
    }

    [Fact]
    public async Task Verify_lists_the_shows_problems_with_their_severity()
    {
        await using var host = await TestHost.CreateAsync();
        VerifyViewModel? verify = null;
        host.Windows.Answer(Dialog<EditShowViewModel>(host, e =>
        {
            // One missing sequence gives the error, and the new show's schedule gives the Schedule
            // warning.
            e.Show.Musical.Sequences.Add(new Sequence(Path.Combine(host.DataFolder, "missing.rxmus")));
            verify = e.VerifyViewModel;
        }));
        host.Main.ShowsPage.ShowList.AddNewShowCmd.Execute(null);

        // The run is awaited after the editor has closed, through the view model captured in the
        // script.
        await verify!.RunChecksCommand.ExecuteAsync(null);

        Assert.Equal((1, 1), (verify.ErrorsDetected, verify.WarningsDetected));
        Assert.Contains(verify.Results, r => r.Severity == ResultSeverity.Error && r.Message.Contains("missing.rxmus"));
        Assert.Contains(verify.Results, r => r.Severity == ResultSeverity.Warning && r.Category == "Schedule");
        Assert.True(verify.ChecksPerformed > 0);
        // CanCheck is true again once the run has finished.
        Assert.True(verify.CanCheck);
    }

    [Fact]
    public async Task Remove_from_the_list_or_editor_keeps_the_file_and_an_unsaved_show_cannot_be_removed()
    {
        await using var host = await TestHost.CreateAsync();
        var list = host.Main.ShowsPage.ShowList;
        var show = AddShow(host, Path.Combine(host.DataFolder, "a.rxshow"));
        AddShow(host, Path.Combine(host.DataFolder, "b.rxshow"));

        // Removing from the list drops a's entry, and its file stays on disk.
        list.RemoveShowCmd.Execute(show);
        host.Windows.Answer(Dialog<EditShowViewModel>(host, e => e.RemoveCommand.Execute(null)));
        list.EditShowCmd.Execute(list.Shows[0]);
        // A new show has no file yet, so Remove shows a "not in the list" message, the only
        // message in the test.
        host.Windows.Answer(Dialog<EditShowViewModel>(host, e => e.RemoveCommand.Execute(null)));
        list.AddNewShowCmd.Execute(null);

        Assert.Empty(list.Shows);
        Assert.True(File.Exists(show.Filepath));
        Assert.Contains("not in the list", Assert.Single(host.Windows.Messages).Message);
    }
}
