/*
 * Node of kind ExpressionContainer that wraps a single expression. Visitors reach it through
 * Accept. A rewriter is handed the expression as the node's only child. WithExpression gives
 * update semantics that leave the node unchanged when nothing changes.
 */
using System.Runtime.CompilerServices;

internal sealed class ExpressionHolder : ProcessorBase
{
	public ExpressionHolder(ListBackedPropertyHost expression) : base(JsxNodeKind.ExpressionContainer)
	{
		this.SetExpression(expression);
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	internal ListBackedPropertyHost GetExpression()
	{
		return this.expression;
	}

	private void SetExpression(ListBackedPropertyHost value)
	{
		this.expression = value;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private static ExpressionHolder Create(ListBackedPropertyHost expression)
	{
		return new ExpressionHolder(expression);
	}

	internal override ElementBase AcceptRewriter(ref ExpressionContext.NodeEnumerator enumerator)
	{
		return enumerator.NextSingle(this.GetExpression());
	}

	protected internal override object Accept(IVisitor visitor)
	{
		return visitor.Visit(this);
	}

	public ExpressionHolder WithExpression(ListBackedPropertyHost expression)
	{
		// The comparison is by reference. An equal but distinct expression object still produces a
		// new holder. The same object returns this instance untouched.
		bool flag = (object)expression == (object)this.GetExpression();
		ExpressionHolder result;
		if (flag)
		{
			result = this;
		}
		else
		{
			result = ExpressionHolder.Create(expression);
		}
		return result;
	}

	private ListBackedPropertyHost expression;
}
