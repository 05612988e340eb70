/*
 * Float-based path with figure building, a fill rule, a transform, a fill brush, a clip, and hit
 * testing through Contains.
 */
#pragma warning disable CS1591
internal interface IGraphicsPath
{
	void SetFillRule(int fillRule);

	void AddBezier(float control1X, float control1Y, float control2X, float control2Y, float x, float y);

	void AddRectangle(float x, float y, float width, float height);

	void AddEllipse(float x, float y, float width, float height);

	/// <summary>
	/// Takes only a bounding box, with no start or sweep angles.
	/// </summary>
	void AddArc(float x, float y, float width, float height);

	/// <summary>
	/// Takes another IGraphicsPath, so a Clone result or any other path can be merged into this
	/// one.
	/// </summary>
	void AppendPath(IGraphicsPath path);

	void MoveTo(float x, float y);

	void LineTo(float x, float y);

	void SetTransform(TransformMatrix matrix);

	void CloseFigure();

	IGraphicsPath Clone();

	float GetX();

	float GetY();

	FillBrush GetFill();

	void SetFill(FillBrush fill);

	IMetricsProvider GetClip();

	bool Contains(float x, float y);

	/// <summary>
	/// IsEmpty and IsClosed let callers check the path state before filling or appending.
	/// </summary>
	bool IsEmpty();

	bool IsClosed();
}
#pragma warning restore CS1591
