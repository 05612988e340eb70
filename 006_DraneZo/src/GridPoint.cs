/// <summary>
/// A mutable point made of two short coordinates and a visibility flag.
/// </summary>
internal sealed class GridPoint
{
    public short X;

    public short Y;

    public bool IsVisible;

    public GridPoint(short x, short y, bool isVisible)
    {
        X = x;
        Y = y;
        IsVisible = isVisible;
    }
}
