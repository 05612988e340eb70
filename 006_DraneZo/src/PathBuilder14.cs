/*
 * Turns walked path commands into a list of segments, each holding its start and end points and a
 * list of anchor pieces. Move commands start a segment, line and curve commands append pieces,
 * close joins back to the start, and Build stores the last open segment. Every piece runs from
 * lastPoint, which advances after each append. A move must come first, because the other handlers
 * and Build use the current segment without a null check.
 */
#nullable disable
using System.Collections.Generic;
using System.Drawing;

#nullable disable

internal sealed class PathBuilder14 : SvgPathWalker
{
  private readonly List<Selection> segments = new List<Selection>();
  private PointF startPoint = PointF.Empty;
  private Selection currentSegment;
  private PointF currentPoint;
  private PointF lastPoint;
  private bool flagA = true;
  private bool flagB = true;

  public PathBuilder14()
  {
  }

  /// <summary>
  /// Before the previous segment is stored, FlushSegment appends one more piece to it, running from
  /// the last point to the new move point.
  /// </summary>
  protected override void OnMoveTo(PointF point)
  {
    this.startPoint.X = point.X;
    this.currentPoint.X = point.X;
    this.startPoint.Y = point.Y;
    this.currentPoint.Y = point.Y;
    if (this.currentSegment != null)
    {
      this.FlushSegment();
      this.segments.Add(this.currentSegment);
    }
    this.currentSegment = new Selection();
    this.currentSegment.SetStartPoint(this.lastPoint = this.currentPoint);
  }

  protected override void OnLineTo(PointF point)
  {
    this.currentPoint = point;
    this.FlushSegment();
  }

  /// <summary>
  /// The anchor setters receive the end point, the last point, the first control and the second
  /// control in that order, matching the slot layout FlushSegment uses.
  /// </summary>
  protected override void OnCurveTo(PointF control1, PointF control2, PointF end)
  {
    this.currentPoint = end;
    List<AnchorState> hujList = this.currentSegment.GetHits();
    AnchorState anchor = new AnchorState();
    anchor.SetControl1(end);
    anchor.SetStart(this.lastPoint);
    anchor.SetEnd(control1);
    anchor.SetControl2(control2);
    hujList.Add(anchor);
    this.lastPoint = this.currentPoint;
  }

  /// <summary>
  /// The current point returns to the subpath start, so the flushed closing piece runs from the
  /// last point back to where the segment began.
  /// </summary>
  protected override void OnClose()
  {
    this.currentPoint.X = this.startPoint.X;
    this.currentPoint.Y = this.startPoint.Y;
    this.currentSegment.SetEndPoint(this.currentPoint);
    this.currentSegment.SetIsEnabled(true);
    this.FlushSegment();
  }

  /// <summary>
  /// A straight piece uses the same slots as a curve: the current point fills both the end and
  /// first-control slots, and the last point fills both the start and second-control slots.
  /// </summary>
  public void FlushSegment()
  {
    List<AnchorState> hujList = this.currentSegment.GetHits();
    AnchorState anchor = new AnchorState();
    anchor.SetControl1(this.currentPoint);
    anchor.SetStart(this.lastPoint);
    anchor.SetEnd(this.currentPoint);
    anchor.SetControl2(this.lastPoint);
    hujList.Add(anchor);
    this.lastPoint = this.currentPoint;
  }

  /// <summary>
  /// A segment that only saw a move gets one zero-length piece, so no stored segment is empty. The
  /// returned list is the builder's own list, not a copy.
  /// </summary>
  public List<Selection> Build()
  {
    if (this.currentSegment.GetHits().Count == 0)
      this.FlushSegment();
    this.currentSegment.SetEndPoint(this.currentPoint);
    this.segments.Add(this.currentSegment);
    return this.segments;
  }
}
