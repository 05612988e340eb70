/*
 * Canvas path-building calls exposed to script: moving the pen, straight lines, quadratic and
 * cubic Bézier curves, arcs, rectangles and ellipses, plus closing the current subpath;
 * coordinates and radii are doubles, and angles are passed as startAngle/endAngle pairs.
 */
using System.Runtime.InteropServices;
using System.Security.Permissions;

[ComVisible(true)]
[ElementMarker]
[bdb]
[Config(ElementFlags.Html)]
internal interface ICanvasPath
{
	[DomName("closePath")]
	void ClosePath();

	[DomName("moveTo")]
	void MoveTo(double x, double y);

	[DomName("lineTo")]
	void LineTo(double x, double y);

	[DomName("quadraticCurveTo")]
	void QuadraticCurveTo(double cpx, double cpy, double x, double y);

	[DomName("bezierCurveTo")]
	void BezierCurveTo(double cp1x, double cp1y, double cp2x, double cp2y, double x, double y);

	[DomName("arcTo")]
	void ArcTo(double x1, double y1, double x2, double y2, double radius);

	[DomName("rect")]
	void Rect(double x, double y, double width, double height);

	[DomName("arc")]
	void Arc(double x, double y, double radius, double startAngle, double endAngle);

	/// <summary>
	/// This second overload shares the DOM name arc and adds the anticlockwise direction flag as a
	/// trailing argument.
	/// </summary>
	[DomName("arc")]
	void Arc(double x, double y, double radius, double startAngle, double endAngle, bool anticlockwise);

	[DomName("ellipse")]
	void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle);

	[DomName("ellipse")]
	void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool anticlockwise);
}
