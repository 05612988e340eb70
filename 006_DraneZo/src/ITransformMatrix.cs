/// <summary>
/// Transform contract in which every operation returns a transform matrix, so that calls can be
/// chained. It multiplies or concatenates with processors or child sources, and it rotates, scales,
/// skews, translates and shears.
/// </summary>
internal interface ITransformMatrix : IDocumentNode4
{
	ITransformMatrix Multiply(IDataProcessor processor);

	ITransformMatrix Concat(IDataProcessor processor);

	ITransformMatrix MultiplySource(IChildSource source);

	ITransformMatrix ConcatSource(IChildSource source);

	ITransformMatrix Rotate(double angle, double centerX, double centerY);

	ITransformMatrix RotateAround(double angle, double centerX, double centerY);

	ITransformMatrix Scale(double factor);

	ITransformMatrix Skew(double angle);

	ITransformMatrix Translate(double x1, double y1, double x2, double y2);

	ITransformMatrix Shear(double x1, double y1, double x2, double y2);
}
