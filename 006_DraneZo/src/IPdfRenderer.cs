/// <summary>
/// Draws onto a PDF surface: glyph runs from characters, glyph ids and advances, and curves, arcs,
/// lines, ellipses and rectangles within bounds. Each shape and glyph call takes a bool named fill,
/// while SetDashPattern takes one named stroke. Clipping is set with ApplyClip and tested with
/// IsClipEmpty, and a Reset call is also declared.
/// </summary>
internal interface IPdfRenderer
{
	void Reset();
	void ShowGlyphs(char[] chars, int[] glyphs, int[] advances, bool fill);
	void DrawCurve(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end, bool fill);
	void SetDashPattern(float[] pattern, bool stroke);
	void DrawArcSegment(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end, bool fill);
	void FillRect(System.Drawing.RectangleF rect, bool fill);
	void StrokeRect(System.Drawing.RectangleF rect, bool fill);
	void DrawEllipse(System.Drawing.RectangleF bounds, float startAngle, float sweepAngle, bool fill);
	void DrawLine(System.Drawing.RectangleF bounds, System.Drawing.PointF start, System.Drawing.PointF end, bool fill);
	void ApplyClip(BrushHandle2 clip);
	bool IsClipEmpty();
}
