using ZenriVel.Tray.Models;

namespace ZenriVel.Tray.Networks;

/// <summary>
/// A DMX network on a USB DMX adapter, chosen by adapter id and spoken to with one protocol.
/// </summary>
public sealed class DMXSerialNetwork : NetworkBase
{
    private string _adapter = string.Empty;
    private DmxAdapterProtocol _adapterProtocol;

    public DMXSerialNetwork()
    {
    }

    public DMXSerialNetwork(DMXSerialNetwork other) : base(other)
    {
        _adapter = other._adapter;
        _adapterProtocol = other._adapterProtocol;
    }

    /// <summary>
    /// The adapter's id (see <see cref="DmxAdapterInfo.AdapterId"/>); empty when none is chosen.
    /// </summary>
    public string Adapter
    {
        get => _adapter;
        set => SetProperty(ref _adapter, value ?? string.Empty);
    }

    public DmxAdapterProtocol AdapterProtocol
    {
        get => _adapterProtocol;
        set => SetProperty(ref _adapterProtocol, value);
    }

    public override NetworkBase DeepClone() => new DMXSerialNetwork(this);

    protected override bool ValuesEqual(NetworkBase other)
    {
        return other is DMXSerialNetwork n
               && n.Adapter == Adapter
               && n.AdapterProtocol == AdapterProtocol;
    }

    public override string ToString() => $"DMX serial ({(Adapter.Length == 0 ? "no adapter" : Adapter)}, {AdapterProtocol})";
}
