namespace ZenriVel.Tray.Models;

/// <summary>
/// A USB DMX adapter found on this computer.
/// </summary>
/// <param name="AdapterId">Stable id of the adapter (e.g. its serial number).</param>
/// <param name="Name">Text shown for the adapter.</param>
public sealed record DmxAdapterInfo(string AdapterId, string Name)
{
    public override string ToString() => Name;
}
