/*
 * Exposes canvas path-building calls to script under their camelCase binding names, so a script
 * call such as moveTo or ellipse reaches the matching method here.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposed]
[ComVisibleWrapper]
[Attribute2((IAttributeValue2)1)]
internal interface ICanvasPathBuilder
{
    [BindingName("closePath")]
    void ClosePath();

    [BindingName("moveTo")]
    void MoveTo(double x, double y);

    [BindingName("lineTo")]
    void LineTo(double x, double y);

    [BindingName("quadraticCurveTo")]
    void QuadraticCurveTo(double cpx, double cpy, double x, double y);

    [BindingName("bezierCurveTo")]
    void BezierCurveTo(double cp1x, double cp1y, double cp2x, double cp2y, double x, double y);

    /// <summary>
    /// Takes two points and a radius, whereas arc takes a centre, a radius and start and end
    /// angles.
    /// </summary>
    [BindingName("arcTo")]
    void ArcTo(double x1, double y1, double x2, double y2, double radius);

    [BindingName("rect")]
    void Rect(double x, double y, double width, double height);

    /// <summary>
    /// Both Arc overloads bind to the same script name arc; this one has no anticlockwise argument.
    /// </summary>
    [BindingName("arc")]
    void Arc(double x, double y, double radius, double startAngle, double endAngle);

    [BindingName("arc")]
    void Arc(double x, double y, double radius, double startAngle, double endAngle, bool anticlockwise);

    /// <summary>
    /// Both Ellipse overloads share the binding name ellipse and differ only in the trailing
    /// anticlockwise flag.
    /// </summary>
    [BindingName("ellipse")]
    void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle);

    [BindingName("ellipse")]
    void Ellipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool anticlockwise);
}
