using ZenriVel.DotNetShared.Shows;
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
        Assert.Equal(show, new Show(show) { IsActive = true });
        Assert.NotEqual(show, new Show(show) { IsActive = false });
    }

    [Fact]
    public void Save_and_load_keep_every_value()
    {
        var show = MakeShow("A");
        var path = Path.Combine(Path.GetTempPath(), $"show-{Guid.NewGuid()}.json");
        try
        {
            show.Save(path);
            var loaded = Show.Load(path);
            Assert.Equal(new Show(show, show.Id, path) { IsActive = false }, loaded);
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void Overlapping_active_shows_give_a_conflict_message_naming_both()
    {
        var a = MakeShow("A");
        var b = MakeShow("B");
        b.ScheduleEntries[0].StartTime = new TimeSpan(21, 0, 0);
        b.ScheduleEntries[0].EndTime = new TimeSpan(1, 0, 0);

        var conflict = a.FindScheduleConflict([a, b]);

        Assert.NotNull(conflict);
        var message = ScheduleConflictMessageBuilder.GetMessage(conflict);
        Assert.Contains("\"A\" (Mon, Tue, Wed, Thu, Fri 18:00-22:00)", message);
        Assert.Contains("\"B\" (Mon, Tue, Wed, Thu, Fri 21:00-01:00)", message);
        Assert.Equal(message, new ScheduleConflictException(conflict).Message);

        b.IsActive = false;
        Assert.Null(a.FindScheduleConflict([a, b]));
    }
}
