internal sealed partial class TreeNode : VisitableNode
{
    /// <summary>
    /// Double dispatch: the visitor picks its handling from the overload taking this node type.
    /// </summary>
    internal override void __n72d2fe7acacea9c74a24f352(NodeVisitor visitor)
    {
        visitor.__nf66cd2443801079413564404(this);
    }

    internal override int Kind()
    {
        return 3;
    }

    /// <summary>
    /// Returns a copy of this instance.
    /// </summary>
    /// <returns>A cloned instance of this object.</returns>
    public TreeNode Clone()
    {
        // A public clone is always deep and reuses this node's own clone context.
        TreeNode copy = (TreeNode)__nc3a0ecd5a15f553e6f67d668(true, cyec);
        return copy;
    }

    internal override CloneResult Clone(bool deep, CloneContext context)
    {
        cyem();
        // The copy is bound to the supplied context, not to this node's context.
        TreeNode clone = new TreeNode(context);
        clone.__n0420b511cc42aa25e5e0597c(this);
        return clone;
    }
}
