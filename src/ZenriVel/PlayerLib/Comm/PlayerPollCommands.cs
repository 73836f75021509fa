namespace ZenriVel.PlayerLib.Comm;

/// <summary>
/// Command codes of the polls a RALLEREX controller answers.
/// </summary>
public static class PlayerPollCommands
{
    /// <summary>Asks a unit for its unit configuration; a unit that is present answers.</summary>
    public const byte DoGetUnitConfig = 0x2B;

    /// <summary>
    /// Asks a unit for its controller configuration: the reply holds the unit type code at [1]
    /// and two ASCII digits (subnet, universe) at [4] and [5].
    /// </summary>
    public const byte DoGetControllerConfig = 0x2C;
}
