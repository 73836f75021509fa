/*
 * Reads the machine and runtime facts once, in the constructor, from RuntimeInformation and
 * Environment, and keeps them as read-only properties; ToString formats them as three lines.
 */
using System.Runtime.InteropServices;

namespace ZenriVel.DotNetShared.Activation;

/// <summary>
/// Facts about this machine and runtime, shown on the About page.
/// </summary>
public sealed class RALLEREXSystemInfo
{
    /// <summary>
    /// The values are a snapshot taken at construction and are never refreshed.
    /// </summary>
    public RALLEREXSystemInfo()
    {
        OSDescription = RuntimeInformation.OSDescription;
        // Stored as the enum member's name, such as "X64" or "Arm64".
        OSArchitecture = RuntimeInformation.OSArchitecture.ToString();
        FrameworkDescription = RuntimeInformation.FrameworkDescription;
        ProcessorCount = Environment.ProcessorCount;
        // Describes this process, not the OS: a 32-bit process on a 64-bit OS gives false here
        // while OSArchitecture says X64.
        Is64BitProcess = Environment.Is64BitProcess;
    }

    public string OSDescription { get; }
    public string OSArchitecture { get; }
    public string FrameworkDescription { get; }
    public int ProcessorCount { get; }
    public bool Is64BitProcess { get; }

    /// <summary>One fact a line.</summary>
    public override string ToString() =>
        $"Operating system: {OSDescription} ({OSArchitecture}){Environment.NewLine}" +
        $"Runtime: {FrameworkDescription} ({(Is64BitProcess ? "64" : "32")}-bit){Environment.NewLine}" +
        $"Processors: {ProcessorCount}";
}
