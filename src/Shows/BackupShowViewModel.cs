/*
 * Drives the backup screen for one show. The controller's BackupStatusChanged event supplies the
 * show and its status, and the Done command sets the controller's CreateMode back to ShowList.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using System.Collections.ObjectModel;

namespace ZenriVel.Tray.Shows
{
    public partial class BackupShowViewModel : ZenriVel.UI.ViewModelBase
    {
        private readonly IShowsController _showsController;

        [NotifyPropertyChangedFor(nameof(ShowTitle))]
        [ObservableProperty]
        private Show? _show;

        /// <summary>
        /// Done is disabled while IsProcessing is true, and the command's CanExecute is re-queried
        /// whenever the flag changes.
        /// </summary>
        [NotifyCanExecuteChangedFor(nameof(DoneCommand))]
        [ObservableProperty]
        private bool _isProcessing;

        public BackupShowViewModel(IShowsController showsController)
        {
            _showsController = showsController;
            showsController.BackupStatusChanged += OnBackupStatusChanged;
        }

        /// <summary>
        /// With no show yet this yields "Show: " followed by an empty name.
        /// </summary>
        public string ShowTitle => "Show: " + (Show?.Name ?? string.Empty);

        public ObservableCollection<string> BackupMessages => _showsController.BackupMessages;


        [RelayCommand(CanExecute = nameof(DoneCanExecute))]
        private void Done()
        {
            _showsController.CreateMode = CreateMode.ShowList;
        }

        private bool DoneCanExecute() => !IsProcessing;

        private void OnBackupStatusChanged(object? sender, EventArgsProcessingShow e)
        {
            Show = e.Show;
            // Any status other than Processing clears the flag and so enables Done.
            IsProcessing = e.Status == ProcessStatus.Processing;
        }
    }
}
