namespace ZenriVel.Preview;

/// <summary>
/// Where a prop's channels start: network, unit and first channel.
/// </summary>
public sealed class PropChannelInfo
{
    public PropChannelInfo(int networkNumber, int unitId, int startChannel)
    {
        NetworkNumber = networkNumber;
        UnitId = unitId;
        StartChannel = startChannel;
    }

    public int NetworkNumber { get; }

    public int UnitId { get; }

    /// <summary>First channel, from 1.</summary>
    public int StartChannel { get; }

    /// <summary>The first channel as text, e.g. "Network 1, unit 05, channel 3".</summary>
    public string StartChannelDescription => $"Network {NetworkNumber}, unit {UnitId:D2}, channel {StartChannel}";

    public override string ToString() => StartChannelDescription;
}
