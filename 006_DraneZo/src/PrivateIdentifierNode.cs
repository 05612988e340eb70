/*
 * A syntax node holding a single name fixed at construction. It resolves to no target and
 * dispatches to the visitor's VisitNull handler.
 */
using System.Runtime.CompilerServices;

[Register]
internal sealed class PrivateIdentifierNode : ListBackedPropertyHost
{
	private string identifierName;

	public PrivateIdentifierNode(string A_0)
		: base(NodeKind5.PrivateIdentifier)
	{
		SetIdentifierName(A_0);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal string GetIdentifierName()
	{
		return identifierName;
	}

	private void SetIdentifierName(string A_0)
	{
		identifierName = A_0;
	}

	internal override ElementBase ResolveTarget(ref ExpressionContext.NodeEnumerator A_0)
	{
		// Always null: this node never resolves to an element.
		return null;
	}

	protected internal override object __n8434553e4cedd6c23429b2a2(NodeVisitor A_0)
	{
		return A_0.VisitNull(this);
	}
}
