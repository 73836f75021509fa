/*
 * Builds the tray window's top-level view model. From one BootstrapController it creates nine page
 * view models, each given the window service, the controller it drives and, where the page needs
 * them, the app and clipboard services. All pages are created eagerly in the constructor, so the
 * bootstrap controller and its sub-controllers must already exist when this object is constructed.
 * The starting menu index is chosen once, from the activation's demo mode.
 */
using ZenriVel.Tray.ControllerSetup;
using ZenriVel.Tray.License;
using ZenriVel.Tray.Networks;
using ZenriVel.Tray.SDCards;
using ZenriVel.Tray.Sequences;
using ZenriVel.Tray.Settings;
using ZenriVel.Tray.ShowControl;
using ZenriVel.Tray.Shows;
using ZenriVel.Tray.TestConsole;
using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Clipboard;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray
{
    public class MainViewModel : ViewModelBase
    {
        private readonly IWindowService _WindowService;
        /// <summary>
        /// Exposes the same instance whose sub-controllers are passed to the pages below, so
        /// anything reading it sees the controllers the pages act on.
        /// </summary>
        public BootstrapController BootstrapController { get; }

        public int InitialMenuItem { get; }
        public TestConsolePageViewModel TestConsolePage { get; }
        public NetworksPageViewModel NetworksPage { get; }
        public SequencesPageViewModel SequencesPage { get; }
        public ShowsPageViewModel ShowsPage { get; }
        public ShowControlPageViewModel ShowControlPage { get; }
        public ControllerSetupPageViewModel ControllerSetupPage { get; }
        public SDCardsPageViewModel SDCardsPage { get; }
        public LicensePageViewModel LicensePage { get; }
        public SettingsPageViewModel SettingsPage { get; }

        public MainViewModel(BootstrapController bootstrapController, IWindowService windowService, IAppService appService, IClipboardService clipboardService)
        {
            BootstrapController = bootstrapController;
            _WindowService = windowService;
            TestConsolePage = new TestConsolePageViewModel(windowService, appService, BootstrapController.TestConsoleController);
            NetworksPage = new NetworksPageViewModel(windowService, appService, BootstrapController.NetworksController, clipboardService);
            SequencesPage = new SequencesPageViewModel(windowService, appService, BootstrapController.SequencesController);
            // The shows page also receives NetworksController, the same instance given to
            // NetworksPage, so both pages work against one network controller.
            ShowsPage = new ShowsPageViewModel(windowService, appService, clipboardService, BootstrapController.ShowsController,
                BootstrapController.NetworksController);
            // Unlike every other page, the show control page is not given the app service.
            ShowControlPage = new ShowControlPageViewModel(windowService, BootstrapController.ShowPlayerController, clipboardService);
            ControllerSetupPage = new ControllerSetupPageViewModel(windowService, appService, BootstrapController.SetupController);
            SDCardsPage = new SDCardsPageViewModel(windowService, appService, clipboardService, BootstrapController.SDCardsController);
            LicensePage = new LicensePageViewModel(windowService, appService, BootstrapController.LicenseController);
            SettingsPage = new SettingsPageViewModel(windowService, appService, BootstrapController.SettingsController, clipboardService);

            // Computed once here and never updated: 7 when the activation reports demo mode,
            // otherwise 0, so a later change of demo mode does not move the start page.
            InitialMenuItem = BootstrapController.RALLEREXActivation.DemoMode ? 7 : 0;
        }
    }
}
