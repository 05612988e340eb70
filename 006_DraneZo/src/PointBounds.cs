/// <summary>
/// Four integer edges of a rectangle, stored as public mutable fields.
/// </summary>
internal struct PointBounds {
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
}
