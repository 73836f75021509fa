/*
 * Checks the sequences start page against files seeded under the data folder's Sequences folder,
 * including subfolders. Write creates a placeholder file with a chosen last-write time, which the
 * page uses to list recent sequences newest first; the host records each sequencer launch as a
 * text line, and the tests compare those lines in full.
 */
using Xunit;

namespace ZenriVel.Tray.Tests.Sequences;

/// <summary>The jobs of the sequences page, through the view models as MainViewModel builds them.</summary>
[Collection(DataFolderCollection.Name)]
public class SequencesPageTests
{
    private static string Write(string folder, string name, DateTime written)
    {
        var path = Path.Combine(folder, "Sequences", name);
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, "{}");
        // The time is set after writing, so the write itself cannot replace it.
        File.SetLastWriteTime(path, written);
        return path;
    }

    [Fact]
    public async Task The_sequencer_starts_new_plain_or_with_a_chosen_recent_sequence()
    {
        var now = DateTime.Now;
        string old = "", recent = "";
        await using var host = await TestHost.CreateAsync(seed: folder =>
        {
            old = Write(folder, "old.rxani", now.AddDays(-2));
            recent = Write(folder, Path.Combine("Porch", "recent.rxmus"), now.AddDays(-1));
        });
        var page = host.Main.SequencesPage.StartPage;

        page.StartSequencerCmd.Execute(null);
        page.NewAnimationSequenceCmd.Execute(null);
        page.NewMusicalSequenceCmd.Execute(null);
        // Choosing index 1, the older file, launches the sequencer with its quoted path.
        page.SelectedRecentSequence = page.RecentSequences[1];

        Assert.Equal(new[] { recent, old }, page.RecentSequences.Select(r => r.FullPath));
        Assert.Equal(new[]
        {
            "[launch] sequencer", "[launch] sequencer --new-animation", "[launch] sequencer --new-musical",
            $"[launch] sequencer \"{old}\"",
        }, host.Launched.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public async Task Only_sequence_files_are_listed_and_a_new_one_comes_first()
    {
        var now = DateTime.Now;
        string seq = "";
        await using var host = await TestHost.CreateAsync(seed: folder =>
        {
            // The upper-case .RXANI is listed, while .rxani.bak, .fseq and .txt are not.
            seq = Write(folder, "a.RXANI", now.AddHours(-1));
            Write(folder, "b.rxani.bak", now);
            Write(folder, "c.fseq", now);
            Write(folder, "notes.txt", now);
        });
        var list = host.Main.SequencesPage.StartPage.RecentSequences;
        Assert.Equal(new[] { seq }, list.Select(r => r.FullPath));

        // A file added while the page is open must appear first, as the newest; the wait allows up
        // to 30 seconds.
        var listed = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
        list.CollectionChanged += (_, _) => { if (list.Count == 2) listed.TrySetResult(); };
        var added = Write(host.DataFolder, "new.rxmus", now);
        await listed.Task.WaitAsync(TimeSpan.FromSeconds(30));

        Assert.Equal(new[] { added, seq }, list.Select(r => r.FullPath));
    }
}
