/*
 * Turns a PathElement into a compact path-command string by visiting its figures and segments.
 * BuildPath creates a fresh buffer, adds a prefix when the fill mode is Winding, and then lets the
 * path call back into the visitor methods. The buffer and m_needMove are the state shared by those
 * callbacks. The first point after a figure starts is written as M, later points as L, curves as C
 * with three points, and closed figures get a closing token.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;

internal sealed class PathDataBuilder : ElementVisitor
{
    private StringBuilder m_pathBuilder;
    /// <summary>
    /// This flag is set at each figure start and cleared once that figure's first point is written.
    /// It decides whether the next segment begins with a move or a line.
    /// </summary>
    private bool m_needMove;

    [ElementTag(true)]
    internal string BuildPath(PathElement path)
    {
        this.m_pathBuilder = new StringBuilder();
        if (path.GetFillMode() == FillMode.Winding)
            this.m_pathBuilder.Append(StringTable5.Lookup(-844222461));

        path.Accept(this);

        // Every point is written with a trailing space, so the last one is trimmed from the
        // result.
        string result = this.m_pathBuilder.ToString().TrimEnd(new char[] { ' ' });
        return result;
    }
    public override void OnBeginFigure(PathBuilder7 figure)
    {
        this.m_needMove = true;
    }
    public override void OnEndFigure(PathBuilder7 figure)
    {
        if (figure.IsClosed())
            this.m_pathBuilder.Append(StringTable5.Lookup(-844391681));
    }
    public override void VisitPolyline(BitmapElement path)
    {
        // An empty polyline writes nothing and leaves m_needMove set, so the next segment still
        // opens the figure with a move.
        if (path.GetPoints().Count <= 0)
            return;

        int index = 0;
        if (this.m_needMove)
        {
            this.DrawMove(path.GetPoints()[index]);
            index++;
            this.m_needMove = false;
        }

        for (int i = index; i < path.GetPoints().Count; i++)
        {
            PointF point = path.GetPoints()[i];

            this.DrawLine(point);
        }
    }
    public override void VisitCurve(QuadShape path)
    {
        CubicCurve curve;

        if (this.m_needMove)
        {
            CubicCurve start = path.GetShape();

            this.DrawMove(start.GetStart());
            this.m_needMove = false;
        }
        else
        {
            // Inside a figure, the curve's start is joined with a line before the Bezier, so the
            // command sequence stays continuous.
            curve = path.GetShape();

            this.DrawLine(curve.GetStart());
        }

        PointF[] result = new PointF[3];
        result[0] = path.GetShape().GetControl1();
        result[1] = path.GetShape().GetControl2();
        result[2] = path.GetShape().GetEnd();

        this.DrawBezier(result);
    }

    private void DrawMove(PointF point)
    {
        this.m_pathBuilder.Append('M');
        this.AddPoint(point);
    }
    private void DrawLine(PointF point)
    {
        this.m_pathBuilder.Append('L');
        this.AddPoint(point);
    }
    private void DrawBezier(PointF[] pts)
    {
        this.m_pathBuilder.Append('C');
        for (int i = 0; i < pts.Length; i++)
        {
            this.AddPoint(pts[i]);
        }
    }
    /// <summary>
    /// Writes X and Y separated by a comma and followed by the space that the other commands and
    /// the final trim rely on.
    /// </summary>
    private void AddPoint(PointF point)
    {
        this.m_pathBuilder.Append(Conversions.FloatToClampedString(point.X));
        this.m_pathBuilder.Append(',');
        this.m_pathBuilder.Append(Conversions.FloatToClampedString(point.Y));
        this.m_pathBuilder.Append(' ');
    }
}
