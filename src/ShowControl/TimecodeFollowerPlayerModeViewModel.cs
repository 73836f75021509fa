using ZenriVel.UI.Properties;

namespace ZenriVel.Tray.ShowControl
{
    /// <summary>
    /// The playback mode for timecode follower
    /// </summary>
    public sealed class TimecodeFollowerPlayerModeViewModel : CueListPlayerModeViewModelBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TimecodeFollowerPlayerModeViewModel() 
        { }

        /// <summary>
        /// Name of the view model
        /// </summary>
        public override string Name { get => Resources.TimecodeFollowerPlaybackModeTitle; }

        /// <summary>
        /// The player mode
        /// </summary>
        public override PlayerMode PlayerMode { get => PlayerMode.TimecodeFollower; }
    }
}
