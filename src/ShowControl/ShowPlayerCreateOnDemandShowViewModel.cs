using System;
using System.IO;
using System.Linq;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.UI;
using ZenriVel.UI.Properties;
using ZenriVel.UI.Services.Files;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.ShowControl
{
    /// <summary>
    ///     View model for the dialog used to create the on demand show
    /// </summary>
    public sealed class ShowPlayerCreateOnDemandShowViewModel : ViewModelBase, IWindowAwareViewModel
    {
        private readonly IWindowService m_windowService;

        private string m_showFilepath;

        private bool m_hasStart;

        private DateTime m_startTime;

        private bool m_hasEnd;

        private DateTime m_endTime;

        private bool m_isImmediately;

        private bool m_isNext;

        private readonly RelayCommand m_browseForShowFileCmd;

        private readonly RelayCommand m_okCmd;

        private readonly RelayCommand m_cancelCmd;

        /// <summary>
        ///     Initializes a new instance of the <see cref="ShowPlayerCreateOnDemandShowViewModel" /> class
        /// </summary>
        /// <param name="windowService">window service</param>
        public ShowPlayerCreateOnDemandShowViewModel(IWindowService windowService)
        {
            // Play next is the default; IsPlayImmediately starts false, so the two flags are
            // already opposite without running either setter.
            m_isNext = true;
            m_windowService = windowService;
            m_browseForShowFileCmd = new RelayCommand(BrowseForShowFileExecute);
            m_okCmd = new RelayCommand(OKExecute, OKCanExecute);
            m_cancelCmd = new RelayCommand(CancelExecute);
        }

        /// <summary>
        ///     Gets or sets the filepath to the show file
        /// </summary>
        public string ShowFilepath
        {
            get => m_showFilepath;
            set
            {
                // OK is enabled only while a path is set, so its CanExecute must be re-queried
                // whenever the path really changes.
                if (SetProperty(ref m_showFilepath, value))
                {
                    OKCmd.NotifyCanExecuteChanged();
                }
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether the show has a start time
        /// </summary>
        public bool HasStartTime
        {
            get => m_hasStart;
            set => SetProperty(ref m_hasStart, value);
        }

        /// <summary>
        ///     Gets or sets the start time to show the show
        /// </summary>
        public DateTime StartTime
        {
            get => m_startTime;
            set => SetProperty(ref m_startTime, value);
        }

        /// <summary>
        ///     Gets or sets a value indicating whether the show has an end time
        /// </summary>
        public bool HasEndTime
        {
            get => m_hasEnd;
            set => SetProperty(ref m_hasEnd, value);
        }

        /// <summary>
        ///     Gets or sets the end time of the show
        /// </summary>
        public DateTime EndTime
        {
            get => m_endTime;
            set => SetProperty(ref m_endTime, value);
        }

        /// <summary>
        ///     Gets or sets a value indicating whether to play immediately (true) or next (false)
        /// </summary>
        public bool IsPlayImmediately
        {
            get => m_isImmediately;
            set
            {
                // The two flags are kept opposite. The recursion stops because the second
                // SetProperty finds the value unchanged and returns false, so setting one flag to
                // true clears the other.
                if (SetProperty(ref m_isImmediately, value))
                {
                    IsPlayNext = !value;
                }
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether to play next (true) or immediately (false)
        /// </summary>
        public bool IsPlayNext
        {
            get => m_isNext;
            set
            {
                // Mirror of IsPlayImmediately; setting this to false turns play immediately on.
                if (SetProperty(ref m_isNext, value))
                {
                    IsPlayImmediately = !value;
                }
            }
        }

        /// <summary>
        ///     Gets the command used to browse for the show file
        /// </summary>
        public RelayCommand BrowseForShowFileCmd => m_browseForShowFileCmd;

        /// <summary>
        ///     Gets the command used to confirm the dialog
        /// </summary>
        public RelayCommand OKCmd => m_okCmd;

        /// <summary>
        ///     Gets the command used to cancel the dialog
        /// </summary>
        public RelayCommand CancelCmd => m_cancelCmd;

        /// <summary>
        ///     Gets the title of the window
        /// </summary>
        public string WindowTitle => Resources.CreateShowOnDemandTitle;

        /// <summary>
        ///     Checks that the show file exists and closes the dialog
        /// </summary>
        private void OKExecute()
        {
            // CanExecute only checks that the path is non-empty, so the file can still be missing
            // or have been removed since it was chosen. The dialog stays open and shows the bad
            // path as the message.
            if (string.IsNullOrEmpty(ShowFilepath) || !File.Exists(ShowFilepath))
            {
                m_windowService.ShowMessageBox(new MessageBoxOptions
                {
                    Image = MessageBoxImage.Error,
                    Buttons = MessageBoxButton.OK,
                    Caption = Resources.FileNotFoundErrorCaption,
                    Message = ShowFilepath,
                    DefaultResult = MessageBoxResult.OK
                });
                return;
            }

            m_windowService.CloseDialog(this, true);
        }

        /// <summary>
        ///     Checks if the <see cref="OKCmd" /> command can execute
        /// </summary>
        /// <returns>true if the command can execute; otherwise false</returns>
        private bool OKCanExecute()
        {
            // The existence check is deferred to OKExecute, so no disk access happens on every
            // path edit.
            return !string.IsNullOrEmpty(ShowFilepath);
        }

        /// <summary>
        ///     Displays a file open dialog to allow the user to select a show file
        /// </summary>
        private void BrowseForShowFileExecute()
        {
            // An empty result or a null first entry leaves the current path unchanged, so
            // cancelling the file dialog keeps the previous choice.
            string selectedFile = m_windowService.OpenFileDialog(false, ShowFilepath).FirstOrDefault();
            if (selectedFile != null)
            {
                ShowFilepath = selectedFile;
            }
        }

        /// <summary>
        ///     Confirms that the window can close
        /// </summary>
        /// <returns>true if it is okay to close</returns>
        public bool CanCloseWindow() => true;

        /// <summary>
        ///     closes the dialog with a cancel
        /// </summary>
        private void CancelExecute()
        {
            m_windowService.CloseDialog(this, false);
        }
    }
}
