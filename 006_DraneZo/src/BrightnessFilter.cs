/// <summary>
/// Rotates each color's hue by half a turn through HslColor2, subtracting 1 when the result passes
/// 1; GetTag returns a new instance.
/// </summary>
internal sealed class BrightnessFilter : ColorFilterBase
{
    public override ColorValue9 Chain(ColorValue9 color)
    {
        HslColor2 hsl = new HslColor2(color);
        double hue = hsl.GetHue() + 0.5;
        if (hue > 1d)
        {
            hue = hue - 1d;
        }

        hsl.SetHue(hue);
        return hsl.ToRgb();
    }

    public override IChainable2 GetTag()
    {
        return new BrightnessFilter();
    }
}
