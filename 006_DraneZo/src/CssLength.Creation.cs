internal sealed partial class CssLength : StyleKey
{
    /// <summary>
    /// Set only by CreateAuto and CreateNone; both factories store a zero Number, so these flags
    /// are what tells such a length apart from a plain 0.
    /// </summary>
    private bool m_isAuto;
    private bool m_isNone;

    internal bool IsAuto()
    {
        return m_isAuto;
    }

    internal bool IsNone()
    {
        return m_isNone;
    }

    public override string ToString()
    {
        // The auto and none checks come before the base text, so those special lengths never print
        // their stored zero.
        if (IsAuto())
        {
            return StringTable5.Lookup(-844740210);
        }

        if (IsNone())
        {
            return StringTable5.Lookup(-844747028);
        }

        return base.ToString();
    }

    internal static CssLength CreateAuto()
    {
        CssLength length = new CssLength(0f, CssUnit2.Number);
        length.m_isAuto = true;
        return length;
    }

    internal static CssLength CreateNone()
    {
        CssLength length = new CssLength(0f, CssUnit2.Number);
        length.m_isNone = true;
        return length;
    }

    /// <summary>
    /// Copies the weight and unit style of another StyleKey into a new length.
    /// </summary>
    internal static CssLength FromLengthValue(StyleKey value)
    {
        return new CssLength(value.GetWeight(), value.GetStyle());
    }

    /// <summary>
    /// Each listed primitive type reads its float in that same type's unit and gets the matching
    /// CssUnit2; for example type 5 reads GetFloatValue(5) as Px. Types 18 to 27, and any unlisted
    /// type through the default jump to case 18, read GetFloatValue(1) and become a Number.
    /// </summary>
    internal static CssLength FromPrimitive(ComputedValue value)
    {
        switch (value.PrimitiveType)
        {
            default:
                goto case 18;
            case 2:
                return new CssLength(value.GetFloatValue(2), CssUnit2.Percent);
            case 3:
                return new CssLength(value.GetFloatValue(3), CssUnit2.Ems);
            case 4:
                return new CssLength(value.GetFloatValue(4), CssUnit2.Exs);
            case 5:
                return new CssLength(value.GetFloatValue(5), CssUnit2.Px);
            case 6:
                return new CssLength(value.GetFloatValue(6), CssUnit2.Cm);
            case 7:
                return new CssLength(value.GetFloatValue(7), CssUnit2.Mm);
            case 8:
                return new CssLength(value.GetFloatValue(8), CssUnit2.In);
            case 9:
                return new CssLength(value.GetFloatValue(9), CssUnit2.Pt);
            case 10:
                return new CssLength(value.GetFloatValue(10), CssUnit2.Pc);
            case 11:
                return new CssLength(value.GetFloatValue(11), CssUnit2.Deg);
            case 12:
                return new CssLength(value.GetFloatValue(12), CssUnit2.Rad);
            case 13:
                return new CssLength(value.GetFloatValue(13), CssUnit2.Grad);
            case 14:
                return new CssLength(value.GetFloatValue(14), CssUnit2.Ms);
            case 15:
                return new CssLength(value.GetFloatValue(15), CssUnit2.S);
            case 16:
                return new CssLength(value.GetFloatValue(16), CssUnit2.Hz);
            case 17:
                return new CssLength(value.GetFloatValue(17), CssUnit2.Khz);
            case 28:
                return new CssLength(value.GetFloatValue(28), CssUnit2.Dpi);
            case 29:
                return new CssLength(value.GetFloatValue(29), CssUnit2.Dpcm);
            case 30:
                return new CssLength(value.GetFloatValue(30), CssUnit2.Dppx);
            case 18:
            case 19:
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
            case 25:
            case 26:
            case 27:
                return new CssLength(value.GetFloatValue(1), CssUnit2.Number);
        }
    }

    internal static CssLength FromValue(CssValue value)
    {
        PrimitiveValue primitive = (PrimitiveValue)(object)value;
        // Only primitive type 23 is compared against the three shared default values; a match
        // yields auto, positive infinity or none.
        if (primitive.PrimitiveType == 23)
        {
            if ((CssValue)Registry6.Defaults.emyp == (CssValue)primitive)
            {
                return CreateAuto();
            }

            if ((CssValue)Registry6.Defaults.enlt == (CssValue)primitive)
            {
                // The enlt value becomes a Number of float.PositiveInfinity rather than a flagged
                // length.
                return new CssLength(float.PositiveInfinity, CssUnit2.Number);
            }

            if ((CssValue)Registry6.Defaults.emys == (CssValue)primitive)
            {
                return CreateNone();
            }
        }

        // Any other value, including a type 23 value that matched none of the three, goes to
        // FromPrimitive, where type 23 becomes a Number read with GetFloatValue(1). This cast
        // fails if the value is not a ComputedValue.
        return FromPrimitive((ComputedValue)(object)value);
    }
}
