/// <summary>
/// Mutable record of start and end positions as ints and a length and total as longs.
/// </summary>
internal class FrameInfo
{
    public int Start;
    public long Length;
    public int End;
    public long Total;
}
