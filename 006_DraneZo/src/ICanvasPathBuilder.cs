/*
 * Exposes canvas-style path commands to script and COM callers. Each method carries a Tag
 * attribute whose string matches the corresponding HTML canvas path method name. Arc and Ellipse
 * each have two overloads that share one tag, and the longer overload adds an anticlockwise flag.
 */
using System.Runtime.InteropServices;
using DraneZo.Tagged;

[ComVisible(true)]
[Scriptable]
[BrowserApi]
[Scope(ElementKind.Default)]
internal interface ICanvasPathBuilder
{
[Tag("closePath")]
void ClosePath();
[Tag("moveTo")]
void MoveTo(double x, double y);
[Tag("lineTo")]
void LineTo(double x, double y);
/// <summary>
/// Following the canvas API, one control point comes first, then the end point.
/// </summary>
[Tag("quadraticCurveTo")]
void QuadraticCurveTo(double cpx, double cpy, double x, double y);
[Tag("bezierCurveTo")]
void BezierCurveTo(double cp1x, double cp1y, double cp2x, double cp2y, double x, double y);
[Tag("arcTo")]
void ArcTo(double x1, double y1, double x2, double y2, double radius);
[Tag("rect")]
void Rect(double x, double y, double width, double height);
/// <summary>
/// Mirrors the canvas arc call, where omitting the anticlockwise argument means false.
/// </summary>
[Tag("arc")]
void Arc(double x, double y, double radius, double startAngle, double endAngle);
[Tag("arc")]
void Arc(double x, double y, double radius, double startAngle, double endAngle, bool anticlockwise);
[Tag("ellipse")]
void Ellipse(double x, double y, double rx, double ry, double rotation, double startAngle, double endAngle);
[Tag("ellipse")]
void Ellipse(double x, double y, double rx, double ry, double rotation, double startAngle, double endAngle, bool anticlockwise);
}
