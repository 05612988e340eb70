/// <summary>
/// Abstract color space whose subclasses supply two float arrays, one from GetComponents and one
/// from GetDefaults.
/// </summary>
internal abstract class ColorSpaceBase : ColorSpaceRoot
{
    public abstract float[] GetComponents();

    public abstract float[] GetDefaults();
}
