namespace ZenriVel.DotNetShared.Activation;

/// <summary>
/// The licence level an activation grants, from the lowest to the highest.
/// <see cref="Demo"/> is the level when nothing is activated.
/// </summary>
public enum FeatureLevel
{
    Demo = 0,
    Basic = 1,
    Standard = 2,
    Advanced = 3,
    Pro = 4,
}
