using Res = ZenriVel.UI.Properties.Resources;

namespace ZenriVel.Tray.AppConfig.WindowsViewModels;

/// <summary>
/// Strings the SD-card writer reads under this name; each one is an entry of <see cref="Res"/>.
/// </summary>
public static class AppStrings
{
    /// <summary>Caption "Error".</summary>
    public static string Error => Res.Error;

    /// <summary>Status after every card was written without errors.</summary>
    public static string SDWrittenSuccessfullyRestart => Res.SDWrittenSuccessfullyRestart;

    /// <summary>Caption of the box shown while a cancelled write stops.</summary>
    public static string QueryAppStatus => Res.QueryAppStatus;

    /// <summary>Message asking the user to wait while a cancelled write stops.</summary>
    public static string MsgWaitCancelWrite => Res.MsgWaitCancelWrite;
}
