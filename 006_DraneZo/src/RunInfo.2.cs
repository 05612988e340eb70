/// <summary>
/// Mutable record of an id, a 64-bit start offset, an int length and a 64-bit length offset.
/// </summary>
internal class RunInfo
{
    public int Id;
    public long StartOffset;
    public int Length;
    public long LengthOffset;
}
