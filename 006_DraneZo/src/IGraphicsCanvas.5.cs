/// <summary>
/// Disposable, COM-visible canvas with state saving, transform reset and translation, clipping and
/// grouping calls alongside path building and drawing. Paths are built with MoveTo, LineTo, CurveTo
/// (three points), AddRectangle and ClosePath, while FillPath, StrokePath and ClipPath each take a
/// RenderQuality. Text can be drawn normally or as an outline at a point. Images arrive as raw
/// bytes with an iso argument and a target rectangle.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)][JsAccess(JsExposureKind.Full)]
internal interface IGraphicsCanvas : System.IDisposable
{
	ggz SaveState();
	Brush2 CurrentTransform();
	void ResetClip();
	void Flush();
	void ApplyStyle(LockTarget p0);
	void ClipToRegion();
	void Translate(System.Drawing.SizeF p0);
	void ResetTransform();
	bool HitTest(Element2 p0, System.Drawing.RectangleF p1);
	void DrawElement(Element2 p0);
	void BeginGroup();
	void MoveTo(System.Drawing.PointF p0);
	void LineTo(System.Drawing.PointF p0);
	void AddRectangle(System.Drawing.RectangleF p0);
	void CurveTo(System.Drawing.PointF p0, System.Drawing.PointF p1, System.Drawing.PointF p2);
	void ClosePath();
	void FillPath(RenderQuality p0);
	void StrokePath(RenderQuality p0);
	void ClipPath(RenderQuality p0);
	void DrawText(string p0, System.Drawing.PointF p1);
	void DrawTextOutline(string p0, System.Drawing.PointF p1);
	void DrawImage(byte[] p0, iso p1, System.Drawing.RectangleF p2);
	void EndGroup();
}
