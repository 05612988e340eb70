/// <summary>
/// Painter holding a pen, a dirty flag and an opaque state object. Save and Restore bracket state
/// changes, Transform applies an IMatrix2, and Draw takes another painter together with a matrix.
/// Shape calls take float coordinates for rectangles, ellipses, arcs, pies with an optional close
/// flag, and CurveTo with three coordinate pairs. Shade takes two centre points with radii and a
/// parameter t, plus an optional extend flag.
/// </summary>
internal interface IPainter

{
	PenInfo GetPen();

	void SetPen(PenInfo pen);

	bool IsDirty();

	object GetState();

	void Draw(IPainter painter, IMatrix2 matrix);

	void Save();

	void Restore();

	void Transform(IMatrix2 matrix);

	void Rectangle(float x, float y, float width, float height);

	void CurveTo(float x1, float y1, float x2, float y2, float x3, float y3);

	void Arc(float x, float y, float width, float height, float angle);

	void Ellipse(float x, float y, float width, float height);

	void Pie(float x, float y, float width, float height, float angle);

	void Pie(float x, float y, float width, float height, float angle, bool close);

	void Shade(float x0, float y0, float r0, float x1, float y1, float r1, float t);

	void Shade(float x0, float y0, float r0, float x1, float y1, float r1, float t, bool extend);

}
