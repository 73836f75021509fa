using System.Collections.ObjectModel;
using System.Text.Json;
using Microsoft.Extensions.Logging;
using ZenriVel.DotNetShared;
using ZenriVel.DotNetShared.Shows;

namespace ZenriVel.Tray.Shows;

/// <summary>
/// Keeps the shows: the registry (each show's file path and active flag) in the data folder, and
/// the show files themselves. Every show handed out or raised is a copy, so callers may change
/// theirs freely. Events are raised on the caller's thread (the UI thread: the page calls it).
/// </summary>
public sealed class ShowsController : IShowsController
{
    private readonly BootstrapController _bootstrap;
    private readonly object _lock = new();
    private readonly List<Show> _shows = new();
    // Registry entries whose show file could not be read at start; kept so a later start finds them.
    private readonly List<RegistryEntry> _unreadable = new();
    private readonly ILogger? _logger = LogUtils.Instance.LogFactory?.CreateLogger<ShowsController>();
    private CreateMode _createMode;

    /// <summary>Loads the registry and every show file it names.</summary>
    public ShowsController(BootstrapController bootstrap)
    {
        _bootstrap = bootstrap;
        Load();
    }

    public event EventHandler<ShowsEventArgs>? ShowsAdded;
    public event EventHandler<ShowsEventArgs>? ShowsUpdated;
    public event EventHandler<ShowsEventArgs>? ShowsRemoved;
    public event EventHandler<CreateMode>? CreateModeChanged;
    // Nothing in this version starts a backup or a package (README), so these are never raised.
    public event EventHandler<EventArgsProcessingShow> BackupStatusChanged { add { } remove { } }
    public event EventHandler<EventArgsProcessingShow> PackagingStatusChanged { add { } remove { } }

    /// <summary>The registry file: the shows' paths and active flags.</summary>
    public static string RegistryPath => Path.Combine(RALLEREXPath.GetDirectory(PathIds.Settings), "Shows.json");

    public bool AreBackgroundPlaylistsAllowed => _bootstrap.RALLEREXActivation.Features.AreBackgroundPlaylistsAllowed;
    public bool AreAnimationPlaylistsAllowed => _bootstrap.RALLEREXActivation.Features.AreAnimationPlaylistsAllowed;
    public bool AreMusicalPlaylistsAllowed => _bootstrap.RALLEREXActivation.Features.AreMusicalPlaylistsAllowed;
    public bool AreStartupPlaylistsAllowed => _bootstrap.RALLEREXActivation.Features.AreStartupPlaylistsAllowed;
    public bool AreShutdownPlaylistsAllowed => _bootstrap.RALLEREXActivation.Features.AreShutdownPlaylistsAllowed;
    public bool AreInteractiveGroupsAllowed => _bootstrap.RALLEREXActivation.Features.AreInteractiveGroupsAllowed;
    public bool AreCalendarSchedulesAllowed => _bootstrap.RALLEREXActivation.Features.AreCalendarSchedulesAllowed;

    public CreateMode CreateMode
    {
        get => _createMode;
        set
        {
            if (_createMode == value)
                return;
            _createMode = value;
            CreateModeChanged?.Invoke(this, value);
        }
    }

    public ObservableCollection<string> BackupMessages { get; } = new();
    public ObservableCollection<string> PackagingMessages { get; } = new();

    /// <summary>Returns copies of the registered shows, in the order they were added.</summary>
    public IEnumerable<Show> GetShows()
    {
        lock (_lock)
            return _shows.Select(s => new Show(s)).ToList();
    }

    /// <summary>Returns a new show named "New show" (numbered when taken), with no file and no schedule.</summary>
    public Show CreateDefaultShow()
    {
        var baseName = UI.Properties.Resources.NewShow;
        var name = baseName;
        lock (_lock)
        {
            for (var n = 2; _shows.Any(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)); n++)
                name = $"{baseName} {n}";
        }
        return new Show { Name = name };
    }

    /// <summary>
    /// Reads a show file and registers it, inactive; returns null (and changes nothing) when the
    /// file cannot be read or is no show. A file already registered is read again (Updated). A
    /// file whose Id another registered show has (a copy of its file) gets a new Id, written back.
    /// </summary>
    public Show? ImportShow(string filepath)
    {
        Show show;
        try
        {
            show = Show.Load(Path.GetFullPath(filepath));
        }
        catch (Exception x) when (x is IOException or UnauthorizedAccessException or InvalidDataException or ArgumentException or NotSupportedException)
        {
            _logger?.LogWarning(x, "Cannot import the show file {Path}", filepath);
            return null;
        }

        bool updated;
        lock (_lock)
        {
            var samePathIndex = _shows.FindIndex(s => SamePath(s.Filepath, show.Filepath));
            updated = samePathIndex >= 0;
            if (updated)
            {
                show.Id = _shows[samePathIndex].Id;
                show.IsActive = _shows[samePathIndex].IsActive;
                _shows[samePathIndex] = new Show(show);
            }
            else
            {
                if (_shows.Any(s => s.Id == show.Id))
                {
                    show.Id = Guid.NewGuid();
                    try
                    {
                        show.Save(show.Filepath!);
                    }
                    catch (Exception x) when (x is IOException or UnauthorizedAccessException)
                    {
                        _logger?.LogWarning(x, "Cannot give the imported show file {Path} a new Id", filepath);
                        return null;
                    }
                }
                _shows.Add(new Show(show));
            }
            SaveRegistry();
        }

        (updated ? ShowsUpdated : ShowsAdded)?.Invoke(this, new ShowsEventArgs(new Show(show)));
        return show;
    }

    /// <summary>
    /// Writes the show file at the show's path and registers it: a known Id is updated (its active
    /// flag as given), a new Id is added inactive. Another show registered at the same path is
    /// unregistered, since its file is now replaced.
    /// </summary>
    /// <exception cref="ArgumentException">The show has no file path.</exception>
    /// <exception cref="ScheduleConflictException">The show is to be active and its schedule overlaps another active show's.</exception>
    public void SaveShow(Show show)
    {
        ArgumentNullException.ThrowIfNull(show);
        if (string.IsNullOrWhiteSpace(show.Filepath))
            throw new ArgumentException("The show has no file path: use Save As.", nameof(show));

        var stored = new Show(show, show.Id, Path.GetFullPath(show.Filepath));
        List<Show> replaced;
        bool updated;
        lock (_lock)
        {
            var index = _shows.FindIndex(s => s.Id == stored.Id);
            updated = index >= 0;
            if (!updated)
                stored.IsActive = false;
            var conflict = stored.FindScheduleConflict(_shows);
            if (conflict is not null)
                throw new ScheduleConflictException(conflict);

            stored.Save(stored.Filepath!);
            replaced = _shows.Where(s => s.Id != stored.Id && SamePath(s.Filepath, stored.Filepath)).ToList();
            _shows.RemoveAll(replaced.Contains);
            if (updated)
                _shows[_shows.FindIndex(s => s.Id == stored.Id)] = stored;
            else
                _shows.Add(stored);
            SaveRegistry();
        }

        if (replaced.Count > 0)
            ShowsRemoved?.Invoke(this, new ShowsEventArgs(replaced.Select(s => new Show(s))));
        (updated ? ShowsUpdated : ShowsAdded)?.Invoke(this, new ShowsEventArgs(new Show(stored)));
    }

    /// <summary>Unregisters the show (matched by Id); its file stays.</summary>
    /// <exception cref="InvalidOperationException">The show is not registered (for example never saved).</exception>
    public void RemoveShow(Show show)
    {
        ArgumentNullException.ThrowIfNull(show);
        Show removed;
        lock (_lock)
        {
            var index = _shows.FindIndex(s => s.Id == show.Id);
            if (index < 0)
                throw new InvalidOperationException($"The show \"{show.Name}\" is not in the list of shows.");
            removed = _shows[index];
            _shows.RemoveAt(index);
            SaveRegistry();
        }

        ShowsRemoved?.Invoke(this, new ShowsEventArgs(removed));
    }

    private void Load()
    {
        var path = RegistryPath;
        if (!File.Exists(path))
            return;

        List<RegistryEntry>? entries;
        try
        {
            entries = JsonSerializer.Deserialize<List<RegistryEntry>>(File.ReadAllText(path));
        }
        catch (Exception x) when (x is IOException or UnauthorizedAccessException or JsonException)
        {
            _logger?.LogError(x, "Cannot read the list of shows {Path}", path);
            return;
        }

        foreach (var entry in entries ?? new())
        {
            if (string.IsNullOrWhiteSpace(entry.Filepath))
                continue;
            try
            {
                var show = Show.Load(entry.Filepath);
                show.IsActive = entry.IsActive;
                if (_shows.Any(s => s.Id == show.Id || SamePath(s.Filepath, show.Filepath)))
                    continue;
                _shows.Add(show);
            }
            catch (Exception x) when (x is IOException or UnauthorizedAccessException or InvalidDataException or ArgumentException or NotSupportedException)
            {
                _logger?.LogWarning(x, "Cannot read the show file {Path}", entry.Filepath);
                _unreadable.Add(entry);
            }
        }
    }

    // Called under _lock.
    private void SaveRegistry()
    {
        var entries = _shows.Select(s => new RegistryEntry(s.Filepath!, s.IsActive))
            .Concat(_unreadable.Where(u => !_shows.Any(s => SamePath(s.Filepath, u.Filepath))))
            .ToList();
        var path = RegistryPath;
        var temp = path + ".tmp";
        File.WriteAllText(temp, JsonSerializer.Serialize(entries, new JsonSerializerOptions { WriteIndented = true }));
        File.Move(temp, path, true);
    }

    private static bool SamePath(string? a, string? b) =>
        a is not null && b is not null
        && string.Equals(Path.GetFullPath(a), Path.GetFullPath(b), OperatingSystem.IsWindows() ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);

    /// <summary>One show in the registry file.</summary>
    private sealed record RegistryEntry(string Filepath, bool IsActive);
}
