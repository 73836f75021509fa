namespace ZenriVel.DotNetShared.Online;

/// <summary>
/// Helpers for the addresses of the online server.
/// </summary>
public static class OnlineClient
{
    /// <summary>
    /// Joins a base address and a relative path with exactly one '/' between them,
    /// e.g. ("https://host/", "/public/a.txt") gives "https://host/public/a.txt".
    /// </summary>
    public static string UrlCombine(string baseUrl, string relativePath)
    {
        if (string.IsNullOrEmpty(baseUrl))
            return relativePath ?? string.Empty;
        if (string.IsNullOrEmpty(relativePath))
            return baseUrl;
        return baseUrl.TrimEnd('/') + "/" + relativePath.TrimStart('/');
    }
}
