using System.Collections.ObjectModel;
using ZenriVel.DotNetShared;
using ZenriVel.UI.Threading;

namespace ZenriVel.Tray.Sequences;

/// <summary>
/// Lists the sequence files of the sequences folder (and its subfolders), most recently changed
/// first, and follows changes on disk and a moved data folder.
/// </summary>
public sealed class SequencesController : ISequencesController, IDisposable
{
    /// <summary>How many sequences the list keeps.</summary>
    public const int MaxRecentSequences = 20;

    // Changes on disk come in bursts; the folder is read again once they calm down.
    private static readonly TimeSpan _rescanDelay = TimeSpan.FromMilliseconds(300);

    private readonly object _lock = new();
    private readonly Timer _rescanTimer;
    private FileSystemWatcher? _watcher;
    private bool _disposed;

    public SequencesController(BootstrapController bootstrap)
    {
        _rescanTimer = new Timer(_ => Refresh());
        Refresh();
        RALLEREXPath.DataFolderChanged += RALLEREXPath_DataFolderChanged;
    }

    /// <inheritdoc />
    public ObservableCollection<RecentSequenceEntry> RecentSequences { get; } = new();

    /// <summary>
    /// The sequence file extensions: those of <see cref="RALLEREXPath.SequenceFileFilter"/> for
    /// RALLEREX sequences (e.g. ".rxmus").
    /// </summary>
    public static IReadOnlyList<string> SequenceExtensions { get; } = RALLEREXPath.SequenceFileFilter(false, false)
        .Split('|').Where((_, i) => i % 2 == 1)
        .SelectMany(patterns => patterns.Split(';'))
        .Select(pattern => pattern.TrimStart('*'))
        .ToArray();

    /// <summary>Reads the sequences folder again and updates <see cref="RecentSequences"/> (on the UI thread).</summary>
    public void Refresh()
    {
        List<RecentSequenceEntry> entries;
        lock (_lock)
        {
            if (_disposed)
                return;
            var folder = RALLEREXPath.GetDirectory(PathIds.Sequences);
            Watch(folder);
            entries = new DirectoryInfo(folder)
                .EnumerateFiles("*", new EnumerationOptions { RecurseSubdirectories = true, IgnoreInaccessible = true })
                .Where(f => SequenceExtensions.Contains(f.Extension, StringComparer.OrdinalIgnoreCase))
                .OrderByDescending(f => f.LastWriteTimeUtc)
                .ThenBy(f => f.FullName, StringComparer.Ordinal)
                .Take(MaxRecentSequences)
                .Select(f => new RecentSequenceEntry(f.FullName, f.LastWriteTime))
                .ToList();
        }
        UIDispatcher.QueueAction(() => Update(entries));
    }

    public void Dispose()
    {
        lock (_lock)
        {
            if (_disposed)
                return;
            _disposed = true;
            RALLEREXPath.DataFolderChanged -= RALLEREXPath_DataFolderChanged;
            _watcher?.Dispose();
            _watcher = null;
        }
        _rescanTimer.Dispose();
    }

    // Changes the list only where it differs, so an unchanged list raises nothing.
    private void Update(List<RecentSequenceEntry> entries)
    {
        static bool Same(RecentSequenceEntry a, RecentSequenceEntry b) => a.FullPath == b.FullPath && a.LastWriteTime == b.LastWriteTime;
        if (RecentSequences.Count == entries.Count && RecentSequences.Zip(entries).All(p => Same(p.First, p.Second)))
            return;
        RecentSequences.Clear();
        foreach (var entry in entries)
            RecentSequences.Add(entry);
    }

    // Keeps one watcher on the current sequences folder.
    private void Watch(string folder)
    {
        if (_watcher?.Path == folder)
            return;
        _watcher?.Dispose();
        _watcher = new FileSystemWatcher(folder) { IncludeSubdirectories = true };
        _watcher.Created += OnFolderChanged;
        _watcher.Changed += OnFolderChanged;
        _watcher.Deleted += OnFolderChanged;
        _watcher.Renamed += OnFolderChanged;
        _watcher.Error += (_, _) => ScheduleRescan();
        _watcher.EnableRaisingEvents = true;
    }

    private void OnFolderChanged(object sender, FileSystemEventArgs e) => ScheduleRescan();

    private void ScheduleRescan()
    {
        lock (_lock)
        {
            if (!_disposed)
                _rescanTimer.Change(_rescanDelay, Timeout.InfiniteTimeSpan);
        }
    }

    private void RALLEREXPath_DataFolderChanged(object? sender, EventArgs e) => Refresh();
}
