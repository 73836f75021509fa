using System;
using System.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.PlayerLib;
using ZenriVel.UI;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.ShowControl
{
    /// <summary>
    ///     View model for the on demand show control section
    /// </summary>
    public partial class ShowPlayerCurrentShowViewModel : ViewModelBase
    {
        /// <summary>
        ///     The owner window service
        /// </summary>
        private readonly IWindowService m_windowService;

        /// <summary>
        ///     The show player controller that is used to send commands to and respond to events from the show player
        /// </summary>
        private readonly IShowPlayerController m_showPlayerController;

        /// <summary>
        ///     The pending stop option
        /// </summary>
        private StopOption? m_pendingStopOption;

        /// <summary>
        ///     Initializes a new instance of the <see cref="ShowPlayerCurrentShowViewModel" /> class
        /// </summary>
        /// <param name="windowService">window service</param>
        /// <param name="showPlayerController">show player controller</param>
        public ShowPlayerCurrentShowViewModel(IWindowService windowService, IShowPlayerController showPlayerController)
        {
            // The handler is attached to the controller's status for the life of this view model;
            // Cleanup must run to detach it, or the status keeps this object alive.
            m_windowService = windowService;
            m_showPlayerController = showPlayerController;
            PlayerController.Status.PropertyChanged += Status_PropertyChanged;
            OnDemandShowCmd = new RelayCommand(OnDemandShowExecute);
            ExtendShowCmd = new RelayCommand(ExtendShowExecute);
        }

        /// <summary>
        ///     Gets the scheduled show
        /// </summary>
        public IShowPlayerEvent ScheduledShow => ShowPlayerStatus.ScheduledShow;

        /// <summary>
        ///     Gets the on demand show
        /// </summary>
        public IShowPlayerEvent OnDemandShow => ShowPlayerStatus.OnDemandShow;

        /// <summary>
        ///     Gets a value indicating whether there is no active show
        /// </summary>
        public bool NoActiveShow => !HasOnDemandShow && !HasScheduledShow;

        /// <summary>
        ///     Gets a value indicating whether there is a currently scheduled show
        /// </summary>
        public bool HasScheduledShow => !string.IsNullOrEmpty(ShowPlayerStatus.ScheduledShow.Filepath);

        /// <summary>
        ///     Gets a value indicating whether there is a currently active on demand show
        /// </summary>
        public bool HasOnDemandShow => !string.IsNullOrEmpty(ShowPlayerStatus.OnDemandShow.Filepath);

        /// <summary>
        ///     Gets the show player controller
        /// </summary>
        private IShowPlayerController PlayerController => m_showPlayerController;

        /// <summary>
        ///     Gets the status of the show player
        /// </summary>
        private IShowPlayerStatus ShowPlayerStatus => PlayerController.Status;

        /// <summary>
        ///     Gets or sets the pending stop option
        /// </summary>
        public StopOption? PendingStopOption
        {
            get => m_pendingStopOption;
            set => SetProperty(ref m_pendingStopOption, value);
        }

        /// <summary>
        ///     Checks if the show is currently stopped
        /// </summary>
        public bool IsNotStopped => !ShowPlayerStatus.IsStopped;

        /// <summary>
        ///     Gets a value indicating whether the pause button is visible
        /// </summary>
        public bool IsPauseVisible => !ShowPlayerStatus.IsPaused && !ShowPlayerStatus.IsStopped;

        /// <summary>
        ///     Gets a value indicating whether the resume button is visible
        /// </summary>
        public bool IsResumeVisible => ShowPlayerStatus.IsPaused;

        /// <summary>
        ///     Gets the command used to create an on demand show
        /// </summary>
        public RelayCommand OnDemandShowCmd { get; }

        /// <summary>
        ///     Gets the command used to extend the current show
        /// </summary>
        public RelayCommand ExtendShowCmd { get; }

        /// <summary>
        ///     Resumes the currently paused show
        /// </summary>
        [RelayCommand]
        private void ResumeShow()
        {
            PlayerController.Resume();
        }

        /// <summary>
        ///     Pauses the currently playing show immediately
        /// </summary>
        [RelayCommand]
        private void PauseShowImmediately()
        {
            PlayerController.Pause(StopOption.Immediately);
        }

        /// <summary>
        ///     Pauses the currently playing show after the current song
        /// </summary>
        [RelayCommand]
        private void PauseShowAfterSong()
        {
            PlayerController.Pause(StopOption.AfterSong);
        }

        /// <summary>
        ///     Stops the currently playing show immediately
        /// </summary>
        [RelayCommand]
        private void StopShowImmediately()
        {
            PlayerController.Stop(StopOption.Immediately);
        }

        /// <summary>
        ///     Stops the currently playing show after the current song
        /// </summary>
        [RelayCommand]
        private void StopShowAfterSong()
        {
            PlayerController.Stop(StopOption.AfterSong);
        }

        /// <inheritdoc />
        public override void Cleanup()
        {
            base.Cleanup();
            PlayerController.Status.PropertyChanged -= Status_PropertyChanged;
        }

        /// <summary>
        ///     Handles changes to the show player's status
        /// </summary>
        /// <param name="sender">the show player status</param>
        /// <param name="e">change event args</param>
        private void Status_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // The status names are re-raised on this view model because the bindings read the
            // derived properties here, not the status object.
            if (e.PropertyName == nameof(ShowPlayerStatus))
            {
                OnPropertyChanged(nameof(ShowPlayerStatus));
            }

            // A change of StatusChangeNumber is the signal that the show events may have been
            // replaced, so every property built on them is refreshed.
            if (e.PropertyName == nameof(ShowPlayerStatus.StatusChangeNumber))
            {
                OnPropertyChanged(nameof(NoActiveShow));
                OnPropertyChanged(nameof(ScheduledShow));
                OnPropertyChanged(nameof(OnDemandShow));
            }

            switch (e.PropertyName)
            {
                case nameof(ShowPlayerStatus.OnDemandShow):
                case nameof(ShowPlayerStatus.ScheduledShow):
                case nameof(ShowPlayerStatus.PendingStopOption):
                case nameof(ShowPlayerStatus.IsStopped):
                    // The pending stop option is copied from the status when it or a show event changes.
                    PendingStopOption = ShowPlayerStatus.PendingStopOption;
                    // ExtendShowCmd has no CanExecute predicate, so this re-query always reports
                    // true.
                    ExtendShowCmd.NotifyCanExecuteChanged();
                    OnPropertyChanged(nameof(PendingStopOption));
                    OnPropertyChanged(nameof(IsNotStopped));
                    break;
            }

            // Pause and stop state drive the pause and resume buttons and the no-active-show flag.
            // Any other property name ends the handler here.
            switch (e.PropertyName)
            {
                case nameof(ShowPlayerStatus.IsPaused):
                case nameof(ShowPlayerStatus.IsStopped):
                    OnPropertyChanged(nameof(IsResumeVisible));
                    OnPropertyChanged(nameof(IsPauseVisible));
                    OnPropertyChanged(nameof(NoActiveShow));
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        ///     Plays a one off show
        /// </summary>
        private void OnDemandShowExecute()
        {
            var viewModel = new ShowPlayerCreateOnDemandShowViewModel(m_windowService)
                            { ShowFilepath = PlayerController.LastOnDemandShowFilepath };
            if (m_windowService.ShowDialog(viewModel) != true)
            {
                return;
            }

            // A confirmed dialog always has a non-empty path because OK cannot run without one;
            // the null check also covers a dialog closed by other means.
            if (viewModel.ShowFilepath is null)
            {
                return;
            }

            // Start and end are passed as null unless their checkboxes are ticked, so stale time
            // values in the dialog are ignored.
            DateTime? start = viewModel.HasStartTime ? viewModel.StartTime : null;
            DateTime? end = viewModel.HasEndTime ? viewModel.EndTime : null;
            // Play next maps to AfterSong, so the new show waits for the current song to finish.
            var playOption = viewModel.IsPlayImmediately ? StopOption.Immediately : StopOption.AfterSong;
            PlayerController.SetOnDemandShow(playOption, viewModel.ShowFilepath, start, end);
        }

        /// <summary>
        ///     Shows the dialog to extend the show's duration
        /// </summary>
        private void ExtendShowExecute()
        {
            // The dialog is seeded with the active show's current end time.
            var viewModel = new ExtendShowViewModel(m_windowService, ShowPlayerStatus.ActiveShow.EndTime);
            // A cancelled dialog returns false, and a dialog closed without a result may return
            // null; both leave the end time unchanged.
            if (m_windowService.ShowDialog(viewModel) is not true)
            {
                return;
            }

            PlayerController.SetCurrentShowEndTime(viewModel.GetEndTime());
        }
    }
}
