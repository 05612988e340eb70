/// <summary>
/// Abstract int-to-int mapping that each subclass implements through Transform.
/// </summary>
internal abstract class ValueTransform
{
    public abstract int Transform(int p0);
}
