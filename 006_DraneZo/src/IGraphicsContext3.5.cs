/// <summary>
/// Drawing context with a gettable and settable zag state, a transform, and path commands for
/// lines, curves, ellipses and arcs. CopyFrom takes another context together with an
/// IMatrixTransform. Clear and Flush take no arguments.
/// </summary>
internal interface IGraphicsContext3
{
	zag GetState();

	void SetState(zag state);

	bool IsEmpty();

	object GetHandle();

	void CopyFrom(IGraphicsContext3 helper, IMatrixTransform fontState);

	void Clear();

	void Flush();

	void ApplyTransform(IMatrixTransform transform);

	/// <summary>
	/// Four floats for a line: the start x and y, then the end x and y.
	/// </summary>
	void DrawLine(float startX, float startY, float x, float y);

	/// <summary>
	/// Six floats read as three x, y pairs, in order x1 y1, x2 y2, x3 y3.
	/// </summary>
	void DrawCurve(float x1, float y1, float x2, float y2, float x3, float y3);

	void DrawArcTo(float xc1, float yc1, float xc2, float yc2, float xc3);

	/// <summary>
	/// Note the argument order: the half height comes before the half width.
	/// </summary>
	void DrawEllipse(float x, float y, float halfHeight, float halfWidth);

	void DrawArc(float cx, float cy, float rx, float ry, float aStart);

	/// <summary>
	/// This overload adds a clockwise flag. The five-argument form takes no direction.
	/// </summary>
	void DrawArc(float cx, float cy, float rx, float ry, float aStart, bool clockwise);

	void DrawArcSegment(float cx, float cy, float rx, float ry, float aStart, float lengthAngle, float length);

	/// <summary>
	/// Adds a clockwise flag to the seven-argument arc segment form.
	/// </summary>
	void DrawArcSegment(float cx, float cy, float rx, float ry, float aStart, float lengthAngle, float length, bool clockwise);
}
