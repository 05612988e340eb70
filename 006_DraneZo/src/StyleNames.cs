/// <summary>
/// Maps view modes to and from names kept in StringTable5. GetStyleName gives a mode's name, and
/// the two parse methods read a name back, setting Left and returning false when nothing matches.
/// </summary>
internal static class StyleNames
{
    /// <summary>
    /// Justify has no name here and yields null. Any other value outside the four cases throws
    /// ArgumentException.
    /// </summary>
    public static string GetStyleName(ViewSetting.ViewMode mode)
    {
        switch (mode)
        {
        case ViewSetting.ViewMode.Left:
            return StringTable5.Lookup(-844992250);
        case ViewSetting.ViewMode.Center:
            return StringTable5.Lookup(-845097084);
        case ViewSetting.ViewMode.Right:
            return StringTable5.Lookup(-844754321);
        case ViewSetting.ViewMode.Justify:
            return null;
        default:
            throw new System.ArgumentException(StringTable5.Lookup(-845015779));
        }
    }

    /// <summary>
    /// Uses string ==, so the match is ordinal and case-sensitive. Justify is recognized by its own
    /// table entry, though GetStyleName gives null for it.
    /// </summary>
    public static bool TryParseStyle(string name, out ViewSetting.ViewMode mode)
    {
        if (name == StringTable5.Lookup(-844992250))
        {
            mode = ViewSetting.ViewMode.Left;
            return true;
        }
        if (name == StringTable5.Lookup(-845097084))
        {
            mode = ViewSetting.ViewMode.Center;
            return true;
        }
        if (name == StringTable5.Lookup(-844754321))
        {
            mode = ViewSetting.ViewMode.Right;
            return true;
        }
        if (name == StringTable5.Lookup(-844714411))
        {
            mode = ViewSetting.ViewMode.Justify;
            return true;
        }
        mode = ViewSetting.ViewMode.Left;
        return false;
    }

    /// <summary>
    /// Lower-cases with the current culture before comparing against the same four entries as
    /// TryParseStyle, so a null name throws NullReferenceException.
    /// </summary>
    public static bool TryParseStyleIgnoreCase(string name, out ViewSetting.ViewMode mode)
    {
        string lower = name.ToLower();
        if (lower == StringTable5.Lookup(-844992250))
        {
            mode = ViewSetting.ViewMode.Left;
            return true;
        }
        if (lower == StringTable5.Lookup(-845097084))
        {
            mode = ViewSetting.ViewMode.Center;
            return true;
        }
        if (lower == StringTable5.Lookup(-844754321))
        {
            mode = ViewSetting.ViewMode.Right;
            return true;
        }
        if (lower == StringTable5.Lookup(-844714411))
        {
            mode = ViewSetting.ViewMode.Justify;
            return true;
        }
        mode = ViewSetting.ViewMode.Left;
        return false;
    }
}
