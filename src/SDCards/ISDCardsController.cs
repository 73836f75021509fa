using System.Collections.ObjectModel;
using System.ComponentModel;
using ZenriVel.DotNetShared;
using ZenriVel.Tray.Shows;

namespace ZenriVel.Tray.SDCards;

/// <summary>
/// The state shared by the SD-card wizard's pages: the chosen card, the show being made or edited,
/// and writing it to the card. Property changes are raised by name through
/// <see cref="INotifyPropertyChanged.PropertyChanged"/>.
/// </summary>
public interface ISDCardsController : INotifyPropertyChanged, IDisposable
{
    #region Card

    /// <summary>
    /// The removable drives that can take a show, kept current in place.
    /// </summary>
    ObservableCollection<DriveItem> RemovableDrives { get; }

    /// <summary>
    /// Raised on the UI thread after <see cref="RemovableDrives"/> changed (a card inserted or removed).
    /// </summary>
    event EventHandler? DrivesChanged;

    /// <summary>
    /// The root of the drive chosen by the last <see cref="UpdateSelectedDrivePath"/>, or null.
    /// </summary>
    string? SelectedDrivePath { get; }

    /// <summary>
    /// Stores the root of the selected item of <see cref="RemovableDrives"/> for the later steps,
    /// re-reads the card's shows into <see cref="CardShows"/> and raises <see cref="CardShowListUpdated"/>.
    /// </summary>
    void UpdateSelectedDrivePath();

    #endregion

    #region Show

    /// <summary>
    /// True when a new show is made, false when a show on the card is edited.
    /// </summary>
    bool IsNewShow { get; set; }

    /// <summary>
    /// Resets the show being made to its defaults, keeping the drive and <see cref="IsNewShow"/>.
    /// </summary>
    void ResetShow();

    /// <summary>
    /// The show slots of the selected card, one per slot.
    /// </summary>
    IReadOnlyList<SDCardShow> CardShows { get; }

    /// <summary>
    /// Raised after <see cref="CardShows"/> was read again.
    /// </summary>
    event EventHandler? CardShowListUpdated;

    /// <summary>
    /// The slot the show is written to, or null before one is chosen.
    /// </summary>
    SDCardShow? SelectedShow { get; }

    /// <summary>
    /// Chooses the slot; when editing a show already on the card, loads its stored settings.
    /// Throws when the stored show cannot be read.
    /// </summary>
    Task SetSelectedShowAsync(SDCardShow show);

    /// <summary>
    /// The sequences of the selected show (those of <see cref="Playlist"/>).
    /// </summary>
    IReadOnlyList<Sequence> SelectedShowSequences { get; }

    /// <summary>
    /// The show's playlist; always the same instance, edited in place.
    /// </summary>
    Playlist Playlist { get; }

    #endregion

    #region Director

    /// <summary>
    /// The kind of director; a change also raises <see cref="DirectorDescription"/> and the capability flags.
    /// </summary>
    DirectorKind DirectorKind { get; set; }

    /// <summary>
    /// The display name of <see cref="DirectorKind"/>.
    /// </summary>
    string DirectorDescription { get; }

    /// <summary>
    /// The number of ports of the first director (1, 2 or 4).
    /// </summary>
    int FirstDirectorPortCount { get; set; }

    /// <summary>
    /// The generation of the director.
    /// </summary>
    DirectorGen DirectorGen { get; set; }

    /// <summary>
    /// Whether a single director is configured for several directors' ports.
    /// </summary>
    bool MultipleDirectors { get; set; }

    /// <summary>
    /// Adds another director with the given number of ports to <see cref="PortAssignments"/>.
    /// </summary>
    void AddDirector(int wgPortCount);

    /// <summary>
    /// The ports of every director; always the same instance, edited in place.
    /// </summary>
    ObservableCollection<DirectorPort> PortAssignments { get; }

    /// <summary>
    /// Builds <see cref="PortAssignments"/> from the director and the networks the show uses.
    /// Throws when they cannot be built.
    /// </summary>
    void UpdatePortAssignments(IProgress<int>? progress, CancellationToken cancellationToken);

    /// <summary>
    /// The serial speeds a port can use; every port's speed is one of them.
    /// </summary>
    IEnumerable<RALLEREXSerialPortSpeedInfo> RALLEREXSerialPortSpeeds { get; }

    #endregion

    #region When it plays

    /// <summary>
    /// The weekly schedule, one entry per day from Sunday. Raised as "Schedule" also when
    /// <see cref="CanHaveSchedule"/> changes.
    /// </summary>
    DaySchedule[] Schedule { get; }

    /// <summary>
    /// Raised when any day's <see cref="DaySchedule.IsSelected"/> changed.
    /// </summary>
    event EventHandler? ScheduleSelectionChanged;

    /// <summary>
    /// Selects or deselects every day of <see cref="Schedule"/>.
    /// </summary>
    void SetAllSelectedDays(bool selected);

    /// <summary>Whether the director kind can play on a schedule (it has a clock).</summary>
    bool CanHaveSchedule { get; }

    /// <summary>Whether the director kind can play on a trigger.</summary>
    bool CanHaveTrigger { get; }

    /// <summary>When the show plays.</summary>
    SDPlayType PlayType { get; set; }

    #endregion

    #region How it plays

    /// <summary>The interval repeat options; never empty.</summary>
    RepeatOption[] RepeatOptions { get; }

    /// <summary>Whether the director kind can play the card's shows in turn.</summary>
    bool CanPlayRoundRobin { get; }

    /// <summary>How the show repeats.</summary>
    SDScheduleType ScheduleType { get; set; }

    /// <summary>What happens between two plays.</summary>
    SDBetweenShows BetweenShows { get; set; }

    /// <summary>The sequence played between shows, or null.</summary>
    string? FillerSequencePath { get; set; }

    /// <summary>The sequence played before the show starts, or null.</summary>
    string? StartSequencePath { get; set; }

    #endregion

    #region Final options

    /// <summary>Whether several directors play in lock step.</summary>
    bool LockStep { get; set; }

    /// <summary>Whether MP3 tags are removed from the audio written to the card.</summary>
    bool StripMp3Tags { get; set; }

    /// <summary>Whether the lights go off when the show ends.</summary>
    bool LightsOffAtEnd { get; set; }

    /// <summary>Whether a trigger may interrupt the show.</summary>
    bool Interruptible { get; set; }

    /// <summary>Whether the card sets the director's clock.</summary>
    bool SetTime { get; set; }

    /// <summary>The time of day the card sets the clock to.</summary>
    TimeSpan SetTimeOfDay { get; set; }

    /// <summary>The day of the week the card sets the clock to.</summary>
    DayOfWeek SetTimeDayOfWeek { get; set; }

    #endregion

    /// <summary>
    /// Writes the show to the selected slot of the selected card, reporting 0 to 100. Errors go
    /// into <paramref name="result"/>; it does not throw, also when cancelled.
    /// </summary>
    Task WriteSingleSD(RALLEREXResult result, IProgress<int> progress, CancellationToken cancellationToken);
}
