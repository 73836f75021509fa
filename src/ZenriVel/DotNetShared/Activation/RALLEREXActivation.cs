using System.Security.Cryptography;
using System.Text;

namespace ZenriVel.DotNetShared.Activation;

/// <summary>
/// The program's one licence state (<see cref="Instance"/>). Until an activation passes the check
/// the program runs in demo mode.
/// </summary>
public sealed class RALLEREXActivation : ILORActivation
{
    private static readonly Lazy<RALLEREXActivation> _instance = new(() => new RALLEREXActivation());

    private readonly Lazy<string> _computerId = new(MakeComputerId);
    private FeatureLevel _featureLevel = FeatureLevel.Demo;
    private string _licenseHolder = string.Empty;
    private string _licenseKey = string.Empty;
    private string _activationIssue = string.Empty;

    private RALLEREXActivation()
    {
    }

    /// <summary>The program's licence state.</summary>
    public static RALLEREXActivation Instance => _instance.Value;

    /// <inheritdoc />
    public event EventHandler? ActivationUpdate;

    /// <inheritdoc />
    public bool IsActivated => _featureLevel != FeatureLevel.Demo;

    /// <inheritdoc />
    public bool DemoMode => !IsActivated;

    /// <inheritdoc />
    public FeatureLevel FeatureLevel => _featureLevel;

    /// <inheritdoc />
    public string FeatureLevelName => _featureLevel.ToString();

    /// <inheritdoc />
    public string SuperStarFeatureLevelName => SuperStarMaxRibbons > 0 ? $"{SuperStarMaxRibbons} ribbons" : "None";

    /// <inheritdoc />
    public bool AtMaxFeatureLevel => _featureLevel == Enum.GetValues<FeatureLevel>().Max();

    /// <inheritdoc />
    public int SuperStarMaxRibbons => 0;

    /// <inheritdoc />
    public string LicenseHolder => _licenseHolder;

    /// <inheritdoc />
    public string LicenseKeyWithDashes => AddDashes(_licenseKey);

    /// <inheritdoc />
    public ActivationFeatures Features => ActivationFeatures.For(_featureLevel);

    /// <inheritdoc />
    public int MaxRallerexUnit => Features.MaxRALLEREXUnitId;

    /// <inheritdoc />
    public string ComputerId => _computerId.Value;

    /// <inheritdoc />
    public string ActivationIssue => _activationIssue;

    /// <inheritdoc />
    public void ActivateRALLEREX(string token, string name, string key)
    {
        // The check of a token against the maker's signature comes with the licence issue; until
        // then no token is verified, so nothing leaves demo mode.
        _activationIssue = "The activation could not be verified.";
    }

    /// <summary>
    /// The key as typed, without dashes and white space, in upper case.
    /// </summary>
    public static string NormalizeLicenseKey(string? key)
    {
        if (string.IsNullOrEmpty(key))
            return string.Empty;

        var sb = new StringBuilder(key.Length);
        foreach (var c in key)
        {
            if (c != '-' && !char.IsWhiteSpace(c))
                sb.Append(char.ToUpperInvariant(c));
        }
        return sb.ToString();
    }

    /// <summary>The key in groups of four joined by dashes.</summary>
    public static string AddDashes(string key)
    {
        var normalized = NormalizeLicenseKey(key);
        return string.Join("-", normalized.Chunk(4).Select(g => new string(g)));
    }

    // A hash of the machine and user names: the same on one machine, and no readable name is sent.
    private static string MakeComputerId()
    {
        var text = Environment.MachineName + "|" + Environment.UserName + "|" + Environment.OSVersion.Platform;
        var hash = SHA256.HashData(Encoding.UTF8.GetBytes(text));
        return AddDashes(Convert.ToHexString(hash, 0, 10));
    }
}
