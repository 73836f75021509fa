namespace ZenriVel.Tray.Networks;

/// <summary>
/// A RALLEREX network on a COM port: its network number, port speed and enhanced mode.
/// </summary>
public sealed class RALLEREXSerialNetwork : SerialNetwork
{
    private int _networkNumber;
    private int _speed = RALLEREXSerialPortSpeedInfo.DefaultSpeed;
    private bool _isEnhanced;

    public RALLEREXSerialNetwork()
    {
    }

    public RALLEREXSerialNetwork(RALLEREXSerialNetwork other) : base(other)
    {
        _networkNumber = other._networkNumber;
        _speed = other._speed;
        _isEnhanced = other._isEnhanced;
    }

    /// <summary>
    /// The RALLEREX network number (see <see cref="RALLEREXNetworkInfo.Number"/>).
    /// </summary>
    public int NetworkNumber
    {
        get => _networkNumber;
        set => SetProperty(ref _networkNumber, value);
    }

    /// <summary>
    /// Port speed in baud (see <see cref="RALLEREXSerialPortSpeedInfo.Speed"/>).
    /// </summary>
    public int Speed
    {
        get => _speed;
        set => SetProperty(ref _speed, value);
    }

    public bool IsEnhanced
    {
        get => _isEnhanced;
        set => SetProperty(ref _isEnhanced, value);
    }

    public override NetworkBase DeepClone() => new RALLEREXSerialNetwork(this);

    protected override bool ValuesEqual(NetworkBase other)
    {
        return base.ValuesEqual(other)
               && other is RALLEREXSerialNetwork n
               && n.NetworkNumber == NetworkNumber
               && n.Speed == Speed
               && n.IsEnhanced == IsEnhanced;
    }

    public override string ToString() => $"RALLEREX network {NetworkNumber} (COM{PortNumber}, {Speed} baud{(IsEnhanced ? ", enhanced" : "")})";
}
