/*
 * Exposes two boolean settings, extended logging and recent sequence detail, for binding. Both are
 * read from the controller once, into backing fields, and each setter writes a changed value back.
 * Changes made elsewhere on the controller later are not picked up.
 */
namespace ZenriVel.Tray.Settings
{
    public class MiscSettingsViewModel : ZenriVel.UI.ViewModelBase
    {
        private readonly ISettingsController _settingsController;

        public MiscSettingsViewModel(ISettingsController settingsController)
        {
            _settingsController = settingsController;

            _extendedLogging = settingsController.ExtendedLogging;
            _showRecentSequenceDetail = settingsController.ShowRecentSequenceDetail;
        }

        private bool _extendedLogging;
        public bool ExtendedLogging
        {
            get => _extendedLogging;
            set
            {
                // The controller is written only when SetProperty reports that the value actually
                // changed.
                if (SetProperty(ref _extendedLogging, value))
                    _settingsController.ExtendedLogging = value;
            }
        }

        private bool _showRecentSequenceDetail;
        public bool ShowRecentSequenceDetail
        {
            get => _showRecentSequenceDetail;
            set
            {
                if (SetProperty(ref _showRecentSequenceDetail, value))
                    _settingsController.ShowRecentSequenceDetail = value;
            }
        }
    }
}
