/// <summary>
/// Mutable record of a packet's size, 64-bit offset, width, height, depth, stride and flags.
/// </summary>
internal sealed class PacketInfo
{
    public int size;
    public long offset;
    public int width;
    public int height;
    public int depth;
    public int stride;
    public int flags;
}
