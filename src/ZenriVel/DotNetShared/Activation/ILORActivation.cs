namespace ZenriVel.DotNetShared.Activation;

/// <summary>
/// The program's licence state: demo mode or an activated level, the holder and key, and the
/// feature flags and limits that follow from the level.
/// </summary>
public interface ILORActivation
{
    /// <summary>Raised when the licence state changes.</summary>
    event EventHandler? ActivationUpdate;

    /// <summary>True while no activation is in force; the demo limits apply.</summary>
    bool DemoMode { get; }

    /// <summary>True when a verified activation is in force.</summary>
    bool IsActivated { get; }

    /// <summary>Display name of the activated level.</summary>
    string FeatureLevelName { get; }

    /// <summary>Display name of the SuperStar level (none when no ribbons are licensed).</summary>
    string SuperStarFeatureLevelName { get; }

    /// <summary>True when the level is the highest one.</summary>
    bool AtMaxFeatureLevel { get; }

    /// <summary>Number of SuperStar ribbons licensed (0 when none).</summary>
    int SuperStarMaxRibbons { get; }

    /// <summary>The name the licence is registered to ("" when none).</summary>
    string LicenseHolder { get; }

    /// <summary>The licence key in groups of four joined by dashes ("" when none).</summary>
    string LicenseKeyWithDashes { get; }

    /// <summary>The feature flags and limits of the current level.</summary>
    ActivationFeatures Features { get; }

    /// <summary>The highest RALLEREX unit id allowed.</summary>
    int MaxRallerexUnit { get; }

    /// <summary>Identifier of this computer, sent with an activation request; stable on one machine.</summary>
    string ComputerId { get; }

    /// <summary>Why the last activation attempt was not accepted ("" when none was refused).</summary>
    string ActivationIssue { get; }

    /// <summary>
    /// Checks an activation token from the server against the name, the key and <see cref="ComputerId"/>,
    /// and applies it when it passes; otherwise sets <see cref="ActivationIssue"/>.
    /// </summary>
    void ActivateRALLEREX(string token, string name, string key);
}
