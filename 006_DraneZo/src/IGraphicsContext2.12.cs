/// <summary>
/// Disposable, COM-visible, path-based drawing context: Save and Restore handle state, BeginPath,
/// MoveTo, LineTo, BezierCurveTo, AddRect and ClosePath build a path that Fill or Stroke paints,
/// and it also fills shapes, draws text and images, and sets fill, stroke and shadow paints.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[InterfaceVersion(VersionKind.Version3)]
internal interface IGraphicsContext2 : System.IDisposable {
	GraphicsState GetState();
	CanvasInfo GetCanvas();
	void Save();
	void Restore();
	void SetDocument(DomDocument document);
	void BeginPath();
	void Scale(System.Drawing.SizeF factor);
	void ClosePath();
	/// <summary>
	/// Tests a rectangle against a node's shape and returns a true-or-false answer.
	/// </summary>
	bool IsPointInside(NodeRef node, System.Drawing.RectangleF bounds);
	void FillShape(NodeRef node);
	void Stroke();
	void MoveTo(System.Drawing.PointF point);
	void LineTo(System.Drawing.PointF point);
	void AddRect(System.Drawing.RectangleF rect);
	/// <summary>
	/// Takes two control points followed by the end point.
	/// </summary>
	void BezierCurveTo(System.Drawing.PointF control1, System.Drawing.PointF control2, System.Drawing.PointF end);
	void Fill();
	void SetFillStyle(PaintHandle paint);
	void SetStrokeStyle(PaintHandle paint);
	void SetShadowStyle(PaintHandle paint);
	void FillText(string text, System.Drawing.PointF location);
	void StrokeText(string text, System.Drawing.PointF location);
	/// <summary>
	/// The image arrives as raw bytes, with response info beside them, and is drawn into the given
	/// bounds.
	/// </summary>
	void DrawImage(byte[] data, ResponseInfo info, System.Drawing.RectangleF bounds);
	void Reset();
}
