internal sealed partial class Node : BaseNode
{
	[System.Runtime.CompilerServices.SpecialName]
	internal override int ArgumentCount()
	{
		return 2;
	}

	internal override void Accept(INodeVisitor a)
	{
		a.VisitNode(this);
	}

	public Node CloneNode()
	{
		// Clones within this node's own Context and casts the result back to Node.
		Node result = (Node)CloneWithContext(true, Context);
		return result;
	}

	internal override INode Clone(bool a, CloneContext b)
	{
		EnsureInitialized();
		// The copy takes the passed context b, then copies this node's state after
		// EnsureInitialized runs.
		Node node = new Node(b);
		node.CopyFrom(this);
		return node;
	}
}
