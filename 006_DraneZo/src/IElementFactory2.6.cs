/// <summary>
/// Creates resource factories, sessions and style-sheet lists for an HtmlDocument, and has three
/// getters.
/// </summary>
internal interface IElementFactory2
{
	IResourceFactory CreateResourceFactory(HtmlDocument document, RenderOptions options);

	/// <summary>
	/// OpenSession is overloaded to take either an ElementRef or a whole HtmlDocument.
	/// </summary>
	IStreamSession OpenSession(ElementRef element);

	IStreamSession OpenSession(HtmlDocument document);

	IStyleSheetList CreateNode(HtmlDocument document);

	IDocumentOptions GetOptions();

	ITextEmitter GetSettings();

	IDocumentSerializer GetLayout();
}
