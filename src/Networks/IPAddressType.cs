namespace ZenriVel.Tray.Networks;

/// <summary>
/// How an IP network's destination address is chosen.
/// </summary>
public enum IPAddressType
{
    /// <summary>The address the user typed.</summary>
    Manual,

    /// <summary>This computer (127.0.0.1).</summary>
    Loopback,

    /// <summary>The E1.31 multicast address of the start universe.</summary>
    E131Multicast,
}
