/// <summary>
/// Abstract color space whose subclasses supply a float array of default component values and a
/// float array of ranges.
/// </summary>
internal abstract class ColorComponentSpace : ColorSpaceBase
{
    public abstract float[] GetDefaultValues();
    public abstract float[] GetRanges();
}
