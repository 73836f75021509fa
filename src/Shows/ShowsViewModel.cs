/*
 * Chooses which of three child view models the shows area displays, following the controller's
 * CreateMode. The children are built once in the constructor and share one IShowsController, so
 * they stay alive and keep their event subscriptions while hidden. The mode is applied at
 * construction and then again on every CreateModeChanged event. The Done commands of the package
 * and backup views set CreateMode back to ShowList.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ZenriVel.UI;
using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Clipboard;
using ZenriVel.UI.Services.Windows;

namespace ZenriVel.Tray.Shows
{
    public partial class ShowsViewModel : ZenriVel.UI.ViewModelBase
    {
        [ObservableProperty]
        private ViewModelBase _currentView;

        private readonly ShowListViewModel _showList;
        private readonly PackageShowViewModel _packageShow;
        private readonly BackupShowViewModel _backupShow;

        public ShowsViewModel(
            IWindowService windowService,
            IAppService appService,
            IClipboardService clipboardService,
            Sequences.ISequenceMetaProvider sequenceMetaProvider,
            IShowsController showsController,
            Networks.INetworksController networksController,
            PlayerLib.IPlaybackFileService playbackFileService)
        {
            _showList = new ShowListViewModel(windowService, appService, clipboardService,
                showsController, networksController);
            _packageShow = new PackageShowViewModel(showsController);
            _backupShow = new BackupShowViewModel(showsController);

            // Applies the mode that is current at construction, because relying on the event alone
            // would leave CurrentView unset until the first change.
            SetCurrentView(showsController.CreateMode);
            showsController.CreateModeChanged += OnCreateModeChanged;
        }

        public ShowListViewModel ShowList => _showList;
        public PackageShowViewModel PackageShow => _packageShow;
        public BackupShowViewModel BackupShow => _backupShow;


        private void OnCreateModeChanged(object? sender, CreateMode mode)
        {
            SetCurrentView(mode);
        }

        private void SetCurrentView(CreateMode mode)
        {
            switch (mode)
            {
                case CreateMode.PackageShow:
                    CurrentView = PackageShow;
                    break;
                case CreateMode.BackupShow:
                    CurrentView = BackupShow;
                    break;
                // Any mode other than PackageShow or BackupShow, including ShowList, falls back to
                // the show list.
                default:
                    CurrentView = ShowList;
                    break;
            }
        }
    }
}
