namespace ZenriVel.Tray.Networks;

/// <summary>
/// An E1.31 (sACN) network: an IP destination and a range of DMX universes.
/// </summary>
public sealed class E131Network : IPNetwork
{
    public E131Network() : base(DefaultE131Port, 1)
    {
    }

    public E131Network(E131Network other) : base(other)
    {
    }

    public override NetworkBase DeepClone() => new E131Network(this);

    public override string ToString() => $"E1.31 {IPAddress}:{Port}, universes {StartDmxUniverse}-{EndDmxUniverse}";
}
