using System.Text.Json;

namespace ZenriVel.DotNetShared;

/// <summary>
/// Loads and saves a settings object as a JSON file.
/// </summary>
/// <typeparam name="T">The settings class; a new instance holds the defaults.</typeparam>
public class JsonSettingsManager<T> where T : new()
{
    private static readonly JsonSerializerOptions _options = new() { WriteIndented = true };
    private readonly object _lock = new();

    /// <param name="filePath">The JSON file; it need not exist yet.</param>
    public JsonSettingsManager(string filePath)
    {
        ArgumentException.ThrowIfNullOrEmpty(filePath);
        FilePath = filePath;
        Settings = new T();
    }

    /// <summary>The JSON file the settings are kept in.</summary>
    public string FilePath { get; private set; }

    /// <summary>The current settings (defaults until <see cref="Load"/>).</summary>
    public T Settings { get; private set; }

    /// <summary>
    /// Reads the file into <see cref="Settings"/>. A missing file gives the defaults; an unreadable
    /// one also gives the defaults and is left in place (it is overwritten by the next save).
    /// </summary>
    /// <returns>True when the settings came from the file.</returns>
    public bool Load()
    {
        lock (_lock)
        {
            if (!File.Exists(FilePath))
            {
                Settings = new T();
                return false;
            }
            try
            {
                using var stream = File.OpenRead(FilePath);
                Settings = JsonSerializer.Deserialize<T>(stream, _options) ?? new T();
                return true;
            }
            catch (JsonException)
            {
                Settings = new T();
                return false;
            }
        }
    }

    /// <summary>Keeps the settings in another file from now on (the data folder moved); nothing is written.</summary>
    public void Relocate(string filePath)
    {
        ArgumentException.ThrowIfNullOrEmpty(filePath);
        lock (_lock)
            FilePath = filePath;
    }

    /// <summary>Writes <see cref="Settings"/> to the file, replacing it only once fully written.</summary>
    public void Save()
    {
        lock (_lock)
        {
            var folder = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            var temp = FilePath + ".tmp";
            using (var stream = File.Create(temp))
                JsonSerializer.Serialize(stream, Settings, _options);
            File.Move(temp, FilePath, overwrite: true);
        }
    }
}
