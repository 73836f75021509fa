/*
 * Holds the state that all pages of the SD-card wizard share, and writes the chosen show to a
 * removable card. Card paths come from _drives; its change event is queued onto the UI dispatcher,
 * where RefreshDrives updates RemovableDrives in place and raises DrivesChanged. Choosing a drive
 * with UpdateSelectedDrivePath reads the card's show slots. Choosing an existing slot for editing
 * loads its description through SetSelectedShowAsync, and Apply copies it into the director, port,
 * schedule, playlist and option properties. WriteSingleSD takes a snapshot of those properties,
 * and Write then runs in Task.Run: it loads every sequence, copies the files into a temporary
 * folder and swaps that folder into the slot.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using ZenriVel.DotNetShared;
using ZenriVel.PlayerLib;
using ZenriVel.Tray.Networks;
using ZenriVel.Tray.Shows;
using ZenriVel.Tray.Stubs;
using ZenriVel.UI.Threading;

namespace ZenriVel.Tray.SDCards;

/// <summary>
/// The SD-card wizard's shared state: the removable drives, the show being made or edited, and
/// writing it to the card (<see cref="SDCardShowFile"/> plus the sequence and media files it needs).
/// </summary>
/// <remarks>
/// The wizard's pages are built again for each session and never unsubscribe, so
/// <see cref="SelectedShow"/> is never set back to null once chosen.
/// </remarks>
public sealed class SDCardsController : ObservableObject, ISDCardsController
{
    /// <summary>
    /// Passed to _drives as its interval when the controller is built.
    /// </summary>
    private static readonly TimeSpan DrivePollInterval = TimeSpan.FromSeconds(2);

    /// <summary>
    /// Supplies the network list and the RALLEREX serial speeds that port assignment and
    /// DefaultSpeed use.
    /// </summary>
    private readonly BootstrapController _bootstrap;
    /// <summary>
    /// The source of the card paths that RefreshDrives reads. Dispose disposes it.
    /// </summary>
    private readonly RemovableDriveStandIn _drives;
    /// <summary>
    /// Starts empty, so CanPlayRoundRobin and the unsubscribe loop in ReadCardShows both work
    /// before any card has been read.
    /// </summary>
    private IReadOnlyList<SDCardShow> _cardShows = Array.Empty<SDCardShow>();
    /// <summary>
    /// Only SetSelectedShowAsync sets this, and ResetShow leaves it as it is.
    /// </summary>
    private SDCardShow? _selectedShow;
    private DirectorKind _directorKind;
    private int _firstDirectorPortCount;
    private DirectorGen _directorGen;
    private bool _multipleDirectors;
    private SDPlayType _playType;
    private SDScheduleType _scheduleType;
    private SDBetweenShows _betweenShows;
    private string? _fillerSequencePath;
    private string? _startSequencePath;
    private bool _lockStep;
    private bool _stripMp3Tags;
    private bool _lightsOffAtEnd;
    /// <summary>
    /// Starts true, the same value ResetShow restores.
    /// </summary>
    private bool _interruptible = true;
    private bool _setTime;
    private TimeSpan _setTimeOfDay;
    private DayOfWeek _setTimeDayOfWeek;
    /// <summary>
    /// A guard shared by drive selection and slot selection. While one handler clears the other
    /// items, the IsSelected changes it causes come back into the same handler and are ignored
    /// there instead of recursing.
    /// </summary>
    private bool _changingSelection;
    /// <summary>
    /// While SetAllSelectedDays runs, OnDayPropertyChanged stays quiet, so ScheduleSelectionChanged
    /// is raised once and not seven times.
    /// </summary>
    private bool _settingAllDays;

    /// <summary>
    /// Creates the controller over the removable-drive stand-in's folder.
    /// </summary>
    public SDCardsController(BootstrapController bootstrap)
    {
        _bootstrap = bootstrap;
        // Seven entries with DaySchedule n built for (DayOfWeek)n, so index 0 is Sunday, matching
        // the enum's values.
        Schedule = Enumerable.Range(0, 7).Select(d => new DaySchedule((DayOfWeek)d)).ToArray();
        // The array never changes, so these subscriptions last as long as the controller.
        foreach (var day in Schedule)
            day.PropertyChanged += OnDayPropertyChanged;
        // Must follow the Schedule setup, because ResetShow clears each day. Its setters fill in
        // the defaults, and its CardShowListUpdated has no listener yet.
        ResetShow();

        _drives = new RemovableDriveStandIn(RemovableDriveStandIn.DefaultFolder, DrivePollInterval);
        // The first fill raises no DrivesChanged, because no one can be subscribed during
        // construction.
        RefreshDrives(raise: false);
        // QueueAction runs the refresh on the UI dispatcher, so RemovableDrives, which the view
        // binds to, only changes there. Later refreshes do raise DrivesChanged.
        _drives.CardsChanged += (_, _) => UIDispatcher.QueueAction(() => RefreshDrives(raise: true));
    }

    #region Card

    /// <summary>
    /// Kept in the same order as _drives.Cards. Items that survive a refresh stay the same objects,
    /// so their selection is kept.
    /// </summary>
    public ObservableCollection<DriveItem> RemovableDrives { get; } = new();

    /// <summary>
    /// Raised after a refresh from _drives and after any change of which drive is selected.
    /// Listeners use it to check that the chosen card is still present.
    /// </summary>
    public event EventHandler? DrivesChanged;

    /// <summary>
    /// Only UpdateSelectedDrivePath changes this, so it keeps the path of a card even after that
    /// card has left RemovableDrives.
    /// </summary>
    public string? SelectedDrivePath { get; private set; }

    public void UpdateSelectedDrivePath()
    {
        // Null when no drive is selected. ReadCardShows then lists every slot as empty.
        SelectedDrivePath = RemovableDrives.FirstOrDefault(d => d.IsSelected)?.RootPath;
        OnPropertyChanged(nameof(SelectedDrivePath));
        // Rereads the slots at once, so the slot list always follows the chosen card.
        ReadCardShows();
    }

    /// <summary>
    /// Brings <see cref="RemovableDrives"/> in line with the stand-in's cards, in place; a single
    /// card is preselected.
    /// </summary>
    private void RefreshDrives(bool raise)
    {
        // Read once, so both passes below work on the same list.
        var cards = _drives.Cards;
        // First pass: remove the items whose path has gone. ToList takes a copy because the
        // collection changes inside the loop, and the handler is removed along with each item.
        foreach (var gone in RemovableDrives.Where(d => !cards.Contains(d.RootPath, StringComparer.Ordinal)).ToList())
        {
            gone.PropertyChanged -= OnDrivePropertyChanged;
            RemovableDrives.Remove(gone);
        }
        // Second pass: at each position, keep an item that already has the same path, otherwise
        // insert a new one. For example, items [A, C] and cards [A, B, C]: i=0 keeps A, i=1
        // inserts B before C, and i=2 finds C and keeps it.
        for (int i = 0; i < cards.Count; i++)
        {
            if (i < RemovableDrives.Count && RemovableDrives[i].RootPath == cards[i])
                continue;
            // The display name is the last segment of the path. The file-system text is always
            // "FAT32".
            var item = new DriveItem(cards[i], Path.GetFileName(cards[i]), "FAT32");
            item.PropertyChanged += OnDrivePropertyChanged;
            RemovableDrives.Insert(i, item);
        }
        // A single card is marked selected, but SelectedDrivePath still waits for
        // UpdateSelectedDrivePath.
        if (RemovableDrives.Count == 1)
            RemovableDrives[0].IsSelected = true;
        if (raise)
            DrivesChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// One drive is chosen at a time; a change of choice is reported as a change of the drives.
    /// </summary>
    private void OnDrivePropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Ignores other properties, items that are not drives, and the changes made by the loop
        // below while the guard is set.
        if (e.PropertyName != nameof(DriveItem.IsSelected) || _changingSelection || sender is not DriveItem drive)
            return;
        _changingSelection = true;
        try
        {
            // Deselecting a drive leaves the others alone, but DrivesChanged is still raised
            // below.
            if (drive.IsSelected)
            {
                foreach (var other in RemovableDrives.Where(d => d != drive))
                    other.IsSelected = false;
            }
        }
        finally
        {
            _changingSelection = false;
        }
        // Raised outside the guard, once for the drive whose choice changed, whether it was
        // selected or deselected.
        DrivesChanged?.Invoke(this, EventArgs.Empty);
    }

    #endregion

    #region Show

    /// <summary>
    /// When true, SetSelectedShowAsync keeps the current choices instead of loading the slot's
    /// stored description.
    /// </summary>
    public bool IsNewShow { get; set; } = true;

    /// <summary>
    /// Returns every show choice to its default: the playlist and port list are emptied, and every
    /// day is unselected and cleared.
    /// </summary>
    public void ResetShow()
    {
        Playlist.Sequences.Clear();
        Playlist.CleanupSequenceFilepath = null;
        PortAssignments.Clear();
        foreach (var day in Schedule)
        {
            day.IsSelected = false;
            day.Clear();
        }
        // Assigns through the properties, so bound pages hear each change. DirectorKind also
        // raises the properties that depend on it.
        DirectorKind = DirectorKind.MiniDirector;
        FirstDirectorPortCount = 0;
        DirectorGen = DirectorGen.Gen1;
        MultipleDirectors = false;
        PlayType = SDPlayType.OnPower;
        ScheduleType = SDScheduleType.Infinite;
        BetweenShows = SDBetweenShows.Continue;
        FillerSequencePath = null;
        StartSequencePath = null;
        LockStep = false;
        StripMp3Tags = false;
        LightsOffAtEnd = false;
        Interruptible = true;
        SetTime = false;
        // Read once, so the time of day and the weekday come from the same moment.
        var now = DateTime.Now;
        SetTimeOfDay = now.TimeOfDay;
        SetTimeDayOfWeek = now.DayOfWeek;
        // SelectedShow stays: pages of an earlier session still read it. The show choice page
        // re-filters on this event.
        CardShowListUpdated?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Always one entry per slot number from FirstNumber to LastNumber. ReadCardShows rebuilds it.
    /// </summary>
    public IReadOnlyList<SDCardShow> CardShows => _cardShows;

    public event EventHandler? CardShowListUpdated;

    public SDCardShow? SelectedShow => _selectedShow;

    /// <summary>
    /// If the load throws, the exception goes to the caller and SelectedShow stays unchanged.
    /// </summary>
    public async Task SetSelectedShowAsync(SDCardShow show)
    {
        ArgumentNullException.ThrowIfNull(show);
        // A new show, or a slot with nothing stored, keeps the current choices, which after
        // ResetShow are the defaults.
        if (!IsNewShow && show.Exists)
        {
            // Editing a stored slot needs a chosen card. Without one, this throws before anything
            // changes.
            var root = SelectedDrivePath ?? throw new InvalidOperationException("No SD card is chosen.");
            var folder = SDCardShowFile.GetShowFolder(root, show.Number);
            // The file is read in Task.Run, and Apply runs after the await.
            var file = await Task.Run(() => SDCardShowFile.Load(Path.Combine(folder, SDCardShowFile.DescriptionFileName)));
            Apply(file, folder);
        }
        // Set after Apply, so anything reacting to SelectedShow already sees the loaded choices.
        _selectedShow = show;
        OnPropertyChanged(nameof(SelectedShow));
        // CanPlayRoundRobin depends on the number of the chosen slot.
        OnPropertyChanged(nameof(CanPlayRoundRobin));
    }

    /// <summary>
    /// The same collection as Playlist.Sequences. Apply raises this name after refilling it.
    /// </summary>
    public IReadOnlyList<Sequence> SelectedShowSequences => Playlist.Sequences;

    public Playlist Playlist { get; } = new();

    /// <summary>
    /// Reads the slots of the selected card: a slot exists when its folder holds a description.
    /// </summary>
    private void ReadCardShows()
    {
        // Handlers come off the old slot objects before the list is replaced.
        foreach (var old in _cardShows)
            old.PropertyChanged -= OnCardShowPropertyChanged;
        var shows = new List<SDCardShow>();
        // With no card chosen, description is null, so every slot becomes "Show n" and counts as
        // empty.
        for (int n = SDCardShow.FirstNumber; n <= SDCardShow.LastNumber; n++)
        {
            var description = SelectedDrivePath is null ? null
                : Path.Combine(SDCardShowFile.GetShowFolder(SelectedDrivePath, n), SDCardShowFile.DescriptionFileName);
            var exists = description is not null && File.Exists(description);
            var name = $"Show {n}";
            if (exists)
            {
                try
                {
                    // The stored name replaces the default. A description that cannot be read
                    // still marks the slot as existing, with "(unreadable)" in its name.
                    name = SDCardShowFile.Load(description!).Name;
                }
                catch (Exception e) when (e is IOException or InvalidDataException or UnauthorizedAccessException)
                {
                    name = $"Show {n} (unreadable)";
                }
            }
            var show = new SDCardShow(n, name, exists);
            show.PropertyChanged += OnCardShowPropertyChanged;
            shows.Add(show);
        }
        // Every read creates new slot objects, so IsSelected starts over. SelectedShow still
        // points to the object chosen earlier.
        _cardShows = shows;
        OnPropertyChanged(nameof(CardShows));
        OnPropertyChanged(nameof(CanPlayRoundRobin));
        // The show-choice page filters its list again on this event.
        CardShowListUpdated?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>One slot is chosen at a time, as in the page's option group.</summary>
    private void OnCardShowPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Only a slot that becomes selected clears the others. Deselecting a slot does nothing,
        // and no event is raised here.
        if (e.PropertyName != nameof(SDCardShow.IsSelected) || _changingSelection || sender is not SDCardShow { IsSelected: true } show)
            return;
        _changingSelection = true;
        try
        {
            foreach (var other in _cardShows.Where(s => s != show))
                other.IsSelected = false;
        }
        finally
        {
            _changingSelection = false;
        }
    }

    #endregion

    #region Director

    public DirectorKind DirectorKind
    {
        get => _directorKind;
        set
        {
            // SetProperty returns false when the value is unchanged, so the dependent properties
            // are raised only on a real change.
            if (!SetProperty(ref _directorKind, value))
                return;
            OnPropertyChanged(nameof(DirectorDescription));
            OnPropertyChanged(nameof(CanHaveSchedule));
            // The play-time page hears a change of CanHaveSchedule as "Schedule".
            OnPropertyChanged(nameof(Schedule));
            OnPropertyChanged(nameof(CanHaveTrigger));
            OnPropertyChanged(nameof(CanPlayRoundRobin));
        }
    }

    /// <summary>
    /// Used in messages and as the port name of director 1. An unlisted kind falls back to its enum
    /// name.
    /// </summary>
    public string DirectorDescription => DirectorKind switch
    {
        DirectorKind.MiniDirector => "Mini Director",
        DirectorKind.Mp3MediaPlayer => "MP3 Director",
        DirectorKind.Director4 => "Director 4",
        DirectorKind.WG => "WG Director",
        DirectorKind.Classic => "Classic Director",
        _ => DirectorKind.ToString(),
    };

    public int FirstDirectorPortCount
    {
        get => _firstDirectorPortCount;
        set => SetProperty(ref _firstDirectorPortCount, value);
    }

    public DirectorGen DirectorGen
    {
        get => _directorGen;
        set => SetProperty(ref _directorGen, value);
    }

    public bool MultipleDirectors
    {
        get => _multipleDirectors;
        set => SetProperty(ref _multipleDirectors, value);
    }

    /// <summary>
    /// Appends a further director whose ports 1 to wgPortCount are all unused, DMX512, at the
    /// default speed.
    /// </summary>
    public void AddDirector(int wgPortCount)
    {
        if (wgPortCount < 1)
            throw new ArgumentOutOfRangeException(nameof(wgPortCount), wgPortCount, "A director has at least one port.");
        // The new number follows the highest number present, so gaps are not filled. Directors 1
        // and 3 give 4, and an empty list gives 1.
        var number = PortAssignments.Count == 0 ? 1 : PortAssignments.Max(p => p.DirectorNumber) + 1;
        for (int port = 1; port <= wgPortCount; port++)
            PortAssignments.Add(new DirectorPort(number, $"Director {number}", port, "Not used", PortProtocol.DMX512, DefaultSpeed(null)));
    }

    public ObservableCollection<DirectorPort> PortAssignments { get; } = new();

    /// <summary>
    /// Gives each network the show's sequences use a port of the first director, in network order;
    /// the other ports are unused. Choices made for a port that keeps its network are kept, and
    /// the ports of further directors are left alone.
    /// </summary>
    /// <exception cref="InvalidOperationException">No port count, or more networks than ports.</exception>
    /// <exception cref="IOException">A sequence cannot be read.</exception>
    /// <exception cref="InvalidDataException">A file is no sequence.</exception>
    public void UpdatePortAssignments(IProgress<int>? progress, CancellationToken cancellationToken)
    {
        // Checked before any sequence is loaded.
        if (FirstDirectorPortCount < 1)
            throw new InvalidOperationException("The number of ports of the director is not chosen.");

        // Playlist paths, then the start and filler paths, with empty ones dropped. Distinct uses
        // ordinal string equality, so a path that appears twice is read once.
        var paths = Playlist.Sequences.Select(s => s.Filepath).Append(StartSequencePath).Append(FillerSequencePath)
            .Where(p => !string.IsNullOrEmpty(p)).Select(p => p!).Distinct().ToList();
        // Sorted, so ports are handed out in rising network number.
        var used = new SortedSet<int>();
        for (int i = 0; i < paths.Count; i++)
        {
            cancellationToken.ThrowIfCancellationRequested();
            foreach (var e in SequenceFile.Load(paths[i]).Events)
                used.Add(e.Network);
            // Reading never reports 100. With 3 paths, (i + 1) * 100 / 4 gives 25, 50 and 75, and
            // 100 comes at the very end.
            progress?.Report((i + 1) * 100 / (paths.Count + 1));
        }
        // For example, networks {1, 2, 5} on a 2-port director throw here, and PortAssignments
        // stays as it was because nothing has been replaced yet.
        if (used.Count > FirstDirectorPortCount)
            throw new InvalidOperationException(
                $"The show uses {used.Count} networks, but the {DirectorDescription} has {FirstDirectorPortCount} port(s).");

        var networks = _bootstrap.NetworksController.GetNetworks().ToList();
        var name = DirectorDescription;
        var ports = new List<DirectorPort>();
        var usedList = used.ToList();
        // Port k gets the k-th smallest network. Networks {1, 2, 5} on 4 ports give 1→1, 2→2, 3→5,
        // and port 4 is "Not used".
        for (int portNumber = 1; portNumber <= FirstDirectorPortCount; portNumber++)
        {
            DirectorPort port;
            if (portNumber <= usedList.Count)
            {
                var (desc, protocol, speed) = DescribeNetwork(usedList[portNumber - 1], networks);
                port = new DirectorPort(1, name, portNumber, desc, protocol, speed);
            }
            else
            {
                port = new DirectorPort(1, name, portNumber, "Not used", PortProtocol.DMX512, DefaultSpeed(null));
            }
            // A former director-1 port with the same number and the same description keeps its
            // protocol, speed and comment. A port whose network changed keeps the fresh defaults.
            var before = PortAssignments.FirstOrDefault(p => p.DirectorNumber == 1 && p.PortNumber == portNumber && p.NetworkDesc == port.NetworkDesc);
            if (before is not null)
            {
                port.PortProtocol = before.PortProtocol;
                port.PortSpeed = before.PortSpeed;
                port.Comment = before.Comment;
            }
            ports.Add(port);
        }

        // The new director-1 ports come first, followed by the other directors' ports in their
        // former order.
        var others = PortAssignments.Where(p => p.DirectorNumber != 1).ToList();
        PortAssignments.Clear();
        foreach (var port in ports.Concat(others))
            PortAssignments.Add(port);
        progress?.Report(100);
    }

    /// <summary>
    /// A network number of a sequence names a RALLEREX serial network or a universe of a DMX
    /// network over IP; any other is driven as plain DMX.
    /// </summary>
    private (string Desc, PortProtocol Protocol, int Speed) DescribeNetwork(int number, IReadOnlyList<NetworkBase> networks)
    {
        // RALLEREX serial networks are matched by network number first. They keep their configured
        // speed if it is among the offered speeds.
        if (networks.OfType<RALLEREXSerialNetwork>().FirstOrDefault(n => n.NetworkNumber == number) is { } rallerex)
            return ($"RALLEREX network {number}", PortProtocol.RALLEREX, DefaultSpeed(rallerex.Speed));
        // Otherwise, the first IDmxNetwork whose universe range includes the number is used. Its
        // ToString text starts the description.
        if (networks.FirstOrDefault(n => n is IDmxNetwork d && d.StartDmxUniverse <= number && number <= d.EndDmxUniverse) is { } dmx)
            return ($"{dmx}, universe {number}", PortProtocol.DMX512, DefaultSpeed(null));
        return ($"Network {number}", PortProtocol.DMX512, DefaultSpeed(null));
    }

    /// <summary>The wanted speed when it is offered, else the RALLEREX default, else the first offered.</summary>
    private int DefaultSpeed(int? wanted)
    {
        var speeds = RALLEREXSerialPortSpeeds.Select(s => s.Speed).ToList();
        // For example, a wanted speed that is offered is returned as is. A null or unoffered one
        // falls through to the default.
        if (wanted is int w && speeds.Contains(w))
            return w;
        // With no offered speeds at all, First throws InvalidOperationException.
        return speeds.Contains(RALLEREXSerialPortSpeedInfo.DefaultSpeed) ? RALLEREXSerialPortSpeedInfo.DefaultSpeed : speeds.First();
    }

    public IEnumerable<RALLEREXSerialPortSpeedInfo> RALLEREXSerialPortSpeeds => _bootstrap.NetworksController.RALLEREXSerialPortSpeeds;

    #endregion

    #region When it plays

    public DaySchedule[] Schedule { get; }

    public event EventHandler? ScheduleSelectionChanged;

    public void SetAllSelectedDays(bool selected)
    {
        _settingAllDays = true;
        try
        {
            // Each day raises PropertyChanged as usual, but the _settingAllDays guard stops the
            // per-day events.
            foreach (var day in Schedule)
                day.IsSelected = selected;
        }
        finally
        {
            _settingAllDays = false;
        }
        ScheduleSelectionChanged?.Invoke(this, EventArgs.Empty);
    }

    private void OnDayPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // A change to a single day, as opposed to SetAllSelectedDays, raises the event at once.
        if (e.PropertyName == nameof(DaySchedule.IsSelected) && !_settingAllDays)
            ScheduleSelectionChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>Every kind but the Mini Director has a clock.</summary>
    public bool CanHaveSchedule => DirectorKind != DirectorKind.MiniDirector;

    /// <summary>Every kind has the trigger inputs.</summary>
    public bool CanHaveTrigger => true;

    public SDPlayType PlayType
    {
        get => _playType;
        set => SetProperty(ref _playType, value);
    }

    #endregion

    #region How it plays

    public RepeatOption[] RepeatOptions { get; } = RepeatOption.CreateIntervalOptions();

    /// <summary>Playing in turn needs another show on the card besides the chosen slot.</summary>
    public bool CanPlayRoundRobin => _cardShows.Any(s => s.Exists && s.Number != SelectedShow?.Number);

    public SDScheduleType ScheduleType
    {
        get => _scheduleType;
        set => SetProperty(ref _scheduleType, value);
    }

    public SDBetweenShows BetweenShows
    {
        get => _betweenShows;
        set => SetProperty(ref _betweenShows, value);
    }

    public string? FillerSequencePath
    {
        get => _fillerSequencePath;
        set => SetProperty(ref _fillerSequencePath, value);
    }

    public string? StartSequencePath
    {
        get => _startSequencePath;
        set => SetProperty(ref _startSequencePath, value);
    }

    #endregion

    #region Final options

    public bool LockStep { get => _lockStep; set => SetProperty(ref _lockStep, value); }

    public bool StripMp3Tags { get => _stripMp3Tags; set => SetProperty(ref _stripMp3Tags, value); }

    public bool LightsOffAtEnd { get => _lightsOffAtEnd; set => SetProperty(ref _lightsOffAtEnd, value); }

    public bool Interruptible { get => _interruptible; set => SetProperty(ref _interruptible, value); }

    public bool SetTime { get => _setTime; set => SetProperty(ref _setTime, value); }

    public TimeSpan SetTimeOfDay { get => _setTimeOfDay; set => SetProperty(ref _setTimeOfDay, value); }

    public DayOfWeek SetTimeDayOfWeek { get => _setTimeDayOfWeek; set => SetProperty(ref _setTimeDayOfWeek, value); }

    #endregion

    #region Reading and writing the card

    /// <summary>
    /// Takes over every choice stored in a show description; sequences whose source file is gone
    /// are taken from the card.
    /// </summary>
    private void Apply(SDCardShowFile file, string folder)
    {
        // A null entry gives null. The recorded source path wins while that file still exists;
        // otherwise the copy in the slot folder is used.
        string? SequencePath(SDCardSequenceEntry? entry) => entry is null ? null
            : File.Exists(entry.Source) ? entry.Source : Path.Combine(folder, entry.File);

        DirectorKind = file.DirectorKind;
        DirectorGen = file.DirectorGen;
        FirstDirectorPortCount = file.FirstDirectorPortCount;
        MultipleDirectors = file.MultipleDirectors;
        // Stored speeds pass through DefaultSpeed, so a speed that is no longer offered becomes
        // the default.
        PortAssignments.Clear();
        foreach (var p in file.Ports)
            PortAssignments.Add(new DirectorPort(p.DirectorNumber, p.DirectorName, p.PortNumber, p.NetworkDesc, p.Protocol, DefaultSpeed(p.Speed), p.Comment));
        PlayType = file.PlayType;
        // Days missing from the description get zero start and end times. IsSelected on the days
        // is left alone.
        foreach (var day in Schedule)
        {
            var stored = file.Schedule.FirstOrDefault(d => d.Day == day.Day);
            day.StartTime = stored?.Start ?? TimeSpan.Zero;
            day.EndTime = stored?.End ?? TimeSpan.Zero;
        }
        ScheduleType = file.ScheduleType;
        BetweenShows = file.BetweenShows;
        Playlist.Sequences.Clear();
        foreach (var entry in file.Sequences)
            Playlist.Sequences.Add(new Sequence(SequencePath(entry)!));
        StartSequencePath = SequencePath(file.StartSequence);
        FillerSequencePath = SequencePath(file.FillerSequence);
        LockStep = file.LockStep;
        StripMp3Tags = file.StripMp3Tags;
        LightsOffAtEnd = file.LightsOffAtEnd;
        Interruptible = file.Interruptible;
        SetTime = file.SetTime;
        SetTimeOfDay = file.SetTimeOfDay;
        SetTimeDayOfWeek = file.SetTimeDayOfWeek;
        // The Playlist collection was refilled in place, so its name is raised explicitly.
        OnPropertyChanged(nameof(SelectedShowSequences));
    }

    /// <summary>
    /// Writes the show to slot <see cref="SelectedShow"/> of the chosen card: into a new folder
    /// first, which then replaces the slot's folder, so a failed or cancelled write leaves the
    /// card as it was. The other slots are not touched. When it has ended, the card's shows are read again.
    /// </summary>
    public async Task WriteSingleSD(RALLEREXResult result, IProgress<int> progress, CancellationToken cancellationToken)
    {
        try
        {
            // Captured before Task.Run, so Write reads no controller properties while it works.
            var root = SelectedDrivePath;
            var show = SelectedShow;
            if (root is null || show is null)
            {
                result.AddError("Choose an SD card and a show slot first.");
                return;
            }
            // Describe fills in everything except the sequence entries, which Write adds as it
            // copies.
            var file = Describe(show);
            var sources = Playlist.Sequences.Select(s => s.Filepath).ToList();
            var start = StartSequencePath;
            // The filler is written only when BetweenShows is Filler.
            var filler = BetweenShows == SDBetweenShows.Filler ? FillerSequencePath : null;
            var strip = StripMp3Tags;
            // CancellationToken.None makes the task always start, and Write itself checks the
            // token. Its cancellation reaches the catch below as OperationCanceledException.
            await Task.Run(() => Write(root, file, sources, start, filler, strip, result, progress, cancellationToken), CancellationToken.None);
        }
        catch (OperationCanceledException)
        {
            // A cancelled write reports nothing.
        }
        catch (Exception e)
        {
            // Any other failure, Describe included, becomes an error on result instead of an
            // exception.
            result.AddError(e.Message);
        }
        finally
        {
            // The slot page lists the card as it is now: a written slot is taken.
            UIDispatcher.SendAction(ReadCardShows);
        }
    }

    /// <summary>
    /// The description records the current time and only the days that are IsValid.
    /// </summary>
    private SDCardShowFile Describe(SDCardShow show) => new()
    {
        Number = show.Number,
        Name = show.Name,
        Written = DateTime.Now,
        DirectorKind = DirectorKind,
        DirectorGen = DirectorGen,
        FirstDirectorPortCount = FirstDirectorPortCount,
        MultipleDirectors = MultipleDirectors,
        Ports = PortAssignments.Select(p => new SDCardPortEntry
        {
            DirectorNumber = p.DirectorNumber, DirectorName = p.DirectorName, PortNumber = p.PortNumber,
            NetworkDesc = p.NetworkDesc, Protocol = p.PortProtocol, Speed = p.PortSpeed, Comment = p.Comment,
        }).ToList(),
        PlayType = PlayType,
        Schedule = Schedule.Where(d => d.IsValid).Select(d => new SDCardDayEntry { Day = d.Day, Start = d.StartTime, End = d.EndTime }).ToList(),
        ScheduleType = ScheduleType,
        BetweenShows = BetweenShows,
        LockStep = LockStep,
        StripMp3Tags = StripMp3Tags,
        LightsOffAtEnd = LightsOffAtEnd,
        Interruptible = Interruptible,
        SetTime = SetTime,
        SetTimeOfDay = SetTimeOfDay,
        SetTimeDayOfWeek = SetTimeDayOfWeek,
    };

    private static void Write(string root, SDCardShowFile file, List<string> sources, string? start, string? filler, bool stripMp3Tags,
        RALLEREXResult result, IProgress<int> progress, CancellationToken cancellationToken)
    {
        // Read every sequence before anything is written, so that all missing files are reported.
        var jobs = new List<(string Source, string Prefix, Action<SDCardSequenceEntry> Store)>();
        // The two-digit prefix puts the card files in play order and keeps same-named sources
        // apart. The third entry "x" becomes "03 x".
        for (int i = 0; i < sources.Count; i++)
            jobs.Add((sources[i], $"{i + 1:D2} ", e => file.Sequences.Add(e)));
        if (!string.IsNullOrEmpty(start))
            jobs.Add((start, "start ", e => file.StartSequence = e));
        if (!string.IsNullOrEmpty(filler))
            jobs.Add((filler, "filler ", e => file.FillerSequence = e));
        // An empty playlist is reported, but the start and filler are still checked, so every
        // problem is reported together.
        if (sources.Count == 0)
            result.AddError("The playlist has no sequences.");

        // The copy loop uses loaded[i] for jobs[i], so the two lists line up only when every load
        // succeeded. The Success check below guards that.
        var loaded = new List<SequenceFile>();
        foreach (var job in jobs)
        {
            try
            {
                var sequence = SequenceFile.Load(job.Source);
                var media = sequence.GetMediaFilepath(job.Source);
                if (media is not null && !File.Exists(media))
                    result.AddError($"The media file of '{job.Source}' was not found: {media}");
                loaded.Add(sequence);
            }
            catch (Exception e) when (e is IOException or InvalidDataException or UnauthorizedAccessException or ArgumentException)
            {
                result.AddError($"Cannot read the sequence '{job.Source}': {e.Message}");
            }
        }
        // When any check has failed, nothing on the card is touched.
        if (!result.Success)
            return;

        var folder = SDCardShowFile.GetShowFolder(root, file.Number);
        // Both work folders sit beside the slot folder, named after it.
        var temporary = folder + ".new";
        var old = folder + ".old";
        try
        {
            // A leftover from an earlier interrupted write is removed first.
            if (Directory.Exists(temporary))
                Directory.Delete(temporary, true);
            Directory.CreateDirectory(temporary);
            progress.Report(0);
            for (int i = 0; i < jobs.Count; i++)
            {
                cancellationToken.ThrowIfCancellationRequested();
                var (source, prefix, store) = jobs[i];
                var sequence = loaded[i];
                var entry = new SDCardSequenceEntry { Source = Path.GetFullPath(source), File = prefix + Path.GetFileName(source) };
                // The media file gets the same prefix, and the saved sequence is pointed at that
                // copy's name.
                if (sequence.GetMediaFilepath(source) is { } media)
                {
                    entry.Media = prefix + Path.GetFileName(media);
                    CopyMedia(media, Path.Combine(temporary, entry.Media), stripMp3Tags);
                    sequence.MediaFile = entry.Media;
                }
                sequence.Save(Path.Combine(temporary, entry.File));
                store(entry);
                // Same scheme as UpdatePortAssignments: with 3 jobs the reports are 25, 50 and 75,
                // and 100 comes after the swap.
                progress.Report((i + 1) * 100 / (jobs.Count + 1));
            }
            // The last cancellation point. Once the description is saved, the swap runs to its
            // end.
            cancellationToken.ThrowIfCancellationRequested();
            file.Save(Path.Combine(temporary, SDCardShowFile.DescriptionFileName));

            // The swap: clear any stale ".old", move the slot folder aside, move the new folder
            // in, then delete the old one.
            if (Directory.Exists(old))
                Directory.Delete(old, true);
            if (Directory.Exists(folder))
                Directory.Move(folder, old);
            Directory.Move(temporary, folder);
            if (Directory.Exists(old))
                Directory.Delete(old, true);
            progress.Report(100);
        }
        catch (Exception e) when (e is not OperationCanceledException)
        {
            // The temporary folder is removed, and the slot folder is left to the swap steps that
            // already ran.
            result.AddError($"Cannot write show {file.Number} to the SD card: {e.Message}");
            TryDelete(temporary);
        }
        catch (OperationCanceledException)
        {
            // Removes the partial folder, then rethrows, so WriteSingleSD reports nothing for a
            // cancelled write.
            TryDelete(temporary);
            throw;
        }
    }

    /// <summary>
    /// Copies a media file; an MP3 may lose its ID3v2 header and ID3v1 trailer on the way.
    /// </summary>
    private static void CopyMedia(string source, string target, bool stripMp3Tags)
    {
        // A file that is not an MP3, or stripping that is off, gives a plain copy that overwrites
        // the target.
        if (!stripMp3Tags || !string.Equals(Path.GetExtension(source), ".mp3", StringComparison.OrdinalIgnoreCase))
        {
            File.Copy(source, target, true);
            return;
        }
        // The whole file is read into memory, and only a slice of it is written.
        var bytes = File.ReadAllBytes(source);
        int begin = 0, end = bytes.Length;
        // ID3v2: "ID3", version (2), flags (1), size (4 bytes of 7 bits), then an optional 10-byte footer.
        if (end >= 10 && bytes[0] == 'I' && bytes[1] == 'D' && bytes[2] == '3')
        {
            // The size is four 7-bit groups. For example, bytes 00 00 02 01 give 2 << 7 | 1 = 257,
            // so the audio starts at 10 + 257 = 267, or 277 when flag bit 0x10 adds a footer.
            int size = (bytes[6] & 0x7F) << 21 | (bytes[7] & 0x7F) << 14 | (bytes[8] & 0x7F) << 7 | (bytes[9] & 0x7F);
            // Min keeps begin inside the file when the stated size is larger than the file.
            begin = Math.Min(end, 10 + size + ((bytes[5] & 0x10) != 0 ? 10 : 0));
        }
        // ID3v1: the last 128 bytes start with "TAG".
        if (end - begin >= 128 && bytes[end - 128] == 'T' && bytes[end - 127] == 'A' && bytes[end - 126] == 'G')
            end -= 128;
        // Writes bytes begin through end - 1. A file that is nothing but tags produces an empty
        // target.
        using var output = File.Create(target);
        output.Write(bytes, begin, end - begin);
    }

    /// <summary>
    /// Used after a failed or cancelled write. A folder that cannot be deleted is left in place.
    /// </summary>
    private static void TryDelete(string folder)
    {
        try
        {
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            // A folder left behind is replaced by the next write.
        }
    }

    #endregion

    /// <summary>
    /// Disposes _drives. The handler added in the constructor is not removed.
    /// </summary>
    public void Dispose() => _drives.Dispose();
}
