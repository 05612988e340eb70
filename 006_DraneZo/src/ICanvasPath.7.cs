/*
 * Path-building contract for script, where each ApiName attribute gives the script-side name a C#
 * method answers to, so the PascalCase methods are reached under their lower-case canvas names; it
 * covers starting, extending and closing a subpath with lines, quadratic and cubic curves,
 * rectangles, arcs and ellipses.
 */
using System.Runtime.InteropServices;

/// <summary>
/// A basic path representation for points used by CanvasRenderingContext2D
/// </summary>
[ComVisible(true)]
[Dom]
[Definition]
[ComponentVersion(AttributeTarget.Primary)]
internal interface ICanvasPath
{
    [ApiName("closePath")]
    void ClosePath();

    [ApiName("moveTo")]
    void MoveTo(double x, double y);

    [ApiName("lineTo")]
    void LineTo(double x, double y);

    [ApiName("quadraticCurveTo")]
    void QuadraticCurveTo(double cpx, double cpy, double x, double y);

    [ApiName("bezierCurveTo")]
    void BezierCurveTo(double cp1x, double cp1y, double cp2x, double cp2y, double x, double y);

    [ApiName("arcTo")]
    void ArcTo(double x1, double y1, double x2, double y2, double radius);

    [ApiName("rect")]
    void Rect(double x, double y, double width, double height);

    /// <summary>
    /// This overload has no direction flag but shares its ApiName with the next one, so both are
    /// reached as one script method.
    /// </summary>
    [ApiName("arc")]
    void Arc(double x, double y, double radius, double startAngle, double endAngle);

    [ApiName("arc")]
    void Arc(double x, double y, double radius, double startAngle, double endAngle, bool anticlockwise);

    /// <summary>
    /// Like Arc, Ellipse is declared twice under one script name, differing only by the trailing
    /// anticlockwise flag.
    /// </summary>
    [ApiName("ellipse")]
    void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle);

    [ApiName("ellipse")]
    void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool anticlockwise);
}
