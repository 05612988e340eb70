/// <summary>
/// Rectangle given by four integer edges: left, top, right and bottom.
/// </summary>
internal struct IntRect
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
}
