/// <summary>
/// Content element that additionally exposes body, header and footer parts.
/// </summary>
internal interface IContentNode : IContentElement, IPdfObject, INodeInfo
{IDocumentModel GetBody();
	IContentScope GetHeader();
	tvc GetFooter();
}
