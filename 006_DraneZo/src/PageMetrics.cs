/// <summary>
/// Mutable set of integer page measurements: edges, width, height, spacing and top margin.
/// </summary>
internal sealed class PageMetrics {
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
    public int Width;
    public int Height;
    public int Spacing;
    public int MarginTop;
}
