using ZenriVel.DotNetShared;
using ZenriVel.DotNetShared.Activation;
using ZenriVel.PlayerLib.Comm;
using ZenriVel.Tray.License;
using ZenriVel.Tray.ControllerSetup;
using ZenriVel.Tray.Networks;
using ZenriVel.Tray.SDCards;
using ZenriVel.Tray.ShowControl;
using ZenriVel.Tray.Sequences;
using ZenriVel.Tray.Settings;
using ZenriVel.Tray.Shows;
using ZenriVel.Tray.TestConsole;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Licensing;

namespace ZenriVel.Tray;

/// <summary>
/// Creates the program's controllers at start, hands them to the pages, and disposes them at the
/// end.
/// </summary>
public sealed class BootstrapController : IBootstrapController, IAsyncDisposable
{
    private int _disposed;

    private BootstrapController()
    {
    }

    public INetworksController NetworksController { get; private set; }

    public ISettingsController SettingsController { get; private set; }

    public ISequencesController SequencesController { get; private set; }

    public IShowsController ShowsController { get; private set; }

    public IShowPlayerController ShowPlayerController { get; private set; }

    public IControllerSetupController SetupController { get; private set; }

    public ITestConsoleController TestConsoleController { get; private set; }

    public ISDCardsController SDCardsController { get; private set; }

    public ILicenseController LicenseController { get; private set; }

    /// <summary>The program's licence state.</summary>
    public RALLEREXActivation RALLEREXActivation { get; private set; }

    /// <summary>The app service; the program sets it once the controllers exist.</summary>
    public IAppService AppService { get; set; }

    public ICommunicationLog CommunicationLog { get; private set; }

    /// <summary>The output layer the test console and the player share.</summary>
    public Outputs Outputs { get; private set; }

    IOutputPortControl IBootstrapController.Outputs => Outputs;

    /// <summary>The program's settings (saved with <c>TraySettings.Save()</c>).</summary>
    public JsonSettingsManager<TraySettings> TraySettings { get; private set; }

    /// <summary>The player of musical sequences' media.</summary>
    public IRallerexMediaPlayer MediaPlayer { get; private set; }

    /// <summary>The program's version text.</summary>
    public string VersionString { get; private set; } = string.Empty;

    /// <summary>
    /// Creates every controller (each loads its stored state) and reports the progress.
    /// </summary>
    /// <param name="cancellationToken">Stops the start.</param>
    /// <param name="traySettings">The program's settings.</param>
    /// <param name="mediaPlayer">The player of musical sequences' media.</param>
    /// <param name="versionString">The program's version text.</param>
    /// <param name="progress">Receives the progress reports.</param>
    public static async Task<BootstrapController> CreateAsync(CancellationToken cancellationToken,
        JsonSettingsManager<TraySettings> traySettings, IRallerexMediaPlayer mediaPlayer, string versionString,
        IProgress<BootstrapProgress> progress)
    {
        ArgumentNullException.ThrowIfNull(traySettings);
        ArgumentNullException.ThrowIfNull(mediaPlayer);
        var bootstrap = new BootstrapController
        {
            TraySettings = traySettings,
            MediaPlayer = mediaPlayer,
            VersionString = versionString ?? string.Empty,
            CommunicationLog = new CommunicationLog(),
            RALLEREXActivation = RALLEREXActivation.Instance,
        };
        // Each step may use only what the steps before it created.
        var steps = new (string Message, Action Create)[]
        {
            ("Reading the licence...", () => bootstrap.RALLEREXActivation.Load()),
            ("Starting the licence controller...", () => bootstrap.LicenseController = new LicenseController(bootstrap)),
            ("Reading the settings...", () => bootstrap.SettingsController = new SettingsController(bootstrap)),
            ("Reading the networks...", () => bootstrap.NetworksController = new NetworksController(bootstrap)),
            ("Starting the outputs...", () => bootstrap.Outputs = new Outputs(bootstrap)),
            ("Reading the sequences...", () => bootstrap.SequencesController = new SequencesController(bootstrap)),
            ("Reading the shows...", () => bootstrap.ShowsController = new ShowsController(bootstrap)),
            ("Starting the test console...", () => bootstrap.TestConsoleController = new TestConsoleController(bootstrap)),
            ("Starting the controller setup...", () => bootstrap.SetupController = new ControllerSetupController(bootstrap)),
            ("Starting the show player...", () => bootstrap.ShowPlayerController = new ShowPlayerController(bootstrap)),
            ("Reading the SD cards...", () => bootstrap.SDCardsController = new SDCardsController(bootstrap)),
        };
        try
        {
            for (var i = 0; i < steps.Length; i++)
            {
                cancellationToken.ThrowIfCancellationRequested();
                progress?.Report(new BootstrapProgress(100.0 * i / steps.Length, steps[i].Message));
                steps[i].Create();
                // Lets the caller's thread show the progress between the steps.
                await Task.Yield();
            }
        }
        catch
        {
            // What was created is closed again; the start fails with the first error.
            try { await bootstrap.DisposeAsync().ConfigureAwait(false); }
            catch (AggregateException) { }
            throw;
        }
        progress?.Report(new BootstrapProgress(100, "Ready."));
        return bootstrap;
    }

    public void HardwareUtilityRequestControl() => Outputs.PauseSerialOutput();

    public void HardwareUtilityReleaseControl() => Outputs.ResumeSerialOutput();

    /// <summary>
    /// Disposes the controllers in the reverse order of their creation. Every controller is
    /// disposed even when one fails; the failures are thrown together at the end. A second call
    /// does nothing.
    /// </summary>
    public ValueTask DisposeAsync() => DisposeAsync(null);

    /// <inheritdoc cref="DisposeAsync()"/>
    /// <param name="progress">Receives a report as each one is disposed.</param>
    public async ValueTask DisposeAsync(IProgress<BootstrapProgress>? progress)
    {
        if (Interlocked.Exchange(ref _disposed, 1) != 0)
            return;

        object?[] created =
        {
            CommunicationLog, LicenseController, SettingsController, NetworksController, Outputs, SequencesController,
            ShowsController, TestConsoleController, SetupController, ShowPlayerController, SDCardsController,
        };
        var errors = new List<Exception>();
        var items = Enumerable.Reverse(created).Where(i => i is not null).Distinct().ToArray();
        for (var i = 0; i < items.Length; i++)
        {
            var item = items[i];
            progress?.Report(new BootstrapProgress(100.0 * i / items.Length, $"Closing {DisplayName(item!)}..."));
            try
            {
                switch (item)
                {
                    case IAsyncDisposable asyncDisposable:
                        await asyncDisposable.DisposeAsync().ConfigureAwait(false);
                        break;
                    case IDisposable disposable:
                        disposable.Dispose();
                        break;
                }
            }
            catch (Exception e)
            {
                errors.Add(e);
            }
            // Lets the caller's thread show the progress between the steps.
            await Task.Yield();
        }
        progress?.Report(new BootstrapProgress(100, "Closed."));
        if (errors.Count > 0)
            throw new AggregateException("Disposing the controllers failed.", errors);
    }

    // "NetworksController" -> "networks controller".
    private static string DisplayName(object item) =>
        System.Text.RegularExpressions.Regex.Replace(item.GetType().Name, "(?<=[a-z])(?=[A-Z])", " ").ToLowerInvariant();
}
