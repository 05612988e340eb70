/*
 * Internal path under construction with a fill Paint, a validity check, and float versions of the
 * canvas path commands. Produce returns the built result as an untyped object.
 */
#pragma warning disable CS1591
[ExtensionKind(ElementKind.Internal)]
internal interface IPathContext
{
	Paint GetFill();

	void SetFill(Paint fill);

	bool IsValid();

	object Produce();

	/// <summary>
	/// Merges another path context and takes a transform along with it.
	/// </summary>
	void Append(IPathContext path, IGraphicsPath2 transform);

	void Clear();

	void CloseFigure();

	/// <summary>
	/// Sets the transform on its own, apart from Append.
	/// </summary>
	void SetTransform(IGraphicsPath2 transform);

	void QuadraticCurveTo(float controlX, float controlY, float x, float y);

	void BezierCurveTo(float control1X, float control1Y, float control2X, float control2Y, float x, float y);

	void ArcTo(float x1, float y1, float x2, float y2, float radius);

	void Rect(float x, float y, float width, float height);

	void Arc(float x, float y, float radius, float startAngle, float endAngle);

	/// <summary>
	/// Adds an anticlockwise flag to the five-argument Arc.
	/// </summary>
	void Arc(float x, float y, float radius, float startAngle, float endAngle, bool anticlockwise);

	void Ellipse(float x, float y, float radiusX, float radiusY, float rotation, float startAngle, float endAngle);

	/// <summary>
	/// Adds an anticlockwise flag to the seven-argument Ellipse.
	/// </summary>
	void Ellipse(float x, float y, float radiusX, float radiusY, float rotation, float startAngle, float endAngle, bool anticlockwise);
}
#pragma warning restore CS1591
