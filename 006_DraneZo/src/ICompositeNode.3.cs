/// <summary>
/// Document node that can also reach its document model, its resources and its content stream.
/// </summary>
internal interface ICompositeNode : IParagraphState, IPdfObject, IDocumentNode
{
	IPdfDocumentModel GetDocumentModel();

	IElementBuilder GetResources();

	IContentStream GetContentStream();
}
