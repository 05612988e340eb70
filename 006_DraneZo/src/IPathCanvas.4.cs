/// <summary>
/// Holds font state and builds paths from rectangles, curves, arcs, lines, ellipses and Béziers,
/// with calls to begin, close and stroke them.
/// </summary>
[ComponentFlags(SpecLevel.Level2)]
internal interface IPathCanvas
{
	FontState GetFont();

	void SetFont(FontState font);

	bool IsVisible();

	object GetOwner();

	/// <summary>
	/// CopyFrom needs a context as well as the source canvas.
	/// </summary>
	void CopyFrom(IPathCanvas source, IPathContext2 context);

	void BeginPath();

	void ClosePath();

	void Stroke(IPathContext2 context);

	void AddRectangle(float x, float y, float width, float height);

	void AddCurve(float x1, float y1, float x2, float y2, float x3, float y3);

	void AddArc(float x, float y, float width, float height, float angle);

	/// <summary>
	/// AddLineTo takes both end points, not just the next point.
	/// </summary>
	void AddLineTo(float x1, float y1, float x2, float y2);

	void AddEllipse(float x, float y, float width, float height, float angle);

	/// <summary>
	/// AddEllipse and AddBezier each come in two versions, one with a clockwise flag and one
	/// without.
	/// </summary>
	void AddEllipse(float x, float y, float width, float height, float angle, bool clockwise);

	void AddBezier(float x, float y, float x1, float y1, float x2, float y2, float angle);

	void AddBezier(float x, float y, float x1, float y1, float x2, float y2, float angle, bool clockwise);
}
