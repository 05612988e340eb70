/// <summary>
/// Pairs a ModelChild with the NodeDispatcher that owns it, so visitors receive the wrapper itself
/// instead of the wrapped child.
/// </summary>
[System.Serializable]
internal sealed class VisitableWrapper : ModelChild
{
	private ModelChild wrapped;

	private NodeDispatcher owner;

	public VisitableWrapper(NodeDispatcher owner, ModelChild wrapped)
	{
		SetWrapped(wrapped);
		SetOwner(owner);
	}

	public ModelChild GetWrapped()
	{
		return wrapped;
	}

	public void SetWrapped(ModelChild wrapped)
	{
		this.wrapped = wrapped;
	}

	public NodeDispatcher GetOwner()
	{
		return owner;
	}

	public void SetOwner(NodeDispatcher owner)
	{
		this.owner = owner;
	}

	[System.Diagnostics.DebuggerStepThrough]
	public override void Accept(IVisitor5 visitor)
	{
		// The wrapped child is not visited here; only the wrapper reaches the visitor.
		visitor.Visit(this);
	}
}
