namespace ZenriVel.DotNetShared.Shows;

/// <summary>
/// Describes two schedules that overlap: the schedule of the show being saved or activated and
/// the schedule of another active show.
/// </summary>
public sealed class ScheduleConflict
{
    /// <summary>Creates an empty conflict description (for serializers).</summary>
    public ScheduleConflict()
    {
    }

    /// <summary>Creates a conflict description.</summary>
    public ScheduleConflict(string showName, string schedule, Guid conflictingShowId, string conflictingShowName, string conflictingSchedule)
    {
        ShowName = showName;
        Schedule = schedule;
        ConflictingShowId = conflictingShowId;
        ConflictingShowName = conflictingShowName;
        ConflictingSchedule = conflictingSchedule;
    }

    /// <summary>Name of the show being saved or activated.</summary>
    public string ShowName { get; set; } = string.Empty;

    /// <summary>Text of that show's schedule entry that overlaps.</summary>
    public string Schedule { get; set; } = string.Empty;

    /// <summary>Id of the active show it overlaps with.</summary>
    public Guid ConflictingShowId { get; set; }

    /// <summary>Name of the active show it overlaps with.</summary>
    public string ConflictingShowName { get; set; } = string.Empty;

    /// <summary>Text of the other show's schedule entry that overlaps.</summary>
    public string ConflictingSchedule { get; set; } = string.Empty;
}
