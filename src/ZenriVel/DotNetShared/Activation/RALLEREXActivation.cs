using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace ZenriVel.DotNetShared.Activation;

/// <summary>
/// The program's one licence state (<see cref="Instance"/>). Until an activation passes the check
/// the program runs in demo mode.
/// </summary>
public sealed class RALLEREXActivation : ILORActivation
{
    /// <summary>File-dialog filter of an offline activation file.</summary>
    public const string ActivationFileFilter = "Activation files|*.rxact";

    private static readonly Lazy<RALLEREXActivation> _instance = new(() => new RALLEREXActivation());

    // The maker's public key that signs activation tokens. It is not in this repository and no
    // other key may stand in for it, so no token is verified and the program stays in demo mode.
    private static readonly string? _makerPublicKeyPem = null;

    private readonly object _lock = new();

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

    /// <summary>The stored activation in the data folder.</summary>
    public static string StoredActivationPath => Path.Combine(RALLEREXPath.GetDirectory(PathIds.Settings), "Activation.json");

    /// <summary>
    /// Reads the stored activation from the data folder. With none, or one that does not pass the
    /// check, the program is in demo mode (the latter also sets <see cref="ActivationIssue"/>).
    /// </summary>
    public void Load()
    {
        lock (_lock)
        {
            _featureLevel = FeatureLevel.Demo;
            _licenseHolder = string.Empty;
            _licenseKey = string.Empty;
            _activationIssue = string.Empty;
            var path = StoredActivationPath;
            if (File.Exists(path))
            {
                if (TryRead(path, out var stored, out var issue))
                    Apply(stored!, save: false);
                else
                    _activationIssue = issue;
            }
        }
        ActivationUpdate?.Invoke(this, EventArgs.Empty);
    }

    /// <inheritdoc />
    public void ActivateRALLEREX(string token, string name, string key) =>
        Apply(new StoredActivation(name, key, token), save: true);

    /// <summary>
    /// Activates from an offline activation file (name, key and token as JSON). True when the
    /// activation passed the check; otherwise <see cref="ActivationIssue"/> says why.
    /// </summary>
    public bool ActivateFromFile(string path)
    {
        if (!TryRead(path, out var stored, out var issue))
        {
            SetIssue(issue);
            return false;
        }
        Apply(stored!, save: true);
        return IsActivated;
    }

    /// <summary>
    /// The one check of an activation: the token must be a signed record for this name, key and
    /// computer. Returns the level it grants, or null with the reason.
    /// </summary>
    public FeatureLevel? CheckToken(string? token, string? name, string? key, out string issue)
    {
        issue = string.Empty;
        name = name?.Trim() ?? string.Empty;
        key = NormalizeLicenseKey(key);
        if (string.IsNullOrWhiteSpace(token) || name.Length == 0 || key.Length == 0)
        {
            issue = "The activation has no token, name or key.";
            return null;
        }
        var parts = token.Trim().Split('.');
        TokenPayload? payload = null;
        byte[] signed = Array.Empty<byte>(), signature = Array.Empty<byte>();
        try
        {
            if (parts.Length == 2)
            {
                signed = Convert.FromBase64String(parts[0]);
                signature = Convert.FromBase64String(parts[1]);
                payload = JsonSerializer.Deserialize<TokenPayload>(signed);
            }
        }
        catch (Exception e) when (e is FormatException or JsonException)
        {
            payload = null;
        }
        if (payload is null || !Enum.IsDefined(payload.Level) || payload.Level == FeatureLevel.Demo)
        {
            issue = "The activation token is not in the expected form.";
            return null;
        }
        if (!string.Equals(payload.Name?.Trim(), name, StringComparison.OrdinalIgnoreCase)
            || NormalizeLicenseKey(payload.Key) != key
            || !string.Equals(payload.ComputerId, ComputerId, StringComparison.Ordinal))
        {
            issue = "The activation is for another name, licence key or computer.";
            return null;
        }
        if (!VerifySignature(signed, signature))
        {
            issue = "The activation's signature could not be verified.";
            return null;
        }
        return payload.Level;
    }

    // Applies the activation when it passes the check, else keeps the state and sets the issue.
    private void Apply(StoredActivation activation, bool save)
    {
        var level = CheckToken(activation.Token, activation.Name, activation.Key, out var issue);
        if (level is null)
        {
            SetIssue(issue);
            return;
        }
        lock (_lock)
        {
            _featureLevel = level.Value;
            _licenseHolder = activation.Name.Trim();
            _licenseKey = NormalizeLicenseKey(activation.Key);
            _activationIssue = string.Empty;
            if (save)
                File.WriteAllText(StoredActivationPath, JsonSerializer.Serialize(activation with { Name = _licenseHolder, Key = _licenseKey }));
        }
        ActivationUpdate?.Invoke(this, EventArgs.Empty);
    }

    private void SetIssue(string issue)
    {
        lock (_lock)
        {
            if (_activationIssue == issue)
                return;
            _activationIssue = issue;
        }
        ActivationUpdate?.Invoke(this, EventArgs.Empty);
    }

    private static bool VerifySignature(byte[] signed, byte[] signature)
    {
        if (_makerPublicKeyPem is null || signature.Length == 0)
            return false;
        using var rsa = RSA.Create();
        rsa.ImportFromPem(_makerPublicKeyPem);
        return rsa.VerifyData(signed, signature, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
    }

    private static bool TryRead(string path, out StoredActivation? activation, out string issue)
    {
        activation = null;
        issue = string.Empty;
        try
        {
            activation = JsonSerializer.Deserialize<StoredActivation>(File.ReadAllText(path));
        }
        catch (Exception e) when (e is IOException or UnauthorizedAccessException or JsonException)
        {
            issue = $"The activation file could not be read: {e.Message}";
            return false;
        }
        if (activation is null || activation.Name is null || activation.Key is null || activation.Token is null)
        {
            activation = null;
            issue = "The activation file holds no name, licence key and token.";
            return false;
        }
        return true;
    }

    /// <summary>An activation as stored and as an offline activation file holds it.</summary>
    private sealed record StoredActivation(string Name, string Key, string Token);

    /// <summary>What a token's signed part says.</summary>
    private sealed record TokenPayload(string? Name, string? Key, string? ComputerId, FeatureLevel Level);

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
