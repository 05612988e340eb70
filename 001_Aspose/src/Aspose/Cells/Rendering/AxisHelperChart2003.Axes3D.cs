/*
 * Lays out and draws the axes of 3-D charts. CaculateCategoryOrSeriesLabelLayOut3D takes the
 * screen-space end points of the category or series axis and splits that segment into equal slots.
 * It places a label box in each slot and returns the whole-pixel bounding box of all the boxes.
 * RenderCategoryAxis3D repeats the same placement to draw the category labels, then the category
 * ticks and the parent category labels; time-scale axes go to a separate renderer.
 * RenderValueAxis3D draws the vertical value axis up the wall from its floor point, labels each
 * kept scale value, hands each label height to RenderValueAxisMajorTicks, and finally lets
 * RenderValueAxisMinorTicks cover the full wall span. All of them read the wall size and centre,
 * the value axis range and crossing point, and the axis Scales list from the chart.
 */
using System;
using System.Collections;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
    internal partial struct AxisHelperChart2003
    {
        #region calculate the rect of category labels or series labels


        /// <summary>
        /// Returns the union of the tick-label rectangles of the X (category) axis or, for any
        /// other axis type, the series axis, truncated to whole pixels. It returns Rectangle.Empty
        /// when no label gets a rectangle of positive size. maxPointsCount sets the number of
        /// category slots. isDisplayAxisSameAsBar makes the category slots step straight down the
        /// wall instead of along the axis.
        /// </summary>
        internal static Rectangle CaculateCategoryOrSeriesLabelLayOut3D(AbstractGraphics g, AxisRender2003 axis, int maxPointsCount, bool isDisplayAxisSameAsBar)
        {
            // The loop below iterates this shallow copy of the scale list; for the series axis its
            // length is also the slot count.
            ArrayList list = (ArrayList)axis.Scales.Clone();

            ChartRender2003 chart = axis.Chart;
            WallsRender2003 wall = chart.WallsInternal;
            PointF[] pointfs;

            bool isCategory = true;
            // Category labels follow the X axis end points; every other axis type is measured
            // along the series (depth) axis.
            if (axis.AxisType == AxisTypeChart.X)
            {
                pointfs = Chart3DHelperChart2003.GetApexPointsOfXAxis(chart);
            }
            else
            {
                pointfs = Chart3DHelperChart2003.GetApexPointsOfSeriesAxis(chart);
                isCategory = false;
            }

            bool isTimeScale = false;
            if (isCategory && axis.CategoryType == CategoryTypeChart.TimeScale)
            {
                isTimeScale = true;
                // This changes the axis itself, so any later drawing of this axis also labels
                // every time unit.
                axis.IsAutoTickLabelSpacing = false;
                axis.TickLabelSpacing = 1;
            }

            AxisRender2003 va = chart.ValueAxisInternal;
            double maxValue = va.LogMaxValue;
            double minValue = va.LogMinValue;
            double crossValue = va.LogCrossAt;
            bool isCrossAtMin = false;
            // Compares the raw, non-log values; the result only gates label placement at negative
            // elevation.
            if (va.MinValue == va.CrossAt)
            {
                isCrossAtMin = true;
            }

            // Turns the crossing value into its distance from the value where the wall starts: the
            // top of the range when the axis is reversed, the bottom otherwise.
            if (va.IsPlotOrderReversed)
            {
                crossValue = maxValue - crossValue;
            }
            else
            {
                crossValue = crossValue - minValue;
            }

            // Height of the crossing point above the floor, in pixels. For example, min 0, max
            // 100, cross 25, not reversed, wall height 200 gives 25 / 100 * 200 = 50.
            int h = (int)(crossValue / (maxValue - minValue) * chart.WallsInternal.Height);
            // Labels set next to the axis follow the axis line raised to the crossing height;
            // other positions keep the floor edge.
            if (axis.TickLabelPosition == TickLabelPositionTypeChart.NextToAxis)
            {
                pointfs[0].Y -= h;
                pointfs[1].Y -= h;
            }

            SeriesCollectionRender2003 nseries = chart.NSeriesInternal;
            TickLabelsRender2003 labels = axis.TickLabelsInternal;
            ArrayList ls = chart.NSeriesInternal.CategoryLabelsInternal;
            ArrayList[] cs = chart.NSeriesInternal.Categories;
            float negativeOffset = axis.TickLabelsInternal.OffsetPixel;
            // A shown data table forces the between-categories layout, the same as
            // AxisBetweenCategories.
            bool isBetweenCategory = axis.AxisBetweenCategories || chart.IsDataTableShown;

            // count is the number of equal slots the axis is cut into. Between categories, 5
            // points give 5 slots with labels at the slot centres. On tick marks, 5 points give 4
            // intervals with labels on the boundaries.
            int count = 0;
            if (isCategory)
            {
                if (isTimeScale)
                {
                    int max = (int)chart.CategoryAxisInternal.MaxValue;
                    int min = (int)chart.CategoryAxisInternal.MinValue;
                    TimeUnitChart tShow = axis.BaseUnitScale;
                    if (isBetweenCategory)
                    {
                        // Number of base time units between the category minimum and maximum; the
                        // between-categories layout needs one more slot than that.
                        count = GetCountOfbaseUnit(tShow, max, min, axis.Chart.IsDate1904) + 1;
                    }
                    else
                    {
                        count = GetCountOfbaseUnit(tShow, max, min, axis.Chart.IsDate1904);
                        // The floor of 1 keeps the divisions below from dividing by zero when min
                        // equals max.
                        if (count == 0)
                        {
                            count = 1;
                        }
                    }
                }
                else
                {
                    if (isBetweenCategory)
                    {
                        count = maxPointsCount;
                    }
                    else
                    {
                        count = maxPointsCount - 1;
                        // With a single point there are no intervals between ticks, so one slot is
                        // used to keep the step finite.
                        if (count == 0)
                        {
                            count = 1;
                        }
                    }
                }
            }
            else
            {
                // The series axis gets one slot per scale value, whatever the layout mode.
                count = list.Count;
            }

            // Screen step per slot from end point 0 toward end point 1. For example, end points
            // (100,300) and (300,200) with count 4 give a step of (50, -25).
            float unitX = (pointfs[1].X - pointfs[0].X) / (float)count;
            float unitY = (pointfs[1].Y - pointfs[0].Y) / (float)count;
            // In this mode the category slots stack vertically over the wall height, with no
            // horizontal movement.
            if (isCategory && isDisplayAxisSameAsBar)
            {
                unitX = 0;
                unitY = (float)(chart.WallsInternal.Height / count);
            }
            // Despite its name, tan holds the axis slope angle in radians: the arctangent of
            // |dy/dx|, or pi/2 for a vertical segment. For example, dx 200 and dy 100 give about
            // 0.4636 rad, which rounds to 27 degrees.
            double tan = pointfs[1].X == pointfs[0].X ? (double)(Math.PI / 2) : Math.Atan((double)Math.Abs((float)(pointfs[0].Y - pointfs[1].Y) / (pointfs[1].X - pointfs[0].X)));
            int angle = UtilDrawing.ToGeneralInt(tan * 180 / Math.PI);
            bool isVertical = false;   //tick label vertical or horizontal?
            // Axes no steeper than CategoryLabelCriticalAngle get labels centred under each slot,
            // as on a flat axis. Steeper axes get labels pushed sideways off the line.
            if (angle <= CategoryLabelCriticalAngle)
            {
                isVertical = true;
            }

            //铺满scale
            ArrayList rectList = new ArrayList();
            for (int i = 0; i < list.Count; i++)
            {
                int index = i;
                // Reversal mirrors only the index used by the spacing test; the screen position
                // still uses i. So with spacing 2, the labelled slots are counted from the far
                // end.
                if (axis.IsPlotOrderReversed)
                {
                    index = list.Count - 1 - i;
                }

                if (axis.TickLabelPosition != TickLabelPositionTypeChart.None &&
                    index % axis.TickLabelSpacing == 0)
                {
                    RectangleF rect = RectangleF.Empty;
                    // With non-negative elevation, labels go below the axis. With negative
                    // elevation, labels are only placed when the axis is not at the value minimum
                    // and labels sit next to it, and then they go above the line; any other case
                    // leaves rect empty.
                    if (chart.Elevation >= 0)
                    {
                        // The axis is horizontal on screen: each label is centred on its slot and
                        // pushed down by the tick-label offset.
                        if (pointfs[0].Y == pointfs[1].Y)
                        {
                            rect.X = pointfs[0].X + i * unitX + unitX / 2 - axis.TickMarkLabelWidth / 2;
                            rect.Y = pointfs[0].Y + negativeOffset;
                            if (!isBetweenCategory)
                            {
                                // In the on-tick layout each label moves back half a slot, so it
                                // centres on a slot boundary instead of a slot middle.
                                rect.X -= unitX / 2;
                            }

                            rect.Width = axis.TickMarkLabelWidth;
                            rect.Height = axis.TickMarkLabelHeight;
                        }
                        else
                        {
                            //text label render 临界值以上散开写，以下横写	阿拉伯数字从左往右写
                            if (isVertical)
                            {
                                rect.X = pointfs[0].X + i * unitX + unitX / 2 - axis.TickMarkLabelWidth / 2;
                                rect.Y = pointfs[0].Y + i * unitY + unitY / 2;
                                rect.Y += negativeOffset;
                                rect.Width = axis.TickMarkLabelWidth;
                                rect.Height = axis.TickMarkLabelHeight;
                            }
                            else
                            {
                                // Horizontal gap from the slot point to the label's near edge.
                                // Half the label height divided by tan(angle) keeps the label's
                                // mid-height edge off the sloped line, and offset / sin(angle)
                                // turns the perpendicular offset into a horizontal one. For
                                // example, height 20, 45 degrees and offset 5 give 10 + 7.07,
                                // about 17.07.
                                float i2tantithesislegh = (float)((float)axis.TickMarkLabelHeight / 2 / Math.Tan(tan) + negativeOffset / Math.Sin(tan));
                                // The signs of the step show which side of the sloped axis faces
                                // downward. The label either ends the gap to the left of the point
                                // (its width is subtracted) or starts the gap to the right.
                                if (unitX > 0 && unitY > 0)
                                {
                                    rect.X = (float)(pointfs[0].X + i * unitX + unitX / 2 - i2tantithesislegh - axis.TickMarkLabelWidth);
                                }
                                else if (unitX < 0 && unitY > 0)
                                {
                                    rect.X = (float)(pointfs[0].X + i * unitX + unitX / 2 + i2tantithesislegh);
                                }
                                else if (unitX < 0 && unitY < 0)
                                {
                                    rect.X = (float)(pointfs[0].X + i * unitX + unitX / 2 - i2tantithesislegh - axis.TickMarkLabelWidth);
                                }
                                else
                                {
                                    rect.X = (float)(pointfs[0].X + i * unitX + unitX / 2 + i2tantithesislegh);
                                }
                                rect.Y = pointfs[0].Y + i * unitY + unitY / 2 - axis.TickMarkLabelHeight / 2;
                                rect.Width = axis.TickMarkLabelWidth;
                                rect.Height = axis.TickMarkLabelHeight;
                            }

                            // On-tick layout: both coordinates move back half a step along the
                            // slope, to the slot boundary.
                            if (!isBetweenCategory)
                            {
                                rect.X -= unitX / 2;
                                rect.Y -= unitY / 2;
                            }
                        }
                    }
                    else if (chart.Elevation < 0 && !isCrossAtMin && axis.TickLabelPosition == TickLabelPositionTypeChart.NextToAxis)
                    {
                        if (pointfs[0].Y == pointfs[1].Y)
                        {
                            rect.X = pointfs[0].X + i * unitX + unitX / 2 - axis.TickMarkLabelWidth / 2;
                            rect.Y = pointfs[0].Y - axis.TickMarkLabelHeight - negativeOffset;
                            if (!isBetweenCategory)
                            {
                                rect.X -= unitX / 2;
                            }

                            rect.Width = axis.TickMarkLabelWidth;
                            rect.Height = axis.TickMarkLabelHeight;
                        }
                        else
                        {
                            if (isVertical)
                            {
                                rect.X = pointfs[0].X + i * unitX + unitX / 2 - axis.TickMarkLabelWidth / 2;
                                rect.Y = pointfs[0].Y + i * unitY + unitY / 2;
                                rect.Y -= negativeOffset;
                                rect.Y -= axis.TickMarkLabelHeight;
                                rect.Width = axis.TickMarkLabelWidth;
                                rect.Height = axis.TickMarkLabelHeight;
                            }
                            else
                            {
                                // The same horizontal gap as in the upper branch, using the same
                                // height and offset.
                                float i2tantithesislegh = (float)((float)axis.TickMarkLabelHeight / 2 / Math.Tan(tan) + negativeOffset / Math.Sin(tan));
                                if (unitX > 0 && unitY < 0)
                                {
                                    rect.X = (float)(pointfs[0].X + i * unitX + unitX / 2 - i2tantithesislegh - axis.TickMarkLabelWidth);
                                }
                                else if (unitX < 0 && unitY < 0)
                                {
                                    rect.X = (float)(pointfs[0].X + i * unitX + unitX / 2 + i2tantithesislegh);
                                }
                                else if (unitX < 0 && unitY > 0)
                                {
                                    rect.X = (float)(pointfs[0].X + i * unitX + unitX / 2 - i2tantithesislegh - axis.TickMarkLabelWidth);
                                }
                                else
                                {
                                    rect.X = (float)(pointfs[0].X + i * unitX + unitX / 2 + i2tantithesislegh);
                                }
                                rect.Y = pointfs[0].Y + i * unitY + unitY / 2 - axis.TickMarkLabelHeight / 2;
                                rect.Width = axis.TickMarkLabelWidth;
                                rect.Height = axis.TickMarkLabelHeight;
                            }

                            if (!isBetweenCategory)
                            {
                                rect.X -= unitX / 2;
                                rect.Y -= unitY / 2;
                            }
                        }
                    }

                    // Only boxes with positive size count toward the bounds; slots that were
                    // skipped or not placed keep RectangleF.Empty.
                    if (!rect.IsEmpty && rect.Width > 0 && rect.Height > 0)
                    {
                        rectList.Add(rect);
                    }
                }
            }

            // Grows one integer rectangle to cover every label. The int casts truncate, so a
            // fractional right or bottom edge can fall short by under a pixel.
            Rectangle r = Rectangle.Empty;
            for (int i = 0; i < rectList.Count; i++)
            {
                RectangleF f = (RectangleF)rectList[i];
                if (r.IsEmpty)
                {
                    r = new Rectangle((int)f.X, (int)f.Y, (int)f.Width, (int)f.Height);
                }
                else
                {
                    // When it grows to the left, the width gains the amount moved, so the existing
                    // right edge stays where it was.
                    if (f.X < r.X)
                    {
                        r.Width += (int)(r.X - f.X);
                        r.X = (int)f.X;
                    }

                    if (f.Y < r.Y)
                    {
                        r.Height += (int)(r.Y - f.Y);
                        r.Y = (int)f.Y;
                    }

                    // The right and bottom edges are compared after any move left or up, so the
                    // growth is measured against the updated rectangle.
                    if (f.Right > r.Right)
                    {
                        r.Width += (int)(f.Right - r.Right);
                    }

                    if (f.Bottom > r.Bottom)
                    {
                        r.Height += (int)(f.Bottom - r.Bottom);
                    }
                }
            }

            return r;
        }
        #endregion

        #region rendering value axis

        #region Internal Method

        /// <summary>
        /// Draws the vertical value axis line, one formatted label and major tick per kept scale
        /// value, then the minor ticks. Each label string is stored in axis.AxisLabels at its scale
        /// index.
        /// </summary>
        internal static void RenderValueAxis3D(AbstractGraphics g, AxisRender2003 axis)
        {
            // Nothing is drawn, and AxisLabels is left as it was, when the plot area has no size.
            if (axis.Chart.PlotAreaInternal.IsEmptySize())
            {
                return;
            }

            ChartRender2003 chart = axis.Chart;
            ChartTypeChart type = chart.Type;
            WallsRender2003 w = chart.WallsInternal;

            // The axis runs from its floor point straight up the full wall height.
            PointF point = Chart3DHelperChart2003.GetApexPointOfYAxisNearToFloor(chart);
            LineHelperChart2003.RenderLine(g, point.X, point.Y, point.X, point.Y - w.Height, (LineRender)axis.AxisLineInternal);

            TickLabelsRender2003 labels = axis.TickLabelsInternal;


            string format;
            // The number format and culture flag come from the first point of the first series.
            // Without that point, the format is empty, culture is true, and linked formatting is
            // off.
            SeriesRender2003 ss = chart.NSeriesInternal.GetInternalSeries(0);

            ChartPointRender2003 p = ss.PointsInternal.getInternalChartPoint(0);
            format = p != null ? p.YFormat : "";

            bool v = p != null ? p.YValueIsCulture : true;


            bool linkSource = false;
            if (labels.LinkedSource && p != null)
            {
                linkSource = true;
            }

            float x = 0;
            TextAlignmentTypeChart halign = TextAlignmentTypeChart.Right;
            //前
            if (point.X > chart.WallsInternal.xCenter)
            {
                halign = TextAlignmentTypeChart.Left;
                x = point.X;
                x += axis.MajorTickLength;
                x += axis.TextSpan;
            }
            else
            {
                x = point.X - axis.TickMarkLabelWidth;
                x -= axis.MajorTickLength;
                x -= axis.TextSpan;
            }

            ArrayList list = axis.Scales;

            // Logarithmic axes position labels in log space. Scale values are read as already
            // being in that space, and only v2 is converted back for display.
            double maxValue = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MaxValue) : axis.MaxValue;
            double minValue = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MinValue) : axis.MinValue;
            double majorUnit = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MajorUnit) : axis.MajorUnit;

            // Sized to the scale count. Entries for skipped scale values below are never assigned.
            axis.InitAxisLabels(axis.Scales.Count);

            for (int i = 0; i < axis.Scales.Count; i++)
            {
                double v1 = (double)axis.Scales[i];
                double v2 = axis.IsLogarithmic ? UtilDrawing.GetPowerValue(v1) : v1;

                // From index 2 on, each value is checked against the previous one; indices 0 and 1
                // are checked against the next. If the Reduce2Double result for the gap, divided
                // by majorUnit, exceeds minErrorValue, the value gets neither a label nor a major
                // tick.
                if (i - 1 > 0)
                {
                    if ((Math.Abs(UtilDrawing.Reduce2Double(majorUnit, Math.Abs(UtilDrawing.Reduce2Double(v1, Convert.ToDouble(list[i - 1])))))) / majorUnit > minErrorValue)
                    {
                        continue;
                    }
                }
                else if (i + 1 < list.Count)
                {
                    if ((Math.Abs(UtilDrawing.Reduce2Double(majorUnit, Math.Abs(UtilDrawing.Reduce2Double(v1, Convert.ToDouble(list[i + 1])))))) / majorUnit > minErrorValue)
                    {
                        continue;
                    }
                }

                // Distance of the value above the wall bottom. For example, min 0, max 50, value
                // 10 and wall height 200 give 40 px. Not reversed, y is point.Y - 40; reversed, it
                // is measured down from the wall top.
                float y = (float)((v1 - minValue) / (maxValue - minValue) * chart.WallsInternal.Height);

                if (!axis.IsPlotOrderReversed)
                {
                    y = point.Y - y;
                }
                else
                {
                    y = point.Y - w.Height + y;
                }

                if (axis.TickLabelPosition != TickLabelPositionTypeChart.None)
                {
                    // A percent axis divides the value by 100, and "0%" replaces the point format
                    // for this label and all later ones.
                    if (axis.IsPercent)  //数值轴为百分比 百分比显示为“0%”
                    {
                        v2 = v2 / 100;
                        format = "0%";
                    }

                    string s = "";
                    // The display-unit power of ten scales only non-log values.
                    v2 = axis.IsLogarithmic ? v2 : (v2 * Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog()));
                    Color c = labels.FontColor;
                    // A linked source formats with the first point's format and culture. Otherwise
                    // the axis formats the value itself. Either way the format may change the font
                    // colour, for example for negative values.
                    if (linkSource)
                    {
                        s = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, v2, format, v, chart.IsDate1904);
                        c = DataLabelsHelperChart2003.GetFontColor(v2, format, c);
                    }
                    else
                    {
                        s = FormatScale(axis, v2);
                        c = DataLabelsHelperChart2003.GetFontColor(v2, labels.Format, c);
                    }

                    axis.AxisLabels[i] = s;
                    // The label box is centred on the value's height.
                    RectangleF labelRect = new RectangleF(x, y - axis.TickMarkLabelHeight / 2,
                        axis.TickMarkLabelWidth, axis.TickMarkLabelHeight);
                    RenderLabel(g, Rectangle.Round(labelRect), s, labels.Rotation,
                        labels.Font, c, halign, TextAlignmentTypeChart.Center, StringFormat.GenericTypographic);
                }

                //render major ticks
                RenderValueAxisMajorTicks(g, axis, point.X, y);
            }
            //render minor Ticks
            RenderValueAxisMinorTicks(g, axis, point.X, point.Y - w.Height, point.Y);
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Draws one major tick at (x, y), and nothing when ticks are off or the axis line is
        /// hidden. Inside ticks point toward the wall centre and outside ticks point away: on an
        /// axis right of the centre the two meanings swap, because inside normally draws rightward.
        /// Cross draws both.
        /// </summary>
        private static void RenderValueAxisMajorTicks(AbstractGraphics g, AxisRender2003 axis, float x, float y)
        {
            if (axis.MajorTickMark == TickMarkTypeChart.None || !axis.AxisLineInternal.IsVisible) return;

            ChartRender2003 chart = axis.Chart;
            WallsRender2003 w = chart.WallsInternal;

            bool isInside = false;
            bool isOutside = false;
            switch (axis.MajorTickMark)
            {
                case TickMarkTypeChart.Inside:	//前墙上值轴在右，右侧墙上值轴在左
                    isInside = true;
                    if (x > chart.WallsInternal.xCenter)
                    {
                        isInside = false;
                        isOutside = true;
                    }
                    break;
                case TickMarkTypeChart.Outside:
                    isOutside = true;
                    if (x > chart.WallsInternal.xCenter)
                    {
                        isOutside = false;
                        isInside = true;
                    }
                    break;
                case TickMarkTypeChart.Cross:
                    isInside = true;
                    isOutside = true;
                    break;
            }
            if (isInside)
            {
                LineHelperChart2003.RenderLine(g, x, y, x + axis.MajorTickLength, y, (LineRender)axis.AxisLineInternal);
            }
            if (isOutside)
            {
                LineHelperChart2003.RenderLine(g, x - axis.MajorTickLength, y, x, y, (LineRender)axis.AxisLineInternal);
            }
        }

        /// <summary>
        /// Draws minor ticks between y0 (top) and y1 (bottom) with the same inside, outside and
        /// cross rules as the major ticks. Nothing is drawn when minor ticks are off or the axis
        /// line is hidden.
        /// </summary>
        private static void RenderValueAxisMinorTicks(AbstractGraphics g, AxisRender2003 axis, float x, float y0, float y1)
        {
            if (axis.MinorTickMark == TickMarkTypeChart.None || !axis.AxisLineInternal.IsVisible) return;

            ChartRender2003 chart = axis.Chart;
            WallsRender2003 w = chart.WallsInternal;

            bool isInside = false;
            bool isOutside = false;
            switch (axis.MinorTickMark)
            {
                case TickMarkTypeChart.Inside:
                    isInside = true;
                    if (x > chart.WallsInternal.xCenter)
                    {
                        isInside = false;
                        isOutside = true;
                    }
                    break;
                case TickMarkTypeChart.Outside:
                    isOutside = true;
                    if (x > chart.WallsInternal.xCenter)
                    {
                        isOutside = false;
                        isInside = true;
                    }
                    break;
                case TickMarkTypeChart.Cross:
                    isInside = true;
                    isOutside = true;
                    break;
            }

            float y, nextY;
            // Pixel step per minor unit, from the raw, non-log range. For example, min 0, max 10,
            // minor unit 2, y0 100 and y1 300 give 2 / 10 * 200 = 40.
            float yUnit = (float)(axis.MinorUnit / (axis.MaxValue - axis.MinValue) * (y1 - y0));
            // Not reversed, ticks start at the bottom and move up. Reversed, they start at the top
            // and move down.
            if (!axis.IsPlotOrderReversed)
            {
                y = y1;
                yUnit = -yUnit;
            }
            else
            {
                y = y0;
            }
            nextY = y;
            // The first tick is drawn before any range check. Drawing stops once the next position
            // leaves [y0, y1]; the example above draws six ticks, from 300 up to 100.
            do
            {
                if (isInside)
                {
                    LineHelperChart2003.RenderLine(g, x, nextY, x + axis.MinorTickLength, nextY, (LineRender)axis.AxisLineInternal);
                }
                if (isOutside)
                {
                    LineHelperChart2003.RenderLine(g, x - axis.MinorTickLength, nextY, x, nextY, (LineRender)axis.AxisLineInternal);
                }
                nextY = nextY + yUnit;
            } while (y0 <= nextY && nextY <= y1);
        }

        #endregion

        #endregion

        #region rendering category axis
        /// <summary>
        /// Draws the category axis line or lines, one label per category slot, the category ticks,
        /// and parent category labels for multi-level categories. Each label string is stored in
        /// axis.AxisLabels.
        /// </summary>
        internal static void RenderCategoryAxis3D(AbstractGraphics g, AxisRender2003 axis, int maxPointsCount, Rectangle plotAreaRect,
            bool isDisplayAxisSameAsBar)
        {
            if (UtilDrawing.IsEmptySize(plotAreaRect))
            {
                return;
            }

            // A time-scale axis is drawn entirely by RenderTimeCategoryAxis3D.
            if (axis.CategoryType == CategoryTypeChart.TimeScale)
            {
                RenderTimeCategoryAxis3D(g, axis);
                return;
            }

            ChartRender2003 chart = axis.Chart;
            WallsRender2003 w = chart.WallsInternal;

            PointF[] pointfs = Chart3DHelperChart2003.GetApexPointsOfXAxis(chart);
            AxisRender2003 va = chart.ValueAxisInternal;
            double maxValue = va.LogMaxValue;
            double minValue = va.LogMinValue;
            double crossValue = va.LogCrossAt;
            bool isCrossAtMin = false;
            if (va.MinValue == va.CrossAt)
            {
                isCrossAtMin = true;
            }

            if (va.IsPlotOrderReversed)
            {
                crossValue = maxValue - crossValue;
            }
            else
            {
                crossValue = crossValue - minValue;
            }

            int h = (int)(crossValue / (maxValue - minValue) * chart.WallsInternal.Height);
            // When the value axis crosses above the floor, the axis line is drawn at the crossing
            // height. The floor line is drawn only at non-negative elevation, so a negative
            // elevation crossing at the floor draws no line here.
            if (h != 0)
            {
                LineHelperChart2003.RenderLine(g, pointfs[0].X, pointfs[0].Y - h, pointfs[1].X, pointfs[1].Y - h, (LineRender)axis.AxisLineInternal);
            }


            if (chart.Elevation >= 0)
            {
                LineHelperChart2003.RenderLine(g, pointfs[0].X, pointfs[0].Y, pointfs[1].X, pointfs[1].Y, (LineRender)axis.AxisLineInternal);
            }

            // From here on, the end points stand for the raised axis when labels sit next to it;
            // the later parent-label y also uses them.
            if (axis.TickLabelPosition == TickLabelPositionTypeChart.NextToAxis)
            {
                pointfs[0].Y -= h;
                pointfs[1].Y -= h;
            }

            SeriesCollectionRender2003 nseries = chart.NSeriesInternal;
            TickLabelsRender2003 labels = axis.TickLabelsInternal;
            ArrayList ls = chart.NSeriesInternal.CategoryLabelsInternal;
            ArrayList[] cs = chart.NSeriesInternal.Categories;
            float negativeOffset = axis.TickLabelsInternal.OffsetPixel;
            bool isBetweenCategory = axis.AxisBetweenCategories || chart.IsDataTableShown;

            // Same slot count rule as the layout method: between categories one slot per point,
            // otherwise intervals, with a floor of 1.
            int count;
            if (isBetweenCategory)
            {
                count = maxPointsCount;
            }
            else
            {
                count = maxPointsCount - 1;
                if (count == 0)
                {
                    count = 1;
                }
            }

            // Slope angle in radians, compared in degrees with CategoryLabelCriticalAngle exactly
            // as in the layout method.
            double tan = pointfs[1].X == pointfs[0].X ? (double)(Math.PI / 2) : Math.Atan((double)Math.Abs((float)(pointfs[0].Y - pointfs[1].Y) / (pointfs[1].X - pointfs[0].X)));
            int angle = UtilDrawing.ToGeneralInt(tan * 180 / Math.PI);
            bool isVertical = false;   //tick label vertical or horizontal?
            if (angle <= CategoryLabelCriticalAngle)
            {
                isVertical = true;
            }

            float unitX = (pointfs[1].X - pointfs[0].X) / (float)count;
            float unitY = (pointfs[1].Y - pointfs[0].Y) / (float)count;
            TextAlignmentTypeChart halign = TextAlignmentTypeChart.Center;
            TextAlignmentTypeChart valign = TextAlignmentTypeChart.Center;
            //铺满scale
            axis.InitAxisLabels(maxPointsCount);
            for (int i = 0; i < maxPointsCount; i++)
            {
                int index = i;
                if (axis.IsPlotOrderReversed)
                {
                    index = maxPointsCount - 1 - i;
                }

                string str = "";    //scale string
                Color c = labels.FontColor;
                // By default the text and colour come from the axis format. A linked source with
                // category labels uses that label's source format and culture instead, falling
                // back to an empty format past the end of the label list.
                if (index < axis.Scales.Count)
                {
                    str = FormatScale(axis, axis.Scales[index]);
                    c = DataLabelsHelperChart2003.GetFontColor(axis.Scales[index], labels.Format, c);
                    if (labels.LinkedSource && ls.Count > 0)
                    {
                        string format = "";
                        bool iscul = false;
                        format = index < ls.Count ? ((CategoryLabelRender2003)ls[index]).SourceFormat : "";
                        iscul = index < ls.Count ? ((CategoryLabelRender2003)ls[index]).IsCulture : false;
                        str = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, axis.Scales[index], format, iscul, chart.IsDate1904);
                        c = DataLabelsHelperChart2003.GetFontColor(axis.Scales[index], format, c);
                    }
                }
                axis.AxisLabels[i] = str;

                if (axis.TickLabelPosition != TickLabelPositionTypeChart.None &&
                    index % axis.TickLabelSpacing == 0)
                {
                    RectangleF rect = RectangleF.Empty;
                    // Alignment is reset for each label because the placement branches below
                    // override it.
                    halign = TextAlignmentTypeChart.Center;
                    valign = TextAlignmentTypeChart.Center;
                    if (chart.Elevation >= 0)
                    {
                        if (pointfs[0].Y == pointfs[1].Y)
                        {
                            // Same geometry as the layout method but with first-row metrics.
                            // Labels here hang from the top of their box.
                            rect.X = pointfs[0].X + i * unitX + unitX / 2 - axis.TickMarkLabelWidthOfFirstRow / 2;
                            rect.Y = pointfs[0].Y + negativeOffset;
                            valign = TextAlignmentTypeChart.Top;
                            if (!isBetweenCategory)
                            {
                                rect.X -= unitX / 2;
                            }

                            rect.Width = axis.TickMarkLabelWidthOfFirstRow;
                            rect.Height = axis.TickMarkLabelHeightOfFirstRow;
                        }
                        else
                        {
                            //text label render 临界值以上散开写，以下横写	阿拉伯数字从左往右写
                            if (isVertical)
                            {
                                rect.X = pointfs[0].X + i * unitX + unitX / 2 - axis.TickMarkLabelWidthOfFirstRow / 2;
                                rect.Y = pointfs[0].Y + i * unitY + unitY / 2;
                                rect.Y += negativeOffset;
                                valign = TextAlignmentTypeChart.Top;
                                rect.Width = axis.TickMarkLabelWidthOfFirstRow;
                                rect.Height = axis.TickMarkLabelHeightOfFirstRow;
                            }
                            else
                            {
                                // Sideways gap off the sloped axis, as in the layout method.
                                // Labels ending left of the point are right-aligned and labels
                                // starting right of it are left-aligned, so the text sits against
                                // the axis.
                                float i2tantithesislegh = (float)((float)axis.TickMarkLabelHeightOfFirstRow / 2 / Math.Tan(tan) + negativeOffset / Math.Sin(tan));
                                if (unitX > 0 && unitY > 0)
                                {
                                    rect.X = (float)(pointfs[0].X + i * unitX + unitX / 2 - i2tantithesislegh - axis.TickMarkLabelWidthOfFirstRow);
                                    halign = TextAlignmentTypeChart.Right;
                                }
                                else if (unitX < 0 && unitY > 0)
                                {
                                    rect.X = (float)(pointfs[0].X + i * unitX + unitX / 2 + i2tantithesislegh);
                                    halign = TextAlignmentTypeChart.Left;
                                }
                                else if (unitX < 0 && unitY < 0)
                                {
                                    rect.X = (float)(pointfs[0].X + i * unitX + unitX / 2 - i2tantithesislegh - axis.TickMarkLabelWidthOfFirstRow);
                                    halign = TextAlignmentTypeChart.Right;
                                }
                                else
                                {
                                    rect.X = (float)(pointfs[0].X + i * unitX + unitX / 2 + i2tantithesislegh);
                                    halign = TextAlignmentTypeChart.Left;
                                }
                                rect.Y = pointfs[0].Y + i * unitY + unitY / 2 - axis.TickMarkLabelHeightOfFirstRow / 2;
                                rect.Width = axis.TickMarkLabelWidthOfFirstRow;
                                rect.Height = axis.TickMarkLabelHeightOfFirstRow;
                            }

                            if (!isBetweenCategory)
                            {
                                rect.X -= unitX / 2;
                                rect.Y -= unitY / 2;
                            }
                        }
                    }
                    else if (chart.Elevation < 0 && !isCrossAtMin && axis.TickLabelPosition == TickLabelPositionTypeChart.NextToAxis)
                    {
                        if (pointfs[0].Y == pointfs[1].Y)
                        {
                            rect.X = pointfs[0].X + i * unitX + unitX / 2 - axis.TickMarkLabelWidthOfFirstRow / 2;
                            rect.Y = pointfs[0].Y - axis.TickMarkLabelHeightOfFirstRow - negativeOffset;
                            if (!isBetweenCategory)
                            {
                                rect.X -= unitX / 2;
                            }

                            rect.Width = axis.TickMarkLabelWidthOfFirstRow;
                            rect.Height = axis.TickMarkLabelHeightOfFirstRow;
                        }
                        else
                        {
                            if (isVertical)
                            {
                                rect.X = pointfs[0].X + i * unitX + unitX / 2 - axis.TickMarkLabelWidthOfFirstRow / 2;
                                rect.Y = pointfs[0].Y + i * unitY + unitY / 2;
                                rect.Y -= negativeOffset;
                                rect.Y -= axis.TickMarkLabelHeightOfFirstRow;
                                // Labels above the axis are anchored to the bottom of their box so
                                // the text stays near the line.
                                valign = TextAlignmentTypeChart.Bottom;
                                rect.Width = axis.TickMarkLabelWidthOfFirstRow;
                                rect.Height = axis.TickMarkLabelHeightOfFirstRow;
                            }
                            else
                            {
                                float i2tantithesislegh = (float)((float)axis.TickMarkLabelHeightOfFirstRow / 2 / Math.Tan(tan) + negativeOffset / Math.Sin(tan));
                                if (unitX > 0 && unitY < 0)
                                {
                                    rect.X = (float)(pointfs[0].X + i * unitX + unitX / 2 - i2tantithesislegh - axis.TickMarkLabelWidthOfFirstRow);
                                    halign = TextAlignmentTypeChart.Right;
                                }
                                else if (unitX < 0 && unitY < 0)
                                {
                                    rect.X = (float)(pointfs[0].X + i * unitX + unitX / 2 + i2tantithesislegh);
                                    halign = TextAlignmentTypeChart.Left;
                                }
                                else if (unitX < 0 && unitY > 0)
                                {
                                    rect.X = (float)(pointfs[0].X + i * unitX + unitX / 2 - i2tantithesislegh - axis.TickMarkLabelWidthOfFirstRow);
                                    halign = TextAlignmentTypeChart.Right;
                                }
                                else
                                {
                                    rect.X = (float)(pointfs[0].X + i * unitX + unitX / 2 + i2tantithesislegh);
                                    halign = TextAlignmentTypeChart.Left;
                                }
                                rect.Y = pointfs[0].Y + i * unitY + unitY / 2 - axis.TickMarkLabelHeightOfFirstRow / 2;
                                rect.Width = axis.TickMarkLabelWidthOfFirstRow;
                                rect.Height = axis.TickMarkLabelHeightOfFirstRow;
                            }

                            if (!isBetweenCategory)
                            {
                                rect.X -= unitX / 2;
                                rect.Y -= unitY / 2;
                            }
                        }
                    }

                    // Boxes that were never placed or have no size are skipped, so those slots
                    // draw nothing even though AxisLabels holds their text.
                    if (!rect.IsEmpty && rect.Width > 0 && rect.Height > 0)
                        RenderLabel(g, Rectangle.Round(rect), str,
                            labels.Rotation, labels.Font, c, halign, valign);
                }
            }
            //渲染 tick
            Render3DCategoryAxisTicks(g, axis, h, maxPointsCount);

            #region category labels are shown in xAxis

            //显示轴标签		是否反转
            bool isAxisReversed = chart.ValueAxisInternal.IsPlotOrderReversed;
            // Parent label rows start from the axis line, which is already raised when labels sit
            // next to the axis.
            float y = pointfs[0].Y;
            valign = TextAlignmentTypeChart.Top;
            // Parent labels need at least one category level, linked category labels and visible
            // tick labels.
            if (cs != null && cs.Length != 0 && ls.Count > 0 &&
                axis.TickLabelPosition != TickLabelPositionTypeChart.None)
            {
                IList el = cs[0];
                CategoryLabelRender2003 startLabel = (CategoryLabelRender2003)el[0];
                // Formats the first label of the first category level with its own source format,
                // then measures it against the plot area size.
                string txt = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, startLabel.LabelValue, startLabel.SourceFormat, startLabel.IsCulture, chart.IsDate1904);

                Size size = TextHelperChart2003.GetTextBorderSize(axis.Chart.Graphics, txt, 0, labels.Font, Aspose.Cells.Internal.Porting.PalDrawingUtil.ToSizeF(plotAreaRect.Size),
                    TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);

                float x;
                // Parent labels start at the axis end that holds the first category: end point 0
                // normally, end point 1 when reversed.
                if (!axis.IsPlotOrderReversed)
                {
                    x = pointfs[0].X;
                }
                else
                {
                    x = pointfs[1].X;
                }

                // Parent rows start below the first label row: the tick-label offset once per
                // category level plus one more, plus one label height.
                float yTick = y + negativeOffset * (cs.Length + 1) + axis.TickMarkLabelHeight;		//parent label上面有tick
                float y2 = y;
                bool isPivotGrand = false;
                // Parent category labels are only drawn when the axis is horizontal on screen.
                if (pointfs[0].Y == pointfs[1].Y)
                {
                    RenderParentCategoryLabel(g, cs, x, yTick, negativeOffset, isPivotGrand,
                        axis, unitX, labels, valign, y2, plotAreaRect, isDisplayAxisSameAsBar);
                }
            }
            #endregion
        }
        #endregion
    }
}
