/*
 * Exercises ShowsController, ShowScheduleEntry.Overlaps and Verifier, mostly on a fresh TestHost
 * whose data folder holds the saved shows and ShowsController.RegistryPath. Entry turns a compact
 * text form into a ShowScheduleEntry so the overlap cases read as data. MakeFullShow fills every
 * named playlist, the startup trigger, a group and a dated schedule entry, so a save-and-restart
 * round trip compares most of a show. The tests share DataFolderCollection, so xUnit runs them one
 * after another rather than in parallel.
 */
using System.Globalization;
using ValsaTo.Models;
using ZenriVel.DotNetShared.Shows;
using ZenriVel.PlayerLib;
using ZenriVel.Tray.Shows;
using Xunit;

namespace ZenriVel.Tray.Tests.Shows;

/// <summary>The rules under the shows page: schedule overlap, the registry, import and verify.</summary>
[Collection(DataFolderCollection.Name)]
public class ShowsControllerTests
{
    /// <summary>"Mon,Tue 23:00 01:00" or "Mon 18:00 22:00 2030-01-01 2030-01-31" ("-" for an open date).</summary>
    private static ShowScheduleEntry Entry(string text)
    {
        // The fields are days, start and end, then optional start and end dates; "Mon,Tue 23:00
        // 01:00" splits into three parts, so both dates come out null.
        var parts = text.Split(' ');
        var entry = new ShowScheduleEntry { StartTime = TimeSpan.Parse(parts[1]), EndTime = TimeSpan.Parse(parts[2]) };
        // Each day is matched as a prefix of a DayOfWeek name, and Single throws unless exactly
        // one name matches: "Tue" resolves, while "T" alone would match both Tuesday and Thursday
        // and fail.
        foreach (var day in parts[0].Split(','))
            entry.SetDay(Enum.GetValues<DayOfWeek>().Single(d => d.ToString().StartsWith(day)), true);
        // Date(i) is null when the field is missing or is "-". For "Mon 18:00 22:00 - 2030-02-04",
        // Date(3) is null and Date(4) is 4 February 2030. The invariant culture keeps the parse of
        // yyyy-MM-dd independent of the machine's locale.
        DateTime? Date(int i) => parts.Length > i && parts[i] != "-" ? DateTime.Parse(parts[i], CultureInfo.InvariantCulture) : null;
        (entry.StartDate, entry.EndDate) = (Date(3), Date(4));
        return entry;
    }

    /// <summary>
    /// An end before the start runs into the next day. Saturday 23:00-01:00 spills into Sunday
    /// 00:00-01:00, so it meets Sunday 00:30. Sunday's spill lands on Monday, so it misses Sunday
    /// 00:30. 1 January 2030 is a Tuesday, so the 1-3 January range holds no Monday or Friday, and
    /// 4 February is the one Monday both dated ranges share.
    /// </summary>
    [Theory]
    [InlineData("Mon 18:00 22:00", "Tue 18:00 22:00", false)]
    [InlineData("Mon 18:00 22:00", "Mon 21:00 23:00", true)]
    [InlineData("Mon 18:00 20:00", "Mon 20:00 22:00", false)] // touching ends
    [InlineData("Mon 23:00 01:00", "Tue 00:30 02:00", true)] // past midnight
    [InlineData("Sat 23:00 01:00", "Sun 00:30 02:00", true)] // past midnight, across the week's end
    [InlineData("Sun 23:00 01:00", "Sun 00:30 02:00", false)] // the Sunday before is another day
    [InlineData("Mon 18:00 22:00 2030-01-01 2030-01-31", "Mon 18:00 22:00 2030-02-01 -", false)]
    [InlineData("Mon 18:00 22:00 - 2030-02-04", "Mon 18:00 22:00 2030-02-04 -", true)] // one shared Monday
    [InlineData("Tue,Wed,Thu 18:00 22:00 2030-01-01 2030-01-03", "Mon,Fri 18:00 22:00", false)] // no Monday in range
    [InlineData("Mon 18:00 18:00", "Mon 00:00 23:59", false)] // empty window
    public void Schedule_entries_overlap_only_on_a_shared_day_time_and_date(string a, string b, bool overlaps)
    {
        // Each pair is checked both ways, so Overlaps has to be symmetric.
        Assert.Equal(overlaps, Entry(a).Overlaps(Entry(b)));
        Assert.Equal(overlaps, Entry(b).Overlaps(Entry(a)));
    }

    /// <summary>
    /// Every playlist from NamedPlaylists gets one sequence and a cleanup path named after it. The
    /// startup trigger gets non-default numbers, a magic-toy group gets a triggered playlist, and
    /// one weekend entry runs past midnight within a date range.
    /// </summary>
    private static Show MakeFullShow(string folder, string name)
    {
        var show = new Show { Name = name };
        foreach (var (n, p) in show.NamedPlaylists)
        {
            p.Sequences.Add(new Sequence(Path.Combine(folder, n + ".rxani")));
            p.CleanupSequenceFilepath = Path.Combine(folder, n + "-off.rxani");
        }
        show.StartupTrigger.Network = 2;
        show.StartupTrigger.UnitId = 7;
        show.StartupTrigger.InputNumber = 3;
        var group = show.CreateInteractiveGroup(InteractiveGroupType.MagicToy);
        var trigger = group.CreateTriggeredSequences();
        trigger.Trigger.Network = 1;
        trigger.Playlist.Sequences.Add(new Sequence(Path.Combine(folder, "toy.rxmus")));
        group.TriggeredSequences.Add(trigger);
        show.InteractiveGroups.Add(group);
        show.ScheduleEntries.Add(Entry("Fri,Sat 22:00 02:00 2030-11-28 2031-01-06"));
        return show;
    }

    [Fact]
    public async Task Saved_shows_and_their_active_flags_come_back_at_the_next_start()
    {
        await using var host = await TestHost.CreateAsync();
        var controller = host.Bootstrap.ShowsController;
        var path = Path.Combine(host.DataFolder, "shows", "full.rxshow");
        // The three-argument copy gives the show an id and a file path. The second save has the
        // same id and IsActive true, and the restart below finds a single active show.
        var show = new Show(MakeFullShow(host.DataFolder, "Full"), Guid.NewGuid(), path);
        controller.SaveShow(show);
        controller.SaveShow(new Show(show) { IsActive = true });
        var other = new Show(new Show { Name = "Gone" }, Guid.NewGuid(), Path.Combine(host.DataFolder, "gone.rxshow"));
        controller.SaveShow(other);
        // Moving the file away leaves its registry entry pointing at a file that cannot be read at
        // the next start.
        File.Move(other.Filepath!, other.Filepath + ".away");

        // A second controller built on the same bootstrap acts as the next start, so its list
        // comes from what the first controller wrote.
        var restarted = new ShowsController(host.Bootstrap).GetShows().ToList();

        // The reloaded show must equal the saved one field for field, IsActive included, so the
        // active flag survives the restart.
        Assert.Equal(new Show(show) { IsActive = true }, Assert.Single(restarted));

        // An unreadable file is left out but kept in the registry, so it is back once readable.
        File.Move(other.Filepath + ".away", other.Filepath!);
        // Once its file is back, Gone reappears after Full, in the order the two were saved.
        Assert.Equal(["Full", "Gone"], new ShowsController(host.Bootstrap).GetShows().Select(s => s.Name));
    }

    [Fact]
    public async Task Saving_adds_new_ids_inactive_refuses_conflicts_and_replaces_a_show_at_the_same_path()
    {
        await using var host = await TestHost.CreateAsync();
        var controller = host.Bootstrap.ShowsController;
        var events = new List<string>();
        controller.ShowsAdded += (_, e) => events.Add("added " + e.Shows.Single().Name);
        controller.ShowsUpdated += (_, e) => events.Add("updated " + e.Shows.Single().Name);
        controller.ShowsRemoved += (_, e) => events.Add("removed " + e.Shows.Single().Name);
        // Make builds a show marked active with one schedule entry, then copies it with a fresh id
        // and a file in the data folder.
        Show Make(string name, string file, string schedule) => new(new Show { Name = name, IsActive = true, ScheduleEntries = { Entry(schedule) } },
            Guid.NewGuid(), Path.Combine(host.DataFolder, file));

        var a = Make("A", "a.rxshow", "Mon 18:00 22:00");
        var b = Make("B", "b.rxshow", "Mon 21:00 23:00");
        controller.SaveShow(a);
        controller.SaveShow(b);
        // Both first saves store the show inactive even though Make marks it active, so the
        // overlap between A and B on Monday 21:00-22:00 is not tested yet.
        Assert.All(controller.GetShows(), s => Assert.False(s.IsActive));
        // A's id is now known, so this save raises an update, and A's own IsActive true makes it
        // the active show that B2 conflicts with below.
        controller.SaveShow(a);
        // B's file is read now, so the refused save can be shown to leave it unchanged.
        var bFile = File.ReadAllText(b.Filepath!);

        // B2 keeps B's id and Monday 21:00-23:00 and is marked active, so it meets the active A's
        // 18:00-22:00 and the save throws with both show names.
        var conflict = Assert.Throws<ScheduleConflictException>(() => controller.SaveShow(new Show(b) { Name = "B2" }));
        Assert.Equal(("B2", "A"), (conflict.ConflictInfo.ShowName, conflict.ConflictInfo.ConflictingShowName));
        Assert.Equal(bFile, File.ReadAllText(b.Filepath!));
        controller.SaveShow(new Show(b) { IsActive = false, Name = "B3" }); // inactive never conflicts
        Assert.Throws<ArgumentException>(() => controller.SaveShow(new Show { Name = "No file" }));

        // C has a new id but B's path, so the show at that path (now B3) is removed and C is
        // added, which leaves one show per file.
        controller.SaveShow(new Show(Make("C", "b.rxshow", "Tue 18:00 22:00"))); // Save As over B's file
        Assert.Equal(["A", "C"], controller.GetShows().Select(s => s.Name));
        // A first save raises added, a save of a known id raises updated, and a new id on a taken
        // path raises removed before added. The refused B2 save raises nothing.
        Assert.Equal(["added A", "added B", "updated A", "updated B3", "removed B3", "added C"], events);
    }

    [Theory]
    [InlineData("not a show")]
    [InlineData("{}")] // no Id
    [InlineData("{\"Id\":\"6f9619ff-8b86-d011-b42d-00cf4fc964ff\",\"Colour\":\"red\"}")] // unknown part
    [InlineData(null)] // no such file
    public async Task Importing_a_file_that_is_not_a_show_returns_null_and_changes_nothing(string? content)
    {
        await using var host = await TestHost.CreateAsync();
        var controller = host.Bootstrap.ShowsController;
        var raised = 0;
        controller.ShowsAdded += (_, _) => raised++;
        var path = Path.Combine(host.DataFolder, "x.rxshow");
        if (content is not null)
            File.WriteAllText(path, content);

        Assert.Null(controller.ImportShow(path));

        Assert.Equal(0, raised);
        Assert.Empty(controller.GetShows());
        // No registry file appears, so a failed import writes nothing to the data folder.
        Assert.False(File.Exists(ShowsController.RegistryPath));
        // The import neither creates nor deletes the file: it exists afterwards exactly when the
        // test wrote it.
        Assert.Equal(content is null, !File.Exists(path));
    }

    [Fact]
    public async Task Importing_the_same_file_again_updates_it_and_a_copy_of_a_file_gets_a_new_id()
    {
        await using var host = await TestHost.CreateAsync();
        var controller = host.Bootstrap.ShowsController;
        var path = Path.Combine(host.DataFolder, "a.rxshow");
        var copy = Path.Combine(host.DataFolder, "copy.rxshow");
        new Show { Name = "A" }.Save(path);
        // The copy holds the same content as the original, including the id that Save wrote.
        File.Copy(path, copy);

        var first = controller.ImportShow(path)!;
        // A second import of the same path keeps its id and adds no second entry, as the two-entry
        // list below shows.
        var again = controller.ImportShow(path)!;
        var copied = controller.ImportShow(copy)!;

        Assert.Equal(first.Id, again.Id);
        Assert.NotEqual(first.Id, copied.Id);
        // Import wrote the copy's new id back into its file, so the two files no longer share an
        // id.
        Assert.Equal(copied.Id, Show.Load(copy).Id);
        Assert.Equal([path, copy], controller.GetShows().Select(s => s.Filepath));
    }

    [Fact]
    public void Verify_reports_each_problem_with_its_severity_and_stops_quietly_when_cancelled()
    {
        var folder = Directory.CreateTempSubdirectory("zenrivel-verify-").FullName;
        try
        {
            // Writes a 4-second sequence file that can name a media file, which is never created.
            string Seq(string name, string? media)
            {
                var p = Path.Combine(folder, name);
                new SequenceFile { Duration = TimeSpan.FromSeconds(4), MediaFile = media }.Save(p);
                return p;
            }
            var show = new Show();
            show.Musical.Sequences.Add(new Sequence(Seq("plain.rxmus", null)));
            show.Musical.Sequences.Add(new Sequence(Seq("nosong.rxmus", "song.mp3")));
            show.Animation.Sequences.Add(new Sequence(Path.Combine(folder, "missing.rxani")));
            // A file holding only "{" gives the cleanup sequence's "cannot be read" error.
            File.WriteAllText(Path.Combine(folder, "broken.rxani"), "{");
            show.Animation.CleanupSequenceFilepath = Path.Combine(folder, "broken.rxani");
            var group = show.CreateInteractiveGroup(InteractiveGroupType.Jukebox);
            // Two empty trigger groups in one jukebox give a "no sequences" error each, plus the
            // group-level "more than one trigger group" error.
            group.TriggeredSequences.Add(group.CreateTriggeredSequences());
            group.TriggeredSequences.Add(group.CreateTriggeredSequences());
            show.InteractiveGroups.Add(group);
            // The schedule holds an empty 18:00-18:00 window, a date range that has already ended,
            // and a default entry with no days whose end date precedes its start, which yields two
            // errors.
            show.ScheduleEntries.Add(Entry("Mon 18:00 18:00"));
            show.ScheduleEntries.Add(Entry("Mon 18:00 22:00 2020-01-01 2020-02-01"));
            show.ScheduleEntries.Add(new ShowScheduleEntry { StartDate = new DateTime(2030, 2, 1), EndDate = new DateTime(2030, 1, 1) });

            var verifier = new Verifier(show);
            var results = new List<VResult>();
            verifier.ResultAdded += (_, r) => results.Add(r);
            var progress = new List<int>();
            verifier.PerformChecks(new SyncProgress(progress.Add), CancellationToken.None);

            // Results come grouped by section: Animation, then Musical, interactive groups and
            // schedule entries. Musical comes second although the show filled it first, and its
            // missing-media warning comes before its error.
            Assert.Equal(
            [
                "Error Animation playlist", "Error Animation playlist, cleanup sequence",
                "Warning Musical playlist", "Error Musical playlist",
                "Error Interactive group Jukebox 1, Trigger 1", "Error Interactive group Jukebox 1, Trigger 2", "Error Interactive groups",
                "Error Schedule entry 1", "Warning Schedule entry 2", "Error Schedule entry 3", "Error Schedule entry 3",
            ], results.Select(r => $"{r.Severity} {r.Category}"));
            // ContainsComparer only needs each expected fragment to appear within the actual
            // message.
            Assert.Equal(["missing.rxani", "cannot be read", "no media file", "song.mp3",
                    "no sequences", "no sequences", "more than one trigger group", "ends when it starts", "end date has passed",
                    "No day of the week", "end date is before the start date"],
                results.Select(r => r.Message), new ContainsComparer());
            Assert.Equal(100, progress[^1]);
            var total = verifier.ChecksPerformed;

            using var cancel = new CancellationTokenSource();
            // Cancelling from the first ResultAdded handler ends the run right after the check
            // that raised the result, without throwing. ChecksPerformed then counts that one
            // check, against more than ten in the full run.
            verifier.ResultAdded += (_, _) => cancel.Cancel();
            verifier.PerformChecks(new SyncProgress(_ => { }), cancel.Token);
            Assert.Equal(1, verifier.ChecksPerformed);
            Assert.True(total > 10);
        }
        finally
        {
            // The temporary folder is deleted even when an assertion fails.
            Directory.Delete(folder, true);
        }
    }

    /// <summary>Equal when one text contains the other.</summary>
    private sealed class ContainsComparer : IEqualityComparer<string>
    {
        /// <summary>
        /// Containment is tested both ways, so the comparison holds whichever argument xUnit passes
        /// as the expected value.
        /// </summary>
        public bool Equals(string? a, string? b) => a!.Contains(b!) || b!.Contains(a);
        /// <summary>
        /// Strings that only contain one another have different hashes, so a constant hash sends
        /// every comparison to Equals.
        /// </summary>
        public int GetHashCode(string s) => 0;
    }

    /// <summary>
    /// Calls the callback directly on the reporting thread, unlike Progress&lt;T&gt;, which posts
    /// to a captured context. That way every value is in the list when PerformChecks returns.
    /// </summary>
    private sealed class SyncProgress(Action<int> report) : IProgress<int>
    {
        public void Report(int value) => report(value);
    }
}
