/// <summary>
/// Declares the script-visible canvas path commands, each member mapped by DomName to its script
/// name: closing a path, moving, straight lines, quadratic and cubic curves, arcs, rectangles and
/// ellipses, all taking double coordinates.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Export]
[ObsoleteMarker]
[ComVisible((CompatibilityLevel)1)]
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
    /// Shares the script name arc with Arc and differs only by the trailing bool parameter.
    /// </summary>
    [DomName("arc")]
    void ArcCounterClockwise(double p0, double p1, double p2, double p3, double p4, bool p5);

    [DomName("ellipse")]
    void Ellipse(double p0, double p1, double p2, double p3, double p4, double p5, double p6);

    /// <summary>
    /// Shares the script name ellipse with Ellipse and differs only by the trailing bool.
    /// </summary>
    [DomName("ellipse")]
    void EllipseCounterClockwise(double p0, double p1, double p2, double p3, double p4, double p5, double p6, bool p7);
}
