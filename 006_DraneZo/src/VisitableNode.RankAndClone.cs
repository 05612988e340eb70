internal sealed partial class VisitableNode : NodeBase
{
	/// <summary>
	/// Double dispatch: the visitor's overload for VisitableNode runs.
	/// </summary>
	internal override void Accept(Visitor visitor)
	{
		visitor.Visit(this);
	}

	internal override int Rank
	{
		get { return 2; }
	}

	/// <summary>
	/// Deep-clones into the node's own context; the cast throws if CloneNode returns another node
	/// type.
	/// </summary>
	public VisitableNode CloneDefault()
	{
		VisitableNode node = (VisitableNode)this.CloneNode(true, this.OwnerContext);
		return node;
	}

	/// <summary>
	/// CheckState runs before copying; the copy belongs to the passed context.
	/// </summary>
	internal override Node Clone(bool deep, Context context)
	{
		this.CheckState();
		VisitableNode node = new VisitableNode(context);
		node.CopyFrom(this);
		Node result = node;
		return result;
	}
}
