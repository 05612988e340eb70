/// <summary>
/// Path builder contract with an int fill rule setter. It adds moves, lines, quadratic and cubic
/// curves, ellipses, rectangles and another builder's path, transforms in place by an IMatrix, and
/// closes figures. It can clone itself and reports length, flatness, bounds, segments, point
/// containment, emptiness and closedness. Among these reported values, only bounds also has a
/// setter.
/// </summary>
internal interface IPathBuilder7

{

	public abstract void SetFillRule(int fillRule);

	public abstract void CurveTo(float control1X, float control1Y, float control2X, float control2Y, float x, float y);

	public abstract void QuadTo(float controlX, float controlY, float x, float y);

	public abstract void AddEllipse(float x, float y, float width, float height);

	public abstract void AddRect(float x, float y, float width, float height);

	public abstract void AddPath(IPathBuilder7 path);

	public abstract void MoveTo(float x, float y);

	public abstract void LineTo(float x, float y);

	public abstract void ApplyTransform(IMatrix matrix);

	public abstract void CloseFigure();

	public abstract IPathBuilder7 Clone();

	public abstract float GetLength();

	public abstract float GetFlatness();

	public abstract FillRule5 GetBounds6();

	public abstract void SetBounds(FillRule5 bounds);

	public abstract IBox4 GetSegments();

	public abstract bool ContainsPoint(float x, float y);

	public abstract bool IsEmpty();

	public abstract bool IsClosed();
}
