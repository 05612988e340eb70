/*
 * A disposable view of a page's layout and drawing data. It covers header and footer blocks and
 * entries, a graphics context, bounds, margins, content and visible areas, the four edges, anchor
 * and baseline points, the style sheet, scale, angle, tint, line spacing and column widths. It
 * also gives lists of items, shapes, layers, notes, text and images, and the stroke, fill and
 * shadow sets.
 */
using System;

internal interface IPageContent : IDisposable
{
	vyy GetHeaderBlock();

	vyy GetFooterBlock();

	IResourceHandle GetHeaderEntry(IStreamSource3 source);

	IResourceHandle GetFooterEntry(IStreamSource3 source);

	IGraphicsContext GetGraphicsContext();

	oqx GetBounds();

	oqx GetMargins();

	swc GetStyleSheet();

	float GetPageScale();

	uno GetPageInfo();

	oqx GetContentArea();

	float[] GetColumnWidths();

	oqx GetTopEdge();

	oqx GetBottomEdge();

	oqx GetLeftEdge();

	oqx GetRightEdge();

	oqx GetOriginPoint();

	oqx GetOffset();

	oqx GetStartPoint();

	oqx GetEndPoint();

	oqx GetAnchor();

	oqx GetBaseline();

	oqx GetSpacingBox();

	CssValue GetItemList();

	oqx GetVisibleArea();

	float GetAngle();

	float GetTint();

	float GetLineSpacing();

	CssValue GetShapeList();

	kae GetStrokeSet();

	kae GetFillSet();

	kae GetShadowSet();

	CssValue GetLayerList();

	gbm GetTransparencyGroup();

	CssValue GetNoteList();

	CssValue GetTextList();

	CssValue GetImageList();
}
