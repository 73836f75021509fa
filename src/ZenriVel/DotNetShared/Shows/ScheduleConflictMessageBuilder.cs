namespace ZenriVel.DotNetShared.Shows;

/// <summary>
/// Builds the text shown to the user for a <see cref="ScheduleConflict"/>.
/// </summary>
public static class ScheduleConflictMessageBuilder
{
    /// <summary>
    /// Returns a message naming both shows and their overlapping schedules, for example:
    /// The schedule of "A" (Mon-Fri 18:00-22:00) overlaps the schedule of the active show "B"
    /// (Fri 20:00-23:00). Only one active show can play at a time.
    /// </summary>
    public static string GetMessage(ScheduleConflict conflict)
    {
        ArgumentNullException.ThrowIfNull(conflict);

        var message = $"The schedule of \"{conflict.ShowName}\"";
        if (!string.IsNullOrWhiteSpace(conflict.Schedule))
        {
            message += $" ({conflict.Schedule})";
        }

        message += $" overlaps the schedule of the active show \"{conflict.ConflictingShowName}\"";
        if (!string.IsNullOrWhiteSpace(conflict.ConflictingSchedule))
        {
            message += $" ({conflict.ConflictingSchedule})";
        }

        return message + ". Only one active show can play at a time: change one of the schedules or deactivate the other show.";
    }
}
