/// <summary>
/// Combines IContentElement, IPdfObject and INodeInfo with the first and last child as ITextNode
/// and all children as INumericValue2.
/// </summary>
internal interface IDocumentNode2 : IContentElement, IPdfObject, INodeInfo
{
	ITextNode GetFirstChild();

	ITextNode GetLastChild();

	INumericValue2 GetChildren();
}
