/// <summary>
/// Multiplies a colour's HSL saturation by the timestamp value and keeps its alpha; 0.5 halves
/// saturation and 0 gives grey.
/// </summary>
internal sealed class ScaleFilter : TimedState
{
    public override ColorValue9 Chain(ColorValue9 color)
    {
        HslColor2 hsl = new HslColor2(color);
        hsl.SetSaturation(hsl.GetSaturation() *
           GetTimestamp().GetValue());
        return new ColorValue9(color
           .GetAlpha(), hsl.ToRgb());
    }

    protected override TimedState Create()
    {
        return new ScaleFilter();
    }
}
