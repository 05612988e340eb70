/// <summary>
/// Base visitor for expression nodes: VisitNode passes this visitor to the element's own method,
/// and the composite visits recurse through it. VisitNodes walks children in array order,
/// VisitWrapper and VisitLeaf visit one inner node, VisitCompound visits three in fixed order, and
/// the remaining hooks do nothing unless overridden.
/// </summary>
internal abstract class ContentVisitor
{
	public virtual void VisitNode(Expression element)
	{
		element.__n8434553e4cedd6c23429b2a2(this);
	}

	protected internal virtual void VisitNodes(ChainedSource element)
	{
		Expression[] children = element.GetItems();
		for (int i = 0; i < children.Length; i++)
		{
			Expression element2 = children[i];
			VisitNode(element2);
		}
	}

	protected internal virtual void VisitWrapper(TryExpression element)
	{
		VisitNode(element.euaa());
	}

	protected internal virtual void VisitGroup(DelegateAccessor artifact)
	{
	}

	protected internal virtual void VisitTag(ValueWrapper3 watermark)
	{
	}

	protected internal virtual void VisitMarker(TypeExpression element)
	{
	}

	protected internal virtual void VisitCompound(CompoundNode element)
	{
		VisitNode(element.efdg());
		VisitNode(element.efdi());
		VisitNode(element.efdk());
	}

	protected internal virtual void VisitLeaf(WrappedTypeElement element)
	{
		VisitNode(element.GetInnerType());
	}
}
