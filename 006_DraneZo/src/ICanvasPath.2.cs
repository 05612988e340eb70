/*
 * Script-visible path-building calls, each mapped by DomName to the canvas method of the same
 * name, with every coordinate and radius passed as a double. The two overloads that share a
 * DomName, arc and ellipse, differ only by a trailing bool.
 */
using System.Runtime.InteropServices;

#nullable disable
[ComVisible(true)]
[Exposed]
[Scriptable]
[ApiVersion(ApiVersionKind.Level1)]
internal interface ICanvasPath
{
  [DomName("closePath")]
  void ClosePath();

  [DomName("moveTo")]
  void MoveTo(double p0, double p1);

  [DomName("lineTo")]
  void LineTo(double p0, double p1);

  [DomName("quadraticCurveTo")]
  void QuadraticCurveTo(double p0, double p1, double p2, double p3);

  [DomName("bezierCurveTo")]
  void BezierCurveTo(double p0, double p1, double p2, double p3, double p4, double p5);

  [DomName("arcTo")]
  void ArcTo(double p0, double p1, double p2, double p3, double p4);

  [DomName("rect")]
  void Rect(double p0, double p1, double p2, double p3);

  [DomName("arc")]
  void Arc(double p0, double p1, double p2, double p3, double p4);

  /// <summary>
  /// Shares the arc DomName with the five-argument form, so a script call with or without the extra
  /// flag resolves to one name; in the canvas standard that flag selects anticlockwise drawing.
  /// </summary>
  [DomName("arc")]
  void Arc(double p0, double p1, double p2, double p3, double p4, bool p5);

  [DomName("ellipse")]
  void Ellipse(
    double p0,
    double p1,
    double p2,
    double p3,
    double p4,
    double p5,
    double p6);

  /// <summary>
  /// Ellipse counterpart of the longer arc overload: the same seven doubles plus the trailing bool
  /// direction flag.
  /// </summary>
  [DomName("ellipse")]
  void Ellipse(
    double p0,
    double p1,
    double p2,
    double p3,
    double p4,
    double p5,
    double p6,
    bool p7);
}
