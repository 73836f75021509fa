namespace ZenriVel.Tray.Networks;

/// <summary>
/// A network that carries a range of DMX universes.
/// </summary>
public interface IDmxNetwork
{
    int StartDmxUniverse { get; set; }

    int EndDmxUniverse { get; set; }
}
