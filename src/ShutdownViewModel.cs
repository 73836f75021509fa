using System;
using System.Threading.Tasks;
using ZenriVel.UI.Threading;
using Microsoft.Extensions.Logging;

namespace ZenriVel.Tray
{
    /// <summary>
    /// Class ShutdownViewModel.
    /// Implements the <see cref="ViewModelBase" />
    /// </summary>
    /// <seealso cref="ViewModelBase" />
    public sealed class ShutdownViewModel : UI.ViewModelBase
    {
        #region Fields

        private readonly ILogger? _logger;
        private readonly BootstrapController _bootstrapController;
        private double _progressCompletedPercentage;
        private string _progressMessage = string.Empty;

        #endregion

        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="ShutdownViewModel"/> class.</summary>
        /// <param name="logger">The logger.</param>
        /// <param name="bootstrapController">The bootstrap controller.</param>
        public ShutdownViewModel(ILogger? logger, BootstrapController bootstrapController)
        {
            _logger = logger;
            _bootstrapController = bootstrapController;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the progress completed percentage.
        /// </summary>
        public double ProgressCompletedPercentage
        {
            get => _progressCompletedPercentage;
            // Math.Max keeps the bar from moving backwards. For example, a report of 40 after 60
            // leaves the value at 60. The value can only rise, so this instance cannot be reused
            // for a second run.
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

        #endregion

        #region Methods

        /// <summary>Cleanups the bootstrap asynchronous.</summary>
        /// <returns>Task.</returns>
        public async Task CleanupBootstrapAsync()
        {
            var progress = new Progress<BootstrapProgress>();
            progress.ProgressChanged += (_, p) =>
            {
                // Progress reports may arrive off the UI thread, so the bound properties are
                // updated through the UI dispatcher.
                UIDispatcher.SendAction(() =>
                {
                    ProgressCompletedPercentage = p.CompletedPercentage;
                    ProgressMessage = p.Message;
                });
            };
            // Shutdown must always finish. A failure while disposing is logged as a warning and
            // not rethrown, so the window can still close.
            try
            {
                await _bootstrapController.DisposeAsync(progress).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                _logger?.LogWarning(e, "Failure in CleanupBootstrapAsync");
            }
            // Runs after ConfigureAwait(false), so this may be off the UI thread. Setting 100
            // marks completion even when disposal failed.
            ProgressCompletedPercentage = 100;
        }

        #endregion
    }
}
