using Microsoft.Extensions.Logging;
using ZenriVel.DotNetShared.Activation;

namespace ZenriVel.UI.Services.Licensing;

/// <summary>
/// What the licence page needs: the licence state, the store address and a logger.
/// </summary>
public interface ILicenseController
{
    /// <summary>The program's licence state.</summary>
    ILORActivation RALLEREXActivation { get; }

    /// <summary>Address of the online store where licences are bought.</summary>
    string RALLEREXStoreUrl { get; }

    /// <summary>Logger for registration problems, if any.</summary>
    ILogger? Logger { get; }
}
