namespace ZenriVel.Tray.Sequences;

/// <summary>
/// Supplies information about sequence files to the shows page (backup and packaging).
/// The live player reads cue durations through it; sequence meta information is read through
/// <see cref="ZenriVel.PlayerLib.SequenceFile"/>.
/// </summary>
public interface ISequenceMetaProvider
{
    /// <summary>
    /// The file's meta data (the live player reads its duration); never null: an unreadable or
    /// missing file gives a meta with <see cref="SequenceMeta.IsValid"/> false and a zero duration.
    /// </summary>
    SequenceMeta GetSequenceMeta(string filepath);
}
