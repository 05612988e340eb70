/// <summary>
/// Plain data holder for a block: an int index, a long offset, an int size and a long capacity.
/// </summary>
internal class BlockInfo
{
    public int Index;
    public long Offset;
    public int Size;
    public long Capacity;
}
