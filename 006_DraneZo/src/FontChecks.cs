/// <summary>
/// Static checks on option holders and path elements. HasContent is true when the holder is
/// enabled, pending or has glyphs. IsPending and HasGlyphs each treat a missing options or settings
/// object as false. HasValue is true when either of two accessors returns non-null.
/// </summary>
internal sealed class FontChecks
{
    public static bool HasContent(IOptionsHolder charPos)
    {
        if (charPos.IsEnabled() ||
        IsPending(charPos) ||
        HasGlyphs(charPos))
        {
            return true;
        }
        return false;
    }
    public static bool IsPending(IOptionsHolder charPos)
    {
        // Pending means an options object exists and its cext() check returns false.
        if (charPos.GetOptions() != null &&
        !charPos.GetOptions().cext())
        {
            return true;
        }
        return false;
    }
    public static bool HasGlyphs(IOptionsHolder charPos)
    {
        if (charPos.GetSettings() != null &&
        charPos.GetSettings().__n64eb089132e564ee1e3fe61e() != 0)
        {
            return true;
        }
        return false;
    }
    public static bool HasValue(PathElement column)
    {
        if (column.__n58e5c020d12bff3e0e512c0a() != null)
        {
            return true;
        }
        if (column.__n23568f38f78e8f4c538db4ad() != null)
        {
            return true;
        }
        return false;
    }
}
