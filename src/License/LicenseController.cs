using Microsoft.Extensions.Logging;
using ZenriVel.DotNetShared;
using ZenriVel.DotNetShared.Activation;
using ZenriVel.UI.Services.Licensing;

namespace ZenriVel.Tray.License;

/// <summary>
/// The licence page's controller: the licence state, the store address and a logger.
/// </summary>
public sealed class LicenseController : ILicenseController
{
    public LicenseController(BootstrapController bootstrap)
    {
        RALLEREXActivation = bootstrap.RALLEREXActivation;
        ActivationInet.ServerUrl = bootstrap.TraySettings.Settings.ActivationServerUrl;
        Logger = LogUtils.Instance.LogFactory?.CreateLogger<LicenseController>();
    }

    /// <inheritdoc/>
    public ILORActivation RALLEREXActivation { get; }

    /// <inheritdoc/>
    public string RALLEREXStoreUrl => StoreUrl;

    /// <summary>Address of the online store.</summary>
    public const string StoreUrl = "https://store.zenrivel.example/rallerex";

    /// <inheritdoc/>
    public ILogger? Logger { get; }
}
