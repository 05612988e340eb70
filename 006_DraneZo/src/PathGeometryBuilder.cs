/*
 * Converts a System.Drawing GraphicsPath into a GraphicsPath2 by walking its points together with
 * their point-type bytes. Straight-line points and Bézier points are collected in separate runs,
 * and each run is flushed into the current ClosedPath figure. A start type opens a new figure.
 * Switching from lines to curves, or back, flushes the pending run first. Types 129 and 131 carry
 * the close-subpath flag, so they flush and close the figure. Every run begins with lastPoint,
 * which ties each segment to the end of the one before.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class PathGeometryBuilder
{
    /// <summary>
    /// Result being built, created fresh by each BuildShape call.
    /// </summary>
    private GraphicsPath2 shape;

    /// <summary>
    /// Figure that receives flushed runs; null after a closing flush until the next start point.
    /// </summary>
    private ClosedPath figure;

    private List<PointF> linePoints;
    private List<PointF> curvePoints;

    private PointF lastPoint = PointF.Empty;

    public PathGeometryBuilder()
    {
    }

    internal GraphicsPath2 BuildShape(GraphicsPath graphicsPath)
    {
        // An empty path returns null instead of an empty shape.
        PathData data = graphicsPath.PathData;
        if (data.Points.Length == 0)
        {
            return null;
        }
        else
        {
            this.linePoints = new List<PointF>();
            this.curvePoints = new List<PointF>();
            this.shape = new GraphicsPath2();
            this.shape.SetFillRule(graphicsPath.FillMode);
            for (int i = 0; i < data.Points.Length; i++)
            {
                switch (graphicsPath.PathTypes[i])
                {
                    // Pending runs go into the previous figure before the new figure replaces it.
                    case 0: // start a new path
                        this.FlushLines(false);
                        this.FlushCurve(false);
                        this.lastPoint = data.Points[i];
                        this.shape.AddChild(this.figure = new ClosedPath());
                        break;
                    case 1:
                    case 129:
                        this.AddLinePoint(data.Points[i]);
                        if (graphicsPath.PathTypes[i] == 129)
                        {
                            this.FlushLines(true);
                        }
                        break;
                    case 3:
                    case 131:
                        this.AddCurvePoint(data.Points[i]);
                        if (graphicsPath.PathTypes[i] == 131)
                        {
                            this.FlushCurve(true);
                        }
                        break;
                    case 2:
                        // Type 2, and any value not listed, is skipped without touching the runs.
                        break;
                }
            }

            this.FlushLines(false);
            this.FlushCurve(false);

            // A figure that received only a start point still gets that single point.
            if (this.figure != null && this.figure.GetChildCount() == 0)
            {
                this.figure.AddPointArray(new PointF[] { this.lastPoint });
            }
        }
        return this.shape;
    }

    // A line segment
    private void AddLinePoint(PointF p)
    {
        // End a previous Curve.
        if (this.curvePoints.Count > 0)
            this.FlushCurve(false);

        // A new run begins at the previous end point, so start S then line points A and B give [S,
        // A, B].
        if (this.linePoints.Count == 0)
            this.linePoints.Add(this.lastPoint);

        // New Point to Line Point-List.
        this.linePoints.Add(p);
        this.lastPoint = p;
    }

    // Flush collected line points.
    private void FlushLines(bool blnEnd)
    {
        if (this.linePoints.Count > 0)
        {
            this.figure.AddPointArray(this.linePoints.ToArray());
            this.linePoints.Clear();
        }
        if (this.figure != null)
        {
            // Flushes that don't close pass false, so the figure is marked open unless the run
            // ends on a close flag.
            this.figure.SetClosed(blnEnd);
        }

        // After closing, no figure takes points until the next start type creates one.
        if (blnEnd)
            this.figure = null;
    }

    private void AddCurvePoint(PointF last)
    {
        // End a previous line.
        if (this.linePoints.Count > 0)
            this.FlushLines(false);

        // Starting with lastPoint gives the 1 + 3n layout of a Bézier list: S, C1, C2, E for one
        // cubic segment.
        if (this.curvePoints.Count == 0)
            this.curvePoints.Add(this.lastPoint);

        // New Point to Curve Point-List.
        this.curvePoints.Add(last);
        this.lastPoint = last;
    }

    // Flush collected curve points.
    private void FlushCurve(bool blnEnd)
    {
        if (this.curvePoints.Count > 0)
        {
            PointF[] pts = this.curvePoints.ToArray();
            this.figure.AddBeziers(pts);
            this.curvePoints.Clear();
        }

        if (this.figure != null)
        {
            this.figure.SetClosed(blnEnd);
        }

        if (blnEnd)
            this.figure = null;
    }
}
