/// <summary>
/// Holds a box's edges, size, depth and weight as mutable public int fields.
/// </summary>
internal sealed class BoxMetrics
{
    public int Left;

    public int Top;

    public int Right;

    public int Bottom;

    public int Width;

    public int Height;

    public int Depth;

    public int Weight;
}
