/// <summary>
/// Node combining content, style and document roles that exposes a parent, a kind string source and
/// a child list.
/// </summary>
internal interface ICompositeNode : IContentElement, IStyleContext2, IDocumentNode
{
	qxe GetParent();

	IStringSource GetKind();

	INodeList GetChildren();
}
