/// <summary>
/// Creates an embedded font reference from an element node for a page.
/// </summary>
internal interface IPageElementFactory
{
	EmbeddedFontRef CreateElement(IElementNode2 node, DraneZo.Page page);
}
