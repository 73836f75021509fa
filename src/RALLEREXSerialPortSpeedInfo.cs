using System.Globalization;

namespace ZenriVel.Tray;

/// <summary>
/// A serial port speed that a RALLEREX network or controller port may use.
/// </summary>
/// <param name="Speed">Speed in baud.</param>
public sealed record RALLEREXSerialPortSpeedInfo(int Speed)
{
    /// <summary>The speed of a classic RALLEREX network.</summary>
    public const int DefaultSpeed = 19200;

    /// <summary>
    /// The speeds offered, slowest first.
    /// </summary>
    public static IReadOnlyList<RALLEREXSerialPortSpeedInfo> StandardSpeeds { get; } =
        new[] { 9600, 19200, 38400, 57600, 115200, 250000, 500000 }
            .Select(s => new RALLEREXSerialPortSpeedInfo(s))
            .ToArray();

    /// <summary>Text shown for the speed, e.g. "19,200 baud".</summary>
    public string Name => Speed.ToString("N0", CultureInfo.CurrentCulture) + " baud";

    public override string ToString() => Name;
}
