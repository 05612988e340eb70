/*
 * Lays out and paints stacked series inside a plot rectangle: stacked columns through
 * LayoutColumns, and stacked lines through LayoutSeriesColumns, which passes date x axes on to
 * LayoutStackedColumns. Each layout takes the primary or secondary axis pair from the series' axis
 * group and finds the pixel y of the value-zero baseline (lastY) from the y axis span
 * bskw()-bsla(). It places each point by adding the values of the series below it in the same
 * stack, and may hand an error bar position to DataLabel4.vfx. Every layout returns an ArrayList
 * of object[] anchors that start with the series index, the point index, the geometry and the x
 * axis. Columns are chained by DrawConnectorLine, which carries the previous bar in a ref
 * ArrayList. The line layouts collect one point list per series, then make a second pass per
 * category for high-low lines and up-down bars, and draw markers last.
 */
using System;
using System.Collections;
using System.Drawing;

internal partial struct ArcRenderer
{
    /// <summary>
    /// Joins the previous bar to the current one; both are given as two-element lists holding a
    /// RectangleF and a bool isUp. A line is drawn only when both lists are non-empty and
    /// series.aqgk() is true. Afterwards lastPoint is replaced by xy unless xy is empty.
    /// </summary>
    private static void DrawConnectorLine(RenderContext canvas, ChartSeries series, ref ArrayList lastPoint, ArrayList xy)
    {
        if (lastPoint.Count > 0 && xy.Count > 0 && series.aqgk())
        {
            RectangleF rect = (RectangleF)lastPoint[0];
            bool isUp = (bool)lastPoint[1];

            RectangleF rect2 = (RectangleF)xy[0];
            bool isUp2 = (bool)xy[1];
            PointF xy1, xy2;
            // If the earlier bar lies left of the current one, the line runs from its right edge
            // to the current bar's left edge; otherwise the sides swap. Within each side, isUp
            // picks the top corner for a bar above the baseline and the bottom corner for a bar
            // below it, so the line joins the outer ends of the bars.
            if (rect.X < rect2.X)
            {
                if (isUp)
                {
                    xy1 = new PointF(rect.Right, rect.Top);
                }
                else
                {
                    xy1 = new PointF(rect.Right, rect.Bottom);
                }
                if (isUp2)
                {
                    xy2 = new PointF(rect2.Left, rect2.Top);
                }
                else
                {
                    xy2 = new PointF(rect2.Left, rect2.Bottom);
                }
            }
            else
            {
                if (isUp)
                {
                    xy1 = new PointF(rect.Left, rect.Top);
                }
                else
                {
                    xy1 = new PointF(rect.Left, rect.Bottom);
                }
                if (isUp2)
                {
                    xy2 = new PointF(rect2.Right, rect2.Top);
                }
                else
                {
                    xy2 = new PointF(rect2.Right, rect2.Bottom);
                }
            }
            LineDrawer.DrawLine(canvas, xy1, xy2, series.aqgl());
        }

        // An empty xy leaves lastPoint unchanged, so a bar that was not drawn does not break the
        // chain. For example, if bars 0 and 2 are drawn and bar 1 is clipped away, the next
        // connector runs from bar 0 to bar 2.
        if (xy.Count > 0)
        {
            lastPoint = xy;
        }
    }

    /// <summary>
    /// Lays out and draws the stacked columns of the series, returns the label anchors.
    /// </summary>
    private static ArrayList LayoutColumns(RenderContext canvas, ChartSeries series, System.Drawing.Rectangle area)
    {
        SheetComponentSet xAsix;
        SheetComponentSet yAsix;
        float lastY; //y coordinate of x axis.
        ChartContext2 chart = series.GetOwner();
        AxisGroup axisGroup = series.aqgv();
        ChartType2 chartType = ChartType2.ColumnStacked;
        SeriesCollection2 pa = chart.GetMeter();
        int seriesCount;
        ArrayList seriesGroupList;
        int i;

        // GetBarGap() and GetOpacity() are percentages; dividing by 100 gives the fractions used
        // to size each column, for example 50 becomes 0.5.
        float overlapRatio = series.GetBarGap() / 100f;
        float gapRatio = series.GetOpacity() / 100f;

        // The primary group uses GetButtonA/GetSlider as x/y axes and bqao() for the point values,
        // and the secondary group uses GetButtonB/GetTrackB and bqap(). seriesCount comes from
        // bqam for ColumnStacked on that group and sets how many column widths share one slot.
        if (axisGroup == AxisGroup.Primary)
        {
            xAsix = chart.GetButtonA();
            yAsix = chart.GetSlider();
            seriesCount = pa.bqam(AxisGroup.Primary, chartType);
            seriesGroupList = ChartAxisLayout.anmq(chart.GetMeter().bqao(), series.GetOwner().ztr());
        }
        else
        {
            xAsix = chart.GetButtonB();
            yAsix = chart.GetTrackB();
            seriesCount = pa.bqam(AxisGroup.Secondary, chartType);
            seriesGroupList = ChartAxisLayout.anmq(chart.GetMeter().bqap(), series.GetOwner().ztr());
        }

        lastY = 0;
        // lastY is the baseline: it lies bskw()/(bskw()-bsla()) of the area height below area.Top,
        // or above area.Bottom when yAsix.bskq() is set. For example, with bsla() -50, bskw() 150,
        // Top 0 and Height 400, lastY = 150/200*400 = 300.
        if (!yAsix.bskq())
        {
            lastY = (float)area.Top + (System.Single)yAsix.bskw() / (System.Single)(yAsix.bskw() - yAsix.bsla()) * area.Height;
        }
        else
        {
            lastY = (float)area.Bottom - (System.Single)yAsix.bskw() / (System.Single)(yAsix.bskw() - yAsix.bsla()) * area.Height;
        }

        ArrayList ret = new ArrayList();
        int pointCount = seriesGroupList.Count;
        AxisScale scale = xAsix.bskk();
        int minIndex = (int)xAsix.bsla();
        int maxIndex = (int)xAsix.bskw();

        int k = 0;
        // k is the number of slots across the width: the DateDifference from minIndex to maxIndex,
        // plus one when xAsix.bski() or chart.zsx() holds, and otherwise at least 1, so that
        // columnWidth never divides by zero.
        if (xAsix.bski() || chart.zsx())
        {
            k = AxisRenderer.DateDifference(scale, maxIndex, minIndex, series.GetOwner().ztr()) + 1;
        }
        else
        {
            k = AxisRenderer.DateDifference(scale, maxIndex, minIndex, series.GetOwner().ztr());
            if (k == 0) k = 1;
        }

        // For example, 400 px over k = 8 gives a 50 px slot.
        double columnWidth = (double)area.Width / (double)k;
        ArrayList lastPoint = new ArrayList();
        for (i = 0; i < pointCount; i++)
        {
            ChartBuilder bar = series.GetAxisSetting().ItemAt(i);
            // x is one column's width: the slot is split into seriesCount columns less the
            // overlapped parts, plus one gap. For example, with columnWidth 100, seriesCount 2,
            // overlap 0.5 and gap 1.5, the divisor is 2-0.5+1.5 = 3, so x = 33.3, y = 16.7 and gap
            // = 50. Two columns then span 33.3+16.7 = 50, and the gap fills the other 50.
            float x = (float)(columnWidth / (seriesCount - overlapRatio * (seriesCount - 1) + gapRatio));
            float y = x * overlapRatio;
            float gap = x * gapRatio;

            // The point's value is parsed from its string form, snapped to the start of its scale
            // unit and counted in units from minIndex. ss is that many slot widths, the slot's
            // offset from the area edge.
            int index = int.Parse(seriesGroupList[i].ToString());
            index = AxisRenderer.StartOfDateUnit(scale, index, series.GetOwner().ztr());
            int count = AxisRenderer.DateDifference(scale, index, minIndex, series.GetOwner().ztr());

            float ss = (float)(columnWidth * count);
            // Without bski()/zsx(), ss moves back half a slot, so the column group is centred on
            // the point's position instead of starting at it.
            if (!xAsix.bski() && !chart.zsx())
            {
                ss -= (float)(columnWidth / 2.0);
            }

            float anchorX = 0;
            // On a reversed x axis (bskq()) the column is measured from the right edge, and its
            // own width is subtracted so that anchorX stays its left side. The 1f terms move it
            // one pixel inward from either edge.
            if (xAsix.bskq())
            {
                anchorX = area.X + area.Width - ss - gap / 2f - x - 1f;
            }
            else
            {
                anchorX = area.X + ss + gap / 2f + 1f;
            }

            IList chartGroupList = pa.bqan(axisGroup, chartType);

            //position of the series in its stack.
            int stackIndex = pa.bqam(series, axisGroup, chartType);
            // If the series is not found (-1), the method returns at once with the anchors
            // collected so far; no later bars or connectors are drawn.
            if (stackIndex == -1)
            {
                return ret;
            }
            int catIndex = series.GetIndex();

            // Each higher stack position moves the column by x - y, one width less the overlap: to
            // the left on a reversed axis, otherwise to the right. With the numbers above,
            // stackIndex 1 moves it 16.7 px.
            if (xAsix.bskq())
            {
                anchorX -= stackIndex * (x - y);
            }
            else
            {
                anchorX += stackIndex * (x - y);
            }

            ArrayList lines = new ArrayList();
            if (bar != null)
            {
                double value1 = bar.bcio();
                // sum starts with this value and adds the same point of each lower series in the
                // stack that has the same sign. A non-negative value adds only positive values; a
                // negative value adds only zero or negative ones. Positive and negative stacks
                // therefore grow apart from the baseline. For example, with values 3, -2 and 5 at
                // positions 0, 1 and 2, position 2 gets 5+3 = 8. Null items are skipped.
                double sum = value1;
                if (value1 >= 0)
                {
                    for (int m = 0; m < stackIndex; m++)
                    {
                        ChartBuilder bar2 = ((ChartSeries)chartGroupList[m]).GetAxisSetting().ItemAt(i);
                        if (bar2 == null) continue;

                        double value2 = bar2.bcio();
                        if (value2 > 0)
                        {
                            sum += value2;
                        }
                    }
                }
                else
                {
                    for (int m = 0; m < stackIndex; m++)
                    {
                        ChartBuilder bar2 = ((ChartSeries)chartGroupList[m]).GetAxisSetting().ItemAt(i);
                        if (bar2 == null) continue;

                        double value2 = bar2.bcio();
                        if (value2 <= 0)
                        {
                            sum += value2;
                        }
                    }
                }

                // height is this value alone in pixels, and top is the whole stack up to and
                // including it, both scaled by area.Height/(bskw()-bsla()). For example, with a
                // span of 200 and 400 px, 5 gives 10 px and a sum of 8 gives 16 px.
                float height = (float)(Math.Abs(value1) / (yAsix.bskw() - yAsix.bsla()) * area.Height);
                float top = (float)(Math.Abs(sum) / (yAsix.bskw() - yAsix.bsla()) * area.Height);

                // A zero-height bar is not painted, but it can still produce an anchor and a
                // connector point below.
                bool r_flag = false;
                if (height == 0)
                {
                    r_flag = true;
                }

                DataLabel4 errorBar = series.GetPrimaryLine();
                // Error bars are handled unless vgc() is Alignment.Right. The lengths depend on
                // vgf(): Fixed uses vgb() both ways, Percentage uses vgb() percent of this value,
                // and Custom passes the i-th entries of vgd()/vge() through vfx. Custom gives 0
                // when a list has no entry i.
                if (errorBar != null && errorBar.vgc() != Alignment.Right)
                {
                    // The error bar point starts mid-column on the baseline and is moved to the
                    // stack's outer end further down.
                    PointF xy = new PointF(anchorX + x / 2f, lastY);
                    double plus = 0;
                    double minus = 0;
                    float height1 = 0;
                    float height2 = 0;
                    if (errorBar != null)
                    {
                        switch (errorBar.vgf())
                        {
                            case LabelValueMode.Fixed:
                                plus = errorBar.vgb();
                                minus = plus;
                                break;
                            case LabelValueMode.Percentage:
                                plus = errorBar.vgb() * value1 / 100;
                                minus = plus;
                                break;
                            case LabelValueMode.Custom:
                                plus = errorBar.vgd().Count > i
                                    ? errorBar.vfx(errorBar.vgd()[i])
                                    : 0;
                                minus = errorBar.vge().Count > i
                                    ? errorBar.vfx(errorBar.vge()[i])
                                    : 0;
                                break;
                        }
                        // The plus and minus amounts are turned into pixels with the same span
                        // ratio as the bar height.
                        height1 = (float)plus / (float)(yAsix.bskw() - yAsix.bsla()) * area.Height;
                        height2 = (float)minus / (float)(yAsix.bskw() - yAsix.bsla()) * area.Height;

                        // The point moves top pixels from the baseline: up for a non-negative
                        // value and down for a negative one on a normal axis, reversed when
                        // yAsix.bskq() is set.
                        if (!yAsix.bskq())
                        {
                            if (value1 < 0)
                            {
                                xy.Y += top;
                            }
                            else
                            {
                                xy.Y -= top;
                            }
                        }
                        else if (value1 < 0)
                        {
                            xy.Y -= top;
                        }
                        else
                        {
                            xy.Y += top;
                        }
                    }
                    errorBar.vfx(xy, height1, height2);
                }

                //must reset y coordinate after error bar processed.
                if (!yAsix.bskq())
                {
                    // top now becomes the rectangle's upper y. For a positive value on a normal
                    // axis that is lastY - top. A negative bar hangs below the baseline, so its
                    // upper edge is lastY + top - height, the end of the previous negative stack.
                    // For example, with lastY 300, top 16 and height 10, a positive bar starts at
                    // 284 and a negative one at 306. The branches swap when yAsix.bskq() is set.
                    if (value1 < 0)
                    {
                        top = lastY + top - height;
                    }
                    else
                    {
                        top = lastY - top;
                    }
                }
                else if (value1 < 0)
                {
                    top = lastY - top;
                }
                else
                {
                    top = lastY + top - height;
                }

                if (bar.GetLayout().bgxr())
                {
                    //Little differences, to remove surround effect.
                    height--;
                }

                // The rectangle gets one extra pixel of height. rect2 keeps the unclipped copy, so
                // the isUp test below sees the bar's true position after clipping.
                System.Drawing.RectangleF rect = new System.Drawing.RectangleF(anchorX, top, x, height + 1f);
                RectangleF rect2 = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);

                // Vertical clipping: a bar above area.Y is cut at the top, and a bar whose bottom
                // passes area.Bottom by more than one pixel is shortened to it.
                if (rect.Y < area.Y)
                {
                    rect.Height -= area.Y - rect.Y;
                    rect.Y = area.Y;
                }
                if (rect.Bottom > area.Bottom + 1)
                {
                    rect.Height -= rect.Bottom - area.Bottom;
                }

                // A bar wholly left or right of the area gives no drawing, anchor or connector
                // point. A bar partly outside is cut at the edge it crosses.
                if (rect.Right >= area.X && rect.Left <= area.Right)
                {
                    if (rect.X < area.X)
                    {
                        rect.Width -= area.X - rect.X;
                        rect.X = area.X;
                    }
                    else if (rect.Right > area.Right)
                    {
                        rect.Width -= rect.Right - area.Right;
                    }

                    // Slivers are dropped: the visible width plus one must be at least a third of
                    // x - 1. For example, x = 33 needs a width of at least 9.67.
                    if (rect.Width + 1f >= (x - 1f) / 3f)
                    {
                        if (!r_flag)
                        {
                            // The face comes from the chart layer picked by series.aqhm(), indexed
                            // by this series' GetIndex().
                            DrawBar(canvas, bar, rect, chart.GetLayer(series.aqhm()).aols(catIndex), lastY, yAsix);
                        }

                        object[] obj;
                        bool isUp;
                        // isUp is true when the unclipped bar's midpoint is above the baseline. A
                        // bar at or below the baseline counts as down, except for a zero value,
                        // which is down only when yAsix.bskq() is set.
                        if (rect2.Y + rect2.Height / 2.0f < lastY)
                        {
                            isUp = true;
                        }
                        else
                        {
                            if (value1 != 0)
                            {
                                isUp = false;
                            }
                            else
                            {
                                if (yAsix.bskq())
                                {
                                    isUp = false;
                                }
                                else
                                {
                                    isUp = true;
                                }
                            }
                        }
                        // The anchor layout is {series index, point index, clipped rect, xAsix,
                        // isUp}. It is added only when bar.bcib() is false, while the connector
                        // point is recorded whatever bcib() gives.
                        obj = new object[] { catIndex, i, rect, xAsix, isUp };
                        if (!bar.bcib())
                            ret.Add(obj);

                        if (series.aqgk())
                        {
                            lines.Add(rect);
                            lines.Add(isUp);
                        }
                    }
                }
            }
            // This runs for every point, even a null or clipped one. lines is then empty, so no
            // connector is drawn and lastPoint stays unchanged.
            DrawConnectorLine(canvas, series, ref lastPoint, lines);
        }
        return ret;
    }

    /// <summary>
    /// Lays out and draws the stacked line series on a category axis, returns the label anchors.
    /// </summary>
    internal static ArrayList LayoutSeriesColumns(RenderContext canvas, ChartSeries series, System.Drawing.Rectangle area, float dropLineY, int categoryCount)
    {
        int cat, j, i;
        SheetComponentSet xAsix;
        SheetComponentSet yAsix;
        IList chartGroupList;

        float lastY;  //y coordinate of x axis.
        ChartContext2 chart;
        SeriesCollection2 pa;

        ArrayList ret = new ArrayList();
        chart = series.GetOwner();
        // Both bqam lookups below take this type array, so LineStacked and LineStackedMarkers
        // series on the same axis group share one stack.
        ChartType2[] chartTypes = new ChartType2[] { ChartType2.LineStacked, ChartType2.LineStackedMarkers };
        AxisGroup axisGroup = series.aqgv();

        if (axisGroup == AxisGroup.Primary)
        {
            xAsix = chart.GetButtonA();
            yAsix = chart.GetSlider();
        }
        else
        {
            xAsix = chart.GetButtonB();
            yAsix = chart.GetTrackB();
        }

        // A date x axis is laid out by date differences in LayoutStackedColumns, which does not
        // take categoryCount.
        if (xAsix.bskl() == AxisKind.Date)
        {
            return LayoutStackedColumns(canvas, series, area, dropLineY);
        }

        lastY = 0;
        if (!yAsix.bskq())
        {
            lastY = (float)area.Top + (System.Single)yAsix.bskw() / (System.Single)(yAsix.bskw() - yAsix.bsla()) * area.Height;
        }
        else
        {
            lastY = (float)area.Bottom - (System.Single)yAsix.bskw() / (System.Single)(yAsix.bskw() - yAsix.bsla()) * area.Height;
        }

        pa = chart.GetMeter();
        // Here seriesCount is the size of the whole collection. It only decides which series index
        // counts as the last one for the up-down bars.
        int seriesCount = pa.Count;
        float gapRatio = series.GetOpacity() / 100f;

        double axisMin = yAsix.bsla();
        double axisMax = yAsix.bskw();
        bool hasDropLines = series.aqfw();
        LineStyle zcolor = series.aqfz();
        LineStyle yColor = series.aqgb();
        DiagramElement leftFace = series.GetMarkerStyle2();
        DiagramElement downFace = series.GetOutlineStyle();

        int catCount = categoryCount;
        // When xAsix.bshz is set, the category count comes from xAsix.bskw() instead of the
        // argument. cat is the number of intervals: catCount with bski()/zsx(), otherwise catCount
        // - 1, where 0 becomes 1. For example, 5 categories over 400 px without bski() give cat 4
        // and eSpace 100.
        if (xAsix.bshz)
        {
            catCount = (int)xAsix.bskw();
        }
        cat = 0;
        if (xAsix.bski() || chart.zsx())
        {
            cat = catCount;
        }
        else
        {
            cat = catCount - 1;
            if (cat == 0) cat = 1;
        }
        double eSpace = (double)area.Width / (double)cat;

        // yTemps gets one point list per processed series in chartGroupList order. points holds
        // only this series' points, for marker drawing.
        ArrayList yTemps = new ArrayList();
        ArrayList points = new ArrayList();

        chartGroupList = pa.bqam(axisGroup, chartTypes);
        for (j = 0; j < chartGroupList.Count; j++)
        {
            ChartSeries other = (ChartSeries)chartGroupList[j];
            // With chart.zuh() only this series is processed. Otherwise the other stacked series
            // are processed only when series.aqfy() or aqfx() holds, because only the high-low and
            // up-down pass uses their points.
            if (!chart.zuh() || other.Equals(series))
            {
                if (series.aqfy() || series.aqfx() || other.Equals(series))
                {
                    int stackIndex = pa.bqam(other, axisGroup, chartTypes);
                    int catIndex = other.GetIndex();
                    ArrayList xOutXs = new ArrayList();
                    IndexList indexes = new IndexList();
                    EntryCollection9 bars = other.GetAxisSetting();
                    for (i = 0; i < categoryCount; i++)
                    {
                        ChartBuilder bar2 = bars.ItemAt(i);
                        if (bar2 != null)
                        {
                            // Point x is i intervals plus one pixel, half an interval more with
                            // bski()/zsx(), and mirrored from the right edge on a reversed axis.
                            // For example, with eSpace 100, i = 2 and area.X 50, x = 251.
                            double x = (float)eSpace * i + 1f;
                            if (xAsix.bski() || chart.zsx())
                            {
                                x += (float)(eSpace / 2d);
                            }
                            if (xAsix.bskq())
                            {
                                x = area.X + area.Width - x;
                            }
                            else
                            {
                                x = area.X + x;
                            }

                            double value0 = bar2.bcio();
                            // Unlike the column layout, both branches add every lower series'
                            // value whatever its sign, so the point sits on the running total. For
                            // example, with 3, -2 and 5, the third point is placed at 6.
                            double sum = value0;
                            if (value0 >= 0)
                            {
                                for (int k = 0; k < stackIndex; k++)
                                {
                                    ChartBuilder bar3 = ((ChartSeries)chartGroupList[k]).GetAxisSetting().ItemAt(i);
                                    if (bar3 != null)
                                    {
                                        double value1 = bar3.bcio();
                                        sum += value1;
                                    }
                                }
                            }
                            else
                            {
                                for (int k = 0; k < stackIndex; k++)
                                {
                                    ChartBuilder bar3 = ((ChartSeries)chartGroupList[k]).GetAxisSetting().ItemAt(i);
                                    if (bar3 != null)
                                    {
                                        double value1 = bar3.bcio();
                                        sum += value1;
                                    }
                                }
                            }

                            // y is the pixel distance of the total from the baseline. The sign of
                            // sum, not of value0, chooses the direction further down.
                            float y = (float)(Math.Abs(sum) / (yAsix.bskw() - yAsix.bsla()) * area.Height);

                            DataLabel4 errors = series.GetPrimaryLine();
                            // Error lengths are found only for points where bcib() is false, with
                            // the same three modes as for columns. The percentage uses this
                            // point's own value0, not the total. Only the series being drawn
                            // passes its point to vfx; the other series only supply positions.
                            if (errors != null && errors.vgc() != Alignment.Right)
                            {
                                PointF xy = new PointF((float)x, lastY);
                                double plus = 0;
                                double minus = 0;
                                float width = 0;
                                float width0 = 0;
                                if (errors != null && !bar2.bcib())
                                {
                                    switch (errors.vgf())
                                    {
                                        case LabelValueMode.Fixed:
                                            plus = errors.vgb();
                                            minus = plus;
                                            break;
                                        case LabelValueMode.Percentage:
                                            plus = errors.vgb() * value0 / 100d;
                                            minus = plus;
                                            break;
                                        case LabelValueMode.Custom:
                                            plus = errors.vgd().Count > i ? errors.vfx(errors.vgd()[i]) : 0d;
                                            minus = errors.vge().Count > i ? errors.vfx(errors.vge()[i]) : 0d;
                                            break;
                                    }
                                    width = (float)plus / (float)(yAsix.bskw() - yAsix.bsla()) * area.Height;
                                    width0 = (float)minus / (float)(yAsix.bskw() - yAsix.bsla()) * area.Height;

                                    //draw error bar line
                                    if (!yAsix.bskq())
                                    {
                                        if (sum < 0)
                                        {
                                            xy.Y += y;
                                        }
                                        else
                                        {
                                            xy.Y -= y;
                                        }
                                    }
                                    else if (sum < 0)
                                    {
                                        xy.Y -= y;
                                    }
                                    else
                                    {
                                        xy.Y += y;
                                    }
                                }
                                if (other.Equals(series) && !bar2.bcib())
                                {
                                    errors.vfx(xy, width, width0);
                                }
                            }

                            // Pixel y is lastY - y for a non-negative total on a normal axis and
                            // lastY + y for a negative one, swapped when yAsix.bskq() is set. For
                            // example, lastY 300 and y 12 with sum 6 give 288.
                            if (!yAsix.bskq())
                            {
                                if (sum < 0)
                                {
                                    y = lastY + y;
                                }
                                else
                                {
                                    y = lastY - y;
                                }
                            }
                            else if (sum < 0)
                            {
                                y = lastY - y;
                            }
                            else
                            {
                                y = lastY + y;
                            }

                            // Every category adds exactly one entry to xOutXs and to indexes, null
                            // for a missing item, so list position equals category index; the
                            // second pass reads them by i.
                            PointF anchorPoint = new PointF((float)x, y);
                            xOutXs.Add(anchorPoint);
                            indexes.Add(i);
                            if (other.Equals(series))
                            {
                                if (hasDropLines)
                                {
                                    // Drop lines run from the point straight to dropLineY in the
                                    // aqfz() style, and only for this series.
                                    LineDrawer.DrawLine(canvas, (float)x, y, (float)x, dropLineY, zcolor);
                                }
                                points.Add(anchorPoint);
                                // A label anchor {series index, i, point, xAsix} is returned only
                                // when bcib() is false and IsValueInRange accepts the item against
                                // bskw() and bsla().
                                if (!bar2.bcib() && IsValueInRange(bar2, axisMax, axisMin))
                                {
                                    object[] pointDatas = new object[] { catIndex, i, anchorPoint, xAsix };
                                    ret.Add(pointDatas);
                                }
                            }
                        }
                        else
                        {
                            xOutXs.Add(null);
                            indexes.Add(i);
                            if (other.Equals(series))
                            {
                                points.Add(null);
                            }
                        }
                    }
                    // Only the series being drawn gets its connecting line. The pen from
                    // CreatePen(aqev()) is disposed right after DrawSeriesLine.
                    if (other.Equals(series))
                    {
                        LinePen pen = LineDrawer.CreatePen(other.aqev());
                        DrawSeriesLine(canvas, other, xOutXs, indexes, pen, area);
                        pen.Dispose();
                    }
                    yTemps.Add(xOutXs);
                }
            }
        }
        // Second pass, per category. Across the collected series, last tracks the largest pixel y
        // and last2 the smallest once two points exist (outLast), and last3 the x of the latest
        // point. An entry is skipped when its item has bcie() or bciz() set, or when the stored
        // point is null.
        for (i = 0; i < categoryCount; i++)
        {
            bool hasLast = false;
            bool outLast = false;
            float last = 0;
            float last2 = 0;
            float last3 = 0;

            bool catTrunk = false;
            bool lastTrunk = false;
            float lastR = 0;
            float lastR2 = 0;

            for (j = 0; j < yTemps.Count; j++)
            {
                ArrayList pointOutYs = (ArrayList)yTemps[j];
                ChartBuilder bar2 = ((ChartSeries)chartGroupList[j]).GetAxisSetting().ItemAt(i);
                if (bar2 == null || !bar2.bcie() && !bar2.bciz())
                {
                    if (pointOutYs.Count > i && pointOutYs[i] != null)
                    {
                        PointF rf = (PointF)pointOutYs[i];
                        last3 = rf.X;
                        if (!hasLast)
                        {
                            last = rf.Y;
                            hasLast = true;
                        }
                        else if (!outLast)
                        {
                            // For example, with y values 280, 250 and 310: the first sets last =
                            // 280, the second gives last2 = 250, and the third raises last to 310,
                            // so the high-low line spans 250 to 310.
                            if (last < rf.Y)
                            {
                                last2 = last;
                                last = rf.Y;
                                outLast = true;
                            }
                            else
                            {
                                last2 = rf.Y;
                                outLast = true;
                            }
                        }
                        else
                        {
                            if (last < rf.Y)
                            {
                                last = rf.Y;
                            }
                            if (last2 > rf.Y)
                            {
                                last2 = rf.Y;
                            }
                        }

                        // trunk.
                        if (j == 0)
                        {
                            // lastR takes the point of the first collected list and lastR2 the
                            // point of list index seriesCount - 1; an up-down bar needs both.
                            lastR = rf.Y;
                            catTrunk = true;
                        }
                        else if (j == seriesCount - 1)
                        {
                            lastR2 = rf.Y;
                            lastTrunk = true;
                        }
                    }
                }
            }

            //draw high-low line
            if (series.aqfx() && hasLast && outLast && ClipLabelToBounds(yAsix.bsll(), area, ref last3, ref last, ref last3, ref last2))
            {
                // The vertical high-low line at last3, in the aqgb() style, is drawn only when
                // aqfx() holds, at least two points exist and ClipLabelToBounds, given
                // yAsix.bsll() and the area, returns true; that call may adjust the ends through
                // ref.
                LineDrawer.DrawLine(canvas, last3, last, last3, last2, yColor);
            }

            //draw up-down bar.
            if (series.aqfy() && catTrunk && lastTrunk)
            {
                // The bar width is eSpace divided by 1 + gapRatio and truncated to int. For
                // example, eSpace 100 and gapRatio 1.5 give 40. The bar is centred on last3 and
                // spans lastR to lastR2.
                int fn = (int)(eSpace / (1f + gapRatio));
                System.Drawing.RectangleF bounds = default(RectangleF);
                // When the first series' pixel y is not below the last one's, the bar uses
                // downFace (GetOutlineStyle); otherwise it uses leftFace (GetMarkerStyle2).
                if (lastR <= lastR2)
                {
                    bounds.Width = fn;
                    bounds.Height = lastR2 - lastR;
                    bounds.X = last3 - bounds.Width / 2f;
                    bounds.Y = lastR;
                    DrawUpDownBar(canvas, downFace, bounds);
                }
                else
                {
                    bounds.Width = fn;
                    bounds.Height = lastR - lastR2;
                    bounds.X = last3 - bounds.Width / 2f;
                    bounds.Y = lastR2;
                    DrawUpDownBar(canvas, leftFace, bounds);
                }
            }
        }
        // Markers are drawn after the lines, drop lines and bars, so they are painted over them.
        DrawPointMarkers(canvas, series, points, area);

        return ret;
    }

    //draw stacked lines on a date axis
    private static ArrayList LayoutStackedColumns(RenderContext canvas, ChartSeries series, System.Drawing.Rectangle area, float dropLineY)
    {
        int i, j, cat;
        SheetComponentSet xAsix;
        SheetComponentSet yAsix;
        SeriesCollection2 pa;
        float lastY;  //y coordinate of x axis
        ChartContext2 chart;
        ArrayList xOutXs;
        ArrayList seriesGroupList;
        IList chartGroupList;
        ArrayList rets = new ArrayList();

        chart = series.GetOwner();
        ChartType2[] chartTypes = new ChartType2[] { ChartType2.LineStacked, ChartType2.LineStackedMarkers };
        AxisGroup axisGroup = series.aqgv();
        pa = chart.GetMeter();
        int seriesCount = pa.Count;
        float gapRatio = series.GetOpacity() / 100f;

        if (axisGroup == AxisGroup.Primary)
        {
            xAsix = chart.GetButtonA();
            yAsix = chart.GetSlider();
            // seriesGroupList, built by anmq from bqao() or bqap(), holds one date value per
            // point. pointCount is its length, so points are walked by this list, not by a
            // category count.
            seriesGroupList = ChartAxisLayout.anmq(chart.GetMeter().bqao(), series.GetOwner().ztr());
        }
        else
        {
            xAsix = chart.GetButtonB();
            yAsix = chart.GetTrackB();
            seriesGroupList = ChartAxisLayout.anmq(chart.GetMeter().bqap(), series.GetOwner().ztr());
        }

        lastY = 0;
        if (!yAsix.bskq())
        {
            lastY = (float)area.Top + (System.Single)yAsix.bskw() / (System.Single)(yAsix.bskw() - yAsix.bsla()) * area.Height;
        }
        else
        {
            lastY = (float)area.Bottom - (System.Single)yAsix.bskw() / (System.Single)(yAsix.bskw() - yAsix.bsla()) * area.Height;
        }

        double axisMin = yAsix.bsla();
        double axisMax = yAsix.bskw();
        bool hasDropLines = series.aqfw();
        LineStyle zcolor = series.aqfz();
        LineStyle yColor = series.aqgb();
        DiagramElement leftFace = series.GetMarkerStyle2();
        DiagramElement downFace = series.GetOutlineStyle();
        int pointCount = seriesGroupList.Count;
        AxisScale scale = xAsix.bskk();
        int minIndex = (int)xAsix.bsla();
        int maxIndex = (int)xAsix.bskw();
        cat = 0;
        // cat counts date-unit slots between minIndex and maxIndex, plus one with bski()/zsx(),
        // otherwise at least 1. eSpace is one unit's pixel width.
        if (xAsix.bski() || chart.zsx())
        {
            cat = AxisRenderer.DateDifference(scale, maxIndex, minIndex, series.GetOwner().ztr()) + 1;
        }
        else
        {
            cat = AxisRenderer.DateDifference(scale, maxIndex, minIndex, series.GetOwner().ztr());
            if (cat == 0) cat = 1;
        }
        double eSpace = (double)area.Width / (double)cat;
        float catX = 0;
        ArrayList yTemps = new ArrayList();
        ArrayList xs = new ArrayList();

        chartGroupList = pa.bqam(axisGroup, chartTypes);
        for (j = 0; j < chartGroupList.Count; j++)
        {
            ChartSeries other = (ChartSeries)chartGroupList[j];
            if (!chart.zuh() || other.Equals(series))
            {
                if (series.aqfy() || series.aqfx() || other.Equals(series))
                {
                    int stackIndex = pa.bqam(other, axisGroup, chartTypes);
                    int catIndex = other.GetIndex();
                    xOutXs = new ArrayList();
                    //in series 'j' store each category's point index.
                    IndexList bpsl = new IndexList();
                    for (i = 0; i < pointCount; i++)
                    {
                        ChartBuilder bar2 = other.GetAxisSetting().ItemAt(i);
                        if (bar2 != null)
                        {
                            // The point's date is snapped to the start of its unit and counted
                            // from minIndex. For example, a difference of 3 with eSpace 40 gives
                            // xg = 120, plus 20 more with bski()/zsx().
                            int count3 = int.Parse(seriesGroupList[i].ToString());
                            count3 = AxisRenderer.StartOfDateUnit(scale, count3, series.GetOwner().ztr());
                            int resultIndex = AxisRenderer.DateDifference(scale, count3, minIndex, series.GetOwner().ztr());
                            float xg = (float)(eSpace * resultIndex);
                            // catX is the pixel width of the step from count3 to the date that
                            // AddDateUnits gives with bskk(), bskv() and bsku(). It is set again
                            // for each point, so the up-down bars use the value from the last
                            // point laid out.
                            catX = (float)(eSpace * AxisRenderer.DateDifference(scale, AxisRenderer.AddDateUnits(xAsix.bskk(), xAsix.bskv(), (int)xAsix.bsku(), count3, series.GetOwner().ztr()), count3, series.GetOwner().ztr()));
                            if (xAsix.bski() || chart.zsx())
                            {
                                xg += (float)(eSpace / 2d);
                            }
                            float anchorX = 0;
                            if (xAsix.bskq())
                            {
                                anchorX = area.X + area.Width - xg;
                            }
                            else
                            {
                                anchorX = area.X + xg;
                            }

                            double value0 = bar2.bcio();
                            double sum = value0;
                            // The stack total is built as in the category layout: every lower
                            // series' value at point i is added whatever its sign.
                            if (value0 >= 0)
                            {
                                for (int k = 0; k < stackIndex; k++)
                                {
                                    ChartBuilder tar3 = ((ChartSeries)chartGroupList[k]).GetAxisSetting().ItemAt(i);
                                    if (tar3 != null)
                                    {
                                        double value1 = tar3.bcio();
                                        sum += value1;
                                    }
                                }
                            }
                            else
                            {
                                for (int k = 0; k < stackIndex; k++)
                                {
                                    ChartBuilder tar3 = ((ChartSeries)chartGroupList[k]).GetAxisSetting().ItemAt(i);
                                    if (tar3 != null)
                                    {
                                        double value1 = tar3.bcio();
                                        sum += value1;
                                    }
                                }
                            }

                            float y = (float)(Math.Abs(sum) / (yAsix.bskw() - yAsix.bsla()) * area.Height);
                            DataLabel4 errorBar = series.GetPrimaryLine();
                            if (errorBar != null && errorBar.vgc() != Alignment.Right)
                            {
                                PointF xy = new PointF(anchorX, lastY);
                                double plus = 0;
                                double minus = 0;
                                float width = 0;
                                float width1 = 0;
                                // Error lengths use the same three modes and pixel scaling as
                                // above; only the drawn series' points reach vfx.
                                if (errorBar != null && !bar2.bcib())
                                {
                                    switch (errorBar.vgf())
                                    {
                                        case LabelValueMode.Fixed:
                                            plus = errorBar.vgb();
                                            minus = plus;
                                            break;
                                        case LabelValueMode.Percentage:
                                            plus = errorBar.vgb() * value0 / 100d;
                                            minus = plus;
                                            break;
                                        case LabelValueMode.Custom:
                                            plus = errorBar.vgd().Count > i ? errorBar.vfx(errorBar.vgd()[i]) : 0d;
                                            minus = errorBar.vge().Count > i ? errorBar.vfx(errorBar.vge()[i]) : 0d;
                                            break;
                                    }
                                    width = (float)plus / (float)(yAsix.bskw() - yAsix.bsla()) * area.Height;
                                    width1 = (float)minus / (float)(yAsix.bskw() - yAsix.bsla()) * area.Height;

                                    if (!yAsix.bskq())
                                    {
                                        if (sum < 0)
                                        {
                                            xy.Y += y;
                                        }
                                        else
                                        {
                                            xy.Y -= y;
                                        }
                                    }
                                    else if (sum < 0)
                                    {
                                        xy.Y -= y;
                                    }
                                    else
                                    {
                                        xy.Y += y;
                                    }
                                }
                                if (other.Equals(series) && !bar2.bcib())
                                {
                                    errorBar.vfx(xy, width, width1);
                                }
                            }

                            // Pixel y follows the same sign and bskq() rules as the category
                            // layout.
                            if (!yAsix.bskq())
                            {
                                if (sum < 0)
                                    y = lastY + y;
                                else
                                    y = lastY - y;
                            }
                            else if (sum < 0)
                            {
                                y = lastY - y;
                            }
                            else
                            {
                                y = lastY + y;
                            }

                            PointF anchorPoint = new PointF(anchorX, y);
                            // InsertPointOrdered puts the point into xOutXs and its index i into
                            // bpsl, given xAsix.bskq(). Missing items below go to the front on a
                            // reversed axis and to the end otherwise.
                            GeometryHelpers.InsertPointOrdered(anchorPoint, xOutXs, bpsl, i, xAsix.bskq());
                            if (other.Equals(series))
                            {
                                if (hasDropLines)
                                {
                                    LineDrawer.DrawLine(canvas, anchorX, y, anchorX, dropLineY, zcolor);
                                }
                                // A bcib() point adds null to xs, so it gets no marker, but it
                                // still enters xOutXs for the series line and still gets a drop
                                // line.
                                if (!bar2.bcib())
                                {
                                    xs.Add(anchorPoint);
                                }
                                else
                                {
                                    xs.Add(null);
                                }

                                if (!bar2.bcib() && IsValueInRange(bar2, axisMax, axisMin))
                                {
                                    object[] objs = { catIndex, i, anchorPoint, xAsix };
                                    rets.Add(objs);
                                }
                            }
                        }
                        else
                        {
                            if (xAsix.bskq())
                            {
                                xOutXs.Insert(0, null);
                                bpsl.Insert(0, i);
                            }
                            else
                            {
                                xOutXs.Add(null);
                                bpsl.Add(i);
                            }
                            if (other.Equals(series))
                            {
                                xs.Add(null);
                            }
                        }
                    }
                    if (other.Equals(series))
                    {
                        LinePen aab = LineDrawer.CreatePen(other.aqev());
                        DrawSeriesLine(canvas, other, xOutXs, bpsl, aab, area);
                        aab.Dispose();
                    }
                    yTemps.Add(xOutXs);
                }
            }
        }
        // This pass works like the category version's second pass, but reads xOutXs[i] by point
        // index.
        for (i = 0; i < pointCount; i++)
        {
            bool hasLast = false;
            bool outLast = false;
            float last = 0;
            float last2 = 0;
            float lastCatX2 = 0;
            bool catTrunk = false;
            bool lastTrunk = false;
            float lastR = 0;
            float lastR2 = 0;

            for (j = 0; j < yTemps.Count; j++)
            {
                xOutXs = (ArrayList)yTemps[j];
                ChartBuilder bar2 = ((ChartSeries)chartGroupList[j]).GetAxisSetting().ItemAt(i);
                if (bar2 == null || !bar2.bcie() && !bar2.bciz())
                {
                    if (xOutXs.Count > i && xOutXs[i] != null)
                    {
                        PointF rf = (PointF)xOutXs[i];
                        lastCatX2 = rf.X;
                        if (!hasLast)
                        {
                            last = rf.Y;
                            hasLast = true;
                        }
                        else if (!outLast)
                        {
                            if (last < rf.Y)
                            {
                                last2 = last;
                                last = rf.Y;
                                outLast = true;
                            }
                            else
                            {
                                last2 = rf.Y;
                                outLast = true;
                            }
                        }
                        else
                        {
                            if (last < rf.Y)
                            {
                                last = rf.Y;
                            }
                            if (last2 > rf.Y)
                            {
                                last2 = rf.Y;
                            }
                        }

                        // trunk.
                        if (j == 0)
                        {
                            lastR = rf.Y;
                            catTrunk = true;
                        }
                        else if (j == seriesCount - 1)
                        {
                            lastR2 = rf.Y;
                            lastTrunk = true;
                        }
                    }
                }
            }

            //draw high-low line
            if (series.aqfx() && hasLast && outLast && ClipLabelToBounds(yAsix.bsll(), area, ref lastCatX2, ref last, ref lastCatX2, ref last2))
            {
                LineDrawer.DrawLine(canvas, lastCatX2, last, lastCatX2, last2, yColor);
            }

            //draw up-down bar.
            if (series.aqfy() && catTrunk && lastTrunk)
            {
                // The up-down bar width is catX, the last computed unit width, divided by 1 +
                // gapRatio and truncated to int.
                int fn = (int)(catX / (1f + gapRatio));
                System.Drawing.RectangleF bounds = default(RectangleF);
                if (lastR <= lastR2)
                {
                    bounds.Width = fn;
                    bounds.Height = lastR2 - lastR;
                    bounds.X = lastCatX2 - bounds.Width / 2f;
                    bounds.Y = lastR;
                    DrawUpDownBar(canvas, downFace, bounds);
                }
                else
                {
                    bounds.Width = fn;
                    bounds.Height = lastR - lastR2;
                    bounds.X = lastCatX2 - bounds.Width / 2f;
                    bounds.Y = lastR2;
                    DrawUpDownBar(canvas, leftFace, bounds);
                }
            }
        }
        // The markers for this series' non-null points are drawn last, over everything else this
        // method painted.
        DrawPointMarkers(canvas, series, xs, area);
        return rets;
    }
}
