// Stand-in for the OS login start (the entry that starts a program when the user logs in): nothing
// is registered with the OS; the choice is kept in a file of the data folder and printed as
// `[login start] on|off`.
using System.Text.Json;
using ZenriVel.DotNetShared;

namespace ZenriVel.Tray.Stubs;

public static class LoginStart
{
    private static string FilePath => Path.Combine(RALLEREXPath.GetDirectory(PathIds.Settings), "LoginStart.json");

    /// <summary>Whether the program starts at login.</summary>
    public static bool Enabled
    {
        get
        {
            try
            {
                return File.Exists(FilePath) && JsonSerializer.Deserialize<Entry>(File.ReadAllText(FilePath))?.Enabled == true;
            }
            catch (JsonException)
            {
                return false;
            }
        }
        set
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(new Entry(value, Environment.ProcessPath ?? "ZenriVel.Tray")));
            Console.WriteLine($"[login start] {(value ? "on" : "off")}");
        }
    }

    private sealed record Entry(bool Enabled, string Program);
}
