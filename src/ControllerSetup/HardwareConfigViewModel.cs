/*
 * Edits the unit ID of a hardware device in the controller setup screen and shows each outcome in
 * a message box. PopulateData starts from the constructor and runs for the object's whole life. It
 * polls the shared setup mode every 10 ms and loads the device name, unit ID and network index
 * from HardwareUtility.ConfigInfo each time HardwareConfig mode is entered. ChangeUnitId checks
 * the typed hex ID and asks HardwareUtility to apply it. On success it updates UnitId. Cancel only
 * switches the setup mode, and the polling loop picks that change up.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.ControllerSetup
{

    public partial class HardwareConfigViewModel : ViewModelBase
    {
        /// <summary>
        /// Shared setup mode: PopulateData reads it to decide when to reload, and Cancel writes it.
        /// </summary>
        private readonly IControllerSetupController _setupController;
        private readonly IWindowService _windowService;
        private readonly IAppService _appService;

        #region Observable Properties

        /// <summary>
        /// Supplies the ConfigInfo array read by PopulateData and carries out the unit ID change
        /// itself.
        /// </summary>
        [ObservableProperty]
        private HardwareUtilityViewModel hardwareUtility;

        [ObservableProperty]
        private string networkIndex;

        [ObservableProperty]
        private string deviceName;

        [ObservableProperty]
        private string unitId;

        /// <summary>
        /// Text typed by the user, read as a hexadecimal number.
        /// </summary>
        [ObservableProperty]
        private string newUnitId;

        #endregion Observable Properties

        #region Commands

        /// <summary>
        /// Returns true only when the device reports "SUCCESS". Every other path, including
        /// exceptions, shows a message and returns false.
        /// </summary>
        [RelayCommand]
        private async Task<bool> ChangeUnitId()
        {
            bool status;
            try
            {
                // A null or non-hex value falls through to the else branch, which picks the
                // matching error message.
                if (NewUnitId != "" && int.TryParse(NewUnitId, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out _))
                {
                    // Both sides are parsed as hex, so "0A" and "A" name the same unit.
                    if (int.Parse(UnitId, NumberStyles.HexNumber, CultureInfo.InvariantCulture) == int.Parse(NewUnitId, NumberStyles.HexNumber, CultureInfo.InvariantCulture))
                    {
                        // Returns before contacting the device, so an unchanged ID is never sent.
                        _windowService.ShowMessageBox(new MessageBoxOptions() { Caption = ZenriVel.UI.Properties.Resources.HardwareUtility, Message = $"Unit Id {NewUnitId} already changed." });
                        return false;
                    }
                    // The current UnitId is passed as the old ID, so it must still hold the value
                    // loaded from ConfigInfo.
                    string result = await HardwareUtility.ChangeUnitId(NetworkIndex, UnitId, NewUnitId, HardwareUtility.RefreshCount);
                    if (result == "SUCCESS")
                    {
                        // Normalises the ID for display: "a" becomes "A" and then "0A". Longer
                        // values such as "1f" only become "1F".
                        NewUnitId = NewUnitId.ToUpper();
                        if (NewUnitId.Length < 2) NewUnitId = $"0{NewUnitId}";
                        // Built before UnitId is overwritten, so the message shows the old ID next
                        // to the new one.
                        string message = $"Unit Id {UnitId}  successfully changed to {NewUnitId}" ;
                        UnitId = NewUnitId;
                        _windowService.ShowMessageBox(new MessageBoxOptions() { Caption = ZenriVel.UI.Properties.Resources.HardwareUtility, Message = message});
                        return true;
                    }
                    else
                    {
                        // Any result other than "SUCCESS" is shown as the message text, and the
                        // method then returns false.
                        _windowService.ShowMessageBox(new MessageBoxOptions() { Caption = ZenriVel.UI.Properties.Resources.HardwareUtility, Message = result });
                    }
                }
                else
                {
                    if (NewUnitId == "")
                    {
                        _windowService.ShowMessageBox(new MessageBoxOptions() { Caption = ZenriVel.UI.Properties.Resources.HardwareUtility, Message = "New Unit ID cannot be empty." });
                    }
                    else if (!int.TryParse(NewUnitId, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out _))
                    {
                        _windowService.ShowMessageBox(new MessageBoxOptions() { Caption = ZenriVel.UI.Properties.Resources.HardwareUtility, Message = $"Invalid Unit ID number {NewUnitId}." });
                    }
                    else
                    {
                        _windowService.ShowMessageBox(new MessageBoxOptions() { Caption = ZenriVel.UI.Properties.Resources.HardwareUtility, Message = $"Unknown error changing unit id" });
                    }
                }
                status = false;
            }
            catch (Exception e)
            {
                // The error is shown, and the change reported as failed.
                _windowService.ShowMessageBox(new MessageBoxOptions() { Caption = ZenriVel.UI.Properties.Resources.HardwareUtility, Message = e.Message });
                status = false;
            }
            return status;
        }

        [RelayCommand]
        private void Cancel()
        {
            // PopulateData sees this mode change on its next poll and clears its loaded flag, so
            // fields are read again on the next entry to HardwareConfig.
            _setupController.SetupMode = ControllerSetupMode.ViewInformation;
        }

        #endregion Commands


        public HardwareConfigViewModel(IWindowService windowService,IAppService appService,IControllerSetupController setupController,HardwareUtilityViewModel hardwareUtility)
        {
             // Sets the backing fields directly, so no property-change notifications fire during
             // construction.
             this.networkIndex = "";
             this.deviceName = "";
             this.unitId = "";
             this.newUnitId = "";
             _windowService = windowService;
             _appService = appService;
             _setupController = setupController;
            HardwareUtility = hardwareUtility;
            // Not awaited: the loop runs in the background from its first await onward.
            PopulateData();
        }
        private async void PopulateData()
        {
            while (true)
            {
                bool viewMode = false;
                bool inited = false;
                // Never exits. Each pass checks the mode, loads the data at most once per entry
                // into HardwareConfig, and then waits.
                do
                {
                    if(_setupController.SetupMode==ControllerSetupMode.HardwareConfig)
                    {
                        viewMode = true;
                    }
                    else
                    {
                        viewMode = false;
                        // Resetting here makes the next entry into HardwareConfig reload the
                        // values from ConfigInfo.
                        inited = false;
                    }
                    if(viewMode)
                    {
                        if (!inited)
                        {
                            // Fixed positions in ConfigInfo: 0 is the device name, 2 is the unit
                            // ID and 7 is the network index.
                            DeviceName = HardwareUtility.ConfigInfo[0];
                            UnitId = HardwareUtility.ConfigInfo[2];
                            NetworkIndex = HardwareUtility.ConfigInfo[7];
                            inited = true;                     
                        }
                    }
                    // Yields for 10 ms between polls, so the loop does not block the caller's
                    // thread.
                    await Task.Delay(10);
                }
                while (true);
            }
        }
    }
}
