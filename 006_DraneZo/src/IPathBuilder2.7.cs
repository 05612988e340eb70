/// <summary>
/// Path-building contract: move, line, curve, quad, arc, rectangle and nested-path additions, plus
/// fill mode, transform, clone, close, current point, matrix, bounds, point containment, and empty
/// and closed checks.
/// </summary>
internal interface IPathBuilder2
{
	void SetFillMode(int mode);

	void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);

	void AddQuad(float x1, float y1, float x2, float y2);

	void AddArc(float x, float y, float width, float height);

	void AddRect(float x, float y, float width, float height);

	void AddPath(IPathBuilder2 path);

	void MoveTo(float x, float y);

	void LineTo(float x, float y);

	void Transform(IMatrix matrix);

	void ClosePath();

	IPathBuilder2 Clone();

	float GetX();

	float GetY();

	evy GetMatrix();

	void SetMatrix(evy matrix);

	IMetrics GetBounds();

	bool ContainsPoint(float x, float y);

	bool IsEmpty();

	bool IsClosed();
}
