/*
 * Drawing target contract taking System.Drawing rectangles and points for rectangles, rounded
 * rectangles, polygons, gradients, glyph runs and labels; every draw call except DrawLabel carries
 * a blurred flag, and Flush and IsClipped complete it.
 */
using System.Drawing;

internal interface IDrawingSurface
{
	void Flush();

	void DrawGlyphs(char[] glyphs, int[] xPositions, int[] yPositions, bool blurred);

	void DrawGradient(RectangleF bounds, PointF start, PointF end, bool blurred);

	void DrawPolygon(float[] points, bool blurred);

	void DrawLinearGradient(RectangleF bounds, PointF start, PointF end, bool blurred);

	void FillRectangle(RectangleF bounds, bool blurred);

	void DrawRectangle(RectangleF bounds, bool blurred);

	void DrawRoundedRectangle(RectangleF bounds, float radiusX, float radiusY, bool blurred);

	void DrawRadialGradient(RectangleF bounds, PointF start, PointF end, bool blurred);

	void DrawLabel(Label label);

	bool IsClipped();
}
