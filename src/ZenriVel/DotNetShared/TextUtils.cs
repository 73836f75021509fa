using System.Text;
using ZenriVel.DotNetShared.Activation;

namespace ZenriVel.DotNetShared;

/// <summary>Text helpers.</summary>
public static class TextUtils
{
    /// <summary>True when the text is not empty and holds only hexadecimal digits.</summary>
    public static bool IsHexString(string text) =>
        !string.IsNullOrEmpty(text) && text.All(char.IsAsciiHexDigit);

    /// <summary>
    /// The about text: product, version and copyright, then the system facts, one per line.
    /// </summary>
    public static string FormatAboutText(string productName, string versionString, RALLEREXSystemInfo systemInfo, string copyright)
    {
        var text = new StringBuilder();
        text.AppendLine(productName);
        text.AppendLine($"Version {versionString}");
        text.AppendLine(copyright);
        text.AppendLine();
        text.Append(systemInfo.ToString());
        return text.ToString();
    }
}
