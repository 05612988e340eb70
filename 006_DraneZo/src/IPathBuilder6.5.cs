/// <summary>
/// Fluent path contract in which every method returns IPathBuilder6, so calls chain. It sets or
/// adds pixel converters, adds or inserts segments, and pairs each To method with a By method.
/// LineTo and LineBy take one double rather than a point.
/// </summary>
internal interface IPathBuilder6 : IDocumentFactory
{
	IPathBuilder6 WithConverter(IPixelConverter converter);

	IPathBuilder6 AddConverter(IPixelConverter converter);

	IPathBuilder6 AddSegment(IChildProvider segment);

	IPathBuilder6 InsertSegment(IChildProvider segment);

	IPathBuilder6 CurveTo(double x, double y, double radius);

	IPathBuilder6 CurveBy(double dx, double dy, double radius);

	IPathBuilder6 LineTo(double position);

	IPathBuilder6 LineBy(double distance);

	IPathBuilder6 ArcTo(double x, double y, double radius, double angle);

	IPathBuilder6 ArcBy(double dx, double dy, double radius, double angle);
}
