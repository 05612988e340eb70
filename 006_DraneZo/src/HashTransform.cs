/// <summary>
/// Replaces a color's HSL lightness with a value derived from the current timestamp while keeping
/// alpha; Create returns a fresh instance.
/// </summary>
internal sealed class HashTransform : TimedState
{
    public override ColorValue9 Chain(ColorValue9 color)
    {
        HslColor2 hsl = new HslColor2(color);
        hsl.SetLightness(GetTimestamp().gouk());
        return new ColorValue9(color.GetAlpha(), hsl.ToRgb());
    }

    protected override TimedState Create()
    {
        return new HashTransform();
    }
}
