/*
 * Vector drawing target that begins paths and draws glyph runs at integer x and y positions, arcs,
 * pies, chords, polygons from a float array, plain and rounded rectangles, each with a fill flag,
 * plus clipping and an empty-clip test.
 */
using System.Drawing;

internal interface IPathRenderer
{
	void BeginPath();

	void DrawGlyphs(char[] glyphs, int[] xPositions, int[] yPositions, bool fill);

	void DrawArc(RectangleF bounds, PointF start, PointF end, bool fill);

	void DrawPolygon(float[] points, bool fill);

	void DrawPie(RectangleF bounds, PointF start, PointF end, bool fill);

	void FillRect(RectangleF rect, bool fill);

	void StrokeRect(RectangleF rect, bool fill);

	void DrawRoundedRect(RectangleF rect, float radiusX, float radiusY, bool fill);

	void DrawChord(RectangleF bounds, PointF start, PointF end, bool fill);

	void ApplyClip(fxz clip);

	bool IsClipEmpty();
}
