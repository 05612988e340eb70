/// <summary>
/// Mutable grid area that records its four edges together with column and row counts.
/// </summary>
internal sealed class GridBounds
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
    public int Columns;
    public int Rows;
}
