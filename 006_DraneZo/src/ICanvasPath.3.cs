/*
 * Path-building contract that is visible to COM and marked as a DOM interface; each DomName
 * attribute gives the script-facing HTML canvas path method name, from moveTo and lineTo through
 * curves, arcs, rectangles and ellipses.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[DomInterface]
[DomMethod]
[Exposure(ExposureLevel.Public)]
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
    /// <summary>
    /// In the canvas API, arcTo takes two control points followed by a radius.
    /// </summary>
    [DomName("arcTo")]
    void ArcTo(double p0, double p1, double p2, double p3, double p4);
    [DomName("rect")]
    void Rect(double p0, double p1, double p2, double p3);
    [DomName("arc")]
    void Arc(double p0, double p1, double p2, double p3, double p4);
    /// <summary>
    /// Shares the DOM name arc with Arc, so script sees one method; the extra trailing bool picks
    /// this overload.
    /// </summary>
    [DomName("arc")]
    void ArcWithDirection(double p0, double p1, double p2, double p3, double p4, bool p5);
    [DomName("ellipse")]
    void Ellipse(double p0, double p1, double p2, double p3, double p4, double p5, double p6);
    /// <summary>
    /// Shares the DOM name ellipse with Ellipse and is told apart from it by the extra trailing
    /// bool.
    /// </summary>
    [DomName("ellipse")]
    void EllipseWithDirection(double p0, double p1, double p2, double p3, double p4, double p5, double p6, bool p7);
}
