using ZenriVel.UI.Properties;

namespace ZenriVel.Tray.ShowControl
{
    /// <summary>
    /// The view model for timecode leader
    /// </summary>
    public sealed class TimecodeLeaderPlayerModeViewModel : CueListPlayerModeViewModelBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TimecodeLeaderPlayerModeViewModel() 
        { }

        /// <summary>
        /// Name of the view model
        /// </summary>
        public override string Name { get => Resources.TimecodeLeaderPlaybackModeTitle; }

        /// <summary>
        /// The player mode
        /// </summary>
        public override PlayerMode PlayerMode { get => PlayerMode.TimecodeLeader; }
    }
}
