/// <summary>
/// A statement node of the ExportDefaultDeclaration kind that wraps a single Declarator. Accept
/// passes that declarator to the enumerator as its one child, and AcceptVisitor dispatches to the
/// visitor's callback for this node. WithExpression returns this same instance when the given
/// declarator compares equal with ==, and otherwise builds a fresh node rather than changing this
/// one.
/// </summary>
internal sealed class BindingContext : Statement
{
	private Declarator expression;
	public BindingContext(Declarator declarator)
		: base(NodeKind2.ExportDefaultDeclaration)
	{
		SetExpression(declarator);
	}

	internal Declarator GetExpression()
	{
		return expression;
	}

	private void SetExpression(Declarator declarator)
	{
		expression = declarator;
	}

	private static BindingContext Create(Declarator declarator)
	{
		return new BindingContext(declarator);
	}

	internal override Expression4 Accept(ref NodeSequence.NodeEnumerator enumerator)
	{
		return enumerator.TakeSingle(GetExpression());
	}

	protected internal override object AcceptVisitor(IVisitor2 visitor)
	{
		return visitor.__nb4f68e07f51af7a094a2b828(this);
	}

	public BindingContext WithExpression(Declarator declarator)
	{
		if (declarator == GetExpression())
		{
			return this;
		}
		return Create(declarator);
	}
}
