/// <summary>
/// Mutable header with flags, a long timestamp, and width, height, depth, stride and padding, all
/// zero until assigned.
/// </summary>
internal sealed class RecordHeader3
{
    public int Flags;
    public long Timestamp;
    public int Width;
    public int Height;
    public int Depth;
    public int Stride;
    public int Padding;
}
