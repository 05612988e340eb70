/// <summary>
/// Maps the three Justification values to StringTable5 strings and back. JustificationToString
/// throws NotSupportedException for any other enum value. ParseJustification compares with C#
/// string ==, which is ordinal and case-sensitive.
/// </summary>
internal sealed class JustificationConverter
{

    public static string JustificationToString(DraneZo.Annotations.Justification just)
    {
        switch (just)
        {
            case DraneZo.Annotations.Justification.Left:
                return StringTable5.Lookup(-844736838);
            case DraneZo.Annotations.Justification.Center:
                return StringTable5.Lookup(-844184862);
            case DraneZo.Annotations.Justification.Right:
                return StringTable5.Lookup(-844726658);
            default:
                throw new System.NotSupportedException(StringTable5.Lookup(-844188936));
        }
    }

    public static DraneZo.Annotations.Justification ParseJustification(string just)
    {
        if ((just == StringTable5.Lookup(-844736838)))
        {
            return DraneZo.Annotations.Justification.Left;
        }
        else if ((just == StringTable5.Lookup(-844184862)))
        {
            return DraneZo.Annotations.Justification.Center;
        }
        else if ((just == StringTable5.Lookup(-844726658)))
        {
            return DraneZo.Annotations.Justification.Right;
        }

        // Unmatched input, including null, falls back to Left, so an unknown string cannot be told
        // apart from Left.
        return DraneZo.Annotations.Justification.Left;
    }
}
