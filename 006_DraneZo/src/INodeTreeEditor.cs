/// <summary>
/// Tree editing contract for replacing, removing and inserting nodes relative to a reference, and
/// for binding nodes to documents or unbinding them.
/// </summary>
internal interface INodeTreeEditor
{
	void ReplaceNode(Node4 oldNode, Node4 newNode);
	void RemoveNode(Node4 node);
	void InsertNode(Node4 node, Node4 reference, DomDocument document, bool before);
	void BindNode(Node4 node, DomDocument document);
	void UnbindNode(Node4 node);
}
