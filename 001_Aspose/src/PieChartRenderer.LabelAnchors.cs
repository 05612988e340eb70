/*
 * Places the data labels of a pie series and sets the anchor points for their leader lines.
 * PlaceLabels works through the slices clockwise. For each slice it computes the sweep and mid
 * angle, picks a distance from the center that suits the label position, and stores the label
 * rectangle in bvkw with a saved copy in bvkx. The best-fit position tests candidate rectangles
 * with CollidesWithLabels and falls back to FindFreeLabelPosition, which samples
 * ComputeLabelBounds along the slice. Angles are in degrees with 90 at the top and decrease
 * clockwise. The other methods read bvkw, bvle and bvlh as PlaceLabels leaves them and write the
 * leader points bvlg and bvlf.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

internal partial struct PieChartRenderer
{
    /// <summary>
    /// Offsets from the pie center are computed with y pointing up and converted to screen
    /// coordinates only after the switch. startAngle is the clockwise-running edge of the current
    /// slice. pieStartAngle stays equal to its negation, for the y-down pie drawn in
    /// CollidesWithLabels.
    /// </summary>
    internal static void PlaceLabels(RenderContext context, ChartTitle chart, RectangleF pieBounds, ChartSeriesNode series)
    {
        DataLabel3 label;
        double labelX;
        double labelY;
        double radius;
        double midRadians;
        double startAngle;
        double sweepAngle;
        int index;
        bool placed;
        bool nudged;
        double explosionOffset;
        DataPointCollection points;
        double midAngle;
        double total;
        double centerX;
        double centerY;
        double pieStartAngle;
        SizeF labelSize;
        double nudge;
        double explosion;
        LabelPosition2 position;
        float labelWidth;
        double share;
        double anchorX;
        double anchorY;
        float radiusFactor;
        RectangleF labelRect;
        // Absolute margins are summed, so a negative value counts by its size. For example,
        // margins 30, -10 and 60 give a total of 100 and shares of 0.3, 0.1 and 0.6.
        total = 0.0;
        int seriesIndex = series.GetIndex();
        points = series.GetSeriesCollection();
        for (index = 0; index < points.Count; index++)
        {
            total = total + Math.Abs(points[index].GetMargin());
        }

        centerX = pieBounds.X + pieBounds.Width / 2d;
        centerY = pieBounds.Y + pieBounds.Height / 2d;
        // If series.aqge() returns 0, the first slice starts at 90 (the top) and pieStartAngle
        // starts at -90.
        startAngle = 90 - series.aqge();
        sweepAngle = 0.0;
        pieStartAngle = -startAngle;
        float chartHeight = ((ChartElement)chart).Height;
        for (index = 0; index < points.Count; index++)
        {
            ChartElement3 dataPoint = points.opb(index);
            label = dataPoint.GetLabel2();
            DataLabelRenderer.AttachDataLabels(chart, seriesIndex, index, false);
            if (label.bepg().aebs().bgxr())
            {
                // The maximum label width is a fraction of the chart width: 17.5 percent when
                // bgxr() is true, otherwise 20 percent.
                labelWidth = ((ChartElement)chart).Width * 0.175f;
            }
            else
            {
                labelWidth = ((ChartElement)chart).Width * 0.2f;
            }
            // A zero total gives share 0 instead of dividing by zero. Labels with share 0 are
            // repositioned after placement.
            share = (total == 0) ? 0 : Math.Abs(points[index].GetMargin()) / total;
            labelSize = bdwp(context, chart.GetCanvas(), seriesIndex, index, share, labelWidth, chartHeight, 0.0);
            sweepAngle = bdwp(points[index].GetMargin(), total);
            // The mid angle lies half a sweep clockwise from the start edge. For example, start 90
            // and sweep 108 give 36. The C# remainder keeps the sign, so -400 becomes -40, not
            // 320.
            midAngle = (startAngle - sweepAngle / 2) % 360;
            nudged = false;
            // GetLabelNudge returns an extra angle and reports through nudged whether it applied
            // one. A nudged label later gets half the best-fit inset.
            nudge = GetLabelNudge(startAngle, sweepAngle, ref nudged);
            midAngle = midAngle + nudge;
            midRadians = midAngle * Math.PI / 180;
            // bvlh keeps the mid angle in radians. ArrangeLabelGroups reads it to spread labels
            // along their leader direction.
            label.bvlh = midRadians;
            explosion = dataPoint.GetCustomHeight() / 100f;
            // Except for the exploded pie type, the radius is shrunk so that the slice pushed
            // outward still fits the bounds. For example, width 200 with GetCustomHeight() of 25
            // gives explosion 0.25, radius 80, explosionOffset 20 and an anchor 100 from the
            // center.
            if (chart.GetChartKind() == ChartType2.PieExploded)
            {
                radius = pieBounds.Width / 2d;
            }
            else
            {
                radius = pieBounds.Width / 2d / (1 + explosion);
            }

            explosionOffset = radius * explosion;
            anchorX = (1 + explosion) * radius * Math.Cos(midRadians);
            anchorY = (1 + explosion) * radius * Math.Sin(midRadians);
            // bvle is the slice's outer point in screen coordinates and is the base from which
            // ArrangeLabelGroups measures. Labels at least 50 tall have it moved 32 pixels down.
            if (labelSize.Height >= 50)
            {
                label.bvle = new PointF((float)(centerX + anchorX), (float)(centerY - anchorY + 32));
            }
            else
            {
                label.bvle = new PointF((float)(centerX + anchorX), (float)(centerY - anchorY));
            }

            labelX = 0;
            labelY = 0;
            placed = false;
            position = label.bvmm();
            // A position that succeeds ends the loop on the first pass. Only a failed best-fit
            // search switches to OutsideEnd and runs one more pass.
            while (placed == false)
            {
                switch (position)
                {
                    case LabelPosition2.Center:
                        // The label is centered on the point halfway out along the slice.
                        // Subtracting half the width and adding half the height turns that center
                        // into the top-left corner in y-up terms.
                        double centerRadius = explosionOffset + radius * 0.5;
                        labelX = centerRadius * Math.Cos(midRadians);
                        labelY = centerRadius * Math.Sin(midRadians);
                        labelX = labelX - labelSize.Width / 2;
                        labelY = labelY + labelSize.Height / 2;
                        placed = true;
                        break;
                    case LabelPosition2.InsideEnd:
                        // The anchor sits LabelOffsetFactor of the radius inside the rim.
                        // ShiftAnchorByOctant then moves the rectangle so that it extends inward
                        // from that anchor.
                        double insideRadius = explosionOffset + radius * (1 - LabelOffsetFactor);
                        labelX = insideRadius * Math.Cos(midRadians);
                        labelY = insideRadius * Math.Sin(midRadians);
                        ShiftAnchorByOctant(ref labelX, ref labelY, midAngle, labelSize);
                        placed = true;
                        break;
                    case LabelPosition2.OutsideEnd:
                    case LabelPosition2.Moved:
                        // The anchor sits LabelOffsetFactor of the radius outside the rim, so
                        // Moved labels start from the same spot as OutsideEnd.
                        double outsideRadius = explosionOffset + radius * (1 + LabelOffsetFactor);
                        labelX = outsideRadius * Math.Cos(midRadians);
                        labelY = outsideRadius * Math.Sin(midRadians);
                        ShiftAnchorNearVertical(ref labelX, ref labelY, midAngle, labelSize);
                        placed = true;
                        break;
                    default:
                        // Best fit first tries an inside-end anchor, using half the inset when the
                        // angle was nudged. It keeps the rectangle when CollidesWithLabels returns
                        // true. Otherwise it searches along the slice.
                        radiusFactor = 1.0f;
                        if (nudged)
                        {
                            radiusFactor = 0.5f;
                        }

                        double bestFitRadius = explosionOffset + radius * (1 - LabelOffsetFactor * radiusFactor);
                        labelX = bestFitRadius * Math.Cos(midRadians);
                        labelY = bestFitRadius * Math.Sin(midRadians);
                        if (nudged)
                        {
                            // A nudged label is raised by one unit in y-up terms before the octant
                            // shift.
                            labelY++;
                        }

                        ShiftAnchorByOctant(ref labelX, ref labelY, midAngle, labelSize);
                        labelRect = new RectangleF((float)labelX, (float)labelY, labelSize.Width, labelSize.Height);
                        if (CollidesWithLabels(context, (float)pieStartAngle, (float)startAngle, (float)sweepAngle, (float)radius,
                            (float)explosionOffset, labelRect, label))
                        {
                            placed = true;
                            break;
                        }

                        PointF freePoint = FindFreeLabelPosition(context, (float)pieStartAngle, (float)startAngle, (float)sweepAngle, (float)radius,
                            (float)explosionOffset, labelSize, label);
                        // If the search finds nothing, the position becomes OutsideEnd and the
                        // while loop places the label again in that case.
                        if (freePoint.IsEmpty)
                        {
                            placed = false;
                            position = LabelPosition2.OutsideEnd;
                            // A start angle between -244 and -242 with a sweep between 27 and 30
                            // gets an inside-end anchor moved 6 units left instead, with no octant
                            // shift.
                            if (startAngle > -244 && startAngle < -242 && sweepAngle > 27 && sweepAngle < 30)
                            {
                                position = LabelPosition2.InsideEnd;
                                double fallbackRadius = explosionOffset + radius * (1 - LabelOffsetFactor);
                                labelX = fallbackRadius * Math.Cos(midRadians) - 6;
                                labelY = fallbackRadius * Math.Sin(midRadians);
                                placed = true;
                            }
                        }
                        else
                        {
                            labelX = freePoint.X;
                            labelY = freePoint.Y;
                            placed = true;
                        }

                        break;
                }
            }

            // Turns the y-up offset into screen coordinates: x is added to the center and y is
            // subtracted from it.
            labelX = centerX + labelX;
            labelY = centerY - labelY;
            // For Moved labels the rounded-up rectangle is stored in bepg().aodv and scaled by the
            // chart. The final position is then read from aoec after aebx() runs.
            if (label.bvmm() == LabelPosition2.Moved)
            {
                label.bepg().aodv = new Rectangle(DrawingUtils.CeilingToInt(labelX), DrawingUtils.CeilingToInt(labelY),
                    DrawingUtils.CeilingToInt((double)labelSize.Width), DrawingUtils.CeilingToInt((double)labelSize.Height));
                Rectangle scaledRect = new Rectangle(label.bepg().aodv.X, label.bepg().aodv.Y,
                    label.bepg().aodv.Width, label.bepg().aodv.Height);
                chart.ScaleRectangle(ref scaledRect);
                label.bepg().aodv.X = scaledRect.X;
                label.bepg().aodv.Y = scaledRect.Y;
                label.bepg().aodv.Width = scaledRect.Width;
                label.bepg().aodv.Height = scaledRect.Height;
                label.bepg().aebx();
                labelX = label.bepg().aoec.X;
                labelY = label.bepg().aoec.Y;
            }
            else
            {
                label.bvmm();
            }

            labelRect = new RectangleF((float)labelX, (float)labelY, labelSize.Width, labelSize.Height);
            // Both edges move by the sweep, so pieStartAngle stays the negation of startAngle for
            // the next slice.
            pieStartAngle = pieStartAngle + sweepAngle;
            startAngle = startAngle - sweepAngle;
            // A zero-share label that is off the top or past the right edge is clamped. Its x is
            // then set to the right-hand point of the circle at the height of the label's bottom.
            if (share == 0)
            {
                if (labelRect.Y < 0)
                {
                    chart.ClampBounds(ref labelRect);
                    // For example, radius 100 and distanceY 60 give sqrt(10000 - 3600) = 80, so
                    // the label starts 80 right of center.
                    double distanceY = centerY - labelRect.Y - labelRect.Height;
                    // A distanceY beyond the radius gives an x of 0 instead of the NaN of a negative
                    // square root.
                    double distanceX = (int)Math.Sqrt(Math.Max(0, radius * radius - distanceY * distanceY));
                    labelRect.X = (float)(centerX + distanceX);
                }

                if (labelRect.Right > ((ChartElement)chart).Width)
                {
                    chart.ClampBounds(ref labelRect);
                    double overflowY = centerY - labelRect.Y - labelRect.Height;
                    double overflowX = (int)Math.Sqrt(Math.Max(0, radius * radius - overflowY * overflowY));
                    labelRect.X = (float)(centerX + overflowX);
                }
            }

            // bvkx keeps this placement. RestoreLabelBounds copies it back over bvkw after later
            // arrangement.
            label.bvkw = labelRect;
            label.bvkx = labelRect;
        }
    }

    /// <summary>
    /// Turns an outside-end anchor into the top-left corner of the label so that the label lies
    /// beyond the rim. It works in y-up coordinates, with angles ending in the ranges PlaceLabels
    /// produces.
    /// </summary>
    private static void ShiftAnchorNearVertical(ref double x, ref double y, double angle, SizeF labelSize)
    {
        // Inside a band 17.5 degrees either side of the bottom (-90) or the top (-270, or 90), the
        // x shift slides linearly through the label width.
        double radius = 17.5;
        double radius2 = radius * 2;
        if (angle <= -90 + radius && angle >= -90 - radius)
        {
            // At -90 the shift is 17.5 * w / 35 = w/2, so a label straight below the pie is
            // centered on the anchor.
            x = x - (-90 + radius - angle) * labelSize.Width / radius2;
        }
        else if (angle <= -90 - radius && angle >= -270 + radius)
        {
            // Between the two bands the slice points left, so the label ends at the anchor.
            x = x - labelSize.Width;
        }
        else if (angle <= -270 + radius && angle >= -270 - radius)
        {
            x = x - (angle - (-270 - radius)) * labelSize.Width / radius2;
        }
        else if (angle >= 90 - radius && angle <= 90)
        {
            x = x - (angle - (90 - radius)) * labelSize.Width / radius2;
        }

        // The y shift runs from 0 where the label should hang below the anchor to the full height
        // where it should sit above it. For example, at -180 it is (45 * h) / 90 = h/2, which
        // centers the label vertically.
        if (angle <= -135 && angle >= -225)
        {
            y = y + (-135 - angle) * labelSize.Height / 90;
            // A label wider than 150 whose angle is between -201 and -200 is raised by a further
            // 0.65 of its height.
            if (angle < -200 && angle > -201)
            {
                if (labelSize.Width > 150)
                {
                    y = y + labelSize.Height * 0.65f;
                }
            }
        }
        else if (angle <= -225 && angle >= -315)
        {
            y = y + labelSize.Height;
        }
        else if (angle <= -315 && angle >= -360)
        {
            // At -360 this gives 45 * h / 90 = h/2, matching the 0 degree case of the last branch.
            y = y + (angle - -405) * labelSize.Height / 90;
        }
        else if (angle <= 90 && angle >= 45)
        {
            y = y + labelSize.Height;
        }
        else if (angle <= 45 && angle >= -45)
        {
            y = y + (angle - -45) * labelSize.Height / 90;
        }
    }

    /// <summary>
    /// Turns an inside-end anchor into the top-left corner so that the label extends inward, toward
    /// the center. It uses 45 degree octants, with linear blending across the bottom, top and
    /// sides.
    /// </summary>
    private static void ShiftAnchorByOctant(ref double x, ref double y, double angle, SizeF labelSize)
    {
        if (angle >= -112.5 && angle <= -67.5)
        {
            // At -90 the shift is 22.5 * w / 45 = w/2, so the label is centered above a bottom
            // anchor. At -67.5 the shift is the full width.
            x = x - (angle - -112.5) * labelSize.Width / 45;
        }
        else if (angle >= -292.5 && angle <= -247.5)
        {
            x = x - (-247.5 - angle) * labelSize.Width / 45;
        }
        else if (angle > 67.5 && angle <= 90)
        {
            x = x - (112.5 - angle) * labelSize.Width / 45;
        }
        else if ((angle >= -67.5 && angle <= 67.5) || angle <= -292.5)
        {
            // On the right side, which covers -67.5 to 67.5 and angles past -292.5, the label ends
            // at the anchor and extends left toward the center.
            x = x - labelSize.Width;
        }

        if (angle <= 22.5 && angle >= -22.5)
        {
            // At 0 the shift is 22.5 * h / 45 = h/2, which centers the label on a right-hand
            // anchor.
            y = y + (22.5 - angle) * labelSize.Height / 45;
        }
        else if (angle <= -337.5)
        {
            y = y + (-337.5 - angle) * labelSize.Height / 45;
        }
        else if (angle >= -202.5 && angle <= -157.5)
        {
            y = y + (angle - -202.5) * labelSize.Height / 45;
        }
        else if (angle >= -157.5 && angle <= -22.5)
        {
            // In the lower half the label is raised by its full height so that it extends upward
            // from the anchor.
            y = y + labelSize.Height;
        }
    }

    /// <summary>
    /// Builds the XOR of the slice and a rectangle one and a half times the chart size. It
    /// intersects that region with a slightly shrunk label rectangle and returns szi on the result.
    /// PlaceLabels and FindFreeLabelPosition accept a candidate when this returns true.
    /// </summary>
    private static bool CollidesWithLabels(RenderContext context, float pieStartAngle, float startAngle,
        float sweepAngle, float radius, float explosionOffset, RectangleF labelRect, DataLabel3 label)
    {
        Region region;
        ChartTitle chart = label.bepg().aebq();
        // On Unix, a chart larger than 2,000,000 square units (for example 1500 by 1400) returns
        // true at once, skipping the region work.
        if (PlatformProbe.IsUnix() && ((ChartElement)chart).Width * ((ChartElement)chart).Height > 2000000)
        {
            return true;
        }

        GraphicsPath outerPath = new GraphicsPath();
        RectangleF outerRect = new RectangleF(-((ChartElement)chart).Width / 2, -((ChartElement)chart).Height / 2,
            ((ChartElement)chart).Width * 3 / 2, ((ChartElement)chart).Height * 3 / 2);
        outerPath.AddRectangle(outerRect);
        GraphicsPath slicePath = new GraphicsPath();
        // The slice is shifted by the explosion along its own mid angle, the same shift that
        // ComputeLabelBounds applies.
        double midRadians = (startAngle - sweepAngle / 2) * Math.PI / 180 % (Math.PI * 2);
        double offsetX = explosionOffset * Math.Cos(midRadians);
        double offsetY = explosionOffset * Math.Sin(midRadians);
        RectangleF pieRect = new RectangleF((float)offsetX - radius, (float)offsetY + radius, 2 * radius,
            2 * radius);
        // y is negated here and for the label, so the test runs in y-down space, where AddPie's
        // clockwise angles match pieStartAngle.
        slicePath.AddPie(pieRect.X, -pieRect.Y, pieRect.Width, pieRect.Height, pieStartAngle, sweepAngle);
        region = new Region(outerPath);
        region.Xor(slicePath);
        outerPath.Dispose();
        slicePath.Dispose();
        bool hasBorder = false;
        // When bgxn() is nonzero and the border color is set, the rectangle is tested at full
        // size.
        if (label.bepg().aebs().bgxn() != 0)
        {
            Color borderColor = label.bepg().aebs().bgxp();
            hasBorder = !borderColor.IsEmpty;
        }

        if (!hasBorder)
        {
            ChartElement3 dataPoint = label.bepg().aofo() as ChartElement3;
            if (dataPoint != null && dataPoint.GetSource().opb().GetChartType() == ChartType2.PieExploded)
            {
                // Exploded pies shrink the rectangle by the label's own per-side values from
                // bvnk(), bvnm(), bvnl() and bvnn(). One extra unit per side is added outside the
                // angle and sweep window tested here.
                if (startAngle > -250 && startAngle < -205 && sweepAngle < 40)
                {
                    labelRect.X += label.bvnk();
                    labelRect.Y += label.bvnm();
                    labelRect.Width -= label.bvnk() + label.bvnl();
                    labelRect.Height -= label.bvnm() + label.bvnn();
                }
                else
                {
                    labelRect.X += label.bvnk() + 1;
                    labelRect.Y += label.bvnm() + 1;
                    labelRect.Width -= label.bvnk() + label.bvnl() + 2;
                    labelRect.Height -= label.bvnm() + label.bvnn() + 2;
                }
            }
            else
            {
                // Other charts shrink each side by DefaultLevelCount + 1.
                labelRect.Inflate(-DefaultLevelCount - 1, -DefaultLevelCount - 1);
            }
        }

        RectangleF flippedRect = new RectangleF(labelRect.X, -labelRect.Y, labelRect.Width, labelRect.Height);
        region.Intersect(flippedRect);
        if (context.ActiveSettings().szi(region))
        {
            // The region is disposed on both return paths.
            region.Dispose();
            region = null;
            return true;
        }

        region.Dispose();
        region = null;
        return false;
    }

    /// <summary>
    /// Searches the slice in half-degree steps for a label rectangle that CollidesWithLabels
    /// accepts. It returns the top-left corner of the chosen rectangle, in y-up offsets from the
    /// center. If every probe fails, it returns PointF.Empty.
    /// </summary>
    private static PointF FindFreeLabelPosition(RenderContext context, float pieStartAngle, float startAngle, float sweepAngle,
        float radius, float explosionOffset, SizeF labelSize, DataLabel3 label)
    {
        bool found;
        float travelled;
        float freeSpan;
        float angle;
        RectangleF candidate;
        float midAngle = startAngle - sweepAngle / 2;
        travelled = 0;
        freeSpan = 0;
        float step = -0.5f;
        found = false;
        // For mid angles on the lower right (-90 to 0) and upper left (-270 to -180), the search
        // runs first toward the slice's end edge and then toward its start edge. Other mid angles
        // search in the reverse order.
        if ((midAngle > -90 && midAngle < 0) || (midAngle >= -270 && midAngle < -180))
        {
            found = false;
            angle = midAngle;
            // travelled counts the angle walked and freeSpan counts only the accepted steps. Only
            // one run of accepted steps is used, because the first rejection after a run returns.
            while (angle > startAngle - sweepAngle)
            {
                angle = angle + step;
                candidate = ComputeLabelBounds(radius, angle, labelSize, startAngle, sweepAngle, explosionOffset);
                travelled = travelled + step;
                if (CollidesWithLabels(context, pieStartAngle, startAngle, sweepAngle, radius, explosionOffset, candidate, label))
                {
                    freeSpan = freeSpan + step;
                    if (found == false)
                    {
                        found = true;
                    }
                }
                else if (found)
                {
                    // The result is half the accepted span back from the last step. For example,
                    // if steps 1 to 4 are accepted and step 5 is rejected, travelled is -2.5,
                    // freeSpan is -2 and the angle is midAngle - 1.5.
                    candidate = ComputeLabelBounds(radius, midAngle + travelled - freeSpan / 2, labelSize, startAngle,
                        sweepAngle, explosionOffset);
                    return candidate.Location;
                }
            }

            // A run that reaches the slice edge is still used, measured back from the last probe.
            if (found)
            {
                candidate = ComputeLabelBounds(radius, midAngle + travelled - freeSpan / 2, labelSize, startAngle,
                    sweepAngle, explosionOffset);
                return candidate.Location;
            }

            // The counters are reset so that the second direction starts again from the mid angle.
            found = false;
            angle = midAngle;
            travelled = 0;
            freeSpan = 0;
            while (angle < startAngle)
            {
                angle = angle - step;
                candidate = ComputeLabelBounds(radius, angle, labelSize, startAngle, sweepAngle, explosionOffset);
                travelled = travelled - step;
                if (CollidesWithLabels(context, pieStartAngle, startAngle, sweepAngle, radius, explosionOffset, candidate, label))
                {
                    freeSpan = freeSpan - step;
                    if (found == false)
                    {
                        found = true;
                    }
                }
                else if (found)
                {
                    candidate = ComputeLabelBounds(radius, midAngle + travelled - freeSpan / 2, labelSize, startAngle,
                        sweepAngle, explosionOffset);
                    return candidate.Location;
                }
            }

            if (found)
            {
                candidate = ComputeLabelBounds(radius, midAngle + travelled - freeSpan / 2, labelSize, startAngle,
                    sweepAngle, explosionOffset);
                return candidate.Location;
            }
        }
        else
        {
            // Same two-way search as above, starting toward the slice's start edge.
            found = false;
            angle = midAngle;
            while (angle < startAngle)
            {
                angle = angle - step;
                candidate = ComputeLabelBounds(radius, angle, labelSize, startAngle, sweepAngle, explosionOffset);
                travelled = travelled - step;
                if (CollidesWithLabels(context, pieStartAngle, startAngle, sweepAngle, radius, explosionOffset, candidate, label))
                {
                    freeSpan = freeSpan - step;
                    if (found == false)
                    {
                        found = true;
                    }
                }
                else if (found)
                {
                    candidate = ComputeLabelBounds(radius, midAngle + travelled - freeSpan / 2, labelSize, startAngle,
                        sweepAngle, explosionOffset);
                    return candidate.Location;
                }
            }

            if (found)
            {
                candidate = ComputeLabelBounds(radius, midAngle + travelled - freeSpan / 2, labelSize, startAngle,
                    sweepAngle, explosionOffset);
                return candidate.Location;
            }

            found = false;
            angle = midAngle;
            travelled = 0;
            freeSpan = 0;
            while (angle > startAngle - sweepAngle)
            {
                angle = angle + step;
                candidate = ComputeLabelBounds(radius, angle, labelSize, startAngle, sweepAngle, explosionOffset);
                travelled = travelled + step;
                if (CollidesWithLabels(context, pieStartAngle, startAngle, sweepAngle, radius, explosionOffset, candidate, label))
                {
                    freeSpan = freeSpan + step;
                    if (found == false)
                    {
                        found = true;
                    }
                }
                else if (found)
                {
                    candidate = ComputeLabelBounds(radius, midAngle + travelled - freeSpan / 2, labelSize, startAngle,
                        sweepAngle, explosionOffset);
                    return candidate.Location;
                }
            }

            if (found)
            {
                return ComputeLabelBounds(radius, midAngle + travelled - freeSpan / 2, labelSize, startAngle,
                    sweepAngle, explosionOffset).Location;
            }
        }

        // The caller sees IsEmpty and switches the label to OutsideEnd.
        return PointF.Empty;
    }

    /// <summary>
    /// Computes an inside-end rectangle at an arbitrary angle within the slice. It uses simpler
    /// half-plane rules than ShiftAnchorByOctant: labels on the right half are moved left by their
    /// width, and labels on the lower half are raised by their height.
    /// </summary>
    private static RectangleF ComputeLabelBounds(double radius, double angle, SizeF labelSize, float startAngle, float sweepAngle,
        float explosionOffset)
    {
        angle = angle % 360;
        double radians = angle * Math.PI / 180;
        // The anchor sits LabelOffsetFactor of the radius inside the rim, like the InsideEnd
        // position.
        radius = radius - radius * LabelOffsetFactor;
        double x = radius * Math.Cos(radians);
        double y = radius * Math.Sin(radians);
        if ((angle < 90 && angle > -90) || angle < -270)
        {
            x = x - labelSize.Width;
        }

        if (angle > -180 && angle < 0)
        {
            y = y + labelSize.Height;
        }

        // The explosion offset follows the slice's mid angle, not the probe angle, so every
        // candidate moves with the exploded slice.
        radians = (startAngle - sweepAngle / 2) * Math.PI / 180 % (Math.PI * 2);
        double offsetX = explosionOffset * Math.Cos(radians);
        double offsetY = explosionOffset * Math.Sin(radians);
        x = x + offsetX;
        y = y + offsetY;
        return new RectangleF((float)x, (float)y, labelSize.Width, labelSize.Height);
    }

    /// <summary>
    /// Runs only when series.aqgd() is true. It marks each Moved label through bvlj and, where bvlf
    /// is still empty, sets bvlg at the middle of the label's left edge and bvlf one leader length
    /// further left. When bvmu() is true, the right edge and a point further right are used
    /// instead.
    /// </summary>
    internal static void InitLeaderAnchors(ChartSeriesNode series, double ringShapeSize)
    {
        DataLabel3 label;
        int i;
        DataPointCollection points = series.GetSeriesCollection();
        // The leader length is LabelPadding times the ring shape size.
        double leaderLength = ringShapeSize * LabelPadding;
        if (series.aqgd())
        {
            for (i = 0; i < points.Count; i++)
            {
                if (points[i].GetFormatter().bvmm() == LabelPosition2.Moved)
                {
                    label = points.opb(i).GetLabel2();
                    label.bvlj = true;
                    if (label.bvlf.IsEmpty)
                    {
                        if (!label.bvmu())
                        {
                            label.bvlg = new PointF(label.bvkw.X, label.bvkw.Y + label.bvkw.Height / 2);
                            label.bvlf = new PointF(label.bvkw.X - (float)leaderLength, label.bvlg.Y);
                        }
                        else
                        {
                            label.bvlg = new PointF(label.bvkw.Right, label.bvkw.Top + label.bvkw.Height / 2);
                            label.bvlf = new PointF(label.bvkw.Right + (float)leaderLength, label.bvlg.Y);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// For each label in the index groups whose bvlf is empty, moves bvkw out from the slice anchor
    /// bvle and then sets the leader points from the moved rectangle.
    /// </summary>
    internal static void ArrangeLabelGroups(ChartSeriesNode series, double ribbonWidth, ArrayList groups)
    {
        DataLabel3 label;
        double leaderLength = ribbonWidth * LabelPadding;
        // The same distance is used twice: once as a fixed gap and once scaled by the direction.
        // For a label at angle 0 with leader length L, X becomes bvle.X + 2L and Y becomes bvle.Y
        // minus half the height.
        double offset = leaderLength;
        for (int i = 0; i < groups.Count; i++)
        {
            int j;
            IndexList indexes = (IndexList)groups[i];
            for (j = 0; j < indexes.lxt(); j++)
            {
                label = series.GetSeriesCollection().opb(indexes[j]).GetLabel2();
                label.bvlj = true;
                if (label.bvlf.IsEmpty)
                {
                    if (label.bvmu() == false)
                    {
                        // A label whose stored angle is almost exactly -270 (straight up) keeps
                        // its X when bvmu() is false.
                        if (DoubleMath.AlmostEqual(label.bvlh * 180 / Math.PI, -270) == false)
                        {
                            label.bvkw.X = (float)(label.bvle.X + leaderLength +
                                offset * Math.Abs(Math.Cos(label.bvlh)));
                        }
                    }
                    else
                    {
                        // When bvmu() is true, the label is placed to the left of the anchor, so
                        // its width is also subtracted.
                        label.bvkw.X = (float)(label.bvle.X - label.bvkw.Width - leaderLength -
                            offset * Math.Abs(Math.Cos(label.bvlh)));
                    }

                    // bvmv() chooses whether the vertical offset moves the label down or up on
                    // screen. In both cases the label is centered on the resulting y.
                    if (label.bvmv() == true)
                    {
                        label.bvkw.Y = (float)(label.bvle.Y +
                            offset * Math.Abs(Math.Sin(label.bvlh)) - label.bvkw.Height / 2);
                    }
                    else
                    {
                        label.bvkw.Y = (float)(label.bvle.Y -
                            offset * Math.Abs(Math.Sin(label.bvlh)) - label.bvkw.Height / 2);
                    }

                    if (label.bvmu() == false)
                    {
                        label.bvlg = new PointF(label.bvkw.X, label.bvkw.Y + label.bvkw.Height / 2);
                        label.bvlf = new PointF(label.bvkw.X - (float)leaderLength, label.bvlg.Y);
                    }
                    else
                    {
                        label.bvlg = new PointF(label.bvkw.Right, label.bvkw.Top + label.bvkw.Height / 2);
                        label.bvlf = new PointF(label.bvkw.Right + (float)leaderLength, label.bvlg.Y);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Recomputes the leader points bvlg and bvlf from the current bvkw for every grouped label
    /// whose index is not in excluded. An index that appears in several groups is recomputed each
    /// time, with the same result.
    /// </summary>
    internal static void SetAnchorsExcept(ChartSeriesNode series, double ribbonWidth, ArrayList groups, IndexList excluded)
    {
        DataLabel3 label;
        int i;
        int j;
        int k;
        IndexList indexes;
        double leaderLength = ribbonWidth * LabelPadding;
        for (k = 0; k < groups.Count; k++)
        {
            indexes = (IndexList)groups[k];
            for (i = 0; i < indexes.lxt(); i++)
            {
                // When no excluded index matches, the loop ends with j equal to the count, which
                // the next test uses to detect that case.
                for (j = 0; j < excluded.lxt(); j++)
                {
                    if (indexes[i] == excluded[j])
                    {
                        break;
                    }
                }

                if (j == excluded.lxt())
                {
                    label = series.GetSeriesCollection().opb(indexes[i]).GetLabel2();
                    if (label.bvmu() == false)
                    {
                        label.bvlg = new PointF(label.bvkw.X, label.bvkw.Y + label.bvkw.Height / 2);
                        label.bvlf = new PointF(label.bvkw.X - (float)leaderLength, label.bvlg.Y);
                    }
                    else
                    {
                        label.bvlg = new PointF(label.bvkw.Right, label.bvkw.Top + label.bvkw.Height / 2);
                        label.bvlf = new PointF(label.bvkw.Right + (float)leaderLength, label.bvlg.Y);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Calls ArrangeChain for each group, passing restored. It then gives every label listed in
    /// restored its bounds saved by PlaceLabels and clears its leader points.
    /// </summary>
    internal static void RestoreLabelBounds(ChartSeriesNode series, ArrayList groups, Rectangle plotRect, Rectangle labelRect, IndexList restored)
    {
        int i;
        DataLabel3 label;
        for (i = 0; i < groups.Count; i++)
        {
            IndexList indexes = (IndexList)groups[i];
            ArrangeChain(series, indexes, plotRect, labelRect, restored);
        }

        for (i = 0; i < restored.lxt(); i++)
        {
            label = series.GetSeriesCollection().opb(restored[i]).GetLabel2();
            label.bvkw = label.bvkx;
            // Empty leader points let InitLeaderAnchors and ArrangeLabelGroups, which act only on
            // an empty bvlf, set these labels up again.
            label.bvlg = PointF.Empty;
            label.bvlf = PointF.Empty;
        }
    }
}
