namespace ZenriVel.DotNetShared;

/// <summary>
/// The folders of the data folder. <see cref="Documents"/> is the data folder itself; every other
/// value is a subfolder of it.
/// </summary>
public enum PathIds
{
    /// <summary>The data folder itself.</summary>
    Documents,
    /// <summary>Show files being edited.</summary>
    ShowFile,
    /// <summary>Finished shows ready to play.</summary>
    FinalShows,
    /// <summary>Sequence files.</summary>
    Sequences,
    /// <summary>Audio and video files used by musical sequences.</summary>
    Media,
    /// <summary>Data shared by the programs of the suite.</summary>
    CommonData,
    /// <summary>Program settings.</summary>
    Settings,
    /// <summary>Stored network settings.</summary>
    Networks,
    /// <summary>Cue lists of the live player.</summary>
    CueLists,
    /// <summary>Previews (channel layouts) used by the test console.</summary>
    Previews,
    /// <summary>Playback files generated from shows.</summary>
    PlaybackFiles,
    /// <summary>Shows prepared for SD cards.</summary>
    SDCardShows,
    /// <summary>Show backups.</summary>
    Backups,
    /// <summary>Packaged shows.</summary>
    Packages,
    /// <summary>Log files.</summary>
    Logs,
    /// <summary>Local copies of files from the RALLEREX server.</summary>
    OfflineCache,
}
