/*
 * Wraps a BackgroundTask for display and mirrors its progress reports into two bindable
 * properties. The constructor subscribes to the task's ProgressChanged event and Cleanup
 * unsubscribes, so Cleanup must run when the view model is discarded to detach it from the task.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using ZenriVel.DotNetShared.Threading;
using ZenriVel.UI;
using ZenriVel.UI.Threading;

namespace ZenriVel.Tray
{
    public sealed partial class ObservableBackgroundTaskViewModel : ViewModelBase
    {
        private readonly BackgroundTask _task;

        [ObservableProperty]
        private double _progressPercentComplete;
        [ObservableProperty]
        private string _progressDescription;

        public ObservableBackgroundTaskViewModel(BackgroundTask task)
        {
            _progressDescription = "";
            _task = task;
            _task.TaskProgress.ProgressChanged += OnProgressChanged;
        }

        public BackgroundTask Task => _task;
        public string Title => Task.Title;
        public string Description => Task.Description;

        public override void Cleanup()
        {
            base.Cleanup();
            _task.TaskProgress.ProgressChanged -= OnProgressChanged;
        }

        private void OnProgressChanged(object? sender, BackgroundTaskProgress progress)
        {
            // Both property writes are queued through UIDispatcher at Background priority rather
            // than made in the handler itself, so they change together inside one queued action.
            UIDispatcher.QueueAction(() =>
            {
                ProgressPercentComplete = progress.PercentComplete;
                ProgressDescription = progress.Description;
            }, UIDispatcherPriority.Background);
        }
    }
}
