namespace ZenriVel.DotNetShared;

/// <summary>
/// Small number helpers.
/// </summary>
public static class MathUtils
{
    /// <summary>Returns <paramref name="value"/> limited to the range min..max.</summary>
    public static int Clamp(int value, int min, int max)
    {
        if (value < min) return min;
        if (value > max) return max;
        return value;
    }
}
