/*
 * Page factory that reports read-only status, page info, a ushort page index, resources and the
 * bounds of a node.
 */
using System.Drawing;

internal interface IPageReader : IPageFactory
{
	bool IsReadOnly();

	pzx GetPageInfo();

	ushort GetPageIndex();

	lua GetResources();

	RectangleF GetPageBounds(IRenderNode node);
}
