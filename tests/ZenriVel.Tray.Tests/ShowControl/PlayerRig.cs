using System.Collections.Specialized;
using ZenriVel.DotNetShared;
using ZenriVel.PlayerLib;
using ZenriVel.Tray.ShowControl;
using ZenriVel.Tray.Shows;

namespace ZenriVel.Tray.Tests.ShowControl;

/// <summary>
/// A bootstrapped program whose player runs on a hand-moved clock, with helpers that write sequence
/// files and shows.
/// </summary>
internal sealed class PlayerRig : IAsyncDisposable
{
    /// <summary>A Monday, 10 s before the shows of these tests start at 18:00.</summary>
    public static readonly DateTime Start = new(2030, 1, 7, 17, 59, 50);

    private PlayerRig(TestHost host)
    {
        Host = host;
        Player = (ShowPlayerController)host.Bootstrap.ShowPlayerController;
        Player.Clock = () => Time;
        Player.Status.PlayingQueue.Items.CollectionChanged += (_, e) =>
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
                Started.AddRange(e.NewItems!.Cast<IPlaybackItem>().Select(i => i.Name));
        };
    }

    public TestHost Host { get; }
    public ShowPlayerController Player { get; }
    public DateTime Time { get; set; } = Start;
    /// <summary>Names of the sequences in the order they started.</summary>
    public List<string> Started { get; } = new();
    public IShowPlayerStatus Status => Player.Status;
    public PlayerViewModel PlayerVm => Host.Main.ShowControlPage.Player;
    public ShowPlayerViewModel ShowMode => PlayerVm.ShowPlayerModeViewModel;
    public string SequenceFolder => RALLEREXPath.GetDirectory(PathIds.Sequences);
    public IEnumerable<string> Playing => Status.PlayingQueue.Items.Select(i => i.Name);
    public IEnumerable<string> Upcoming => Status.UpcomingQueue.Items.Select(i => i.Name);

    public static async Task<PlayerRig> CreateAsync() => new(await TestHost.CreateAsync());

    /// <summary>Moves the clock on in steps of 100 ms, letting the player work at each.</summary>
    public void Step(double seconds)
    {
        var end = Time.AddSeconds(seconds);
        while (Time < end)
        {
            Time = Time.AddMilliseconds(100) < end ? Time.AddMilliseconds(100) : end;
            Player.Tick();
        }
    }

    /// <summary>Writes a sequence file; each event is (channel, start s, end s, level) on network 1, unit 1.</summary>
    public string Seq(string name, double seconds, string? media = null, params (int Channel, double From, double To, byte Level)[] events)
    {
        var path = Path.Combine(SequenceFolder, name + (media is null ? RALLEREXPath.AnimationSequenceExtension : RALLEREXPath.MusicalSequenceExtension));
        new SequenceFile
        {
            Duration = TimeSpan.FromSeconds(seconds),
            MediaFile = media,
            Events = events.Select(e => new SequenceEvent
            {
                Network = 1, Unit = 1, Channel = e.Channel, Level = e.Level,
                Start = TimeSpan.FromSeconds(e.From), End = TimeSpan.FromSeconds(e.To),
            }).ToList(),
        }.Save(path);
        return path;
    }

    /// <summary>Saves an active show playing every day from 18:00 (or <paramref name="at"/>) for <paramref name="seconds"/>.</summary>
    public Show Show(string name, double seconds, string[] startup, string[] animation, string[]? musical = null,
        string[]? background = null, string[]? shutdown = null, TimeSpan? at = null)
    {
        static Playlist List(string[]? paths) => new() { Sequences = new(paths?.Select(p => new Sequence(p)) ?? []) };
        var entry = ShowScheduleEntry.CreateDefault();
        entry.StartTime = at ?? new TimeSpan(18, 0, 0);
        entry.EndTime = entry.StartTime + TimeSpan.FromSeconds(seconds);
        var show = new Show
        {
            Name = name, IsActive = true,
            Filepath = Path.Combine(RALLEREXPath.GetDirectory(PathIds.ShowFile), name + RALLEREXPath.ShowFileExtension),
            Startup = List(startup), Animation = List(animation), Musical = List(musical),
            Background = List(background), Shutdown = List(shutdown),
            ScheduleEntries = { entry },
        };
        // A new show is added inactive; saved again, it becomes active.
        Host.Bootstrap.ShowsController.SaveShow(show);
        Host.Bootstrap.ShowsController.SaveShow(show);
        return show;
    }

    public ValueTask DisposeAsync() => Host.DisposeAsync();
}
