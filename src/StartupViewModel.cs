/*
 * Drives the startup screen. BootstrapAsync creates the BootstrapController from the tray
 * settings, the media player and the app version string, and mirrors its progress reports into two
 * bindable properties. Reports are pushed onto the UI thread through UIDispatcher.SendAction, and
 * the percentage can only grow, so an out-of-order report never moves the bar back.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ZenriVel.DotNetShared;
using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Threading;

namespace ZenriVel.Tray
{
    /// <summary>
    /// Class StartupViewModel.
    /// Implements the <see cref="ViewModelBase" />
    /// </summary>
    /// <seealso cref="ViewModelBase" />
    public sealed class StartupViewModel : ViewModelBase
    {
        private readonly IAppService _appService;
        private readonly IRallerexMediaPlayer _mediaPlayer;
        private readonly JsonSettingsManager<TraySettings> _traySettings;
        private double _progressCompletedPercentage;
        private string _progressMessage = string.Empty;

        public StartupViewModel(IAppService appService, IRallerexMediaPlayer mediaPlayer, JsonSettingsManager<TraySettings> traySettings) : base()
        {
            _appService = appService;
            _mediaPlayer = mediaPlayer;
            _traySettings = traySettings;
        }

        /// <summary>
        /// Gets or sets the progress completed percentage.
        /// </summary>
        public double ProgressCompletedPercentage
        {
            get => _progressCompletedPercentage;
            // Math.Max keeps the larger value: at 40, a report of 30 leaves 40 and a report of 55
            // sets 55. Values are not capped at 100.
            set => SetProperty(ref _progressCompletedPercentage, Math.Max(_progressCompletedPercentage, value));
        }

        /// <summary>
        /// Gets or sets the progress message.
        /// </summary>
        public string ProgressMessage
        {
            get => _progressMessage;
            set => SetProperty(ref _progressMessage, value);
        }

        /// <summary>
        /// Bootstraps the asynchronous.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>BootstrapController.</returns>
        public async Task<BootstrapController> BootstrapAsync(CancellationToken cancellationToken)
        {
            var progress = new Progress<BootstrapProgress>();
            progress.ProgressChanged += (_, p) =>
            {
                UIDispatcher.SendAction(() =>
                {
                    ProgressCompletedPercentage = p.CompletedPercentage;
                    ProgressMessage = p.Message;
                });
            };
            // Cancellation is handled by CreateAsync. Any exception or cancellation propagates
            // from here, so the final 100 is skipped and no controller is returned.
            var result = await BootstrapController.CreateAsync(cancellationToken, _traySettings, _mediaPlayer, _appService.VersionString, 
                progress).ConfigureAwait(false);
            // Forces the bar to full even if the last report stopped short of 100.
            ProgressCompletedPercentage = 100;
            return result;
        }
    }
}
