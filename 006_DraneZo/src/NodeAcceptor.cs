/// <summary>
/// Holds a vkt node and passes itself to the visitor's Visit overload.
/// </summary>
internal sealed class NodeAcceptor : shv
{
	private vkt node;

	internal NodeAcceptor(vkt node)
	{
		this.node = node;
	}

	internal vkt GetNode()
	{
		return this.node;
	}

	public override void Accept(IVisitor5 visitor)
	{
		visitor.Visit(this);
	}
}
