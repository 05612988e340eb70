/// <summary>
/// Keeps a tree node's child definitions, parent node and expanded flag behind plain accessors.
/// SetChildren stores the caller's array as is and sets no child's parent.
/// </summary>
internal sealed class TreeNode : TagDefinition
{
    private TagDefinition[] children;
    private TreeNode parent;
    private bool expanded;

    public TagDefinition[] GetChildren()
    {
        return children;
    }

    public void SetChildren(TagDefinition[] value)
    {
        children = value;
    }

    public TreeNode GetParent()
    {
        return parent;
    }

    public void SetParent(TreeNode value)
    {
        parent = value;
    }

    public bool IsExpanded()
    {
        return expanded;
    }

    public void SetExpanded(bool value)
    {
        expanded = value;
    }
}
