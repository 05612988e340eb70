/// <summary>
/// Disposable drawing surface that works by path and then paint: a path is built with BeginPath,
/// MoveTo, LineTo, CurveTo, AddRectangle and ClosePath, then filled, stroked or used as a clip.
/// Save and Restore bracket state changes, while BeginElement and EndElement bracket a
/// ContainerElement drawn within given bounds.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ApiVersionAttribute(ApiVersionKind.Version3)]
internal interface IGraphicsContext2 : System.IDisposable {
	// Метаданные: Методы
	hhg GetPaint();
	ejl GetTransform();
	void Save();
	void BeginPath();
	void SetClip(DocumentNode2 p0);
	void Flush();
	void SetPageSize(System.Drawing.SizeF p0);
	void ResetState();
	bool BeginElement(ContainerElement p0, System.Drawing.RectangleF p1);
	void EndElement(ContainerElement p0);
	void Restore();
	void MoveTo(System.Drawing.PointF p0);
	void LineTo(System.Drawing.PointF p0);
	void AddRectangle(System.Drawing.RectangleF p0);
	void CurveTo(System.Drawing.PointF p0, System.Drawing.PointF p1, System.Drawing.PointF p2);
	void ClosePath();
	void FillPath(cqs p0);
	void ClipPath(cqs p0);
	void StrokePath(cqs p0);
	void DrawText(string p0, System.Drawing.PointF p1);
	void StrokeText(string p0, System.Drawing.PointF p1);
	void DrawImage(byte[] p0, FontMeasurement p1, System.Drawing.RectangleF p2);
	void Finish();
}
