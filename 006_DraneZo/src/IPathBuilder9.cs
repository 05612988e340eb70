/// <summary>
/// Fluent path-building interface extending IDocumentBuilder2. Every method returns IPathBuilder9,
/// so calls can be chained.
/// </summary>
internal interface IPathBuilder9 : IDocumentBuilder2
{
	/// <summary>
	/// The segment methods take coordinate pairs: CubicTo takes three points, and the others take
	/// one or two.
	/// </summary>
	IPathBuilder9 CurveTo(double x1, double y1, double x2, double y2);

	IPathBuilder9 LineTo(double x, double y);

	IPathBuilder9 MoveTo(double x, double y);

	IPathBuilder9 CubicTo(double x1, double y1, double x2, double y2, double x3, double y3);

	IPathBuilder9 QuadTo(double x1, double y1, double x2, double y2);

	IPathBuilder9 ArcTo(double x1, double y1, double x2, double y2);

	/// <summary>
	/// From Close onward, every method takes no arguments.
	/// </summary>
	IPathBuilder9 Close();

	IPathBuilder9 Reset();

	IPathBuilder9 Flatten();

	IPathBuilder9 Reverse();

	IPathBuilder9 Simplify();

	IPathBuilder9 Outline();

	IPathBuilder9 Clip();

	IPathBuilder9 Normalize();

	IPathBuilder9 Widen();

	IPathBuilder9 Rotate();

	IPathBuilder9 Invert();

	IPathBuilder9 Copy();
}
