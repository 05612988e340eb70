/*
 * A syntax node holding one inner node and a negation flag, built with kind YieldExpression.
 * Visitors reach it through VisitGuard, enumeration returns the inner node as an optional child,
 * and Rebase makes a new node only when the inner node changes.
 */
using System.Runtime.CompilerServices;

namespace DraneZo;

internal sealed class InvertibleNode : ListBackedPropertyHost
{
	private ListBackedPropertyHost innerNode;

	private bool isNegated;

	public InvertibleNode(ListBackedPropertyHost inner, bool negated)
		: base(NodeKind5.YieldExpression)
	{
		SetInnerNode(inner);
		SetIsNegated(negated);
	}

	/// <summary>
	/// Gets the expression whose value is being yielded.
	/// </summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal ListBackedPropertyHost GetInnerNode()
	{
		return innerNode;
	}

	private void SetInnerNode(ListBackedPropertyHost inner)
	{
		innerNode = inner;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal bool GetIsNegated()
	{
		return isNegated;
	}

	private void SetIsNegated(bool negated)
	{
		isNegated = negated;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private InvertibleNode CreateWith(ListBackedPropertyHost inner)
	{
		// Carries the negation flag over, so a rebased node differs only in its inner node.
		return new InvertibleNode(inner, GetIsNegated());
	}

	internal override ElementBase AcceptVisitor(ref ExpressionContext.NodeEnumerator enumerator)
	{
		return enumerator.NextOptional((ElementBase)GetInnerNode());
	}

	protected internal override object __n8434553e4cedd6c23429b2a2(NodeVisitor visitor)
	{
		return visitor.VisitGuard(this);
	}

	public InvertibleNode Rebase(ListBackedPropertyHost inner)
	{
		// Compares by reference, so an equal but separate inner node still yields a new node,
		// while the same instance returns this.
		if ((object)inner != GetInnerNode())
		{
			return CreateWith(inner);
		}
		return this;
	}
}
