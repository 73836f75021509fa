using System.Collections.ObjectModel;
using System.ComponentModel;
using ZenriVel.DotNetShared;
using ZenriVel.Preview;

namespace ZenriVel.Tray.TestConsole;

/// <summary>
/// Sends test levels to the output networks and runs tests on the props of a preview.
/// Raises <see cref="INotifyPropertyChanged.PropertyChanged"/> only on real changes.
/// </summary>
public interface ITestConsoleController : INotifyPropertyChanged
{
    /// <summary>The output networks that can be tested.</summary>
    ObservableCollection<NetworkItem> NetworkList { get; }

    /// <summary>
    /// Sets one channel of a unit on a network to a level: a percentage (0..100) with
    /// <see cref="ChannelEffectEnum.Off"/>, a raw value (0..255) with <see cref="ChannelEffectEnum.Value"/>.
    /// </summary>
    void SetIntensity(RALLEREXDeviceType deviceType, int networkNumber, byte unitId, int channel, byte intensity,
        ChannelEffectEnum effect);

    /// <summary>Turns one channel of a unit on a network off.</summary>
    void ChannelOff(RALLEREXDeviceType deviceType, int networkNumber, byte unitId, int channel);

    /// <summary>Id of the preview last chosen for tests; kept in the settings.</summary>
    string? TestConsolePreviewId { get; set; }

    /// <summary>The previews whose props can be tested.</summary>
    ObservableCollection<PreviewClass> PreviewList { get; }

    /// <summary>The chosen preview; setting it fills <see cref="PropList"/> with its props.</summary>
    PreviewClass? SelectedPreview { get; set; }

    /// <summary>The props of <see cref="SelectedPreview"/>.</summary>
    ObservableCollection<PropClass> PropList { get; }

    /// <summary>The tests that can run, each with its selection flag.</summary>
    ObservableCollection<TestPreviewItem> TestList { get; }

    /// <summary>The prop the tests drive.</summary>
    PropClass? SelectedProp { get; set; }

    /// <summary>Level of the tests, in percent.</summary>
    int TestIntensity { get; set; }

    /// <summary>Runs <paramref name="test"/> on <see cref="SelectedProp"/> until <see cref="StopTesting"/>.</summary>
    void RunTest(TestPreviewItem? test);

    /// <summary>Stops the running test and turns the prop's channels off.</summary>
    void StopTesting();
}
