/*
 * Canvas path-building calls, each carrying the DOM name it is exposed under. As in the canvas
 * API, the arc and ellipse overloads without anticlockwise omit that argument.
 */
using System.Runtime.InteropServices;

/// <summary>Provides methods to implement <c><![CDATA[ <canvas> ]]></c> element.</summary>
[ComVisible(true)]
[Exposed]
[Css]
[RemoteAccess(AccessFlags.Read)]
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

  /// <summary>
  /// Rounds the corner between the two given points using the given radius.
  /// </summary>
  [DomName("arcTo")]
  void ArcTo(double x1, double y1, double x2, double y2, double radius);

  [DomName("rect")]
  void Rect(double x, double y, double width, double height);

  /// <summary>
  /// Angles are in radians, as in the canvas arc method.
  /// </summary>
  [DomName("arc")]
  void Arc(double x, double y, double radius, double startAngle, double endAngle);

  [DomName("arc")]
  void Arc(double x, double y, double radius, double startAngle, double endAngle, bool anticlockwise);

  /// <summary>
  /// rotation and both angles are in radians, as in the canvas ellipse method.
  /// </summary>
  [DomName("ellipse")]
  void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle);

  [DomName("ellipse")]
  void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool anticlockwise);
}
