/*
 * Declares a drawing sink for glyph runs, polygons, rectangles, arcs, lines, gradients and images,
 * plus Reset and an IsEmpty query. Most drawing calls take a trailing bool. The gradient fill and
 * stroke calls take the same arguments as DrawLine: a rectangle and two points.
 */
using System.Drawing;

internal interface IGraphicsTarget
{
	void Reset();

	void DrawGlyphs(char[] text, int[] lens, int[] widths, bool encode);

	void DrawGradient(RectangleF firstRect, PointF last1, PointF last2, bool drawLeftLine);

	void DrawPolygon(float[] p, bool close);

	void FillGradient(RectangleF firstRect, PointF last1, PointF last2, bool drawLeftLine);

	void FillRectangle(RectangleF firstRect, bool p);

	void DrawRectangle(RectangleF rect, bool p);

	void DrawArc(RectangleF rect, float astart, float aend, bool draw);

	void DrawLine(RectangleF rect, PointF last1, PointF last2, bool drawLeftLine);

	void DrawImage(EncodingInfo image);

	bool IsEmpty();
}
