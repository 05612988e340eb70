/// <summary>
/// Mutable integer rectangle stored as its four edges.
/// </summary>
internal struct RectInt
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
}
