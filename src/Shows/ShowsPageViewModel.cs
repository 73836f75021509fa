/*
 * Hosts the shows page by building one ShowListViewModel from the window, app, clipboard, shows
 * and networks services it receives and exposing it as ShowList, with no other state of its own.
 */
using ZenriVel.Tray.Networks;
using ZenriVel.Tray.Shows;
using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Clipboard;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.Shows;

public sealed class ShowsPageViewModel : ViewModelBase
{
    public ShowsPageViewModel(IWindowService windowService, IAppService appService, IClipboardService clipboardService, IShowsController showsController, INetworksController networksController)
    {
        ShowList = new ShowListViewModel(windowService, appService, clipboardService, showsController, networksController);
    }

    public ShowListViewModel ShowList { get; }
}
