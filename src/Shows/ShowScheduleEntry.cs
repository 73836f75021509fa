using System.Globalization;
using System.Text.Json.Serialization;
using CommunityToolkit.Mvvm.ComponentModel;

namespace ZenriVel.Tray.Shows;

/// <summary>
/// One entry of a show's schedule: on the chosen days of the week, the show plays from
/// <see cref="StartTime"/> to <see cref="EndTime"/>; an end time earlier than the start time runs
/// past midnight into the next day. The optional <see cref="StartDate"/> and
/// <see cref="EndDate"/> (calendar schedules) limit the days on which a window may start.
/// Equality stays by reference; compare contents with <see cref="ValueEquals"/>.
/// </summary>
public sealed class ShowScheduleEntry : ObservableObject
{
    /// <summary>Start of the default entries: 18:00.</summary>
    public static readonly TimeSpan DefaultStartTime = new(18, 0, 0);

    /// <summary>End of the default entries: 22:00.</summary>
    public static readonly TimeSpan DefaultEndTime = new(22, 0, 0);

    private static readonly TimeSpan OneDay = TimeSpan.FromDays(1);

    private bool _sunday;
    private bool _monday;
    private bool _tuesday;
    private bool _wednesday;
    private bool _thursday;
    private bool _friday;
    private bool _saturday;
    private TimeSpan _startTime = DefaultStartTime;
    private TimeSpan _endTime = DefaultEndTime;
    private DateTime? _startDate;
    private DateTime? _endDate;

    /// <summary>Creates an entry with no day chosen, 18:00 to 22:00, no dates.</summary>
    public ShowScheduleEntry()
    {
    }

    /// <summary>Copies an entry.</summary>
    public ShowScheduleEntry(ShowScheduleEntry other)
    {
        _sunday = other._sunday;
        _monday = other._monday;
        _tuesday = other._tuesday;
        _wednesday = other._wednesday;
        _thursday = other._thursday;
        _friday = other._friday;
        _saturday = other._saturday;
        _startTime = other._startTime;
        _endTime = other._endTime;
        _startDate = other._startDate;
        _endDate = other._endDate;
    }

    /// <summary>Gets or sets whether the show plays on Sundays.</summary>
    public bool Sunday { get => _sunday; set => SetProperty(ref _sunday, value); }

    /// <summary>Gets or sets whether the show plays on Mondays.</summary>
    public bool Monday { get => _monday; set => SetProperty(ref _monday, value); }

    /// <summary>Gets or sets whether the show plays on Tuesdays.</summary>
    public bool Tuesday { get => _tuesday; set => SetProperty(ref _tuesday, value); }

    /// <summary>Gets or sets whether the show plays on Wednesdays.</summary>
    public bool Wednesday { get => _wednesday; set => SetProperty(ref _wednesday, value); }

    /// <summary>Gets or sets whether the show plays on Thursdays.</summary>
    public bool Thursday { get => _thursday; set => SetProperty(ref _thursday, value); }

    /// <summary>Gets or sets whether the show plays on Fridays.</summary>
    public bool Friday { get => _friday; set => SetProperty(ref _friday, value); }

    /// <summary>Gets or sets whether the show plays on Saturdays.</summary>
    public bool Saturday { get => _saturday; set => SetProperty(ref _saturday, value); }

    /// <summary>Gets or sets the time of day the show starts.</summary>
    public TimeSpan StartTime
    {
        get => _startTime;
        set => SetProperty(ref _startTime, value);
    }

    /// <summary>Gets or sets the time of day the show ends; earlier than <see cref="StartTime"/> means the next day.</summary>
    public TimeSpan EndTime
    {
        get => _endTime;
        set => SetProperty(ref _endTime, value);
    }

    /// <summary>Gets or sets the first day the entry applies (calendar schedules), or null for no limit.</summary>
    public DateTime? StartDate
    {
        get => _startDate;
        set => SetProperty(ref _startDate, value?.Date);
    }

    /// <summary>Gets or sets the last day the entry applies (calendar schedules), or null for no end.</summary>
    public DateTime? EndDate
    {
        get => _endDate;
        set => SetProperty(ref _endDate, value?.Date);
    }

    /// <summary>Gets the chosen days, Sunday first.</summary>
    [JsonIgnore]
    public IEnumerable<DayOfWeek> Days => Enum.GetValues<DayOfWeek>().Where(IsOnDay);

    /// <summary>Gets whether the end time is earlier than the start time, so a window ends the next day.</summary>
    [JsonIgnore]
    public bool EndsNextDay => EndTime < StartTime;

    /// <summary>Gets the length of each window (zero when start and end are equal).</summary>
    [JsonIgnore]
    public TimeSpan Duration => EndsNextDay ? EndTime + OneDay - StartTime : EndTime - StartTime;

    /// <summary>An entry for every day of the week, 18:00 to 22:00.</summary>
    public static ShowScheduleEntry CreateDefault()
    {
        var entry = new ShowScheduleEntry();
        foreach (var day in Enum.GetValues<DayOfWeek>())
        {
            entry.SetDay(day, true);
        }

        return entry;
    }

    /// <summary>An entry for Monday to Friday, 18:00 to 22:00.</summary>
    public static ShowScheduleEntry CreateDefaultWeekdays()
    {
        return new ShowScheduleEntry { Monday = true, Tuesday = true, Wednesday = true, Thursday = true, Friday = true };
    }

    /// <summary>An entry for Saturday and Sunday, 18:00 to 22:00.</summary>
    public static ShowScheduleEntry CreateDefaultWeekend()
    {
        return new ShowScheduleEntry { Saturday = true, Sunday = true };
    }

    /// <summary>Returns whether the entry plays on the given day of the week.</summary>
    public bool IsOnDay(DayOfWeek day) => day switch
    {
        DayOfWeek.Sunday => Sunday,
        DayOfWeek.Monday => Monday,
        DayOfWeek.Tuesday => Tuesday,
        DayOfWeek.Wednesday => Wednesday,
        DayOfWeek.Thursday => Thursday,
        DayOfWeek.Friday => Friday,
        DayOfWeek.Saturday => Saturday,
        _ => false,
    };

    /// <summary>Chooses or clears a day of the week.</summary>
    public void SetDay(DayOfWeek day, bool value)
    {
        switch (day)
        {
            case DayOfWeek.Sunday: Sunday = value; break;
            case DayOfWeek.Monday: Monday = value; break;
            case DayOfWeek.Tuesday: Tuesday = value; break;
            case DayOfWeek.Wednesday: Wednesday = value; break;
            case DayOfWeek.Thursday: Thursday = value; break;
            case DayOfWeek.Friday: Friday = value; break;
            case DayOfWeek.Saturday: Saturday = value; break;
        }
    }

    /// <summary>Returns whether a window of this entry starts on the given date.</summary>
    public bool StartsOn(DateTime date)
    {
        date = date.Date;
        return IsOnDay(date.DayOfWeek)
            && (StartDate is null || date >= StartDate.Value)
            && (EndDate is null || date <= EndDate.Value);
    }

    /// <summary>
    /// Returns whether a window of this entry and a window of <paramref name="other"/> share any
    /// moment: a day (or, past midnight, the next day) both may play, within both date ranges, at
    /// times that overlap. Windows touching at one instant (one ends at 20:00, the other starts at
    /// 20:00) do not overlap; an entry with no day or an empty window overlaps nothing.
    /// </summary>
    public bool Overlaps(ShowScheduleEntry other)
    {
        ArgumentNullException.ThrowIfNull(other);
        if (Duration <= TimeSpan.Zero || other.Duration <= TimeSpan.Zero)
        {
            return false;
        }

        // Windows last less than a day, so only a window of other that starts on the same day
        // (offset 0), the day before (-1) or the day after (+1) can meet a window of this one.
        for (var offset = -1; offset <= 1; offset++)
        {
            var otherStart = other.StartTime + offset * OneDay;
            var otherEnd = otherStart + other.Duration;
            var start = StartTime;
            var end = StartTime + Duration;
            if (start < otherEnd && otherStart < end && HasDayWithOffset(other, offset))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>Returns whether the entry's values equal those of <paramref name="other"/>.</summary>
    public bool ValueEquals(ShowScheduleEntry? other)
    {
        return other is not null
            && Sunday == other.Sunday && Monday == other.Monday && Tuesday == other.Tuesday
            && Wednesday == other.Wednesday && Thursday == other.Thursday && Friday == other.Friday
            && Saturday == other.Saturday && StartTime == other.StartTime && EndTime == other.EndTime
            && StartDate == other.StartDate && EndDate == other.EndDate;
    }

    /// <summary>Returns a text such as "Mon, Tue 18:00-22:00, 2024-12-01 to 2024-12-31".</summary>
    public override string ToString()
    {
        var days = Days.ToList();
        var dayText = days.Count switch
        {
            0 => "no day",
            7 => "every day",
            _ => string.Join(", ", days.Select(d => CultureInfo.InvariantCulture.DateTimeFormat.GetAbbreviatedDayName(d))),
        };
        var text = $"{dayText} {StartTime:hh\\:mm}-{EndTime:hh\\:mm}";
        if (StartDate is not null || EndDate is not null)
        {
            text += $", {StartDate?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) ?? "any date"} to {EndDate?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) ?? "no end"}";
        }

        return text;
    }

    /// <summary>
    /// Returns whether some date D exists on which a window of this entry starts while a window of
    /// <paramref name="other"/> starts on D + <paramref name="offset"/> days.
    /// </summary>
    private bool HasDayWithOffset(ShowScheduleEntry other, int offset)
    {
        // Day numbers avoid overflow at DateTime's limits; an open end stays far outside.
        const int Far = 1_000_000;
        var first = Math.Max(DayNumber(StartDate, -Far), DayNumber(other.StartDate, -Far) - offset);
        var last = Math.Min(DayNumber(EndDate, 4 * Far), DayNumber(other.EndDate, 4 * Far) - offset);
        if (first > last)
        {
            return false;
        }

        if (last - first >= 6)
        {
            // A full week is in range, so any pairing of days of the week occurs.
            return Enum.GetValues<DayOfWeek>().Any(d => IsOnDay(d) && other.IsOnDay((DayOfWeek)(((int)d + offset + 7) % 7)));
        }

        // Fewer than seven days: both ends are real dates, so check each.
        for (var n = Math.Max(first, 0); n <= Math.Min(last, DateOnly.MaxValue.DayNumber); n++)
        {
            var day = DateOnly.FromDayNumber(n).DayOfWeek;
            if (IsOnDay(day) && other.IsOnDay((DayOfWeek)(((int)day + offset + 7) % 7)))
            {
                return true;
            }
        }

        return false;
    }

    private static int DayNumber(DateTime? date, int whenNull) => date is null ? whenNull : DateOnly.FromDateTime(date.Value).DayNumber;
}
