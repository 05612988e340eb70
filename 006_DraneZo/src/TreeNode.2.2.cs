/// <summary>
/// Tree node with a depth, four integers, a label, and a link upward to its parent only.
/// </summary>
internal sealed class TreeNode
{
    public int Depth;
    public int Value1;
    public int Value2;
    public int Value3;
    public int Value4;
    public string Label;
    public TreeNode Parent;
}
