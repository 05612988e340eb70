/// <summary>
/// Four int edge offsets, ordered top, right, bottom and left.
/// </summary>
internal struct Margins {
    public int Top;
    public int Right;
    public int Bottom;
    public int Left;
}
