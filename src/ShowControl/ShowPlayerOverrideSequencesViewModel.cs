/*
 * Shows the controller's scheduled show overrides and lets the user add, edit, remove and play
 * them. The add, edit and remove commands never touch the Overrides list themselves: they pass a
 * built ScheduledShowOverride or an Id to the controller, and the list is changed by the handlers
 * of the controller's added, updated and removed events. The constructor hooks those events and
 * loads the current overrides. Cleanup unhooks them and empties the list, and it must run before
 * the instance is dropped so the controller stops calling it.
 */
using CommunityToolkit.Mvvm.Input;
using ZenriVel.PlayerLib;
using ZenriVel.Tray.Models;
using ZenriVel.UI;
using ZenriVel.UI.Services.Windows;
using System.Collections.ObjectModel;
using System.IO;

namespace ZenriVel.Tray.ShowControl;

public sealed class ShowPlayerOverrideSequencesViewModel : ViewModelBase
{
    private readonly IWindowService _windowService;
    private readonly IShowPlayerController _showPlayerCtrl;
    private readonly ObservableCollection<ScheduledShowOverride> _overrides;
    private readonly RelayCommand _addCmd;
    private readonly RelayCommand<ScheduledShowOverride> _editCmd;
    private readonly RelayCommand<ScheduledShowOverride> _removeCmd;
    private readonly RelayCommand<ScheduledShowOverride> _playCmd;

    public ShowPlayerOverrideSequencesViewModel(IWindowService windowService, IShowPlayerController showPlayerController)
    {
        _overrides = new ObservableCollection<ScheduledShowOverride>();
        _windowService = windowService;
        _showPlayerCtrl = showPlayerController;
        _addCmd = new RelayCommand(HandleAddClicked);
        _editCmd = new RelayCommand<ScheduledShowOverride>(HandleEditClicked);
        _removeCmd = new RelayCommand<ScheduledShowOverride>(HandleRemoveClicked);
        _playCmd = new RelayCommand<ScheduledShowOverride>(HandlePlayClicked);

        // Handlers are attached before the snapshot is read, and the snapshot is then appended in
        // the order GetShowOverrides returns it.
        ShowPlayerCtrl.ScheduledShowOverridesAdded += PlayerCtrl_ScheduledShowOverridesAdded;
        ShowPlayerCtrl.ScheduledShowOverridesUpdated += PlayerCtrl_ScheduledShowOverridesUpdated;
        ShowPlayerCtrl.ScheduledShowOverridesRemoved += PlayerCtrl_ScheduledShowOverridesRemoved;
        AddOverrides(ShowPlayerCtrl.GetShowOverrides());
    }

    private IWindowService WindowService => _windowService;
    private IShowPlayerController ShowPlayerCtrl => _showPlayerCtrl;

    public ObservableCollection<ScheduledShowOverride> Overrides => _overrides;
    public RelayCommand AddCmd => _addCmd;
    public RelayCommand<ScheduledShowOverride> EditCmd => _editCmd;
    public RelayCommand<ScheduledShowOverride> RemoveCmd => _removeCmd;
    public RelayCommand<ScheduledShowOverride> PlayCmd => _playCmd;

    public override void Cleanup()
    {
        base.Cleanup();
        ShowPlayerCtrl.ScheduledShowOverridesAdded -= PlayerCtrl_ScheduledShowOverridesAdded;
        ShowPlayerCtrl.ScheduledShowOverridesUpdated -= PlayerCtrl_ScheduledShowOverridesUpdated;
        ShowPlayerCtrl.ScheduledShowOverridesRemoved -= PlayerCtrl_ScheduledShowOverridesRemoved;
        // A copy is passed because RemoveOverrides removes from Overrides while it iterates its
        // argument, and iterating the live collection would throw once it is modified.
        RemoveOverrides(Overrides.ToList());
    }
    
    private void HandleAddClicked()
    {
        var vm = new ShowPlayerEditOverrideSequenceViewModel(WindowService);
        // ShowDialog returns a nullable bool and only true goes on; false or null leaves
        // everything unchanged.
        if (WindowService.ShowDialog(vm) == true)
        {
            // protect against potential null
            if (!string.IsNullOrEmpty(vm.SequenceFilepath))
            {
                var type = vm.IsPlayNext ? OverrideType.PlayNext : OverrideType.PlayNow;
                // The display name is the file name without folder or extension, for example
                // shows/Intro.fseq gives Intro.
                var filename = Path.GetFileNameWithoutExtension(vm.SequenceFilepath);
                // Only the path and name come from the dialog; the other arguments are fixed, and
                // the new override holds exactly one sequence.
                var seq = new OverrideSequence(Guid.NewGuid(), filename, vm.SequenceFilepath, true, 1, 1, default, default);
                var sequences = new List<OverrideSequence>() {
                    seq
                };
                // create a new item
                var showOverride = new ScheduledShowOverride(Guid.NewGuid(), vm.Name, type, sequences);
                // The list is not changed here; the new item reaches Overrides through the
                // controller's added or updated event.
                ShowPlayerCtrl.AddOrUpdateShowOverride(showOverride);
            }
        }

    }

    private void HandleEditClicked(ScheduledShowOverride? item)
    {
        if (item is null)
        {
            return;
        }

        // Only the first sequence's path is shown in the dialog, so editing an override that has
        // several sequences replaces them all with that single one.
        var vm = new ShowPlayerEditOverrideSequenceViewModel(WindowService)
        {
            // find the first sequence and set the vm sequence filepath
            SequenceFilepath = item.Sequences.FirstOrDefault()?.Filepath,
            IsPlayNext = item.Type == OverrideType.PlayNext
        };
        if (WindowService.ShowDialog(vm) == true)
        {
            // protect against potential null
            if (!string.IsNullOrEmpty(vm.SequenceFilepath))
            {
                var type = vm.IsPlayNext ? OverrideType.PlayNext : OverrideType.PlayNow;
                var filename = Path.GetFileNameWithoutExtension(vm.SequenceFilepath);
                var seq = new OverrideSequence(Guid.NewGuid(), filename, vm.SequenceFilepath, true, 1, 1, default, default);
                var sequences = new List<OverrideSequence>() {
                    seq
                };

                // update the item
                var showOverride = new ScheduledShowOverride(item.Id, vm.Name, type, sequences);
                ShowPlayerCtrl.AddOrUpdateShowOverride(showOverride);
            }
        }
    }

    private void HandleRemoveClicked(ScheduledShowOverride? item)
    {
        if (item is null)
        {
            return;
        }

        // Removal goes through the controller by Id; the row disappears when the removed event
        // reaches the handler below.
        ShowPlayerCtrl.RemoveShowOverrides(new [] { item.Id });
    }

    private void HandlePlayClicked(ScheduledShowOverride? item)
    {
        if (item is null)
        {
            return;
        }

        // Each stored sequence becomes one PlayOptions, passing on its run, repeat, mark and
        // lights-off values and leaving both pause modes as they are.
        var playOptions = item.Sequences.Select(os => {
            var seqOptions = new SequenceOptions(os.Filepath, Path.GetFileNameWithoutExtension(os.Filepath), PlaySource.ShowOverride);
            var startOptions = new PlayStartOptions(PlayPauseMode.AsIs);
            var runOptions = new PlayRunOptions(os.RunTimes, os.RepeatTimes, os.MarkIn, os.MarkOut);
            var endOptions = new PlayEndOptions(PlayPauseMode.AsIs, os.LightsOffAtEnd);
            return new PlayOptions(seqOptions, startOptions, runOptions, endOptions);
        }).ToArray();

        // PlayNow hands the options straight to Play; PlayNext puts them at the top of the queue
        // instead.
        if (item.Type == OverrideType.PlayNow)
        {
            ShowPlayerCtrl.Play(playOptions);
        }
        else
        {
            ShowPlayerCtrl.Add(playOptions, QueueLocation.AtTop);
        }
        
    }

    private void PlayerCtrl_ScheduledShowOverridesRemoved(object? sender, ScheduledShowOverrideChangedEventArgs e)
    {
        RemoveOverrides(e.Overrides);
    }

    private void PlayerCtrl_ScheduledShowOverridesUpdated(object? sender, ScheduledShowOverrideChangedEventArgs e)
    {
        foreach (var override_ in e.Overrides)
        {
            // Entries are matched by Id, not by reference, so a new instance with the same Id
            // replaces the old one.
            var existing = Overrides.FirstOrDefault(s => s.Id == override_.Id);
            if (existing != null)
            {
                // preserve the list order when replacing
                var index = Overrides.IndexOf(existing);
                Overrides.Remove(existing);
                Overrides.Insert(index, override_);
            }
            else
            {
                // hopefully an event won't happen this scenario
                Overrides.Add(override_);
            }
        }
    }

    private void PlayerCtrl_ScheduledShowOverridesAdded(object? sender, ScheduledShowOverrideChangedEventArgs e)
    {
        AddOverrides(e.Overrides);
    }

    private void AddOverrides(IEnumerable<ScheduledShowOverride> items)
    {
        foreach (var item in items)
        {
            Overrides.Add(item);
        }
    }

    private void RemoveOverrides(IEnumerable<ScheduledShowOverride> items)
    {
        foreach (var item in items)
        {
            // Ids that are not in the list are skipped, so removing an unknown or already removed
            // override does nothing.
            var existing = Overrides.FirstOrDefault(x => x.Id == item.Id);
            if (existing != null)
            {
                Overrides.Remove(existing);
            }
        }
    }
}
