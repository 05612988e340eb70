/// <summary>
/// Maps cap styles to and from names kept in StringTable5. GetCapName gives a style's name, and
/// TryParseCap and TryParseCapIgnoreCase read a name back, setting Square and returning false when
/// nothing matches.
/// </summary>
internal static class CapNames
{
    /// <summary>
    /// Slash yields null, and any value outside the four named cases throws ArgumentException.
    /// </summary>
    public static string GetCapName(LineEndSettings.CapStyle cap)
    {
        switch (cap)
        {
        case LineEndSettings.CapStyle.Square:
            return StringTable5.Lookup(-845099607);
        case LineEndSettings.CapStyle.Circle:
            return StringTable5.Lookup(-845099589);
        case LineEndSettings.CapStyle.Butt:
            return StringTable5.Lookup(-844989844);
        case LineEndSettings.CapStyle.Slash:
            return null;
        default:
            throw new System.ArgumentException(StringTable5.Lookup(-845015779));
        }
    }

    /// <summary>
    /// Uses string ==, so the match is ordinal and case-sensitive; Slash is recognized by its own
    /// table entry.
    /// </summary>
    public static bool TryParseCap(string name, out LineEndSettings.CapStyle cap)
    {
        if (name == StringTable5.Lookup(-845099607))
        {
            cap = LineEndSettings.CapStyle.Square;
            return true;
        }
        if (name == StringTable5.Lookup(-845099589))
        {
            cap = LineEndSettings.CapStyle.Circle;
            return true;
        }
        if (name == StringTable5.Lookup(-844989844))
        {
            cap = LineEndSettings.CapStyle.Butt;
            return true;
        }
        if (name == StringTable5.Lookup(-844714411))
        {
            cap = LineEndSettings.CapStyle.Slash;
            return true;
        }
        // Square is only a placeholder on failure, so callers must check the return value.
        cap = LineEndSettings.CapStyle.Square;
        return false;
    }

    /// <summary>
    /// Lower-cases with the current culture before comparing, so a null name throws
    /// NullReferenceException. Square and Circle are checked against different table entries than
    /// in TryParseCap, while Butt and Slash use the same ones.
    /// </summary>
    public static bool TryParseCapIgnoreCase(string name, out LineEndSettings.CapStyle cap)
    {
        string lower = name.ToLower();
        if (lower == StringTable5.Lookup(-845099446))
        {
            cap = LineEndSettings.CapStyle.Square;
            return true;
        }
        if (lower == StringTable5.Lookup(-845099428))
        {
            cap = LineEndSettings.CapStyle.Circle;
            return true;
        }
        if (lower == StringTable5.Lookup(-844989844))
        {
            cap = LineEndSettings.CapStyle.Butt;
            return true;
        }
        if (lower == StringTable5.Lookup(-844714411))
        {
            cap = LineEndSettings.CapStyle.Slash;
            return true;
        }
        cap = LineEndSettings.CapStyle.Square;
        return false;
    }
}
