namespace ZenriVel.Tray.ControllerSetup;

/// <summary>
/// A lighting controller found by the hardware scan on a serial port.
/// </summary>
public sealed class HardwareScanItem
{
    /// <param name="name">Device name.</param>
    /// <param name="details">Device details, e.g. subnet and universe.</param>
    /// <param name="unitId">Unit id as hex text.</param>
    /// <param name="unitRange">Unit ids the device uses, as text.</param>
    /// <param name="port">Serial port name; empty when unknown.</param>
    /// <param name="extra1">A column this version leaves empty.</param>
    /// <param name="extra2">A column this version leaves empty.</param>
    /// <param name="networkIndex">Index of the scanning network, as decimal text.</param>
    public HardwareScanItem(string name, string details, string unitId, string unitRange, string port,
        string extra1, string extra2, string networkIndex)
    {
        Name = name;
        Details = details;
        UnitId = unitId;
        UnitRange = unitRange;
        Port = port;
        Extra1 = extra1;
        Extra2 = extra2;
        NetworkIndex = networkIndex;
    }

    public string Name { get; }

    public string Details { get; }

    public string UnitId { get; }

    public string UnitRange { get; }

    public string Port { get; }

    public string Extra1 { get; }

    public string Extra2 { get; }

    public string NetworkIndex { get; }

    public override string ToString() => $"{UnitId} {Name} {Details} {Port}".Trim();
}
