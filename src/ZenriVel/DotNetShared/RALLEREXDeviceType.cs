namespace ZenriVel.DotNetShared;

/// <summary>
/// The kind of device an output network drives.
/// </summary>
public enum RALLEREXDeviceType
{
    /// <summary>RALLEREX controllers addressed by unit id.</summary>
    RALLEREX,

    /// <summary>Pixel controllers addressed by network (universe).</summary>
    Pixel,
}
