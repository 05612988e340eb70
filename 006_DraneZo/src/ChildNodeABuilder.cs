/// <summary>
/// Wraps each child of the node in a ChildElementA reader, in list order, after sizing the children
/// array to the child count; any child that is not a ChildNodeA stops the build with a
/// BuildException naming the node.
/// </summary>
internal sealed class ChildNodeABuilder : FlagEnforcingBase
{
    protected override void EnsureChildren()
    {
        ChildNodeA childNode = null;
        this.children = new IReader[this.node.GetChildList().Count];
        for (int i = 0; i < this.node.GetChildList().Count; i++)
        {
            childNode = this.node.GetChildList()[i] as ChildNodeA;
            if (childNode == null)
            {
                throw new BuildException(string.Format(StringTable5.Lookup(-844789689), this.node.GetName()));
            }
            this.children[i] = new ChildElementA(childNode, this.node);
        }
    }
}
