/*
 * A node of kind 2 that passes itself to a ShapeVisitor. It copies by creating a fresh node in the
 * given page context and copying this node's state into it.
 */
using System.Runtime.CompilerServices;

internal sealed partial class CopyableNode : NodeBase
{
	internal override void Accept(ShapeVisitor visitor)
	{
		visitor.Visit(this);
	}

	[SpecialName]
	internal override int Kind() => 2;

	public CopyableNode Copy()
	{
		return (CopyableNode)Clone(true, pageContext);
	}

	internal override AnchorBase Copy(bool deep, PageContext context)
	{
		CheckState();
		CopyableNode copy = new CopyableNode(context);
		copy.CopyFrom(this);
		return copy;
	}
}
