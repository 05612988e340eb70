/*
 * Path-building mixin visible to script, taking double coordinates, where each member carries the
 * lowercase name set by ElementName.
 */
using System.Runtime.InteropServices;

#pragma warning disable CS1591
[ComVisible(true)]
[ElementMarker]
[NoInterfaceObject]
[ExtensionKind(ElementKind.Mixin)]
internal interface ICanvasPath
{
	[ElementName("closePath")]
	void ClosePath();

	[ElementName("moveTo")]
	void MoveTo(double x, double y);

	[ElementName("lineTo")]
	void LineTo(double x, double y);

	/// <summary>
	/// Takes one control point, while BezierCurveTo takes two before the end point.
	/// </summary>
	[ElementName("quadraticCurveTo")]
	void QuadraticCurveTo(double controlX, double controlY, double x, double y);

	[ElementName("bezierCurveTo")]
	void BezierCurveTo(double control1X, double control1Y, double control2X, double control2Y, double x, double y);

	/// <summary>
	/// Takes two points and a radius, not a center and angles like Arc.
	/// </summary>
	[ElementName("arcTo")]
	void ArcTo(double x1, double y1, double x2, double y2, double radius);

	[ElementName("rect")]
	void Rect(double x, double y, double width, double height);

	[ElementName("arc")]
	void Arc(double x, double y, double radius, double startAngle, double endAngle);

	/// <summary>
	/// Same as the five-argument Arc plus an anticlockwise flag, and both overloads share the
	/// script name arc.
	/// </summary>
	[ElementName("arc")]
	void Arc(double x, double y, double radius, double startAngle, double endAngle, bool anticlockwise);

	[ElementName("ellipse")]
	void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle);

	/// <summary>
	/// Same as the seven-argument Ellipse plus an anticlockwise flag, and both share the script
	/// name ellipse.
	/// </summary>
	[ElementName("ellipse")]
	void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool anticlockwise);
}
#pragma warning restore CS1591
