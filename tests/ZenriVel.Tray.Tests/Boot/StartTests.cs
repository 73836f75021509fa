/*
 * Checks start-up and shutdown of the tray program in three ways. TestHost builds a bootstrap in a
 * fresh data folder, and the tests read the main view's pages and the progress reported.
 * Program.Run is driven with a scripted text input, and its printed output is matched. A
 * cancellation token is fired from a progress callback partway through
 * BootstrapController.CreateAsync. The tests sit in the data-folder collection because they set
 * the process-wide RALLEREXPath.DataFolder.
 */
using ZenriVel.DotNetShared;
using Xunit;

namespace ZenriVel.Tray.Tests.Boot;

[Collection(DataFolderCollection.Name)]
public class StartTests
{
    [Fact]
    public async Task Bootstrap_in_a_fresh_folder_builds_the_nine_pages_and_disposes_with_progress()
    {
        var host = await TestHost.CreateAsync();
        var main = host.Main;

        object?[] pages = [main.TestConsolePage, main.NetworksPage, main.SequencesPage, main.ShowsPage, main.ShowControlPage,
            main.ControllerSetupPage, main.SDCardsPage, main.LicensePage, main.SettingsPage];
        Assert.All(pages, Assert.NotNull);
        // 7 is the index of LicensePage in the array above, the page a start without activation
        // opens on.
        Assert.Equal(7, main.InitialMenuItem);
        Assert.Equal(100, host.Progress[^1].CompletedPercentage);
        // Sorting the reported percentages must give back the same sequence, so progress never
        // goes backwards.
        Assert.Equal(host.Progress.Select(p => p.CompletedPercentage).Order(), host.Progress.Select(p => p.CompletedPercentage));

        var closing = new List<BootstrapProgress>();
        // Disposing reports its own progress: it needs more than one report, and the last one must
        // be 100.
        await host.Bootstrap.DisposeAsync(new Progress(closing.Add));
        Assert.True(closing.Count > 1);
        Assert.Equal(100, closing[^1].CompletedPercentage);
        await host.DisposeAsync();
    }

    [Fact]
    public void The_start_opens_on_the_licence_page_shows_every_page_and_ends_at_the_end_of_input()
    {
        // The script lists the pages, then selects and shows each of pages 0 to 8, then enters
        // SettingsEntry and shows it. After that the input ends, which ends the run.
        var script = "pages\n" + string.Concat(Enumerable.Range(0, 9).Select(i => $"page {i}\nshow\n")) + "cd SettingsEntry\nshow\n";
        RALLEREXPath.DataFolder = Directory.CreateTempSubdirectory("zenrivel-test-").FullName;
        // Captured so the finally can put it back in case Program.Run installs its own context on
        // this thread.
        var context = SynchronizationContext.Current;
        var output = new StringWriter();
        try
        {
            Assert.Equal(0, Program.Run(new StringReader(script), output));
        }
        finally
        {
            SynchronizationContext.SetSynchronizationContext(context);
            // The folder is deleted before the property is cleared, since the delete reads the
            // property.
            Directory.Delete(RALLEREXPath.DataFolder, true);
            RALLEREXPath.DataFolder = null!;
        }
        var text = output.ToString();
        Assert.Contains("[startup] 100% Ready.", text);
        // The line after the main window line must be page 7, LicensePage, the opening page.
        Assert.Matches(@"\[main window\][^\n]*\n\[page 7\] LicensePage", text);
        Assert.Contains("[8] SettingsPage", text);
        Assert.Contains("NetworksPageViewModel", text);
        Assert.Contains("SettingsEntry = SettingsEntryViewModel", text);
        Assert.Contains("AboutSettings = AboutViewModel", text);
        // None of the three error markers may appear anywhere in the output.
        Assert.DoesNotMatch(@"\[error\]|error:|<error", text);
        Assert.Contains("[shutdown] 100% Closed.", text);
        Assert.EndsWith("[exit]" + Environment.NewLine, text);
    }

    [Fact]
    public async Task Cancelling_the_start_stops_it_with_the_cancellation()
    {
        var folder = Directory.CreateTempSubdirectory("zenrivel-test-").FullName;
        RALLEREXPath.DataFolder = folder;
        try
        {
            var settings = new JsonSettingsManager<TraySettings>(Program.SettingsFilePath);
            using var cancel = new CancellationTokenSource();
            // Cancels once progress passes 30%. This Progress class calls back inline, so the
            // cancel happens while CreateAsync is still running.
            var progress = new Progress(p => { if (p.CompletedPercentage > 30) cancel.Cancel(); });
            // ThrowsAnyAsync also accepts types derived from OperationCanceledException, such as
            // TaskCanceledException.
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => BootstrapController.CreateAsync(cancel.Token, settings,
                new Stubs.ClockMediaPlayer(), "1", progress));
        }
        finally
        {
            RALLEREXPath.DataFolder = null!;
            Directory.Delete(folder, true);
        }
    }

    /// <summary>
    /// Calls the callback directly on the reporting thread, unlike System.Progress&lt;T&gt;, which
    /// posts through the captured SynchronizationContext. This lets the tests see each report at
    /// the moment it is made.
    /// </summary>
    private sealed class Progress(Action<BootstrapProgress> report) : IProgress<BootstrapProgress>
    {
        public void Report(BootstrapProgress value) => report(value);
    }
}
