using Res = ZenriVel.UI.Properties.Resources;

namespace ZenriVel.Tray.AppConfig.WindowsViewModels;

/// <summary>
/// Strings the SD-card writer reads under this name; each one is an entry of <see cref="Res"/>.
/// </summary>
public static class Resource
{
    /// <summary>Status after a write that reported errors.</summary>
    public static string CheckErrorsSD => Res.CheckErrorsSD;
}
