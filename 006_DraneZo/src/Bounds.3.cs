/// <summary>
/// Mutable value type holding four integer edges. Because it is a struct, an assignment copies all
/// four fields.
/// </summary>
internal struct Bounds
{
    public int Left;
    public int Top;
    public int Right;
    public int Bottom;
}
