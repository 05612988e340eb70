/// <summary>
/// Drawing sink for glyphs, polygons, rectangles and gradients in which each draw call ends with a
/// bool fill flag, plus a generic command entry and an emptiness test.
/// </summary>
internal interface IPainter
{
	void Reset();

	void DrawGlyphs(char[] glyphs, int[] positions, int[] advances, bool fill);

	/// <summary>
	/// The three gradient fills share one signature: a rectangle followed by start and end points.
	/// </summary>
	void FillGradientRect(System.Drawing.RectangleF rect, System.Drawing.PointF start, System.Drawing.PointF end, bool fill);

	void DrawPolygon(float[] points, bool fill);

	void FillGradientRectAlt(System.Drawing.RectangleF rect, System.Drawing.PointF start, System.Drawing.PointF end, bool fill);

	void FillRectangle(System.Drawing.RectangleF rect, bool fill);

	void StrokeRectangle(System.Drawing.RectangleF rect, bool fill);

	void DrawRoundedRect(System.Drawing.RectangleF rect, float radiusX, float radiusY, bool fill);

	void FillRadialGradientRect(System.Drawing.RectangleF rect, System.Drawing.PointF start, System.Drawing.PointF end, bool fill);

	void Execute(DrawCommand command);

	bool IsEmpty();
}
