/*
 * Script-visible path-building contract whose members map by DomName to the HTML canvas path
 * methods, such as moveTo, lineTo, the curve methods, arc and ellipse.
 */
using System.Runtime.InteropServices;

/// <summary>
/// The attributes expose this interface to COM and to script, and each method carries its canvas
/// name in DomName.
/// </summary>
[ComVisible(true)]
[Scriptable]
[InteropMarker]
[Priority(PriorityLevel.Level1)]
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
    /// This overload shares the DOM name arc with the five-argument form and adds the anticlockwise
    /// flag, which the shorter form does not take.
    /// </summary>
    [DomName("arc")]
    void Arc(double x, double y, double radius, double startAngle, double endAngle, bool anticlockwise);
    [DomName("ellipse")]
    void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle);
    /// <summary>
    /// This overload shares the DOM name ellipse with the seven-argument form and adds the
    /// anticlockwise flag.
    /// </summary>
    [DomName("ellipse")]
    void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool anticlockwise);
}
