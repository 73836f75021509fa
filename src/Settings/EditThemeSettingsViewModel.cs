using ZenriVel.UI.Services.App;
using System.Collections.Generic;
using ZenriVel.UI.Services.Themes;
using System.Linq;

namespace ZenriVel.Tray.Settings
{
    /// <summary>
    /// The view model for editing the theme
    /// </summary>
    public sealed class EditThemeSettingsViewModel : ZenriVel.UI.ViewModelBase
    {
        private readonly IAppService appService;
        private readonly ISettingsController settingsController;
        private readonly ICollection<ITheme> themeList;
        private ITheme selectedItem;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="appService">The app service to use</param>
        /// <param name="settingsController">The controller to use</param>
        public EditThemeSettingsViewModel(IAppService appService, ISettingsController settingsController)
        {
            this.appService = appService;
            this.settingsController = settingsController;

            // Sorted by name and copied into an array, so the list is fixed for the life of the
            // view model and does not follow later theme changes.
            this.themeList = appService.ThemeService.GetAvailableThemes().OrderBy(t => t.Name).ToArray();
            // Assumes the current theme is one of the listed instances; otherwise the combo box
            // may show no selection.
            this.selectedItem = appService.ThemeService.GetCurrentTheme();
        }

        /// <summary>
        /// The item source for a combo box
        /// </summary>
        public ICollection<ITheme> ThemeList { get => themeList; }

        /// <summary>
        /// The selected item
        /// </summary>
        public ITheme SelectedItem
        {
            get => this.selectedItem;
            set
            {
                // Null is ignored, which keeps SelectedItem non-null when a combo box clears its
                // selection; the theme is applied before its name is stored in settings.
                if ((value != null) && SetProperty(ref this.selectedItem, value, "SelectedItem"))
                {
                    this.appService.ThemeService.SetCurrentTheme(value);
                    this.settingsController.ThemeName = value.Name;
                }
            }
        }
    }
}
