/// <summary>
/// Read-only view of graphics state: fill and stroke colors, four paint endpoints, and line width,
/// dash count, miter limit and cap as ints.
/// </summary>
internal interface IGraphicsStateInfo
{
	ColorValue GetFillColor();

	ColorValue GetStrokeColor();

	Endpoint GetFillPaint();

	Endpoint GetStrokePaint();

	Endpoint GetTextPaint();

	Endpoint GetShadowPaint();

	int GetLineWidth();

	int GetDashCount();

	int GetMiterLimit();

	int GetLineCap();
}
