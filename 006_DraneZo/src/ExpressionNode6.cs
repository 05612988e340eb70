internal sealed partial class ExpressionNode6 : ShapeWithPoints
{
	/// <summary>
	/// Double dispatch: hands this node to the visitor method specific to this node type.
	/// </summary>
	internal override void __n8434553e4cedd6c23429b2a2(ContentVisitorBase visitor)
	{
		visitor.__n34eb3fc8f9b7b6deaa5fff1f(this);
	}

	public new ExpressionNode6 Clone()
	{
		ExpressionNode6 obj = (ExpressionNode6)this.CreateChild(true, this.context3);
		return obj;
	}

	/// <summary>
	/// Runs EnsureValid first, then creates a new node in the given registry and passes this node
	/// to AddChild. The deep flag plays no part in the result.
	/// </summary>
	internal override TreeNode4 Clone(bool deep, ResourceRegistry4 registry)
	{
		this.EnsureValid();
		ExpressionNode6 obj = new ExpressionNode6(registry);
		obj.AddChild(this);
		TreeNode4 result = obj;
		return result;
	}

	/// <summary>
	/// A fixed value of 4 for this node type.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal override int GetRepeatInterval()
	{
		return 4;
	}
}
