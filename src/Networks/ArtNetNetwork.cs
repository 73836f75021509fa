namespace ZenriVel.Tray.Networks;

/// <summary>
/// An Art-Net network: an IP destination and a range of DMX universes.
/// </summary>
public sealed class ArtNetNetwork : IPNetwork
{
    public ArtNetNetwork() : base(DefaultArtNetPort, 0)
    {
    }

    public ArtNetNetwork(ArtNetNetwork other) : base(other)
    {
    }

    public override NetworkBase DeepClone() => new ArtNetNetwork(this);

    public override string ToString() => $"Art-Net {IPAddress}:{Port}, universes {StartDmxUniverse}-{EndDmxUniverse}";
}
