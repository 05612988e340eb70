/// <summary>
/// Named document node giving access to document info, the page tree and resources.
/// </summary>
internal interface IDocumentContext4 : INamedNode, IFontProgram, IOutlineNode, INode3, IElementContext
{
	IChildList GetDocumentInfo();

	INodeCollection GetPageTree();

	IResourceGroup GetResources();
}
