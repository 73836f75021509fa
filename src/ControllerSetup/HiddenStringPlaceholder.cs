// HardwareUtilityViewModel reads its hidden strings through this class. The strings stay hidden:
// nothing here decodes a key, it only returns a placeholder made from the key.
namespace ItemKYAmtGgTxsQMoSOi;

/// <summary>
/// Placeholder for the missing hidden-string reader that HardwareUtilityViewModel calls.
/// </summary>
public static class GnEB69Am3TslNl7LIjuG
{
    /// <summary>Returns an opaque placeholder for the hidden string with this key.</summary>
    public static string racArsnqWTA(int key) => "str#" + key;
}
