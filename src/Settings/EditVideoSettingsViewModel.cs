using ZenriVel.UI.Services.App;
using ZenriVel.UI.Services.Windows;
using ZenriVel.DotNetShared;

namespace ZenriVel.Tray.Settings
{
    /// <summary>
    /// The view model for editing the video settings
    /// </summary>
    public sealed class EditVideoSettingsViewModel : ZenriVel.UI.ViewModelBase
    {
        private readonly IWindowService windowService;
        private readonly IAppService appService;
        private readonly ISettingsController controller;
        private VideoPlaybackOptions videoPlaybackOption;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="windowService">The window service to use</param>
        /// <param name="appService">The app service to use</param>
        /// <param name="controller">The settings controller to use</param>
        public EditVideoSettingsViewModel(IWindowService windowService, IAppService appService, ISettingsController controller)
        {
            this.windowService = windowService;
            this.appService = appService;
            this.controller = controller;

            // Seeded from the controller without going through the setter, so opening the page
            // does not trigger a save.
            this.videoPlaybackOption = controller.VideoPlaybackOption;
        }

        /// <summary>
        /// Indicates if the video settings are editable
        /// </summary>
        public bool IsEditable { get => this.controller.SupportsVideo; }

        /// <summary>
        /// The video playback option
        /// </summary>
        public VideoPlaybackOptions VideoPlaybackOption
        {
            get => this.videoPlaybackOption;
            set
            {
                if (SetProperty(ref this.videoPlaybackOption, value, "VideoPlaybackOption"))
                {
                    this.controller.VideoPlaybackOption = this.videoPlaybackOption;
                    // Each real change is stored and saved.
                    this.controller.Save();
                }
            }
        }


    }
}
