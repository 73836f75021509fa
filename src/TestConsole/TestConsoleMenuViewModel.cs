/*
 * Groups the three test-console pages. The constructor builds the channel, pixel and preview view
 * models once, passes each the same window service, app service and controller, and exposes them
 * through read-only properties. The channel and pixel view models each select the first network as
 * they are built, so both may send their initial intensities during this constructor.
 */
using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.TestConsole;
public sealed class TestConsoleMenuViewModel : ViewModelBase
{
    #region private varaibles

    private readonly TestConsoleChannelViewModel m_TestChannels;
    private readonly TestConsolePixelViewModel m_TestPixels;
    private readonly TestConsolePreviewViewModel m_TestPreview;
    #endregion

    public TestConsoleMenuViewModel(IWindowService windowService, IAppService appService, ITestConsoleController testConsoleController)
    {
        this.m_TestChannels = new TestConsoleChannelViewModel(windowService, appService, testConsoleController);
        this.m_TestPixels = new TestConsolePixelViewModel(windowService, appService, testConsoleController);
        this.m_TestPreview = new TestConsolePreviewViewModel(windowService, appService, testConsoleController);
    }

    public TestConsoleChannelViewModel TestChannels => this.m_TestChannels;

    public TestConsolePixelViewModel TestPixels => this.m_TestPixels;

    public TestConsolePreviewViewModel TestPreview => this.m_TestPreview;
}
