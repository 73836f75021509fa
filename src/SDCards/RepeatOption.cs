namespace ZenriVel.Tray.SDCards;

/// <summary>
/// One choice of repeat interval offered for an SD-card show.
/// </summary>
public sealed class RepeatOption
{
    /// <summary>
    /// Creates an option for an interval schedule type.
    /// </summary>
    public RepeatOption(SDScheduleType scheduleType, string name)
    {
        ScheduleType = scheduleType;
        Name = name;
    }

    /// <summary>The schedule type written to the card for this option.</summary>
    public SDScheduleType ScheduleType { get; }

    /// <summary>The text shown for this option.</summary>
    public string Name { get; }

    /// <summary>
    /// The interval options, shortest first.
    /// </summary>
    public static RepeatOption[] CreateIntervalOptions() =>
    [
        new(SDScheduleType.Every15Minutes, "Every 15 minutes"),
        new(SDScheduleType.Every30Minutes, "Every 30 minutes"),
        new(SDScheduleType.EveryHour, "Every hour"),
        new(SDScheduleType.Every2Hours, "Every 2 hours"),
    ];

    /// <summary>
    /// The time between two starts of an interval schedule type, or null for the others.
    /// </summary>
    public static TimeSpan? GetInterval(SDScheduleType scheduleType) => scheduleType switch
    {
        SDScheduleType.Every15Minutes => TimeSpan.FromMinutes(15),
        SDScheduleType.Every30Minutes => TimeSpan.FromMinutes(30),
        SDScheduleType.EveryHour => TimeSpan.FromHours(1),
        SDScheduleType.Every2Hours => TimeSpan.FromHours(2),
        _ => null,
    };

    /// <inheritdoc/>
    public override string ToString() => Name;
}
