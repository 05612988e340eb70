internal sealed partial class LeafHandle : ShapeWithPoints
{
	internal override void Accept(ContentVisitorBase visitor)
	{
		visitor.OnLeafHandle(this);
	}

	internal override int GetRepeatInterval()
	{
		return 3;
	}

	public LeafHandle CloneLeaf()
	{
		// Clones into the same registry that this handle uses.
		return (LeafHandle)CreateChild(true, context3);
	}

	/// <summary>
	/// The deep flag is ignored, so every clone is built the same way and linked to this leaf
	/// through AddChild.
	/// </summary>
	internal override TreeNode4 CreateChild(bool deep, ResourceRegistry4 registry)
	{
		EnsureValid();
		LeafHandle leaf = new LeafHandle(registry);
		leaf.AddChild(this);
		return leaf;
	}
}
