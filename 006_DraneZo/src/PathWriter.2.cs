/*
 * Visits a figure's polylines and cubic curves and writes them as path operators through
 * ColorTableWriter. OnBeginFigure sets pendingMove so the figure's first point becomes a move;
 * after that, points are joined by lines or curves. OnEndFigure appends a final operator only when
 * something was emitted and figure.ggpz() is true.
 */
using System.Drawing;

internal sealed class PathWriter : ElementVisitor
{
  private readonly ColorTableWriter writer;
  private bool pendingMove;

  public PathWriter(ColorTableWriter writer) => this.writer = writer;

  public override void OnBeginFigure(PathBuilder7 figure) => this.pendingMove = true;

  public override void OnEndFigure(PathBuilder7 figure)
  {
    if (this.pendingMove || !figure.ggpz())
      return;
    this.writer.dtzs(StringTable5.Lookup(-844726521));
  }

  /// <summary>
  /// At index 0 with pendingMove set, the first point becomes a move and the flag clears. Every
  /// other point is joined with a line, including point 0 when no move is pending. Three points
  /// that start a figure give move, line, line.
  /// </summary>
  public override void OnPolyline(BitmapElement segment)
  {
    if (segment.crsv().Count <= 0)
      return;
    for (int index = 0; index < segment.crsv().Count; ++index)
    {
      if (this.pendingMove)
      {
        this.MoveTo(segment.crsv()[0]);
        this.pendingMove = false;
      }
      else
        this.LineTo(segment.crsv()[index]);
    }
  }

  public override void OnBezier(QuadShape segment)
  {
    CubicCurve curve;
    if (this.pendingMove)
    {
      this.MoveTo(segment.GetShape().GetStart());
      this.pendingMove = false;
    }
    else
    {
      curve = segment.GetShape();
      this.LineTo(curve.GetStart());
    }
    this.CurveTo(new PointF[3]
    {
      segment.GetShape().GetControl1(),
      segment.GetShape().GetControl2(),
      segment.GetShape().GetEnd()
    });
  }

  private void MoveTo(PointF p)
  {
    this.writer.dtzu(p);
    this.writer.dtzq(StringTable5.Lookup(-845090132));
  }

  private void LineTo(PointF p)
  {
    int n = (int) EventContext.ekvt(p.X, p.Y);
    string ekvs1 = EventContext.ekvs(p.X / (float) n);
    string ekvs2 = EventContext.ekvs(p.Y / (float) n);
    this.writer.dtzs(ekvs1);
    this.writer.dtzs(ekvs2);
    this.writer.dtzq(StringTable5.Lookup(-844391335));
    // Shrinks n while it is above 32767, so 100000 becomes 4, and the same scaled pair is then
    // written n − 1 more times.
    for (; (double) n > 32767.0; n = (int) ((double) n / 32767.0) + 1)
      ;
    for (int index = 1; index < n; ++index)
    {
      this.writer.dtzs(ekvs1);
      this.writer.dtzs(ekvs2);
      this.writer.dtzq(StringTable5.Lookup(-844391335));
    }
  }

  private void CurveTo(PointF[] ps)
  {
    for (int index = 0; index < ps.Length; ++index)
    {
      this.writer.dtzu(ps[index]);
      if (index < ps.Length - 1)
        this.writer.dtzq(StringTable5.Lookup(-844756260));
    }
    this.writer.dtzq(StringTable5.Lookup(-845086814));
  }
}
