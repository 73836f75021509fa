namespace ZenriVel.Tray.Networks;

/// <summary>
/// An Art-Net network: an IP destination and a range of DMX universes.
/// </summary>
public sealed class ArtNetNetwork : IPNetwork, IDmxNetwork
{
    private int _startDmxUniverse = 0;
    private int _endDmxUniverse = 0;

    public ArtNetNetwork() : base(DefaultArtNetPort)
    {
    }

    public ArtNetNetwork(ArtNetNetwork other) : base(other)
    {
        _startDmxUniverse = other._startDmxUniverse;
        _endDmxUniverse = other._endDmxUniverse;
    }

    public int StartDmxUniverse
    {
        get => _startDmxUniverse;
        set => SetProperty(ref _startDmxUniverse, value);
    }

    public int EndDmxUniverse
    {
        get => _endDmxUniverse;
        set => SetProperty(ref _endDmxUniverse, value);
    }

    public override NetworkBase DeepClone() => new ArtNetNetwork(this);

    protected override bool ValuesEqual(NetworkBase other)
    {
        return base.ValuesEqual(other)
               && other is ArtNetNetwork n
               && n.StartDmxUniverse == StartDmxUniverse
               && n.EndDmxUniverse == EndDmxUniverse;
    }

    public override string ToString() => $"Art-Net {IPAddress}:{Port}, universes {StartDmxUniverse}-{EndDmxUniverse}";
}
