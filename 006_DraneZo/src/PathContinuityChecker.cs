/*
 * Visits a path and decides whether each segment begins exactly where the previous one ended and
 * whether each figure ends at its start. The visit callbacks share position state. A figure start
 * or a new segment sets a flag, the next point list or curve reads or checks its first point and
 * clears the flags, and the figure end compares the last point with the figure start.
 */
using System.Drawing;

internal sealed class PathContinuityChecker : ElementVisitor
{
  private PointF figureStart;
  private PointF segmentStart;
  private PointF lastPoint;
  private bool atFigureStart;
  private bool afterNewSegment;
  /// <summary>
  /// Starts as true and is only ever ANDed, so a single gap makes the result false.
  /// </summary>
  private bool isConnected = true;

  private PathContinuityChecker()
  {
  }

  public static bool IsConnected(PathElement path)
  {
    PathContinuityChecker checker = new PathContinuityChecker();
    path.Accept((ElementVisitor) checker);
    // The result is true if every join matched or if the path reports true from bull.
    return checker.isConnected || path.bull();
  }

  public override void __ncda74d687d8d09182ebb6380(PathElement path) => this.atFigureStart = true;

  public override void __n6e3fcf71bd757b655352dd42(PathBuilder7 builder) => this.afterNewSegment = true;

  public override void __nbbf83b66d1c916b5292c0023(BitmapElement element)
  {
    if (element.crsv().Count <= 0)
      return;
    if (this.atFigureStart)
    {
      this.figureStart = element.crsv()[0];
      this.segmentStart = this.figureStart;
    }
    if (this.afterNewSegment && !this.atFigureStart)
    {
      this.segmentStart = element.crsv()[0];
      // PointF.Equals compares exactly, so even a tiny difference breaks the connection.
      this.isConnected &= this.lastPoint.Equals((object) this.segmentStart);
    }
    this.atFigureStart = false;
    this.afterNewSegment = false;
    this.lastPoint = element.crsv()[element.crsv().Count - 1];
  }

  public override void __n1b4e9d7a05bf68b26f6a167b(QuadShape shape)
  {
    if (this.atFigureStart)
    {
      CubicCurve curve = shape.GetShape();
      this.figureStart = curve.GetStart();
      this.segmentStart = this.figureStart;
    }
    if (this.afterNewSegment && !this.atFigureStart)
    {
      this.segmentStart = shape.GetShape().GetStart();
      this.isConnected &= this.lastPoint.Equals((object) this.segmentStart);
    }
    this.atFigureStart = false;
    this.afterNewSegment = false;
    this.lastPoint = shape.GetShape().GetEnd();
  }

  public override void __n0a652c82239a663032db2363(PathBuilder7 builder)
  {
    if (!builder.ggpz())
      return;
    // When the builder reports true, the last point goes back to the segment start. For example,
    // for a figure (0,0)→(1,0)→(1,1), this resets the last point to (0,0), which matches the
    // figure start.
    this.lastPoint = this.segmentStart;
  }

  public override void __n77231d2755165e200372be04(PathElement path)
  {
    // The figure end requires the last point to be identical to the first point of the figure.
    this.isConnected &= this.lastPoint.Equals((object) this.figureStart);
  }
}
