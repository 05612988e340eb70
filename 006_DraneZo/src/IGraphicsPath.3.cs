/// <summary>
/// Path contract: MoveTo, LineTo, AddRectangle and AddEllipse add geometry, ClosePath ends a
/// figure, Combine merges another path, and Clone returns an IGraphicsPath. SetTransform takes six
/// floats. Queries cover emptiness, closure, point containment, miter limit, line width, pen and
/// fill mode.
/// </summary>
internal interface IGraphicsPath
{
	void SetLineCap(int p0);

	void SetTransform(float p0, float p1, float p2, float p3, float p4, float p5);

	void AddRectangle(float p0, float p1, float p2, float p3);

	void AddEllipse(float p0, float p1, float p2, float p3);

	void SetBounds(float p0, float p1, float p2, float p3);

	void Combine(IGraphicsPath p0);

	void MoveTo(float p0, float p1);

	void LineTo(float p0, float p1);

	void SetBrush(IMatrix2D p0);

	void ClosePath();

	IGraphicsPath Clone();

	float GetMiterLimit();

	float GetLineWidth();

	wxg GetPen();

	void SetPen(wxg p0);

	IBoxSpacing GetFillMode();

	bool ContainsPoint(float p0, float p1);

	bool IsEmpty();

	bool IsClosed();
}
