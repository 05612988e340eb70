/// <summary>
/// Drawing surface contract. BeginPath, DrawArc and DrawCurve build a path, and DrawPath, FillPath,
/// Stroke and the HitTest members consume it under a DrawMode. Overloads that take an
/// IDrawingContext3 act through that context. Rectangles accept a corner radius and an optional
/// fill flag. Images arrive as bytes tagged with a CodecKind. MeasureText yields a tuple of two
/// ints and a GlyphRun, and DrawText takes that same tuple. Clipping, viewport, transform reset and
/// state restore round out the members. Coordinates mix double and float, and the surface is
/// disposable.
/// </summary>
internal interface IGraphicsContext3 : System.IDisposable
{
	IStyleSettings CurrentState();
	void DrawRectangle(double x, double y, double width, double height, double radius);
	void DrawRectangle(double x, double y, double width, double height, double radius, bool fill);
	void FillRectangle(double x, double y, double width, double height, double radius);
	void Stroke();
	void DrawArc(double x1, double y1, double x2, double y2, double x3, double y3);
	void DrawLine(float x1, float y1, float x2, float y2);
	void DrawPath(DrawMode mode);
	void DrawPath(IDrawingContext3 context, DrawMode mode);
	void BeginPath();
	void DrawImage(byte[] data, CodecKind codec, System.Drawing.RectangleF bounds);
	void DrawCurve(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double sweepAngle);
	void DrawCurve(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double sweepAngle, bool counterClockwise);
	void FillPath(DrawMode mode);
	void FillPath(IDrawingContext3 context, DrawMode mode);
	void ClipRect(float x, float y, float width, float height);
	System.Drawing.RectangleF GetClipBounds();
	System.Tuple<int, int, GlyphRun> MeasureText(float x, float y, float width, float height);
	bool HitTest(float x, float y, DrawMode mode);
	bool HitTest(IDrawingContext3 context, float x, float y, DrawMode mode);
	bool HitTestStroke(float x, float y);
	bool HitTestStroke(IDrawingContext3 context, float x, float y);
	float GetTextWidth(string text);
	void DrawText(System.Tuple<int, int, GlyphRun> text, int x, int y);
	void DrawEllipse(double x, double y, double width, double height);
	void FillEllipse(float x, float y, float width, float height);
	void Restore();
	void ResetTransform();
	void Reset();
	void Reset(IDrawingContext3 context);
	void SetViewport(float x, float y, float width, float height);
}
