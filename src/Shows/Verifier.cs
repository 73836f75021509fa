/*
 * Checks a show by turning it into a flat list of check actions and then running them in order:
 * playlists first, then whether any sequences exist, interactive groups, trigger clashes and the
 * schedule. BuildChecks reads the show when a run starts, so edits made between runs are seen.
 * Each check reports its findings through Report, which raises ResultAdded at once on the running
 * thread. Between checks, PerformChecks updates the progress and the count and looks for
 * cancellation.
 */
using ValsaTo.Models;
using ZenriVel.PlayerLib;

namespace ZenriVel.Tray.Shows;

/// <summary>
/// Checks a show for problems: sequence files that are missing or unreadable, musical sequences
/// without media, empty playlists and trigger groups, schedules with no entries or with entries
/// that never play, and triggers used twice. Each finding is reported through
/// <see cref="ResultAdded"/> on the thread that runs <see cref="PerformChecks"/>.
/// </summary>
public sealed class Verifier
{
    private readonly Show _show;
    /// <summary>
    /// Counts the checks finished in the current run, so a cancelled run leaves it below the number
    /// of checks built.
    /// </summary>
    private int _checksPerformed;

    /// <summary>Creates a verifier for the show (the show is not changed).</summary>
    public Verifier(Show show)
    {
        _show = show;
    }

    /// <summary>Raised for each finding.</summary>
    public event EventHandler<VResult>? ResultAdded;

    /// <summary>Gets how many checks the last run performed.</summary>
    public int ChecksPerformed => _checksPerformed;

    /// <summary>
    /// Runs every check, reporting progress from 0 to 100. When cancelled it stops between checks
    /// and returns normally.
    /// </summary>
    public void PerformChecks(IProgress<int> progress, CancellationToken cancellationToken)
    {
        // Reset here so ChecksPerformed describes only this run.
        _checksPerformed = 0;
        var checks = BuildChecks();
        progress.Report(0);
        for (var i = 0; i < checks.Count; i++)
        {
            // Cancellation is seen only between checks, so a check that has started always
            // finishes.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            checks[i]();
            _checksPerformed++;
            // Integer division: with 8 checks, the third reports 3*100/8 = 37, and the last
            // reports exactly 100. With no checks the loop never runs, so only 0 is reported and
            // nothing divides by zero.
            progress.Report((i + 1) * 100 / checks.Count);
        }
    }

    private List<Action> BuildChecks()
    {
        var checks = new List<Action>();
        foreach (var (name, playlist) in _show.NamedPlaylists)
        {
            // Only the playlist named exactly "Musical" is treated as musical. That makes a
            // missing media file a warning there.
            AddPlaylistChecks(checks, $"{name} playlist", playlist, name == "Musical");
        }

        checks.Add(CheckHasSequences);

        foreach (var group in _show.InteractiveGroups)
        {
            var category = $"Interactive group {group.Name}";
            // Each closure captures the group and category of its own iteration, so the checks run
            // later report the right group.
            checks.Add(() =>
            {
                if (group.TriggeredSequences.Count == 0)
                {
                    Report(ResultSeverity.Error, category, "The group has no trigger groups.");
                }
            });
            foreach (var trigger in group.TriggeredSequences)
            {
                var triggerCategory = $"{category}, {trigger.Trigger.Name}";
                checks.Add(() =>
                {
                    if (trigger.Playlist.Sequences.Count == 0)
                    {
                        Report(ResultSeverity.Error, triggerCategory, "The trigger group has no sequences.");
                    }
                });
                AddPlaylistChecks(checks, triggerCategory, trigger.Playlist, false);
            }
        }

        checks.Add(CheckTriggersUnique);
        checks.Add(CheckHasSchedule);
        // The entry and its one-based label are copied into locals so each closure keeps its own
        // values instead of the shared loop counter.
        for (var i = 0; i < _show.ScheduleEntries.Count; i++)
        {
            var entry = _show.ScheduleEntries[i];
            var category = $"Schedule entry {i + 1}";
            checks.Add(() => CheckScheduleEntry(category, entry));
        }

        return checks;
    }

    private void AddPlaylistChecks(List<Action> checks, string category, Playlist playlist, bool isMusical)
    {
        foreach (var sequence in playlist.Sequences)
        {
            checks.Add(() => CheckSequenceFile(category, sequence.Filepath, isMusical));
        }

        // A cleanup sequence is checked only when one is set, and it is never treated as musical.
        if (!string.IsNullOrEmpty(playlist.CleanupSequenceFilepath))
        {
            var path = playlist.CleanupSequenceFilepath;
            checks.Add(() => CheckSequenceFile($"{category}, cleanup sequence", path, false));
        }
    }

    private void CheckSequenceFile(string category, string path, bool isMusical)
    {
        // There are three early exits: an empty path, a missing file and an unreadable file. Only
        // a file that loads gets the media and length checks.
        if (string.IsNullOrWhiteSpace(path))
        {
            Report(ResultSeverity.Error, category, "A sequence has no file.");
            return;
        }

        if (!File.Exists(path))
        {
            Report(ResultSeverity.Error, category, $"The sequence file does not exist: {path}", path);
            return;
        }

        SequenceFile file;
        try
        {
            file = SequenceFile.Load(path);
        }
        catch (Exception x) when (x is IOException or UnauthorizedAccessException or InvalidDataException or NotSupportedException)
        {
            Report(ResultSeverity.Error, category, $"The sequence file cannot be read: {path} ({x.Message})", path);
            return;
        }

        var media = file.GetMediaFilepath(path);
        // A named media file that is missing is an error for any sequence. Having no media at all
        // only warns, and only in the musical playlist.
        if (media is not null && !File.Exists(media))
        {
            Report(ResultSeverity.Error, category, $"The media file of {path} does not exist: {media}", path);
        }
        else if (media is null && isMusical)
        {
            Report(ResultSeverity.Warning, category, $"The musical sequence has no media file: {path}", path);
        }

        // The length is checked whatever the media check found.
        if (file.Duration <= TimeSpan.Zero)
        {
            Report(ResultSeverity.Warning, category, $"The sequence has no length: {path}", path);
        }
    }

    private void CheckHasSequences()
    {
        if (_show.Animation.Sequences.Count == 0 && _show.Musical.Sequences.Count == 0)
        {
            Report(ResultSeverity.Error, "Playlists", "The animation and musical playlists are both empty, so the show has nothing to play.");
        }
    }

    private void CheckTriggersUnique()
    {
        var triggers = _show.InteractiveGroups.SelectMany(g => g.TriggeredSequences).Select(t => t.Trigger).ToList();
        for (var i = 0; i < triggers.Count; i++)
        {
            // Each trigger is compared only with the ones before it, so there is one finding per
            // later duplicate. Three triggers on the same input give two findings.
            if (triggers.Take(i).Any(t => t.IsSameInput(triggers[i])))
            {
                var t = triggers[i];
                Report(ResultSeverity.Error, "Interactive groups", $"Network {t.Network}, unit {t.UnitId}, input {t.InputNumber} is used by more than one trigger group.");
            }
        }
    }

    private void CheckHasSchedule()
    {
        if (_show.ScheduleEntries.Count == 0)
        {
            Report(ResultSeverity.Warning, "Schedule", "The schedule has no entries, so the show never plays on its own.");
        }
    }

    private void CheckScheduleEntry(string category, ShowScheduleEntry entry)
    {
        if (!entry.Days.Any())
        {
            Report(ResultSeverity.Error, category, "No day of the week is chosen, so the entry never plays.");
        }

        // Valid times lie in [00:00, 24:00). For example, an end of exactly one day fails this
        // check.
        if (entry.StartTime < TimeSpan.Zero || entry.StartTime >= TimeSpan.FromDays(1)
            || entry.EndTime < TimeSpan.Zero || entry.EndTime >= TimeSpan.FromDays(1))
        {
            Report(ResultSeverity.Error, category, "The start and end must be times of day (00:00 to 23:59).");
        }
        else if (entry.StartTime == entry.EndTime)
        {
            Report(ResultSeverity.Error, category, "The entry ends when it starts, so it never plays.");
        }

        // Date order is checked first. A past end date is reported only when the order is fine,
        // and an end date of today still counts as playing.
        if (entry.StartDate is not null && entry.EndDate is not null && entry.EndDate < entry.StartDate)
        {
            Report(ResultSeverity.Error, category, "The end date is before the start date.");
        }
        else if (entry.EndDate is not null && entry.EndDate < DateTime.Today)
        {
            Report(ResultSeverity.Warning, category, "The end date has passed, so the entry no longer plays.");
        }
    }

    private void Report(ResultSeverity severity, string category, string message, string? filepath = null)
    {
        // Handlers run synchronously, so an exception thrown by a handler leaves PerformChecks and
        // stops the run.
        ResultAdded?.Invoke(this, new VResult(severity, category, message, filepath));
    }
}
