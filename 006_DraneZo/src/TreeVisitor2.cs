/// <summary>
/// Walks a node tree depth-first through a StreamHandler. Visit calls bbjt("document") before the
/// walk, then gczp and bbjv after it. VisitNode applies the item FindItem returns for each node,
/// visits a CompositeNode4's children in index order, then calls bbju.
/// </summary>
internal sealed class TreeVisitor2
{
	private StreamHandler handler;

	public TreeVisitor2(StreamHandler handler)
	{
		this.handler = handler;
	}

	public void Visit(Node5 node)
	{
		handler.GetSession().bbjt("document");
		VisitNode(node);
		handler.GetContext().gczp();
		handler.GetSession().bbjv();
	}

	public void VisitNode(Node5 node)
	{
		handler.FindItem(node).Apply(node, handler);
		CompositeNode4 composite = node as CompositeNode4;
		if (composite != null)
		{
			VisitChildren(composite);
		}
		handler.GetSession().bbju();
	}

	private void VisitChildren(CompositeNode4 composite)
	{
		for (int index = 0; index < composite.GetChildCount(); index++)
		{
			VisitNode(composite[index]);
		}
	}
}
