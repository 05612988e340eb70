/*
 * Draws both axes of a 3D horizontal-bar chart. The value axis lies along the floor edge between
 * the two X-axis apex points, and the category axis rises vertically along the wall height.
 * RenderBarValueAxis3D draws the axis line, writes one label per accepted scale into
 * axis.AxisLabels and then draws ticks. RenderBarCategoryAxis3D hands time-scale axes to
 * RenderBarTimeCategoryAxis3D. Otherwise it draws the axis line at the wall edge, plus a second
 * line where the value axis crosses, then the labels, the ticks and any multilevel parent labels.
 * Each tick method can run a second pass shifted by that crossing offset.
 */
using System;
using System.Collections;
using System.Drawing;
using Aspose.Cells.Drawing;
using Aspose.Cells.Charts;
using System.ComponentModel;
using Aspose.Cells;
using Aspose.Cells.Rendering;
using System.Linq;
using Aspose.Cells.Utility;



namespace Aspose.Cells.Rendering
{
    internal partial struct AxisHelperChart2003
    {
        /// <summary>
        /// Labels are centred under their scale values along the horizontal floor edge. Each label
        /// string is also stored in axis.AxisLabels at the same index as axis.Scales, so
        /// InitAxisLabels has to run before the loop.
        /// </summary>
        internal static void RenderBarValueAxis3D(AbstractGraphics g, AxisRender2003 axis)
        {
            // A plot area with no size has nowhere to draw, so neither the line, the labels nor
            // the ticks are rendered.
            if (axis.Chart.PlotAreaInternal.IsEmptySize()) //空的PlotAreaSize，不绘制
            {
                return;
            }
            ChartRender2003 chart = axis.Chart;
            ChartTypeChart chartType = chart.Type;
            WallsRender2003 walls = chart.WallsInternal;
            // Element 0 is the left end of the horizontal value axis and element 1 the right end;
            // every later x position is measured from one of them.
            PointF[] apexPointOfXAxis = Chart3DHelperChart2003.GetApexPointsOfXAxis(chart);

            Aspose.Cells.Rendering.LineHelperChart2003.RenderLine(g, apexPointOfXAxis[0], apexPointOfXAxis[1], axis.AxisLineInternal);

            TickLabelsRender2003 tickLabels = axis.TickLabelsInternal;
            // The number format and culture flag come from the first point of the first series.
            // With no point the format is empty and culture defaults to true.
            SeriesRender2003 series = chart.NSeriesInternal.GetInternalSeries(0);
            ChartPointRender2003 point = series.PointsInternal.getInternalChartPoint(0);
            string format = (point != null) ? point.YFormat : "";
            bool isCulture = (point != null) ? point.YValueIsCulture : true;

            //如果链接到单元格，可设置字体颜色，否则就使用图表颜色
            bool bLinkedSource = false;
            // Source-linked formatting is used only when the labels are linked and a first point
            // exists to supply the format.
            if (tickLabels.LinkedSource && point != null)
            {
                bLinkedSource = true;
            }
            //开始渲染Y轴标签
            float top = 0;

            // Labels start below the axis line, one major tick length down, so outside ticks do
            // not overlap the text.
            top = apexPointOfXAxis[0].Y + axis.MajorTickLength;
            float height = (float)(chart.WallsInternal.Width / (axis.MaxValue - axis.MinValue));
            System.Collections.ArrayList alTickMarks = axis.Scales;
            // On a logarithmic axis, min, max and the major unit are converted with GetLogValue,
            // so positions and the spacing test below are done in log space. The scale values are
            // assumed to be in that space already, because only displayVal is converted back with
            // GetPowerValue.
            double max = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MaxValue) : axis.MaxValue;
            double min = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MinValue) : axis.MinValue;
            double majarUnit = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MajorUnit) : axis.MajorUnit;
            // Sizes axis.AxisLabels to the scale count, so index i below always fits; skipped
            // scales leave their slot unset.
            axis.InitAxisLabels(axis.Scales.Count);

            for (int i = 0; i < axis.Scales.Count; i++)
            {
                double val = (double)axis.Scales[i];
                double displayVal = axis.IsLogarithmic ? UtilDrawing.GetPowerValue(val) : val;

                // A scale is kept only if its gap to a neighbour equals the major unit. For i
                // greater than 1 the previous scale is compared; for i of 0 or 1 the next one is.
                // For example, scales 0, 20, 40 with major unit 20 all pass, but a trailing 45
                // after 40 fails and gets no label.
                if (i - 1 > 0)
                {
                    if (!(Math.Abs(UtilDrawing.Reduce2Double(val, Convert.ToDouble(alTickMarks[i - 1]))) == majarUnit))
                        continue;
                }
                else if (i + 1 < alTickMarks.Count && !(Math.Abs(UtilDrawing.Reduce2Double(val, Convert.ToDouble(alTickMarks[i + 1]))) == majarUnit))
                    continue;
                // Linear mapping from value to pixels across the wall width. With min 0, max 100,
                // a width of 200 and val 25, left is 50, measured from apex[0].X, or back from
                // apex[1].X when the plot order is reversed.
                float left = (float)((val - min) / (max - min) * chart.WallsInternal.Width);
                if (!axis.IsPlotOrderReversed)
                {
                    left = apexPointOfXAxis[0].X + left;
                }
                else
                {
                    left = apexPointOfXAxis[1].X - left;
                }
                if (axis.TickLabelPosition != TickLabelPositionTypeChart.None)
                {
                    // Percent axes divide the value by 100 and switch format to "0%". Because
                    // format is reassigned here, later iterations also keep the percent format.
                    if (axis.IsPercent)
                    {
                        displayVal /= 100;
                        format = "0%";
                    }
                    string strLabel = "";

                    // The display-unit exponent rescales the shown value on linear axes only. If
                    // GetDisplayUnitLog returned -3, a scale value of 5000 would be shown as 5.
                    displayVal = axis.IsLogarithmic ? displayVal : displayVal * Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog());
                    Color cColor = tickLabels.FontColor;
                    // Linked labels use the point's Y format, culture and the 1904 date system;
                    // otherwise the axis's own FormatScale is used and the colour is derived from
                    // the tick-label format.
                    if (bLinkedSource)
                    {
                        strLabel = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, displayVal, format, isCulture, chart.IsDate1904);
                        cColor = DataLabelsHelperChart2003.GetFontColor(displayVal, format, cColor);
                    }
                    else
                    {
                        strLabel = FormatScale(axis, displayVal);
                        cColor = DataLabelsHelperChart2003.GetFontColor(displayVal, tickLabels.Format, cColor);
                    }
                    axis.AxisLabels[i] = strLabel;
                    // The label box is centred horizontally on the tick x and starts at top, with
                    // its text aligned to the top.
                    RectangleF text = new RectangleF(left - axis.TickMarkLabelWidth / 2, top, axis.TickMarkLabelWidth, axis.TickMarkLabelHeight);
                    RenderLabel(g, Rectangle.Round(text), strLabel, tickLabels.Rotation, tickLabels.Font, cColor, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Top);
                }
            }
            // Ticks are drawn after the labels, using the same apex points but recomputing
            // positions from the raw MinValue and MaxValue.
            RenderBarValueAxisTicks(g, axis);
        }

        /// <summary>
        /// Draws major and then minor tick marks along the horizontal value axis. Inside ticks
        /// point up from the axis line, outside ticks point down, and cross draws both.
        /// </summary>
        private static void RenderBarValueAxisTicks(AbstractGraphics g, AxisRender2003 axis)
        {
            ChartRender2003 chart = axis.Chart;
            WallsRender2003 walls = chart.WallsInternal;
            // Nothing is drawn when both tick types are None or when the axis line is hidden.
            if (axis.MajorTickMark == TickMarkTypeChart.None && axis.MinorTickMark == TickMarkTypeChart.None)
                return;
            if (!axis.AxisLineInternal.IsVisible)
                return;
            PointF[] points = Chart3DHelperChart2003.GetApexPointsOfXAxis(chart);
            PointF p1, p2; //p1为横轴左侧端点,p2为右侧端点or反转

            bool IsInside1 = false;
            bool IsOutside1 = false;
            switch (axis.MajorTickMark)
            {
                case TickMarkTypeChart.Inside:
                    IsInside1 = true;
                    break;
                case TickMarkTypeChart.Outside:
                    IsOutside1 = true;
                    break;
                case TickMarkTypeChart.Cross:
                    IsInside1 = true; IsOutside1 = true;
                    break;
            }
            // p1 is where the walk starts and p2 where it ends. Swapping them for a reversed axis
            // makes step negative, so x walks from right to left.
            if (!axis.IsPlotOrderReversed)
            {
                p1 = points[0];
                p2 = points[1];
            }
            else //意味着翻转
            {
                p1 = points[1];
                p2 = points[0];
            }

            // Signed pixels per value unit. With p1.X 100, p2.X 300 and a range of 0 to 50, step
            // is 4, and a MajorUnit of 10 puts ticks at 100, 140 and so on up to 300. When
            // reversed, step is -4 and x runs 300, 260 and so on down to 100.
            float step = (float)((p2.X - p1.X) / (axis.MaxValue - axis.MinValue));
            float x = p1.X, y = p1.Y;
            // The loop continues while x lies between the endpoints in either direction, or rounds
            // to either endpoint. The rounding test keeps the final tick at p2 even when
            // accumulated float error carries x just past it.
            while (p1.X <= x && x <= p2.X || p1.X >= x && x >= p2.X || Math.Round(x) == Math.Round(p1.X) || Math.Round(x) == Math.Round(p2.X))
            {
                if (IsInside1)
                {
                    // Inside tick: from MajorTickLength above the line down to the line.
                    Aspose.Cells.Rendering.LineHelperChart2003.RenderLine(g, x, y - axis.MajorTickLength, x, y, axis.AxisLineInternal);

                }
                if (IsOutside1)
                {
                    // Outside tick: from the line down by MajorTickLength.
                    Aspose.Cells.Rendering.LineHelperChart2003.RenderLine(g, x, y, x, y + axis.MajorTickLength, axis.AxisLineInternal);

                }
                x = x + step * (float)axis.MajorUnit;
            }

            // The flags are reset and re-derived from MinorTickMark, then the same walk is
            // repeated from p1 using MinorUnit and MinorTickLength.
            IsInside1 = false;
            IsOutside1 = false;
            switch (axis.MinorTickMark)
            {
                case TickMarkTypeChart.Inside:
                    IsInside1 = true;
                    break;
                case TickMarkTypeChart.Outside:
                    IsOutside1 = true;
                    break;
                case TickMarkTypeChart.Cross:
                    IsInside1 = true; IsOutside1 = true;
                    break;
            }
            x = p1.X;
            y = p1.Y;
            while (p1.X <= x && x <= p2.X || p1.X >= x && x >= p2.X || Math.Round(x) == Math.Round(p1.X) || Math.Round(x) == Math.Round(p2.X))
            {
                if (IsInside1)
                {
                    Aspose.Cells.Rendering.LineHelperChart2003.RenderLine(g, x, y - axis.MinorTickLength, x, y, axis.AxisLineInternal);

                }
                if (IsOutside1)
                {
                    Aspose.Cells.Rendering.LineHelperChart2003.RenderLine(g, x, y, x, y + axis.MinorTickLength, axis.AxisLineInternal);

                }
                x = x + step * (float)axis.MinorUnit;
            }
        }

        /// <summary>
        /// Non-time category axis of a horizontal bar chart. Categories are stacked bottom-up (or
        /// top-down when reversed) in equal bands of the wall height, with maxPointsCount bands.
        /// Labels are right-aligned to the left of the axis.
        /// </summary>
        internal static void RenderBarCategoryAxis3D(AbstractGraphics g, AxisRender2003 axis, int maxPointsCount, Rectangle plotAreaRect)
        {

            if (axis.Chart.PlotAreaInternal.IsEmptySize()) //空的PlotAreaSize，不绘制
            {
                return;
            }
            // A time-scale axis places labels by date distance instead of by index, so it uses its
            // own routine.
            if (axis.CategoryType == CategoryTypeChart.TimeScale)
            {
                RenderBarTimeCategoryAxis3D(g, axis);
                return;
            }
            ChartRender2003 chart = axis.Chart;
            WallsRender2003 walls = chart.WallsInternal;
            PointF[] apexPointOfXAxis = Chart3DHelperChart2003.GetApexPointsOfXAxis(chart);
            PointF bottomCrossPoint = Chart3DHelperChart2003.GetApexPointOfYAxisNearToFloor(chart);
            // crossScale is the value distance from the axis start to CrossAt. It is measured from
            // MaxValue when the value axis is reversed, because the start is then at the max end.
            double crossScale;
            if (chart.ValueAxisInternal.IsPlotOrderReversed)
            {
                crossScale = chart.ValueAxisInternal.MaxValue - chart.ValueAxisInternal.CrossAt;
            }
            else
            {
                crossScale = chart.ValueAxisInternal.CrossAt - chart.ValueAxisInternal.MinValue;
            }

            // Converts that distance to pixels across the wall width. With min 0, max 100, CrossAt
            // 25 and a width of 200, axisHeight is 50, so the second line is drawn 50 px right of
            // the wall edge.
            int axisHeight = (int)(crossScale / (chart.ValueAxisInternal.MaxValue - chart.ValueAxisInternal.MinValue) * chart.WallsInternal.Width);

            // The category axis line always runs up the wall edge from the floor apex for the full
            // wall height.
            Aspose.Cells.Rendering.LineHelperChart2003.RenderLine(g, apexPointOfXAxis[0].X, apexPointOfXAxis[0].Y, apexPointOfXAxis[0].X,
                apexPointOfXAxis[0].Y - chart.WallsInternal.Height, axis.AxisLineInternal);
            // A zero offset means the crossing is at the wall edge, so the second line would
            // coincide with the first and is skipped.
            if (axisHeight > 0)
            {
                Aspose.Cells.Rendering.LineHelperChart2003.RenderLine(g, apexPointOfXAxis[0].X + axisHeight, apexPointOfXAxis[0].Y,
                    apexPointOfXAxis[0].X + axisHeight, apexPointOfXAxis[0].Y - chart.WallsInternal.Height, axis.AxisLineInternal);
            }
            // Only NextToAxis labels follow the crossing line. This shift moves the label column
            // and the parent labels, but not the ticks, which fetch the apex points again.
            if (axis.TickLabelPosition == TickLabelPositionTypeChart.NextToAxis)
            {
                apexPointOfXAxis[0].X += axisHeight;
            }

            float left = 0;
            float offSetPixels = axis.TickLabelsInternal.OffsetPixel;
            TextAlignmentTypeChart horAlign;

            horAlign = TextAlignmentTypeChart.Right;
            // Labels are right-aligned in a box that ends offSetPixels to the left of the axis x.
            left = apexPointOfXAxis[0].X - axis.TickMarkLabelWidthOfFirstRow - offSetPixels;
            // Band height per category. A wall height of 300 with 6 points gives 50, so label i is
            // centred 25 + 50*i px above the floor when not reversed.
            float height = chart.WallsInternal.Height / maxPointsCount;
            TickLabelsRender2003 tickLabels = axis.TickLabelsInternal;
            ArrayList alCategoryLabels = axis.Chart.NSeriesInternal.CategoryLabelsInternal;
            bool bLinkedSource = false;
            // Source formats are used only when the labels are linked and category labels exist to
            // supply them.
            if (tickLabels.LinkedSource && alCategoryLabels.Count > 0)
            {
                bLinkedSource = true;
            }
            //开始渲染X轴标签
            axis.InitAxisLabels(maxPointsCount);
            for (int i = 0; i < maxPointsCount; i++)
            {
                float top;
                double diff = i * height;
                diff = diff + height / 2;
                if (axis.IsPlotOrderReversed)
                {
                    // When reversed, bands are measured down from the top of the wall instead of
                    // up from the floor. Subtracting half the label height centres the box on the
                    // band.
                    top = (float)(apexPointOfXAxis[0].Y - chart.WallsInternal.Height + diff) - axis.TickMarkLabelHeightOfFirstRow / 2;
                }
                else
                {
                    top = (float)(apexPointOfXAxis[0].Y - diff) - axis.TickMarkLabelHeightOfFirstRow / 2;
                }
                // Labels are drawn on every TickLabelSpacing-th band. The i < Scales.Count guard
                // is needed because the loop runs to maxPointsCount, which can exceed the number
                // of scale values.
                if (axis.TickLabelPosition != TickLabelPositionTypeChart.None && i % axis.TickLabelSpacing == 0 && i < axis.Scales.Count)
                {
                    #region calc labels

                    string strLabel = "";
                    System.Drawing.Color cColor = tickLabels.FontColor;
                    if (!bLinkedSource)
                    {
                        // Without a linked source, the axis's own format applies to the scale
                        // value.
                        strLabel = FormatScale(axis, axis.Scales[i]);
                        cColor = DataLabelsHelperChart2003.GetFontColor(axis.Scales[i], tickLabels.Format, cColor);
                    }
                    else
                    {
                        string strFormat = "";
                        bool bIsCulture = false;
                        // Each category label carries its own source format and culture. Indices
                        // past the label list fall back to an empty format and non-culture
                        // formatting.
                        strFormat = i < alCategoryLabels.Count ? ((CategoryLabelRender2003)alCategoryLabels[i]).SourceFormat : "";
                        bIsCulture = i < alCategoryLabels.Count ? ((CategoryLabelRender2003)alCategoryLabels[i]).IsCulture : false;
                        strLabel = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, axis.Scales[i], strFormat, bIsCulture, chart.IsDate1904);
                        cColor = DataLabelsHelperChart2003.GetFontColor(axis.Scales[i], strFormat, cColor);
                    }
                    axis.AxisLabels[i] = strLabel;
                    RectangleF text = new RectangleF(left, top, axis.TickMarkLabelWidthOfFirstRow, axis.TickMarkLabelHeightOfFirstRow);
                    RenderLabel(g, Rectangle.Round(text), strLabel, tickLabels.Rotation, tickLabels.Font, cColor, horAlign, TextAlignmentTypeChart.Center);
                    #endregion
                }
            }
            // Ticks receive the crossing offset so they can draw a second set at the crossing
            // line.
            Render3DBarCategoryAxisTicks(g, axis, axisHeight, maxPointsCount);
            //级联
            bool isPlotOrderReversed = axis.Chart.ValueAxisInternal.IsPlotOrderReversed;
            // Multilevel categories are drawn as parent labels only when categories exist,
            // category labels are present and tick labels are not hidden.
            ArrayList[] categories = axis.Chart.NSeriesInternal.Categories;
            if (categories != null && categories.Length != 0 && alCategoryLabels.Count > 0 && axis.TickLabelPosition != TickLabelPositionTypeChart.None)
            {

                // Formats the first label of the first category level and measures its bordered
                // size within the plot area.
                IList categ = categories[0];
                CategoryLabelRender2003 lb = (CategoryLabelRender2003)categ[0];
                var text = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, lb.LabelValue, lb.SourceFormat, lb.IsCulture, chart.IsDate1904);
                
                var size = TextHelperChart2003.GetTextBorderSize(chart.Graphics,
                    text,
                    0,
                    tickLabels.Font,
                    plotAreaRect.Size, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);

                // The parent label span starts at the floor end, or at the wall top when the
                // category axis is reversed, matching where band 0 sits.
                var bottom = 0.0f;
                if (!axis.IsPlotOrderReversed)
                {
                    bottom = apexPointOfXAxis[0].Y;
                }
                else //反转了
                {
                    bottom = apexPointOfXAxis[0].Y - chart.WallsInternal.Height;
                }
                // Each level moves left by another offset. With an offset of 5, 2 levels and a
                // label width of 40, left is axis x minus 15 minus 40.
                left = apexPointOfXAxis[0].X - offSetPixels * (categories.Length + 1) - axis.TickMarkLabelWidth;
                var right = apexPointOfXAxis[0].X;
                var isVertical = true;
                RenderBarParentCategoryLabel(g, categories, isVertical, axis, tickLabels, height, plotAreaRect, offSetPixels, right, left, bottom);
            }
        }

        /// <summary>
        /// Time-scale category axis. Each scale value is an integer date serial, and its position
        /// is its count of base units from MinValue, placed in equal slots up the wall height.
        /// </summary>
        private static void RenderBarTimeCategoryAxis3D(AbstractGraphics g, AxisRender2003 axis)
        {
            ChartRender2003 chart = axis.Chart;
            WallsRender2003 walls = chart.WallsInternal;
            PointF[] apexPointOfXAxis = Chart3DHelperChart2003.GetApexPointsOfXAxis(chart);
            PointF bottomCrossPoint = Chart3DHelperChart2003.GetApexPointOfYAxisNearToFloor(chart);
            double crossScale;
            if (chart.ValueAxisInternal.IsPlotOrderReversed)
            {
                crossScale = chart.ValueAxisInternal.MaxValue - chart.ValueAxisInternal.CrossAt;
            }
            else
            {
                crossScale = chart.ValueAxisInternal.CrossAt - chart.ValueAxisInternal.MinValue;
            }

            // Same crossing-offset calculation as the non-time category axis: the CrossAt distance
            // scaled to the wall width.
            int axisHeight = (int)(crossScale / (chart.ValueAxisInternal.MaxValue - chart.ValueAxisInternal.MinValue) * chart.WallsInternal.Width);

            Aspose.Cells.Rendering.LineHelperChart2003.RenderLine(g, apexPointOfXAxis[0].X, apexPointOfXAxis[0].Y, apexPointOfXAxis[0].X,
                apexPointOfXAxis[0].Y - chart.WallsInternal.Height, axis.AxisLineInternal);
            if (axisHeight > 0)
            {
                Aspose.Cells.Rendering.LineHelperChart2003.RenderLine(g, apexPointOfXAxis[0].X + axisHeight, apexPointOfXAxis[0].Y,
                    apexPointOfXAxis[0].X + axisHeight, apexPointOfXAxis[0].Y - chart.WallsInternal.Height, axis.AxisLineInternal);
            }
            if (axis.TickLabelPosition == TickLabelPositionTypeChart.NextToAxis)
            {
                apexPointOfXAxis[0].X += axisHeight;
            }

            ArrayList alTickMarks = axis.Scales;

            float left = 0;
            float offSetPixels = axis.TickLabelsInternal.OffsetPixel;
            // Half the label height, used to centre each label box vertically on its slot.
            float scaleHalf = axis.TickMarkLabelHeight / 2;
            TextAlignmentTypeChart horAlign;

            horAlign = TextAlignmentTypeChart.Right;
            left = apexPointOfXAxis[0].X - axis.TickMarkLabelWidth - offSetPixels;
            TickLabelsRender2003 tickLabels = axis.TickLabelsInternal;
            ArrayList categoryLabels = axis.Chart.NSeriesInternal.CategoryLabelsInternal;
            // MaxValue and MinValue are truncated to integer date serials before counting base
            // units between them.
            var indexMax = (int)axis.MaxValue;
            var indexMin = (int)axis.MinValue;
            TimeUnitChart unit = axis.BaseUnitScale;
            // Slot count is the base-unit distance plus one, so both ends get a slot. If the count
            // from min to max is 10, there are 11 slots, each a wall height divided by 11 tall.
            int scalesCount = GetCountOfbaseUnit(unit, indexMax, indexMin, axis.Chart.IsDate1904) + 1;
            float height = walls.Height / scalesCount;
            //开始渲染X轴标签
            axis.InitAxisLabels(alTickMarks.Count);
            for (int i = 0; i < alTickMarks.Count; i++)
            {
                // The scale is read back through its string form; int.Parse throws if that text is
                // not an integer.
                var index = int.Parse(axis.Scales[i].ToString());
                // Distance in base units from MinValue picks the slot. Distance 3 with a slot
                // height of 20 puts the label centre 3*20 + 10 = 70 px from the start end.
                var length = GetCountOfbaseUnit(unit, index, indexMin, axis.Chart.IsDate1904);
                float diff = height * length;
                diff = diff + height / 2;
                float top;
                if (axis.IsPlotOrderReversed)
                {
                    // A reversed axis measures slots down from the top of the wall.
                    top = (float)apexPointOfXAxis[0].Y - chart.WallsInternal.Height + diff;
                }
                else
                {
                    top = (float)apexPointOfXAxis[0].Y - diff;
                }
                if (axis.TickLabelPosition != TickLabelPositionTypeChart.None && i % axis.TickLabelSpacing == 0 && i < axis.Scales.Count)
                {
                    #region calc labels

                    string strLabel = "";
                    System.Drawing.Color cColor = tickLabels.FontColor;

                    // The axis format is the default; the linked custom labels below may replace
                    // it.
                    strLabel = FormatScale(axis, index);
                    cColor = DataLabelsHelperChart2003.GetFontColor(index, tickLabels.Format, cColor);

                    // With linked custom category labels, the first label whose value converts to
                    // the same integer date supplies the format and culture. If none matches, the
                    // default label stays.
                    if (tickLabels.LinkedSource && chart.NSeriesInternal.HasCustomCategoryLabels)
                    {
                        string format = "";
                        bool isCulture = false;
                        foreach (CategoryLabelRender2003 customCategoryLabel in categoryLabels)
                        {
                            if (Chart2DHelperChart2003.ConvertObjectToInt(customCategoryLabel.LabelValue, chart.IsDate1904, out var ciVal) && ciVal == Convert.ToInt32(index))
                            {
                                format = customCategoryLabel.SourceFormat;
                                isCulture = customCategoryLabel.IsCulture;
                                strLabel = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, index, format, isCulture, chart.IsDate1904);
                                cColor = DataLabelsHelperChart2003.GetFontColor(index, format, cColor);
                                break;
                            }
                        }
                    }
                    axis.AxisLabels[i] = strLabel;
                    // The box is shifted up by half its height to centre it on the slot position.
                    RectangleF text = new RectangleF(left, top - scaleHalf, axis.TickMarkLabelWidth, axis.TickMarkLabelHeight);
                    RenderLabel(g, Rectangle.Round(text), strLabel, tickLabels.Rotation, tickLabels.Font, cColor, horAlign, TextAlignmentTypeChart.Center);
                    #endregion
                }
            }
            // axisHeight is already an int; ticks are drawn after all labels.
            Render3DBarTimeCategoryAxisTicks(g, (int)axisHeight, axis);
        }

        /// <summary>
        /// Draws major ticks at category boundaries and minor ticks halfway between them on the
        /// vertical category axis. Inside ticks point right into the plot and outside ticks point
        /// left.
        /// </summary>
        private static void Render3DBarCategoryAxisTicks(AbstractGraphics g, AxisRender2003 axis, int axisHeight, int maxPointsCount)
        {
            ChartRender2003 chart = axis.Chart;
            WallsRender2003 walls = chart.WallsInternal;
            if (axis.MajorTickMark == TickMarkTypeChart.None && axis.MinorTickMark == TickMarkTypeChart.None)
                return;
            if (!axis.AxisLineInternal.IsVisible)
                return;
            var apexPointOfXAxis = Chart3DHelperChart2003.GetApexPointsOfXAxis(chart);
            // The first pass draws ticks at the wall edge. If axisHeight is positive, the X is
            // shifted, axisHeight is zeroed, and one more pass draws ticks at the crossing line,
            // so there are at most two passes.
            while (true)
            {
                var IsXMajorTickMark_Inside = false;
                var IsXMajorTickMark_Outside = false;
                switch (axis.MajorTickMark)
                {
                    case TickMarkTypeChart.Inside: IsXMajorTickMark_Inside = true; break;
                    case TickMarkTypeChart.Outside: IsXMajorTickMark_Outside = true; break;
                    case TickMarkTypeChart.Cross: IsXMajorTickMark_Inside = true; IsXMajorTickMark_Outside = true; break;
                }
                var IsXMinorTickMark_Inside = false;
                var IsXMinorTickMark_Outside = false;
                switch (axis.MinorTickMark)
                {
                    case TickMarkTypeChart.Inside: IsXMinorTickMark_Inside = true; break;
                    case TickMarkTypeChart.Outside: IsXMinorTickMark_Outside = true; break;
                    case TickMarkTypeChart.Cross: IsXMinorTickMark_Inside = true; IsXMinorTickMark_Outside = true; break;
                }

                PointF p1, p2;

                // When reversed, the walk starts at the top of the wall and moves down, so step
                // becomes positive.
                if (axis.IsPlotOrderReversed)
                {
                    p1 = new PointF(apexPointOfXAxis[0].X, apexPointOfXAxis[0].Y - walls.Height);
                    p2 = new PointF(apexPointOfXAxis[0].X, apexPointOfXAxis[0].Y);

                }
                else
                {
                    p1 = new PointF(apexPointOfXAxis[0].X, apexPointOfXAxis[0].Y);
                    p2 = new PointF(apexPointOfXAxis[0].X, apexPointOfXAxis[0].Y - walls.Height);
                }

                // Signed pixels per category. A height of 300 with 6 points, not reversed, gives
                // -50; a TickMarkSpacing of 2 then puts major ticks at y0, y0-100, y0-200 and
                // y0-300.
                var step = (p2.Y - p1.Y) / (float)maxPointsCount;
                float x = p1.X, y = p1.Y;

                while (p1.Y <= y && y <= p2.Y || p1.Y >= y && y >= p2.Y || Math.Round(y) == Math.Round(p1.Y) || Math.Round(y) == Math.Round(p2.Y))
                {
                    if (p1.Y <= y && y <= p2.Y || p1.Y >= y && y >= p2.Y || Math.Round(y) == Math.Round(p1.Y) || Math.Round(y) == Math.Round(p2.Y))
                    {
                        if (IsXMajorTickMark_Inside)
                        {
                            Aspose.Cells.Rendering.LineHelperChart2003.RenderLine(g, x, y, x + axis.MajorTickLength, y, axis.AxisLineInternal);
                        }

                        if (IsXMajorTickMark_Outside)
                        {
                            Aspose.Cells.Rendering.LineHelperChart2003.RenderLine(g, x - axis.MajorTickLength, y, x, y, axis.AxisLineInternal);
                        }
                    }

                    // Minor position is half a tick spacing back from y. For the first y it lies
                    // outside the axis and is skipped; afterwards it falls midway between the
                    // current and previous major tick.
                    float tz = y - (axis.TickMarkSpacing * step) / 2;

                    if (p1.Y <= tz && tz <= p2.Y || p1.Y >= tz && tz >= p2.Y || Math.Round(tz) == Math.Round(p1.Y) || Math.Round(tz) == Math.Round(p2.Y))
                    {
                        if (IsXMinorTickMark_Inside)
                        {
                            Aspose.Cells.Rendering.LineHelperChart2003.RenderLine(g, x, tz, x + axis.MinorTickLength, tz, axis.AxisLineInternal);
                        }

                        if (IsXMinorTickMark_Outside)
                        {
                            Aspose.Cells.Rendering.LineHelperChart2003.RenderLine(g, x - axis.MinorTickLength, tz, x, tz, axis.AxisLineInternal);
                        }
                    }
                    // Advancing by TickMarkSpacing bands means major ticks mark every
                    // TickMarkSpacing-th category boundary.
                    y += axis.TickMarkSpacing * step;
                }

                // After the loop, y is one spacing beyond the last major tick. When the signed
                // step exceeds the signed span, the midpoint behind that overrun position still
                // gets a minor tick if it lies on the axis.
                if (axis.TickMarkSpacing * step > p2.Y - p1.Y)
                {
                    var tz = y - (axis.TickMarkSpacing * step) / 2;

                    if (p1.Y <= tz && tz <= p2.Y || p1.Y >= tz && tz >= p2.Y || Math.Round(tz) == Math.Round(p1.Y) || Math.Round(tz) == Math.Round(p2.Y))
                    {
                        if (IsXMinorTickMark_Inside)
                        {
                            Aspose.Cells.Rendering.LineHelperChart2003.RenderLine(g, x, tz, x + axis.MinorTickLength, tz, axis.AxisLineInternal);
                        }

                        if (IsXMinorTickMark_Outside)
                        {
                            Aspose.Cells.Rendering.LineHelperChart2003.RenderLine(g, x - axis.MinorTickLength, tz, x, tz, axis.AxisLineInternal);
                        }
                    }
                }
                if (axisHeight > 0)
                {
                    // The second pass reuses the same walk at the crossing line's X.
                    apexPointOfXAxis[0].X += axisHeight;// axisHeight指value轴水平坐标 
                    axisHeight = 0;
                }
                else
                    return;
            }
        }

        /// <summary>
        /// Draws ticks on a vertical time-scale category axis. Major and minor spacings are
        /// measured in base-unit slots, converted from MajorUnit and MinorUnit in their own time
        /// units.
        /// </summary>
        private static void Render3DBarTimeCategoryAxisTicks(AbstractGraphics g, int axisHeight, AxisRender2003 axis)
        {
            ChartRender2003 chart = axis.Chart;
            WallsRender2003 walls = chart.WallsInternal;
            if (axis.MajorTickMark == TickMarkTypeChart.None && axis.MinorTickMark == TickMarkTypeChart.None)
                return;
            if (!axis.AxisLineInternal.IsVisible)
                return;
            PointF[] apexPointOfXAxis = Chart3DHelperChart2003.GetApexPointsOfXAxis(chart);
            while (true)
            {

                bool IsXMajorTickMark_Inside = false;
                bool IsXMajorTickMark_Outside = false;
                switch (axis.MajorTickMark)
                {
                    case TickMarkTypeChart.Inside: IsXMajorTickMark_Inside = true; break;
                    case TickMarkTypeChart.Outside: IsXMajorTickMark_Outside = true; break;
                    case TickMarkTypeChart.Cross: IsXMajorTickMark_Inside = true; IsXMajorTickMark_Outside = true; break;
                }

                PointF p1, p2;
                if (axis.IsPlotOrderReversed)
                {
                    p1 = new PointF(apexPointOfXAxis[0].X, apexPointOfXAxis[0].Y - walls.Height);
                    p2 = new PointF(apexPointOfXAxis[0].X, apexPointOfXAxis[0].Y);
                }
                else
                {
                    p1 = new PointF(apexPointOfXAxis[0].X, apexPointOfXAxis[0].Y);
                    p2 = new PointF(apexPointOfXAxis[0].X, apexPointOfXAxis[0].Y - walls.Height);
                }
                double axisTimeCount;
                TimeUnitChart unitBase = axis.BaseUnitScale;
                // A time-scale category axis uses the same slot count as its labels (base units
                // plus one); other axes use the raw value range.
                if (axis.AxisType == AxisTypeChart.Category && axis.CategoryType == CategoryTypeChart.TimeScale)
                {
                    axisTimeCount = GetCountOfbaseUnit(unitBase, (int)axis.MaxValue, (int)axis.MinValue, axis.Chart.IsDate1904) + 1;
                }
                else
                {
                    axisTimeCount = axis.MaxValue - axis.MinValue;
                }
                // Signed pixels per slot, positive when the walk runs downward on a reversed axis.
                var step = (float)((p2.Y - p1.Y) / axisTimeCount);
                // A zero-length axis, or a zero base-unit count for a major or minor step, would
                // keep the tick loops below from advancing, so no tick is drawn.
                if (step == 0
                    || GetCountOfbaseUnit(unitBase, GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, (int)axis.MinValue, axis.Chart.IsDate1904), (int)axis.MinValue, axis.Chart.IsDate1904) == 0
                    || GetCountOfbaseUnit(unitBase, GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, (int)axis.MinorUnit, (int)axis.MinValue, axis.Chart.IsDate1904), (int)axis.MinValue, axis.Chart.IsDate1904) == 0)
                    return;

                // Major ticks start at the start end of the axis.
                float x = p1.X, y = p1.Y;

                while (p1.Y <= y && y <= p2.Y || p1.Y >= y && y >= p2.Y || Math.Round(y) == Math.Round(p1.Y) || Math.Round(y) == Math.Round(p2.Y))
                {
                    if (IsXMajorTickMark_Inside)
                    {
                        Aspose.Cells.Rendering.LineHelperChart2003.RenderLine(g, x, y, x + axis.MajorTickLength, y, axis.AxisLineInternal);
                    }

                    if (IsXMajorTickMark_Outside)
                    {
                        Aspose.Cells.Rendering.LineHelperChart2003.RenderLine(g, x - axis.MajorTickLength, y, x, y, axis.AxisLineInternal);
                    }
                    // Each major step is the base-unit count from MinValue to the next scale one
                    // MajorUnit of MajorUnitScale later, times the slot size. The arguments do not
                    // change inside the loop, so every step is the same length. For example, a
                    // 1-month major unit that spans 31 days advances 31 slots each time.
                    y += step * GetCountOfbaseUnit(unitBase, GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, (int)axis.MinValue, axis.Chart.IsDate1904), (int)axis.MinValue,
                          axis.Chart.IsDate1904);
                }


                // Minor flags are derived here, after the major pass, and the walk restarts at p1.
                bool IsXMinorTickMark_Inside = false;
                bool IsXMinorTickMark_Outside = false;
                switch (axis.MinorTickMark)
                {
                    case TickMarkTypeChart.Inside: IsXMinorTickMark_Inside = true; break;
                    case TickMarkTypeChart.Outside: IsXMinorTickMark_Outside = true; break;
                    case TickMarkTypeChart.Cross: IsXMinorTickMark_Inside = true; IsXMinorTickMark_Outside = true; break;
                }
                x = p1.X;
                y = p1.Y;

                while (p1.Y <= y && y <= p2.Y || p1.Y >= y && y >= p2.Y || Math.Round(y) == Math.Round(p1.Y) || Math.Round(y) == Math.Round(p2.Y))
                {
                    if (IsXMinorTickMark_Inside)
                    {
                        Aspose.Cells.Rendering.LineHelperChart2003.RenderLine(g, x, y, x + axis.MinorTickLength, y, axis.AxisLineInternal);
                    }

                    if (IsXMinorTickMark_Outside)
                    {
                        Aspose.Cells.Rendering.LineHelperChart2003.RenderLine(g, x - axis.MinorTickLength, y, x, y, axis.AxisLineInternal);
                    }
                    // Minor steps use MinorUnitScale and MinorUnit in the same way as the major
                    // steps.
                    y += step * GetCountOfbaseUnit(unitBase, GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, (int)axis.MinorUnit, (int)axis.MinValue, axis.Chart.IsDate1904), (int)axis.MinValue,
                          axis.Chart.IsDate1904);

                }
                // As with the non-time ticks, at most one extra pass is drawn at the value-axis
                // crossing line.
                if (axisHeight > 0)
                {
                    apexPointOfXAxis[0].X += axisHeight;// axisHeight指value轴水平坐标 
                    axisHeight = 0;
                }
                else
                    return;
            }
        }

    }
}
