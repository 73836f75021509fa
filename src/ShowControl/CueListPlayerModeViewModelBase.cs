namespace ZenriVel.Tray.ShowControl;

/// <summary>
/// The base class for classes that implement cue list player modes (i.e. non-live non-timecode modes)
/// </summary>
public abstract class CueListPlayerModeViewModelBase : PlayerModeViewModelBase
{
    /// <summary>
    /// Derived modes call this; it adds no setup of its own.
    /// </summary>
    protected CueListPlayerModeViewModelBase()
    {
    }
}
