using CommunityToolkit.Mvvm.Input;
using ZenriVel.UI;
using System.Collections.Generic;
using System.Linq;

namespace ZenriVel.Tray.Shows
{
    /// <summary>
    /// Represents the ViewModel for editing the schedule of a RALLEREX <see cref="Show"/>.
    /// </summary>
    public sealed class EditShowScheduleViewModel : ViewModelBase
    {
        /// <summary>
        /// <see cref="IShowsController"/> instance used by this view model.
        /// </summary>
        private readonly IShowsController _showsController;

        /// <summary>
        /// The <see cref="Show"/> instanced managed by this ViewModel.
        /// </summary>
        private readonly Show _showInstance;

        /// <summary>
        /// Gets a <see cref="RelayCommand"/> used to add a schedule entry.
        /// </summary>
        private readonly RelayCommand _addScheduleEntryCmd;

        /// <summary>
        /// Gets a <see cref="RelayCommand"/> used to add a schedule entry with days of the week already selected.
        /// </summary>
        private readonly RelayCommand _addWeekdaysEntryCmd;

        /// <summary>
        /// Gets a <see cref="RelayCommand"/> used to add a schedule entry with weekends already selected.
        /// </summary>
        private readonly RelayCommand _addWeekendEntryCmd;

        /// <summary>
        /// Gets a <see cref="RelayCommand"/> used to remove a schedule entry.
        /// </summary>
        private readonly RelayCommand<ShowScheduleEntry> _removeScheduleEntryCmd;

        /// <summary>
        /// Gets a <see cref="RelayCommand"/> used to remove all schedule entries.
        /// </summary>
        private readonly RelayCommand _removeAllScheduleEntriesCmd;

        /// <summary>
        /// Initializes a new instance of the <see cref="EditShowScheduleViewModel" /> class.
        /// </summary>
        /// <param name="showsController"><see cref="IShowsController"/> to use with this view model.</param>
        /// <param name="show">The show to edit (changed in place).</param>
        public EditShowScheduleViewModel(IShowsController showsController, Show show)
        {
            _showsController = showsController;
            _showInstance = show;

            _addScheduleEntryCmd = new RelayCommand(this.AddScheduleEntryExec);
            _addWeekdaysEntryCmd = new RelayCommand(this.AddWeekdaysEntryExec);
            _addWeekendEntryCmd = new RelayCommand(this.AddWeekendEntryExec);
            _removeScheduleEntryCmd = new RelayCommand<ShowScheduleEntry>(this.RemoveScheduleEntryExec, this.RemoveScheduleEntryCanExec);
            _removeAllScheduleEntriesCmd = new RelayCommand(this.RemoveAllScheduleEntriesExec, this.RemoveAllScheduleEntriesCanExec);
        }

        /// <summary>
        /// Gets the <see cref="IShowsController"/> used by this view model.
        /// </summary>
        private IShowsController Controller => _showsController;

        /// <summary>
        /// Gets the <see cref="Show"/> instance that the view should act upon.
        /// </summary>
        public Show Show => _showInstance;

        /// <summary>
        /// Gets a <see cref="RelayCommand"/> used to add a schedule entry.
        /// </summary>
        public RelayCommand AddScheduleEntryCmd => _addScheduleEntryCmd;

        /// <summary>
        /// Gets a <see cref="RelayCommand"/> used to add a schedule entry with days of the week already selected.
        /// </summary>
        public RelayCommand AddWeekdaysEntryCmd => _addWeekdaysEntryCmd;

        /// <summary>
        /// Gets a <see cref="RelayCommand"/> used to add a schedule entry with weekends already selected.
        /// </summary>
        public RelayCommand AddWeekendEntryCmd => _addWeekendEntryCmd;

        /// <summary>
        /// Gets a <see cref="RelayCommand"/> used to remove a schedule entry.
        /// </summary>
        public RelayCommand<ShowScheduleEntry> RemoveScheduleEntryCmd => _removeScheduleEntryCmd;

        /// <summary>
        /// Gets a <see cref="RelayCommand"/> used to remove all schedule entries.
        /// </summary>
        public RelayCommand RemoveAllScheduleEntriesCmd => _removeAllScheduleEntriesCmd;

        /// <summary>
        /// Gets a flag to indicate whether or not the controller allows calendar schedules to be used for shows.
        /// </summary>
        public bool AreCalendarSchedulesAllowed => this.Controller.AreCalendarSchedulesAllowed;

        /// <summary>
        /// Executed when the <see cref="AddScheduleEntryCmd"/> is executed.
        /// </summary>
        private void AddScheduleEntryExec()
        {
            // The show's schedule collection is not observed here. RemoveAll's CanExecute depends
            // on its count, so every mutation in this class raises the notification itself.
            var entry = ShowScheduleEntry.CreateDefault();
            this.Show.ScheduleEntries.Add(entry);
            _removeAllScheduleEntriesCmd.NotifyCanExecuteChanged();
        }

        /// <summary>
        /// Executed when the <see cref="AddWeekdaysEntryCmd"/> is executed.
        /// </summary>
        private void AddWeekdaysEntryExec()
        {
            // This uses the weekday preset from ShowScheduleEntry, then raises the notification
            // for the same count-dependent reason as a plain add.
            var entry = ShowScheduleEntry.CreateDefaultWeekdays();
            this.Show.ScheduleEntries.Add(entry);
            _removeAllScheduleEntriesCmd.NotifyCanExecuteChanged();
        }

        /// <summary>
        /// Executed when the <see cref="AddWeekendEntryCmd"/> is executed.
        /// </summary>
        private void AddWeekendEntryExec()
        {
            // This uses the weekend preset, then raises the notification so RemoveAll becomes
            // available.
            var entry = ShowScheduleEntry.CreateDefaultWeekend();
            this.Show.ScheduleEntries.Add(entry);
            _removeAllScheduleEntriesCmd.NotifyCanExecuteChanged();
        }

        /// <summary>
        /// Executed when the <see cref="RemoveScheduleEntryCmd"/> is executed.
        /// </summary>
        /// <param name="entry">The schedule entry to remove.</param>
        private void RemoveScheduleEntryExec(ShowScheduleEntry? entry)
        {
            // This repeats the CanExecute null check, because Execute can be invoked directly
            // without it.
            if (entry != null)
            {
                RemoveEntryCore(entry);
            }
        }

        /// <summary>
        /// Executed to check whether the <see cref="RemoveScheduleEntryCmd"/> can execute.
        /// </summary>
        /// <param name="entry">The schedule entry to remove.</param>
        /// <returns>True if the command can execute; otherwise false.</returns>
        private bool RemoveScheduleEntryCanExec(ShowScheduleEntry? entry)
        {
            // Only a null entry is rejected; an entry that is not in the collection still enables
            // the command.
            return entry != null;
        }

        /// <summary>
        /// Executed when the <see cref="RemoveAllScheduleEntriesCmd"/> is executed.
        /// </summary>
        private void RemoveAllScheduleEntriesExec()
        {
            // This empties every entry at once; the notification then disables the command itself,
            // since the count is now 0.
            this.Show.ScheduleEntries.Clear();
            _removeAllScheduleEntriesCmd.NotifyCanExecuteChanged();
        }

        /// <summary>
        /// Executed to check whether the <see cref="RemoveAllScheduleEntriesCmd"/> can execute.
        /// </summary>
        /// <returns>True if the command can execute; otherwise false.</returns>
        private bool RemoveAllScheduleEntriesCanExec()
        {
            // This count is only re-read when a method in this class raises
            // NotifyCanExecuteChanged, so a change made elsewhere is not reflected until then.
            return this.Show.ScheduleEntries.Count > 0;
        }

        /// <summary>
        /// Removes a schedule entry from the collection.
        /// </summary>
        /// <param name="entry">The schedule entry to be removed.</param>
        private void RemoveEntryCore(ShowScheduleEntry entry)
        {
            // Removing an entry that is not present does nothing, but the notification is still
            // raised.
            this.Show.ScheduleEntries.Remove(entry);
            _removeAllScheduleEntriesCmd.NotifyCanExecuteChanged();
        }
    }
}
