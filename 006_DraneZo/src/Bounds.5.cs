/// <summary>
/// Value type with four integer edges: left, top, right and bottom.
/// </summary>
internal struct Bounds
{
    public int Left;

    public int Top;

    public int Right;

    public int Bottom;
}
