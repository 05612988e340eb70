/// <summary>
/// Wraps each child of the node in a ChildElementB reader, in list order, after sizing the children
/// array to the child count; any child that is not a ChildNodeB stops the build with a
/// BuildException naming the node.
/// </summary>
internal sealed class ChildNodeBBuilder : NodeScanner
{
    protected override void EnsureChildren()
    {
        ChildNodeB childNode = null;
        this.children = new IReader[this.node.GetChildList().Count];
        for (int i = 0; i < this.node.GetChildList().Count; i++)
        {
            childNode = this.node.GetChildList()[i] as ChildNodeB;
            if (childNode == null)
            {
                throw new BuildException(string.Format(StringTable5.Lookup(-844789689), this.node.GetName()));
            }
            this.children[i] = new ChildElementB(childNode, this.node);
        }
    }
}
