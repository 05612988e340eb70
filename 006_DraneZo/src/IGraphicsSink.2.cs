/*
 * Graphics output contract covering glyph runs given as a char array with separate x and y integer
 * arrays, arcs, flat-array polygons, Béziers, rectangles, ellipses, rounded rectangles and pies,
 * each taking a bool fill argument, plus FilterResult clipping and Restore.
 */
using System.Drawing;

internal interface IGraphicsSink
{
	void Restore();

	void DrawGlyphs(char[] glyphs, int[] xPositions, int[] yPositions, bool fill);

	void DrawArc(RectangleF bounds, PointF start, PointF end, bool fill);

	void DrawPolygon(float[] points, bool fill);

	void DrawBezier(RectangleF bounds, PointF start, PointF end, bool fill);

	void DrawRectangle(RectangleF bounds, bool fill);

	void DrawEllipse(RectangleF bounds, bool fill);

	void DrawRoundRect(RectangleF bounds, float radiusX, float radiusY, bool fill);

	void DrawPie(RectangleF bounds, PointF start, PointF end, bool fill);

	void SetClip(FilterResult clip);

	bool IsClipEmpty();
}
