/// <summary>
/// Node holding one ListBackedPropertyHost, built with kind NodeKind5.ThrowStatement and set only
/// from the constructor through a private setter. ToNode casts the expression to ElementBase and
/// passes it to the enumerator's NextSingle, while Accept dispatches to the visitor's VisitIndex.
/// WithExpression returns this same instance when given the identical reference and otherwise
/// builds a new node, so rewrites that change nothing keep the node's identity.
/// </summary>
internal sealed class ExpressionStatement : FillableResource {
	private ListBackedPropertyHost expression;

	public ExpressionStatement(ListBackedPropertyHost expression)
		: base(NodeKind5.ThrowStatement)
	{
		SetExpression(expression);
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	internal ListBackedPropertyHost GetExpression()
	{
		return expression;
	}

	private void SetExpression(ListBackedPropertyHost value)
	{
		expression = value;
	}

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
	private static ExpressionStatement Create(ListBackedPropertyHost expression)
	{
		return new ExpressionStatement(expression);
	}

	internal override ElementBase ToNode(ref ExpressionContext.NodeEnumerator enumerator)
	{
		return enumerator.NextSingle((ElementBase)GetExpression());
	}

	protected internal override object Accept(NodeVisitor visitor)
	{
		return visitor.VisitIndex(this);
	}

	public ExpressionStatement WithExpression(ListBackedPropertyHost expression)
	{
		if ((object)expression == (object)GetExpression())
		{
			return this;
		}
		return Create(expression);
	}
}
