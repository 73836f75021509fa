namespace ZenriVel.DotNetShared.Shows;

/// <summary>
/// Thrown when a show cannot be saved or activated because its schedule overlaps the schedule of
/// another active show.
/// </summary>
public sealed class ScheduleConflictException : Exception
{
    /// <summary>Creates the exception for the given conflict; its message describes the conflict.</summary>
    public ScheduleConflictException(ScheduleConflict conflictInfo)
        : base(ScheduleConflictMessageBuilder.GetMessage(conflictInfo))
    {
        ConflictInfo = conflictInfo;
    }

    /// <summary>Gets the conflict that stopped the save.</summary>
    public ScheduleConflict ConflictInfo { get; }
}
