/// <summary>
/// Plain mutable record of a frame's length, its 64-bit offset and five integer attributes.
/// </summary>
internal sealed class FrameHeader
{
    public int Length;
    public long Offset;
    public int Kind;
    public int Flags;
    public int Level;
    public int Count;
    public int Index;
}
