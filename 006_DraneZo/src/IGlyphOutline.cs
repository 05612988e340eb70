/*
 * Glyph sequence with outline geometry: widths, advances and paths for each glyph, overall bounds
 * and paths, and the first, last and current points. MoveTo and LineTo extend the path.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IGlyphOutline
{
	PointF GetCurrentPoint();

	float[] GetWidths();

	aic GetGlyph(int index);

	GraphicsPath GetGlyphPath(int index);

	RectangleF GetBounds();

	RectangleF GetClipBounds();

	GraphicsPath GetOutlinePath();

	PointF GetLastPoint();

	PointF GetFirstPoint();

	void MoveTo(PointF point);

	void LineTo(float x, float y, bool close);

	bool IsSet(int index);

	czh GetMetrics();

	float GetAdvance(int index);

	GraphicsPath GetRangePath(int start, int end);

	int GetIndex(int position);

	int GetCount();

	int Compare(int first, int second);
}
