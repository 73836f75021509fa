using System.Collections.ObjectModel;

namespace ZenriVel.Tray.Shows;

/// <summary>
/// Keeps the shows: lists, creates, imports, saves and removes them, and reports changes.
/// Events are raised on the UI thread.
/// </summary>
public interface IShowsController
{
    /// <summary>Raised with the shows that were added.</summary>
    event EventHandler<ShowsEventArgs> ShowsAdded;

    /// <summary>Raised with the new instances of shows that were updated (matched by Id).</summary>
    event EventHandler<ShowsEventArgs> ShowsUpdated;

    /// <summary>Raised with the shows that were removed.</summary>
    event EventHandler<ShowsEventArgs> ShowsRemoved;

    /// <summary>Raised when <see cref="CreateMode"/> changes.</summary>
    event EventHandler<CreateMode> CreateModeChanged;

    /// <summary>Raised when a backup starts, progresses or ends.</summary>
    event EventHandler<EventArgsProcessingShow> BackupStatusChanged;

    /// <summary>Raised when packaging starts, progresses or ends.</summary>
    event EventHandler<EventArgsProcessingShow> PackagingStatusChanged;

    /// <summary>Gets whether background playlists may be used.</summary>
    bool AreBackgroundPlaylistsAllowed { get; }

    /// <summary>Gets whether animation playlists may be used.</summary>
    bool AreAnimationPlaylistsAllowed { get; }

    /// <summary>Gets whether musical playlists may be used.</summary>
    bool AreMusicalPlaylistsAllowed { get; }

    /// <summary>Gets whether startup playlists may be used.</summary>
    bool AreStartupPlaylistsAllowed { get; }

    /// <summary>Gets whether shutdown playlists may be used.</summary>
    bool AreShutdownPlaylistsAllowed { get; }

    /// <summary>Gets whether interactive groups may be used.</summary>
    bool AreInteractiveGroupsAllowed { get; }

    /// <summary>Gets whether schedule entries may have start and end dates.</summary>
    bool AreCalendarSchedulesAllowed { get; }

    /// <summary>Gets or sets which view the shows page shows.</summary>
    CreateMode CreateMode { get; set; }

    /// <summary>Gets the lines reported by the current or last backup.</summary>
    ObservableCollection<string> BackupMessages { get; }

    /// <summary>Gets the lines reported by the current or last packaging.</summary>
    ObservableCollection<string> PackagingMessages { get; }

    /// <summary>Returns the known shows.</summary>
    IEnumerable<Show> GetShows();

    /// <summary>Returns a new, unsaved show (no file path).</summary>
    Show CreateDefaultShow();

    /// <summary>Reads a show file and registers it; returns null when it cannot be read. Never throws.</summary>
    Show? ImportShow(string filepath);

    /// <summary>
    /// Writes the show to its file and registers it (added, inactive, for a new Id; updated for a known one).
    /// </summary>
    /// <exception cref="ZenriVel.DotNetShared.Shows.ScheduleConflictException">The show is active and its schedule overlaps another active show's.</exception>
    void SaveShow(Show show);

    /// <summary>Unregisters the show (its file stays); throws when it is not registered.</summary>
    void RemoveShow(Show show);
}
