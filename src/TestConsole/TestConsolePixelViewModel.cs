/*
 * Drives the RGB pixel test page. It keeps a list of TestPixelItem rows, each addressing three
 * channels (ChannelR, ChannelG, ChannelB), and forwards every colour intensity change to the test
 * console controller for the selected network and unit, always with effect Off. Changing network
 * or unit first switches off all three channels of every pixel at the old address, then resends
 * them at the new one. Hiding the view or shrinking the list only switches channels off. The
 * selected colour order sets static offsets on TestPixelItem, shared by every pixel item.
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
public sealed class TestConsolePixelViewModel : ViewModelBase
{
    #region private varaibles

    private readonly IWindowService m_windowService;
    private readonly IAppService m_appService;
    private readonly ITestConsoleController m_testConsoleController;

    private int m_UnitId = 1;
    private bool m_IsRALLEREX;

    private readonly ObservableCollection<TestPixelItem> m_PixelList = new();
    private object? m_SelectedNetwork;

    /// <summary>
    /// Same array instance as ColorUtils.RGBColorOrderChoices, not a copy. The constructor reads
    /// element 0, so the array must not be empty.
    /// </summary>
    private readonly string[] m_ColorOrder = ColorUtils.RGBColorOrderChoices;
    private object? m_SelectedColorOrder;

    private readonly RelayCommand<bool> m_VisibilityChangedCmd;
    private readonly RelayCommand m_AllOnCmd;
    private readonly RelayCommand m_AllOffCmd;
    private readonly RelayCommand m_AllRedCmd;
    private readonly RelayCommand m_AllGreenCmd;
    private readonly RelayCommand m_AllBlueCmd;
    #endregion

    public TestConsolePixelViewModel(IWindowService windowService, IAppService appService, ITestConsoleController testConsoleController)
    {
        this.m_windowService = windowService;
        this.m_appService = appService;
        this.m_testConsoleController = testConsoleController;

        // Pixels are created before a network is chosen, so this adds 50 pixels indexed 0 to 49
        // without sending anything; the next line then sends all of them for the first network, if
        // there is one.
        ChangePixelCount(50);

        this.SelectedNetwork = this.NetworkList.FirstOrDefault();

        // Picks the first choice, which sets TestPixelItem's static colour offsets and refreshes
        // the names.
        this.SelectedColorOrder = this.ColorOrder[0];

        this.m_VisibilityChangedCmd = new RelayCommand<bool>(VisibilityChanged);
        this.m_AllOnCmd = new RelayCommand(AllOn);
        this.m_AllOffCmd = new RelayCommand(AllOff);
        this.m_AllRedCmd = new RelayCommand(AllRed);
        this.m_AllGreenCmd = new RelayCommand(AllGreen);
        this.m_AllBlueCmd = new RelayCommand(AllBlue);
    }

    public int PixelCount
    {
        get => this.PixelList.Count;
        set
        {
            // UpdateNames follows so new pixels get the current prefix; nothing is raised when the
            // count is unchanged.
            if (this.PixelList.Count != value)
            {
                ChangePixelCount(value);
                UpdateNames();
                OnPropertyChanged(nameof(PixelCount));
            }
        }
    }

    public int UnitId
    {
        get => this.m_UnitId;
        set
        {
            // Runs before the value is stored, so all three channels of each pixel are switched
            // off on the old unit. SetRALLEREXIntensities then resends them on the new unit, even
            // when the clamped value equals the current one.
            ClearRALLEREXChannels();
            // MaxRALLEREXUnitId is always 240, so the range is always 1..240.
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

    public ObservableCollection<TestPixelItem> PixelList => this.m_PixelList;

    public object? SelectedNetwork
    {
        get => this.m_SelectedNetwork;
        set
        {
            // Switches the pixels off on the previously selected network before the new value is
            // stored.
            ClearRALLEREXChannels();
            SetProperty(ref this.m_SelectedNetwork, value);

            // Null or any non-NetworkItem value clears IsRALLEREX and sends nothing.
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

    public string[] ColorOrder => this.m_ColorOrder;

    public object? SelectedColorOrder
    {
        get => this.m_SelectedColorOrder;
        set
        {
            SetProperty(ref this.m_SelectedColorOrder, value);

            // Each letter's position becomes that colour's offset; for example, "GRB" gives
            // OffsetR 1, OffsetG 0 and OffsetB 2, and a missing letter gives -1. The offsets are
            // static, so they change every TestPixelItem at once. Strings shorter than 3 are
            // stored but change nothing, and this setter sends nothing to the controller.
            if (value is string order && order.Length >= 3)
            {
                TestPixelItem.OffsetR = order.IndexOf('R');
                TestPixelItem.OffsetG = order.IndexOf('G');
                TestPixelItem.OffsetB = order.IndexOf('B');
                UpdateNames();
            }
        }
    }

    public RelayCommand<bool> VisibilityChangedCmd => this.m_VisibilityChangedCmd;

    public RelayCommand AllOnCmd => this.m_AllOnCmd;

    public RelayCommand AllOffCmd => this.m_AllOffCmd;

    public RelayCommand AllRedCmd => this.m_AllRedCmd;

    public RelayCommand AllGreenCmd => this.m_AllGreenCmd;

    public RelayCommand AllBlueCmd => this.m_AllBlueCmd;

    #region private methods

    private void AllOn()
    {
        // All three colours get the shared static TestPixelItem.MaxIntensity, cast to a byte.
        SetAllIntensities((byte)TestPixelItem.MaxIntensity, (byte)TestPixelItem.MaxIntensity, (byte)TestPixelItem.MaxIntensity);
    }

    private void AllOff()
    {
        SetAllIntensities(0x00, 0x00, 0x00);
    }

    private void AllRed()
    {
        // Red only: R at the maximum, G and B at 0. AllGreen and AllBlue follow the same pattern.
        SetAllIntensities((byte)TestPixelItem.MaxIntensity, 0x00, 0x00);
    }

    private void AllGreen()
    {
        SetAllIntensities(0x00, (byte)TestPixelItem.MaxIntensity, 0x00);
    }

    private void AllBlue()
    {
        SetAllIntensities(0x00, 0x00, (byte)TestPixelItem.MaxIntensity);
    }

    private void VisibilityChanged(bool IsVisible)
    {
        // Showing the view resends every pixel; hiding it sends ChannelOff for all three channels
        // of every pixel.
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

        // Three sends per pixel, R then G then B, each with its own channel, its own intensity and
        // effect Off; 50 pixels make 150 calls.
        foreach (var pixel in this.PixelList)
        {
            this.m_testConsoleController.SetIntensity(network.DeviceType, network.NetworkNumber, (byte)this.UnitId, pixel.ChannelR, (byte)pixel.IntensityR, ChannelEffectEnum.Off);
            this.m_testConsoleController.SetIntensity(network.DeviceType, network.NetworkNumber, (byte)this.UnitId, pixel.ChannelG, (byte)pixel.IntensityG, ChannelEffectEnum.Off);
            this.m_testConsoleController.SetIntensity(network.DeviceType, network.NetworkNumber, (byte)this.UnitId, pixel.ChannelB, (byte)pixel.IntensityB, ChannelEffectEnum.Off);
        }
    }

    private void SetAllIntensities(byte red, byte green, byte blue)
    {
        // Sends nothing itself: each colour assignment that raises PropertyChanged reaches
        // PixelPropertyChanged, which sends that one channel, so one pixel may produce up to three
        // sends.
        foreach (var pixel in this.PixelList)
        {
            pixel.IntensityR = red;
            pixel.IntensityG = green;
            pixel.IntensityB = blue;
        }
    }

    private void ClearRALLEREXChannels()
    {
        if (this.SelectedNetwork is not NetworkItem network)
        {
            return;
        }
        foreach (var pixel in this.PixelList)
        {
            this.m_testConsoleController.ChannelOff(network.DeviceType, network.NetworkNumber, (byte)this.UnitId, pixel.ChannelR);
            this.m_testConsoleController.ChannelOff(network.DeviceType, network.NetworkNumber, (byte)this.UnitId, pixel.ChannelG);
            this.m_testConsoleController.ChannelOff(network.DeviceType, network.NetworkNumber, (byte)this.UnitId, pixel.ChannelB);
        }
    }

    private void UpdateNames()
    {
        var prefix = string.Empty;
        if (this.SelectedNetwork is NetworkItem network)
        {
            switch (network.DeviceType)
            {
                // RALLEREX networks prefix names with the unit padded to two digits, Pixel
                // networks with "Net: " and the network number, and any other type with nothing.
                case RALLEREXDeviceType.RALLEREX:
                    prefix = this.UnitId.ToString("D2");
                    break;
                case RALLEREXDeviceType.Pixel:
                    prefix = "Net: " + network.NetworkNumber.ToString();
                    break;
            }
        }

        foreach (var pixel in this.PixelList)
        {
            pixel.UpdateName(prefix);
        }
    }

    private void ChangePixelCount(int count)
    {
        if (this.PixelList.Count == count)
        {
            return;
        }

        var network = this.SelectedNetwork as NetworkItem;
        // Pixels leave from the end. The handler is detached before removal so the removed pixel
        // can no longer send, and its three channels are then switched off if a network is
        // selected.
        while (count < this.PixelList.Count)
        {
            var index = this.PixelList.Count - 1;
            var pixel = this.PixelList[index];
            pixel.PropertyChanged -= PixelPropertyChanged;
            this.PixelList.RemoveAt(index);
            if (null != network)
            {
                this.m_testConsoleController.ChannelOff(network.DeviceType, network.NetworkNumber, (byte)this.UnitId, pixel.ChannelR);
                this.m_testConsoleController.ChannelOff(network.DeviceType, network.NetworkNumber, (byte)this.UnitId, pixel.ChannelG);
                this.m_testConsoleController.ChannelOff(network.DeviceType, network.NetworkNumber, (byte)this.UnitId, pixel.ChannelB);
            }
        }

        while (count > this.PixelList.Count)
        {
            // New pixels take their 0-based list position as index; for example, growing from 50
            // to 52 adds indices 50 and 51. Unlike channel rows, they get no maximum from this
            // class, and nothing is sent until an intensity changes.
            var pixel = new TestPixelItem(this.PixelList.Count);
            pixel.PropertyChanged += PixelPropertyChanged;
            this.PixelList.Add(pixel);
        }
    }

    private void PixelPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (this.SelectedNetwork is not NetworkItem network)
        {
            return;
        }

        if (sender is not TestPixelItem pixel)
        {
            return;
        }

        // Each colour property maps to its own channel, so one change sends one channel, and any
        // other property name is ignored. The effect is always Off here, whereas the channel page
        // follows its range.
        switch (e.PropertyName)
        {
            case nameof(pixel.IntensityR):
                this.m_testConsoleController.SetIntensity(network.DeviceType, network.NetworkNumber, (byte)this.UnitId, pixel.ChannelR, (byte)pixel.IntensityR, ChannelEffectEnum.Off);
                break;
            case nameof(pixel.IntensityG):
                this.m_testConsoleController.SetIntensity(network.DeviceType, network.NetworkNumber, (byte)this.UnitId, pixel.ChannelG, (byte)pixel.IntensityG, ChannelEffectEnum.Off);
                break;
            case nameof(pixel.IntensityB):
                this.m_testConsoleController.SetIntensity(network.DeviceType, network.NetworkNumber, (byte)this.UnitId, pixel.ChannelB, (byte)pixel.IntensityB, ChannelEffectEnum.Off);
                break;
        }
    }
    #endregion
}
