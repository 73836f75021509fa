using System.Text.Json;
using System.Text.Json.Serialization;

namespace ZenriVel.Tray.SDCards;

/// <summary>
/// The description of one show as written on an SD card: <c>SHOW&lt;n&gt;/show.json</c> under the card's
/// root, beside the sequence and media files it names (paths relative to that folder).
/// </summary>
public sealed class SDCardShowFile
{
    /// <summary>The description's file name in the show folder.</summary>
    public const string DescriptionFileName = "show.json";

    /// <summary>The format written by this version.</summary>
    public const int CurrentFormatVersion = 1;

    private static readonly JsonSerializerOptions JsonOptions = new()
    {
        WriteIndented = true,
        Converters = { new JsonStringEnumConverter() },
    };

    /// <summary>The folder of show slot <paramref name="number"/> on the card.</summary>
    public static string GetShowFolder(string driveRoot, int number) => Path.Combine(driveRoot, $"SHOW{number}");

    /// <summary>The format version.</summary>
    public int FormatVersion { get; set; } = CurrentFormatVersion;

    /// <summary>The slot number, which is also the trigger input.</summary>
    public int Number { get; set; }

    /// <summary>The show's name.</summary>
    public string Name { get; set; } = string.Empty;

    /// <summary>When the card was written (local time).</summary>
    public DateTime Written { get; set; }

    public DirectorKind DirectorKind { get; set; }
    public DirectorGen DirectorGen { get; set; }
    public int FirstDirectorPortCount { get; set; }
    public bool MultipleDirectors { get; set; }
    public List<SDCardPortEntry> Ports { get; set; } = new();

    public SDPlayType PlayType { get; set; }
    public List<SDCardDayEntry> Schedule { get; set; } = new();

    public SDScheduleType ScheduleType { get; set; }
    public SDBetweenShows BetweenShows { get; set; }
    public List<SDCardSequenceEntry> Sequences { get; set; } = new();
    public SDCardSequenceEntry? StartSequence { get; set; }
    public SDCardSequenceEntry? FillerSequence { get; set; }

    public bool LockStep { get; set; }
    public bool StripMp3Tags { get; set; }
    public bool LightsOffAtEnd { get; set; }
    public bool Interruptible { get; set; }
    public bool SetTime { get; set; }
    public TimeSpan SetTimeOfDay { get; set; }
    public DayOfWeek SetTimeDayOfWeek { get; set; }

    /// <summary>
    /// Reads a description.
    /// </summary>
    /// <exception cref="IOException">The file cannot be read.</exception>
    /// <exception cref="InvalidDataException">The file is no show description of a known format.</exception>
    public static SDCardShowFile Load(string path)
    {
        var json = File.ReadAllText(path);
        SDCardShowFile? file;
        try
        {
            file = JsonSerializer.Deserialize<SDCardShowFile>(json, JsonOptions);
        }
        catch (JsonException x)
        {
            throw new InvalidDataException($"'{path}' is not an SD-card show description: {x.Message}", x);
        }
        if (file is null || file.FormatVersion < 1 || file.FormatVersion > CurrentFormatVersion)
            throw new InvalidDataException($"'{path}' is not an SD-card show description of a known format.");
        file.Ports ??= new();
        file.Schedule ??= new();
        file.Sequences ??= new();
        return file;
    }

    /// <summary>Writes the description.</summary>
    public void Save(string path) => File.WriteAllText(path, JsonSerializer.Serialize(this, JsonOptions));
}

/// <summary>One director port as written on the card.</summary>
public sealed class SDCardPortEntry
{
    public int DirectorNumber { get; set; }
    public string DirectorName { get; set; } = string.Empty;
    public int PortNumber { get; set; }
    public string NetworkDesc { get; set; } = string.Empty;
    public PortProtocol Protocol { get; set; }
    public int Speed { get; set; }
    public string? Comment { get; set; }
}

/// <summary>The play period of one day as written on the card.</summary>
public sealed class SDCardDayEntry
{
    public DayOfWeek Day { get; set; }
    public TimeSpan Start { get; set; }
    public TimeSpan End { get; set; }
}

/// <summary>A sequence written on the card: where it came from and its files in the show folder.</summary>
public sealed class SDCardSequenceEntry
{
    /// <summary>The sequence file it was copied from.</summary>
    public string Source { get; set; } = string.Empty;

    /// <summary>The sequence file on the card.</summary>
    public string File { get; set; } = string.Empty;

    /// <summary>The media file on the card, or null for an animation.</summary>
    public string? Media { get; set; }
}
