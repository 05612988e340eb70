/// <summary>
/// A fluent path builder: each call returns an IPathBuilder, so calls can be chained. Lines come
/// from image data and curves from child collections, and each can be appended or inserted. There
/// are also cubic and quadratic segments in absolute or relative form, plus horizontal and vertical
/// segments.
/// </summary>
internal interface IPathBuilder : IGraphicsFactory
{
	IPathBuilder AppendLine(IImageData data);

	IPathBuilder InsertLine(IImageData data);

	IPathBuilder AppendCurve(IChildCollection children);

	IPathBuilder InsertCurve(IChildCollection children);

	IPathBuilder CubicTo(double x, double y, double z);

	IPathBuilder CubicRelativeTo(double x, double y, double z);

	IPathBuilder HorizontalTo(double x);

	IPathBuilder VerticalTo(double y);

	IPathBuilder QuadTo(double x1, double y1, double x2, double y2);

	IPathBuilder QuadRelativeTo(double x1, double y1, double x2, double y2);
}
