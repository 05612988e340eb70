/*
 * COM-visible, scriptable path context whose SvgElement names match the HTML canvas path methods,
 * such as moveTo, lineTo, arcTo and closePath. Every method returns void and takes doubles, so
 * calls only build up path state.
 */
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scriptable]
[Dom]
[ElementKind(ApiLevel.Basic)]
internal interface IPathContext
{
    /// <summary>
    /// Takes three x,y pairs, numbered 1 to 3.
    /// </summary>
    [SvgElement("bezierCurveTo")]
    void BezierCurveTo(double x1, double y1, double x2, double y2, double x3, double y3);

    [SvgElement("closePath")]
    void ClosePath();

    /// <summary>
    /// Both Ellipse overloads share the name "ellipse". Parameters run width, height, start angle,
    /// sweep angle, then rotation, and the second overload adds a clockwise flag.
    /// </summary>
    [SvgElement("ellipse")]
    void Ellipse(double x, double y, double width, double height, double startAngle, double sweepAngle, double rotation);

    [SvgElement("ellipse")]
    void Ellipse(double x, double y, double width, double height, double startAngle, double sweepAngle, double rotation, bool clockwise);

    /// <summary>
    /// Both Arc overloads share the name "arc" and take a start and end angle rather than a sweep.
    /// The second adds an anticlockwise flag, the opposite sense of the Ellipse flag.
    /// </summary>
    [SvgElement("arc")]
    void Arc(double x, double y, double radius, double startAngle, double endAngle);

    [SvgElement("arc")]
    void Arc(double x, double y, double radius, double startAngle, double endAngle, bool anticlockwise);

    /// <summary>
    /// ArcTo takes two x,y points and a radius.
    /// </summary>
    [SvgElement("arcTo")]
    void ArcTo(double x1, double y1, double x2, double y2, double radius);

    [SvgElement("lineTo")]
    void LineTo(double x1, double y1);

    [SvgElement("moveTo")]
    void MoveTo(double x, double y);

    [SvgElement("quadraticCurveTo")]
    void QuadraticCurveTo(double x1, double y1, double x2, double y2);

    /// <summary>
    /// Rect takes a corner x,y plus width and height.
    /// </summary>
    [SvgElement("rect")]
    void Rect(double x, double y, double width, double height);
}
