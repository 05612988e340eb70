internal sealed partial class CssLength2 : PenStyle
{
    /// <summary>
    /// isAuto and isNormal mark keyword lengths. Their numeric part is a plain 0 Number, so only
    /// these flags tell them apart from a real zero.
    /// </summary>
    private bool isAuto;
    private bool isNormal;
    internal bool IsAuto()
    {
        return isAuto;
    }
    internal bool IsNormal()
    {
        return isNormal;
    }
    public override string ToString()
    {
        // Auto is tested first, so a length with both flags set returns the auto text. Lengths
        // without a flag use the base formatting.
        if (IsAuto())
        {
            return StringDecoder2.GetString(1580722351);
        }
        if (IsNormal())
        {
            return StringDecoder2.GetString(1580699529);
        }
        return base.ToString();
    }
    internal static CssLength2 CreateAuto()
    {
        CssLength2 length = new CssLength2(0f, CssUnit3.Number);
        length.isAuto = true;
        return length;
    }
    internal static CssLength2 CreateNormal()
    {
        CssLength2 length = new CssLength2(0f, CssUnit3.Number);
        length.isNormal = true;
        return length;
    }
    /// <summary>
    /// The pen style's thickness and brush become the two constructor arguments of the new length.
    /// </summary>
    internal static CssLength2 FromLayoutValue(PenStyle value)
    {
        float thickness = value.GetThickness();
        return new CssLength2(thickness, value.GetBrush());
    }
    internal static CssLength2 FromPrimitive(NotSupportedWriter value)
    {
        // The primitive type code selects the unit and is also the code passed to GetFloatValue.
        // For example, code 5 reads GetFloatValue(5) and yields a Px length. Codes 18 to 27, and
        // any unlisted code through the default's goto, read GetFloatValue(1) and yield a unitless
        // Number.
        switch (value.PrimitiveType)
        {
        default:
        goto case 18;
        case 2:
        return new CssLength2(value.GetFloatValue(2), CssUnit3.Percent);
        case 3:
        return new CssLength2(value.GetFloatValue(3), CssUnit3.Ems);
        case 4:
        return new CssLength2(value.GetFloatValue(4), CssUnit3.Exs);
        case 5:
        return new CssLength2(value.GetFloatValue(5), CssUnit3.Px);
        case 6:
        return new CssLength2(value.GetFloatValue(6), CssUnit3.Cm);
        case 7:
        return new CssLength2(value.GetFloatValue(7), CssUnit3.Mm);
        case 8:
        return new CssLength2(value.GetFloatValue(8), CssUnit3.In);
        case 9:
        return new CssLength2(value.GetFloatValue(9), CssUnit3.Pt);
        case 10:
        return new CssLength2(value.GetFloatValue(10), CssUnit3.Pc);
        case 11:
        return new CssLength2(value.GetFloatValue(11), CssUnit3.Deg);
        case 12:
        return new CssLength2(value.GetFloatValue(12), CssUnit3.Rad);
        case 13:
        return new CssLength2(value.GetFloatValue(13), CssUnit3.Grad);
        case 14:
        return new CssLength2(value.GetFloatValue(14), CssUnit3.Ms);
        case 15:
        return new CssLength2(value.GetFloatValue(15), CssUnit3.S);
        case 16:
        return new CssLength2(value.GetFloatValue(16), CssUnit3.Hz);
        case 17:
        return new CssLength2(value.GetFloatValue(17), CssUnit3.Khz);
        case 28:
        return new CssLength2(value.GetFloatValue(28), CssUnit3.Dpi);
        case 29:
        return new CssLength2(value.GetFloatValue(29), CssUnit3.Dpcm);
        case 30:
        return new CssLength2(value.GetFloatValue(30), CssUnit3.Dppx);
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
        return new CssLength2(value.GetFloatValue(1), CssUnit3.Number);
        }
    }
    internal static CssLength2 FromValue(CssValue3 value)
    {
        // The cast throws InvalidCastException when the value is not a CssPrimitiveValue.
        CssPrimitiveValue primitive = (CssPrimitiveValue)(object)value;
        // Code 23 values are compared with == against the catalog's Auto, None and Normal entries.
        // None becomes a positive-infinity Number, and the other two become keyword lengths.
        if (primitive.PrimitiveType == 23)
        {
            if ((CssValue3)ValueCatalog.Palette.Auto == (CssValue3)primitive)
            {
                return CreateAuto();
            }
            if ((CssValue3)ValueCatalog.Palette.None == (CssValue3)primitive)
            {
                return new CssLength2(float.PositiveInfinity, CssUnit3.Number);
            }
            if ((CssValue3)ValueCatalog.Palette.Normal == (CssValue3)primitive)
            {
                return CreateNormal();
            }
        }
        // A code 23 value that matches none of the three, like every other code, is cast to
        // NotSupportedWriter and handed to FromPrimitive. There, code 23 reads GetFloatValue(1) as
        // a Number.
        return FromPrimitive((NotSupportedWriter)(object)value);
    }
}
