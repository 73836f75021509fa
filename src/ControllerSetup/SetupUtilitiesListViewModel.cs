/*
 * Exposes four commands for the setup utilities list. Three of them hand off to the app service to
 * start an external utility. The fourth switches the shared setup controller into PixieLink
 * configuration mode. All four commands are created once in the constructor and kept in readonly
 * fields. The public Cmd properties return those same instances for binding.
 */
using CommunityToolkit.Mvvm.Input;

using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.ControllerSetup;

public sealed class SetupUtilitiesListViewModel : ViewModelBase
{
    public SetupUtilitiesListViewModel(IWindowService windowService, IAppService appService,
        IControllerSetupController setupController)
    {
        _windowService = windowService;
        _appService = appService;
        _setupController = setupController;
        // Because the commands are built here, each Cmd property returns the same instance on
        // every read.
        OpenHardwareUtilityCommand = new RelayCommand(OpenHardwareUtilityAction);
        OpenServoDogCommand = new RelayCommand(OpenServoDogUtility);
        GotoPixConConfigCommand = new RelayCommand(OpenPixCon16Configurator);
        GotoPixieLinkConfigCommand = new RelayCommand(GotoPixieLinkConfigAction);
    }

    public RelayCommand OpenHardwareUtilCmd => OpenHardwareUtilityCommand;

    public RelayCommand OpenServoDogCmd => OpenServoDogCommand;

    public RelayCommand OpenPixConCmd => GotoPixConConfigCommand;

    public RelayCommand ConfigPixieLinkCmd => GotoPixieLinkConfigCommand;

    private void OpenHardwareUtilityAction() => _appService.StartHardwareUtility();

    private void OpenServoDogUtility() => _appService.StartServoDogUtility();

    private void OpenPixCon16Configurator() => _appService.StartPixCon16Config();

    /// <summary>
    /// Unlike the other actions, this one starts no program; it changes the setup controller's
    /// mode, and the controller decides what that switch leads to.
    /// </summary>
    private void GotoPixieLinkConfigAction() => _setupController.SetupMode = ControllerSetupMode.ConfigPixieLink;

    #region Fields

    private readonly IWindowService _windowService;

    private readonly IAppService _appService;
    private readonly IControllerSetupController _setupController;
    private readonly RelayCommand OpenHardwareUtilityCommand;
    private readonly RelayCommand OpenServoDogCommand;
    private readonly RelayCommand GotoPixConConfigCommand;
    private readonly RelayCommand GotoPixieLinkConfigCommand;

    #endregion
}
