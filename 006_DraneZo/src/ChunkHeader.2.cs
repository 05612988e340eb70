/// <summary>
/// Plain mutable holder of six public int fields, all 0 on construction.
/// </summary>
internal sealed class ChunkHeader
{
    public int Flags;

    public int Offset;

    public int Size;

    public int Count;

    public int Step;

    public int Limit;
}
