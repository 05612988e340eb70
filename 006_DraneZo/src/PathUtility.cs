/// <summary>
/// Returns the URL's path, removing its leading slash only when CultureHelper.GetPlatform() returns
/// 0.
/// </summary>
internal static class PathUtility
{
    public static string TrimLeadingSlash(Url url)
    {
        string path = url.Pathname;
        if (path[0] != '/' || CultureHelper.GetPlatform() != 0)
        {
            return path;
        }
        return path.Substring(1);
    }
}
