/*
 * Tests JsonSettingsManager<T> on a sample type whose defaults are set in its initializers: saved
 * values load back in a new manager, and a missing or malformed file makes Load return false and
 * gives the defaults. Each instance uses its own temp folder, which Dispose removes.
 */
using ZenriVel.DotNetShared;
using Xunit;

namespace ZenriVel.Tray.Tests.Shared;

public sealed class JsonSettingsManagerTests : IDisposable
{
    private readonly string _folder = Path.Combine(Path.GetTempPath(), "zv-json-" + Guid.NewGuid().ToString("N"));

    public sealed class SampleSettings
    {
        public string Name { get; set; } = "default";
        public int Count { get; set; } = 3;
        public List<string> Items { get; set; } = new();
    }

    public void Dispose()
    {
        if (Directory.Exists(_folder))
            Directory.Delete(_folder, true);
    }

    [Fact]
    public void Saved_settings_load_back_in_a_new_manager()
    {
        // The "sub" folder does not exist yet, so Save must create it.
        var path = Path.Combine(_folder, "sub", "settings.json");
        var manager = new JsonSettingsManager<SampleSettings>(path);
        manager.Settings.Name = "stage";
        manager.Settings.Count = 7;
        manager.Settings.Items.Add("a");
        manager.Save();

        var reloaded = new JsonSettingsManager<SampleSettings>(path);
        Assert.True(reloaded.Load());

        Assert.Equal("stage", reloaded.Settings.Name);
        Assert.Equal(7, reloaded.Settings.Count);
        Assert.Equal(new[] { "a" }, reloaded.Settings.Items);
        // After a save no file with the ".tmp" suffix is left beside the settings file.
        Assert.False(File.Exists(path + ".tmp"));
    }

    /// <summary>
    /// A null value means no file is written; the other value is malformed JSON.
    /// </summary>
    [Theory]
    [InlineData(null)]
    [InlineData("{ not json")]
    public void A_missing_or_unreadable_file_gives_the_defaults(string? content)
    {
        var path = Path.Combine(_folder, "settings.json");
        if (content != null)
        {
            Directory.CreateDirectory(_folder);
            File.WriteAllText(path, content);
        }
        var manager = new JsonSettingsManager<SampleSettings>(path);
        // The change made before Load must be gone afterwards, which shows that a failed Load
        // replaces the settings with defaults.
        manager.Settings.Name = "changed";

        Assert.False(manager.Load());

        Assert.Equal("default", manager.Settings.Name);
        Assert.Equal(3, manager.Settings.Count);
    }
}
