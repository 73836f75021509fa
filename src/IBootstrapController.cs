using ZenriVel.DotNetShared.Activation;
using ZenriVel.Tray.Networks;
using ZenriVel.UI.Services.App;

namespace ZenriVel.Tray;

/// <summary>
/// What the hardware utility needs of the running program: the networks, the serial ports and
/// the hand-over of the ports the show uses.
/// </summary>
public interface IBootstrapController
{
    RALLEREXActivation RALLEREXActivation { get; }

    INetworksController NetworksController { get; }

    IAppService AppService { get; }

    ICommunicationLog CommunicationLog { get; }

    IOutputPortControl Outputs { get; }

    /// <summary>Pauses the show's serial output so the hardware utility can use the ports.</summary>
    void HardwareUtilityRequestControl();

    /// <summary>Resumes the show's serial output.</summary>
    void HardwareUtilityReleaseControl();
}
