/*
 * Renders one page of a document node and returns a uer result.
 */
using DraneZo;

internal interface IPageRenderer2
{
	uer RenderPage(IDocumentNode2 node, Page page);
}
