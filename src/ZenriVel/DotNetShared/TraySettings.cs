namespace ZenriVel.DotNetShared;

/// <summary>
/// The program's stored settings (kept as JSON by <see cref="JsonSettingsManager{T}"/>). Each
/// area adds the settings it keeps.
/// </summary>
public class TraySettings
{
}
