namespace ZenriVel.DotNetShared;

/// <summary>
/// Keeps every folder of the program under one data folder: the folder named by the environment
/// variable <see cref="DataFolderVariable"/>, else "ZenriVel" in the user's documents folder.
/// Callers use it both statically and through <see cref="Instance"/>.
/// </summary>
public sealed class RALLEREXPath : ILORPath
{
    /// <summary>Environment variable naming the data folder.</summary>
    public const string DataFolderVariable = "ZENRIVEL_DATA";

    public const string ShowFileExtension = ".rxshow";
    public const string MusicalSequenceExtension = ".rxmus";
    public const string AnimationSequenceExtension = ".rxani";
    /// <summary>Sequences of other programs that the player also accepts.</summary>
    public const string FseqSequenceExtension = ".fseq";
    /// <summary>Appended to a file's full name for its backup, e.g. "a.rxmus.bak".</summary>
    public const string BackupExtension = ".bak";

    /// <summary>Address of the RALLEREX server (only read for offline copies here).</summary>
    public const string RALLEREXServer = "https://rallerex.zenrivel.example/";

    private static readonly object _lock = new();
    private static string? _dataFolder;

    private RALLEREXPath()
    {
    }

    /// <summary>The path service as an instance, for callers that take an <see cref="ILORPath"/>.</summary>
    public static ILORPath Instance { get; } = new RALLEREXPath();

    /// <summary>
    /// The data folder. Setting it (tests, a changed folder) overrides the default; setting null
    /// goes back to the default.
    /// </summary>
    public static string DataFolder
    {
        get
        {
            lock (_lock)
                return _dataFolder ?? DefaultDataFolder();
        }
        set
        {
            string before, after;
            lock (_lock)
            {
                before = _dataFolder ?? DefaultDataFolder();
                _dataFolder = string.IsNullOrWhiteSpace(value) ? null : Path.GetFullPath(value);
                after = _dataFolder ?? DefaultDataFolder();
            }
            if (before != after)
                DataFolderChanged?.Invoke(null, EventArgs.Empty);
        }
    }

    /// <summary>Raised (on the setter's thread) when <see cref="DataFolder"/> names another folder.</summary>
    public static event EventHandler? DataFolderChanged;

    /// <summary>Full path of the folder; the folder is created when missing.</summary>
    public static string GetDirectory(PathIds id)
    {
        var root = DataFolder;
        var folder = id == PathIds.Documents ? root : Path.Combine(root, SubfolderName(id));
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>Dialog filter for show files.</summary>
    public static string ShowFileFilter() => $"Show files|*{ShowFileExtension}";

    /// <summary>
    /// Dialog filter for sequence files: RALLEREX sequences first, then other programs' sequences
    /// and backups when asked.
    /// </summary>
    public static string SequenceFileFilter(bool showNonRallerexFiles, bool showBackupFiles)
    {
        var filters = new List<string>
        {
            $"Sequence files|*{MusicalSequenceExtension};*{AnimationSequenceExtension}",
        };
        if (showNonRallerexFiles)
            filters.Add($"Other sequence files|*{FseqSequenceExtension}");
        if (showBackupFiles)
            filters.Add($"Sequence backups|*{MusicalSequenceExtension}{BackupExtension};*{AnimationSequenceExtension}{BackupExtension}");
        return string.Join("|", filters);
    }

    /// <summary>
    /// The local copy of a file on the RALLEREX server, kept in the offline cache folder under the
    /// URL's path; null when there is no local copy.
    /// </summary>
    public static string? GetOfflinePath(string url)
    {
        if (!Uri.TryCreate(url, UriKind.Absolute, out var uri))
            return null;
        var relative = Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/');
        if (relative.Length == 0)
            return null;
        var cache = GetDirectory(PathIds.OfflineCache);
        var path = Path.GetFullPath(Path.Combine(cache, relative.Replace('/', Path.DirectorySeparatorChar)));
        // A URL with ".." segments must not lead out of the cache folder.
        if (!path.StartsWith(cache + Path.DirectorySeparatorChar, StringComparison.Ordinal))
            return null;
        return File.Exists(path) ? path : null;
    }

    string ILORPath.GetDirectory(PathIds id) => GetDirectory(id);

    string ILORPath.ShowFileFilter() => ShowFileFilter();

    string ILORPath.SequenceFileFilter(bool showNonRallerexFiles, bool showBackupFiles) =>
        SequenceFileFilter(showNonRallerexFiles, showBackupFiles);

    private static string DefaultDataFolder()
    {
        var fromEnvironment = Environment.GetEnvironmentVariable(DataFolderVariable);
        if (!string.IsNullOrWhiteSpace(fromEnvironment))
            return Path.GetFullPath(fromEnvironment);
        var documents = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        if (string.IsNullOrEmpty(documents))
            documents = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
        return Path.Combine(documents, "ZenriVel");
    }

    private static string SubfolderName(PathIds id) => id switch
    {
        PathIds.ShowFile => "Shows",
        PathIds.FinalShows => "Final Shows",
        PathIds.Sequences => "Sequences",
        PathIds.Media => "Media",
        PathIds.CommonData => "CommonData",
        PathIds.Settings => "Settings",
        PathIds.Networks => "Networks",
        PathIds.CueLists => "Cue Lists",
        PathIds.Previews => "Previews",
        PathIds.PlaybackFiles => "Playback Files",
        PathIds.SDCardShows => "SD Card Shows",
        PathIds.Backups => "Backups",
        PathIds.Packages => "Packages",
        PathIds.Logs => "Logs",
        PathIds.OfflineCache => "Offline",
        _ => throw new ArgumentOutOfRangeException(nameof(id), id, null),
    };
}
