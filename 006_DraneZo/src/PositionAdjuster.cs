/// <summary>
/// Shifts a color's HSL lightness by the timestamp offset and keeps its alpha; Create returns a new
/// instance.
/// </summary>
internal sealed class PositionAdjuster : TimedState
{
    public override ColorValue9 Chain(ColorValue9 color)
    {
        HslColor2 hsl = new HslColor2(color);
        hsl.SetLightness(hsl.GetLightness() + GetTimestamp().GetOffset());
        return new ColorValue9(color.GetAlpha(), hsl.ToRgb());
    }

    protected override TimedState Create()
    {
        return new PositionAdjuster();
    }
}
