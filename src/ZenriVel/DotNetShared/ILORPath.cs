namespace ZenriVel.DotNetShared;

/// <summary>
/// The data folders and the file-dialog filters of the program's file kinds.
/// </summary>
public interface ILORPath
{
    /// <summary>Full path of the folder; the folder is created when missing.</summary>
    string GetDirectory(PathIds id);

    /// <summary>Dialog filter for show files ("Label|*.ext").</summary>
    string ShowFileFilter();

    /// <summary>Dialog filter for sequence files, optionally with other programs' sequences and backups.</summary>
    string SequenceFileFilter(bool showNonRallerexFiles, bool showBackupFiles);
}
