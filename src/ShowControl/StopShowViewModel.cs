using ZenriVel.UI.Services.Windows;
using ZenriVel.UI.Properties;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.ComponentModel;

namespace ZenriVel.Tray.ShowControl
{
    /// <summary>
    /// This class is the view model for stopping a show
    /// </summary>
    public sealed partial class StopShowViewModel : ZenriVel.UI.ViewModelBase, IWindowAwareViewModel
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="windowService">The window service to use</param>
        public StopShowViewModel(IWindowService windowService)
        {
            // The dialog opens with "stop after song" chosen; the two flags are not kept exclusive
            // here, so the view must pair them as radio buttons.
            isStopImmediate = false;
            isStopAfterSong = true;

            // The bool passed to CloseDialog is the dialog result, so callers read true as OK and
            // false as Cancel.
            okCmd = new RelayCommand(() => windowService.CloseDialog(this, true));
            cancelCmd = new RelayCommand(() => windowService.CloseDialog(this, false));
        }

        /// <summary>
        /// The window title
        /// </summary>
        public string WindowTitle { get => Resources.StopShowWindowTitle; }

        /// <summary>
        /// The okay button command
        /// </summary>
        public RelayCommand OKCmd { get => okCmd; }
        private readonly RelayCommand okCmd;

        /// <summary>
        /// The cancel command
        /// </summary>
        public RelayCommand CancelCmd { get => cancelCmd; }
        private readonly RelayCommand cancelCmd;

        /// <summary>
        /// Confirms that we can close the window
        /// </summary>
        /// <returns>True if the window can close</returns>
        public bool CanCloseWindow() => true;

        /// <summary>
        /// Indicates if we should stop immediately
        /// </summary>
        [ObservableProperty]
        private bool isStopImmediate;

        /// <summary>
        /// Indicates if we should stop after a song
        /// </summary>
        [ObservableProperty]
        private bool isStopAfterSong;
    }
}
