namespace ZenriVel.Tray.Networks;

/// <summary>
/// An E1.31 (sACN) network: an IP destination and a range of DMX universes.
/// </summary>
public sealed class E131Network : IPNetwork, IDmxNetwork
{
    private int _startDmxUniverse = 1;
    private int _endDmxUniverse = 1;

    public E131Network() : base(DefaultE131Port)
    {
    }

    public E131Network(E131Network other) : base(other)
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

    public override NetworkBase DeepClone() => new E131Network(this);

    protected override bool ValuesEqual(NetworkBase other)
    {
        return base.ValuesEqual(other)
               && other is E131Network n
               && n.StartDmxUniverse == StartDmxUniverse
               && n.EndDmxUniverse == EndDmxUniverse;
    }

    public override string ToString() => $"E1.31 {IPAddress}:{Port}, universes {StartDmxUniverse}-{EndDmxUniverse}";
}
