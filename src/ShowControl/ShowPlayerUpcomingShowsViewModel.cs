using ZenriVel.UI.Services.Windows;
using ZenriVel.UI;
using CommunityToolkit.Mvvm.Input;
using ZenriVel.PlayerLib;
using System.Collections.ObjectModel;

namespace ZenriVel.Tray.ShowControl;

/// <summary>
/// Lists the controller's upcoming shows and opens a dialog to start one of them on demand.
/// </summary>
public sealed class ShowPlayerUpcomingShowsViewModel : ViewModelBase
{
    private readonly IWindowService _windowService;
    private readonly IShowPlayerController _showPlayerCtrl;
    private readonly RelayCommand<IShowPlayerEvent> _onDemandShowCmd;

    public ShowPlayerUpcomingShowsViewModel(IWindowService windowService, IShowPlayerController showPlayerController)
    {
        _windowService = windowService;
        _showPlayerCtrl = showPlayerController;
        _onDemandShowCmd = new RelayCommand<IShowPlayerEvent>(HandleOndemandShowClicked);
    }

    private IWindowService WindowService => _windowService;
    private IShowPlayerController ShowPlayerCtrl => _showPlayerCtrl;

    public RelayCommand<IShowPlayerEvent> OnDemandShowCmd => _onDemandShowCmd;
    public ReadOnlyObservableCollection<IShowPlayerEvent> UpcomingShows => ShowPlayerCtrl.Status.UpcomingShows;

    private void HandleOndemandShowClicked(IShowPlayerEvent? item)
    {
        if (item is null)
        {
            return;
        }

        var vm = new ShowPlayerCreateOnDemandShowViewModel(WindowService) {
            ShowFilepath = item.Filepath
        };

        // With no end time on the show, the dialog keeps its own default and HasEndTime stays
        // unset.
        if (item.EndTime != null)
        {
            vm.HasEndTime = true;
            // fixup the end date to show a reasonable time to be set if the end date/time is set to any time today
            var now = DateTime.Now;
            var itemEnd = item.EndTime.Value;
            // Example: an end of yesterday 23:00 becomes today 23:00; an end three days ahead at 23:00
            // becomes tomorrow 23:00.
            if (itemEnd.Date <= now.Date)
            {
                // use today's date w/ end time
                vm.EndTime = now.Date.Add(itemEnd.TimeOfDay);
            }
            else
            {
                // reset to tommorow's date w/ endtime
                vm.EndTime = now.Date.AddDays(1).Add(itemEnd.TimeOfDay);
            }
        }

        // use the status to determine if we're currently playing or not, if not playing, set the default to immediately
        vm.IsPlayImmediately = ShowPlayerCtrl.Status.IsStopped;

        // A null path after OK means there is no show to set, so nothing is sent.
        if (WindowService.ShowDialog(vm) == true && vm.ShowFilepath is not null)
        {
            // Start and end are sent only when their boxes are ticked; otherwise null is passed.
            var startTime = vm.HasStartTime == true ? vm.StartTime : (DateTime?)null;
            var endTime = vm.HasEndTime == true ? vm.EndTime : (DateTime?)null;
            var stopOption = vm.IsPlayImmediately == true ? StopOption.Immediately : StopOption.AfterSequence;
            ShowPlayerCtrl.SetOnDemandShow(stopOption, vm.ShowFilepath, startTime, endTime);
        }
    }
}
