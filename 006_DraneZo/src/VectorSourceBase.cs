/// <summary>
/// ColorBase subclass whose derived types supply the component and default float arrays.
/// </summary>
internal abstract class VectorSourceBase : ColorBase
{
    public abstract float[] GetComponents();

    public abstract float[] GetDefaults();
}
