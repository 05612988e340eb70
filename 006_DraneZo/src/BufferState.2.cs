/// <summary>
/// Holds four public mutable fields, an int index and size plus a long offset and capacity, and is
/// open to subclassing.
/// </summary>
internal class BufferState
{
    public int Index;
    public long Offset;
    public int Size;
    public long Capacity;
}
