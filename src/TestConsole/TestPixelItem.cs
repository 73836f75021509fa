using CommunityToolkit.Mvvm.ComponentModel;

namespace ZenriVel.Tray.TestConsole;

/// <summary>
/// One RGB pixel of the pixel test: three channels and their levels.
/// </summary>
public sealed class TestPixelItem : ObservableObject
{
    private int _intensityR;
    private int _intensityG;
    private int _intensityB;
    private string _name;

    /// <param name="index">Pixel index, from 0.</param>
    public TestPixelItem(int index)
    {
        Index = index;
        _name = "Px " + (index + 1);
    }

    /// <summary>Position of red within a pixel's three channels (0..2), from the colour order.</summary>
    public static int OffsetR { get; set; } = 0;

    /// <summary>Position of green within a pixel's three channels (0..2).</summary>
    public static int OffsetG { get; set; } = 1;

    /// <summary>Position of blue within a pixel's three channels (0..2).</summary>
    public static int OffsetB { get; set; } = 2;

    /// <summary>Highest level of a colour; pixel levels are sent as percentages.</summary>
    public static int MaxIntensity { get; set; } = 100;

    public int Index { get; }

    /// <summary>Name shown for the pixel.</summary>
    public string Name
    {
        get => _name;
        private set => SetProperty(ref _name, value);
    }

    /// <summary>Channel of red: pixel n (from 0) takes channels 3n+1..3n+3.</summary>
    public int ChannelR => Index * 3 + OffsetR + 1;

    public int ChannelG => Index * 3 + OffsetG + 1;

    public int ChannelB => Index * 3 + OffsetB + 1;

    public int IntensityR
    {
        get => _intensityR;
        set => SetProperty(ref _intensityR, Limit(value));
    }

    public int IntensityG
    {
        get => _intensityG;
        set => SetProperty(ref _intensityG, Limit(value));
    }

    public int IntensityB
    {
        get => _intensityB;
        set => SetProperty(ref _intensityB, Limit(value));
    }

    /// <summary>Names the pixel after its unit or network, e.g. "05 Px 3".</summary>
    public void UpdateName(string prefix)
    {
        var own = "Px " + (Index + 1);
        Name = string.IsNullOrEmpty(prefix) ? own : $"{prefix} {own}";
        // The channels follow the static offsets, which change with the colour order.
        OnPropertyChanged(nameof(ChannelR));
        OnPropertyChanged(nameof(ChannelG));
        OnPropertyChanged(nameof(ChannelB));
    }

    public override string ToString() => $"{Name} R={IntensityR} G={IntensityG} B={IntensityB}";

    private static int Limit(int value) => Math.Clamp(value, 0, Math.Max(0, MaxIntensity));
}
