/*
 * Expression node of kind ObjectExpression that holds a read-only list of elements. Evaluation
 * passes that list to the enumerator's NextFromList, and visitors are dispatched to VisitTypeList.
 */
using System.Runtime.CompilerServices;

internal sealed class ObjectExpressionNode : ListBackedPropertyHost
{
	private readonly ReadOnlyArray<ElementBase> target;

	public ObjectExpressionNode(ReadOnlyArray<ElementBase> startingChain)
		: base(NodeKind5.ObjectExpression)
	{
		target = startingChain;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal ReadOnlyArray<ElementBase> GetTarget()
	{
		return target;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private static ObjectExpressionNode Create(ReadOnlyArray<ElementBase> startingChain)
	{
		return new ObjectExpressionNode(startingChain);
	}

	internal override ElementBase Evaluate(ref ExpressionContext.NodeEnumerator evaluator)
	{
		return evaluator.NextFromList(GetTarget());
	}

	protected internal override object Accept(NodeVisitor visitor)
	{
		return visitor.VisitTypeList(this);
	}

	/// <summary>
	/// Returns this node when the incoming list has the same items, so an unchanged tree keeps its
	/// node. Otherwise it builds a new node and leaves this one untouched.
	/// </summary>
	public ObjectExpressionNode Merge(ReadOnlyArray<ElementBase> startingChain)
	{
		if (startingChain.SameItems(GetTarget()))
		{
			return this;
		}
		return Create(startingChain);
	}
}
