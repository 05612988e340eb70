/*
 * Draws ring-style chart slices, positions their data labels, and provides helpers that draw label
 * text at a rotation and nudge rounded slice percentages toward 100. DrawPieChart gives every
 * slice the same sweep (360 divided by the point count), sizes each slice from its value relative
 * to the largest value, and fills and outlines every path under a saved graphics state. A second
 * pass places labels just outside the ring and adds each label's bounds to labelEntries. For
 * best-fit labels on series with leader lines it also adds two-segment leader paths to
 * leaderLines. NormalizePercentages only sets PercentAdjustment on labels and draws nothing.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

internal partial struct PieChartRenderer
{
    /// <summary>
    /// Every transform and text-hint change made here is undone by restoring the state saved on the
    /// next line, so callers see an unchanged context.
    /// </summary>
    public static void DrawRotatedText(RenderContext context, DataLabel3 label, RectangleF bounds, string text, int rotation, Font font, Color color, TextAlignment horizontalAlignment, TextAlignment verticalAlignment)
    {
        GraphicsState state = context.Save();
        // Anti-aliased text is forced only when both the plot area and the label shape use
        // automatic area formatting and the label sits at OutsideEnd or BestFit.
        if (label.GetShape().GetChart().GetPlotArea().GetArea().IsAutomatic() && label.GetShape().GetArea().IsAutomatic())
        {
            if (label.GetPosition() == LabelPosition2.OutsideEnd || label.GetPosition() == LabelPosition2.BestFit)
            {
                if (context.TextHint() != TextRenderingHint.AntiAlias)
                {
                    context.ApplyTextHinting(TextRenderingHint.AntiAlias, false);
                }
            }
        }
        StringFormat format = new StringFormat(StringFormat.GenericTypographic);
        format.Alignment = TextLayout.ToStringAlignment(horizontalAlignment);
        format.LineAlignment = TextLayout.ToStringAlignment(verticalAlignment);
        Brush brush = new SolidBrush(color);
        // The absolute value only chooses the case, so 90 and -90 share a branch, while the
        // transform below uses the signed rotation.
        int angle = System.Math.Abs(rotation);
        switch (angle)
        {
            case 0:
                context.DrawString(text, font, brush, bounds, format);
                break;
            case 90:
                // For a quarter turn the origin moves to the centre of bounds, and the box is
                // rebuilt with width and height swapped so the text lays out along the rotated
                // axis. Example: a 20x60 box becomes a 60x20 box centred on the origin.
                context.TranslateTransform(bounds.Left + bounds.Width / 2f, bounds.Top + bounds.Height / 2f);
                context.RotateTransform(-rotation);
                bounds = new RectangleF(-bounds.Height / 2f, -bounds.Width / 2f, bounds.Height, bounds.Width);
                // Adds half a unit to the swapped box's height before drawing.
                bounds.Height = bounds.Height + 0.5f;
                context.DrawString(text, font, brush, bounds, format);
                break;
            default:
                // Any other angle: the text is measured on one line with the bounds' diagonal as
                // the width limit (30x40 bounds give 50), and the measured box is centred on the
                // rotated origin, so the text may extend past the original bounds.
                double diagonal = System.Math.Sqrt(System.Math.Pow(bounds.Width, 2) + System.Math.Pow(bounds.Height, 2));
                format.FormatFlags = StringFormatFlags.NoWrap;
                SizeF size = context.MeasureString3(text, font, (int)diagonal, format);
                context.TranslateTransform(bounds.Left + bounds.Width / 2f, bounds.Top + bounds.Height / 2f);
                context.RotateTransform(-rotation);
                RectangleF rotated = new RectangleF(-size.Width / 2f, -size.Height / 2f, size.Width, size.Height);
                context.DrawString(text, font, brush, rotated, format);
                break;
        }
        // Brush and format are released before the saved state is restored, and the same happens
        // on every branch.
        brush.Dispose();
        format.Dispose();
        context.RestoreState(state);
    }

    /// <summary>
    /// Takes each point's share of the absolute total as a percent and sums those values rounded
    /// half up. When the sum is below 100, it lifts the label whose fraction is the largest one
    /// below 0.5 so that it rounds up. When the sum is above 100, it lowers the label whose
    /// fraction is the smallest one above 0.5 so that it rounds down. A second label is adjusted
    /// when the sum is off by 2 or more.
    /// </summary>
    public static void NormalizePercentages(DataPointCollection points)
    {
        int roundedTotal, j, index;
        double fraction, secondFraction;
        double total = 0;
        int k;
        for (k = 0; k < points.Count; k++)
        {
            total += System.Math.Abs(points[k].GetMargin());
        }
        // An empty or all-zero series has nothing to normalize, and returning here also avoids
        // dividing by zero below.
        if (total == 0)
        {
            return;
        }
        double largestLowFraction = 0;
        double smallestHighFraction = 1;
        int lowIndex = -1;
        int highIndex = -1;
        roundedTotal = 0;
        DataLabel3 lowLabel, secondLowLabel, highLabel, secondHighLabel;
        double percent;
        for (index = 0; index < points.Count; index++)
        {
            points.GetPoint(index);
            percent = System.Math.Abs(points[index].GetMargin()) / total * 100;
            // Example: values 1, 1, 1 give 33.33 each, rounded total 99, fraction 0.333 each. The
            // strict comparison keeps the first point as lowIndex, and no point has a fraction
            // above 0.5.
            roundedTotal += (int)(percent + 0.5);
            fraction = percent - (int)percent;
            if (fraction < 0.5 && fraction > largestLowFraction)
            {
                largestLowFraction = fraction;
                lowIndex = index;
            }
            if (fraction > 0.5 && fraction < smallestHighFraction)
            {
                smallestHighFraction = fraction;
                highIndex = index;
            }
        }
        double secondLowFraction = 0;
        double secondHighFraction = 1;
        int secondLowIndex = -1;
        int secondHighIndex = -1;
        // Second candidates are looked for only when the rounded total is 2 or more away from 100.
        // A total of 99 or 101 needs just one adjustment.
        if (roundedTotal < 99 || roundedTotal > 101)
        {
            for (j = 0; j < points.Count; j++)
            {
                points.GetPoint(j);
                double secondPercent = System.Math.Abs(points[j].GetMargin()) / total * 100;
                secondFraction = secondPercent - (int)secondPercent;
                // The second low candidate is the largest fraction that is not above the best one,
                // excluding the best index. Because of <=, an equal fraction at another point
                // qualifies.
                if (j != lowIndex && secondFraction <= largestLowFraction && secondFraction > secondLowFraction)
                {
                    secondLowFraction = secondFraction;
                    secondLowIndex = j;
                }
                if (j != highIndex && secondFraction >= smallestHighFraction && secondFraction < secondHighFraction)
                {
                    secondHighFraction = secondFraction;
                    secondHighIndex = j;
                }
            }
        }
        // Each adjustment is written only when the label's colour code resolves to FFFFFF. An
        // automatic colour and an empty code both count as FFFFFF, and any other colour leaves the
        // label unchanged.
        if (lowIndex != -1 && roundedTotal < 100)
        {
            lowLabel = points.GetPoint(lowIndex).GetLabel2();
            string lowColor = string.Empty;
            if (lowLabel.IsAutomaticColor())
            {
                lowColor = "FFFFFF";
            }
            else
            {
                lowColor = lowLabel.GetColorCode() == string.Empty ? "FFFFFF" : lowLabel.GetColorCode();
            }
            if (lowColor == "FFFFFF")
            {
                // Positive adjustment. Example: a fraction of 0.333 gives (1 - 0.333) / 100 =
                // 0.00667, and 0.3333 + 0.00667 = 0.34, which shows as 34, so the 33 + 33 + 33
                // case reaches 100.
                lowLabel.PercentAdjustment = (1 - largestLowFraction) / 100;
            }
        }
        // Applied only when the total is 98 or less, meaning two points must round up.
        if (secondLowIndex != -1 && roundedTotal < 99)
        {
            secondLowLabel = points.GetPoint(secondLowIndex).GetLabel2();
            string secondLowColor = string.Empty;
            if (secondLowLabel.IsAutomaticColor())
            {
                secondLowColor = "FFFFFF";
            }
            else
            {
                secondLowColor = secondLowLabel.GetColorCode() == string.Empty ? "FFFFFF" : secondLowLabel.GetColorCode();
            }
            if (secondLowColor == "FFFFFF")
            {
                secondLowLabel.PercentAdjustment = (1 - secondLowFraction) / 100;
            }
        }
        // Mirrors the low case for totals above 100, using the smallest fraction above 0.5.
        if (highIndex != -1 && roundedTotal > 100)
        {
            highLabel = points.GetPoint(highIndex).GetLabel2();
            string highColor = string.Empty;
            if (highLabel.IsAutomaticColor())
            {
                highColor = "FFFFFF";
            }
            else
            {
                highColor = highLabel.GetColorCode() == string.Empty ? "FFFFFF" : highLabel.GetColorCode();
            }
            if (highColor == "FFFFFF")
            {
                // Negative adjustment. Example: 12.6 has fraction 0.6, so (0 - 0.6) / 100 =
                // -0.006, and 0.126 - 0.006 = 0.12, which shows as 12 percent.
                highLabel.PercentAdjustment = (0 - smallestHighFraction) / 100;
            }
        }
        // Applied only when the total is 102 or more, so a second point must round down.
        if (secondHighIndex != -1 && roundedTotal > 101)
        {
            secondHighLabel = points.GetPoint(secondHighIndex).GetLabel2();
            string secondHighColor = string.Empty;
            if (secondHighLabel.IsAutomaticColor())
            {
                secondHighColor = "FFFFFF";
            }
            else
            {
                secondHighColor = secondHighLabel.GetColorCode() == string.Empty ? "FFFFFF" : secondHighLabel.GetColorCode();
            }
            if (secondHighColor == "FFFFFF")
            {
                secondHighLabel.PercentAdjustment = (0 - secondHighFraction) / 100;
            }
        }
    }

    /// <summary>
    /// Lays out slices first, then labels. paths is indexed like points, and the label pass relies
    /// on that index to find each slice's path for the overlap test.
    /// </summary>
    public static void DrawPieChart(RenderContext context, ChartSeriesNode series, Rectangle plotBounds, ArrayList labelEntries, ArrayList leaderLines)
    {
        DataLabel3 label;
        double radius, pointX, pointY, ringWidth, startAngle, halfWidth;
        DataPointCollection points;
        double sweepAngle, edgeAngle;
        int pointIndex;
        ChartElement3 point;
        double labelX, labelY;
        float leaderLength;
        double innerRadius, centerX, centerY;
        GraphicsPath slicePath;
        int k;
        int sliceIndex, pathIndex;
        ChartTitle chart = series.GetHost();
        double total, labelRadians;
        ArrayList slices, paths;
        int count;
        double maxValue;
        int pathCursor;
        ChartElement3 labelPoint;
        GraphicsPath leaderPath;
        object[] leaderEntry;
        int firstSliceAngle = series.GetFirstSliceAngle();
        int seriesIndex;
        double midRadians;
        float maxLabelWidth;
        double ratio, labelAngle;
        Region overlap;
        // The value read here is used as the hole size in percent of half the plot width. Example:
        // width 200 and 50 give halfWidth 100, innerRadius 50, ringWidth 50.
        int innerPercent = series.GetRotation();
        halfWidth = plotBounds.Width / 2.0;
        innerRadius = halfWidth * innerPercent / 100;
        ringWidth = halfWidth - innerRadius;
        centerX = plotBounds.X + plotBounds.Width / 2.0;
        centerY = plotBounds.Y + plotBounds.Height / 2.0;
        RectangleF area = new RectangleF(plotBounds.X, plotBounds.Y, plotBounds.Width, plotBounds.Height);
        area.X += (float)(halfWidth - innerRadius);
        area.Y += (float)(halfWidth - innerRadius);
        area.Width -= 2 * (float)(halfWidth - innerRadius);
        area.Height -= 2 * (float)(halfWidth - innerRadius);
        radius = innerRadius;
        slices = new ArrayList();
        paths = new ArrayList();
        GraphicsState savedState = context.Save();
        context.ApplySmoothing(SmoothingMode.AntiAlias, true);
        seriesIndex = series.GetIndex();
        total = 0;
        points = series.GetSeriesCollection();
        count = points.Count;
        maxValue = double.MinValue;
        // The total uses absolute values and feeds the label ratios. maxValue uses signed values
        // and scales each slice's rectangle height.
        for (k = 0; k < count; k++)
        {
            total += System.Math.Abs(points[k].GetMargin());
            maxValue = System.Math.Max(maxValue, points[k].GetMargin());
        }
        // GDI+ arc angles run clockwise from the positive x-axis, so subtracting 90 makes a
        // first-slice angle of 0 start at the top.
        startAngle = firstSliceAngle - 90;
        // Every slice gets the same sweep whatever its value. Example: 4 points give 90 degrees
        // each. With 0 points the loops below do not run.
        sweepAngle = 360.0 / count;
        double offsetX, offsetY;
        RectangleF innerRect, outerRect;
        GraphicsPath path;
        float maxLabelHeight;
        System.Drawing.SizeF labelSize;
        for (sliceIndex = 0; sliceIndex < count; sliceIndex++)
        {
            point = points.GetPoint(sliceIndex);
            // 360 minus the screen angle turns clockwise degrees into counter-clockwise math
            // radians, so the cos/sin offsets are subtracted from Y below, where screen Y points
            // down.
            midRadians = (360 - startAngle - sweepAngle / 2) * System.Math.PI / 180;
            // The explosion distance is the point's custom height as a percent of halfWidth. The
            // slice centre moves that far outward along the slice's middle angle.
            double explosion = halfWidth * point.GetCustomHeight() / 100;
            offsetX = explosion * System.Math.Cos(midRadians);
            offsetY = explosion * System.Math.Sin(midRadians);
            centerX = plotBounds.X + plotBounds.Width / 2.0 + offsetX;
            centerY = plotBounds.Y + plotBounds.Height / 2.0 - offsetY;
            area.X = (float)(centerX - radius);
            area.Y = (float)(centerY - radius);
            area.Width = (float)(2 * radius);
            // Height grows with the point's value against the largest value. Example: radius 50,
            // halfWidth 100, value 5, max 10 gives height 100.
            area.Height = (float)(radius + halfWidth * point.GetMargin() / maxValue);
            slicePath = new GraphicsPath();
            innerRect = DrawingUtils.CloneRectangleF(area);
            // The inner arc is added only for a non-empty rectangle, so a zero hole size produces
            // slices without an inner arc.
            if (innerRect.Width > 0 && innerRect.Height > 0)
            {
                slicePath.AddArc(innerRect, (float)startAngle, (float)sweepAngle);
            }
            edgeAngle = (360.0 - startAngle - sweepAngle) * System.Math.PI / 180.0;
            pointX = radius * System.Math.Cos(edgeAngle);
            pointY = radius * System.Math.Sin(edgeAngle);
            pointX = centerX + pointX;
            pointY = centerY - pointY;
            System.Drawing.PointF innerEnd = new System.Drawing.PointF((float)pointX, (float)pointY);
            pointX = radius * System.Math.Cos(edgeAngle);
            pointY = radius * System.Math.Sin(edgeAngle);
            pointX = centerX + pointX;
            pointY = centerY - pointY;
            System.Drawing.PointF outerStart = new System.Drawing.PointF((float)pointX, (float)pointY);
            slicePath.AddLine(innerEnd, outerStart);
            outerRect = DrawingUtils.CloneRectangleF(area);
            outerRect.X -= (float)ringWidth;
            outerRect.Y -= (float)ringWidth;
            outerRect.Width += 2 * (float)ringWidth;
            outerRect.Height += 2 * (float)ringWidth;
            // The outer arc runs backwards from the slice's end angle to its start so the outline
            // is one continuous loop. The closing line at 569 goes from the outer start back to
            // the inner start.
            slicePath.AddArc(outerRect, (float)(startAngle + sweepAngle), -(float)sweepAngle);
            edgeAngle = (360.0 - startAngle) * System.Math.PI / 180.0;
            pointX = radius * System.Math.Cos(edgeAngle);
            pointY = radius * System.Math.Sin(edgeAngle);
            pointX = centerX + pointX;
            pointY = centerY - pointY;
            System.Drawing.PointF innerStart = new System.Drawing.PointF((float)pointX, (float)pointY);
            pointX = (radius + ringWidth) * System.Math.Cos(edgeAngle);
            pointY = (radius + ringWidth) * System.Math.Sin(edgeAngle);
            pointX = centerX + pointX;
            pointY = centerY - pointY;
            System.Drawing.PointF outerEnd = new System.Drawing.PointF((float)pointX, (float)pointY);
            slicePath.AddLine(outerEnd, innerStart);
            slicePath.CloseFigure();
            slices.Add(point);
            paths.Add(slicePath);
            // Stores geometry on the point: the centre of the outer rectangle with its half size,
            // the inner half width as Z, and the start and end angles in degrees as X and Y.
            point.SetBounds(new RectangleF(outerRect.X + outerRect.Width / 2f, outerRect.Y + outerRect.Height / 2f, outerRect.Width / 2f, outerRect.Height / 2f));
            point.SetOffsetZ(innerRect.Width / 2f);
            point.SetOffsetX((float)startAngle);
            point.SetOffsetY((float)(startAngle + sweepAngle));
            startAngle += sweepAngle;
        }
        // Fills are drawn in a separate pass, each followed by the outline of its slice.
        radius += ringWidth;
        area.X -= (float)ringWidth;
        area.Y -= (float)ringWidth;
        area.Width += 2 * (float)ringWidth;
        area.Height += 2 * (float)ringWidth;
        for (pathIndex = 0; pathIndex < slices.Count; pathIndex++)
        {
            ChartElement3 slice = (ChartElement3)slices[pathIndex];
            path = (GraphicsPath)paths[pathIndex];
            slice.GetFillFormat().Render(path);
            // Zero-value slices are filled but get no outline.
            if (points[pathIndex].GetMargin() != 0)
            {
                slice.GetLineFormat().Render(path);
            }
        }
        // Restoring here limits the anti-aliased smoothing to the slices and keeps it off the
        // label pass.
        context.RestoreState(savedState);
        // Labels may be as tall as the chart. Their width limit is set below as 17.5% of chart
        // width when auto-scaling or 20% otherwise.
        maxLabelHeight = ((ChartElement)chart).Height;
        pathCursor = -1;
        startAngle = firstSliceAngle - 90;
        // Labels sit on a radius half a ring width beyond the outer edge. Example: innerRadius 50
        // and ringWidth 50 give 125, where the outer edge is at 100.
        radius = innerRadius + ringWidth + ringWidth / 2.0;
        centerX = plotBounds.X + plotBounds.Width / 2.0;
        centerY = plotBounds.Y + plotBounds.Height / 2.0;
        for (pointIndex = 0; pointIndex < points.Count; pointIndex++)
        {
            labelPoint = points.GetPoint(pointIndex);
            label = labelPoint.GetLabel2();
            // The cursor advances before the skip check so it stays equal to the path index of
            // this point even when labels are skipped.
            pathCursor++;
            if (IsLabelSkipped(labelPoint))
            {
                continue;
            }
            if (label.GetShape().GetFontSettings().IsAutoScale())
            {
                maxLabelWidth = ((ChartElement)chart).Width * 0.175f;
            }
            else
            {
                maxLabelWidth = ((ChartElement)chart).Width * 0.2f;
            }
            // The ratio divides the signed value by the absolute total, and is 0 when the total is
            // 0.
            ratio = total == 0 ? 0 : points[pointIndex].GetMargin() / total;
            labelSize = MeasureSliceLabel(context, chart.GetCanvas(), seriesIndex, pointIndex, ratio, maxLabelWidth, maxLabelHeight, 0);
            labelAngle = 360.0 - startAngle - sweepAngle / 2.0;
            labelRadians = labelAngle * System.Math.PI / 180.0;
            labelX = radius * System.Math.Cos(labelRadians);
            labelY = radius * System.Math.Sin(labelRadians);
            if (label.GetPosition() == LabelPosition2.OutsideEnd)
            {
                // For OutsideEnd, halfWidth is recomputed with the explosion factored out. The
                // label distance is the explosion plus halfWidth times (1 + LabelOffsetFactor).
                // The new halfWidth also sets leaderLength below and stays for later points.
                halfWidth = plotBounds.Width / 2.0 / (1 + points[pointIndex].GetCustomHeight() / 100.0);
                double distance = halfWidth * points[pointIndex].GetCustomHeight() / 100.0 + halfWidth * (1 + LabelOffsetFactor);
                labelX = distance * System.Math.Cos(labelRadians);
                labelY = distance * System.Math.Sin(labelRadians);
                ShiftAnchorNearVertical(ref labelX, ref labelY, labelAngle - 360, labelSize);
            }
            labelX = centerX + labelX;
            labelY = centerY - labelY;
            label.AnchorPoint = new PointF((float)labelX, (float)labelY);
            label.ReferencePoint = new PointF((float)labelX, (float)labelY);
            // Other positions centre the label box on the anchor. OutsideEnd keeps the shifted
            // anchor as the box's top-left corner.
            if (label.GetPosition() != LabelPosition2.OutsideEnd)
            {
                labelX -= labelSize.Width / 2f;
                labelY -= labelSize.Height / 2f;
            }
            // Each coordinate and size is rounded up to whole pixels before layout, and
            // LayoutBounds after UpdateLayout is what gets recorded.
            label.GetShape().Bounds = new Rectangle(DrawingUtils.CeilingToInt(labelX), DrawingUtils.CeilingToInt(labelY), DrawingUtils.CeilingToInt((double)labelSize.Width), DrawingUtils.CeilingToInt((double)labelSize.Height));
            label.GetShape().UpdateLayout();
            RectangleF labelBounds = new RectangleF(label.GetShape().LayoutBounds.X, label.GetShape().LayoutBounds.Y, label.GetShape().LayoutBounds.Width, label.GetShape().LayoutBounds.Height);
            // Entry layout: series index, point index, ratio, laid-out bounds, and a trailing 0.
            labelEntries.Add(new object[] { seriesIndex, pointIndex, ratio, labelBounds, 0d });
            if (series.HasLeaderLines() && label.GetPosition() == LabelPosition2.BestFit)
            {
                overlap = new Region((GraphicsPath)paths[pathCursor]);
                RectangleF labelRect = new RectangleF(labelBounds.X, labelBounds.Y, labelBounds.Width, labelBounds.Height);
                overlap.Intersect(labelRect);
                // A leader is built only when the label box does not overlap its own slice path,
                // or when the point's value is zero.
                if (context.ActiveSettings.IsEmptyRegion(overlap) || labelPoint.GetMargin() == 0)
                {
                    leaderLength = (float)(halfWidth * LabelPadding);
                    // Label right of the anchor: if the horizontal gap exceeds leaderLength, the
                    // leader meets the middle of the left edge with a horizontal elbow. Otherwise
                    // it meets the top or bottom centre with a vertical elbow, depending on which
                    // side of the anchor the box lies.
                    if (labelBounds.X > label.AnchorPoint.X)
                    {
                        if (labelBounds.X - leaderLength > label.AnchorPoint.X)
                        {
                            label.EndPoint = new PointF(labelBounds.X, labelBounds.Y + labelBounds.Height / 2f);
                            label.ElbowPoint = new PointF(label.EndPoint.X - leaderLength, label.EndPoint.Y);
                        }
                        else if (labelBounds.Y > label.AnchorPoint.Y)
                        {
                            label.EndPoint = new PointF(labelBounds.X + labelBounds.Width / 2f, labelBounds.Y);
                            label.ElbowPoint = new PointF(label.EndPoint.X, label.EndPoint.Y - leaderLength);
                        }
                        else if (labelBounds.Bottom < label.AnchorPoint.Y)
                        {
                            label.EndPoint = new PointF(labelBounds.X + labelBounds.Width / 2f, labelBounds.Bottom);
                            label.ElbowPoint = new PointF(label.EndPoint.X, label.EndPoint.Y + leaderLength);
                        }
                    }
                    else if (labelBounds.Right < label.AnchorPoint.X)
                    {
                        // Mirror of the case above for a label left of the anchor. A box that
                        // spans the anchor horizontally sets no points here.
                        if (labelBounds.Right + leaderLength < label.AnchorPoint.X)
                        {
                            label.EndPoint = new PointF(labelBounds.Right, labelBounds.Y + labelBounds.Height / 2f);
                            label.ElbowPoint = new PointF(label.EndPoint.X + leaderLength, label.EndPoint.Y);
                        }
                        else if (labelBounds.Y > label.AnchorPoint.Y)
                        {
                            label.EndPoint = new PointF(labelBounds.X + labelBounds.Width / 2f, labelBounds.Y);
                            label.ElbowPoint = new PointF(label.EndPoint.X, label.EndPoint.Y - leaderLength);
                        }
                        else if (labelBounds.Bottom < label.AnchorPoint.Y)
                        {
                            label.EndPoint = new PointF(labelBounds.X + labelBounds.Width / 2f, labelBounds.Bottom);
                            label.ElbowPoint = new PointF(label.EndPoint.X, label.EndPoint.Y + leaderLength);
                        }
                    }
                    // The path is added only when ElbowPoint is non-empty. It runs anchor, elbow,
                    // end.
                    if (!label.ElbowPoint.IsEmpty)
                    {
                        leaderPath = new GraphicsPath();
                        leaderPath.AddLine(label.AnchorPoint, label.ElbowPoint);
                        leaderPath.AddLine(label.ElbowPoint, label.EndPoint);
                        // Entry layout: the path, the series leader-line format, then three null
                        // slots.
                        leaderEntry = new object[] {
                            leaderPath,
                            series.GetLeaderLineFormat(),
                            null,
                            null,
                            null};
                        leaderLines.Add(leaderEntry);
                    }
                }
                overlap.Dispose();
            }
            startAngle += sweepAngle;
        }
        // Only the slice paths are disposed here. Leader paths stay alive because they are handed
        // to the caller in leaderLines.
        foreach (GraphicsPath usedPath in paths)
        {
            usedPath.Dispose();
        }
    }
}
