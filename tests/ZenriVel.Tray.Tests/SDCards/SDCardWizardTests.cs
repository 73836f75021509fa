/*
 * Walks the SD-card wizard page by page through the view model the main window builds, over a data
 * folder seeded with one card folder, an MP3 and two sequence files. WalkTo fills each page with a
 * plain set of choices and presses Next until a page of the wanted type is current, so each test
 * starts at the page it checks. Write runs the writer's command under an inline synchronization
 * context, and PumpedDispatcher installs a queue-based UI dispatcher for tests that wait for cards
 * to come and go. Dialog answers are queued on the scripted window service before the command that
 * opens them, and results are read from the controller, the messages shown and the files left in
 * the card folder.
 */
using System.Collections.Concurrent;
using System.Text;
using ZenriVel.PlayerLib;
using ZenriVel.Tray.AppConfig.WindowsViewModels;
using ZenriVel.Tray.SDCards;
using ZenriVel.UI.Properties;
using ZenriVel.UI.Services.Windows;
using ZenriVel.UI.Threading;
using Xunit;

namespace ZenriVel.Tray.Tests.SDCards;

/// <summary>
/// The SD-card wizard as the main window builds it, over the drive stand-in's folder in a fresh data folder:
/// card CARD1, sequences a.rxmus (network 1, with an MP3 carrying ID3 tags) and b.rxani (network 2).
/// </summary>
[Collection(DataFolderCollection.Name)]
public sealed class SDCardWizardTests : IAsyncLifetime
{
    /// <summary>
    /// Created anew for each test in InitializeAsync; null! only covers the time before that.
    /// </summary>
    private TestHost _host = null!;
    /// <summary>
    /// StartView is the wizard itself, whose CurrentPage changes as Next and Back run.
    /// </summary>
    private SDCardWizardViewModel Wizard => _host.Main.SDCardsPage.StartView;
    private ISDCardsController Cards => _host.Bootstrap.SDCardsController;
    private ScriptedWindowService Windows => _host.Windows;
    /// <summary>
    /// A card is a plain folder under RemovableDrives, which the tests create and delete to make
    /// cards appear and disappear.
    /// </summary>
    private string Card => Path.Combine(_host.DataFolder, "RemovableDrives", "CARD1");
    private string Seq(string name) => Path.Combine(_host.DataFolder, "Sequences", name);
    /// <summary>
    /// Show 1 is written to a SHOW1 folder at the card's root; if that folder is absent, nothing
    /// was written.
    /// </summary>
    private string Show1 => Path.Combine(Card, "SHOW1");

    public async Task InitializeAsync()
    {
        _host = await TestHost.CreateAsync(folder =>
        {
            Directory.CreateDirectory(Path.Combine(folder, "RemovableDrives", "CARD1"));
            var sequences = Directory.CreateDirectory(Path.Combine(folder, "Sequences")).FullName;
            // The text AUDIO sits between tag bytes before it and a tag block after it; the
            // written-card test expects only AUDIO to remain once StripMp3Tags is set.
            var mp3 = new List<byte> { (byte)'I', (byte)'D', (byte)'3', 4, 0, 0, 0, 0, 0, 5, 1, 2, 3, 4, 5 };
            mp3.AddRange(Encoding.ASCII.GetBytes("AUDIO"));
            mp3.AddRange(Encoding.ASCII.GetBytes("TAG").Concat(new byte[125]));
            File.WriteAllBytes(Path.Combine(sequences, "song.mp3"), mp3.ToArray());
            // Only sequence a refers to the MP3, so only it brings media onto the card.
            Sequence(1, "song.mp3").Save(Path.Combine(sequences, "a.rxmus"));
            Sequence(2, null).Save(Path.Combine(sequences, "b.rxani"));
        });
    }

    public async Task DisposeAsync()
    {
        // The static dispatcher is reset first, because PumpedDispatcher sets it for the whole
        // process and the next test would otherwise inherit it.
        UIDispatcher.Dispatcher = null;
        await _host.DisposeAsync();
    }

    /// <summary>
    /// Each sequence lasts ten seconds and has one event on unit 1, channel 1; the network number
    /// decides how many ports the show needs, so a and b together need two.
    /// </summary>
    private static SequenceFile Sequence(int network, string? media) => new()
    {
        Duration = TimeSpan.FromSeconds(10),
        MediaFile = media,
        Events = { new SequenceEvent { Network = network, Unit = 1, Channel = 1, End = TimeSpan.FromSeconds(5), Level = 255 } },
    };

    private async Task Next()
    {
        // Next must be enabled and must replace the page object; a page that refuses Next keeps
        // CurrentPage unchanged and fails the NotSame check.
        var before = Wizard.CurrentPage;
        Assert.True(Wizard.CanGoNext, $"Next is disabled on {before.GetType().Name}");
        await Wizard.NextCommand.ExecuteAsync(null);
        Assert.NotSame(before, Wizard.CurrentPage);
    }

    /// <summary>Goes on with the plain choices (MP3 director, two ports, sequences a and b) until page T.</summary>
    private async Task<T> WalkTo<T>(bool edit = false) where T : ICardWizard
    {
        // Each pass sets the current page's plain choice, if it has one, then presses Next; pages
        // not matched keep their defaults. In edit mode the device and port pages are left as read
        // from the card, so their stored values can be asserted.
        while (Wizard.CurrentPage is not T)
        {
            switch (Wizard.CurrentPage)
            {
                case CreateOrEditViewModel p: p.CardNew = !edit; p.CardEdit = edit; break;
                case SelectDeviceViewModel p when !edit: p.IsMiniDirector = false; p.IsMp3Director = true; break;
                case NumberOfPortsViewModel p when !edit: p.IsTwo = true; break;
                // Sequences are added only to an empty playlist, and the file dialog answer lists
                // both paths separated by a pipe; a playlist read back in edit mode is left as it
                // is.
                case EditPlaylistViewModel p when p.Playlist.Sequences.Count == 0:
                    Windows.Answer(Seq("a.rxmus") + "|" + Seq("b.rxani"));
                    p.AddSequenceCmd.Execute(null);
                    break;
            }
            await Next();
        }
        return (T)Wizard.CurrentPage;
    }

    /// <summary>Runs the writer's command with progress reported at once, as on the UI thread.</summary>
    private static async Task Write(SDCardWriterViewModel writer)
    {
        // Anything posted to this context, such as progress updates, runs inline where it is
        // posted, so PercentComplete and any cancel handler see each step before the command
        // finishes; the previous context comes back even if the command throws.
        var context = SynchronizationContext.Current;
        SynchronizationContext.SetSynchronizationContext(new InlineContext());
        try { await writer.CreateCardsCommand.ExecuteAsync(null); }
        finally { SynchronizationContext.SetSynchronizationContext(context); }
    }

    private async Task<QueueDispatcher> PumpedDispatcher()
    {
        // SendAction runs at once, while queued actions wait until WaitFor runs them on the test's
        // thread.
        var dispatcher = new QueueDispatcher();
        UIDispatcher.Dispatcher = dispatcher;
        await Task.Yield();
        return dispatcher;
    }

    [Fact]
    public async Task Choosing_the_card_enables_Next_and_cards_coming_and_going_are_listed()
    {
        // Changes to the drive list arrive through the queued dispatcher, so the test awaits them
        // with WaitFor instead of checking at once.
        var ui = await PumpedDispatcher();
        Assert.True(Wizard.CanGoNext); // the only card is chosen
        Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(Card)!, "CARD2"));
        await ui.WaitFor(() => Cards.RemovableDrives.Count == 2);

        var drives = Cards.RemovableDrives;
        // Selection is single-choice: Next needs one drive selected, and selecting drive 0 again
        // clears drive 1.
        drives[0].IsSelected = false;
        Assert.False(Wizard.CanGoNext);
        drives[1].IsSelected = true;
        Assert.True(Wizard.CanGoNext);
        drives[0].IsSelected = true;
        Assert.False(drives[1].IsSelected);

        // With CARD2 gone only CARD1 is left, and Next stores its path as the selected drive.
        Directory.Delete(drives[1].RootPath);
        await ui.WaitFor(() => Cards.RemovableDrives.Count == 1);
        await Next();
        Assert.Equal(Card, Cards.SelectedDrivePath);
    }

    [Fact]
    public async Task Device_and_ports_need_a_count_and_a_generation_and_four_ports_only_on_a_Director4()
    {
        // Four ports on the MP3 Director still leave Next off; two ports with Gen3 turn it on, and
        // the choices reach the controller.
        var page = await WalkTo<NumberOfPortsViewModel>();
        Assert.False(page.IsNextEnabled);
        page.IsFour = true;
        Assert.False(page.IsNextEnabled);
        page.IsTwo = true;
        page.IsGen3 = true;
        Assert.True(Wizard.CanGoNext);
        Assert.Equal((DirectorKind.Mp3MediaPlayer, 2, DirectorGen.Gen3), (Cards.DirectorKind, Cards.FirstDirectorPortCount, Cards.DirectorGen));
        Assert.Contains("MP3 Director", page.Heading);
    }

    [Fact]
    public async Task The_playlist_page_adds_orders_and_removes_sequences_and_needs_one()
    {
        var page = await WalkTo<EditPlaylistViewModel>();
        // An empty playlist blocks Next.
        Assert.False(Wizard.CanGoNext);
        Windows.Answer(Seq("a.rxmus") + "|" + Seq("b.rxani"));
        page.AddSequenceCmd.Execute(null);
        Assert.True(Wizard.CanGoNext);

        var b = page.Playlist.Sequences[1];
        // Selecting b and moving it up gives b, a. RemoveSequence then removes the still-selected
        // b; after a is selected and removed, the playlist is empty and Next is blocked again.
        page.UpdateSelectedSequences([b], []);
        page.MoveSequenceUpCmd.Execute(null);
        Assert.Equal(["b", "a"], Cards.Playlist.Sequences.Select(s => s.Name));
        page.RemoveSequenceCmd.Execute(null);
        page.UpdateSelectedSequences([Cards.Playlist.Sequences[0]], []);
        page.RemoveSequenceCmd.Execute(null);
        Assert.Empty(Cards.Playlist.Sequences);
        Assert.False(Wizard.CanGoNext);
    }

    [Fact]
    public async Task Play_time_needs_a_scheduled_day_and_ports_enough_for_the_networks()
    {
        var page = await WalkTo<SelectPlayTimeViewModel>();
        // A schedule with no day picked makes Next show the no-schedule message and stay on the
        // page.
        page.PlayWhenHasPower = false;
        page.PlayWhenScheduled = true;

        await Wizard.NextCommand.ExecuteAsync(null);
        Assert.Same(page, Wizard.CurrentPage);
        Assert.Equal(Resources.SDCardNoSchedule, Windows.Messages[^1].Message);

        page.Schedule[1].IsSelected = true;
        (page.NewStartTime, page.NewEndTime) = (TimeSpan.FromHours(18), TimeSpan.FromHours(22));
        // Day 1 gets 18:00 to 22:00 through EditSelectedDaysCommand.
        page.EditSelectedDaysCommand.Execute(null);
        // The sequences use networks 1 and 2, so one port is too few, and Next is refused with a
        // message naming the 2 networks.
        Cards.FirstDirectorPortCount = 1;
        await Wizard.NextCommand.ExecuteAsync(null);
        Assert.Same(page, Wizard.CurrentPage);
        Assert.Contains("uses 2 networks", Windows.Messages[^1].Message);

        // With two ports Next passes, and the ports are assigned to networks 1 and 2 in order.
        Cards.FirstDirectorPortCount = 2;
        await Next();
        Assert.Equal(SDPlayType.OnSchedule, Cards.PlayType);
        Assert.Equal(["Network 1", "Network 2"], Cards.PortAssignments.Select(p => p.NetworkDesc));

        // Going back and choosing a trigger with TriggerTypeIndex 1 gives the OnTriggerAndPower
        // play type.
        Wizard.BackCommand.Execute(null);
        page.PlayWhenScheduled = false;
        page.PlayWhenTriggered = true;
        page.TriggerTypeIndex = 1;
        await Next();
        Assert.Equal(SDPlayType.OnTriggerAndPower, Cards.PlayType);
    }

    [Fact]
    public async Task Show_options_tell_when_the_show_plays_and_set_how_it_plays()
    {
        var page = await WalkTo<ShowOptionsViewModel>();
        // With the default play choice, the sentence names the device and Show 1.
        Assert.Equal(string.Format(Resources.SDCardPlayTypeAlways, "MP3 Director", "Show 1"), page.WhenThisShowPlays);
        page.PlayActionLoop = false;
        page.PlayActionInterval = true;
        // Interval play with an hourly repeat, plus a filler between shows picked through the file
        // dialog, all reach the controller after Next.
        page.SelectedRepeatOption = page.RepeatOptions.Single(o => o.ScheduleType == SDScheduleType.EveryHour);
        page.BetweenShowsOff = false;
        page.BetweenShowsFiller = true;
        Windows.Answer(Seq("b.rxani"));
        page.SelectFillerSequenceCommand.Execute(null);
        await Next();
        Assert.Equal((SDScheduleType.EveryHour, SDBetweenShows.Filler, Seq("b.rxani")), (Cards.ScheduleType, Cards.BetweenShows, Cards.FillerSequencePath));
    }

    [Fact]
    public async Task A_port_needs_a_DMX_protocol_and_a_second_director_is_refused_by_the_writer()
    {
        var page = await WalkTo<AssignPortsViewModel>();
        // Builds a dialog answer that sets the protocol and comment, saves, and returns true.
        Func<object, bool?> Edit(PortProtocol protocol, string comment) => vm =>
        {
            var dialog = (EditPortSettingsViewModel)vm;
            (dialog.SelectedProtocol, dialog.Comment) = (protocol, comment);
            dialog.SaveCommand.Execute(null);
            return true;
        };
        // Both ports set to RALLEREX keep their comments, but Next stays off until a port uses
        // DMX512.
        Windows.Answer(Edit(PortProtocol.RALLEREX, "front"), Edit(PortProtocol.RALLEREX, "back"));
        page.EditPortCommand.Execute(page.PortAssignments[0]);
        page.EditPortCommand.Execute(page.PortAssignments[1]);
        Assert.Equal("front", page.PortAssignments[0].Comment);
        Assert.False(Wizard.CanGoNext);
        Windows.Answer(Edit(PortProtocol.DMX512, "front"));
        page.EditPortCommand.Execute(page.PortAssignments[0]);
        Assert.True(Wizard.CanGoNext);

        // Adding director 2 appends two ports for it, giving directors 1, 1, 2, 2.
        page.AddDirectorCommand.Execute("2");
        Assert.Equal([1, 1, 2, 2], page.PortAssignments.Select(p => p.DirectorNumber));
        var writer = await WalkTo<SDCardWriterViewModel>();
        // The writer refuses this layout: it shows the invalid-assignments message, writes no
        // SHOW1 folder, leaves the button enabled and sets the check-errors status.
        await Write(writer);
        Assert.Equal("The port assignments do not appear to be valid.", Windows.Messages[^1].Message);
        Assert.False(Directory.Exists(Show1));
        Assert.True(writer.ButtonEnabled);
        Assert.Equal(Resource.CheckErrorsSD, writer.StatusMessage);
        (Cards.DirectorKind, Cards.DirectorGen) = (DirectorKind.WG, DirectorGen.DIN14); // two ports: multi-director
        // With this device and generation the page offers more directors.
        Assert.True(page.MultiDirectorEnabled);
    }

    [Fact]
    public async Task The_written_card_holds_the_show_and_is_read_back_into_edit_mode()
    {
        // The first session picks day 1 from 18:00 to 22:00, play once starting with a, a comment
        // on port 1 and all three final options, then writes.
        var time = await WalkTo<SelectPlayTimeViewModel>();
        (time.PlayWhenHasPower, time.PlayWhenScheduled) = (false, true);
        time.Schedule[1].IsSelected = true;
        (time.NewStartTime, time.NewEndTime) = (TimeSpan.FromHours(18), TimeSpan.FromHours(22));
        time.EditSelectedDaysCommand.Execute(null);
        var options = await WalkTo<ShowOptionsViewModel>();
        (options.PlayActionLoop, options.PlayActionOnce) = (false, true);
        Windows.Answer(Seq("a.rxmus"));
        options.SelectStartSequenceCommand.Execute(null);
        var ports = await WalkTo<AssignPortsViewModel>();
        Windows.Answer((Func<object, bool?>)(vm => { ((EditPortSettingsViewModel)vm).Comment = "front"; return true; }));
        ports.EditPortCommand.Execute(ports.PortAssignments[0]);
        var final = await WalkTo<FinalOptionsViewModel>();
        (final.StripMp3Tags, final.LightsOffAtEnd, final.NoInterruptions) = (true, true, true);
        var writer = await WalkTo<SDCardWriterViewModel>();
        await Write(writer);

        // A successful write reports completion at 100 percent.
        Assert.Equal(AppStrings.SDWrittenSuccessfullyRestart, writer.StatusMessage);
        Assert.Equal(100, writer.PercentComplete);
        // With StripMp3Tags set, the copied MP3 keeps only AUDIO; files get a two-digit order
        // prefix, and the copied sequence refers to the renamed MP3.
        Assert.Equal("AUDIO", File.ReadAllText(Path.Combine(Show1, "01 song.mp3")));
        Assert.Equal("01 song.mp3", SequenceFile.Load(Path.Combine(Show1, "01 a.rxmus")).MediaFile);
        // The start sequence is also written under a start prefix.
        Assert.True(File.Exists(Path.Combine(Show1, "start a.rxmus")));

        // A second session edits the show: every stored choice comes back.
        Wizard.CancelCommand.Execute(null);
        // The second session walks in edit mode, so WalkTo leaves the device and port choices
        // alone and each page shows what was read from the card.
        Assert.True((await WalkTo<SelectDeviceViewModel>(edit: true)).IsMp3Director);
        Assert.True((await WalkTo<NumberOfPortsViewModel>(edit: true)).IsTwo);
        var playlist = await WalkTo<EditPlaylistViewModel>(edit: true);
        Assert.Equal(["a", "b"], playlist.Playlist.Sequences.Select(s => s.Name));
        Assert.True(Wizard.CanGoNext);
        time = await WalkTo<SelectPlayTimeViewModel>(edit: true);
        Assert.True(time.PlayWhenScheduled);
        Assert.Equal((TimeSpan.FromHours(18), TimeSpan.FromHours(22)), (time.Schedule[1].StartTime, time.Schedule[1].EndTime));
        options = await WalkTo<ShowOptionsViewModel>(edit: true);
        Assert.True(options.PlayActionOnce && !options.PlayActionLoop);
        Assert.Equal(Seq("a.rxmus"), options.StartSequence);
        ports = await WalkTo<AssignPortsViewModel>(edit: true);
        Assert.Equal("front", ports.PortAssignments[0].Comment);
        final = await WalkTo<FinalOptionsViewModel>(edit: true);
        Assert.True(final.StripMp3Tags && final.LightsOffAtEnd && final.NoInterruptions);

        // Choosing the show again reads it again: the pages show what will be written.
        final.StripMp3Tags = false;
        // Going back to the show page and forward again rereads the card, so the unsaved change to
        // StripMp3Tags is undone on both the page and the controller.
        while (Wizard.CurrentPage is not SelectShowViewModel)
            Wizard.BackCommand.Execute(null);
        final = await WalkTo<FinalOptionsViewModel>(edit: true);
        Assert.True(final.StripMp3Tags && Cards.StripMp3Tags);
    }

    [Fact]
    public async Task A_new_show_on_a_written_slot_asks_before_it_is_overwritten()
    {
        // Writing with all the plain choices fills slot 1.
        await Write(await WalkTo<SDCardWriterViewModel>());
        while (Wizard.CurrentPage is not SelectShowViewModel)
            Wizard.BackCommand.Execute(null); // the slot page follows the card after a write
        var page = (SelectShowViewModel)Wizard.CurrentPage;
        // After the write, slot 1 is selected and marked as existing.
        Assert.True(page.CardShows[0].IsSelected && page.CardShows[0].Exists);

        // Cancelling the overwrite question keeps the wizard on the show page.
        Windows.Answer(MessageBoxResult.Cancel);
        await Wizard.NextCommand.ExecuteAsync(null);
        Assert.Same(page, Wizard.CurrentPage);
        Assert.Equal(Resources.SDCardShowAlreadyExistsTitle, Windows.Messages[^1].Caption);

        page.CardShows[1].IsSelected = true; // an empty slot: no question
        var asked = Windows.Messages.Count;
        await Next();
        Assert.Equal(asked, Windows.Messages.Count);
        // Moving on from an empty slot asks nothing and selects show 2.
        Assert.Equal(2, Cards.SelectedShow!.Number);

        Wizard.CancelCommand.Execute(null);
        // In edit mode the page offers only the shows on the card, and only show 1 was written.
        page = await WalkTo<SelectShowViewModel>(edit: true);
        Assert.Equal([1], page.CardShows.Select(s => s.Number));
    }

    [Fact]
    public async Task A_failed_write_reports_its_errors_and_leaves_the_page_usable()
    {
        var writer = await WalkTo<SDCardWriterViewModel>();
        // Deleting b after it was added makes the write fail its checks: the error names the file,
        // nothing is written, and the page stays usable.
        File.Delete(Seq("b.rxani"));
        await Write(writer);

        Assert.Contains(writer.ErrorList, e => e.Contains("b.rxani"));
        Assert.Equal(Resource.CheckErrorsSD, writer.StatusMessage);
        Assert.True(writer.ButtonEnabled && !writer.IsWriting && Wizard.CanGoBack);
        Assert.False(Directory.Exists(Show1));
    }

    [Fact]
    public async Task Cancel_stops_a_write_and_leaves_the_card_as_it_was()
    {
        var writer = await WalkTo<SDCardWriterViewModel>();
        // The handler cancels at the first progress value between 0 and 100, that is, in the
        // middle of the write.
        writer.PropertyChanged += (_, e) =>
        {
            if (e.PropertyName == nameof(writer.PercentComplete) && writer.PercentComplete is > 0 and < 100)
                Wizard.CancelCommand.Execute(null);
        };
        await Write(writer);

        // The wizard shows the wait-while-cancelling message and clears the status and error list.
        Assert.Equal(Resources.MsgWaitCancelWrite, Windows.Messages[^1].Message);
        Assert.Equal(string.Empty, writer.StatusMessage);
        Assert.Empty(writer.ErrorList);
        // Afterwards the parent folder holds only CARD1, and CARD1 is empty.
        Assert.Equal(["CARD1"], Directory.GetFileSystemEntries(Path.GetDirectoryName(Card)!).Select(Path.GetFileName));
        Assert.Empty(Directory.GetFileSystemEntries(Card));
    }

    [Fact]
    public async Task Removing_the_card_goes_to_the_card_removed_page_and_Back_to_the_start()
    {
        var ui = await PumpedDispatcher();
        await WalkTo<ShowOptionsViewModel>();
        // Deleting the card folder reaches the wizard through the queued dispatcher and switches
        // it to the device-changed page.
        Directory.Delete(Card, true);
        await ui.WaitFor(() => Wizard.IsDeviceChanged);

        Assert.IsType<DeviceChangeViewModel>(Wizard.CurrentPage);
        Assert.False(Wizard.CanGoNext);
        // Back from there returns to the card page with no card listed and Next off.
        Wizard.BackCommand.Execute(null);
        Assert.IsType<SelectCardViewModel>(Wizard.CurrentPage);
        Assert.Empty(Cards.RemovableDrives);
        Assert.False(Wizard.CanGoNext);
    }

    private sealed class InlineContext : SynchronizationContext
    {
        /// <summary>
        /// Posted callbacks run synchronously on the posting thread; Send keeps the base behaviour.
        /// </summary>
        public override void Post(SendOrPostCallback d, object? state) => d(state);
    }

    /// <summary>A UI thread stand-in: queued work runs on the test's thread when it waits.</summary>
    private sealed class QueueDispatcher : IUIDispatcher
    {
        /// <summary>
        /// Actions queued from any thread go into a concurrent queue, and only WaitFor runs them.
        /// </summary>
        private readonly ConcurrentQueue<Action> _queue = new();
        public void SendAction(Action action) => action();
        public void QueueAction(Action action, UIDispatcherPriority priority) => _queue.Enqueue(action);

        public async Task WaitFor(Func<bool> condition)
        {
            // Every 20 ms for up to 10 seconds it drains the queue and then checks the condition,
            // so queued updates run before each check; a condition never met fails the test with
            // "Timed out".
            for (var end = DateTime.UtcNow.AddSeconds(10); DateTime.UtcNow < end; await Task.Delay(20))
            {
                while (_queue.TryDequeue(out var action))
                    action();
                if (condition())
                    return;
            }
            Assert.Fail("Timed out");
        }
    }
}
