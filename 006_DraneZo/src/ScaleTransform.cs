/// <summary>
/// Multiplies a color's hue by the timestamp's scale in HSL space and keeps the original alpha;
/// Create returns a fresh instance.
/// </summary>
internal sealed class ScaleTransform : TimedState
{
    public override ColorValue9 Chain(ColorValue9 color)
    {
        HslColor2 hsl = new HslColor2(color);
        hsl.SetHue(hsl.GetHue() * GetTimestamp().GetScale());
        return new ColorValue9(color.GetAlpha(), hsl.ToRgb());
    }
    protected override TimedState Create()
    {
        return new ScaleTransform();
    }
}
