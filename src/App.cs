namespace ZenriVel.Tray;

/// <summary>
/// Application-wide values.
/// </summary>
public static class App
{
    public static class Constants
    {
        /// <summary>Shown when a network scan finds no controller.</summary>
        public const string NO_RESULTS = "No controllers were found.";

        /// <summary>Put before an address to open its web page.</summary>
        public const string BROWSER_PREFIX = "http://";
    }
}
