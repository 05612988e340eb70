/// <summary>
/// Turns a percentage into pixels of the containing block's reference length: 50 against 640 px
/// gives 320 px.
/// </summary>
internal sealed class PercentLengthConverter : LengthConverterBase
{
    protected override LengthValue ConvertPercentValue(LayoutContext context, double percent)
    {
        double ratio = percent / 100d;
        PixelLength length = LengthFactory.FromPixels(ratio * context.GetContainingBlock().GetReferenceLength().ConvertTo(LengthUnit.Pixels));
        return length;
    }
}
