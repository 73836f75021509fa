using CommunityToolkit.Mvvm.ComponentModel;

namespace ZenriVel.Tray.TestConsole;

/// <summary>
/// One channel of the channel test, with its level.
/// </summary>
public sealed class TestChannelItem : ObservableObject
{
    private int _intensity;
    private int _maxIntensity = 255;
    private string _name;

    /// <param name="channelNumber">Channel number, from 1.</param>
    public TestChannelItem(int channelNumber)
    {
        ChannelNumber = channelNumber;
        _name = "Ch " + channelNumber;
    }

    public int ChannelNumber { get; }

    /// <summary>Name shown for the channel.</summary>
    public string Name
    {
        get => _name;
        private set => SetProperty(ref _name, value);
    }

    /// <summary>The channel's level, kept within 0..<see cref="MaxIntensity"/>.</summary>
    public int Intensity
    {
        get => _intensity;
        set => SetProperty(ref _intensity, Math.Clamp(value, 0, _maxIntensity));
    }

    /// <summary>Highest level (100 or 255); a lower maximum lowers the level with it.</summary>
    public int MaxIntensity
    {
        get => _maxIntensity;
        set
        {
            if (SetProperty(ref _maxIntensity, Math.Max(0, value)) && _intensity > _maxIntensity)
                Intensity = _maxIntensity;
        }
    }

    /// <summary>Names the channel after its unit or network, e.g. "05 Ch 3".</summary>
    public void UpdateName(string prefix)
    {
        Name = string.IsNullOrEmpty(prefix) ? "Ch " + ChannelNumber : $"{prefix} Ch {ChannelNumber}";
    }

    public override string ToString() => $"{Name} = {Intensity}";
}
