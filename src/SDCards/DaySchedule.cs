using CommunityToolkit.Mvvm.ComponentModel;

namespace ZenriVel.Tray.SDCards;

/// <summary>
/// The play times of an SD-card show on one day of the week.
/// </summary>
public partial class DaySchedule : ObservableObject
{
    /// <summary>
    /// Creates an empty (not valid) schedule for a day.
    /// </summary>
    public DaySchedule(DayOfWeek day)
    {
        Day = day;
    }

    /// <summary>The day of the week.</summary>
    public DayOfWeek Day { get; }

    /// <summary>Whether the day is selected for editing.</summary>
    [ObservableProperty]
    private bool _isSelected;

    /// <summary>When the show starts playing on this day.</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsValid))]
    private TimeSpan _startTime;

    /// <summary>When the show stops playing on this day (before the start: past midnight).</summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsValid))]
    private TimeSpan _endTime;

    /// <summary>
    /// True when the day has a play period: the start and end differ. A cleared day has both at zero.
    /// </summary>
    public bool IsValid => StartTime != EndTime;

    /// <summary>
    /// Clears the play period, which makes the day not valid.
    /// </summary>
    public void Clear()
    {
        StartTime = TimeSpan.Zero;
        EndTime = TimeSpan.Zero;
    }

    /// <inheritdoc/>
    public override string ToString() => IsValid ? $"{Day}: {StartTime:hh\\:mm}-{EndTime:hh\\:mm}" : $"{Day}: -";
}
