/*
 * Drives the packaging screen for one show. The controller's PackagingStatusChanged event supplies
 * the show and its status, and the Done command sets CreateMode back to ShowList.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;

namespace ZenriVel.Tray.Shows
{
    public partial class PackageShowViewModel : ZenriVel.UI.ViewModelBase
    {
        private readonly IShowsController _showsController;

        [ObservableProperty]
        [NotifyPropertyChangedFor(nameof(ShowTitle))]
        private Show? _show;

        /// <summary>
        /// Each change to IsProcessing raises CanExecuteChanged on DoneCommand, so the button
        /// enables or disables itself with the flag.
        /// </summary>
        [NotifyCanExecuteChangedFor(nameof(DoneCommand))]
        [ObservableProperty]
        private bool _isProcessing;

        public PackageShowViewModel(IShowsController showsController)
        {
            _showsController = showsController;
            showsController.PackagingStatusChanged += OnPackagingStatusChanged;
        }

        public string ShowTitle => "Show: " + (Show?.Name ?? string.Empty);

        /// <summary>
        /// The same collection instance the controller holds is exposed, so messages the controller
        /// adds appear without further wiring here.
        /// </summary>
        public ObservableCollection<string> PackagingMessages => _showsController.PackagingMessages;


        [RelayCommand(CanExecute = nameof(DoneCanExecute))]
        private void Done()
        {
            _showsController.CreateMode = CreateMode.ShowList;
        }

        private bool DoneCanExecute() => !IsProcessing;

        private void OnPackagingStatusChanged(object? sender, EventArgsProcessingShow e)
        {
            Show = e.Show;
            // Only the Processing status blocks Done; every other status allows leaving the
            // screen.
            IsProcessing = e.Status == ProcessStatus.Processing;
        }
    }
}
