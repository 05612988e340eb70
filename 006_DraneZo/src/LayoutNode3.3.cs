/// <summary>
/// Holds integer edges, a depth, a label and a parent link for one node.
/// </summary>
internal sealed class LayoutNode3
{
    public int Left;

    public int Top;

    public int Right;

    public int Bottom;

    public int Depth;

    public string Label;

    public LayoutNode3 Parent;
}
