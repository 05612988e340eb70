/// <summary>
/// Mutable holder for a box's four edges, its width, height, depth and rank.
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
    public int Rank;
}
