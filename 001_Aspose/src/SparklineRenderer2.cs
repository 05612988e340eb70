/*
 * Draws one sparkline from a row of cell values, either straight onto a RenderContext passed to
 * the constructor or as shapes gathered in the DrawingElement that CreateDrawing hands out.
 * RenderSparkline drives the work. CollectPointValues turns the cells into PlotPoint objects and a
 * value range, and the range is adjusted and mapped to pixels. The axis and the line or bars are
 * drawn next, and a final pass adds markers. The mapping pass stores each point's position or bar
 * rectangle on its PlotPoint for the marker pass to read back, so the passes must run in this
 * order.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing;
using Aspose.Cells.Charts;
using Aspose.Cells;

internal sealed class SparklineRenderer2 : IDisposable
{
    SparklineGroup group;

    CellValue2[] cells;

    int height;

    int width;

    RenderContext context;

    bool disposed = false;

    /// <summary>
    /// Chosen by which constructor is used; every drawing method branches on it, and Dispose
    /// disposes the context only when it is set.
    /// </summary>
    bool drawToContext = false;

    internal SparklineRenderer2(SparklineGroup group, CellValue2[] cells, int width, int height)
    {
        this.group = group;
        this.cells = cells;
        this.height = height;
        this.width = width;
        this.drawToContext = false;
    }

    internal SparklineRenderer2(SparklineGroup group, CellValue2[] cells, int width, int height, RenderContext context) : this(group, cells, width, height)
    {
        this.context = context;
        this.drawToContext = true;
    }

    DrawingElement drawing = new DrawingElement();

    public DrawingElement CreateDrawing()
    {
        // Coordinates are computed in pixels; scaling by 72/dpi turns them into points, e.g. 0.75
        // at 96 dpi. The same drawing instance is returned each time, and it gathers shapes only
        // when no context was given.
        Matrix csqm = new Matrix();
        float resolution = DpiHelper.GetDpi();
        csqm.Scale(72 / resolution, 72 / resolution);
        drawing.SetTransform(csqm);
        return drawing;
    }

    public void RenderSparkline()
    {
        double high, low;
        var list = CollectPointValues(out high, out low);
        if (list.Count == 0)
        {
            return;
        }

        double originalLow = low;
        double originalHigh = high;
        // A flat range would make high - low zero in the divisions below, so it is widened to
        // reach zero: all values 5 give 0..5, all -3 give -3..0, all 0 give -1..1.
        if (high == low)
        {
            if (high > 0)
            {
                low = 0;
            }
            else if (high < 0)
            {
                high = 0;
            }
            else
            {
                high = 1;
                low = -1;
            }
        }
        bool bistack = group.Type == SparklineType.Stacked;
        // Stacked charts use a fixed -1..1 range, and each value is later clamped to 1 or -1 so
        // every bar has the same height.
        if (bistack)
        {
            high = 1;
            low = -1;
        }
        double zero = 0;
        // The baseline is 0 clamped into the range, so with low 2 and high 10 the bars grow from
        // the bottom edge at 2.
        if (zero > high)
        {
            zero = high;
        }

        if (zero < low)
        {
            zero = low;
        }

        // The margins are 1 pixel left and right and 4 top and bottom; each point gets an equal
        // step and bars take 70% of it. Example: height 20, high 10, low -2 gives a bar area of 12
        // and zeroYPos (10 - 0) / 12 * 12 + 4 = 14.
        int allWide = 1, allHigh = 4;
        int wide = width - 2 * allWide;
        int barAreaHeight = height - 2 * allHigh;
        int count = list.Count;
        double stepWidth = (double)wide / (double)count;
        float barWidth = (float)(stepWidth * 0.7);
        double zeroYPos = ((high - zero) / (high - low) * barAreaHeight) + allHigh;
        //draw zero     axis
        if (group.ShowHorizontalAxis && zero == 0)
        {
            // The axis is drawn only when the range actually contains zero, across the full width
            // at the baseline.
            if (drawToContext)
            {
                using (LinePen pen = new LinePen(Color.FromArgb(255, group.HorizontalAxisColor.Color), 1))
                {
                    context.DrawLine(pen, 0, (float)zeroYPos, width, (float)zeroYPos);
                }
            }
            else
            {
                var pen = new StrokePen(Color.FromArgb(255, group.HorizontalAxisColor.Color), 1);
                PointF from = new PointF(0, (float)zeroYPos);
                PointF to = new PointF(width, (float)zeroYPos);
                LineShape2 line = new LineShape2(from, to);
                line.Style(pen);
                drawing.ahqk(line);
            }
        }
        // Holds one entry per PlotPoint, with null for gaps, so DrawLineSegments can pair
        // points[i] with list[i].
        System.Collections.ArrayList points = new System.Collections.ArrayList();
        //transport all points to new yvalues
        for (int i = 0; i < list.Count; i++)
        {
            PlotPoint thisItem = (PlotPoint)list[i];
            // Missing and date-time values get no position, bounds or drawing here.
            if (thisItem.GetPlotValue() == null || thisItem.GetCell().bqvg == CellValueType.IsDateTime)
            {
                points.Add(null);
                continue;
            }
            double thisYValue = System.Convert.ToDouble(thisItem.GetPlotValue());
            if (bistack)
            {
                if (thisYValue > 0)
                {
                    thisYValue = 1;
                }
                if (thisYValue < 0)
                {
                    thisYValue = -1;
                }
            }
            double barStep;
            // X is the center of step i; e.g. with wide 98 and 7 points the step is 14 and point 0
            // sits at 7.
            barStep = stepWidth * i + stepWidth / 2;
            if (group.PlotRightToLeft)
            {
                // This mirrors the x positions across the plot width.
                barStep = wide - barStep;
            }
            double y = zeroYPos;
            // Y moves up from the baseline by the value's share of the range; negative values move
            // it down.
            double thisHeight = (thisYValue - zero) / (high - low) * barAreaHeight;
            y -= thisHeight;
            if (group.Type == SparklineType.Line)
            {
                PointF point = new PointF((float)barStep, (float)y);
                // Saved on the point so DrawLineMarker can later place its diamond here.
                thisItem.SetX(point.X);
                thisItem.SetY(point.Y);
                points.Add(point);
                continue;
            }
            //draw bar
            if (high != low)
            {
                float x = (float)(barStep - barWidth / 2f);
                float thisY = (float)y;
                // Negative bars start at the baseline and extend downward, so the rectangle's top
                // is the baseline.
                if (thisYValue < 0)
                {
                    thisY = (float)zeroYPos;
                }

                float thisBarHeight = (float)System.Math.Abs(thisHeight);
                if (thisYValue != 0)
                {
                    // A nonzero value whose bar would be under 1 pixel is drawn 1 pixel tall, just
                    // above or below the baseline, so it stays visible; zero values are then
                    // dropped by the next check.
                    if (thisBarHeight < 1f)
                    {
                        thisBarHeight = 1f;
                        if (thisYValue < 0)
                        {
                            thisY = (float)zeroYPos;
                        }
                        else
                        {
                            thisY = (float)zeroYPos - 1;
                        }
                    }
                }

                if (thisBarHeight != 0 && barWidth != 0)
                {
                    RectangleF rect = new RectangleF(x, thisY, barWidth, thisBarHeight);
                    // The rectangle is stored so the marker pass can redraw the same bar in a
                    // highlight color.
                    thisItem.SetBounds(rect);
                    Color barBrush = Color.FromArgb(255, group.SeriesColor.Color);
                    DrawBar(thisItem, barBrush);
                }
            }
        }
        if (group.Type == SparklineType.Line)
        {
            if (this.drawToContext)
            {
                // Anti-aliasing is turned on only for the line; in context mode the prior graphics
                // state is saved and restored so it does not carry over to later drawing.
                System.Drawing.Drawing2D.GraphicsState state = context.Save();
                context.ApplySmoothing(System.Drawing.Drawing2D.SmoothingMode.AntiAlias, true);
                DrawLineSegments(points, list);
                context.RestoreState(state);
            }
            else
            {
                drawing.SetSmoothingMode(System.Drawing.Drawing2D.SmoothingMode.AntiAlias);
                DrawLineSegments(points, list);
            }
        }
        // find the first and last value point index
        int iFirst = -1;
        // First and last are the outermost points with a non-null value, whatever its type.
        for (int i = 0; i <= list.Count - 1; i++)
        {
            if (((PlotPoint)list[i]).GetPlotValue() != null)
            {
                iFirst = i;
                break;
            }
        }

        int iLast = -1;
        for (int i = list.Count - 1; i >= 0; i--)
        {
            if (((PlotPoint)list[i]).GetPlotValue() != null)
            {
                iLast = i;
                break;
            }
        }
        for (int i = 0; i < list.Count; i++)
        {
            PlotPoint thisItem = (PlotPoint)list[i];
            if (thisItem.GetPlotValue() == null || thisItem.GetCell().bqvg == Aspose.Cells.CellValueType.IsDateTime)
            {
                continue;
            }
            // The raw value is read again here, so in stacked charts the negative, high and low
            // tests see the unclamped value.
            double thisYValue = System.Convert.ToDouble(thisItem.GetPlotValue());
            Color showMarksBrush = Color.Empty; // transparent
            // Each later test overwrites the color, so the priority is low, then high, then last,
            // then first, then negative, then the plain marker color; if none applies, no marker
            // is drawn.
            if (group.ShowMarkers)
            {
                showMarksBrush = Color.FromArgb(255, group.MarkersColor.Color);
            }

            if (group.ShowNegativePoints && thisYValue < 0)
            {
                showMarksBrush = Color.FromArgb(255, group.NegativePointsColor.Color);
            }

            if (group.ShowFirstPoint && i == iFirst)
            {
                showMarksBrush = Color.FromArgb(255, group.FirstPointColor.Color);
            }

            if (group.ShowLastPoint && i == iLast)
            {
                showMarksBrush = Color.FromArgb(255, group.LastPointColor.Color);
            }

            // High and low are compared with the range from before the flat-range and stacked
            // adjustments, which may still hold custom or group axis limits from
            // CollectPointValues.
            if (group.ShowHighPoint && thisYValue == originalHigh)
            {
                showMarksBrush = Color.FromArgb(255, group.HighPointColor.Color);
            }

            if (group.ShowLowPoint && thisYValue == originalLow)
            {
                showMarksBrush = Color.FromArgb(255, group.LowPointColor.Color);
            }

            if (!showMarksBrush.IsEmpty)
            {
                DrawMarker(thisItem, showMarksBrush);
            }
        }
    }

    public ArrayList CollectPointValues(out double high, out double low)
    {
        SparklineGroup xarg2 = this.group;
        CellValue2[] xarg = this.cells;
        double data;
        bool anypoints;
        low = 0;
        high = 0;
        ArrayList list = new ArrayList();
        // With no cells the range stays 0..0, and the empty list makes RenderSparkline return at
        // once.
        if (xarg == null || xarg.Length == 0)
        {
            return list;
        }
        anypoints = true;
        foreach (CellValue2 cell in xarg)
        {
            // A PlotPoint is added for every cell, even one left out of the range below, so
            // indexes in the list match the cell array.
            PlotPoint newobj = new PlotPoint((Aspose.Cells.Charts.PlotEmptyCellsType)xarg2.PlotEmptyCellsType, cell);
            list.Add(newobj);
            // Strings and date-times count as 0 toward the range; one specific error value is left
            // out of it, while other errors count as 0.
            if (cell.bqvg == Aspose.Cells.CellValueType.IsString || cell.bqvg == Aspose.Cells.CellValueType.IsDateTime)
            {
                data = 0;
            }
            else if (cell.bqvg == Aspose.Cells.CellValueType.IsError)
            {
                if (cell.bqvf.ToString() == StringTable.xjd(-301372023))
                {
                    continue;
                }

                data = 0;
            }
            else if (cell.bqvg == CellValueType.IsNull)
            {
                // Empty cells affect the range only when they are plotted as zero.
                if (xarg2.PlotEmptyCellsType != Aspose.Cells.Charts.PlotEmptyCellsType.Zero)
                {
                    continue;
                }

                data = 0;
            }
            else
            {
                data = System.Convert.ToDouble(cell.bqvf);
            }
            // The first counted value seeds both ends, so the range is not pulled toward the
            // starting 0.
            if (anypoints)
            {
                low = data;
                high = data;
                anypoints = false;
            }

            if (data > high)
            {
                high = data;
            }
            if (data < low)
            {
                low = data;
            }
        }
        double[] miniMaxi = null;
        // A custom minimum replaces the data minimum only when it is nonzero; the group choice
        // takes index 0 of ccqc(), which is fetched at most once and shared with the maximum
        // below.
        if (xarg2.VerticalAxisMinValueType == SparklineAxisMinMaxType.Custom && xarg2.ccqa != 0)
        {
            low = xarg2.ccqa;
        }
        else if (xarg2.VerticalAxisMinValueType == SparklineAxisMinMaxType.Group)
        {
            if (miniMaxi == null)
            {
                miniMaxi = xarg2.ccqc();
            }

            if (miniMaxi != null)
            {
                low = miniMaxi[0];
            }
        }
        if (xarg2.VerticalAxisMaxValueType == SparklineAxisMinMaxType.Custom && xarg2.ccpz != 0)
        {
            high = xarg2.ccpz;
        }
        else if (xarg2.VerticalAxisMaxValueType == SparklineAxisMinMaxType.Group)
        {
            if (miniMaxi == null)
            {
                miniMaxi = xarg2.ccqc();
            }

            if (miniMaxi != null)
            {
                high = miniMaxi[1];
            }
        }
        return list;
    }

    private void DrawLineSegments(System.Collections.ArrayList points, System.Collections.ArrayList valueCells)
    {
        System.Collections.ArrayList segmentPoints;
        int index;

        // Line weight is converted from points to pixels and kept at least 1 pixel wide.
        float lw = DrawingUtils.PointsToPixelsDouble(group.LineWeight);
        if (lw < 1)
        {
            lw = 1;
        }

        var pen = new StrokePen(Color.FromArgb(255, group.SeriesColor.Color), lw);
        using (LinePen lineObj = new LinePen(Color.FromArgb(255, group.SeriesColor.Color), lw))
        {
            segmentPoints = new System.Collections.ArrayList();
            for (index = 0; index < points.Count; index++)
            {
                // Error values are passed over without ending the current segment.
                if (((PlotPoint)valueCells[index]).IsErrorValue())
                {
                    continue;
                }

                if (points[index] != null)
                {
                    segmentPoints.Add(points[index]);
                }
                else if (group.PlotEmptyCellsType != Aspose.Cells.Charts.PlotEmptyCellsType.Interpolated)
                {
                    // Reached for a gap only when empty cells are not interpolated; with
                    // interpolation the gap is skipped and the line joins its neighbors. Here the
                    // segment ends and is drawn only if it has at least two points.
                    if (segmentPoints.Count > 1)
                    {
                        PointF[] ps2 = ToPointArray(segmentPoints);
                        if (drawToContext)
                        {
                            using (GraphicsPath gp1 = new GraphicsPath())
                            {
                                gp1.AddLines(ps2);
                                context.DrawPath(lineObj, gp1);
                            }
                        }
                        else
                        {
                            FilledShape graph1 = new FilledShape();
                            ShapePath2 poly1 = ShapePath2.FromPoints(ps2, false);
                            graph1.qkl(pen);
                            graph1.ahqk(poly1);
                            drawing.ahqk(graph1);
                        }

                        segmentPoints.Clear();
                    }
                    else
                    {
                        segmentPoints.Clear();
                    }
                }
            }
            // The segment still open at the end is flushed the same way.
            if (segmentPoints.Count > 1)
            {
                PointF[] ps21 = ToPointArray(segmentPoints);
                if (drawToContext)
                {
                    using (GraphicsPath gp1 = new GraphicsPath())
                    {
                        gp1.AddLines(ps21);
                        context.DrawPath(lineObj, gp1);
                    }
                }
                else
                {
                    FilledShape graph1 = new FilledShape();
                    ShapePath2 poly1 = ShapePath2.FromPoints(ps21, false);
                    graph1.qkl(pen);
                    graph1.ahqk(poly1);
                    drawing.ahqk(graph1);
                }

                segmentPoints.Clear();
            }
        }
    }

    private PointF[] ToPointArray(System.Collections.IList pts_array)
    {
        PointF[] allPoints = new PointF[pts_array.Count];
        int allPoints_i;
        DrawingUtils.ProcessPoints(allPoints);

        for (allPoints_i = 0; allPoints_i < pts_array.Count; allPoints_i++)
        {
            allPoints[allPoints_i] = (PointF)pts_array[allPoints_i];
        }

        return allPoints;
    }

    private void DrawMarker(PlotPoint thisItem, Color showMarksBrush)
    {
        if (group.Type == Aspose.Cells.Charts.SparklineType.Line)
        {
            DrawLineMarker(thisItem, showMarksBrush);
            return;
        }

        // For bar types the marker is the bar itself, redrawn over the series-colored bar in the
        // highlight color.
        DrawBar(thisItem, showMarksBrush);
    }

    private void DrawLineMarker(PlotPoint thisItem, Color showMarksBrush)
    {
        PointF[] allPoints;

        float xy = thisItem.GetX();
        float yPos_x = thisItem.GetY();
        float markRadius = 3;
        // Dividing by 0.75 turns points into pixels; the radius of 3 grows by 1.5 for each pixel
        // of weight beyond 1. Example: weight 1.5 gives lw 2, radius 4.5, and a half-width of
        // (int)(2.25 + 0.5) = 2.
        float lw = (float)(group.LineWeight / 0.75);
        if (lw > 1)
        {
            markRadius = markRadius + (lw - 1) * 1.5f;
        }

        allPoints = new PointF[4];
        DrawingUtils.ProcessPoints(allPoints);
        int diameter;
        diameter = (int)(markRadius / 2f + 0.5f);

        // The four vertices are the left, top, right and bottom corners of a diamond centered on
        // the point.
        allPoints[0].X = xy - diameter;
        allPoints[0].Y = yPos_x;

        allPoints[1].X = xy;
        allPoints[1].Y = yPos_x - diameter;

        allPoints[2].X = xy + diameter;
        allPoints[2].Y = yPos_x;

        allPoints[3].X = xy;
        allPoints[3].Y = yPos_x + diameter;
        if (drawToContext)
        {
            using (GraphicsPath gp = new GraphicsPath())
            using (Brush brush = new SolidBrush(showMarksBrush))
            {
                gp.AddPolygon(allPoints);
                context.FillPath(brush, gp);
                return;
            }
        }

        FilledShape graph = new FilledShape();
        ShapePath2 poly = ShapePath2.FromPoints(allPoints, true);
        graph.qkl(new SolidBrush(showMarksBrush));
        graph.ahqk(poly);
        drawing.ahqk(graph);
    }

    private void DrawBar(PlotPoint thisItem, Color showMarksBrush)
    {
        RectangleF rect = thisItem.GetBounds();
        // An empty rectangle means no bar was laid out for this point, so there is nothing to
        // draw.
        if (rect.IsEmpty)
        {
            return;
        }

        Brush brush = new SolidBrush(showMarksBrush);
        // In context mode the brush is disposed right after use; in drawing mode it is handed to
        // the shape instead.
        if (drawToContext)
        {
            context.FillRectangle(brush, rect);
            brush.Dispose();
            return;
        }
        FilledShape vec = new FilledShape(rect);
        vec.qkl(brush);
        drawing.ahqk(vec);
    }

    public void Dispose()
    {
        DisposeResources(true);
    }

    [BoolFlag(true)]
    protected void DisposeResources(bool isdispos)
    {
        if (!disposed)
        {
            // The context is disposed only on an explicit Dispose, not from the finalizer; the
            // disposed flag makes repeat calls do nothing.
            if (isdispos && drawToContext)
            {
                context.Dispose();
            }
            disposed = true;
        }
    }

    ~SparklineRenderer2()
    {
        DisposeResources(false);
    }
}
