/// <summary>
/// Holds one label string, resolved once when the type initializes, and six getters that each pass
/// a different resolved resource string through PathUtil.GetRelativePath. The getters recompute
/// their result on every call rather than caching it.
/// </summary>
internal static class LabelStrings
{
    internal static readonly string DefaultLabel = StringResolver.bsm(-1069087875);
    internal static string GetTitle()
    {
        return PathUtil.GetRelativePath(StringResolver.bsm(-1069087986));
    }
    internal static string GetCaption()
    {
        return PathUtil.GetRelativePath(StringResolver.bsm(-1069087959));
    }
    internal static string GetHeader()
    {
        return PathUtil.GetRelativePath(StringResolver.bsm(-1069088053));
    }
    internal static string GetFooter()
    {
        return PathUtil.GetRelativePath(StringResolver.bsm(-1069088041));
    }
    internal static string GetPrefix()
    {
        return PathUtil.GetRelativePath(StringResolver.bsm(-1069088013));
    }
    internal static string GetSuffix()
    {
        return PathUtil.GetRelativePath(StringResolver.bsm(-1069088103));
    }
}
