/// <summary>
/// COM-visible, disposable drawing surface. It sets page size, pen, font, fill and brush, and
/// builds paths with MoveTo, LineTo, AddRect, CurveTo and ClosePath. It draws strings, text, images
/// and Element6 items, and offers Save and Restore for state.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[PriorityAttribute((PriorityLevel)3)]
internal interface IRenderContext : System.IDisposable
{
	ActionResult GetCanvas();

	RenderState GetState();

	void Save();

	void Restore();

	void SetBrush(DocumentContext context);

	void BeginPage();

	void SetPageSize(System.Drawing.SizeF size);

	void EndPath();

	bool TryDrawRect(Element6 element, System.Drawing.RectangleF rect);

	void DrawItem(Element6 element);

	void Flush();

	void MoveTo(System.Drawing.PointF point);

	void LineTo(System.Drawing.PointF point);

	void AddRect(System.Drawing.RectangleF rect);

	void CurveTo(System.Drawing.PointF control1, System.Drawing.PointF control2, System.Drawing.PointF end);

	void ClosePath();

	void SetPen(DrawMode mode);

	void SetFont(DrawMode mode);

	void SetFill(DrawMode mode);

	void DrawString(string text, System.Drawing.PointF location);

	void DrawText(string text, System.Drawing.PointF location);

	void DrawImage(byte[] data, CodecKind codec, System.Drawing.RectangleF rect);

	/// <summary>
	/// Dispose3 is a separate member from the inherited IDisposable.Dispose, so an implementer
	/// supplies both.
	/// </summary>
	void Dispose3();
}
