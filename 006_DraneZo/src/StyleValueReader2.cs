/// <summary>
/// Reads single properties from a CSS style declaration and substitutes a default when a property
/// is missing. Style maps missing or None to Normal and Auto to Inherit. Offset, position and
/// alignment default to None. Width becomes an integer scaled by 1000, and colors fall back to a
/// one-item list parsed from a fixed string.
/// </summary>
internal sealed class StyleValueReader2 : OperatorBase2
{
    private static CssValue3 ReadStyle(CssStyleDeclaration style)
    {
        // Both null and None yield Normal, and Auto yields Inherit. Any other value is returned
        // unchanged.
        CssValue3 value = style.GetValueByKey(ValueKind2.Style);
        if (value == null || value == Palette.None)
        {
            return Palette.Normal;
        }
        else if (value == Palette.Auto)
        {
            return Palette.Inherit;
        }
        else
        {
            return value;
        }
    }

    private static int ReadWidth(CssStyleDeclaration style)
    {
        // A missing width and an unconvertible width return the same 7500, so callers cannot tell
        // them apart.
        CssValue3 value = style.GetValueByKey(ValueKind2.Width);
        if (value == null)
        {
            return 7500;
        }
        else
        {
            // Scales the converted width by 1000 and truncates, so 2.5 units becomes 2500; an
            // unsupported unit makes ToQuantity return null, and the default width is used.
            Quantity2 quantity = ToQuantity(value);
            if (quantity == null)
            {
                return 7500;
            }
            return (int)(quantity.ConvertTo(TagKind.Option14) * 1000d);
        }
    }

    private static Quantity2 ToQuantity(CssValue3 value)
    {
        // Only CSSValueType 1 is converted; any other type returns null, which sends ReadWidth to
        // its default.
        if (value.CSSValueType == 1)
        {
            CssPrimitiveValue primitive = (CssPrimitiveValue)value;
            // Type 1 shares type 5's branch and is read with GetFloatValue(5), so it is converted
            // as a type 5 value. Types 2, 3, 4 and any unlisted type return null.
            switch (primitive.PrimitiveType)
            {
                case 1:
                case 5:
                    return Measurement.CreateHzmSeventh(primitive.GetFloatValue(5));
                case 6:
                    return Measurement.CreateHzmFirst(primitive.GetFloatValue(6));
                case 7:
                    return Measurement.CreateHzmSecond(primitive.GetFloatValue(7));
                case 8:
                    return Measurement.CreateHzmFourth(primitive.GetFloatValue(8));
                case 10:
                    return Measurement.CreateHzmFifth(primitive.GetFloatValue(10));
                case 9:
                    return Measurement.CreateHzmSixth(primitive.GetFloatValue(9));
                case 2:
                case 3:
                case 4:
                default:
                    return null;
            }
        }
        else
        {
            return null;
        }
    }

    private static CssValue3 ReadOffset(CssStyleDeclaration style)
    {
        // A missing offset gives None, whereas ReadStyle turns None into Normal. Position and
        // alignment follow this same rule.
        CssValue3 value = style.GetValueByKey(ValueKind2.Offset);
        if (value == null)
        {
            return Palette.None;
        }
        else
        {
            return value;
        }
    }

    private static CssValue3 ReadPosition(CssStyleDeclaration style)
    {
        CssValue3 value = style.GetValueByKey(ValueKind2.Position);
        if (value == null)
        {
            return Palette.None;
        }
        else
        {
            return value;
        }
    }

    private static CssValueList ReadColors(CssStyleDeclaration style)
    {
        CssValue3 value = style.GetValueByKey(ValueKind2.Color);
        if (value == null)
        {
            // A missing color builds a new single-element list on every call, parsed from the
            // fixed default string.
            return new CssValueList(new CssValue3[] { ColorParser.Parse(StringDecoder2.GetString(1580462580)) });
        }
        else
        {
            // A present value is cast directly, so a value that is not a list throws
            // InvalidCastException.
            return (CssValueList)value;
        }
    }

    private static CssValue3 ReadAlignment(CssStyleDeclaration style)
    {
        CssValue3 value = style.GetValueByKey(ValueKind2.Alignment);
        if (value == null)
        {
            return Palette.None;
        }
        else
        {
            return value;
        }
    }
}
