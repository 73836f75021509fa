namespace ZenriVel.UI.Services.App;

/// <summary>
/// What the sequencer program is started with.
/// </summary>
public class SequencerCmdLineArgs
{
    /// <summary>Sequence files to open for editing.</summary>
    public string[] FilesToEdit { get; set; } = Array.Empty<string>();

    /// <summary>Start with a new animation sequence.</summary>
    public bool NewAnimationSequence { get; set; }

    /// <summary>Start with a new musical sequence.</summary>
    public bool NewMusicalSequence { get; set; }
}
