namespace ZenriVel.DotNetShared;

/// <summary>Values shared by the programs of the suite.</summary>
public static class Constants
{
    /// <summary>Extension of the live player's cue list files.</summary>
    public const string UxCueFileExtension = ".rxcue";

    /// <summary>Dialog glob of the live player's cue list files.</summary>
    public const string UxCueFileGlob = "*" + UxCueFileExtension;
}
