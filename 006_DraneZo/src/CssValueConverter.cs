/// <summary>
/// Turns a CSS primitive value or a length into a Quantity2 by switching on its numeric unit type
/// and choosing a Measurement factory. Types such as 5 to 10 go straight to a factory. Types 3, 4,
/// 20 and 19 are first scaled by a font size, font metrics or a scale read from the canvas through
/// the private helpers. Type 2 goes to ProjectorRegistry with the property name. Both public
/// overload pairs share the helpers, which treat one property name specially by reading from the
/// canvas's parent. Unit types that are not listed give null.
/// </summary>
internal static class CssValueConverter
{
    public static Quantity2 ConvertValue(CssValue3 value, Canvas canvas, string propertyName)
    {
        return ConvertValue(value, canvas, propertyName, null);
    }

    public static Quantity2 ConvertValue(CssValue3 value, Canvas canvas, string propertyName, ITextMetrics metrics)
    {
        // Only CSSValueType 1 is converted; any other kind of value falls through to the final
        // null.
        if (value.CSSValueType == 1)
        {
            CssPrimitiveValue primitive = (CssPrimitiveValue)value;
            ushort type = primitive.PrimitiveType;
            switch (type)
            {
                // Types 1 and 5 share one factory, and both read the float as type 5.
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
                case 3:
                    // The em size is converted to Option14 before the multiply; for a root canvas
                    // and the special property a value of 2 becomes 2 times 16 converted to
                    // Option14.
                    Quantity2 emSize = GetEmSize(canvas, propertyName);
                    return Measurement.CreateHzmSixth(primitive.GetFloatValue(3) * emSize.ConvertTo(TagKind.Option14));
                case 4:
                    // With a canvas, the metrics come from the canvas and replace the argument;
                    // without one, the metrics the caller passed are used.
                    if (canvas != null)
                    {
                        metrics = GetTextMetrics(canvas, propertyName);
                    }
                    return Measurement.CreateHzmSixth(primitive.GetFloatValue(4) * metrics.GetMaxWidth());
                case 20:
                    if (canvas != null)
                    {
                        metrics = GetTextMetrics(canvas, propertyName);
                    }
                    return Measurement.CreateHzmSixth(primitive.GetFloatValue(20) * metrics.MeasureChar('0'));
                case 19:
                    return Measurement.CreateHzmSixth(GetRootFontSize(canvas, propertyName) * primitive.GetFloatValue(19));
                case 2:
                    return ProjectorRegistry.ProjectByName((ISessionScope)canvas, primitive.GetFloatValue(2), propertyName);
                // These types are recognised but have no conversion, so they return null.
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 18:
                    return null;
            }
        }
        return null;
    }

    private static double GetRootFontSize(Canvas canvas, string propertyName)
    {
        // For the special property on a root canvas the base is a fixed 16 converted to Option14;
        // otherwise it is GetScale, so the canvas must be an ImageElement4.
        if ((propertyName == StringDecoder2.GetString(1580726158)) && canvas.GetParent() == null)
        {
            return Measurement.CreateHzmSeventh(16).ConvertTo(TagKind.Option14);
        }
        return ((ImageElement4)canvas).GetScale();
    }

    private static Quantity2 GetEmSize(Canvas canvas, string propertyName)
    {
        // For the special property the size comes from the parent's surface, or is 16 when there
        // is no parent; other properties read the canvas's own surface.
        if ((propertyName == StringDecoder2.GetString(1580726158)))
        {
            if (canvas.GetParent() == null)
            {
                return Measurement.CreateHzmSeventh(16);
            }
            Quantity2 size = canvas.GetParent().GetSurface().GetFontSize();
            return size;
        }
        return canvas.GetSurface().GetFontSize();
    }

    private static ITextMetrics GetTextMetrics(Canvas canvas, string propertyName)
    {
        // Uses the same parent rule as GetEmSize, but a root canvas falls back to its own metrics
        // instead of a fixed value.
        if ((propertyName == StringDecoder2.GetString(1580726158)) && canvas.GetParent() != null)
        {
            ITextMetrics metrics = ((ImageElement4)canvas.GetParent()).GetMetrics();
            return metrics;
        }
        return ((ImageElement4)canvas).GetMetrics();
    }

    public static Quantity2 ConvertUnit(LengthValue length)
    {
        Quantity2 result = ConvertUnit(length, null, null);
        return result;
    }

    public static Quantity2 ConvertUnit(LengthValue length, Canvas canvas, string propertyName)
    {
        switch (length.UnitType)
        {
            case 1:
            case 5:
                return Measurement.CreateHzmSeventh(length.Value);
            case 6:
                return Measurement.CreateHzmFirst(length.Value);
            case 7:
                return Measurement.CreateHzmSecond(length.Value);
            case 8:
                return Measurement.CreateHzmFourth(length.Value);
            case 10:
                return Measurement.CreateHzmFifth(length.Value);
            case 9:
                return Measurement.CreateHzmSixth(length.Value);
            case 3:
                Quantity2 emSize = GetEmSize(canvas, propertyName);
                return Measurement.CreateHzmSixth(length.Value * emSize.ConvertTo(TagKind.Option14));
            case 4:
                IFontMetrics font = GetTextMetrics(canvas, propertyName).GetFontFamily();
                Quantity2 size = GetEmSize(canvas, propertyName);
                // Scales by the em size times GetFlags over GetLeft; for example a value of 1 with
                // GetFlags 500, GetLeft 1000 and an em size of 16 gives 8.
                return Measurement.CreateHzmSixth((length.Value * font.GetFlags() * (float)size.ConvertTo(TagKind.Option14)) / font.GetLeft());
            case 2:
                return ProjectorRegistry.ProjectByName((ISessionScope)canvas, length.Value, propertyName);
        }
        return null;
    }
}
