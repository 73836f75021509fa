// Stand-in for the other programs and the OS shell (browser, sequencer, hardware utilities, file
// manager): nothing is started; `[launch] ...` says what would be.
namespace ZenriVel.Tray.Stubs;

/// <summary>The launch stand-in.</summary>
public static class Launcher
{
    /// <summary>Where launches are printed (the console when null).</summary>
    public static TextWriter? Output { get; set; }

    /// <summary>Prints what would be started.</summary>
    public static void Launch(string what) => (Output ?? Console.Out).WriteLine($"[launch] {what}");
}
