/// <summary>
/// Multiplies a color's HSL lightness by the factor from GetTimestamp, then converts back to RGB
/// while keeping the original alpha.
/// </summary>
internal sealed class ScaleFilter3 : TimedState
{
    public override ColorValue9 Chain(ColorValue9 color)
    {
        HslColor2 hsl = new HslColor2(color);
        hsl.SetLightness(hsl.GetLightness() * GetTimestamp().GetFactor());
        return new ColorValue9(color.GetAlpha(), hsl.ToRgb());
    }

    protected override TimedState Create()
    {
        return new ScaleFilter3();
    }
}
