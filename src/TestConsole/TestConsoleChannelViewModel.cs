/*
 * Drives the single-channel test page. It keeps a list of numbered TestChannelItem rows and
 * forwards every change of a row's Intensity to the test console controller for the selected
 * network and unit. Switching network or unit first sends ChannelOff for every row at the old
 * address, then resends the current intensities at the new one. Hiding the view or shrinking the
 * list only sends ChannelOff. The range flags (100 or 255) set each row's maximum and the effect
 * passed with every send. Nothing is sent while SelectedNetwork is not a NetworkItem.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.DotNetShared;
using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.TestConsole;
public sealed class TestConsoleChannelViewModel : ViewModelBase
{
    #region private varaibles
    /// <summary>
    /// Effect passed with every SetIntensity. It is Value when MaxIntensity is 255 and Off
    /// otherwise; until MaxIntensity first changes, it keeps the enum's default.
    /// </summary>
    private ChannelEffectEnum m_Effect;

    private readonly IWindowService m_windowService;
    private readonly IAppService m_appService;
    private readonly ITestConsoleController m_testConsoleController;

    private int m_UnitId = 1;
    private bool m_IsRALLEREX;

    private readonly ObservableCollection<TestChannelItem> m_ChannelList = new();
    private object? m_SelectedNetwork;

    private bool m_Range100 = true;
    private bool m_Range255;
    private int m_MaxIntensity = 100;

    private readonly RelayCommand<bool> m_VisibilityChangedCmd;
    private readonly RelayCommand m_AllOnCmd;
    private readonly RelayCommand m_AllOffCmd;
    #endregion

    public TestConsoleChannelViewModel(IWindowService windowService, IAppService appService, ITestConsoleController testConsoleController)
    {
        this.m_windowService = windowService;
        this.m_appService = appService;
        this.m_testConsoleController = testConsoleController;

        // Runs before a network is chosen, so this creates channels 1 to 16 with an empty name
        // prefix and sends nothing.
        this.ChannelCount = 16;

        // Selecting the first network here sets IsRALLEREX, names the channels and sends their current
        // intensities; with an empty network list this stays null and nothing is sent.
        this.SelectedNetwork = this.NetworkList.FirstOrDefault();

        this.m_VisibilityChangedCmd = new RelayCommand<bool>(VisibilityChanged);
        this.m_AllOnCmd = new RelayCommand(AllOn);
        this.m_AllOffCmd = new RelayCommand(AllOff);
    }

    public int ChannelCount
    {
        get => this.ChannelList.Count;
        set
        {
            // UpdateNames follows the resize so newly added rows get the current prefix; the
            // notification is raised only when the count really changes.
            if (this.ChannelList.Count != value)
            {
                UpdateChannelCount(value);
                UpdateNames();
                OnPropertyChanged(nameof(ChannelCount));
            }
        }
    }

    public int UnitId
    {
        get => this.m_UnitId;
        set
        {
            // Runs before the new value is stored, so ChannelOff goes to the old unit;
            // SetRALLEREXIntensities then resends every row on the new unit. For example, going
            // from 3 to 5 turns off unit 3's channels, then sends them to unit 5. Both steps run
            // even when the clamped value equals the current one.
            ClearRALLEREXChannels();
            // MaxRALLEREXUnitId is always 240, so the value is always clamped to 1..240; for example 0
            // becomes 1 and 300 becomes 240.
            var clampedUnitId = (MaxRALLEREXUnitId > 16) ? MathUtils.Clamp(value, 1, 240) : MathUtils.Clamp(value, 1, 16);
            if (SetProperty(ref this.m_UnitId, clampedUnitId))
            {
                UpdateNames();
            }
            SetRALLEREXIntensities();
        }
    }

    public int MaxRALLEREXUnitId => 240;

    public bool IsRALLEREX
    {
        get => this.m_IsRALLEREX;
        set => SetProperty(ref this.m_IsRALLEREX, value);
    }

    public ObservableCollection<NetworkItem> NetworkList => this.m_testConsoleController.NetworkList;

    public ObservableCollection<TestChannelItem> ChannelList => this.m_ChannelList;

    public object? SelectedNetwork
    {
        get => this.m_SelectedNetwork;
        set
        {
            // Runs before the new value is stored, so the rows are switched off on the previously
            // selected network.
            ClearRALLEREXChannels();
            SetProperty(ref this.m_SelectedNetwork, value);

            // Null or any value that is not a NetworkItem clears IsRALLEREX and sends nothing.
            if (value is NetworkItem network)
            {
                this.IsRALLEREX = network.DeviceType == RALLEREXDeviceType.RALLEREX;
                UpdateNames();
                SetRALLEREXIntensities();
            }
            else
            {
                this.IsRALLEREX = false;
            }
        }
    }

    public bool Range100
    {
        get => this.m_Range100;
        set
        {
            SetProperty(ref this.m_Range100, value);
            // Only setting the flag true changes MaxIntensity; clearing it leaves MaxIntensity as
            // it is.
            if (value)
            {
                this.MaxIntensity = 100;
            }
        }
    }

    public bool Range255
    {
        get => this.m_Range255;
        set
        {
            SetProperty(ref this.m_Range255, value);
            if (value)
            {
                this.MaxIntensity = 255;
            }
        }
    }

    public int MaxIntensity
    {
        get => this.m_MaxIntensity;
        set
        {
            // The new maximum is copied to every existing row, and rows added later get it in
            // UpdateChannelCount. Intensities are not resent here, so the new effect applies from
            // the next send.
            if (this.m_MaxIntensity != value)
            {
                this.m_MaxIntensity = value;
                this.m_Effect = this.m_MaxIntensity == 255 ? ChannelEffectEnum.Value : ChannelEffectEnum.Off;

                foreach (var channel in this.ChannelList)
                {
                    channel.MaxIntensity = value;
                }
            }
        }
    }

    public RelayCommand<bool> VisibilityChangedCmd => this.m_VisibilityChangedCmd;

    public RelayCommand AllOnCmd => this.m_AllOnCmd;

    public RelayCommand AllOffCmd => this.m_AllOffCmd;

    #region private methods

    private void AllOn()
    {
        // Through Range100 or Range255 the maximum is 100 or 255, which both fit the byte cast.
        SetAllIntensities((byte)this.MaxIntensity);
    }

    private void AllOff()
    {
        SetAllIntensities(0x00);
    }

    private void VisibilityChanged(bool IsVisible)
    {
        // Showing the view resends every row's current intensity; hiding it sends ChannelOff for
        // every row.
        if (IsVisible)
        {
            SetRALLEREXIntensities();
        }
        else
        {
            ClearRALLEREXChannels();
        }
    }

    private void SetRALLEREXIntensities()
    {
        if (this.SelectedNetwork is not NetworkItem network)
        {
            return;
        }

        // One SetIntensity per row, with the row's current Intensity cast to a byte and the
        // current effect.
        foreach (var channel in this.ChannelList)
        {
            this.m_testConsoleController.SetIntensity(network.DeviceType, network.NetworkNumber, (byte)this.UnitId, channel.ChannelNumber, (byte)channel.Intensity, this.m_Effect);
        }
    }

    private void SetAllIntensities(byte intensity)
    {
        // Sends nothing itself: each Intensity assignment that raises PropertyChanged reaches
        // ChannelPropertyChanged, which sends that one channel.
        foreach (var channel in this.ChannelList)
        {
            channel.Intensity = intensity;
        }
    }

    private void ClearRALLEREXChannels()
    {
        if (this.SelectedNetwork is not NetworkItem network)
        {
            return;
        }

        foreach (var channel in this.ChannelList)
        {
            this.m_testConsoleController.ChannelOff(network.DeviceType, network.NetworkNumber, (byte)this.UnitId, channel.ChannelNumber);
        }
    }

    private void UpdateNames()
    {
        var prefix = string.Empty;
        if (this.SelectedNetwork is NetworkItem network)
        {
            switch (network.DeviceType)
            {
                case RALLEREXDeviceType.RALLEREX:
                    // RALLEREX units are shown with two digits, for example unit 5 becomes "05"; any
                    // other device type leaves the prefix empty.
                    prefix = this.UnitId.ToString("D2");
                    break;
                case RALLEREXDeviceType.Pixel:
                    // Pixel networks show the network number instead; for example, network 2 gives
                    // "Net: 2".
                    prefix = "Net: " + network.NetworkNumber.ToString();
                    break;
            }
        }

        foreach (var channel in this.ChannelList)
        {
            channel.UpdateName(prefix);
        }
    }

    private void UpdateChannelCount(int count)
    {
        if (this.ChannelList.Count == count)
        {
            return;
        }

        var network = this.SelectedNetwork as NetworkItem;
        // Rows leave from the end. The handler is detached first so the removed row can no longer
        // send, and its channel is then switched off if a network is selected.
        while (count < this.ChannelList.Count)
        {
            var index = this.ChannelList.Count - 1;
            var channel = this.ChannelList[index];
            channel.PropertyChanged -= ChannelPropertyChanged;
            this.ChannelList.RemoveAt(index);
            if (null != network)
            {
                this.m_testConsoleController.ChannelOff(network.DeviceType, network.NetworkNumber, (byte)this.UnitId, channel.ChannelNumber);
            }
        }

        while (count > this.ChannelList.Count)
        {
            // New rows are numbered from 1 upward in list order and take the current MaxIntensity.
            // For example, growing from 16 to 18 adds channels 17 and 18. Their intensity is not
            // sent until it changes.
            var channel = new TestChannelItem(this.ChannelList.Count + 1) { MaxIntensity = this.MaxIntensity };
            channel.PropertyChanged += ChannelPropertyChanged;
            this.ChannelList.Add(channel);
        }
    }

    private void ChannelPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (this.SelectedNetwork is not NetworkItem network)
        {
            return;
        }

        // Only Intensity changes are forwarded; other property changes on a row are ignored.
        if (sender is not TestChannelItem channel || e.PropertyName != nameof(channel.Intensity))
        {
            return;
        }

        this.m_testConsoleController.SetIntensity(network.DeviceType, network.NetworkNumber, (byte)this.UnitId, channel.ChannelNumber, (byte)channel.Intensity, this.m_Effect);
    }
    #endregion
}
