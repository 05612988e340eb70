/// <summary>
/// Lays out and draws 3D pie charts. ApplyBorder shrinks the plot area by a border scaled to chart
/// size, and FitRotatedBounds fits the pie to the tilt angle and depth. It also stores a depth
/// ratio through SetAngle, which the renderer irk later reads back with GetAngle. DrawChartSeries
/// collects the colors, absolute values and label texts of the first series and lets ArrangeChart
/// shrink the plot so outside labels fit. It then writes the result back to the overlay and draws
/// with a new irk. Label rectangles are kept on each label's bvkw, where MeasureLabelOverflow reads
/// them.
/// </summary>
internal struct ChartLayout3
{
    internal static void ApplyBorder(ChartContext2 context, ref System.Drawing.Rectangle bounds)
    {
        // Empty bounds and every chart kind other than the two 3D pie kinds are left unchanged.
        if (bounds.Width <= 0 || bounds.Height <= 0)
        {
            return;
        }
        if (context.GetChartKind() != ChartType2.Pie3D && context.GetChartKind() != ChartType2.Pie3DExploded)
        {
            return;
        }
        int size = ((ChartElement)context).Width;
        if (((ChartElement)context).Height < size)
        {
            size = ((ChartElement)context).Height;
        }
        int border = 6;
        // The border grows with the smaller side of the chart. For example, size 300 gives 6 +
        // ceil(230·14/230) = 20, and size 70 gives 6. Below 70 the added term is zero or negative.
        border += DrawingUtils.CeilingToInt((double)((size - 70) * 14F / 230F));
        // The border is applied here only when aofb is true, but FitRotatedBounds always receives
        // it as its inset.
        if (context.GetOverlay().aofb())
        {
            bounds.X += border;
            bounds.Y += border;
            bounds.Width -= 2 * border;
            bounds.Height -= 2 * border;
        }
        FitRotatedBounds(ref bounds, context, border);
    }
    internal static void FitRotatedBounds(ref System.Drawing.Rectangle bounds, ChartContext2 context, int inset)
    {
        double depthFactor = 0.14285714924335478 / System.Math.Cos(0.17453292519943295);
        double angle = context.GetGap() * 3.1415926535897931 / 180.0;
        // The projected pie height is width·(sin a + depthFactor·spacing/100·cos a), with a taken
        // from GetGap in degrees. fittedWidth inverts this for the current height.
        double fittedHeight = (double)bounds.Width * (System.Math.Sin(angle) + depthFactor * (double)context.GetSpacing() / 100.0 * System.Math.Cos(angle));
        double fittedWidth = (double)bounds.Height / (System.Math.Sin(angle) + depthFactor * (double)context.GetSpacing() / 100.0 * System.Math.Cos(angle));
        // If the pie fits the height, the bounds are inset, the height is recomputed from the
        // narrower width, and the pie is centered vertically. Otherwise the height is kept, and
        // the width is narrowed and centered. For example, a tilt of 30°, spacing 0 and bounds
        // 200×150 with no inset give height 100 and Y moved down by 25.
        if (fittedHeight <= (double)bounds.Height)
        {
            bounds.X += inset;
            bounds.Y += inset;
            bounds.Width -= 2 * inset;
            bounds.Height -= 2 * inset;
            fittedHeight = (double)bounds.Width * (System.Math.Sin(angle) + depthFactor * (double)context.GetSpacing() / 100.0 * System.Math.Cos(angle));
            bounds.Y = DrawingUtils.RoundToInt((double)bounds.Y + (double)bounds.Height / 2.0 - fittedHeight / 2.0);
            bounds.Height = DrawingUtils.RoundToInt(fittedHeight);
        }
        else
        {
            bounds.X = DrawingUtils.RoundToInt((double)bounds.X + (double)bounds.Width / 2.0 - fittedWidth / 2.0);
            bounds.Width = DrawingUtils.RoundToInt(fittedWidth);
        }
        // This depth-to-height ratio is what later renderers receive from GetAngle.
        double ratio = (double)bounds.Width * depthFactor * (double)context.GetSpacing() / 100.0 * System.Math.Cos(angle) / (double)bounds.Height;
        context.SetAngle((float)ratio);
    }
    internal static void DrawChartSeries(RenderContext render, ChartContext2 context)
    {
        EntryCollection9 points;
        // Only the first series returned by bqav is drawn.
        ChartSeries series = (ChartSeries)context.GetMeter().bqav()[0];
        points = series.GetAxisSetting();
        ChartBuilder point;
        System.Drawing.Color[] colors = new System.Drawing.Color[points.Count];
        for (int index = 0; index < points.Count; index++)
        {
            point = points.ItemAt(index);
            // When aqfs is true, each point takes a color from the series' layer by index.
            // Otherwise every point takes the series line color. The resulting format color is
            // then captured for drawing.
            if (series.aqfs())
            {
                point.GetFormat().acqf(context.GetLayer(series.aqhm()).aols(index));
            }
            else
            {
                point.GetFormat().acqf(series.GetLineMetadata().acpt());
            }
            colors[index] = point.GetFormat().acpt();
        }
        double[] values = new double[points.Count];
        for (int index = 0; index < points.Count; index++)
        {
            ChartBuilder item = points.ItemAt(index);
            values[index] = (double)System.Math.Abs(item.bcio());
        }
        string[] labels = new string[points.Count];
        double total = 0;
        // Percentages use the sum of absolute values, and they fall back to 0 when the sum is 0.
        // For example, values 30, −10 and 60 give a total of 100 and 0.1 for the second point.
        for (int k = 0; k < points.Count; k++)
        {
            total += System.Math.Abs(points[k].bcio());
        }
        for (int index = 0; index < points.Count; index++)
        {
            double value = points.ItemAt(index).bcio();
            double percent = total == 0 ? 0 : System.Math.Abs(value) / total;
            labels[index] = BuildLabelText(series, index, percent);
        }
        System.Drawing.Rectangle plotArea = context.GetOverlay().aodv;
        // The exploded variant loses 5 pixels at the top and at the bottom.
        if (context.GetChartKind() == ChartType2.Pie3DExploded)
        {
            plotArea.Y += 5;
            plotArea.Height -= 10;
        }
        plotArea = ArrangeChart(render, series, plotArea, values, colors, labels);
        // The fitted area is stored on the overlay before it is drawn, and the final irk is built
        // from it.
        context.GetOverlay().aodv = new System.Drawing.Rectangle(plotArea.X, plotArea.Y, plotArea.Width, plotArea.Height);
        ChartDrawing.bguu(render, context.GetOverlay());
        irk pie = new irk(plotArea.X, plotArea.Y, plotArea.Width, plotArea.Height, values, colors, context.GetAngle(), labels, points);
        pie.bpkj(series);
        pie.bpkj(render);
        pie.bpkk(render, series);
    }
    /// <summary>
    /// Joins the enabled parts in the order series name, category, value and percent. The separator
    /// goes only between parts once some text exists. For example, category "East", value "30",
    /// percent "30%" and separator ", " give "East, 30, 30%".
    /// </summary>
    private static string BuildLabelText(ChartSeries series, int index, double percent)
    {
        string text;
        ChartContext2 context = series.GetOwner();
        ChartBuilder point = series.GetAxisSetting().ItemAt(index);
        System.Collections.ArrayList categories = context.GetMeter().bqao();
        SheetComponentSet components = context.GetButtonA();
        ChartLabel label = point.GetLabelSet();
        bool linked = label.bvml();
        bool useSourceFormat = label.bvmk();
        string separator = label.bvmn();
        string percentFormat;
        // The value format is empty when the percent part is shown. The percent format falls back
        // to a fixed string-table entry when bvmj is empty.
        string valueFormat = label.bvmb() ? string.Empty : label.bvmj();
        if (label.bvmj() == string.Empty)
        {
            percentFormat = StringTable.xjd(-301414678);
        }
        else
        {
            percentFormat = label.bvmj();
        }
        string seriesName = series.aqfd();
        // The category text is empty when the index is past the bshk list.
        string categoryText = index < components.bshk.Count ? CellRenderer.FormatValue(context.GetPrintSettings(), components.bshk[index], valueFormat, linked, context.IsEnabledFlag()) : string.Empty;
        // With source formatting, the category uses its own entry's format and link flag, and the
        // value uses the point's bcir and bcis in place of the label settings.
        if (useSourceFormat)
        {
            string categoryFormat = index >= 0 && index < categories.Count ? ((CategoryItem)categories[index]).abdx() : string.Empty;
            bool categoryLinked = index >= 0 && index < categories.Count ? ((CategoryItem)categories[index]).abdw() : false;
            categoryText = index < 0 || index >= components.bshk.Count ? string.Empty : CellRenderer.FormatValue(context.GetPrintSettings(), components.bshk[index], categoryFormat, categoryLinked, context.IsEnabledFlag());
        }
        string valueText = CellRenderer.FormatValue(context.GetPrintSettings(), point.bcio(), valueFormat, linked, context.IsEnabledFlag());
        if (useSourceFormat)
        {
            valueText = CellRenderer.FormatValue(context.GetPrintSettings(), point.bcio(), point.bcir(), point.bcis(), context.IsEnabledFlag());
        }
        string percentText = CellRenderer.FormatValue(context.GetPrintSettings(), percent, percentFormat, linked, context.IsEnabledFlag());
        label.GetShapeNode().aebt();
        label.bvnb();
        label.bvnc();
        label.bvnd();
        text = string.Empty;
        if (label.bvme())
        {
            text += seriesName;
        }
        if (label.bvlz())
        {
            if (text != string.Empty)
            {
                text += separator;
            }
            text += categoryText;
        }
        if (label.bvmd())
        {
            if (text != string.Empty)
            {
                text += separator;
            }
            text += valueText;
        }
        if (label.bvmb())
        {
            if (text != string.Empty)
            {
                text += separator;
            }
            text += percentText;
        }
        return text;
    }
    internal static System.Drawing.Rectangle ArrangeChart(RenderContext render, ChartSeries series, System.Drawing.Rectangle bounds, double[] values, System.Drawing.Color[] colors, string[] labels)
    {
        ChartContext2 context = series.GetOwner();
        EntryCollection9 points = series.GetAxisSetting();
        irk pie = new irk(bounds.X, bounds.Y, bounds.Width, bounds.Height, values, colors, context.GetAngle(), labels, points);
        pie.bpkj(series);
        System.Drawing.Rectangle result = default(System.Drawing.Rectangle);
        result = bounds;
        ComputeLabelRects(render, pie);
        // When aoez is true, the bounds shrink equally on both sides by the label overflow, capped
        // at 30% of each dimension, and are then refit with no inset. For example, a width of 400
        // with 150 overflow is capped at 120, giving X+120 and width 160.
        if (series.GetOwner().GetOverlay().aoez())
        {
            System.Drawing.SizeF overflow = MeasureLabelOverflow(bounds, series);
            if (overflow.Width > bounds.Width * 0.3F)
            {
                overflow.Width = bounds.Width * 0.3F;
            }
            if (overflow.Height > bounds.Height * 0.3F)
            {
                overflow.Height = bounds.Height * 0.3F;
            }
            result.X = bounds.X + (int)overflow.Width;
            result.Width = bounds.Width - 2 * (int)overflow.Width;
            result.Y = bounds.Y + (int)overflow.Height;
            result.Height = bounds.Height - 2 * (int)overflow.Height;
            FitRotatedBounds(ref result, context, 0);
        }
        return result;
    }
    /// <summary>
    /// Measures and places the label of each slice that has at least one aljd entry, and saves its
    /// rectangle on the label's bvkw. Percentages follow the same sum-of-values rule as
    /// DrawChartSeries. The width limit is 17.5% of the chart width when bgxr is true, and 20%
    /// otherwise, in both overlay branches.
    /// </summary>
    private static System.Collections.ArrayList ComputeLabelRects(RenderContext render, irk pie)
    {
        System.Drawing.StringFormat format = new System.Drawing.StringFormat();
        format.Alignment = System.Drawing.StringAlignment.Center;
        format.LineAlignment = System.Drawing.StringAlignment.Center;
        float angle;
        ChartContext2 context = pie.bpkm().Parent();
        double total = 0;
        foreach (double value in pie.bpkl())
        {
            total += value;
        }
        System.Collections.ArrayList rects = new System.Collections.ArrayList();
        foreach (dhk slice in pie.bpky())
        {
            if (slice != null && slice.aljd().Length >= 1)
            {
                ChartBuilder point = slice.aljk();
                ChartSeries series = point.GetChart().Root();
                ChartLabel label = point.GetLabelSet();
                double percent;
                if (total == 0)
                {
                    percent = 0;
                }
                else
                {
                    percent = System.Math.Abs(point.bcio()) / total;
                }
                float maxWidth;
                if (context.GetOverlay().aoez())
                {
                    if (label.GetShapeNode().axdo().bgxr())
                    {
                        maxWidth = ((ChartElement)context).Width * 0.175F;
                    }
                    else
                    {
                        maxWidth = ((ChartElement)context).Width * 0.2F;
                    }
                }
                else if (label.GetShapeNode().axdo().bgxr())
                {
                    maxWidth = ((ChartElement)context).Width * 0.175F;
                }
                else
                {
                    maxWidth = ((ChartElement)context).Width * 0.2F;
                }
                float maxHeight = ((ChartElement)context).Height;
                System.Drawing.SizeF size = PieChartRenderer2.MeasureLabel(render, context.GetMeter(), series.aqes(), point.bcja(), percent, maxWidth, maxHeight, 0);
                System.Drawing.PointF location;
                switch (label.bvmm())
                {
                    // Center labels are placed at aliz(0.25) and centered on that point.
                    case LabelPosition2.Center:
                        location = slice.aliz(0.25F, out angle);
                        location.X -= size.Width / 2;
                        location.Y -= size.Height / 2;
                        break;
                    // InsideEnd labels start at aliz(0.5) and are pulled back along the slice
                    // direction by the label size times cos and sin of the angle.
                    case LabelPosition2.InsideEnd:
                        location = slice.aliz(0.5F, out angle);
                        double radians = angle * 3.1415926535897931 / 180.0;
                        if (angle > 270 || angle < 90)
                        {
                            location.X = location.X - (float)(size.Width * System.Math.Cos(radians));
                        }
                        if (angle > 0 && angle < 180)
                        {
                            location.Y = location.Y - (float)(size.Height * System.Math.Sin(radians));
                        }
                        break;
                    default:
                        location = slice.aliz(0.5F, out angle);
                        // Between 67.5° and 112.5°, the left shift grows linearly with the angle.
                        // For example, at 90° it is half the label width. From 112.5° to 247.5°
                        // the label sits fully left of the point, and the shift shrinks again up
                        // to 292.5°.
                        if (angle > 67.5 && angle < 112.5)
                        {
                            location.X = (float)(location.X - (angle - 67.5) * size.Width / 45.0);
                        }
                        else if (angle >= 112.5 && angle <= 247.5)
                        {
                            location.X = location.X - size.Width;
                        }
                        else if (angle > 247.5 && angle < 292.5)
                        {
                            location.X = (float)(location.X - size.Width + (angle - 247.5) * size.Width / 45.0);
                        }
                        if (angle >= 0 && angle <= 180)
                        {
                            location.Y += slice.aljh();
                        }
                        else if (angle < 225 && angle > 180)
                        {
                            // Between 180° and 225°, the upward shift grows from half to the full
                            // label height. Between 315° and 360°, it falls back from the full
                            // height to half.
                            location.Y = (float)(location.Y - (angle - 135) * size.Height / 90F);
                        }
                        else if (angle >= 225 && angle <= 315)
                        {
                            location.Y = location.Y - size.Height;
                        }
                        else if (angle > 315 && angle <= 360)
                        {
                            location.Y = (float)(location.Y - size.Height + (angle - 315) * size.Height / 90F);
                        }
                        break;
                }
                System.Drawing.RectangleF rect = new System.Drawing.RectangleF(location, size);
                // Saved on the label so MeasureLabelOverflow can compare it against the plot
                // bounds later.
                label.bvkw = new System.Drawing.RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
                rects.Add(rect);
            }
        }
        format.Dispose();
        return rects;
    }
    private static System.Drawing.SizeF MeasureLabelOverflow(System.Drawing.RectangleF bounds, ChartSeries series)
    {
        System.Drawing.SizeF overflow = new System.Drawing.SizeF(0, 0);
        for (int i = 0; i < series.GetAxisSetting().Count; i++)
        {
            ChartLabel label = series.GetAxisSetting().ItemAt(i).GetLabelSet();
            // Only BestFit, OutsideEnd and Moved labels can push the plot inward.
            if (label.bvmm() == LabelPosition2.BestFit || label.bvmm() == LabelPosition2.OutsideEnd || label.bvmm() == LabelPosition2.Moved)
            {
                AccumulateOverflow(bounds, label.bvkw, ref overflow);
            }
        }
        return overflow;
    }
    private static System.Drawing.SizeF MeasureLabelOverflow(System.Drawing.Rectangle bounds, ChartSeries series)
    {
        return MeasureLabelOverflow(new System.Drawing.RectangleF(bounds.X, bounds.Y, bounds.Width, bounds.Height), series);
    }
    /// <summary>
    /// Keeps the largest amount by which any rectangle sticks out. Left and right share Width, and
    /// top and bottom share Height, and empty rectangles are skipped. For example, with bounds
    /// 0–100, a label starting at −12 sets Width to 12, and a later one ending at 105 leaves it at
    /// 12.
    /// </summary>
    private static void AccumulateOverflow(System.Drawing.RectangleF bounds, System.Drawing.RectangleF rect, ref System.Drawing.SizeF overflow)
    {
        if (rect.IsEmpty)
        {
            return;
        }
        if (rect.Left < bounds.Left)
        {
            float left = bounds.Left - rect.Left;
            if (left > overflow.Width)
            {
                overflow.Width = left;
            }
        }
        if (rect.Right > bounds.Right)
        {
            float right = rect.Right - bounds.Right;
            if (right > overflow.Width)
            {
                overflow.Width = right;
            }
        }
        if (rect.Top < bounds.Top)
        {
            float top = bounds.Top - rect.Top;
            if (top > overflow.Height)
            {
                overflow.Height = top;
            }
        }
        if (rect.Bottom > bounds.Bottom)
        {
            float bottom = rect.Bottom - bounds.Bottom;
            if (bottom > overflow.Height)
            {
                overflow.Height = bottom;
            }
        }
    }
}
