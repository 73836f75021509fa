namespace ZenriVel.Tray.Networks;

/// <summary>
/// A RALLEREX network number that may be chosen, and whether a RALLEREX serial network uses it.
/// </summary>
/// <param name="Number">The network number (fits in a byte).</param>
/// <param name="Name">Text shown for the number.</param>
/// <param name="InUse">True when a stored RALLEREX serial network has this number.</param>
public sealed record RALLEREXNetworkInfo(int Number, string Name, bool InUse)
{
    public override string ToString() => Name;
}
