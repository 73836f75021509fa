/*
 * Root of the test-console view models: builds one menu view model from the given services and
 * exposes it read-only. The menu in turn builds the channel, pixel and preview pages.
 */
using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.TestConsole;
public sealed class TestConsolePageViewModel : ViewModelBase
{
    #region private varaibles

    private readonly TestConsoleMenuViewModel m_TestMenu;
    #endregion

    public TestConsolePageViewModel(IWindowService windowService, IAppService appService, ITestConsoleController testConsoleController)
    {
        this.m_TestMenu = new TestConsoleMenuViewModel(windowService, appService, testConsoleController);
    }

    public TestConsoleMenuViewModel TestMenu => this.m_TestMenu;
}
