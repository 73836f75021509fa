namespace ZenriVel.Preview;

/// <summary>
/// A prop of a preview: a light string on a run of channels of one unit.
/// </summary>
public sealed class PropClass
{
    public PropClass(string name, PropChannelInfo channelInfo, int totalChannels, bool isRgbPixels)
    {
        Name = name;
        ChannelInfo = channelInfo;
        TotalChannels = totalChannels;
        IsRgbPixels = isRgbPixels;
    }

    public string Name { get; }

    /// <summary>Where the prop's channels start.</summary>
    public PropChannelInfo ChannelInfo { get; }

    /// <summary>Number of channels the prop uses.</summary>
    public int TotalChannels { get; }

    /// <summary>True when the prop is RGB pixels, three channels a pixel.</summary>
    public bool IsRgbPixels { get; }

    /// <summary>Number of pixels for RGB pixels, else the number of channels.</summary>
    public int NodeCount => IsRgbPixels ? TotalChannels / 3 : TotalChannels;

    /// <summary>The kind of light string.</summary>
    public string StringDescription => IsRgbPixels ? "RGB pixels" : "Single colour";

    public override string ToString() => Name;
}
