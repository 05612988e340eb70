/// <summary>
/// Mutable node holding integer box edges, a level, a label and a parent reference.
/// </summary>
internal sealed class TreeNode
{
    public int Left;

    public int Top;

    public int Right;

    public int Bottom;

    public int Level;

    public string Label;

    public TreeNode Parent;
}
