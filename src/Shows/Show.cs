using System.Collections.ObjectModel;
using System.Text.Json;
using System.Text.Json.Serialization;
using CommunityToolkit.Mvvm.ComponentModel;
using ZenriVel.DotNetShared.Shows;

namespace ZenriVel.Tray.Shows;

/// <summary>
/// A show: its five playlists, interactive groups, startup trigger and schedule. A show file holds
/// it as System.Text.Json; <see cref="Filepath"/> and <see cref="IsActive"/> are not part of the
/// file (the shows controller keeps them). Equality compares every value (an unchanged copy
/// equals its source).
/// </summary>
[JsonUnmappedMemberHandling(JsonUnmappedMemberHandling.Disallow)]
public sealed class Show : ObservableObject, IEquatable<Show>
{
    private static readonly JsonSerializerOptions JsonOptions = new()
    {
        WriteIndented = true,
        Converters = { new JsonStringEnumConverter() },
    };

    private Guid _id = Guid.NewGuid();
    private string? _filepath;
    private string _name = string.Empty;
    private bool _isActive;

    /// <summary>Creates an empty, unsaved show with a new Id.</summary>
    public Show()
    {
    }

    /// <summary>Deep copy, keeping Id and file path.</summary>
    public Show(Show other)
    {
        _id = other._id;
        _filepath = other._filepath;
        _name = other._name;
        _isActive = other._isActive;
        Startup = new Playlist(other.Startup);
        Shutdown = new Playlist(other.Shutdown);
        Animation = new Playlist(other.Animation);
        Musical = new Playlist(other.Musical);
        Background = new Playlist(other.Background);
        StartupTrigger = new InputTrigger(other.StartupTrigger);
        InteractiveGroups = new ObservableCollection<InteractiveGroup>(other.InteractiveGroups.Select(g => new InteractiveGroup(g)));
        ScheduleEntries = new ObservableCollection<ShowScheduleEntry>(other.ScheduleEntries.Select(e => new ShowScheduleEntry(e)));
    }

    /// <summary>Deep copy under another identity or file path.</summary>
    public Show(Show other, Guid id, string filepath)
        : this(other)
    {
        _id = id;
        _filepath = filepath;
    }

    /// <summary>Gets or sets the identity of the show; it stays the same across saves.</summary>
    [JsonRequired]
    public Guid Id
    {
        get => _id;
        set => SetProperty(ref _id, value);
    }

    /// <summary>Gets or sets the path of the show file, or null when the show was never saved.</summary>
    [JsonIgnore]
    public string? Filepath
    {
        get => _filepath;
        set => SetProperty(ref _filepath, value);
    }

    /// <summary>Gets or sets the name of the show.</summary>
    public string Name
    {
        get => _name;
        set => SetProperty(ref _name, value ?? string.Empty);
    }

    /// <summary>Gets or sets whether the show plays on its schedule.</summary>
    [JsonIgnore]
    public bool IsActive
    {
        get => _isActive;
        set => SetProperty(ref _isActive, value);
    }

    /// <summary>Gets or sets the sequences played once when the show starts.</summary>
    public Playlist Startup { get; set; } = new();

    /// <summary>Gets or sets the sequences played once when the show ends.</summary>
    public Playlist Shutdown { get; set; } = new();

    /// <summary>Gets or sets the animation sequences (no media).</summary>
    public Playlist Animation { get; set; } = new();

    /// <summary>Gets or sets the musical sequences (with media).</summary>
    public Playlist Musical { get; set; } = new();

    /// <summary>Gets or sets the sequences played beneath the others.</summary>
    public Playlist Background { get; set; } = new();

    /// <summary>Gets or sets the hardware input that starts the show.</summary>
    public InputTrigger StartupTrigger { get; set; } = new();

    /// <summary>Gets or sets the interactive groups.</summary>
    public ObservableCollection<InteractiveGroup> InteractiveGroups { get; set; } = new();

    /// <summary>Gets or sets the schedule.</summary>
    public ObservableCollection<ShowScheduleEntry> ScheduleEntries { get; set; } = new();

    /// <summary>Gets the latest end date of the schedule entries, or <see cref="DateTime.MaxValue"/> when an entry has no end date or there is none.</summary>
    [JsonIgnore]
    public DateTime MaxEndDate =>
        ScheduleEntries.Count == 0 || ScheduleEntries.Any(e => e.EndDate is null)
            ? DateTime.MaxValue
            : ScheduleEntries.Max(e => e.EndDate!.Value);

    /// <summary>Gets the five playlists with their names, in play order.</summary>
    [JsonIgnore]
    public IEnumerable<(string Name, Playlist Playlist)> NamedPlaylists
    {
        get
        {
            yield return ("Startup", Startup);
            yield return ("Animation", Animation);
            yield return ("Musical", Musical);
            yield return ("Background", Background);
            yield return ("Shutdown", Shutdown);
        }
    }

    /// <summary>Reads a show file; the show's <see cref="Filepath"/> is set to <paramref name="path"/>.</summary>
    /// <exception cref="IOException">The file cannot be read.</exception>
    /// <exception cref="InvalidDataException">The file is not a show file.</exception>
    public static Show Load(string path)
    {
        var json = File.ReadAllText(path);
        Show? show;
        try
        {
            show = JsonSerializer.Deserialize<Show>(json, JsonOptions);
        }
        catch (JsonException x)
        {
            throw new InvalidDataException($"'{path}' is not a show file: {x.Message}", x);
        }

        if (show is null)
        {
            throw new InvalidDataException($"'{path}' is not a show file.");
        }

        show.Filepath = path;
        return show;
    }

    /// <summary>Writes the show to <paramref name="path"/> (the file is replaced whole).</summary>
    public void Save(string path)
    {
        var folder = Path.GetDirectoryName(Path.GetFullPath(path));
        if (!string.IsNullOrEmpty(folder))
        {
            Directory.CreateDirectory(folder);
        }

        var temp = path + ".tmp";
        File.WriteAllText(temp, JsonSerializer.Serialize(this, JsonOptions));
        File.Move(temp, path, true);
    }

    /// <summary>Creates an interactive group of the given type, without adding it to the show.</summary>
    public InteractiveGroup CreateInteractiveGroup(InteractiveGroupType type)
    {
        var number = InteractiveGroups.Count(g => g.Type == type) + 1;
        return new InteractiveGroup(type, $"{type} {number}");
    }

    /// <summary>Returns every sequence path of the show (playlists, cleanup sequences, interactive groups), each once.</summary>
    public IEnumerable<string> GetDistinctFilepaths()
    {
        return NamedPlaylists.Select(p => p.Playlist)
            .Concat(InteractiveGroups.SelectMany(g => g.TriggeredSequences).Select(t => t.Playlist))
            .SelectMany(p => p.GetFilepaths())
            .Where(p => !string.IsNullOrWhiteSpace(p))
            .Distinct(StringComparer.Ordinal)
            .ToList();
    }

    /// <summary>
    /// Returns the first conflict between this show's schedule and that of another active show
    /// (another Id) in <paramref name="shows"/>, or null. An inactive show never conflicts.
    /// </summary>
    public ScheduleConflict? FindScheduleConflict(IEnumerable<Show> shows)
    {
        if (!IsActive)
        {
            return null;
        }

        foreach (var other in shows.Where(s => s.IsActive && s.Id != Id))
        {
            foreach (var entry in ScheduleEntries)
            {
                var otherEntry = other.ScheduleEntries.FirstOrDefault(entry.Overlaps);
                if (otherEntry is not null)
                {
                    return new ScheduleConflict(Name, entry.ToString(), other.Id, other.Name, otherEntry.ToString());
                }
            }
        }

        return null;
    }

    /// <inheritdoc />
    public bool Equals(Show? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return other is not null
            && Id == other.Id
            && string.Equals(Filepath, other.Filepath, StringComparison.Ordinal)
            && string.Equals(Name, other.Name, StringComparison.Ordinal)
            && IsActive == other.IsActive
            && Startup.ValueEquals(other.Startup)
            && Shutdown.ValueEquals(other.Shutdown)
            && Animation.ValueEquals(other.Animation)
            && Musical.ValueEquals(other.Musical)
            && Background.ValueEquals(other.Background)
            && StartupTrigger.ValueEquals(other.StartupTrigger)
            && InteractiveGroups.Count == other.InteractiveGroups.Count
            && InteractiveGroups.Zip(other.InteractiveGroups).All(p => p.First.ValueEquals(p.Second))
            && ScheduleEntries.Count == other.ScheduleEntries.Count
            && ScheduleEntries.Zip(other.ScheduleEntries).All(p => p.First.ValueEquals(p.Second));
    }

    /// <inheritdoc />
    public override bool Equals(object? obj) => Equals(obj as Show);

    /// <summary>Hashes the Id only, which equal shows share.</summary>
    public override int GetHashCode() => Id.GetHashCode();

    /// <inheritdoc />
    public override string ToString() => string.IsNullOrEmpty(Name) ? Id.ToString() : Name;
}
