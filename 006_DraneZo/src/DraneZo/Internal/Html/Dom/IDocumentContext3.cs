/*
 * Broad document context that is itself a node list and dictionary item. It hands out resources,
 * catalog, page tree and root, font collections, render options, graphics state, color space,
 * canvas and XObject and pattern tables. RenderPage takes a Document and page number, RenderStream
 * a page number and a stream, and RenderCurrent nothing, each returning a System.Drawing.Bitmap.
 * IsRendering, IsModified and HasResource report state.
 */
using System.IO;
using System.Drawing;

namespace DraneZo.Internal.Html.Dom
{
	internal interface IDocumentContext3 : IPdfNodeList, IDictionaryItem
	{
		INumericValue GetMainResource();
		INumericValue GetAltResource();
		IPixelConverter GetPixelConverter();
		INumericValue GetLinkedResource();
		IDescriptor GetCatalog();
		hhe GetPageTree();
		IDictionaryItem GetParentContext();
		IBatchCollection GetFontMap();
		IBatchCollection GetFontSet();
		hhe GetPageRoot();
		IBatchCollection GetFontFallback();
		IKeyedSequence GetRenderOptions();
		INumericValue GetBrushResource();
		IDescriptor GetGraphicsState();
		INumericValue GetColorSpace();
		IDocumentNode GetDocumentNode();
		IAttributeTable GetXObjectTable();
		IAttributeTable GetPatternTable();
		System.Drawing.Bitmap RenderPage(DraneZo.Document document, int pageNumber, bool flag);
		System.Drawing.Bitmap RenderStream(int pageNumber, System.IO.Stream stream);
		bool IsRendering();
		djl GetCanvas();
		bool IsModified();
		IDictionaryItem GetRootItem();
		System.Drawing.Bitmap RenderCurrent();
		bool HasResource(string name);
	}
}
