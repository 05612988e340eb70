/// <summary>
/// Mutable node with integer edges, a depth, a label, and a Next link that chains nodes into a
/// singly linked list.
/// </summary>
internal sealed class TreeNode {
    public int Top;
    public int Bottom;
    public int Left;
    public int Right;
    public int Depth;
    public string Label;
    public TreeNode Next;
}
