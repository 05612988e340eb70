/// <summary>
/// Abstract base whose subclasses report a one-byte kind code through GetKind.
/// </summary>
internal abstract class Descriptor
{
    public abstract byte GetKind();

    protected Descriptor()
    {
    }
}
