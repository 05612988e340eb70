/// <summary>
/// Returns kind 1 for nodes whose ParentNode is the same reference as the stored parent, otherwise
/// 2.
/// </summary>
internal sealed class ParentScorer : NodeFlagSource
{
    private Node4 parent;

    public ParentScorer(Node4 parent)
    {
        this.parent = parent;
    }

    public override short ResolveKind(Node4 node)
    {
        if (!object.ReferenceEquals(node.ParentNode, parent))
        {
            return 2;
        }
        return 1;
    }
}
