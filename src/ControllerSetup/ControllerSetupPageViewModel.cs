/*
 * Builds a single ControllerViewModel from the window, app and setup-controller services and
 * exposes it as ControllerSetupContent, the content this page binds to.
 */
using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Windows;
using CommunityToolkit.Mvvm.ComponentModel;

namespace ZenriVel.Tray.ControllerSetup;

public sealed class ControllerSetupPageViewModel : ViewModelBase
{
    private readonly ControllerViewModel _controllerSetup;

    public ControllerSetupPageViewModel(
        IWindowService windowService,
        IAppService appService,
        IControllerSetupController setupController)
    {
        _controllerSetup = new ControllerViewModel(windowService, appService, setupController);
    }

    public ControllerViewModel ControllerSetupContent => _controllerSetup;
}
