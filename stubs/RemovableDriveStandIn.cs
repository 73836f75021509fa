// Stand-in for the computer's removable drives (SD-card readers): a folder whose subfolders stand
// for the inserted cards. The folder is the one the environment variable ZENRIVEL_DRIVES names, else
// "RemovableDrives" in the data folder. Making a subfolder inserts a card, removing it takes the card
// out; the change is seen by a file-system watcher and, as a fallback, by polling.
using ZenriVel.DotNetShared;

namespace ZenriVel.Tray.Stubs;

/// <summary>The removable-drive stand-in: lists the card folders and reports when they come and go.</summary>
public sealed class RemovableDriveStandIn : IDisposable
{
    /// <summary>Environment variable naming the folder whose subfolders stand for cards.</summary>
    public const string FolderVariable = "ZENRIVEL_DRIVES";

    private readonly object _lock = new();
    private readonly FileSystemWatcher? _watcher;
    private readonly Timer _pollTimer;
    private string[] _cards = Array.Empty<string>();
    private bool _disposed;

    /// <summary>
    /// Watches <paramref name="folder"/> (created when missing), checking it also every <paramref name="pollInterval"/>.
    /// </summary>
    public RemovableDriveStandIn(string folder, TimeSpan pollInterval)
    {
        Folder = Path.GetFullPath(folder);
        Directory.CreateDirectory(Folder);
        _cards = ReadCards();
        try
        {
            _watcher = new FileSystemWatcher(Folder) { NotifyFilter = NotifyFilters.DirectoryName, IncludeSubdirectories = false };
            _watcher.Created += (_, _) => Rescan();
            _watcher.Deleted += (_, _) => Rescan();
            _watcher.Renamed += (_, _) => Rescan();
            _watcher.EnableRaisingEvents = true;
        }
        catch (Exception e) when (e is IOException or PlatformNotSupportedException or ArgumentException)
        {
            // Polling alone still finds the changes.
            _watcher?.Dispose();
            _watcher = null;
        }
        _pollTimer = new Timer(_ => Rescan(), null, pollInterval, pollInterval);
    }

    /// <summary>The folder named by <see cref="FolderVariable"/>, else "RemovableDrives" in the data folder.</summary>
    public static string DefaultFolder
    {
        get
        {
            var fromEnvironment = Environment.GetEnvironmentVariable(FolderVariable);
            return string.IsNullOrWhiteSpace(fromEnvironment)
                ? Path.Combine(RALLEREXPath.DataFolder, "RemovableDrives")
                : Path.GetFullPath(fromEnvironment);
        }
    }

    /// <summary>The watched folder.</summary>
    public string Folder { get; }

    /// <summary>The full paths of the card folders, in name order.</summary>
    public IReadOnlyList<string> Cards
    {
        get
        {
            lock (_lock)
                return _cards;
        }
    }

    /// <summary>Raised (on a worker thread) when a card folder appeared or went.</summary>
    public event EventHandler? CardsChanged;

    /// <summary>Reads the folder again and raises <see cref="CardsChanged"/> when the cards differ.</summary>
    public void Rescan()
    {
        lock (_lock)
        {
            if (_disposed)
                return;
            var cards = ReadCards();
            if (cards.SequenceEqual(_cards, StringComparer.Ordinal))
                return;
            _cards = cards;
        }
        CardsChanged?.Invoke(this, EventArgs.Empty);
    }

    private string[] ReadCards()
    {
        try
        {
            return Directory.GetDirectories(Folder)
                .Where(d => !Path.GetFileName(d).StartsWith('.'))
                .Order(StringComparer.Ordinal)
                .ToArray();
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException)
        {
            return Array.Empty<string>();
        }
    }

    /// <inheritdoc/>
    public void Dispose()
    {
        lock (_lock)
            _disposed = true;
        _watcher?.Dispose();
        _pollTimer.Dispose();
    }
}
