/*
 * COM-visible path-building contract whose serial names are those of the HTML canvas CanvasPath
 * methods, from closePath to ellipse.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exclude]
[yov]
[Provider(ProviderKind.Members)]
internal interface ICanvasPath
{
    [SerialName("closePath")]
    void ClosePath();
    [SerialName("moveTo")]
    void MoveTo(double x, double y);
    [SerialName("lineTo")]
    void LineTo(double x, double y);
    [SerialName("quadraticCurveTo")]
    void QuadraticCurveTo(double cpx, double cpy, double x, double y);
    [SerialName("bezierCurveTo")]
    void BezierCurveTo(double cp1x, double cp1y, double cp2x, double cp2y, double x, double y);
    [SerialName("arcTo")]
    void ArcTo(double x1, double y1, double x2, double y2, double radius);
    [SerialName("rect")]
    void Rect(double x, double y, double width, double height);
    /// <summary>
    /// Both overloads share the serial name arc; this one stands for the canvas call made without
    /// the optional anticlockwise argument.
    /// </summary>
    [SerialName("arc")]
    void Arc(double x, double y, double radius, double startAngle, double endAngle);
    [SerialName("arc")]
    void Arc(double x, double y, double radius, double startAngle, double endAngle, bool anticlockwise);
    /// <summary>
    /// The ellipse overloads also differ only by the trailing anticlockwise flag, and in the canvas
    /// API their angles and rotation are in radians.
    /// </summary>
    [SerialName("ellipse")]
    void AddEllipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle);
    [SerialName("ellipse")]
    void AddEllipse(double x, double y, double radiusX, double radiusY, double rotation, double startAngle, double endAngle, bool anticlockwise);
}
