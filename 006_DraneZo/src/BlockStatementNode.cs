/// <summary>
/// Holds a block's statement list, which construction keeps non-null. Visitors are dispatched to
/// VisitBlockStatement, and compiling hands the list to the context enumerator's TakeFromList.
/// </summary>
internal sealed class BlockStatementNode : PropertyValue2
{
	private NodeList<PropertyValue2> statements;

	public BlockStatementNode(NodeList<PropertyValue2> list) : base(NodeKind2.BlockStatement)
	{
		this.SetStatements(list);
	}

	private void SetStatements(NodeList<PropertyValue2> list)
	{
		// A null list becomes an empty one, so GetStatements and Compile never receive null.
		if (list == null)
		{
			this.statements = new NodeList<PropertyValue2>();
		}
		else
		{
			this.statements = list;
		}
	}

	internal NodeList<PropertyValue2> GetStatements()
	{
		return this.statements;
	}

	private static BlockStatementNode Create(NodeList<PropertyValue2> list)
	{
		return new BlockStatementNode(list);
	}

	internal override Expression4 Compile(ref NodeSequence.NodeEnumerator context)
	{
		return context.TakeFromList(GetStatements());
	}

	protected internal override object Accept(IVisitor2 visitor)
	{
		return visitor.VisitBlockStatement(this);
	}

	public BlockStatementNode EnsureStatements(NodeList<PropertyValue2> list)
	{
		// When IsSameAs reports the list unchanged, the same node is returned, so callers rebuild
		// only on a real change.
		if (list.IsSameAs(GetStatements()))
		{
			return this;
		}
		return BlockStatementNode.Create(list);
	}
}
