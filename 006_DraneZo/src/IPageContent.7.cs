/*
 * Combines five base interfaces and adds getters for layout, bounds and an IMultiStyleMap.
 */
using System.Linq.Expressions;

internal interface IPageContent: IGroupNode, IFontDescriptor3, INodeLink2, IPage, IContentNode2
{
	IPageList GetLayout();
	IPdfDictionary GetBounds();
	IMultiStyleMap GetResources2();
}
