/*
 * Presents the test console's preview, prop and intensity choices to a view by reading them from
 * the controller and writing every change back to it. Changes made elsewhere come back through the
 * controller's PropertyChanged event and are routed into the same setters, so both directions
 * share one path. The local backing fields serve only to detect whether a new value differs.
 * Showing the view starts the selected test; hiding it stops testing.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.Preview;
using ZenriVel.UI;
using ZenriVel.UI.Properties;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.TestConsole;

public partial class TestConsolePreviewViewModel : ViewModelBase
{
    private readonly IWindowService _windowService;
    private readonly IAppService _appService;
    private readonly ITestConsoleController testConsoleController;
    private readonly RelayCommand<bool> visibilityChangedCmd;
    /// <summary>
    /// Last value passed through the setter, compared by SetProperty; the getter reads the
    /// controller instead, so this can differ from what the getter returns.
    /// </summary>
    private PreviewClass? selectedPreview;
    private PropClass? selectedProp;
    [ObservablePropertyAttribute] private string? propName;
    [ObservablePropertyAttribute] private string? propStingType;
    [ObservablePropertyAttribute] private string? channelCountString;
    [ObservablePropertyAttribute] private string? startChannelDescription;
    private int intensity;
    private bool isPropSelected;

    public TestConsolePreviewViewModel(IWindowService windowService, IAppService appService,
        ITestConsoleController testConsoleController)
    {
        PropName = string.Empty;
        PropStingType = string.Empty;
        ChannelCountString = string.Empty;
        StartChannelDescription = string.Empty;
        _windowService = windowService;
        _appService = appService;
        this.testConsoleController = testConsoleController;
        // Goes through the property setter, so the controller's test intensity is also set to 100
        // on construction.
        this.Intensity = 100;
        this.visibilityChangedCmd = new RelayCommand<bool>(VisibilityChanged);
        this.testConsoleController.PropertyChanged += this.TestConsoleControllerPropertyChanged;
        // Restores the preview whose id the controller stored earlier; if no preview matches,
        // FirstOrDefault yields null, which equals the null field, so nothing changes.
        if (!string.IsNullOrEmpty(testConsoleController.TestConsolePreviewId))
        {
            SelectedPreview =
                this.PreviewList.FirstOrDefault(p =>
                    p.Id.Equals(testConsoleController.TestConsolePreviewId, StringComparison.Ordinal));
        }
    }

    public RelayCommand<bool> VisibilityChangedCmd => visibilityChangedCmd;

    public ObservableCollection<PreviewClass> PreviewList => testConsoleController.PreviewList;

    public PreviewClass? SelectedPreview
    {
        get => testConsoleController.SelectedPreview;
        set
        {
            // When the controller raises SelectedPreview and the handler sets the same value back,
            // SetProperty returns false because the field already holds it, which ends the round
            // trip.
            if (SetProperty(ref selectedPreview, value))
            {
                this.testConsoleController.SelectedPreview = value;
                // Setting null keeps the previously stored preview id.
                if (value != null)
                {
                    this.testConsoleController.TestConsolePreviewId = value.Id;
                }
            }
        }
    }

    public ObservableCollection<PropClass> PropList => testConsoleController.PropList;

    public ObservableCollection<TestPreviewItem> TestList => testConsoleController.TestList;

    public PropClass? SelectedProp
    {
        get => testConsoleController.SelectedProp;
        set
        {
            // Only a changed value updates the controller and the display strings, so repeated
            // assignments from the controller event do no extra work.
            if (SetProperty(ref selectedProp, value))
            {
                this.testConsoleController.SelectedProp = value;
                IsPropSelected = value is not null;
                if (value is null)
                {
                    PropName = string.Empty;
                    PropStingType = string.Empty;
                    ChannelCountString = string.Empty;
                    StartChannelDescription = string.Empty;
                    // Clearing the prop also stops any running test.
                    this.testConsoleController.StopTesting();
                }
                else
                {
                    PropName = value.Name;
                    PropStingType = value.StringDescription;
                    StartChannelDescription = string.Format(Resources.FirstChannel, value.ChannelInfo.StartChannelDescription);
                    // RGB pixel props are described by node count, for example NodeCount 50
                    // formats with PixelCount; other props use TotalChannels with ChannelCount.
                    ChannelCountString = value.IsRgbPixels ? string.Format(Resources.PixelCount, value.NodeCount) 
                        : string.Format(Resources.ChannelCount, value.TotalChannels);
                }
            }
        }
    }

    public int Intensity
    {
        get => intensity;
        set
        {
            // The controller is updated even when SetProperty reports no change.
            SetProperty(ref intensity, value);
            this.testConsoleController.TestIntensity = value;
        }
    }

    public bool IsPropSelected
    {
        get => isPropSelected;
        set => SetProperty(ref isPropSelected, value);
    }

    private void VisibilityChanged(bool isVisible)
    {
        if (isVisible)
        {
            // Runs the first test item marked selected, passing null when none is.
            this.testConsoleController.RunTest(TestList.FirstOrDefault(t => t.IsSelected));
        }
        else
        {
            this.testConsoleController.StopTesting();
        }
    }

    private void TestConsoleControllerPropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Property names other than these three are ignored.
        switch (e.PropertyName)
        {
            case nameof(ITestConsoleController.TestIntensity):
                Intensity = this.testConsoleController.TestIntensity;
                break;
            case nameof(ITestConsoleController.SelectedProp):
                SelectedProp = testConsoleController.SelectedProp;
                break;
            case nameof(ITestConsoleController.SelectedPreview):
                SelectedPreview = testConsoleController.SelectedPreview;
                break;
        }
    }
}
