/// <summary>
/// Abstract base whose subclasses hand out bytes one at a time through NextByte.
/// </summary>
internal abstract class ByteSource
{
    public abstract byte NextByte();
}
