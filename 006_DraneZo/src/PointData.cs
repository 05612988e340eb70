/// <summary>
/// Mutable record of position, size, flags and index as ints, with a long offset.
/// </summary>
internal sealed class PointData
{
    public int X;

    public long Offset;

    public int Y;

    public int Width;

    public int Height;

    public int Flags;

    public int Index;
}
