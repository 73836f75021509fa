/*
 * Backs a dialog that displays a device name and a two-digit unit ID. Its only command, Cancel,
 * closes the dialog through the window service with a false result. CanCloseWindow always allows
 * the window to close.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.ControllerSetup
{
    public sealed class HardwareConfigViewModelAlt : ZenriVel.UI.ViewModelBase, IWindowAwareViewModel
    {
        private readonly IWindowService _windowService;
        private readonly WindowOptions _windowOptions;
        private readonly RelayCommand _cancelCmd;
        private string _deviceName;
        private string _unitId;
        private string _windowTitle;

        public HardwareConfigViewModelAlt(IWindowService windowService, string deviceName, int unitId)
        {
            _windowTitle = "";
            _windowService = windowService;
            // Window options are created once here and returned unchanged by the WindowOptions
            // property.
            _windowOptions = WindowOptions.CreateAutoSizedDialog(null,null,600);
            DeviceName = deviceName;
            // Pads single-digit decimal IDs: 7 becomes "07", while 12 stays "12".
            if(unitId<=9)
            {
                UnitId = "0" + unitId.ToString();
            }
            else
            {
                UnitId = unitId.ToString();
            }
            _cancelCmd = new RelayCommand(Cancel);
        }
        public WindowOptions WindowOptions => _windowOptions;

        public RelayCommand CancelCmd=>_cancelCmd;
        /// <summary>
        /// Plain setters raise no change notification, so the values are only meant to be set
        /// before the view binds.
        /// </summary>
        public string DeviceName
        {
            get => _deviceName;
            set => _deviceName = value;
        }

        public string UnitId
        {
            get => _unitId;
            set => _unitId = value;
        }

        public string WindowTitle
        {
            get => _windowTitle;
            // Uses SetProperty, so WindowTitle raises a change notification, unlike DeviceName and
            // UnitId.
            private set => SetProperty(ref _windowTitle, value);
        }
        private void Cancel()
        {
            // Passes false as the dialog result, marking the dialog as cancelled.
            _windowService.CloseDialog(this, false);
        }

        public bool CanCloseWindow()
        {
            return true;
        }
    }
}
