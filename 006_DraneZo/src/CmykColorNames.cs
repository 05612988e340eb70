/// <summary>
/// Converts between the four ColorsOfCMYK values and their names. Both methods read the names from
/// StringTable5 under the same four keys, so a name from GetCmykColorName parses back to the same
/// value.
/// </summary>
internal sealed class CmykColorNames
{
    public static string GetCmykColorName(DraneZo.Annotations.ColorsOfCMYK color)
    {
        switch (color)
        {
            case DraneZo.Annotations.ColorsOfCMYK.Cyan:
                return StringTable5.Lookup(-844701655);
            case DraneZo.Annotations.ColorsOfCMYK.Magenta:
                return StringTable5.Lookup(-844700831);
            case DraneZo.Annotations.ColorsOfCMYK.Yellow:
                return StringTable5.Lookup(-844728279);
            case DraneZo.Annotations.ColorsOfCMYK.Black:
                return StringTable5.Lookup(-844728220);
            // Any value outside the four named members, such as a cast integer, raises
            // NotSupportedException.
            default:
                throw new System.NotSupportedException(StringTable5.Lookup(-844186263));
        }
    }

    public static DraneZo.Annotations.ColorsOfCMYK ParseCmykColor(string name)
    {
        // String equality is ordinal and case-sensitive, so a name that differs only in case falls
        // through to the exception.
        if (name == StringTable5.Lookup(-844701655))
        {
            return DraneZo.Annotations.ColorsOfCMYK.Cyan;
        }

        if (name == StringTable5.Lookup(-844700831))
        {
            return DraneZo.Annotations.ColorsOfCMYK.Magenta;
        }

        if (name == StringTable5.Lookup(-844728279))
        {
            return DraneZo.Annotations.ColorsOfCMYK.Yellow;
        }

        if (name == StringTable5.Lookup(-844728220))
        {
            return DraneZo.Annotations.ColorsOfCMYK.Black;
        }

        throw new System.NotSupportedException(StringTable5.Lookup(-844186263));
    }
}
