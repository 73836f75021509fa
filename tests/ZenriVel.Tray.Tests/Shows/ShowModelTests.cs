/*
 * Checks that copying a Show is deep and value-equal. MakeShow fills a musical playlist, a cleanup
 * path, a soundboard group with one triggered playlist and a weekday schedule entry. The test
 * changes a nested playlist of the copy and confirms the original still holds its one sequence.
 */
using ZenriVel.Tray.Shows;
using Xunit;

namespace ZenriVel.Tray.Tests.Shows;

public class ShowModelTests
{
    private static Show MakeShow(string name)
    {
        var show = new Show { Name = name, IsActive = true };
        show.Musical.Sequences.Add(new Sequence("/seq/a.json"));
        show.Musical.CleanupSequenceFilepath = "/seq/off.json";
        var group = show.CreateInteractiveGroup(InteractiveGroupType.Soundboard);
        var trigger = group.CreateTriggeredSequences();
        trigger.Playlist.Sequences.Add(new Sequence("/seq/b.json"));
        group.TriggeredSequences.Add(trigger);
        show.InteractiveGroups.Add(group);
        show.ScheduleEntries.Add(ShowScheduleEntry.CreateDefaultWeekdays());
        return show;
    }

    [Fact]
    public void Copy_is_deep_and_equal_until_changed()
    {
        var show = MakeShow("A");
        var copy = new Show(show);

        Assert.Equal(show, copy);
        Assert.NotSame(show.Musical.Sequences[0], copy.Musical.Sequences[0]);

        copy.InteractiveGroups[0].TriggeredSequences[0].Playlist.Sequences.Clear();
        Assert.NotEqual(show, copy);
        Assert.Single(show.InteractiveGroups[0].TriggeredSequences[0].Playlist.Sequences);

        var other = new Show(show, Guid.NewGuid(), "/shows/a.json");
        Assert.NotEqual(show, other);
        Assert.Equal("/shows/a.json", other.Filepath);
        // MakeShow sets IsActive true, so a copy equals the original only while it keeps that
        // flag.
        Assert.Equal(show, new Show(show) { IsActive = true });
        Assert.NotEqual(show, new Show(show) { IsActive = false });
    }
}
