/// <summary>
/// Holds four low/high float pairs read from a ParseContext. LoadRanges fills each pair from two
/// consecutive property ids, scales every read value down by 1000 and copies a lone nonzero bound
/// onto its missing partner. HasAnyValue then reports whether anything was set, and all bounds stay
/// 0 until LoadRanges runs.
/// </summary>
internal sealed class ColorRangeSet
{
    internal float PrimaryLow = 0, PrimaryHigh = 0;
    internal float SecondaryLow = 0, SecondaryHigh = 0;
    internal float TertiaryLow = 0, TertiaryHigh = 0;
    internal float QuaternaryLow = 0, QuaternaryHigh = 0;

    internal bool HasAnyValue()
    {
        if (PrimaryLow != 0 || PrimaryHigh != 0 || SecondaryLow != 0 || SecondaryHigh != 0 || TertiaryLow != 0 || TertiaryHigh != 0 || QuaternaryLow != 0 || QuaternaryHigh != 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns 0 when the context yields null for the id; otherwise the measured value divided by
    /// 1000, so 1500 becomes 1.5.
    /// </summary>
    static float ReadValue(ParseContext context, int propertyId)
    {
        Value2 value = context.__nf8dd773bda266fe0b4938a13(propertyId);
        if (value != null)
            return (float)((ITimingValues)value.__na0ba9654c4432c8d4b8ad9cf()).MeasureScale() / 1000f;
        else
            return default;
    }

    /// <summary>
    /// Zero means unset: low 2, high 0 gives 2 and 2, while two zeros or two set bounds are left
    /// unchanged.
    /// </summary>
    static void FillMissing(ref float low, ref float high)
    {
        if (low != 0 && high == 0)
            high = low;
        else
        if (low == 0 && high != 0)
            low = high;

    }

    internal void LoadRanges(ParseContext context)
    {
        PrimaryLow = ReadValue(context, 289);
        PrimaryHigh = ReadValue(context, 290);
        FillMissing(ref PrimaryLow, ref PrimaryHigh);

        SecondaryLow = ReadValue(context, 291);
        SecondaryHigh = ReadValue(context, 292);
        FillMissing(ref SecondaryLow, ref SecondaryHigh);

        TertiaryLow = ReadValue(context, 293);
        TertiaryHigh = ReadValue(context, 294);
        FillMissing(ref TertiaryLow, ref TertiaryHigh);

        QuaternaryLow = ReadValue(context, 295);
        QuaternaryHigh = ReadValue(context, 296);
        FillMissing(ref QuaternaryLow, ref QuaternaryHigh);
    }
}
