namespace ZenriVel.DotNetShared;

/// <summary>
/// How a channel level sent to a controller is read.
/// </summary>
public enum ChannelEffectEnum
{
    /// <summary>A steady level given as a percentage, 0..100.</summary>
    Off = 0,

    /// <summary>A steady level given as a raw value, 0..255.</summary>
    Value,
}
