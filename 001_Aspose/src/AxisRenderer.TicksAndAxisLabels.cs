/*
 * Draws the tick marks and value or category labels of a chart axis through LineDrawer.uof and
 * DrawAlignedString. Each tick method gets the axis end points from AxisGeometry, picks a
 * horizontal or vertical layout, divides the axis into equal intervals and walks from one end to
 * the other drawing short segments. The label methods draw the axis line first and size the axis
 * text store with bsjx. They then format each entry of axis.bshk, write the text into bshl at the
 * same index and draw it in a box. Each then calls a tick method, so the marks go on top of the
 * labels. DrawAxisLabels hands time-scale axes to DrawCategoryLabels2, and the category label
 * methods also draw a second axis line at the point where the axis from bldl() crosses.
 */
using System;
using System.Collections;
using System.Drawing;

internal partial struct AxisRenderer
{
    /// <summary>
    /// Draws the two tick sets of an axis, spacing them by a plain interval count rather than by
    /// dates. The marks are drawn once, or twice when a positive shift is given: the second copy is
    /// moved up by that many pixels. count is the number of categories or points along the axis.
    /// The tick directions come from chart.zss() when the axis runs horizontally and from
    /// chart.zte() when it runs vertically.
    /// </summary>
    static void DrawAngledTicks(RenderContext context, SheetComponentSet axis, int shift, int count)
    {
        ChartContext2 chart = axis.GetContainer();
        chart.bldp();
        // Nothing is drawn when both tick types are None or when the axis style's bgxr() is false,
        // so later code can assume at least one tick set is active.
        if (axis.bskt() == TickMarkType2.None && axis.bskx() == TickMarkType2.None || !axis.GetStyles().bgxr())
        {
            return;
        }
        PointF[] ends;
        // between means ticks sit on interval boundaries (count intervals) rather than on the
        // category positions themselves (count - 1 intervals).
        bool between = axis.bski() || axis.GetContainer().zsx();
        // A Series axis takes its end points from adkj instead of adki and always uses the
        // boundary spacing, whatever bski() or zsx() say.
        if (axis.bskj() == AxisKind5.Series)
        {
            ends = AxisGeometry.adkj(chart);
            between = true;
        }
        else
        {
            ends = AxisGeometry.adki(chart);
        }
        // The angle is the slope of the axis line folded into 0..π/2. A vertical line (equal X)
        // gets π/2 directly, which avoids dividing by zero. For example, ends (0,100) and
        // (200,100) give atan(0) = 0, and ends (50,0) and (50,300) give π/2, which is 90 degrees.
        double angle = (double)((ends[1].X == ends[0].X) ? 1.5707963267948966 : Math.Atan((double)Math.Abs((ends[0].Y - ends[1].Y) / (ends[1].X - ends[0].X))));
        int degrees = DrawingUtils.RoundToInt(180.0 * angle / 3.1415926535897931);
        bool horizontal = false;
        // Axes whose rounded angle is at or below HorizontalAngleThreshold are treated as
        // horizontal and get vertical tick strokes. Steeper axes get horizontal strokes.
        if (degrees <= AxisRenderer.HorizontalAngleThreshold)
        {
            horizontal = true;
        }
        int divisions;
        // For example, with count = 5 the boundary spacing gives 5 intervals and 6 ticks, and the
        // position spacing gives 4 intervals and ticks on the 5 points. A single point would give
        // 0 intervals, so it is raised to 1 to keep the divisions below finite.
        if (between)
        {
            divisions = count;
        }
        else
        {
            divisions = count - 1;
            if (divisions == 0)
            {
                divisions = 1;
            }
        }
        // When zss() is negative, the shifted position is applied once up front and shift is
        // cleared. Only the shifted copy is drawn and the loop ends after one pass.
        if (chart.zss() < 0 && shift > 0)
        {
            ends[0].Y -= (float)shift;
            ends[1].Y -= (float)shift;
            shift = 0;
        }
        // This loop runs at most twice. The first pass draws at the current end points, and a
        // second pass follows only if shift is still positive.
        while (true)
        {
            if (horizontal)
            {
                bool majorUp = false;
                bool majorDown = false;
                // Inside ticks point up (towards smaller Y) when zss() is not negative and down
                // otherwise. Outside ticks do the opposite. Cross draws both, and None sets
                // neither flag, so that set draws nothing while the loop still walks the axis.
                switch (axis.bskt())
                {
                    case TickMarkType2.Inside:
                        if (chart.zss() >= 0)
                        {
                            majorUp = true;
                        }
                        else
                        {
                            majorDown = true;
                        }
                        break;
                    case TickMarkType2.Outside:
                        if (chart.zss() >= 0)
                        {
                            majorDown = true;
                        }
                        else
                        {
                            majorUp = true;
                        }
                        break;
                    case TickMarkType2.Cross:
                        majorUp = true;
                        majorDown = true;
                        break;
                }
                PointF start;
                PointF end;
                // When bskq() is true the walk starts from the second end point, so ticks are
                // placed from the opposite end of the axis.
                if (!axis.bskq())
                {
                    start = ends[0];
                    end = ends[1];
                }
                else
                {
                    start = ends[1];
                    end = ends[0];
                }
                // stepX and stepY are the signed per-interval moves along the axis. For example,
                // start.X 10, end.X 110 and 4 divisions give stepX = 25.
                float stepX = (end.X - start.X) / (float)divisions;
                float stepY = (end.Y - start.Y) / (float)divisions;
                // A zero-length axis would never leave the loop condition below, because x would
                // never move, so the method returns without drawing.
                if (stepX == 0f && stepY == 0f)
                {
                    return;
                }
                float x = start.X;
                float y = start.Y;
                // The first two tests accept x between the ends in either direction. The rounding
                // tests also accept a value whose accumulated float error has carried it just past
                // an end. With start 10, end 110 and stepX 25, ticks land at 10, 35, 60, 85 and
                // 110, and then 135 fails every test and ends the loop.
                while ((start.X <= x && x <= end.X) || (start.X >= x && x >= end.X) || Math.Round((double)x) == Math.Round((double)start.X) || Math.Round((double)x) == Math.Round((double)end.X))
                {
                    if (majorUp)
                    {
                        LineDrawer.uof(context, x, y - (float)axis.bsll(), x, y, (LineStyle)axis.GetStyles());
                    }
                    if (majorDown)
                    {
                        LineDrawer.uof(context, x, y, x, y + (float)axis.bsll(), (LineStyle)axis.GetStyles());
                    }
                    // bsle() scales the step, so ticks are placed every bsle() intervals. With
                    // bsle() = 2 in the example above, ticks fall at 10, 60 and 110.
                    x += (float)axis.bsle() * stepX;
                    y += (float)axis.bsle() * stepY;
                }
                bool minorUp = false;
                bool minorDown = false;
                switch (axis.bskx())
                {
                    case TickMarkType2.Inside:
                        if (chart.zss() >= 0)
                        {
                            minorUp = true;
                        }
                        else
                        {
                            minorDown = true;
                        }
                        break;
                    case TickMarkType2.Outside:
                        if (chart.zss() >= 0)
                        {
                            minorDown = true;
                        }
                        else
                        {
                            minorUp = true;
                        }
                        break;
                    case TickMarkType2.Cross:
                        minorUp = true;
                        minorDown = true;
                        break;
                }
                // The second set starts half a tick spacing in, so its marks sit midway between
                // those of the first set. In the example (spacing 25) they fall at 22.5, 47.5,
                // 72.5 and 97.5.
                x = start.X + (float)axis.bsle() * stepX / 2f;
                y = start.Y + (float)axis.bsle() * stepY / 2f;
                while ((start.X <= x && x <= end.X) || (start.X >= x && x >= end.X) || Math.Round((double)x) == Math.Round((double)start.X) || Math.Round((double)x) == Math.Round((double)end.X))
                {
                    if (minorUp)
                    {
                        LineDrawer.uof(context, x, y - (float)axis.bslm(), x, y, (LineStyle)axis.GetStyles());
                    }
                    if (minorDown)
                    {
                        LineDrawer.uof(context, x, y, x, y + (float)axis.bslm(), (LineStyle)axis.GetStyles());
                    }
                    // When the first set is None, its positions would stay bare, so the second set
                    // also draws at the point half a spacing further on. That point coincides with
                    // the next first-set position, for example 35 after 22.5.
                    if (axis.bskt() == TickMarkType2.None)
                    {
                        x += (float)axis.bsle() * stepX / 2f;
                        y += (float)axis.bsle() * stepY / 2f;
                        // The extra midpoint is checked against the X range, as the horizontal
                        // loops are.
                        if ((start.X <= x && x <= end.X) || (start.X >= x && x >= end.X) || Math.Round((double)x) == Math.Round((double)start.X) || Math.Round((double)x) == Math.Round((double)end.X))
                        {
                            if (minorUp)
                            {
                                LineDrawer.uof(context, x, y - (float)axis.bslm(), x, y, (LineStyle)axis.GetStyles());
                            }
                            if (minorDown)
                            {
                                LineDrawer.uof(context, x, y, x, y + (float)axis.bslm(), (LineStyle)axis.GetStyles());
                            }
                        }
                        // Stepping back by the same half spacing restores x and y, so the regular
                        // advance below stays on the midpoint grid.
                        x -= (float)axis.bsle() * stepX / 2f;
                        y -= (float)axis.bsle() * stepY / 2f;
                    }
                    x += (float)axis.bsle() * stepX;
                    y += (float)axis.bsle() * stepY;
                }
            }
            else
            {
                // On a vertical axis, Inside ticks point right when zte() is below 90 or in
                // 225..269 and left otherwise. Outside reverses this, and Cross draws both.
                bool majorRight = false;
                bool majorLeft = false;
                switch (axis.bskt())
                {
                    case TickMarkType2.Inside:
                        if (chart.zte() < 90 || (chart.zte() >= 225 && chart.zte() < 270))
                        {
                            majorRight = true;
                        }
                        else
                        {
                            majorLeft = true;
                        }
                        break;
                    case TickMarkType2.Outside:
                        if (chart.zte() < 90 || (chart.zte() >= 225 && chart.zte() < 270))
                        {
                            majorLeft = true;
                        }
                        else
                        {
                            majorRight = true;
                        }
                        break;
                    case TickMarkType2.Cross:
                        majorRight = true;
                        majorLeft = true;
                        break;
                }
                PointF start;
                PointF end;
                if (!axis.bskq())
                {
                    start = ends[0];
                    end = ends[1];
                }
                else
                {
                    start = ends[1];
                    end = ends[0];
                }
                float stepX = (end.X - start.X) / (float)divisions;
                float stepY = (end.Y - start.Y) / (float)divisions;
                if (stepX == 0f && stepY == 0f)
                {
                    return;
                }
                float x = start.X;
                float y = start.Y;
                // Same walk as the horizontal branch, but the range and the rounding tolerance are
                // tested on Y, because on a steep axis Y changes more than X.
                while ((start.Y <= y && y <= end.Y) || (start.Y >= y && y >= end.Y) || Math.Round((double)y) == Math.Round((double)start.Y) || Math.Round((double)y) == Math.Round((double)end.Y))
                {
                    if (majorRight)
                    {
                        LineDrawer.uof(context, x, y, x + (float)axis.bsll(), y, (LineStyle)axis.GetStyles());
                    }
                    if (majorLeft)
                    {
                        LineDrawer.uof(context, x - (float)axis.bsll(), y, x, y, (LineStyle)axis.GetStyles());
                    }
                    x += (float)axis.bsle() * stepX;
                    y += (float)axis.bsle() * stepY;
                }
                bool minorRight = false;
                bool minorLeft = false;
                switch (axis.bskx())
                {
                    case TickMarkType2.Inside:
                        if (chart.zte() < 90 || (chart.zte() >= 225 && chart.zte() < 270))
                        {
                            minorRight = true;
                        }
                        else
                        {
                            minorLeft = true;
                        }
                        break;
                    case TickMarkType2.Outside:
                        if (chart.zte() < 90 || (chart.zte() >= 225 && chart.zte() < 270))
                        {
                            minorLeft = true;
                        }
                        else
                        {
                            minorRight = true;
                        }
                        break;
                    case TickMarkType2.Cross:
                        minorRight = true;
                        minorLeft = true;
                        break;
                }
                x = start.X + (float)axis.bsle() * stepX / 2f;
                y = start.Y + (float)axis.bsle() * stepY / 2f;
                while ((start.Y <= y && y <= end.Y) || (start.Y >= y && y >= end.Y) || Math.Round((double)y) == Math.Round((double)start.Y) || Math.Round((double)y) == Math.Round((double)end.Y))
                {
                    if (minorRight)
                    {
                        LineDrawer.uof(context, x, y, x + (float)axis.bslm(), y, (LineStyle)axis.GetStyles());
                    }
                    if (minorLeft)
                    {
                        LineDrawer.uof(context, x - (float)axis.bslm(), y, x, y, (LineStyle)axis.GetStyles());
                    }
                    if (axis.bskt() == TickMarkType2.None)
                    {
                        x += (float)axis.bsle() * stepX / 2f;
                        y += (float)axis.bsle() * stepY / 2f;
                        if ((start.Y <= y && y <= end.Y) || (start.Y >= y && y >= end.Y) || Math.Round((double)y) == Math.Round((double)start.Y) || Math.Round((double)y) == Math.Round((double)end.Y))
                        {
                            if (minorRight)
                            {
                                LineDrawer.uof(context, x, y, x + (float)axis.bslm(), y, (LineStyle)axis.GetStyles());
                            }
                            if (minorLeft)
                            {
                                LineDrawer.uof(context, x - (float)axis.bslm(), y, x, y, (LineStyle)axis.GetStyles());
                            }
                        }
                        x -= (float)axis.bsle() * stepX / 2f;
                        y -= (float)axis.bsle() * stepY / 2f;
                    }
                    x += (float)axis.bsle() * stepX;
                    y += (float)axis.bsle() * stepY;
                }
            }
            // After the first pass, a positive shift triggers one more pass with both end points
            // moved up by shift pixels. Clearing shift makes the next check break out.
            if (shift <= 0)
            {
                break;
            }
            ends[0].Y -= (float)shift;
            ends[1].Y -= (float)shift;
            shift = 0;
        }
    }

    /// <summary>
    /// Draws both tick sets of a date-scaled axis. The interval count and each step come from
    /// DateDifference over the axis scale bskk() rather than from a category count. As in
    /// DrawAngledTicks, a positive shift adds a second copy moved up, unless zss() is negative, in
    /// which case only the moved copy is drawn.
    /// </summary>
    static void DrawOffsetTicks(RenderContext context, SheetComponentSet axis, int shift)
    {
        ChartContext2 chart = axis.GetContainer();
        chart.bldp();
        if (axis.bskt() == TickMarkType2.None && axis.bskx() == TickMarkType2.None || !axis.GetStyles().bgxr())
        {
            return;
        }
        PointF[] ends = AxisGeometry.adki(chart);
        double angle = (double)((ends[1].X == ends[0].X) ? 1.5707963267948966 : Math.Atan((double)Math.Abs((ends[0].Y - ends[1].Y) / (ends[1].X - ends[0].X))));
        int degrees = DrawingUtils.RoundToInt(180.0 * angle / 3.1415926535897931);
        bool horizontal = false;
        if (degrees <= AxisRenderer.HorizontalAngleThreshold)
        {
            horizontal = true;
        }
        // The axis maximum bskw() and minimum bsla() are cast to int before any date arithmetic,
        // so any fractional part is dropped.
        int maximum = (int)axis.bskw();
        int minimum = (int)axis.bsla();
        AxisScale scale = axis.bskk();
        int divisions;
        // divisions counts the scale units between the minimum and the maximum, plus one under
        // boundary spacing. Zero units becomes 1 so that the step division stays finite.
        if (axis.bski() || chart.zsx())
        {
            divisions = AxisRenderer.DateDifference(scale, maximum, minimum, chart.ztr()) + 1;
        }
        else
        {
            divisions = AxisRenderer.DateDifference(scale, maximum, minimum, chart.ztr());
            if (divisions == 0)
            {
                divisions = 1;
            }
        }
        if (chart.zss() < 0 && shift > 0)
        {
            ends[0].Y -= (float)shift;
            ends[1].Y -= (float)shift;
            shift = 0;
        }
        while (true)
        {
            if (horizontal)
            {
                bool majorUp = false;
                bool majorDown = false;
                switch (axis.bskt())
                {
                    case TickMarkType2.Inside:
                        if (chart.zss() >= 0)
                        {
                            majorUp = true;
                        }
                        else
                        {
                            majorDown = true;
                        }
                        break;
                    case TickMarkType2.Outside:
                        if (chart.zss() >= 0)
                        {
                            majorDown = true;
                        }
                        else
                        {
                            majorUp = true;
                        }
                        break;
                    case TickMarkType2.Cross:
                        majorUp = true;
                        majorDown = true;
                        break;
                }
                PointF start;
                PointF end;
                if (!axis.bskq())
                {
                    start = ends[0];
                    end = ends[1];
                }
                else
                {
                    start = ends[1];
                    end = ends[0];
                }
                float stepX = (end.X - start.X) / (float)divisions;
                float stepY = (end.Y - start.Y) / (float)divisions;
                // A zero-length axis, or an interval spanning zero units, gives an advance of
                // zero; each loop then stops after its first tick.
                float x = start.X;
                float y = start.Y;
                while ((start.X <= x && x <= end.X) || (start.X >= x && x >= end.X) || Math.Round((double)x) == Math.Round((double)start.X) || Math.Round((double)x) == Math.Round((double)end.X))
                {
                    if (majorUp)
                    {
                        LineDrawer.uof(context, x, y - (float)axis.bsll(), x, y, (LineStyle)axis.GetStyles());
                    }
                    if (majorDown)
                    {
                        LineDrawer.uof(context, x, y, x, y + (float)axis.bsll(), (LineStyle)axis.GetStyles());
                    }
                    // Each advance is stepX times the number of scale units that one bskv()/bsku()
                    // interval spans when added to the minimum. The call uses the same arguments
                    // on every pass, so each step has the same length. For example, 4 units across
                    // the axis and 1 unit per interval move the tick a quarter of the axis each
                    // time.
                    x += stepX * (float)AxisRenderer.DateDifference(scale, AxisRenderer.AddDateUnits(axis.bskk(), axis.bskv(), (int)axis.bsku(), (int)axis.bsla(), chart.ztr()), (int)axis.bsla(), chart.ztr());
                    y += stepY * (float)AxisRenderer.DateDifference(scale, AxisRenderer.AddDateUnits(axis.bskk(), axis.bskv(), (int)axis.bsku(), (int)axis.bsla(), chart.ztr()), (int)axis.bsla(), chart.ztr());
                    // The break tests the X advance, so when one interval spans zero units the
                    // walk ends instead of redrawing at the same point.
                    if (stepX * (float)AxisRenderer.DateDifference(scale, AxisRenderer.AddDateUnits(axis.bskk(), axis.bskv(), (int)axis.bsku(), (int)axis.bsla(), chart.ztr()), (int)axis.bsla(), chart.ztr()) == 0f)
                    {
                        break;
                    }
                }
                bool minorUp = false;
                bool minorDown = false;
                switch (axis.bskx())
                {
                    case TickMarkType2.Inside:
                        if (chart.zss() >= 0)
                        {
                            minorUp = true;
                        }
                        else
                        {
                            minorDown = true;
                        }
                        break;
                    case TickMarkType2.Outside:
                        if (chart.zss() >= 0)
                        {
                            minorDown = true;
                        }
                        else
                        {
                            minorUp = true;
                        }
                        break;
                    case TickMarkType2.Cross:
                        minorUp = true;
                        minorDown = true;
                        break;
                }
                // Unlike DrawAngledTicks, this second set starts at the axis start, not half a
                // spacing in. It advances by the interval given by bskz() and bsky() instead of
                // bskv() and bsku().
                x = start.X;
                y = start.Y;
                while ((start.X <= x && x <= end.X) || (start.X >= x && x >= end.X) || Math.Round((double)x) == Math.Round((double)start.X) || Math.Round((double)x) == Math.Round((double)end.X))
                {
                    if (minorUp)
                    {
                        LineDrawer.uof(context, x, y - (float)axis.bslm(), x, y, (LineStyle)axis.GetStyles());
                    }
                    if (minorDown)
                    {
                        LineDrawer.uof(context, x, y, x, y + (float)axis.bslm(), (LineStyle)axis.GetStyles());
                    }
                    x += stepX * (float)AxisRenderer.DateDifference(scale, AxisRenderer.AddDateUnits(axis.bskk(), axis.bskz(), (int)axis.bsky(), (int)axis.bsla(), chart.ztr()), (int)axis.bsla(), chart.ztr());
                    y += stepY * (float)AxisRenderer.DateDifference(scale, AxisRenderer.AddDateUnits(axis.bskk(), axis.bskz(), (int)axis.bsky(), (int)axis.bsla(), chart.ztr()), (int)axis.bsla(), chart.ztr());
                    if (stepX * (float)AxisRenderer.DateDifference(scale, AxisRenderer.AddDateUnits(axis.bskk(), axis.bskz(), (int)axis.bsky(), (int)axis.bsla(), chart.ztr()), (int)axis.bsla(), chart.ztr()) == 0f)
                    {
                        break;
                    }
                }
            }
            else
            {
                bool majorRight = false;
                bool majorLeft = false;
                switch (axis.bskt())
                {
                    case TickMarkType2.Inside:
                        if (chart.zte() < 90 || (chart.zte() >= 225 && chart.zte() < 270))
                        {
                            majorRight = true;
                        }
                        else
                        {
                            majorLeft = true;
                        }
                        break;
                    case TickMarkType2.Outside:
                        if (chart.zte() < 90 || (chart.zte() >= 225 && chart.zte() < 270))
                        {
                            majorLeft = true;
                        }
                        else
                        {
                            majorRight = true;
                        }
                        break;
                    case TickMarkType2.Cross:
                        majorRight = true;
                        majorLeft = true;
                        break;
                }
                PointF start;
                PointF end;
                if (!axis.bskq())
                {
                    start = ends[0];
                    end = ends[1];
                }
                else
                {
                    start = ends[1];
                    end = ends[0];
                }
                float stepX = (end.X - start.X) / (float)divisions;
                float stepY = (end.Y - start.Y) / (float)divisions;
                float x = start.X;
                float y = start.Y;
                while ((start.Y <= y && y <= end.Y) || (start.Y >= y && y >= end.Y) || Math.Round((double)y) == Math.Round((double)start.Y) || Math.Round((double)y) == Math.Round((double)end.Y))
                {
                    if (majorRight)
                    {
                        LineDrawer.uof(context, x, y, x + (float)axis.bsll(), y, (LineStyle)axis.GetStyles());
                    }
                    if (majorLeft)
                    {
                        LineDrawer.uof(context, x - (float)axis.bsll(), y, x, y, (LineStyle)axis.GetStyles());
                    }
                    x += stepX * (float)AxisRenderer.DateDifference(scale, AxisRenderer.AddDateUnits(axis.bskk(), axis.bskv(), (int)axis.bsku(), (int)axis.bsla(), chart.ztr()), (int)axis.bsla(), chart.ztr());
                    y += stepY * (float)AxisRenderer.DateDifference(scale, AxisRenderer.AddDateUnits(axis.bskk(), axis.bskv(), (int)axis.bsku(), (int)axis.bsla(), chart.ztr()), (int)axis.bsla(), chart.ztr());
                    // The vertical branch tests the Y advance for zero, matching the Y-based loop
                    // condition.
                    if (stepY * (float)AxisRenderer.DateDifference(scale, AxisRenderer.AddDateUnits(axis.bskk(), axis.bskv(), (int)axis.bsku(), (int)axis.bsla(), chart.ztr()), (int)axis.bsla(), chart.ztr()) == 0f)
                    {
                        break;
                    }
                }
                bool minorRight = false;
                bool minorLeft = false;
                switch (axis.bskx())
                {
                    case TickMarkType2.Inside:
                        if (chart.zte() < 90 || (chart.zte() >= 225 && chart.zte() < 270))
                        {
                            minorRight = true;
                        }
                        else
                        {
                            minorLeft = true;
                        }
                        break;
                    case TickMarkType2.Outside:
                        if (chart.zte() < 90 || (chart.zte() >= 225 && chart.zte() < 270))
                        {
                            minorLeft = true;
                        }
                        else
                        {
                            minorRight = true;
                        }
                        break;
                    case TickMarkType2.Cross:
                        minorRight = true;
                        minorLeft = true;
                        break;
                }
                x = start.X;
                y = start.Y;
                while ((start.Y <= y && y <= end.Y) || (start.Y >= y && y >= end.Y) || Math.Round((double)y) == Math.Round((double)start.Y) || Math.Round((double)y) == Math.Round((double)end.Y))
                {
                    if (minorRight)
                    {
                        LineDrawer.uof(context, x, y, x + (float)axis.bslm(), y, (LineStyle)axis.GetStyles());
                    }
                    if (minorLeft)
                    {
                        LineDrawer.uof(context, x - (float)axis.bslm(), y, x, y, (LineStyle)axis.GetStyles());
                    }
                    // dateSystem is read from the axis container each pass and passed to both date
                    // helpers, so the same date system measures both the offset and the
                    // difference.
                    bool dateSystem = axis.GetContainer().ztr();
                    x += stepX * (float)AxisRenderer.DateDifference(scale, AxisRenderer.AddDateUnits(axis.bskk(), axis.bskz(), (int)axis.bsky(), (int)axis.bsla(), dateSystem), (int)axis.bsla(), dateSystem);
                    y += stepY * (float)AxisRenderer.DateDifference(scale, AxisRenderer.AddDateUnits(axis.bskk(), axis.bskz(), (int)axis.bsky(), (int)axis.bsla(), dateSystem), (int)axis.bsla(), dateSystem);
                    if (stepY * (float)AxisRenderer.DateDifference(scale, AxisRenderer.AddDateUnits(axis.bskk(), axis.bskz(), (int)axis.bsky(), (int)axis.bsla(), dateSystem), (int)axis.bsla(), dateSystem) == 0f)
                    {
                        break;
                    }
                }
            }
            // Same two-pass rule as above: one more pass at the moved end points only when shift
            // is still positive.
            if (shift <= 0)
            {
                break;
            }
            ends[0].Y -= (float)shift;
            ends[1].Y -= (float)shift;
            shift = 0;
        }
    }

    /// <summary>
    /// Draws the axis line and the value labels of a horizontal value axis, then its tick marks.
    /// Each label is placed at its value's proportional position between the axis minimum and
    /// maximum. On a logarithmic axis (bskp()), positions use log10 values and the labels show the
    /// powers of ten.
    /// </summary>
    internal static void DrawValueLabels2(RenderContext context, SheetComponentSet axis)
    {
        // When bldk().aofg() is true, nothing is drawn, neither the line, the labels nor the
        // ticks.
        if (axis.GetContainer().bldk().aofg())
        {
            return;
        }
        ChartContext2 chart = axis.GetContainer();
        chart.ztj();
        chart.bldp();
        PointF[] ends = AxisGeometry.adki(chart);
        // The axis line is drawn before the labels and ticks, so later strokes paint over it.
        LineDrawer.uof(context, ends[0], ends[1], (LineStyle)axis.GetStyles());
        StyleFontColor font = axis.GetSortState();
        ChartBuilder builder = chart.bldj().bzoj(0).azbe().bynd(0);
        // Without a builder, the format string is empty and linked defaults to true.
        // useSourceFormat stays false in that case, so neither default reaches FormatValue.
        string format = builder != null ? builder.GetCaption() : string.Empty;
        bool linked = builder != null ? builder.GetShowCaption() : true;
        bool useSourceFormat = false;
        // Source formatting applies only when the font's GetIsEnabled() is true and a builder
        // exists. Otherwise FormatAxisValue formats the label.
        if (font.GetIsEnabled() && builder != null)
        {
            useSourceFormat = true;
        }
        // Labels start below the axis by the tick length bsll(), so they clear the ticks drawn
        // under the line.
        float top = ends[0].Y + (float)axis.bsll();
        ArrayList values = axis.bshk;
        // On a log axis the bounds and the unit are converted to log10 to match the stored values.
        // For example, a maximum of 1000 becomes 3.
        double maximum = axis.bskp() ? DrawingUtils.Log10Safe(axis.bskw()) : axis.bskw();
        double minimum = axis.bskp() ? DrawingUtils.Log10Safe(axis.bsla()) : axis.bsla();
        double majorUnit = axis.bskp() ? DrawingUtils.Log10Safe(axis.bsku()) : axis.bsku();
        // bsjx sizes the label store to the value count before the loop writes bshl[index].
        // Indexes that are skipped keep whatever bsjx leaves there.
        axis.bsjx(axis.bshk.Count);
        for (int index = 0; index < axis.bshk.Count; index++)
        {
            double value = Convert.ToDouble(axis.bshk[index]);
            double displayValue = axis.bskp() ? DrawingUtils.PowerOfTen(value) : value;
            // From index 2 on, a value is labelled only if its gap to the previous value equals
            // majorUnit exactly. Indexes 0 and 1 are checked against the next value instead. For
            // values 0, 20, 40, 50 with majorUnit 20, the first three pass, and 50 is skipped
            // because its gap to 40 is 10. A single value has no neighbour and is always labelled.
            if (index - 1 > 0)
            {
                if (Math.Abs(DrawingUtils.SubtractWithPrecision(value, Convert.ToDouble(values[index - 1]))) != majorUnit)
                {
                    continue;
                }
            }
            else if (index + 1 < values.Count && Math.Abs(DrawingUtils.SubtractWithPrecision(value, Convert.ToDouble(values[index + 1]))) != majorUnit)
            {
                continue;
            }
            // position is the value's fraction of the range times the plot width alqv(). For
            // example, minimum 0, maximum 100, value 25 and alqv() 400 give 100 px from the left
            // end, or 100 px in from the right end when bskq() reverses the axis.
            float position = (float)((value - minimum) / (maximum - minimum) * chart.bldp().alqv());
            if (!axis.bskq())
            {
                position = ends[0].X + position;
            }
            else
            {
                position = ends[1].X - position;
            }
            if (axis.bslb() != LabelPosition.None)
            {
                // When bslk() is true, the value is divided by 100 and format is replaced by a
                // string-table entry. format is declared outside the loop, so the replacement also
                // holds for every later label.
                if (axis.bslk())
                {
                    displayValue /= 100.0;
                    format = StringTable.xjd(-301414678);
                }
                string text = string.Empty;
                // Non-log values are scaled by 10 to the power of GetPivots().bwjp(). For example,
                // 2.5 with bwjp() = 3 becomes 2500. Log values are already powers of ten and are
                // not scaled.
                displayValue = axis.bskp() ? displayValue : (displayValue * Math.Pow(10.0, axis.GetPivots().bwjp()));
                Color color = font.GetFontColor();
                // The colour comes from the same format that produced the text: the builder format
                // with source formatting, or the font's display text otherwise. The font colour is
                // the fallback passed in.
                if (useSourceFormat)
                {
                    text = CellRenderer.FormatValue(axis.GetContainer().zuf(), displayValue, format, linked, chart.ztr());
                    color = CellRenderer.GetColorForValue(displayValue, format, color);
                }
                else
                {
                    text = AxisRenderer.FormatAxisValue(axis, displayValue);
                    color = CellRenderer.GetColorForValue(displayValue, font.GetDisplayText(), color);
                }
                axis.bshl[index] = text;
                // The label box is bsho wide and bshp high, centred horizontally on the tick
                // position with its top at top.
                RectangleF bounds = new RectangleF(position - axis.bsho / 2f, top, axis.bsho, axis.bshp);
                AxisRenderer.DrawAlignedString(context, Rectangle.Round(bounds), text, font.GetRotationAngle(), font.GetDrawingFont(), color, TextAlignment.Center, TextAlignment.Top);
            }
        }
        // The tick marks for this axis are drawn last, through DrawGridLines.
        AxisRenderer.DrawGridLines(context, axis);
    }

    /// <summary>
    /// Draws the tick marks of a horizontal value axis along its X range. The spacing comes from
    /// the axis units bsku() and bsky() converted to pixels. Inside strokes always go up and
    /// Outside strokes down; zss() is not consulted here.
    /// </summary>
    static void DrawGridLines(RenderContext context, SheetComponentSet axis)
    {
        ChartContext2 chart = axis.GetContainer();
        chart.bldp();
        if (axis.bskt() == TickMarkType2.None && axis.bskx() == TickMarkType2.None || !axis.GetStyles().bgxr())
        {
            return;
        }
        PointF[] ends = AxisGeometry.adki(chart);
        bool drawUp = false;
        bool drawDown = false;
        // Cross draws both directions, and None leaves both flags false, so the loop below walks
        // the axis without drawing.
        switch (axis.bskt())
        {
            case TickMarkType2.Inside:
                {
                    drawUp = true;
                    break;
                }
            case TickMarkType2.Outside:
                {
                    drawDown = true;
                    break;
                }
            case TickMarkType2.Cross:
                {
                    drawUp = true;
                    drawDown = true;
                    break;
                }
        }
        PointF start;
        PointF end;
        if (!axis.bskq())
        {
            start = ends[0];
            end = ends[1];
        }
        else
        {
            start = ends[1];
            end = ends[0];
        }
        // unitWidth is pixels per axis unit. For example, a 400 px span with maximum 100 and
        // minimum 0 gives 4. When bskq() swaps the ends it is negative, so the walk runs right to
        // left.
        float unitWidth = (float)((end.X - start.X) / (axis.bskw() - axis.bsla()));
        float x = start.X;
        float y = start.Y;
        while ((start.X <= x && x <= end.X) || (start.X >= x && x >= end.X) || Math.Round((double)x) == Math.Round((double)start.X) || Math.Round((double)x) == Math.Round((double)end.X))
        {
            if (drawUp)
            {
                LineDrawer.uof(context, x, y - (float)axis.bsll(), x, y, (LineStyle)axis.GetStyles());
            }
            if (drawDown)
            {
                LineDrawer.uof(context, x, y, x, y + (float)axis.bsll(), (LineStyle)axis.GetStyles());
            }
            // Ticks come every bsku() units. With 4 px per unit and bsku() = 20, they fall every
            // 80 px: 6 ticks on a 400 px axis.
            x += unitWidth * (float)axis.bsku();
        }
        drawUp = false;
        drawDown = false;
        switch (axis.bskx())
        {
            case TickMarkType2.Inside:
                {
                    drawUp = true;
                    break;
                }
            case TickMarkType2.Outside:
                {
                    drawDown = true;
                    break;
                }
            case TickMarkType2.Cross:
                {
                    drawUp = true;
                    drawDown = true;
                    break;
                }
        }
        x = start.X;
        y = start.Y;
        while ((start.X <= x && x <= end.X) || (start.X >= x && x >= end.X) || Math.Round((double)x) == Math.Round((double)start.X) || Math.Round((double)x) == Math.Round((double)end.X))
        {
            if (drawUp)
            {
                LineDrawer.uof(context, x, y - (float)axis.bslm(), x, y, (LineStyle)axis.GetStyles());
            }
            if (drawDown)
            {
                LineDrawer.uof(context, x, y, x, y + (float)axis.bslm(), (LineStyle)axis.GetStyles());
            }
            // The second set also starts at the axis start and steps every bsky() units, so where
            // the spacings align its marks overlap those of the first set.
            x += unitWidth * (float)axis.bsky();
        }
    }

    /// <summary>
    /// Draws a vertical category axis: the axis line, one label per band, the tick marks, and any
    /// extra label levels. count is the number of bands. rect is used only to measure and lay out
    /// those extra levels.
    /// </summary>
    internal static void DrawAxisLabels(RenderContext context, SheetComponentSet axis, int count, Rectangle rect)
    {
        if (axis.GetContainer().bldk().aofg())
        {
            return;
        }
        // Time-scale axes place labels by date distance instead of equal bands, so
        // DrawCategoryLabels2 handles them and this method returns.
        if (axis.bskl() == AxisKind.TimeScale)
        {
            AxisRenderer.DrawCategoryLabels2(context, axis);
            return;
        }
        ChartContext2 chart = axis.GetContainer();
        chart.bldp();
        PointF[] ends = AxisGeometry.adki(chart);
        AxisGeometry.adkk(chart);
        double crossDistance;
        // crossDistance is how far, in that axis's units, the crossing value bskm() of the axis
        // from bldl() lies from that axis's start. The distance is measured from the maximum when
        // bldl() is reversed.
        if (chart.bldl().bskq())
        {
            crossDistance = chart.bldl().bskw() - chart.bldl().bskm();
        }
        else
        {
            crossDistance = chart.bldl().bskm() - chart.bldl().bsla();
        }
        // The distance is turned into pixels across alqv() and truncated to int. For example,
        // minimum 0, maximum 10, bskm() 4 and alqv() 500 give 200 px. A crossing at the start
        // gives 0, and then no second line is drawn.
        int crossOffset = (int)(crossDistance / (chart.bldl().bskw() - chart.bldl().bsla()) * chart.bldp().alqv());
        // The axis line runs up from ends[0] by the plot height alqx(). A second, equal line is
        // added at the crossing offset.
        LineDrawer.uof(context, ends[0].X, ends[0].Y, ends[0].X, ends[0].Y - (float)chart.bldp().alqx(), (LineStyle)axis.GetStyles());
        if (crossOffset > 0)
        {
            LineDrawer.uof(context, ends[0].X + (float)crossOffset, ends[0].Y, ends[0].X + (float)crossOffset, ends[0].Y - (float)chart.bldp().alqx(), (LineStyle)axis.GetStyles());
        }
        // NextToAxis moves the labels to the crossing line. This is done after both lines are
        // drawn, because the second line already adds crossOffset to the unshifted X.
        if (axis.bslb() == LabelPosition.NextToAxis)
        {
            ends[0].X += crossOffset;
        }
        float left = 0f;
        float scale = axis.GetSortState().GetScaleFactor2();
        TextAlignment horizontalAlignment = TextAlignment.Right;
        // Labels are right-aligned in a box bshr wide that ends GetScaleFactor2() pixels left of
        // the axis.
        left = ends[0].X - axis.bshr - scale;
        // Each category gets an equal band of the plot height. For example, alqx() 300 and count 3
        // give 100 px bands.
        float step = chart.bldp().alqx() / (float)count;
        StyleFontColor font = axis.GetSortState();
        ArrayList items = axis.GetContainer().bldj().bqao();
        bool useSourceFormat = false;
        if (font.GetIsEnabled() && items.Count > 0)
        {
            useSourceFormat = true;
        }
        axis.bsjx(count);
        for (int index = 0; index < count; index++)
        {
            // The label centre is the middle of its band. Index 0 with 100 px bands sits 50 px
            // from the axis start, and the box is then raised by half its height bshq so that it
            // centres there.
            double offset = (double)index * (double)step;
            offset += step / 2f;
            float y;
            // When the axis is reversed, bands are counted down from the top of the axis instead
            // of up from ends[0].
            if (axis.bskq())
            {
                y = (float)(ends[0].Y - chart.bldp().alqx() + offset) - axis.bshq / 2f;
            }
            else
            {
                y = (float)(ends[0].Y - offset) - axis.bshq / 2f;
            }
            // Only every bslc()-th index gets a label, and only while bshk still has a value for
            // it.
            if (axis.bslb() != LabelPosition.None && index % axis.bslc() == 0 && index < axis.bshk.Count)
            {
                string text = string.Empty;
                Color color = font.GetFontColor();
                if (!useSourceFormat)
                {
                    text = AxisRenderer.FormatAxisValue(axis, axis.bshk[index]);
                    color = CellRenderer.GetColorForValue(axis.bshk[index], font.GetDisplayText(), color);
                }
                else
                {
                    // With source formatting each label uses the format and link flag of the
                    // category item at the same index. It uses an empty format and false when
                    // there are fewer items than labels.
                    string format = index < items.Count ? ((CategoryItem)items[index]).abdx() : string.Empty;
                    bool linked = index < items.Count ? ((CategoryItem)items[index]).abdw() : false;
                    text = CellRenderer.FormatValue(axis.GetContainer().zuf(), axis.bshk[index], format, linked, chart.ztr());
                    color = CellRenderer.GetColorForValue(axis.bshk[index], format, color);
                }
                axis.bshl[index] = text;
                RectangleF bounds = new RectangleF(left, y, axis.bshr, axis.bshq);
                AxisRenderer.DrawAlignedString(context, Rectangle.Round(bounds), text, font.GetRotationAngle(), font.GetDrawingFont(), color, horizontalAlignment, TextAlignment.Center);
            }
        }
        // The ticks are drawn after the labels, and crossOffset is passed so that the crossing
        // line gets its own copy.
        AxisRenderer.DrawStepHatching(context, axis, crossOffset, count);
        ArrayList[] groups = chart.bldj().bqaq();
        // Grouped labels are drawn only when there are groups, category items and visible labels.
        // The first item of the first group is formatted and measured before the groups are laid
        // out.
        if (groups != null && groups.Length != 0 && items.Count > 0 && axis.bslb() != LabelPosition.None)
        {
            CategoryItem first = (CategoryItem)((IList)groups[0])[0];
            string firstText = CellRenderer.FormatValue(axis.GetContainer().zuf(), first.abdv(), first.abdx(), first.abdw(), chart.ztr());
            TextMeasurer2.MeasureText(axis.GetContainer().xdv(), firstText, 0, font.GetDrawingFont(), RectangleHelper.vcb(rect.Size), TextAlignment.Center, TextAlignment.Center, chart.xdy());
            float top = 0f;
            if (!axis.bskq())
            {
                top = ends[0].Y;
            }
            else
            {
                top = ends[0].Y - (float)chart.bldp().alqx();
            }
            // The grouped levels sit further left than the labels: one GetScaleFactor2() gap per
            // level plus one, and the label width bsho.
            left = ends[0].X - scale * (float)(groups.Length + 1) - axis.bsho;
            float axisX = ends[0].X;
            AxisRenderer.DrawLabelGroups(context, groups, true, axis, font, (double)step, rect, scale, axisX, left, top);
        }
    }

    /// <summary>
    /// Draws a vertical time-scale axis. Each label is placed by its date distance from the axis
    /// minimum rather than by its index, so gaps in the data leave empty bands. It draws the axis
    /// and crossing lines as DrawAxisLabels does, and then draws ticks through the DrawGridLines
    /// overload that takes crossOffset.
    /// </summary>
    static void DrawCategoryLabels2(RenderContext context, SheetComponentSet axis)
    {
        ChartContext2 chart = axis.GetContainer();
        DefaultShapeFormat format = chart.bldp();
        PointF[] ends = AxisGeometry.adki(chart);
        AxisGeometry.adkk(chart);
        double crossDistance;
        if (chart.bldl().bskq())
        {
            crossDistance = chart.bldl().bskw() - chart.bldl().bskm();
        }
        else
        {
            crossDistance = chart.bldl().bskm() - chart.bldl().bsla();
        }
        int crossOffset = (int)(crossDistance / (chart.bldl().bskw() - chart.bldl().bsla()) * chart.bldp().alqv());
        LineDrawer.uof(context, ends[0].X, ends[0].Y, ends[0].X, ends[0].Y - (float)chart.bldp().alqx(), (LineStyle)axis.GetStyles());
        if (crossOffset > 0)
        {
            LineDrawer.uof(context, ends[0].X + (float)crossOffset, ends[0].Y, ends[0].X + (float)crossOffset, ends[0].Y - (float)chart.bldp().alqx(), (LineStyle)axis.GetStyles());
        }
        if (axis.bslb() == LabelPosition.NextToAxis)
        {
            ends[0].X += crossOffset;
        }
        ArrayList values = axis.bshk;
        float left = 0f;
        float scale = axis.GetSortState().GetScaleFactor2();
        float halfHeight = axis.bshp / 2f;
        TextAlignment horizontalAlignment = TextAlignment.Right;
        // Here the label box width is bsho, and each box is centred vertically on its point with
        // half of bshp above and half below.
        left = ends[0].X - axis.bsho - scale;
        StyleFontColor font = axis.GetSortState();
        ArrayList items = axis.GetContainer().bldj().bqao();
        int maximum = (int)axis.bskw();
        int minimum = (int)axis.bsla();
        AxisScale axisScale = axis.bskk();
        // units counts the date units from minimum to maximum inclusively, and the plot height
        // alqx() is split evenly among them.
        int units = AxisRenderer.DateDifference(axisScale, maximum, minimum, axis.GetContainer().ztr()) + 1;
        float unitHeight = format.alqx() / (float)units;
        axis.bsjx(values.Count);
        for (int index = 0; index < values.Count; index++)
        {
            // Each value is read back through its text form. int.Parse throws a FormatException if
            // that text is not a whole number.
            int value = int.Parse(axis.bshk[index].ToString());
            // For example, alqx() 300 and 6 units give 50 px per unit. A value 2 units after the
            // minimum is centred 2 × 50 + 25 = 125 px from the start.
            int unitIndex = AxisRenderer.DateDifference(axisScale, value, minimum, axis.GetContainer().ztr());
            float offset = unitHeight * (float)unitIndex;
            offset += unitHeight / 2f;
            float y;
            if (axis.bskq())
            {
                y = (float)(ends[0].Y - chart.bldp().alqx() + offset);
            }
            else
            {
                y = (float)(ends[0].Y - offset);
            }
            if (axis.bslb() != LabelPosition.None && index % axis.bslc() == 0 && index < axis.bshk.Count)
            {
                string text = string.Empty;
                Color color = font.GetFontColor();
                text = AxisRenderer.FormatAxisValue(axis, value);
                color = CellRenderer.GetColorForValue(value, font.GetDisplayText(), color);
                // When the font is enabled and bldj().bqag is true, the category items are
                // searched for one whose abdv() converts to the same index. The first match's
                // format and link flag replace the default text and colour. With no match, the
                // FormatAxisValue text stays.
                if (font.GetIsEnabled() && chart.bldj().bqag)
                {
                    string itemFormat = string.Empty;
                    bool linked = false;
                    foreach (CategoryItem item in items)
                    {
                        int itemIndex;
                        if (ChartAxisLayout.TryConvertToIndex(item.abdv(), chart.ztr(), out itemIndex) && itemIndex == Convert.ToInt32(value))
                        {
                            itemFormat = item.abdx();
                            linked = item.abdw();
                            text = CellRenderer.FormatValue(axis.GetContainer().zuf(), value, itemFormat, linked, chart.ztr());
                            color = CellRenderer.GetColorForValue(value, itemFormat, color);
                            break;
                        }
                    }
                }
                axis.bshl[index] = text;
                // y is the label's centre, so the box's top is moved up by halfHeight.
                RectangleF bounds = new RectangleF(left, y - halfHeight, axis.bsho, axis.bshp);
                AxisRenderer.DrawAlignedString(context, Rectangle.Round(bounds), text, font.GetRotationAngle(), font.GetDrawingFont(), color, horizontalAlignment, TextAlignment.Center);
            }
        }
        // crossOffset is passed on so that the ticks can also be drawn at the crossing line.
        AxisRenderer.DrawGridLines(context, crossOffset, axis);
    }

    /// <summary>
    /// Draws the ticks of a vertical category axis along the line at ends[0].X, one interval per
    /// category. When crossOffset is positive, it draws the same ticks again on the crossing line.
    /// Inside strokes go right and Outside strokes go left in every case.
    /// </summary>
    static void DrawStepHatching(RenderContext context, SheetComponentSet axis, int crossOffset, int count)
    {
        ChartContext2 chart = axis.GetContainer();
        DefaultShapeFormat format = chart.bldp();
        if (axis.bskt() == TickMarkType2.None && axis.bskx() == TickMarkType2.None || !axis.GetStyles().bgxr())
        {
            return;
        }
        PointF[] ends = AxisGeometry.adki(chart);
        while (true)
        {
            bool majorRight = false;
            bool majorLeft = false;
            // Both tick sets are read up front, since each pass below draws the two together.
            switch (axis.bskt())
            {
                case TickMarkType2.Inside:
                    {
                        majorRight = true;
                        break;
                    }
                case TickMarkType2.Outside:
                    {
                        majorLeft = true;
                        break;
                    }
                case TickMarkType2.Cross:
                    {
                        majorRight = true;
                        majorLeft = true;
                        break;
                    }
            }
            bool minorRight = false;
            bool minorLeft = false;
            switch (axis.bskx())
            {
                case TickMarkType2.Inside:
                    {
                        minorRight = true;
                        break;
                    }
                case TickMarkType2.Outside:
                    {
                        minorLeft = true;
                        break;
                    }
                case TickMarkType2.Cross:
                    {
                        minorRight = true;
                        minorLeft = true;
                        break;
                    }
            }
            PointF start;
            PointF end;
            // Without bskq() the walk goes from the bottom of the axis up by alqx(). With it, the
            // walk goes from the top down, so step changes sign.
            if (axis.bskq())
            {
                start = new PointF(ends[0].X, ends[0].Y - format.alqx());
                end = new PointF(ends[0].X, ends[0].Y);
            }
            else
            {
                start = new PointF(ends[0].X, ends[0].Y);
                end = new PointF(ends[0].X, ends[0].Y - format.alqx());
            }
            // For example, a bottom at 400, alqx() 300 and count 3 give step = -100. With bsle() =
            // 1, ticks fall at 400, 300, 200 and 100.
            float step = (end.Y - start.Y) / (float)count;
            float x = start.X;
            float y = start.Y;
            while ((start.Y <= y && y <= end.Y) || (start.Y >= y && y >= end.Y) || Math.Round((double)y) == Math.Round((double)start.Y) || Math.Round((double)y) == Math.Round((double)end.Y))
            {
                if ((start.Y <= y && y <= end.Y) || (start.Y >= y && y >= end.Y) || Math.Round((double)y) == Math.Round((double)start.Y) || Math.Round((double)y) == Math.Round((double)end.Y))
                {
                    if (majorRight)
                    {
                        LineDrawer.uof(context, x, y, x + (float)axis.bsll(), y, (LineStyle)axis.GetStyles());
                    }
                    if (majorLeft)
                    {
                        LineDrawer.uof(context, x - (float)axis.bsll(), y, x, y, (LineStyle)axis.GetStyles());
                    }
                }
                // Each second-set mark sits half a spacing behind the current tick. In the example
                // these are 450, which is outside the axis and skipped, then 350, 250 and 150.
                float minorY = y - (float)axis.bsle() * step / 2f;
                if ((start.Y <= minorY && minorY <= end.Y) || (start.Y >= minorY && minorY >= end.Y) || Math.Round((double)minorY) == Math.Round((double)start.Y) || Math.Round((double)minorY) == Math.Round((double)end.Y))
                {
                    if (minorRight)
                    {
                        LineDrawer.uof(context, x, minorY, x + (float)axis.bsll(), minorY, (LineStyle)axis.GetStyles());
                    }
                    if (minorLeft)
                    {
                        LineDrawer.uof(context, x - (float)axis.bsll(), minorY, x, minorY, (LineStyle)axis.GetStyles());
                    }
                }
                y += (float)axis.bsle() * step;
            }
            // When one spacing is greater than the signed span, one more midpoint behind the final
            // y is tried. In the upward example, -100 > -300 holds and the midpoint 50 falls
            // outside, so nothing is added.
            if ((float)axis.bsle() * step > end.Y - start.Y)
            {
                float lastMinorY = y - (float)axis.bsle() * step / 2f;
                if ((start.Y <= lastMinorY && lastMinorY <= end.Y) || (start.Y >= lastMinorY && lastMinorY >= end.Y) || Math.Round((double)lastMinorY) == Math.Round((double)start.Y) || Math.Round((double)lastMinorY) == Math.Round((double)end.Y))
                {
                    if (minorRight)
                    {
                        LineDrawer.uof(context, x, lastMinorY, x + (float)axis.bsll(), lastMinorY, (LineStyle)axis.GetStyles());
                    }
                    if (minorLeft)
                    {
                        LineDrawer.uof(context, x - (float)axis.bsll(), lastMinorY, x, lastMinorY, (LineStyle)axis.GetStyles());
                    }
                }
            }
            // A positive crossOffset gives one more pass with the X moved to the crossing line.
            // Clearing it makes that pass the last.
            if (crossOffset <= 0)
            {
                break;
            }
            ends[0].X += (float)crossOffset;
            crossOffset = 0;
        }
    }
}
