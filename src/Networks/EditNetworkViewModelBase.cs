/*
 * Base for dialog view models that edit one network. The dialog edits a deep clone, so the
 * caller's network is untouched until a save. _oldNetwork holds the last saved state for
 * comparison and removal. Saving runs the overridable validation, then the controller save, then
 * closes the dialog with a true result. Any failure shows a message and leaves the dialog open.
 * CanCloseWindow compares the saved and edited states and, when they differ, asks whether to save,
 * discard or cancel.
 */
using CommunityToolkit.Mvvm.Input;
using ZenriVel.Tray.Networks;
using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Windows;
using System;

namespace ZenriVel.Tray.Networks
{
    public abstract class EditNetworkViewModelBase : ViewModelBase, IWindowAwareViewModel
    {
        private string _windowTitle;
        private readonly IWindowService _windowService;
        private readonly IAppService _appService;
        private readonly INetworksController _networksController;
        private NetworkBase _oldNetwork;
        private readonly NetworkBase _network;
        private readonly RelayCommand _saveCmd;
        private readonly RelayCommand _cancelCmd;
        private readonly RelayCommand _removeCmd;

        protected EditNetworkViewModelBase(IWindowService windowService, IAppService appService, INetworksController networksController, NetworkBase network)
        {
            _windowTitle = ZenriVel.UI.Properties.Resources.EditNetwork;
            _windowService = windowService;
            _appService = appService;
            _networksController = networksController;
            // The passed-in instance is kept as the saved state, while the clone below is what
            // bindings modify.
            _oldNetwork = network;
            _network = network.DeepClone();
            _saveCmd = new RelayCommand(OnSave);
            _cancelCmd = new RelayCommand(OnClose);
            _removeCmd = new RelayCommand(OnRemove);
        }

        public string WindowTitle
        {
            get => _windowTitle;
            private set => SetProperty(ref _windowTitle, value);
        }

        public IWindowService WindowService => _windowService;
        public IAppService AppService => _appService;
        public INetworksController NetworksController => _networksController;
        public NetworkBase Network => _network;
        public RelayCommand SaveCmd => _saveCmd;
        public RelayCommand CancelCmd => _cancelCmd;
        public RelayCommand RemoveCmd => _removeCmd;

        /// <summary>
        /// Overrides show their own error message and return false to stop the save.
        /// </summary>
        protected virtual bool VerifyNetworkValuesForSave()
        {
            return true;
        }

        private void OnSave()
        {
            if (!VerifyNetworkValuesForSave())
            {
                return;
            }

            if (!SaveNetwork())
            {
                return;
            }

            _windowService.CloseDialog(this, true);
        }

        private bool SaveNetwork()
        {
            try
            {
                _networksController.SaveNetwork(_network);
                // A fresh clone replaces the snapshot so later edits to _network cannot change it,
                // and CanCloseWindow then sees no pending changes.
                _oldNetwork = _network.DeepClone();
                return true;
            }
            catch (Exception e)
            {
                // Controller errors are shown by their message, and false keeps the dialog open.
                _windowService.ShowMessageBox(new MessageBoxOptions
                {
                    Buttons = MessageBoxButton.OK,
                    Message = e.Message,
                    Image = MessageBoxImage.Error
                });
            }
            return false;
        }

        private void OnClose()
        {
            _windowService.CloseDialog(this, false);
        }

        private void OnRemove()
        {
            // Removes the passed-in or last saved network rather than the edited clone, and does
            // not close the dialog.
            _networksController.RemoveNetworks(_oldNetwork);
        }

        public bool CanCloseWindow()
        {
            // Relies on the networks' Equals to decide whether anything was edited since open or
            // the last save.
            if (Equals(_oldNetwork, Network))
            {
                return true;
            }

            var res = _windowService.ShowMessageBox(new MessageBoxOptions
            {
                Buttons = MessageBoxButton.YesNoCancel,
                Message = ZenriVel.UI.Properties.Resources.NetworkDeviceModifiedWarning,
                Caption = ZenriVel.UI.Properties.Resources.ModifiedChangesMsgBoxTitle,
                DefaultResult = MessageBoxResult.Cancel,
                Image = MessageBoxImage.Warning
            });
            if (res == MessageBoxResult.Cancel)
            {
                return false;
            }
            if (res == MessageBoxResult.Yes)
            {
                // If validation or saving fails, the dialog stays open.
                return VerifyNetworkValuesForSave() && SaveNetwork();
            }
            // Answering No discards the edits: the window closes without saving.
            return true;
        }
    }
}
