/// <summary>
/// Converts length values into the unit code held in targetUnit, which is 9 unless the full
/// constructor sets it. The viewport, the current and root font sizes and the text metrics serve as
/// context. Convert picks a formula by the value's primitive type code. Codes that need context the
/// instance lacks return the input unchanged, as do values that are not LengthValue3.
/// </summary>
internal sealed class UnitScaling : EvaluationContext, IUnitConverter {
    private LineSegment2 viewport;
    private System.Nullable<float> fontSize;
    private ITextMetrics textMetrics;
    private System.Nullable<float> rootFontSize;
    private ushort targetUnit = 9;
    /// <summary>
    /// Leaves the viewport, font sizes and metrics null, so relative codes such as 3, 4, 19, 20 and
    /// 31 to 34 come back unconverted.
    /// </summary>
    public UnitScaling() {
    }
    public UnitScaling(ushort unit, LineSegment2 viewportSize, float currentFontSize, ITextMetrics metrics, float rootSize) {
        targetUnit = unit;
        viewport = viewportSize;
        fontSize = new System.Nullable<float>(currentFontSize);
        rootFontSize = new System.Nullable<float>(rootSize);
        textMetrics = metrics;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public ushort GetCode() {
        return targetUnit;
    }
    public CssValue2 Convert(CssValue2 value) {
        LengthValue3 length = value as LengthValue3;
        // Anything that is not a LengthValue3, including null, is returned as it is.
        if ((CssValue3)length == null) {
            return value;
        }
        CssPrimitiveValue primitive = length;
        IFontMetrics fontMetrics;
        double extent;
        // result stays null when a case lacks its context, which sends control to the final return
        // of the unchanged value.
        System.Nullable<float> result = null;
        switch (primitive.PrimitiveType) {
        // Codes 1, 11, 12 and 13 return with their original unit code, not targetUnit.
        case 1:
            result = primitive.GetFloatValue(primitive.PrimitiveType);
            return new LengthValue3(result.Value, primitive.PrimitiveType);
        case 2:
            return value;
        case 3:
            if (fontSize.HasValue) {
                // Example: a value of 2 with fontSize 16 gives 32 in targetUnit.
                result = fontSize.Value * primitive.GetFloatValue(primitive.PrimitiveType);
            }
            break;
        case 19:
            if (rootFontSize.HasValue) {
                result = rootFontSize * primitive.GetFloatValue(primitive.PrimitiveType);
            }
            break;
        case 4:
            if (fontSize.HasValue && textMetrics != null) {
                fontMetrics = textMetrics.GetFontFamily();
                // The value is multiplied by GetFlags times fontSize and divided by GetLeft, both
                // taken from the text metrics' font family. Both fontSize and textMetrics must be
                // set.
                result = primitive.GetFloatValue(primitive.PrimitiveType) * fontMetrics.GetFlags() * fontSize.Value / fontMetrics.GetLeft();
                return new LengthValue3(result.Value, targetUnit);
            }
            break;
        case 20:
            if (textMetrics != null) {
                // Scales the value by the measured width of the character '0'.
                result = textMetrics.MeasureChar('0') * primitive.GetFloatValue(primitive.PrimitiveType);
                return new LengthValue3(result.Value, targetUnit);
            }
            break;
        case 11:
            result = primitive.GetFloatValue(primitive.PrimitiveType);
            return new LengthValue3(result.Value, primitive.PrimitiveType);
        case 12:
            // Multiplies by 180/π, so 3.14159 becomes about 180.
            result = (float)(primitive.GetFloatValue(primitive.PrimitiveType) * 180d / 3.141592653589793);
            return new LengthValue3(result.Value, primitive.PrimitiveType);
        case 13:
            // Multiplying by 0.9 means 100 becomes 90.
            result = primitive.GetFloatValue(primitive.PrimitiveType) * 0.9f;
            return new LengthValue3(result.Value, primitive.PrimitiveType);
        case 6:
            // Codes 6 to 10 each go through a different Measurement factory and are read back with
            // TagKind.Option14.
            result = (float)Measurement.CreateHzmFirst(primitive.GetFloatValue(primitive.PrimitiveType)).ToDouble(TagKind.Option14);
            break;
        case 7:
            result = (float)Measurement.CreateHzmSecond(primitive.GetFloatValue(primitive.PrimitiveType)).ToDouble(TagKind.Option14);
            break;
        case 8:
            result = (float)Measurement.CreateHzmFourth(primitive.GetFloatValue(primitive.PrimitiveType)).ToDouble(TagKind.Option14);
            break;
        case 9:
            result = (float)Measurement.CreateHzmSixth(primitive.GetFloatValue(primitive.PrimitiveType)).ToDouble(TagKind.Option14);
            break;
        case 10:
            result = (float)Measurement.CreateHzmFifth(primitive.GetFloatValue(primitive.PrimitiveType)).ToDouble(TagKind.Option14);
            break;
        case 31:
            if (viewport != null) {
                // Takes a percentage of viewport.End; a value of 50 with End 600 gives 300.
                result = (float)(primitive.GetFloatValue(primitive.PrimitiveType) * viewport.End().ToDouble(TagKind.Option14) / 100d);
                return new LengthValue3(result.Value, targetUnit);
            }
            break;
        case 32:
            if (viewport != null) {
                // Works like code 31 but against viewport.Start.
                result = (float)(primitive.GetFloatValue(primitive.PrimitiveType) * viewport.Start().ToDouble(TagKind.Option14) / 100d);
                return new LengthValue3(result.Value, targetUnit);
            }
            break;
        case 33:
        case 34:
            if (viewport != null) {
                extent = primitive.PrimitiveType == 33 ? System.Math.Min(viewport.Start().ToDouble(), viewport.End().ToDouble()) : System.Math.Max(viewport.Start().ToDouble(), viewport.End().ToDouble());
                result = (float)(primitive.GetFloatValue(primitive.PrimitiveType) * extent / 100d);
            }
            break;
        case 5:
        case 14:
        case 15:
        case 16:
        case 17:
        case 18:
        case 21:
        case 22:
        case 23:
        case 24:
        case 25:
        case 26:
        case 27:
        case 28:
        case 29:
        case 30:
        default:
            // Code 5, codes 14 to 18, codes 21 to 30 and every unlisted code share the
            // CreateHzmSeventh conversion.
            result = (float)Measurement.CreateHzmSeventh(primitive.GetFloatValue(primitive.PrimitiveType)).ToDouble(TagKind.Option14);
            break;
        }
        if (result.HasValue) {
            return new LengthValue3(result.Value, targetUnit);
        }
        return value;
    }
}
