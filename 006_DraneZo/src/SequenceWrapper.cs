/// <summary>
/// A sequence-expression node holding one wrapped node handle; rewriting hands that handle to the
/// visitor state, and WithWrapped returns the same instance when Comparer.AreSame matches,
/// otherwise a new node.
/// </summary>
internal sealed class SequenceWrapper : Node2
{
	private readonly Handle<Node2> wrapped;

	public SequenceWrapper(Handle<Node2> wrapped)
		: base(NodeKind3.SequenceExpression)
	{
		this.wrapped = wrapped;
	}

	public Handle<Node2> GetWrapped()
	{
		return wrapped;
	}

	internal override Node3 Rewrite(ref VisitorHost.VisitorState state)
	{
		return state.RewriteNodes<Node2>(GetWrapped());
	}

	protected internal override object Accept(NodeVisitor4 visitor)
	{
		return visitor.VisitSequence(this);
	}

	public SequenceWrapper WithWrapped(Handle<Node2> wrapped)
	{
		if (Comparer.AreSame<Node2>(wrapped, GetWrapped()))
		{
			return this;
		}
		return new SequenceWrapper(wrapped);
	}
}
