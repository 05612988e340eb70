/// <summary>
/// Fluent path builder in which every add call returns IGraphicsPath for chaining: segments take a
/// layer, clips a child holder, curves a point and radius, lines a length, and beziers two points.
/// Every kind comes as a plain and a numbered variant.
/// </summary>
internal interface IGraphicsPath : IObjectFactory2
{
	IGraphicsPath AddSegment2(LayerRef layer);

	IGraphicsPath AddSegment(LayerRef layer);

	IGraphicsPath AddClip(IChildCollectionHolder holder);

	IGraphicsPath AddClip2(IChildCollectionHolder holder);

	IGraphicsPath AddCurve2(double x, double y, double radius);

	IGraphicsPath AddCurve(double x, double y, double radius);

	IGraphicsPath AddLine2(double length);

	IGraphicsPath AddLine(double length);

	IGraphicsPath AddBezier(double x1, double y1, double x2, double y2);

	IGraphicsPath AddBezier2(double x1, double y1, double x2, double y2);
}
