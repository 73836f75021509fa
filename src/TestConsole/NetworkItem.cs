using ZenriVel.DotNetShared;

namespace ZenriVel.Tray.TestConsole;

/// <summary>
/// An output network the test console can send to.
/// </summary>
public sealed class NetworkItem
{
    /// <param name="deviceType">Kind of device the network drives.</param>
    /// <param name="networkNumber">The network's number.</param>
    /// <param name="name">Name shown in the network list.</param>
    public NetworkItem(RALLEREXDeviceType deviceType, int networkNumber, string name)
    {
        DeviceType = deviceType;
        NetworkNumber = networkNumber;
        Name = name;
    }

    public RALLEREXDeviceType DeviceType { get; }

    public int NetworkNumber { get; }

    public string Name { get; }

    public override string ToString() => Name;
}
