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
    ///     View model for the dialog used to edit the override sequence
    /// </summary>
    public sealed class ShowPlayerEditOverrideSequenceViewModel : ViewModelBase, IWindowAwareViewModel
    {
        private readonly IWindowService m_windowService;

        private readonly RelayCommand m_browseForFileCmd;

        private readonly RelayCommand m_okCmd;

        private readonly RelayCommand m_cancelCmd;

        private string m_sequenceFilepath;

        private bool m_isImmediately;

        private bool m_isNext;

        /// <summary>
        ///     Initializes a new instance of the <see cref="ShowPlayerEditOverrideSequenceViewModel" /> class
        /// </summary>
        /// <param name="windowService">window service</param>
        public ShowPlayerEditOverrideSequenceViewModel(IWindowService windowService)
        {
            // Play next is the default, matching the on demand dialog; the immediate flag starts
            // false, which is already its opposite.
            m_isNext = true;
            m_windowService = windowService;
            m_browseForFileCmd = new RelayCommand(BrowseForFileExecute);
            m_okCmd = new RelayCommand(OKExecute, OKCanExecute);
            m_cancelCmd = new RelayCommand(CancelExecute);
        }

        /// <summary>
        ///     Gets the command used to browse for the sequence file
        /// </summary>
        public RelayCommand BrowseForFileCmd => m_browseForFileCmd;

        /// <summary>
        ///     Gets the command used to confirm the dialog
        /// </summary>
        public RelayCommand OKCmd => m_okCmd;

        /// <summary>
        ///     Gets the command used to cancel the dialog
        /// </summary>
        public RelayCommand CancelCmd => m_cancelCmd;

        /// <summary>
        ///     Gets the file name of the sequence
        /// </summary>
        public string Name
        {
            // The name is the file name without folder or extension, for example C:\seq\intro.fseq
            // gives "intro". An empty or null path gives an empty string.
            get
            {
                if (!string.IsNullOrEmpty(SequenceFilepath))
                {
                    return Path.GetFileNameWithoutExtension(SequenceFilepath);
                }

                return string.Empty;
            }
        }

        /// <summary>
        ///     Gets or sets the filepath to the sequence file
        /// </summary>
        public string SequenceFilepath
        {
            get => m_sequenceFilepath;
            set
            {
                if (SetProperty(ref m_sequenceFilepath, value))
                {
                    // Name is derived from the path, but no change notification is raised for it
                    // here, so only OK is refreshed.
                    OKCmd.NotifyCanExecuteChanged();
                }
            }
        }

        /// <summary>
        ///     Gets or sets a value indicating whether to play immediately (true) or next (false)
        /// </summary>
        public bool IsPlayImmediately
        {
            get => m_isImmediately;
            set
            {
                // The flags stay opposite. The recursion stops once SetProperty sees an unchanged
                // value.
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
                if (SetProperty(ref m_isNext, value))
                {
                    IsPlayImmediately = !value;
                }
            }
        }

        /// <summary>
        ///     Gets the title of the window
        /// </summary>
        public string WindowTitle => Resources.EditOverrideSequence;

        /// <summary>
        ///     Checks that the sequence file exists and closes the dialog
        /// </summary>
        private void OKExecute()
        {
            // CanExecute only guarantees a non-empty path, so existence is checked on confirm. A
            // missing file shows the path in an error box and the dialog stays open.
            if (string.IsNullOrEmpty(SequenceFilepath) || !File.Exists(SequenceFilepath))
            {
                m_windowService.ShowMessageBox(new MessageBoxOptions
                {
                    Image = MessageBoxImage.Error,
                    Buttons = MessageBoxButton.OK,
                    Caption = Resources.FileNotFoundErrorCaption,
                    Message = SequenceFilepath,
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
            return !string.IsNullOrEmpty(SequenceFilepath);
        }

        /// <summary>
        ///     Displays a file open dialog to allow the user to select a sequence file
        /// </summary>
        private void BrowseForFileExecute()
        {
            // If the file dialog returns nothing, the current path is kept.
            string selectedFile = m_windowService.OpenFileDialog(false, SequenceFilepath).FirstOrDefault();
            if (selectedFile != null)
            {
                SequenceFilepath = selectedFile;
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
