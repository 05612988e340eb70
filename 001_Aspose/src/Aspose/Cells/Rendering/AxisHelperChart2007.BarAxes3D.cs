/*
 * Draws the axes of 3D bar charts, where bars run horizontally: a horizontal value axis, a
 * vertical category axis (with a separate time-scale path), and the series axis along its own
 * sloping edge. Each public renderer gets wall corner points from Chart3DHelperChart2007 and
 * paints the axis line. It then places one label per scale through FormatScale or
 * DataLabelsHelperChart2007 and RenderLabel, and hands off to a tick routine that fetches the same
 * corner points again. The category renderers also paint a second line where the value axis
 * crosses and pass that pixel offset on, so their tick routines can repeat the ticks on it. Tick
 * loops step a coordinate from one end of the axis and stop once it leaves the span, allowing for
 * rounding at both ends.
 */
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Utility;
using System;
using System.Collections;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
    internal partial struct AxisHelperChart2007
    {
        /// <summary>
        /// Lays out the horizontal value axis of a 3D bar chart. It picks the floor or top wall
        /// edge, paints the line, draws one centered label per kept scale value, stores each
        /// caption in axis.AxisLabels, and finally calls RenderBarValueAxisTicks.
        /// </summary>
        internal static void RenderBarValueAxis3D(AbstractGraphics g,AxisRender2007 axis)
        {
            // An empty plot area gives no wall geometry to place anything on, so nothing is drawn
            // and AxisLabels is left as it was.
            if(axis.Chart.PlotAreaInternal.IsEmptySize())
                return;

            //Get the chart object.
            var chart = axis.Chart;
            var type = chart.Type;
            var walls = chart.WallsInternal;

            //Get two points of x axes.
            PointF[] pointsOfXAxis = Chart3DHelperChart2007.GetApexPointsOfXAxis(chart);
            PointF[] pointsOfAxis = new PointF[2];
            UtilDrawing.InitPointFArray(pointsOfAxis);
            // A TickMarkLabelPosition of 2 takes the far pair of X-axis apex points raised by the
            // wall height, so line and labels run along the top of the walls; any other value uses
            // the near pair at the floor.
            if(axis.TickMarkLabelPosition == 2)
            {
                pointsOfAxis[0].X = pointsOfXAxis[2].X;
                pointsOfAxis[0].Y = pointsOfXAxis[2].Y - walls.Height;
                pointsOfAxis[1].X = pointsOfXAxis[3].X;
                pointsOfAxis[1].Y = pointsOfXAxis[3].Y - walls.Height;
            }
            else
            {
                pointsOfAxis[0].X = pointsOfXAxis[0].X;
                pointsOfAxis[0].Y = pointsOfXAxis[0].Y;
                pointsOfAxis[1].X = pointsOfXAxis[1].X;
                pointsOfAxis[1].Y = pointsOfXAxis[1].Y;
            }

            //Draw Axis Line.
            axis.AxisLineInternal.Paint(pointsOfAxis[0], pointsOfAxis[1]);

            //Draw Axis Labels.
            TickLabelsRender2007 tickLabels = axis.TickLabelsInternal;
            // The number format and culture flag come from the first point of the first series;
            // with no such point the format is empty and culture defaults to true.
            SeriesRender2007 series = chart.NSeriesInternal.GetInternalSeries(0);
            ChartPointRender2007 point = series.PointsInternal.getInternalChartPoint(0);
            string numberFormat = point != null ? point.YFormat : "";
            bool isCulture = point != null ? point.YValueIsCulture : true;
            bool isLinkedToSource = false;
            // Source-linked formatting is used only when there is a point to take the format from.
            if(tickLabels.LinkedSource && point != null)
            {
                isLinkedToSource = true;
            }
            float pixelPositionY = 0f;

            // Labels normally hang below the axis, past the major tick; in the top position the
            // box is placed above the line instead, with its bottom edge one tick length above it.
            pixelPositionY = pointsOfAxis[0].Y + axis.MajorTickLength;
            if(axis.TickMarkLabelPosition == 2)
                pixelPositionY = pointsOfAxis[0].Y - axis.MajorTickLength - axis.TickMarkLabelHeight;

            var spacing = (float)(chart.WallsInternal.Width / (axis.MaxValue - axis.MinValue));
            var scales = axis.Scales;
            // On a logarithmic axis the stored scales are compared in log space, so the bounds and
            // the major unit are converted with GetLogValue first.
            var maxScaleValue = axis.IsLogarithmic ? axis.GetLogValue(axis.MaxValue) : axis.MaxValue;
            var minScaleValue = axis.IsLogarithmic ? axis.GetLogValue(axis.MinValue) : axis.MinValue;
            var majorUnit = axis.IsLogarithmic ? axis.GetLogValue(axis.MajorUnit) : axis.MajorUnit;

            // AxisLabels is sized to the scale count; entries for skipped or unlabelled scales
            // keep whatever InitAxisLabels put there.
            axis.InitAxisLabels(axis.Scales.Count);
            for(int i = 0; i < axis.Scales.Count; i++)
            {
                var scale = (double)axis.Scales[i];
                // On a log axis the label shows the power value of the stored scale, while
                // positioning below keeps using the log value.
                var scaleValue = axis.IsLogarithmic ? axis.GetPowerValue(scale) : scale;
                // A scale is kept only when the absolute UtilDrawing.Reduce2Double result against
                // a neighbour equals the major unit. Index 2 onward checks the previous scale,
                // while indices 0 and 1 check the next one. A scale at index 0 or 1 with no next
                // neighbour is kept.
                if(i - 1 > 0)
                {
                    if(Math.Abs(UtilDrawing.Reduce2Double(scale, Convert.ToDouble(scales[i - 1]))) != majorUnit)
                        continue;
                }
                else if(i + 1 < scales.Count && Math.Abs(UtilDrawing.Reduce2Double(scale, Convert.ToDouble(scales[i + 1]))) != majorUnit)
                    continue;
                // Maps the scale linearly across the wall width. With min 0, max 100, scale 25 and
                // a 400-pixel wall, the offset is 100 pixels from the axis start.
                float pixelPositionX = (float)(((scale - minScaleValue) / (maxScaleValue - minScaleValue)) * chart.WallsInternal.Width);
                // Offsets normally run rightward from the first endpoint; when plot order is
                // reversed they run leftward from the second.
                if(!axis.IsPlotOrderReversed)
                {
                    pixelPositionX = pointsOfAxis[0].X + pixelPositionX;
                }
                else
                {
                    pixelPositionX = pointsOfAxis[1].X - pixelPositionX;
                }
                // When tick labels are off, nothing is drawn for this scale and its AxisLabels
                // entry is not written.
                if(axis.TickLabelPosition != TickLabelPositionTypeChart.None)
                {
                    // Percent axes force a "0%" format. Otherwise a linear value is multiplied by
                    // ten to the display-unit exponent, so an exponent of 3 turns a scale of 2
                    // into 2000 before formatting. Log values are left as they are.
                    if(axis.IsPercent)
                        numberFormat = "0%";
                    else
                        scaleValue = axis.IsLogarithmic ? scaleValue : scaleValue * Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog());
                    string caption = "";
                    Color fontColor = tickLabels.FontColor;
                    // Linked labels use the series point's format and culture; otherwise the axis'
                    // own FormatScale and the tick-label format decide the text and the colour.
                    if(isLinkedToSource)
                    {
                        caption = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, scaleValue, numberFormat, isCulture, chart.IsDate1904);
                        fontColor = DataLabelsHelperChart2007.GetFontColor(scaleValue, numberFormat, fontColor, axis);
                    }
                    else
                    {
                        caption = FormatScale(axis, scaleValue);
                        fontColor = DataLabelsHelperChart2007.GetFontColor(scaleValue, tickLabels.Format, fontColor, axis);
                    }
                    //Draw the tick label.
                    RectangleF rect = new RectangleF(pixelPositionX - axis.TickMarkLabelWidth / 2, pixelPositionY, axis.TickMarkLabelWidth, axis.TickMarkLabelHeight);
                    // The box is TickMarkLabelWidth wide, centered on the scale's x position and
                    // rounded to whole pixels, then drawn horizontally centered and top-aligned.
                    RenderLabel(g, Rectangle.Round(rect), caption, tickLabels.Rotation, tickLabels.CellFont as TextOptions, tickLabels.Font, fontColor, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Top, chart.IsCallByPdf);
                    axis.AxisLabels[i] = caption;
                }
            }//End For ...

            // The tick routine always works from apex points 0 and 1 at the floor and does not
            // look at TickMarkLabelPosition.
            RenderBarValueAxisTicks(g, axis);
        }

        /// <summary>
        /// Draws major and then minor tick marks along the horizontal value axis. Nothing is drawn
        /// when both tick types are None or the axis line is hidden.
        /// </summary>
        static void RenderBarValueAxisTicks(AbstractGraphics g, AxisRender2007 axis)
        {
            var chart = axis.Chart;
            var walls = chart.WallsInternal;
            if(!(axis.MajorTickMark != TickMarkTypeChart.None || axis.MinorTickMark != TickMarkTypeChart.None))
                return;
            if(!axis.AxisLineInternal.IsVisible)
                return;

            //Get two points of x axes.
            PointF[] pointsOfXAxis = Chart3DHelperChart2007.GetApexPointsOfXAxis(chart);

            bool isInside = false, isOutside = false;
            // Inside ticks rise above the axis, outside ticks drop below it, and Cross sets both.
            // None leaves both false, so that loop only advances x.
            switch(axis.MajorTickMark)
            {
                case TickMarkTypeChart.Inside:
                    isInside = true;
                    break;
                case TickMarkTypeChart.Outside:
                    isOutside = true;
                    break;
                case TickMarkTypeChart.Cross:
                    isInside = isOutside = true;
                    break;
            }

            PointF pointMin, pointMax;
            // Ticks always start from the minimum value's end: the left point normally, the right
            // point when reversed.
            if(!axis.IsPlotOrderReversed)
            {
                pointMin = pointsOfXAxis[0];
                pointMax = pointsOfXAxis[1];
            }
            else
            {
                pointMin = pointsOfXAxis[1];
                pointMax = pointsOfXAxis[0];
            }
            // Pixels per value unit, signed, so it is negative when reversed and the same
            // additions walk leftward. With the axis from x 50 to 450 over 0..100 it is 4, and a
            // major unit of 20 puts ticks at 50, 130, 210, 290, 370 and 450.
            float pixelSpacing = (float)((pointMax.X - pointMin.X) / (axis.MaxValue - axis.MinValue));
            float x = pointMin.X;
            float y = pointMin.Y;
            // The loop continues while x lies between the endpoints in either direction, or rounds
            // to the same pixel as an endpoint, so float drift at the last tick does not drop it.
            // The step must be non-zero for the loop to end.
            while((pointMin.X <= x && x <= pointMax.X || pointMin.X >= x && x >= pointMax.X) || (Math.Round(x) == Math.Round(pointMin.X)) || (Math.Round(x) == Math.Round(pointMax.X)))
            {
                if(isInside)
                {
                    axis.AxisLineInternal.Paint(x, y - axis.MajorTickLength, x, y);
                }
                if(isOutside)
                {
                    axis.AxisLineInternal.Paint(x, y, x, y + axis.MajorTickLength);
                }
                // x advances by whole major units from the minimum end, so ticks line up with
                // multiples of MajorUnit above MinValue.
                x += pixelSpacing * (float)axis.MajorUnit;
            }//End While .>.

            // The flags are reset and recomputed from MinorTickMark; minor ticks use the same walk
            // with MinorUnit and MinorTickLength.
            isInside = false; isOutside = false;
            switch(axis.MinorTickMark)
            {
                case TickMarkTypeChart.Inside:
                    isInside = true;
                    break;
                case TickMarkTypeChart.Outside:
                    isOutside = true;
                    break;
                case TickMarkTypeChart.Cross:
                    isInside = isOutside = true;
                    break;
            }
            x = pointMin.X;
            y = pointMin.Y;
            while((pointMin.X <= x && x <= pointMax.X || pointMin.X >= x && x >= pointMax.X) || (Math.Round(x) == Math.Round(pointMin.X)) || (Math.Round(x) == Math.Round(pointMax.X)))
            {
                if(isInside)
                {
                    axis.AxisLineInternal.Paint(x, y - axis.MinorTickLength, x, y);
                }
                if(isOutside)
                {
                    axis.AxisLineInternal.Paint(x, y, x, y + axis.MinorTickLength);
                }
                x += pixelSpacing * (float)axis.MinorUnit;
            }//End While .>.
        }

        /// <summary>
        /// Lays out the vertical category axis of a 3D bar chart. It paints the wall edge and, when
        /// the value axis crosses away from its start, a second vertical line at the crossing. It
        /// then draws one label per category band, the ticks, and any parent-level category labels.
        /// Time-scale axes go to RenderBarTimeCategoryAxis3D instead.
        /// </summary>
        internal static void RenderBarCategoryAxis3D(AbstractGraphics g, AxisRender2007 axis, int maxPointsCount, Rectangle plotAreaRect)
        {
            if(axis.Chart.PlotAreaInternal.IsEmptySize())
                return;
            if(axis.CategoryType == CategoryTypeChart.TimeScale)
            {
                RenderBarTimeCategoryAxis3D(g, axis);
                return;
            }
            var chart = axis.Chart;
            var walls = chart.WallsInternal;

            //Get two points of x axes.
            PointF[] pointsOfXAxis = Chart3DHelperChart2007.GetApexPointsOfXAxis(chart);

            //Get the apex point of y axis nearests to floor.
            PointF pointOfYAxis = Chart3DHelperChart2007.GetApexPointOfYAxisNearToFloor(chart);

            //Draw sibling axis line.
            double tempValue;
            // The crossing distance is measured from MinValue, or from MaxValue when the value
            // axis is reversed, and scaled to the wall width. Min 0, max 100, CrossAt 25 and a
            // 400-pixel wall give 100; the int cast truncates toward zero.
            if(chart.ValueAxisInternal.IsPlotOrderReversed)
            {
                tempValue = (chart.ValueAxisInternal.MaxValue - chart.ValueAxisInternal.CrossAt);
            }
            else
            {
                tempValue = (chart.ValueAxisInternal.CrossAt - chart.ValueAxisInternal.MinValue);
            }
            var offsetPixel = (int)(tempValue / (chart.ValueAxisInternal.MaxValue - chart.ValueAxisInternal.MinValue) * chart.WallsInternal.Width);
            // A zero offset means the crossing lies on the wall edge drawn next, so no second line
            // is painted.
            if(offsetPixel != 0)
            {
                axis.AxisLineInternal.Paint(pointsOfXAxis[0].X + offsetPixel, pointsOfXAxis[0].Y, pointsOfXAxis[0].X + offsetPixel, pointsOfXAxis[0].Y - chart.WallsInternal.Height);
            }

            //Draw X axis Line
            if(chart.Elevation >= 0)
                axis.AxisLineInternal.Paint(pointsOfXAxis[0].X, pointsOfXAxis[0].Y, pointsOfXAxis[0].X, pointsOfXAxis[0].Y - chart.WallsInternal.Height);

            //Calculate the label text distance from axis.
            if(axis.TickLabelPosition == TickLabelPositionTypeChart.NextToAxis)
            {
                // With labels next to the axis, the label anchor moves onto the crossing line;
                // other positions keep labels at the wall edge. Only this local copy of the apex
                // points changes.
                pointsOfXAxis[0].X += offsetPixel;
            }

            //Draw Axis Labels.
            float pixelPositionX = 0f;
            // The gap between labels and axis is the tick-label pixel offset plus both tick
            // lengths, so labels clear either kind of tick.
            float offset = axis.TickLabelsInternal.OffsetPixel;
            if(axis.TickLabelPosition != TickLabelPositionTypeChart.None)
                offset += (axis.MajorTickLength + axis.MinorTickLength);

            // Labels are right-aligned in boxes that end offset pixels short of the axis x, so
            // text grows away from the axis.
            TextAlignmentTypeChart horzAlign = TextAlignmentTypeChart.Right;
            pixelPositionX = pointsOfXAxis[0].X - axis.TickMarkLabelWidthOfFirstRow - offset;
            // The wall height is split into one band per category. With a 300-pixel wall and 3
            // categories the bands are 100 pixels and their centers sit 50, 150 and 250 pixels
            // from the start edge.
            float eachHeight = (chart.WallsInternal.Height / maxPointsCount);
            TickLabelsRender2007 tickLabels = axis.TickLabelsInternal;
            ArrayList categoryLabels = axis.Chart.NSeriesInternal.CategoryLabelsInternal;

            bool isLinkedToSource = false;
            // Source-linked formats are used only when there are category labels to take them
            // from.
            if(tickLabels.LinkedSource && categoryLabels.Count > 0)
            {
                isLinkedToSource = true;
            }

            axis.InitAxisLabels(maxPointsCount);
            for(int i = 0; i < maxPointsCount; i++)
            {
                float pixelPositionY;
                // Band i's center is i bands plus half a band from the start edge. It is measured
                // upward from the floor normally, or downward from the top of the walls when
                // reversed. Half the label height is then removed so the box is centered on that
                // point.
                double tempDistance = i * eachHeight;
                tempDistance += (eachHeight / 2);
                if(axis.IsPlotOrderReversed)
                {
                    pixelPositionY = (float)(pointsOfXAxis[0].Y - chart.WallsInternal.Height + tempDistance) - axis.TickMarkLabelHeightOfFirstRow / 2;
                }
                else
                {
                    pixelPositionY = (float)(pointsOfXAxis[0].Y - tempDistance) - axis.TickMarkLabelHeightOfFirstRow / 2;
                }
                // A label is drawn only every TickLabelSpacing categories, and only where a scale
                // value exists for that index.
                if(axis.TickLabelPosition != TickLabelPositionTypeChart.None
                    && i % axis.TickLabelSpacing == 0
                    && i < (int)axis.Scales.Count)
                {
                    string caption = "";
                    Color fontColor = tickLabels.FontColor;
                    if(!isLinkedToSource)
                    {
                        // Non-linked captions come from the axis' FormatScale, and their colour
                        // from the tick-label format.
                        caption = FormatScale(axis, axis.Scales[i]);
                        fontColor = DataLabelsHelperChart2007.GetFontColor(axis.Scales[i], tickLabels.Format, fontColor, axis);
                    }
                    else
                    {
                        // Each category takes its own source format and culture flag; an index
                        // past the end of the label list falls back to an empty format and no
                        // culture.
                        string numberFormat = "";
                        bool isCulture = false;
                        numberFormat = i < (int)(categoryLabels.Count) ? ((CategoryLabelRender2007)categoryLabels[i]).SourceFormat : "";
                        isCulture = i < (int)(categoryLabels.Count) ? ((CategoryLabelRender2007)categoryLabels[i]).IsCulture : false;
                        caption = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, axis.Scales[i], numberFormat, isCulture, chart.IsDate1904);
                        fontColor = DataLabelsHelperChart2007.GetFontColor(axis.Scales[i], numberFormat, fontColor, axis);
                    }
                    //Draw the tick label.	
                    RectangleF rect = new RectangleF(pixelPositionX, pixelPositionY, axis.TickMarkLabelWidthOfFirstRow, axis.TickMarkLabelHeightOfFirstRow);
                    // The label is drawn right-aligned and vertically centered, and the caption is
                    // saved under the category's index.
                    RenderLabel(g, Rectangle.Round(rect), caption, tickLabels.Rotation, tickLabels.CellFont as TextOptions, tickLabels.Font, fontColor, horzAlign, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
                    axis.AxisLabels[i] = caption;
                }
            }//End For ...

            // offsetPixel is passed on so the tick routine can repeat its ticks on the crossing
            // line.
            Render3DBarCategoryAxisTicks(g, axis, offsetPixel, maxPointsCount);

            bool isPlotOrderReversed = chart.ValueAxisInternal.IsPlotOrderReversed;
            ArrayList[] categories = chart.NSeriesInternal.Categories;
            // Parent-level labels are drawn only when categories exist, category labels are
            // present and tick labels are shown. The first level needs at least one entry, because
            // its first item is read.
            if((categories != null) && (categories.Length > 0) && ((int)(categoryLabels.Count) > 0) && (axis.TickLabelPosition != TickLabelPositionTypeChart.None))
            {
                IList categoryList = categories[0];
                CategoryLabelRender2007 firstCategory = (CategoryLabelRender2007)categoryList[0];
                // The first category is formatted with its own source format and measured with the
                // tick-label font, bounded by the plot-area size.
                string chartFormatedText = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, firstCategory.LabelValue, firstCategory.SourceFormat, firstCategory.IsCulture, chart.IsDate1904);
                Size maxSize = TextHelperChart2007.GetTextBorderSize(axis.Chart.Graphics, chartFormatedText, 0, tickLabels.Font,
                                new SizeF((float)plotAreaRect.Width, (float)plotAreaRect.Height), TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, tickLabels.VertType, chart.IsCallByPdf);
                float pixelPositionXSecond = 0f, pixelPositionYSecond;
                if(!axis.IsPlotOrderReversed)
                {
                    pixelPositionYSecond = pointsOfXAxis[0].Y;
                }
                else
                {
                    pixelPositionYSecond = pointsOfXAxis[0].Y - chart.WallsInternal.Height;
                }
                // Parent labels start further out than the first-level labels: the label offset
                // times the category level count plus one, plus the label width. Their vertical
                // origin is the floor, or the top of the walls when reversed.
                pixelPositionX = pointsOfXAxis[0].X - offset * (categories.Length + 1) - axis.TickMarkLabelWidth;
                pixelPositionXSecond = pointsOfXAxis[0].X;
                bool isX = true;
                RenderBarParentCategoryLabel(g, categories, isX, axis, tickLabels, eachHeight, plotAreaRect,
                                offset, pixelPositionXSecond, pixelPositionX, pixelPositionYSecond);
            }
        }

        /// <summary>
        /// Time-scale version of the category axis. It repeats the axis-line and crossing-line
        /// drawing, but places labels by counts of the base time unit from MinValue rather than by
        /// index, then draws ticks with Render3DBarTimeCategoryAxisTicks. It does not write into
        /// axis.AxisLabels.
        /// </summary>
        static void RenderBarTimeCategoryAxis3D(AbstractGraphics g,AxisRender2007 axis)
        {
            //Get the chart object.
            ChartRender2007 chart = axis.Chart;
            WallsRender2007 walls = chart.WallsInternal;

            //Get two points of x axes.
            PointF[] pointsOfXAxis = Chart3DHelperChart2007.GetApexPointsOfXAxis(chart);

            //Get the apex point of y axis nearests to floor.
            PointF pointOfYAxis = Chart3DHelperChart2007.GetApexPointOfYAxisNearToFloor(chart);

            //Draw sibling axis line.
            double tempValue;
            if(chart.ValueAxisInternal.IsPlotOrderReversed)
            {
                tempValue = (chart.ValueAxisInternal.MaxValue - chart.ValueAxisInternal.CrossAt);
            }
            else
            {
                tempValue = (chart.ValueAxisInternal.CrossAt - chart.ValueAxisInternal.MinValue);
            }
            int offsetPixel = (int)(tempValue / (chart.ValueAxisInternal.MaxValue - chart.ValueAxisInternal.MinValue) * chart.WallsInternal.Width);
            if(offsetPixel != 0)
            {
                axis.AxisLineInternal.Paint(pointsOfXAxis[0].X + offsetPixel, pointsOfXAxis[0].Y, pointsOfXAxis[0].X + offsetPixel, pointsOfXAxis[0].Y - chart.WallsInternal.Height);
            }

            //Draw X axis Line
            if(chart.Elevation >= 0)
                axis.AxisLineInternal.Paint(pointsOfXAxis[0].X, pointsOfXAxis[0].Y, pointsOfXAxis[0].X, pointsOfXAxis[0].Y - chart.WallsInternal.Height);

            //Calculate the label text distance from axis.
            if(axis.TickLabelPosition == TickLabelPositionTypeChart.NextToAxis)
            {
                pointsOfXAxis[0].X += offsetPixel;
            }

            //Get scales of x axis.
            var scales = axis.Scales;
            //Calculate height of each label according to whole height of the chart.
            float pixelPositionX = 0f;
            float offset = axis.TickLabelsInternal.OffsetPixel;
            // Half the label height, used to center each label box vertically on its position.
            float offsetForRotate = axis.TickMarkLabelHeight / 2;
            TextAlignmentTypeChart horzAlign = TextAlignmentTypeChart.Right;
            // Unlike the non-time path, the gap here is only the tick-label offset; tick lengths
            // are not added.
            pixelPositionX = pointsOfXAxis[0].X - axis.TickMarkLabelWidth - offset;

            //Draw Axis Labels.
            TickLabelsRender2007 tickLabels = axis.TickLabelsInternal;
            ArrayList categoryLabels = axis.Chart.NSeriesInternal.CategoryLabelsInternal;

            bool isLinkedToSource = false;
            if(tickLabels.LinkedSource && categoryLabels.Count > 0)
                isLinkedToSource = true;

            // The bounds are truncated to whole numbers before base units are counted between
            // them.
            int maxScaleValue = (int)axis.MaxValue;
            int minScaleValue = (int)axis.MinValue;
            TimeUnitChart baseUnit = axis.BaseUnitScale;
            // One band per base unit in the span, plus one. If GetCountOfbaseUnit gives 6 for the
            // span, there are 7 bands; on a 280-pixel wall each is 40 pixels, and a scale whose
            // count from MinValue is 2 sits 2*40+20 = 100 pixels from the start edge.
            int countOfbaseUnit = GetCountOfbaseUnit(baseUnit, maxScaleValue, minScaleValue, axis.Chart.IsDate1904) + 1;
            float eachHeight = (walls.Height / countOfbaseUnit);
            for(int i = 0; i < scales.Count; i++)
            {
                // Each scale is converted to an int before counting, dropping any fraction.
                int scale = Convert.ToInt32(axis.Scales[i]);
                var countNumber = GetCountOfbaseUnit(baseUnit, scale, minScaleValue, axis.Chart.IsDate1904);
                float scaleHeight = (float)(eachHeight * countNumber);
                scaleHeight += eachHeight / 2;

                float pixelPositionY;
                // The offset runs upward from the floor, or downward from the top of the walls
                // when reversed.
                if(axis.IsPlotOrderReversed)
                {
                    pixelPositionY = (float)(pointsOfXAxis[0].Y - chart.WallsInternal.Height + scaleHeight);
                }
                else
                {
                    pixelPositionY = (float)(pointsOfXAxis[0].Y - scaleHeight);
                }
                if(axis.TickLabelPosition != TickLabelPositionTypeChart.None
                    && i % axis.TickLabelSpacing == 0
                    && i < (int)axis.Scales.Count)
                {
                    string caption = "";
                    Color fontColor = tickLabels.FontColor;
                    if(!isLinkedToSource)
                    {
                        caption = FormatScale(axis, axis.Scales[i]);
                        fontColor = DataLabelsHelperChart2007.GetFontColor(axis.Scales[i], tickLabels.Format, fontColor, axis);
                    }
                    else
                    {
                        // Every linked label uses the first category label's format and culture,
                        // not a per-index one.
                        string numberFormat = "";
                        bool isCulture = false;
                        numberFormat = ((CategoryLabelRender2007)categoryLabels[0]).SourceFormat;
                        isCulture = ((CategoryLabelRender2007)categoryLabels[0]).IsCulture;
                        caption = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, axis.Scales[i], numberFormat, isCulture, chart.IsDate1904);
                        fontColor = DataLabelsHelperChart2007.GetFontColor(axis.Scales[i], numberFormat, fontColor, axis);
                    }
                    //Draw the tick label.
                    RectangleF rect = new RectangleF(pixelPositionX, pixelPositionY - offsetForRotate, axis.TickMarkLabelWidth, axis.TickMarkLabelHeight);

                    // The box is centered vertically on the computed position and right-aligned at
                    // the label offset from the axis.
                    RenderLabel(g, Rectangle.Round(rect), caption, tickLabels.Rotation, tickLabels.CellFont as TextOptions, tickLabels.Font, fontColor, horzAlign, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
                }
            }//End For ...

            // The crossing offset is passed before the axis here, the reverse of
            // Render3DBarCategoryAxisTicks.
            Render3DBarTimeCategoryAxisTicks(g, offsetPixel, axis);
        }

        /// <summary>
        /// Draws category ticks along the vertical wall edge: major ticks at band boundaries and
        /// minor ticks halfway between them. The outer loop runs once at the wall edge and, when
        /// axisHeight is positive, once more shifted by it onto the crossing line.
        /// </summary>
        static void Render3DBarCategoryAxisTicks(AbstractGraphics g, AxisRender2007 axis, int axisHeight, int maxPointsCount)
        {
            //Get the chart object.
            var chart = axis.Chart;
            var walls = chart.WallsInternal;
            if(!(axis.MajorTickMark != TickMarkTypeChart.None || axis.MinorTickMark != TickMarkTypeChart.None))
                return;
            if(!axis.AxisLineInternal.IsVisible)
                return;

            //Get two points of x axes.
            PointF[] pointsOfXAxis = Chart3DHelperChart2007.GetApexPointsOfXAxis(chart);

            // There are at most two passes: the second pass adds axisHeight to the apex x and sets
            // it to zero, so the next check breaks.
            while(true)
            {
                bool isInside = false, isOutside = false;
                // Inside major ticks extend right of the line and outside ones left; minor ticks
                // use the same rule with their own flags.
                switch(axis.MajorTickMark)
                {
                    case TickMarkTypeChart.Inside:
                        isInside = true;
                        break;
                    case TickMarkTypeChart.Outside:
                        isOutside = true;
                        break;
                    case TickMarkTypeChart.Cross:
                        isInside = isOutside = true;
                        break;
                }

                bool isInside1 = false, isOutside1 = false;
                switch(axis.MinorTickMark)
                {
                    case TickMarkTypeChart.Inside:
                        isInside1 = true;
                        break;
                    case TickMarkTypeChart.Outside:
                        isOutside1 = true;
                        break;
                    case TickMarkTypeChart.Cross:
                        isInside1 = isOutside1 = true;
                        break;
                }

                // Ticks walk up from the floor normally, or down from the top of the walls when
                // reversed; x stays on the line throughout a pass.
                PointF pointMin, pointMax;
                //Calculate the start point and end point of vertical lines.
                if(axis.IsPlotOrderReversed)
                {
                    pointMin = new PointF(pointsOfXAxis[0].X, pointsOfXAxis[0].Y - walls.Height);
                    pointMax = new PointF(pointsOfXAxis[0].X, pointsOfXAxis[0].Y);
                }
                else
                {
                    pointMin = new PointF(pointsOfXAxis[0].X, pointsOfXAxis[0].Y);
                    pointMax = new PointF(pointsOfXAxis[0].X, pointsOfXAxis[0].Y - walls.Height);
                }
                //Get the spacing between two lines
                float pixelSpacing;
                // Signed band height, negative when walking up. With a 300-pixel wall and 4
                // categories it is -75.
                pixelSpacing = (pointMax.Y - pointMin.Y) / maxPointsCount;

                float x = pointMin.X;
                float y = pointMin.Y;
                // Uses the same endpoint test as the value axis, applied to y. With
                // TickMarkSpacing 1 and a step of -75, major ticks fall at 0, -75, -150, -225 and
                // -300 from the floor. The step must be non-zero for the walk to end.
                while((pointMin.Y <= y && y <= pointMax.Y || pointMin.Y >= y && y >= pointMax.Y) || (Math.Round(y) == Math.Round(pointMin.Y)) || (Math.Round(y) == Math.Round(pointMax.Y)))
                {
                    if((pointMin.Y <= y && y <= pointMax.Y || pointMin.Y >= y && y >= pointMax.Y) || (Math.Round(y) == Math.Round(pointMin.Y)) || (Math.Round(y) == Math.Round(pointMax.Y)))
                    {
                        if(isInside)
                        {
                            axis.AxisLineInternal.Paint(x, y, x + axis.MajorTickLength, y);
                        }
                        if(isOutside)
                        {
                            axis.AxisLineInternal.Paint(x - axis.MajorTickLength, y, x, y);
                        }
                    }

                    float tempY;
                    // The minor tick sits half a step back from the current y, between this major
                    // tick and the previous one. At the first tick that point lies outside the
                    // axis (37.5 pixels below the floor in the example above) and is skipped.
                    tempY = y - axis.TickMarkSpacing * pixelSpacing / 2f;
                    if((pointMin.Y <= tempY && tempY <= pointMax.Y || pointMin.Y >= tempY && tempY >= pointMax.Y)
                        || (Math.Round(tempY) == Math.Round(pointMin.Y)) || (Math.Round(tempY) == Math.Round(pointMax.Y)))
                    {
                        if(isInside1)
                        {
                            axis.AxisLineInternal.Paint(x, tempY, x + axis.MinorTickLength, tempY);
                        }
                        if(isOutside1)
                        {
                            axis.AxisLineInternal.Paint(x - axis.MinorTickLength, tempY, x, tempY);
                        }
                    }
                    // y advances by TickMarkSpacing bands, so major ticks appear every
                    // TickMarkSpacing categories.
                    y += axis.TickMarkSpacing * pixelSpacing;
                }//End While .>.

                // When the signed step is greater than the signed span, the point half a step back
                // from where y stopped is tested once more and gets a minor tick if it lies on the
                // axis.
                if(axis.TickMarkSpacing * pixelSpacing > (pointMax.Y - pointMin.Y))
                {
                    float tempY = y - axis.TickMarkSpacing * pixelSpacing / 2f;

                    if((pointMin.Y <= tempY && tempY <= pointMax.Y || pointMin.Y >= tempY && tempY >= pointMax.Y)
                        || (Math.Round(tempY) == Math.Round(pointMin.Y)) || (Math.Round(tempY) == Math.Round(pointMax.Y)))
                    {
                        if(isInside1)
                        {
                            axis.AxisLineInternal.Paint(x, tempY, x + axis.MinorTickLength, tempY);
                        }
                        if(isOutside1)
                        {
                            axis.AxisLineInternal.Paint(x - axis.MinorTickLength, tempY, x, tempY);
                        }
                    }
                }
                // A positive crossing offset triggers a second pass on the crossing line; a zero
                // or negative offset ends after the wall-edge pass.
                if(axisHeight > 0)
                {
                    pointsOfXAxis[0].X += axisHeight;
                    axisHeight = 0;
                }
                else
                    break;

            }
        }

        /// <summary>
        /// Time-scale tick drawing for the vertical category axis. Band height comes from base-unit
        /// counts, and each major or minor step is that height times the base units that
        /// GetCountOfbaseUnit finds up to the scale GetNextScale returns for one major or minor
        /// unit. Like the category version, it can make a second pass shifted by a positive
        /// axisHeight.
        /// </summary>
        static void Render3DBarTimeCategoryAxisTicks(AbstractGraphics g, int axisHeight, AxisRender2007 axis)
        {
            //Get the chart object.
            var chart = axis.Chart;
            var walls = chart.WallsInternal;
            if(!(axis.MajorTickMark != TickMarkTypeChart.None || axis.MinorTickMark != TickMarkTypeChart.None))
                return;
            if(!axis.AxisLineInternal.IsVisible)
                return;

            //Get two points of x axes.
            PointF[] pointsOfXAxis = Chart3DHelperChart2007.GetApexPointsOfXAxis(chart);

            while(true)
            {
                bool isInside = false, isOutside = false;
                switch(axis.MajorTickMark)
                {
                    case TickMarkTypeChart.Inside:
                        isInside = true;
                        break;
                    case TickMarkTypeChart.Outside:
                        isOutside = true;
                        break;
                    case TickMarkTypeChart.Cross:
                        isInside = isOutside = true;
                        break;
                }

                PointF pointMin, pointMax;
                //Calculate the start point and end point of vertical lines.
                if(axis.IsPlotOrderReversed)
                {
                    pointMin = new PointF(pointsOfXAxis[0].X, pointsOfXAxis[0].Y - walls.Height);
                    pointMax = new PointF(pointsOfXAxis[0].X, pointsOfXAxis[0].Y);
                }
                else
                {
                    pointMin = new PointF(pointsOfXAxis[0].X, pointsOfXAxis[0].Y);
                    pointMax = new PointF(pointsOfXAxis[0].X, pointsOfXAxis[0].Y - walls.Height);
                }
                //Get the spacing between two lines
                double scaleCount;
                TimeUnitChart baseUnit = axis.BaseUnitScale;
                // Category axes (AxisType 0) on a time scale get one band per base unit plus one,
                // as in RenderBarTimeCategoryAxis3D; all other cases divide by the raw value
                // range.
                if((int)axis.AxisType == 0 && axis.CategoryType == CategoryTypeChart.TimeScale)
                    scaleCount = GetCountOfbaseUnit(baseUnit, (int)axis.MaxValue, (int)axis.MinValue, axis.Chart.IsDate1904) + 1;
                else
                    scaleCount = axis.MaxValue - axis.MinValue;

                float labelHeight;
                // Signed per-band height, negative when walking up from the floor.
                labelHeight = (float)((pointMax.Y - pointMin.Y) / scaleCount);
                // A zero-length axis, or a zero base-unit count for a major or minor step, would
                // keep the tick loops below from advancing, so no tick is drawn.
                if(labelHeight == 0
                    || GetCountOfbaseUnit(baseUnit, GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, (int)axis.MinValue, axis.Chart.IsDate1904), (int)axis.MinValue, axis.Chart.IsDate1904) == 0
                    || GetCountOfbaseUnit(baseUnit, GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, (int)axis.MinorUnit, (int)axis.MinValue, axis.Chart.IsDate1904), (int)axis.MinValue, axis.Chart.IsDate1904) == 0)
                    return;
                float x = pointMin.X;
                float y = pointMin.Y;

                //Draw major tick on the X axis.				
                while((pointMin.Y <= y && y <= pointMax.Y || pointMin.Y >= y && y >= pointMax.Y) || (Math.Round(y) == Math.Round(pointMin.Y)) || (Math.Round(y) == Math.Round(pointMax.Y)))
                {
                    if(isInside)
                    {
                        axis.AxisLineInternal.Paint(x, y, x + axis.MajorTickLength, y);
                    }
                    if(isOutside)
                    {
                        axis.AxisLineInternal.Paint(x - axis.MajorTickLength, y, x, y);
                    }
                    // The step is the band height times the base-unit count between MinValue and
                    // the value GetNextScale returns for MajorUnit in MajorUnitScale. Every
                    // argument is fixed during the loop, so each tick advances by the same amount.
                    y += labelHeight * GetCountOfbaseUnit(baseUnit, GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, (int)axis.MinValue, axis.Chart.IsDate1904), (int)axis.MinValue, axis.Chart.IsDate1904);
                }//End While .>.

                // The minor flags are recomputed and the walk restarts from the start point,
                // stepping by MinorUnit in MinorUnitScale.
                bool isInside1 = false, isOutside1 = false;
                switch(axis.MinorTickMark)
                {
                    case TickMarkTypeChart.Inside:
                        isInside1 = true;
                        break;
                    case TickMarkTypeChart.Outside:
                        isOutside1 = true;
                        break;
                    case TickMarkTypeChart.Cross:
                        isInside1 = isOutside1 = true;
                        break;
                }
                x = pointMin.X;
                y = pointMin.Y;

                //Draw minor tick on the X axis.
                while((pointMin.Y <= y && y <= pointMax.Y || pointMin.Y >= y && y >= pointMax.Y) || (Math.Round(y) == Math.Round(pointMin.Y)) || (Math.Round(y) == Math.Round(pointMax.Y)))
                {
                    if(isInside1)
                    {
                        axis.AxisLineInternal.Paint(x, y, x + axis.MinorTickLength, y);
                    }
                    if(isOutside1)
                    {
                        axis.AxisLineInternal.Paint(x - axis.MinorTickLength, y, x, y);
                    }
                    y += labelHeight * GetCountOfbaseUnit(baseUnit, GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, (int)axis.MinorUnit, (int)axis.MinValue, axis.Chart.IsDate1904), (int)axis.MinValue, axis.Chart.IsDate1904);
                }//End While .>.

                // Same two-pass rule as the non-time tick routine.
                if(axisHeight > 0)
                {
                    pointsOfXAxis[0].X += axisHeight;
                    axisHeight = 0;
                }
                else
                    break;

            }
        }

        /// <summary>
        /// Lays out the series axis of a 3D bar chart along the edge from
        /// GetApexPointsOfSeriesAxis. It paints the edge line and a copy raised by the value-axis
        /// crossing offset, then places one label per scale along the edge according to its slope
        /// and the chart elevation. Finally it records every caption and calls
        /// Render3DCategoryAxisTicks.
        /// </summary>
        internal static void RenderSeriesAxis3D(AbstractGraphics g, AxisRender2007 axis)
        {
            if(axis.Chart.PlotAreaInternal.IsEmptySize())
                return;
            //Get the chart object.
            var chart = axis.Chart;

            //Get walls object.
            var walls = chart.WallsInternal;

            //Get two points of y axes. 
            PointF[] pointsOfYAxis = Chart3DHelperChart2007.GetApexPointsOfSeriesAxis(chart);

            //Get logarithmic offset value.
            var valueAxis = chart.ValueAxisInternal;
            // The value axis' log-adjusted bounds and crossing are used, so the offset also
            // matches a logarithmic value axis.
            var maxValue = valueAxis.LogMaxValue;
            var minValue = valueAxis.LogMinValue;
            double crossAt = valueAxis.LogCrossAt;
            bool isAtMin = false;
            // isAtMin compares the raw minimum and crossing, not the log-adjusted ones, and
            // decides below whether the negative-elevation placement applies.
            if(valueAxis.MinValue == valueAxis.CrossAt)
            {
                isAtMin = true;
            }

            //Draw sibling axis line.
            if(valueAxis.IsPlotOrderReversed)
            {
                crossAt = (maxValue - crossAt);
            }
            else
            {
                crossAt = (crossAt - minValue);
            }
            // The crossing offset is a share of the wall height. With log bounds 0 and 2, a log
            // crossing of 0.5 and a 200-pixel wall it is 50 pixels, applied upward.
            var offset = (int)(crossAt / (maxValue - minValue) * chart.WallsInternal.Height);
            if(offset != 0)
            {
                axis.AxisLineInternal.Paint(pointsOfYAxis[0].X, pointsOfYAxis[0].Y - offset, pointsOfYAxis[1].X, pointsOfYAxis[1].Y - offset);
            }

            //Draw X axis Line
            if(chart.Elevation >= 0)
                axis.AxisLineInternal.Paint(pointsOfYAxis[0].X, pointsOfYAxis[0].Y, pointsOfYAxis[1].X, pointsOfYAxis[1].Y);

            //Calculate the label text distance from axis.
            if(axis.TickLabelPosition == TickLabelPositionTypeChart.NextToAxis)
            {
                pointsOfYAxis[0].Y -= offset;
                pointsOfYAxis[1].Y -= offset;
            }

            //Draw Axis Labels.
            SeriesCollectionRender2007 series = chart.NSeriesInternal;
            TickLabelsRender2007 tickLabels = axis.TickLabelsInternal;
            ArrayList categoryLabels = chart.NSeriesInternal.CategoryLabelsInternal;
            float offset1 = axis.TickLabelsInternal.OffsetPixel;
            double numberPlus = 0;
            // numberPlus is the edge's angle from horizontal in radians, between 0 and pi/2. A
            // vertical edge gets pi/2 directly, avoiding a division by zero; otherwise it is atan
            // of |dy/dx|.
            if(pointsOfYAxis[1].X == pointsOfYAxis[0].X)
            {
                numberPlus = Math.PI / 2;
            }
            else
            {
                numberPlus = Math.Atan(Math.Abs(
                        (pointsOfYAxis[0].Y - pointsOfYAxis[1].Y)
                        / (pointsOfYAxis[1].X - pointsOfYAxis[0].X))
                    );
            }
            double singleAngle = numberPlus * 180 / Math.PI;
            //Calculate the offset value.
            float offsetXForLabel = (pointsOfYAxis[1].X - pointsOfYAxis[0].X) / axis.Scales.Count;
            float offsetYForLabel = (pointsOfYAxis[1].Y - pointsOfYAxis[0].Y) / axis.Scales.Count;
            bool hasLabel = false;
            axis.InitAxisLabels(axis.Scales.Count);
            for(int i = 0; i < axis.Scales.Count; i++)
            {
                int scaleIndex = i;
                // With reversed plot order, slot i shows the scale from the other end, so the
                // first slot gets the last scale.
                if(axis.IsPlotOrderReversed)
                {
                    scaleIndex = axis.Scales.Count - 1 - i;
                }
                string caption = "";

                caption = FormatScale(axis, axis.Scales[scaleIndex]);
                if(!string.IsNullOrEmpty(caption))
                {
                    hasLabel = true;
                }
                // The caption is stored for every index, including those skipped by
                // TickLabelSpacing.
                axis.AxisLabels[i] = caption;
                // The spacing test uses the scale index rather than the slot, so reversing keeps
                // the same scales labelled.
                if(axis.TickLabelPosition != TickLabelPositionTypeChart.None && scaleIndex % axis.TickLabelSpacing == 0)
                {
                    RectangleF rect = new RectangleF(0f, 0f, 0f, 0f);
                    // Elevation at or above zero puts labels on the lower side of the edge. Below
                    // zero they go on the upper side, but only when the crossing is not at the
                    // minimum and labels are next to the axis.
                    if(chart.Elevation >= 0)
                    {
                        // On a horizontal edge the box starts at the slot's left end and sits
                        // offset1 pixels below the edge.
                        if(pointsOfYAxis[0].Y == pointsOfYAxis[1].Y)
                        {
                            rect.X = offsetXForLabel < 0 ? pointsOfYAxis[0].X + (i + 1) * offsetXForLabel : pointsOfYAxis[0].X + i * offsetXForLabel;
                            rect.Y = pointsOfYAxis[0].Y + offset1;
                            rect.Width = Math.Abs(offsetXForLabel * axis.TickLabelSpacing);
                            rect.Height = axis.TickMarkLabelHeight;
                        }
                        else
                        {
                            // On a shallow edge of 45 degrees or less, x is the slot's left end
                            // and y its lower end, so the label sits under the slot.
                            if(numberPlus <= Math.PI / 4)
                            {
                                if(offsetXForLabel > 0)
                                {
                                    rect.X = pointsOfYAxis[0].X + i * offsetXForLabel;
                                    rect.Y = offsetYForLabel > 0 ? pointsOfYAxis[0].Y + (i + 1) * offsetYForLabel : pointsOfYAxis[0].Y + i * offsetYForLabel;
                                }
                                else
                                {
                                    rect.X = pointsOfYAxis[0].X + (i + 1) * offsetXForLabel;
                                    rect.Y = offsetYForLabel > 0 ? pointsOfYAxis[0].Y + (i + 1) * offsetYForLabel : pointsOfYAxis[0].Y + i * offsetYForLabel;
                                }
                                rect.Width = Math.Abs(offsetXForLabel);
                                rect.Height = axis.TickMarkLabelHeight;
                            }
                            else
                            {
                                // On a steep edge, x starts at the slot end with the smaller y. It
                                // then moves right by offset1 times sin of the angle when the
                                // steps differ in sign or one is zero, otherwise left by that
                                // amount plus the label width. y starts at the slot's top and is
                                // lowered by half the leftover slot height scaled by sin.
                                rect.X = offsetYForLabel > 0 ? pointsOfYAxis[0].X + i * offsetXForLabel : pointsOfYAxis[0].X + (i + 1) * offsetXForLabel;
                                rect.X = offsetXForLabel * offsetYForLabel <= 0 ? rect.X + offset1 * (float)Math.Sin(numberPlus) : rect.X - offset1 * (float)Math.Sin(numberPlus) - axis.TickMarkLabelWidth;
                                rect.Y = offsetYForLabel > 0 ? pointsOfYAxis[0].Y + i * offsetYForLabel : pointsOfYAxis[0].Y + (i + 1) * offsetYForLabel;
                                rect.Y += (Math.Abs(offsetYForLabel) - axis.TickMarkLabelHeight) * (float)Math.Sin(numberPlus) / 2;
                                rect.Width = axis.TickMarkLabelWidth;
                                rect.Height = axis.TickMarkLabelHeight;
                            }
                        }
                    }
                    else if(chart.Elevation < 0 && !isAtMin)
                    {
                        // Mirrors the placement above for negative elevation: boxes are lifted by
                        // their own height so they sit above the edge, and the steep case uses the
                        // opposite sign test to pick the side.
                        if(axis.TickLabelPosition == TickLabelPositionTypeChart.NextToAxis)
                        {
                            if(pointsOfYAxis[0].Y == pointsOfYAxis[1].Y)
                            {
                                rect.X = offsetXForLabel > 0 ? pointsOfYAxis[0].X + i * offsetXForLabel : pointsOfYAxis[0].X + (i + 1) * offsetXForLabel;
                                rect.Y = pointsOfYAxis[0].Y - axis.TickMarkLabelHeight - offset1;
                                rect.Width = Math.Abs(offsetXForLabel);
                                rect.Height = axis.TickMarkLabelHeight;
                            }
                            else
                            {
                                if(numberPlus <= Math.PI / 4)
                                {
                                    // x is the slot's left end and y its upper end; the box is
                                    // then raised by the label height.
                                    rect.X = offsetXForLabel < 0 ? pointsOfYAxis[0].X + (i + 1) * offsetXForLabel : pointsOfYAxis[0].X + i * offsetXForLabel;
                                    rect.Y = offsetYForLabel < 0 ? pointsOfYAxis[0].Y + (i + 1) * offsetYForLabel : pointsOfYAxis[0].Y + i * offsetYForLabel;
                                    rect.Y -= axis.TickMarkLabelHeight;
                                    rect.Width = Math.Abs(offsetXForLabel);
                                    rect.Height = axis.TickMarkLabelHeight;
                                }
                                else
                                {
                                    rect.X = offsetYForLabel < 0 ? pointsOfYAxis[0].X + i * offsetXForLabel : pointsOfYAxis[0].X + (i + 1) * offsetXForLabel;
                                    rect.X = offsetXForLabel * offsetYForLabel >= 0 ? rect.X + offset1 * (float)Math.Sin(numberPlus) : rect.X - offset1 * (float)Math.Sin(numberPlus) - axis.TickMarkLabelWidth;
                                    rect.Y = offsetYForLabel < 0 ? pointsOfYAxis[0].Y + i * offsetYForLabel : pointsOfYAxis[0].Y + (i + 1) * offsetYForLabel;
                                    rect.Y -= (Math.Abs(offsetYForLabel) - axis.TickMarkLabelHeight) * (float)Math.Sin(numberPlus) / 2;
                                    rect.Y -= axis.TickMarkLabelHeight;
                                    rect.Width = axis.TickMarkLabelWidth;
                                    rect.Height = axis.TickMarkLabelHeight;
                                }
                            }
                        }
                    }

                    // Width and height are reset to the label size for every branch, so the
                    // branches only supply X and Y.
                    rect.Width = axis.TickMarkLabelWidth;
                    rect.Height = axis.TickMarkLabelHeight;
                    RenderLabel(g, Rectangle.Round(rect), caption, tickLabels.Rotation, tickLabels.CellFont as TextOptions, tickLabels.Font, tickLabels.FontColor, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
                }//End if...
            }//End For ...

            //Draw Axis Ticks.
            Render3DCategoryAxisTicks(g, axis, offset, (int)axis.Scales.Count, 1, hasLabel);
        }
        const double ScaleDeviation = .98;
        const double minErrorValue = .0000000001;
        const float tickMarkParam = 0.01f;
        const float HV_FactorA = 1.9f;
        const float HV_FactorB = 2.2f;
    }//End class AxisHelperChart...
}//End namespace Aspose.Cells.Rendering...
