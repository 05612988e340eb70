/*
 * Render tree node exposing its element, next node, children, content, maps and owner context.
 */
#pragma warning disable 1591
internal interface IRenderNode
{
	IDocumentObject GetElement();
	IRenderNode GetNext();
	IContentStream2 GetContent();
	IMapHolder GetMaps();
	System.Collections.Generic.List<IRenderNode> GetChildren();
	IContentStream2 GetOwnerContext();
}
