namespace ZenriVel.DotNetShared.Activation;

/// <summary>
/// The feature flags and limits of one licence level. <see cref="For"/> is the one place where a
/// level turns into flags; every controller reads them through <see cref="ILORActivation"/>.
/// </summary>
public sealed record ActivationFeatures
{
    /// <summary>The most RALLEREX networks allowed in demo mode.</summary>
    public const int DemoMaxRALLEREXNetworks = 1;

    /// <summary>The highest RALLEREX unit id allowed in demo mode.</summary>
    public const int DemoMaxRALLEREXUnitId = 2;

    /// <summary>The highest RALLEREX unit id any licence allows (0xF0).</summary>
    public const int FullMaxRALLEREXUnitId = 240;

    public int MaxRALLEREXNetworks { get; init; }
    public int MaxRALLEREXUnitId { get; init; }
    public bool AreDmxNetworksAllowed { get; init; }
    public bool IsRALLEREXEnhancedAllowed { get; init; }
    public bool AreStartupPlaylistsAllowed { get; init; }
    public bool AreShutdownPlaylistsAllowed { get; init; }
    public bool AreAnimationPlaylistsAllowed { get; init; }
    public bool AreMusicalPlaylistsAllowed { get; init; }
    public bool AreBackgroundPlaylistsAllowed { get; init; }
    public bool AreInteractiveGroupsAllowed { get; init; }
    public bool AreCalendarSchedulesAllowed { get; init; }
    public bool SupportsLiveShows { get; init; }
    public bool SupportsVideo { get; init; }

    /// <summary>
    /// The flags and limits of <paramref name="level"/>. In demo mode every feature can be tried,
    /// and the counts take the demo limits.
    /// </summary>
    public static ActivationFeatures For(FeatureLevel level) => level switch
    {
        FeatureLevel.Demo => new ActivationFeatures
        {
            MaxRALLEREXNetworks = DemoMaxRALLEREXNetworks,
            MaxRALLEREXUnitId = DemoMaxRALLEREXUnitId,
            AreDmxNetworksAllowed = true,
            IsRALLEREXEnhancedAllowed = true,
            AreStartupPlaylistsAllowed = true,
            AreShutdownPlaylistsAllowed = true,
            AreAnimationPlaylistsAllowed = true,
            AreMusicalPlaylistsAllowed = true,
            AreBackgroundPlaylistsAllowed = true,
            AreInteractiveGroupsAllowed = true,
            AreCalendarSchedulesAllowed = true,
            SupportsLiveShows = true,
            SupportsVideo = true,
        },
        FeatureLevel.Basic => new ActivationFeatures
        {
            MaxRALLEREXNetworks = 1,
            MaxRALLEREXUnitId = 16,
            AreMusicalPlaylistsAllowed = true,
            AreBackgroundPlaylistsAllowed = true,
        },
        FeatureLevel.Standard => new ActivationFeatures
        {
            MaxRALLEREXNetworks = 2,
            MaxRALLEREXUnitId = 64,
            AreStartupPlaylistsAllowed = true,
            AreShutdownPlaylistsAllowed = true,
            AreAnimationPlaylistsAllowed = true,
            AreMusicalPlaylistsAllowed = true,
            AreBackgroundPlaylistsAllowed = true,
            AreCalendarSchedulesAllowed = true,
        },
        FeatureLevel.Advanced => new ActivationFeatures
        {
            MaxRALLEREXNetworks = 4,
            MaxRALLEREXUnitId = FullMaxRALLEREXUnitId,
            AreDmxNetworksAllowed = true,
            IsRALLEREXEnhancedAllowed = true,
            AreStartupPlaylistsAllowed = true,
            AreShutdownPlaylistsAllowed = true,
            AreAnimationPlaylistsAllowed = true,
            AreMusicalPlaylistsAllowed = true,
            AreBackgroundPlaylistsAllowed = true,
            AreInteractiveGroupsAllowed = true,
            AreCalendarSchedulesAllowed = true,
            SupportsVideo = true,
        },
        _ => new ActivationFeatures
        {
            MaxRALLEREXNetworks = 16,
            MaxRALLEREXUnitId = FullMaxRALLEREXUnitId,
            AreDmxNetworksAllowed = true,
            IsRALLEREXEnhancedAllowed = true,
            AreStartupPlaylistsAllowed = true,
            AreShutdownPlaylistsAllowed = true,
            AreAnimationPlaylistsAllowed = true,
            AreMusicalPlaylistsAllowed = true,
            AreBackgroundPlaylistsAllowed = true,
            AreInteractiveGroupsAllowed = true,
            AreCalendarSchedulesAllowed = true,
            SupportsLiveShows = true,
            SupportsVideo = true,
        },
    };
}
