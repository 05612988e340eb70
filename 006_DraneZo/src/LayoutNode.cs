/// <summary>
/// Mutable node recording line, column, offset, length, depth and label, with a Parent reference
/// for chaining upward.
/// </summary>
internal sealed class LayoutNode
{
    public int Line;

    public int Column;

    public int Offset;

    public int Length;

    public int Depth;

    public string Label;

    public LayoutNode Parent;
}
