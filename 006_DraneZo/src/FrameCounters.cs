/// <summary>
/// Eight public int fields for size, offset and bounds, all zero when constructed.
/// </summary>
internal sealed class FrameCounters
{
    public int Width;

    public int Height;

    public int OffsetX;

    public int OffsetY;

    public int MinX;

    public int MinY;

    public int MaxX;

    public int MaxY;
}
