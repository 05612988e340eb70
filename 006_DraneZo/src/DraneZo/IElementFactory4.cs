/*
 * Factory that supplies resource stores, tag scopes for an element or a context, style sheet
 * lists, and document, window and location objects.
 */
namespace DraneZo
{
	internal interface IElementFactory4
	{
		IResourceStore GetResources(DocumentContext p0, ResourceOptions p1);

		ITagScope GetWrapper(Element6 p0);

		ITagScope GetWrapper(DocumentContext p0);

		IStyleSheetList GetStyle(DocumentContext p0);

		IConfigurationHolder GetDocument();

		IWriter2 GetWindow();

		ISourceEmitter GetLocation();
	}
}
