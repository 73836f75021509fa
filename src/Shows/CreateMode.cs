namespace ZenriVel.Tray.Shows;

/// <summary>
/// Which view the shows page shows: the list, or the progress of a package or backup.
/// </summary>
public enum CreateMode
{
    /// <summary>The show list.</summary>
    ShowList,

    /// <summary>A show is being packaged.</summary>
    PackageShow,

    /// <summary>A show is being backed up.</summary>
    BackupShow,
}
