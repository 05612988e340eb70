/// <summary>
/// Routes ChildNode links. Connect and Link take pairs. Link adds a NodeContext and a replace flag.
/// Attach, Detach and Disconnect take a single node.
/// </summary>
internal interface IEdgeRouter
{
	void Connect(ChildNode source, ChildNode target);
	void Disconnect(ChildNode node);
    void Link(ChildNode source, ChildNode target, NodeContext context, bool replace);
	void Attach(ChildNode node, NodeContext context);
    void Detach(ChildNode node);
}
