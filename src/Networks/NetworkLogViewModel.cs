/*
 * Backs the network log window. The log collection is the controller's own instance, so entries
 * the controller adds or clears show in the view. The clear and copy commands delegate to the
 * controller, with copying going through the clipboard service. The window can always be closed.
 */
using CommunityToolkit.Mvvm.Input;
using ZenriVel.Tray.Networks;
using ZenriVel.UI;
using ZenriVel.UI.Services.Clipboard;
using ZenriVel.UI.Services.Windows;
using System.Collections.ObjectModel;

namespace ZenriVel.Tray.Networks
{
    public sealed class NetworkLogViewModel : ViewModelBase, IWindowAwareViewModel
    {
        private readonly INetworksController _networksController;
        private readonly IClipboardService _clipboardService;
        private readonly RelayCommand _clearCmd;
        private readonly RelayCommand _copyCmd;

        public NetworkLogViewModel(INetworksController networksController, IClipboardService clipboardService)
        {
            _networksController = networksController;
            _clipboardService = clipboardService;
            _clearCmd = new RelayCommand(OnClearLog);
            _copyCmd = new RelayCommand(OnCopyLog);
        }

        public string WindowTitle => ZenriVel.UI.Properties.Resources.NetworkLog;
        /// <summary>
        /// Returns the controller's collection itself on every read, not a copy.
        /// </summary>
        public ObservableCollection<LogItem> LogItems => _networksController.LogItems;
        public RelayCommand ClearCmd => _clearCmd;
        public RelayCommand CopyCmd => _copyCmd;

        public bool CanCloseWindow()
        {
            return true;
        }

        private void OnClearLog()
        {
            // Clearing happens in the controller, so the bound collection above reflects it.
            _networksController.ClearLog();
        }

        private void OnCopyLog()
        {
            // The controller builds the text and the clipboard service stores it as Unicode.
            _clipboardService.SetUnicodeText(_networksController.GetFormattedLogText());
        }
    }


}
