using System.Collections.ObjectModel;
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.Extensions.Logging;
using ZenriVel.DotNetShared;
using ZenriVel.PlayerLib.Comm;
using ZenriVel.Preview;
using ZenriVel.Tray.Networks;

namespace ZenriVel.Tray.TestConsole;

/// <summary>
/// Sends test levels to the output networks and runs tests on the props of a preview. The network
/// list follows the networks page; the previews come from the Previews folder (<see cref="PreviewFile"/>).
/// </summary>
public sealed partial class TestConsoleController : ObservableObject, ITestConsoleController, IDisposable
{
    /// <summary>The tests: every channel on, a chase, and one colour of RGB pixels (all on for other props).</summary>
    public const string AllOnTest = "All on", ChaseTest = "Chase", RedTest = "Red", GreenTest = "Green", BlueTest = "Blue";

    /// <summary>Time between the steps of the chase.</summary>
    public static readonly TimeSpan ChaseStepTime = TimeSpan.FromMilliseconds(250);

    private const string LogSource = "Test console";

    private readonly BootstrapController _bootstrap;
    private readonly INetworksController _networksController;
    private readonly object _testLock = new();
    private Timer? _chaseTimer;
    private int _chaseStep;
    private bool _testing;
    private bool _selectingTest;
    private PropClass? _litProp;
    private byte[]? _litLevels;

    public TestConsoleController(BootstrapController bootstrap)
    {
        _bootstrap = bootstrap;
        _networksController = bootstrap.NetworksController;
        _networksController.NetworksAdded += OnNetworksChanged;
        _networksController.NetworksUpdated += OnNetworksChanged;
        _networksController.NetworksRemoved += OnNetworksChanged;
        RefreshNetworkList();
        foreach (var name in new[] { AllOnTest, ChaseTest, RedTest, GreenTest, BlueTest })
        {
            var test = new TestPreviewItem(name);
            test.PropertyChanged += OnTestPropertyChanged;
            TestList.Add(test);
        }
        LoadPreviews();
    }

    public ObservableCollection<NetworkItem> NetworkList { get; } = new();

    public ObservableCollection<PreviewClass> PreviewList { get; } = new();

    public ObservableCollection<PropClass> PropList { get; } = new();

    public ObservableCollection<TestPreviewItem> TestList { get; } = new();

    public string? TestConsolePreviewId
    {
        get => _bootstrap.TraySettings.Settings.TestConsolePreviewId;
        set
        {
            if (_bootstrap.TraySettings.Settings.TestConsolePreviewId == value)
                return;
            _bootstrap.TraySettings.Settings.TestConsolePreviewId = value;
            _bootstrap.TraySettings.Save();
            OnPropertyChanged();
        }
    }

    [ObservableProperty]
    private PreviewClass? _selectedPreview;

    [ObservableProperty]
    private PropClass? _selectedProp;

    [ObservableProperty]
    private int _testIntensity = 100;

    private Outputs Outputs => _bootstrap.Outputs;

    /// <summary>A percentage (0..100, clamped) as a level 0..255.</summary>
    public static byte PercentToLevel(int percent) =>
        (byte)Math.Round(Math.Clamp(percent, 0, 100) * 255 / 100.0, MidpointRounding.AwayFromZero);

    /// <summary>
    /// The levels of a prop's channels (from its start channel) in a test at <paramref name="level"/>;
    /// <paramref name="step"/> counts the chase's steps.
    /// </summary>
    public static byte[] TestLevels(PropClass prop, string test, byte level, int step)
    {
        var levels = new byte[prop.TotalChannels];
        var colour = test switch { RedTest => 0, GreenTest => 1, BlueTest => 2, _ => -1 };
        for (var i = 0; i < levels.Length; i++)
        {
            var on = test switch
            {
                ChaseTest => prop.IsRgbPixels ? i / 3 == step % Math.Max(1, prop.NodeCount) : i == step % levels.Length,
                _ => colour < 0 || !prop.IsRgbPixels || i % 3 == colour,
            };
            levels[i] = on ? level : (byte)0;
        }
        return levels;
    }

    public void SetIntensity(RALLEREXDeviceType deviceType, int networkNumber, byte unitId, int channel, byte intensity,
        ChannelEffectEnum effect)
    {
        var level = effect == ChannelEffectEnum.Value ? intensity : PercentToLevel(intensity);
        Outputs.SetLevel(networkNumber, unitId, channel, level);
    }

    public void ChannelOff(RALLEREXDeviceType deviceType, int networkNumber, byte unitId, int channel) =>
        Outputs.SetLevel(networkNumber, unitId, channel, 0);

    /// <summary>
    /// The page is shown: runs <paramref name="test"/> (or the ticked one) on the selected prop, and
    /// follows changes of the prop, the ticked test and the intensity until <see cref="StopTesting"/>.
    /// </summary>
    public void RunTest(TestPreviewItem? test)
    {
        _testing = true;
        if (test != null)
            test.IsSelected = true;
        ApplyTest();
    }

    /// <summary>
    /// Stops the test and turns its prop off. The view model calls it when the page hides, and when the
    /// prop is cleared while the page stays shown: then a prop chosen next is tested again.
    /// </summary>
    public void StopTesting()
    {
        if (SelectedProp != null)
            _testing = false;
        lock (_testLock)
        {
            StopChase();
            TurnOffLitProp();
        }
    }

    public void Dispose()
    {
        _networksController.NetworksAdded -= OnNetworksChanged;
        _networksController.NetworksUpdated -= OnNetworksChanged;
        _networksController.NetworksRemoved -= OnNetworksChanged;
        _testing = false;
        lock (_testLock)
        {
            StopChase();
            TurnOffLitProp();
        }
    }

    partial void OnSelectedPreviewChanged(PreviewClass? value)
    {
        SelectedProp = null;
        PropList.Clear();
        foreach (var prop in value?.Props ?? Enumerable.Empty<PropClass>())
            PropList.Add(prop);
    }

    partial void OnSelectedPropChanged(PropClass? value) => ApplyTest();

    partial void OnTestIntensityChanged(int value) => ApplyTest();

    private void OnTestPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName != nameof(TestPreviewItem.IsSelected) || _selectingTest || sender is not TestPreviewItem test)
            return;
        // One test at a time: ticking one unticks the others.
        if (test.IsSelected)
        {
            _selectingTest = true;
            foreach (var other in TestList.Where(t => t != test))
                other.IsSelected = false;
            _selectingTest = false;
        }
        ApplyTest();
    }

    /// <summary>Shows the ticked test on the selected prop while testing; else turns the lit prop off.</summary>
    private void ApplyTest()
    {
        var prop = SelectedProp;
        var test = TestList.FirstOrDefault(t => t.IsSelected);
        lock (_testLock)
        {
            StopChase();
            if (!_testing || prop == null || test == null)
            {
                TurnOffLitProp();
                return;
            }
            if (_litProp != prop)
                TurnOffLitProp();
            var level = PercentToLevel(TestIntensity);
            _chaseStep = 0;
            Show(prop, TestLevels(prop, test.Name, level, 0));
            if (test.Name == ChaseTest)
                _chaseTimer = new Timer(_ => ChaseStep(prop, level), null, ChaseStepTime, ChaseStepTime);
        }
    }

    private void ChaseStep(PropClass prop, byte level)
    {
        lock (_testLock)
        {
            if (_chaseTimer == null || _litProp != prop)
                return;
            Show(prop, TestLevels(prop, ChaseTest, level, ++_chaseStep));
        }
    }

    // Sends the channels whose level differs from what the prop shows now.
    private void Show(PropClass prop, byte[] levels)
    {
        var info = prop.ChannelInfo;
        for (var i = 0; i < levels.Length; i++)
            if (_litProp != prop || _litLevels == null || _litLevels[i] != levels[i])
                Outputs.SetLevel(info.NetworkNumber, info.UnitId, info.StartChannel + i, levels[i]);
        _litProp = prop;
        _litLevels = levels;
    }

    private void TurnOffLitProp()
    {
        if (_litProp is { } prop)
            Show(prop, new byte[prop.TotalChannels]);
        _litProp = null;
        _litLevels = null;
    }

    private void StopChase()
    {
        _chaseTimer?.Dispose();
        _chaseTimer = null;
    }

    private void OnNetworksChanged(object? sender, NetworksEventArgs e) => RefreshNetworkList();

    /// <summary>Makes the network list match the stored networks, keeping the items that did not change.</summary>
    private void RefreshNetworkList()
    {
        var items = Outputs.NumberNetworks(_networksController.GetNetworks())
            .Select(n => new NetworkItem(n.Network is RALLEREXSerialNetwork ? RALLEREXDeviceType.RALLEREX : RALLEREXDeviceType.Pixel,
                n.Number, n.Network.ToString() ?? string.Empty))
            .ToList();
        for (var i = 0; i < items.Count; i++)
        {
            if (i < NetworkList.Count)
            {
                var old = NetworkList[i];
                if (old.DeviceType != items[i].DeviceType || old.NetworkNumber != items[i].NetworkNumber || old.Name != items[i].Name)
                    NetworkList[i] = items[i];
            }
            else
                NetworkList.Add(items[i]);
        }
        while (NetworkList.Count > items.Count)
            NetworkList.RemoveAt(NetworkList.Count - 1);
    }

    private void LoadPreviews()
    {
        var folder = RALLEREXPath.GetDirectory(PathIds.Previews);
        foreach (var path in Directory.GetFiles(folder, "*" + PreviewFile.Extension).Order(StringComparer.OrdinalIgnoreCase))
        {
            try
            {
                PreviewList.Add(PreviewFile.Load(path));
            }
            catch (Exception e) when (e is IOException or InvalidDataException or UnauthorizedAccessException)
            {
                _bootstrap.CommunicationLog?.Log(LogLevel.Warning, LogSource, $"The preview {Path.GetFileName(path)} cannot be read: {e.Message}");
            }
        }
    }
}
