/*
 * Wraps one operand node as an await-expression node. Evaluation hands that operand to the
 * enumerator, visitors are sent to VisitConversion, and WithInner builds a new wrapper only when
 * the operand changes.
 */
using System.Runtime.CompilerServices;

internal sealed class AwaitExpressionWrapper : ListBackedPropertyHost
{
	private ListBackedPropertyHost inner;

	public AwaitExpressionWrapper(ListBackedPropertyHost operand)
		: base(NodeKind5.AwaitExpression)
	{
		SetInner(operand);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal ListBackedPropertyHost GetInner()
	{
		return inner;
	}

	private void SetInner(ListBackedPropertyHost operand)
	{
		inner = operand;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private static AwaitExpressionWrapper Create(ListBackedPropertyHost operand)
	{
		return new AwaitExpressionWrapper(operand);
	}

	internal override ElementBase Evaluate(ref ExpressionContext.NodeEnumerator enumerator)
	{
		return enumerator.NextSingle(GetInner());
	}

	protected internal override object __n8434553e4cedd6c23429b2a2(NodeVisitor visitor)
	{
		return visitor.VisitConversion(this);
	}

	public AwaitExpressionWrapper WithInner(ListBackedPropertyHost operand)
	{
		// A reference-equal operand returns this same instance, so a rewrite that changes nothing
		// allocates nothing.
		if ((object)operand == GetInner())
		{
			return this;
		}
		return Create(operand);
	}
}
