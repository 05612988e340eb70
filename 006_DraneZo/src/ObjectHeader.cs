/// <summary>
/// Mutable record of an object number, a generation and a long offset.
/// </summary>
internal sealed class ObjectHeader
{
    public int Number;
    public int Generation;
    public long Offset;
}
