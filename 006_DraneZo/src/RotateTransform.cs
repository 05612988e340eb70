/// <summary>
/// Colour filter that replaces the hue with a value taken from the angle.
/// </summary>
internal sealed class RotateTransform : ColorFilterBase
{
    private Angle2 matrix;

    public override ColorValue9 Chain(ColorValue9 color)
    {
        HslColor2 hsl = new HslColor2(color);
        // The value is divided by 360 to scale it to the 0 to 1 hue range. For example, 180 gives
        // 0.5.
        hsl.SetHue(GetMatrix().GetCosine() / 360d);
        return new ColorValue9(color.GetAlpha(), hsl.ToRgb());
    }

    public override IChainable2 GetTag()
    {
        // The copy shares the same angle reference.
        RotateTransform copy = new RotateTransform();
        copy.SetMatrix(GetMatrix());
        return copy;
    }

    public Angle2 GetMatrix()
    {
        return matrix;
    }

    public void SetMatrix(Angle2 value)
    {
        matrix = value;
    }
}
