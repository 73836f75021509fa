using ZenriVel.DotNetShared;
using ZenriVel.DotNetShared.Activation;
using ZenriVel.Tray.ControllerSetup;
using ZenriVel.Tray.Networks;
using ZenriVel.Tray.SDCards;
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

    public INetworksController NetworksController { get; private init; }

    public ISettingsController SettingsController { get; private init; }

    public ISequencesController SequencesController { get; private init; }

    public IShowsController ShowsController { get; private init; }

    public IShowPlayerController ShowPlayerController { get; private init; }

    public IControllerSetupController SetupController { get; private init; }

    public ITestConsoleController TestConsoleController { get; private init; }

    public ISDCardsController SDCardsController { get; private init; }

    public ILicenseController LicenseController { get; private init; }

    /// <summary>The program's licence state.</summary>
    public RALLEREXActivation RALLEREXActivation { get; private init; }

    /// <summary>The app service; the program sets it once the controllers exist.</summary>
    public IAppService AppService { get; set; }

    public ICommunicationLog CommunicationLog { get; private init; }

    public IOutputPortControl Outputs { get; private init; }

    /// <summary>
    /// Creates every controller (each loads its stored state) and reports the progress.
    /// </summary>
    /// <param name="cancellationToken">Stops the start.</param>
    /// <param name="traySettings">The program's settings.</param>
    /// <param name="mediaPlayer">The player of musical sequences' media.</param>
    /// <param name="versionString">The program's version text.</param>
    /// <param name="progress">Receives the progress reports.</param>
    public static Task<BootstrapController> CreateAsync(CancellationToken cancellationToken,
        JsonSettingsManager<TraySettings> traySettings, IRallerexMediaPlayer mediaPlayer, string versionString,
        IProgress<BootstrapProgress> progress)
    {
        // The controller classes come with the next issue.
        throw new NotImplementedException("The controllers are not written yet.");
    }

    public void HardwareUtilityRequestControl() => Outputs.PauseSerialOutput();

    public void HardwareUtilityReleaseControl() => Outputs.ResumeSerialOutput();

    /// <summary>
    /// Disposes the controllers in the reverse order of their creation. Every controller is
    /// disposed even when one fails; the failures are thrown together at the end. A second call
    /// does nothing.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (Interlocked.Exchange(ref _disposed, 1) != 0)
            return;

        object?[] created =
        {
            LicenseController, SettingsController, NetworksController, SequencesController, ShowsController,
            ShowPlayerController, SetupController, TestConsoleController, SDCardsController, Outputs, CommunicationLog,
        };
        var errors = new List<Exception>();
        foreach (var item in Enumerable.Reverse(created).Distinct())
        {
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
        }
        if (errors.Count > 0)
            throw new AggregateException("Disposing the controllers failed.", errors);
    }
}
