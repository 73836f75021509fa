using System.ComponentModel;
using Microsoft.Extensions.Logging;
using ZenriVel.DotNetShared;
using ZenriVel.Tray.Stubs;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Threading;

namespace ZenriVel.Tray;

/// <summary>
/// The program's start: loads the settings, bootstraps the controllers, shows the main window in
/// the console window layer, and closes everything at quit.
/// </summary>
public static class Program
{
    // The serial ports stand-in provides the ports before anything opens one (tests touch Program too).
    static Program() => SerialDevices.Install();

    /// <summary>The settings file in the data folder.</summary>
    public static string SettingsFilePath => Path.Combine(RALLEREXPath.GetDirectory(PathIds.Settings), "TraySettings.json");

    /// <summary>Runs the program, or only the device stand-in when asked for (<c>--device-standin ADDRESS</c>).</summary>
    public static int Main(string[] args) => ControllerDeviceStandIn.RunFromArgs(args) ? 0 : Run();

    /// <summary>
    /// Runs the program with the console window layer reading commands from <paramref name="input"/>
    /// and printing to <paramref name="output"/> (both default to the console). Returns the exit code.
    /// </summary>
    public static int Run(TextReader? input = null, TextWriter? output = null)
    {
        var traySettings = new JsonSettingsManager<TraySettings>(SettingsFilePath);
        traySettings.Load();

        var clipboard = new ConsoleClipboard();
        var windowService = new ConsoleWindowService(clipboard, input, output);
        var appService = new AppService(windowService);
        var mediaPlayer = new ClockMediaPlayer();
        output = windowService.Output;
        output.WriteLine($"{appService.ProductName} {appService.VersionString}, data folder {RALLEREXPath.DataFolder}");
        using var activationServer = StartActivationServer(traySettings.Settings.ActivationServerUrl, output);

        var startup = new StartupViewModel(appService, mediaPlayer, traySettings);
        startup.PropertyChanged += PrintProgress(output, "startup", () => (startup.ProgressCompletedPercentage, startup.ProgressMessage));
        var bootstrap = windowService.RunTask(() => startup.BootstrapAsync(CancellationToken.None));
        bootstrap.AppService = appService;
        appService.Bootstrap = bootstrap;

        var main = new MainViewModel(bootstrap, windowService, appService, clipboard);
        // Returns after quit (the registered closing checks agreed) or at the end of input.
        windowService.RunMainWindow(main, page: main.InitialMenuItem);

        var shutdown = new ShutdownViewModel(LogUtils.Instance.LogFactory?.CreateLogger<ShutdownViewModel>(), bootstrap);
        shutdown.PropertyChanged += PrintProgress(output, "shutdown", () => (shutdown.ProgressCompletedPercentage, shutdown.ProgressMessage));
        windowService.RunTask(shutdown.CleanupBootstrapAsync);
        // The UI thread ends here.
        UIDispatcher.Dispatcher = null;
        output.WriteLine("[exit]");
        return 0;
    }

    // The activation server's stand-in answers at the configured address when that is this machine.
    private static ActivationServerStandIn? StartActivationServer(string url, TextWriter output)
    {
        if (!Uri.TryCreate(url, UriKind.Absolute, out var uri) || !uri.IsLoopback)
            return null;
        try
        {
            return ActivationServerStandIn.Start(uri.Port);
        }
        catch (System.Net.Sockets.SocketException e)
        {
            output.WriteLine($"[activation server] not started at {url}: {e.Message}");
            return null;
        }
    }

    // Prints each new progress message once, with the percentage reached.
    private static PropertyChangedEventHandler PrintProgress(TextWriter output, string what, Func<(double Percent, string Message)> read)
    {
        var last = string.Empty;
        return (_, e) =>
        {
            if (e.PropertyName != "ProgressMessage")
                return;
            var (percent, message) = read();
            if (message.Length == 0 || message == last)
                return;
            last = message;
            output.WriteLine($"[{what}] {percent,3:0}% {message}");
        };
    }
}
