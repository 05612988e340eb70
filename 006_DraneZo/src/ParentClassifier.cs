/// <summary>
/// Ranks nodes by parentage: GetPriority returns 1 when node.Parent() is the very instance given at
/// construction, and 2 otherwise.
/// </summary>
internal sealed class ParentClassifier : ValueProvider
{
    private TreeNode18 parent;

    public ParentClassifier(TreeNode18 parentNode)
    {
        parent = parentNode;
    }

    public override short GetPriority(TreeNode18 node)
    {
        TreeNode18 nodeParent = node.Parent();
        if (ReferenceEquals(nodeParent, parent))
            return 1;
        return 2;
    }
}
