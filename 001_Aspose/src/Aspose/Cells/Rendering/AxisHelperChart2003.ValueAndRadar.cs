/*
 * Draws value-style axes for the 2003 chart renderer: a horizontal value axis along the X
 * direction, the category labels around a radar chart, and a radar chart's spokes, value labels
 * and tick marks, plus a measuring pass for value-axis label boxes. GetValueAxisLabelSize walks
 * the axis scales, formats each shown label and stores the largest box in TickMarkLabelWidth and
 * TickMarkLabelHeight. RenderXValueAxis and RenderRadarCategoryLabels read those sizes to build
 * label boxes, so measuring has to happen first. Each method resizes the axis's AxisLabels with
 * InitAxisLabels and writes the texts it produces into it. The radar methods share one geometry:
 * the rectangle's centre, a radius of half its width, and spokes that start straight up and step
 * clockwise by 2π over the largest point count.
 */
using System;
using System.Drawing;
using System.Collections;
using SkiaSharp;

namespace Aspose.Cells.Rendering
{
    /// <summary>        
	/// Define AxisHelperChart2003 struct.
    /// </summary>
    internal partial struct AxisHelperChart2003
    {

        /// <summary>
        /// Draws the axis line at the given y across the plot area. For each scale spaced one major
        /// unit from its neighbour it draws a centred label and a major tick, then all minor ticks,
        /// and finally the display-unit caption. Reversed plot order only flips the loop direction
        /// and mirrors the x mapping; the label slot index stays the scale index.
        /// </summary>
        internal static void RenderXValueAxis(AbstractGraphics g, AxisRender2003 axis, bool reversed, float top, Rectangle plotAreaRect, SeriesRender2003 firstSeries)
        {
            // An empty plot area draws nothing and leaves the display-unit frame and AxisLabels
            // untouched.
            if (UtilDrawing.IsEmptySize(plotAreaRect))
                return;
            ChartRender2003 chart = axis.Chart;
            // The axis line spans the full plot width at the given y, which the NextTo label
            // placement below also measures from.
            LineHelperChart2003.RenderLine(g, plotAreaRect.X, top, plotAreaRect.Right, top, axis.AxisLineInternal);
            DisplayUnitRender2003 displayUnits = axis.DisplayUnitInternal;
            float labelsY = 0;

            // Pixel gap between the axis or plot edge and the label row.
            float offset = axis.TickLabelsInternal.OffsetPixel;
            // Picks the label row's top y and stacks the display-unit frame beyond it. Low puts
            // labels under the plot bottom and the frame under the labels; High puts labels above
            // the plot top and the frame above them. NextTo does the same relative to the axis
            // line, going above it when reversed. With None, labelsY stays 0 but no labels are
            // drawn.
            if (axis.TickMarkLabelPosition == TickMarkLabelPositionType.Low)
            {
                labelsY = plotAreaRect.Bottom + offset;
                displayUnits.ChartFrameInternal.DefaultRect.Y = (int)(labelsY + axis.TickMarkLabelHeight);
            }
            else if (axis.TickMarkLabelPosition == TickMarkLabelPositionType.High)
            {
                labelsY = plotAreaRect.Y - offset - axis.TickMarkLabelHeight;
                displayUnits.ChartFrameInternal.DefaultRect.Y = (int)labelsY - displayUnits.ChartFrameInternal.DefaultRect.Height;
            }
            else if (axis.TickMarkLabelPosition == TickMarkLabelPositionType.NextTo)
            {
                if (reversed)
                {
                    labelsY = top - offset - axis.TickMarkLabelHeight;
                    displayUnits.ChartFrameInternal.DefaultRect.Y = (int)labelsY - displayUnits.ChartFrameInternal.DefaultRect.Height;
                }
                else
                {
                    labelsY = top + offset;
                    displayUnits.ChartFrameInternal.DefaultRect.Y = (int)(labelsY + axis.TickMarkLabelHeight);
                }
            }

            // The display-unit caption is right-aligned to the plot area's right edge.
            displayUnits.ChartFrameInternal.DefaultRect.X = plotAreaRect.Right - displayUnits.ChartFrameInternal.DefaultRect.Width;


            TickLabelsRender2003 labels = axis.TickLabelsInternal;
            // The first point of the first series supplies the format and culture flag for linked
            // labels. With no point, the axis's own format is used even if LinkedSource is set.
            ChartPointRender2003 point = firstSeries.PointsInternal.getInternalChartPoint(0);
            string format = point != null ? point.XFormat : "";
            bool isCulture = point != null ? point.XValueIsCulture : true;

            bool islinkedSource = false;
            if (labels.LinkedSource && point != null)
            {
                islinkedSource = true;
            }

            ArrayList scales = axis.Scales;
            // On a logarithmic axis the bounds and major unit are moved into log space to match
            // the scales. Each scale is converted back with GetPowerValue only for its label text.
            double maxValue = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MaxValue) : axis.MaxValue;
            double minValue = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MinValue) : axis.MinValue;
            double majorUnit = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MajorUnit) : axis.MajorUnit;

            if (!axis.IsPlotOrderReversed)
            {
                // One slot per scale; slots of skipped scales keep whatever InitAxisLabels put
                // there.
                axis.InitAxisLabels(scales.Count);
                for (int i = 0; i < scales.Count; i++)
                {

                    double scale = Convert.ToDouble(scales[i]);
                    double initScale = axis.IsLogarithmic ? UtilDrawing.GetPowerValue(scale) : scale;
                    // A scale is drawn only if its distance to a neighbour equals majorUnit
                    // exactly. Indices 0 and 1 compare with the following scale and later indices
                    // with the preceding one, so scales off the major grid are skipped.
                    if (i - 1 > 0)
                    {
                        if (Math.Abs(UtilDrawing.Reduce2Double(scale, Convert.ToDouble(scales[i - 1]))) != majorUnit)
                            continue;
                    }
                    else if (i + 1 < scales.Count)
                    {
                        if (Math.Abs(UtilDrawing.Reduce2Double(scale, Convert.ToDouble(scales[i + 1]))) != majorUnit)
                            continue;
                    }
                    
                    #region draw tickLabels and tickmarks
                    // Linear map onto the plot width: min 0, max 100, width 400 and scale 25 put x
                    // 100 pixels right of the plot's left edge. maxValue must differ from minValue
                    // for x to be finite.
                    float x = (float)(plotAreaRect.X + ((scale - minValue) / (maxValue - minValue) * plotAreaRect.Width));

                    if (axis.TickMarkLabelPosition != TickMarkLabelPositionType.None)
                    {
                        string labelText = "";
                        System.Drawing.Color labelColor = labels.FontColor;

                        // Non-log values are multiplied by 10 to the display unit's log before
                        // formatting, so a scale of 5 with a log of 3 is formatted from 5000.
                        // Logarithmic values are used as converted above.
                        initScale = axis.IsLogarithmic ? initScale : initScale * Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog());
                        // Linked labels use the point's X format with the chart's format info and
                        // 1904 date setting; otherwise the axis's FormatScale is used. The colour
                        // is then derived from the value and whichever format applies.
                        if (islinkedSource)
                        {
                            labelText = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, initScale, format, isCulture,chart.IsDate1904);
                            labelColor = DataLabelsHelperChart2003.GetFontColor(initScale, format, labelColor);
                        }
                        else
                        {
                            labelText = FormatScale(axis, initScale);
                            labelColor = DataLabelsHelperChart2003.GetFontColor(initScale, labels.Format, labelColor);
                        }
                        axis.AxisLabels[i] = labelText;
                        // The box is TickMarkLabelWidth wide and centred on the tick's x, so these
                        // sizes must already be set, for example by GetValueAxisLabelSize.
                        RectangleF textRect = new RectangleF(x - axis.TickMarkLabelWidth / 2, labelsY, axis.TickMarkLabelWidth, axis.TickMarkLabelHeight);
                        RenderLabel(g, Rectangle.Round(textRect), labelText, labels.Rotation, labels.Font, labelColor, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center);

                    }

                    // The major tick is drawn at this x whether or not a label was drawn.
                    RenderCategoryAxisMajorTicks(g, axis, reversed, x, top, plotAreaRect);
                    #endregion
                }
            }
            else
            {
                axis.InitAxisLabels(scales.Count);
                // Walks scales from last to first; the mirrored mapping below puts the maximum at
                // the left edge.
                for (int i = scales.Count - 1; i >= 0; i--)
                {
                    double scale = Convert.ToDouble(scales[i]);
                    double initScale = axis.IsLogarithmic ? UtilDrawing.GetPowerValue(scale) : scale;
                    if (i - 1 > 0)
                    {
                        if (Math.Abs(UtilDrawing.Reduce2Double(scale, Convert.ToDouble(scales[i - 1]))) != majorUnit)
                            continue;
                    }
                    else if (i + 1 < scales.Count)
                    {
                        if (Math.Abs(UtilDrawing.Reduce2Double(scale, Convert.ToDouble(scales[i + 1]))) != majorUnit)
                            continue;
                    }

                    #region draw tickLabels and tickmarks
                    // Mirrored map: min 0, max 100, width 400 and scale 25 land 300 pixels from
                    // the left.
                    float x = (float)(plotAreaRect.X + ((maxValue - scale) / (maxValue - minValue)) * plotAreaRect.Width);

                    if (axis.TickMarkLabelPosition != TickMarkLabelPositionType.None)
                    {
                        string labelText = "";
                        System.Drawing.Color labelColor = labels.FontColor;

                        initScale = axis.IsLogarithmic ? initScale : initScale * Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog());
                        if (islinkedSource)
                        {
                            labelText = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, initScale, format, isCulture,chart.IsDate1904);
                            labelColor = DataLabelsHelperChart2003.GetFontColor(initScale, format, labelColor);
                        }
                        else
                        {
                            labelText = FormatScale(axis, initScale);
                            labelColor = DataLabelsHelperChart2003.GetFontColor(initScale, labels.Format, labelColor);
                        }

                        axis.AxisLabels[i] = labelText;
                        RectangleF textRect = new RectangleF(x - axis.TickMarkLabelWidth / 2, labelsY, axis.TickMarkLabelWidth, axis.TickMarkLabelHeight);
                        RenderLabel(g, Rectangle.Round(textRect), labelText, labels.Rotation, labels.Font, labelColor, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center);
                    }

                    RenderCategoryAxisMajorTicks(g, axis, reversed, x, top, plotAreaRect);
                    #endregion
                }
            }

            // Minor ticks cover the whole plot width after the major ticks. The display-unit
            // caption is rendered last, at the rectangle positioned above.
            RenderBarValueAxisMinorTicks(g, axis, reversed, top, plotAreaRect.X, plotAreaRect.Right, plotAreaRect);
            displayUnits.Render();
        }

        /// <summary>
        /// Places one label per category around a radar chart, just outside a circle of half the
        /// rectangle's width. Labels are thinned for large point counts. Each box is shifted by its
        /// own size according to where it falls on the circle, so text extends outward rather than
        /// over the chart.
        /// </summary>
        internal static void RenderRadarCategoryLabels(AbstractGraphics g, SeriesCollectionRender2003 nSeries, AxisRender2003 categoryAxis, Rectangle rect)
        {
            if (UtilDrawing.IsEmptySize(rect))
                return;
            // A None tick label position draws nothing and leaves AxisLabels untouched.
            bool visible = categoryAxis.TickLabelPosition == TickLabelPositionTypeChart.None ? false : true;

            if (!visible)
                return;

            ChartRender2003 chart = categoryAxis.Chart;
            TickLabelsRender2003 labels = categoryAxis.TickLabelsInternal;
            SeriesRender2003 series = nSeries.GetInternalSeries(0);

            ArrayList categoryLabels;
            ArrayList[] categories;
            // The X axis reads the first category set; any other axis type reads the second.
            if (categoryAxis.AxisType == AxisTypeChart.X)
            {
                categoryLabels = chart.NSeriesInternal.CategoryLabelsInternal;
                categories = chart.NSeriesInternal.Categories;
            }
            else
            {
                categoryLabels = chart.NSeriesInternal.Category2LabelsInternal;
                categories = chart.NSeriesInternal.Categories2;
            }
            float offset = categoryAxis.TickLabelsInternal.OffsetPixel;

            // Spoke count is the largest point count across all series; zero points would make
            // perAngle infinite.
            int count = Chart2DHelperChart2003.GetMaxPointsCount(nSeries.ListSeries);
            double perAngle = Math.PI * 2 / count;
            double originX = rect.X + rect.Width / 2.0;
            double originY = rect.Y + rect.Height / 2.0;
            PointF centerPoint = new PointF((float)originX, (float)originY);

            // Starting one step past straight up makes the first angle computed below, startAngle
            // minus one step, land at π/2, the top of the circle.
            double startAngle = Math.PI / 2 + perAngle;

            double axisRadiu = (double)rect.Width / 2;

            // period is the step between labelled categories. For 60 points skipLabels is -1 and
            // period is ceil(30.5/50) = 1, so every category is labelled. For 300 points
            // skipLabels is 2 and period is ceil(149/50) = 3, so every third category is labelled.
            int skipLabels = count / 2 / 50 - 1;
            int period = (int)Math.Ceiling((double)((count - skipLabels) / 2.0) / 50.0);

            int cmin = Math.Min(count, categoryAxis.Scales.Count);
            int curCategoryLabelCounter = 0;

            // Slots are filled in order by curCategoryLabelCounter, not by category index. With
            // 300 categories and period 3 there are 101 slots and 100 labels.
            categoryAxis.InitAxisLabels(cmin / period + 1);

            for (int i = 0; i < count && i < categoryAxis.Scales.Count; i += period)
            {
                // sectorAngle reduces to π/2 − i·perAngle, so category 0 sits at the top and later
                // ones run clockwise on screen. The reversed angle reduces to π/2 + i·perAngle and
                // runs counter-clockwise.
                double sectorAngle = startAngle - (i + 1) * perAngle;
                double angle = categoryAxis.IsPlotOrderReversed ? startAngle + (i - 1) * perAngle : sectorAngle;
                
                string labelText = "";
                System.Drawing.Color labelColor = labels.FontColor;

                SizeF textRectSize = new SizeF(categoryAxis.TickMarkLabelWidth, categoryAxis.TickMarkLabelHeight);
                // Linked labels take format and culture from the matching category label entry.
                // Past the end of that list they fall back to an empty format and no culture.
                if (labels.LinkedSource && categoryLabels.Count > 0)
                {
                    string format = "";
                    bool isCulture = false;
                    format = i < categoryLabels.Count ? ((CategoryLabelRender2003)categoryLabels[i]).SourceFormat : "";
                    isCulture = i < categoryLabels.Count ? ((CategoryLabelRender2003)categoryLabels[i]).IsCulture : false;
                    labelText = DataLabelsHelperChart2003.FormatScale(categoryAxis.Chart.FormatRelInfo, categoryAxis.Scales[i], format, isCulture, chart.IsDate1904);
                    labelColor = DataLabelsHelperChart2003.GetFontColor(categoryAxis.Scales[i], format, labelColor);
                }
                else
                {
                    labelText = FormatScale(categoryAxis, categoryAxis.Scales[i]);
                    labelColor = DataLabelsHelperChart2003.GetFontColor(categoryAxis.Scales[i], labels.Format, labelColor);
                }
                categoryAxis.AxisLabels[curCategoryLabelCounter] = labelText;

                System.Drawing.Font font = labels.Font;
                int rotation = labels.Rotation;

                // Measures the actual text box, seeded with the axis label size, so the shifts
                // below use the real width and height.
                Size textRectSizeActual = TextHelperChart2003.GetTextBorderSize(
                                categoryAxis.Chart.Graphics,
                                labelText,
                                rotation, font, textRectSize, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);

                // Anchor on a circle of radius plus label offset, in math orientation with y up.
                // It becomes a screen point only after adding originX and subtracting from
                // originY.
                double x = (axisRadiu + offset) * Math.Cos(angle);
                double y = (axisRadiu + offset) * Math.Sin(angle);

                // The box's top-left starts at the anchor, so x is shifted to keep the text
                // outside the circle; in reversed order the angle is negated first. Angles read 90
                // at the top, 0 right, -90 bottom, -180 left and -270 top again. Across the bottom
                // band the shift runs from a full width left at -135, through half at -90, to none
                // at -45. Across the top it runs from none at 45 to half at 90, and from half at
                // -270 to full at -225. The left band always moves a full width; the right side
                // does not move.
                double degreesX = ((categoryAxis.IsPlotOrderReversed ? -1 : 1) * angle / Math.PI * 180);
                if (degreesX >= -135 && degreesX <= -45)
                {
                    x = (float)(x + ((degreesX - -45) * textRectSizeActual.Width / 90.0));
                }
                else if (degreesX <= -225 && degreesX >= -270)
                {
                    x = (float)(x - ((degreesX - -315) * textRectSizeActual.Width / 90.0));
                }
                else if (degreesX <= 90 && degreesX >= 45)
                {
                    x = (float)(x - ((degreesX - 45) * textRectSizeActual.Width / 90.0));
                }
                else if (degreesX <= -135 && degreesX >= -225)
                {
                    x = x - textRectSizeActual.Width;
                }

                // The vertical shift uses the unreversed sectorAngle. Because y is later
                // subtracted from originY, adding to y lifts the box. The left band goes from no
                // lift at -135 (box below the anchor), through half a height at -180, to a full
                // height at -225. The right band goes from none at -45, through half at 0, to full
                // at 45. Top bands lift a full height and the bottom none.
                double degreesY = sectorAngle / Math.PI * 180;
                if (degreesY >= -225 && degreesY <= -135)
                {
                    y = (float)(y - ((degreesY - -135) * textRectSizeActual.Height / 90.0));
                }
                else if (degreesY >= -45 && degreesY <= 45)
                {
                    y = (float)(y + ((degreesY + 45) * textRectSizeActual.Height / 90.0));
                }
                else if (degreesY <= -225 && degreesY >= -270 || degreesY <= 90 && degreesY >= 45)
                {
                    y = y + textRectSizeActual.Height;
                }

                // Converts to screen coordinates, flipping y because screen y grows downward.
                x = originX + x;
                y = originY - y;

                Rectangle rectangle = new Rectangle((int)x, (int)y, (int)textRectSizeActual.Width, (int)textRectSizeActual.Height);
                RenderLabel(g, rectangle, labelText, rotation, font, labelColor, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center);
                curCategoryLabelCounter++;
            }
        }

        /// <summary>
        /// Draws a radar value axis: a spoke from each category position to the centre, value
        /// labels up the top spoke, then short ticks across every spoke at each major and minor
        /// step. The tick passes use the chart's Original bounds when this is the primary value
        /// axis of a chart with one shared value axis; otherwise they use the axis's Log bounds.
        /// </summary>
        internal static void RenderRadarValueAxis(AbstractGraphics g, SeriesCollectionRender2003 nSeries, AxisRender2003 valueAxis, Rectangle rect)
        {
            if (UtilDrawing.IsEmptySize(rect))
                return;
            if (!valueAxis.IsVisible)
                return;

            ChartRender2003 chart = valueAxis.Chart;
            SeriesRender2003 series = nSeries.GetInternalSeries(0);

            TickLabelsRender2003 labels = valueAxis.TickLabelsInternal;
            // When labels are linked, this point's Y format and culture flag replace the axis
            // format.
            ChartPointRender2003 point = series.PointsInternal.getInternalChartPoint(0);
            bool islinkedSource = false;
            if (labels.LinkedSource && point != null)
            {
                islinkedSource = true;
            }

            int count = Chart2DHelperChart2003.GetMaxPointsCount(nSeries.ListSeries);
            double perAngle = Math.PI * 2 / count;

            double originX = rect.X + rect.Width / 2.0;
            double originY = rect.Y + rect.Height / 2.0;

            PointF centerPoint = new PointF((float)originX, (float)originY);
            double startAngle = Math.PI / 2 + perAngle;

            double axisRadiu = (double)rect.Width / 2;

            // Spoke i lies at π/2 − i·perAngle; with 4 points the spokes point up, right, down and
            // left. Each line runs from the rim to the centre in the axis line style.
            for (int i = 0; i < count; i++)
            {
                startAngle -= perAngle;
                double degree = (startAngle / Math.PI * 180);
                double x = originX + axisRadiu * Math.Cos(startAngle);
                double y = originY - axisRadiu * Math.Sin(startAngle);
                PointF axisEnd = new PointF((float)x, (float)y);
                LineHelperChart2003.RenderLine(g, axisEnd, centerPoint, valueAxis.AxisLineInternal);
            }

            double valueLength = 0;
            // Sorts the axis's own scale list in place so the neighbour comparison below sees
            // adjacent values.
            valueAxis.Scales.Sort();

            double majorValue = valueAxis.LogMaxValue;
            double minValue = valueAxis.LogMinValue;
            double majorUnitValue = valueAxis.LogMajorUnit;
            double minValueUnitValue = valueAxis.LogMinorUnit;

            ArrayList valueScales = valueAxis.Scales;


            if (valueAxis.IsVisible && valueAxis.TickLabelPosition != TickLabelPositionTypeChart.None)
            {
                valueAxis.InitAxisLabels(valueAxis.Scales.Count);
                for (int i = 0; i < valueAxis.Scales.Count; i++)
                {

                    double scale = Convert.ToDouble(valueScales[i]);
                    double initScale = valueAxis.IsLogarithmic ? UtilDrawing.GetPowerValue(scale) : scale;
                    // Same major-unit neighbour filter as the X value axis: only scales one major
                    // step from a neighbour get a label.
                    if (i - 1 > 0)
                    {
                        if (Math.Abs(UtilDrawing.Reduce2Double(scale, Convert.ToDouble(valueScales[i - 1]))) != majorUnitValue)
                            continue;
                    }
                    else if (i + 1 < valueScales.Count)
                    {
                        if (Math.Abs(UtilDrawing.Reduce2Double(scale, Convert.ToDouble(valueScales[i + 1]))) != majorUnitValue)
                            continue;
                    }

                    valueLength = Math.Abs(scale - minValue);
                    // Radius for this scale: with radius 100, min 0, max 50 and scale 20, the
                    // label sits 40 pixels from the centre.
                    double eachLength = axisRadiu * valueLength / (majorValue - minValue);

                    // cos(π/2) is 0 and sin(π/2) is 1, so the point is straight above the centre
                    // on the top spoke.
                    double xBegin = originX + eachLength * Math.Cos(Math.PI / 2);
                    double yBegin = originY - eachLength * Math.Sin(Math.PI / 2);

                    initScale = valueAxis.IsLogarithmic ? initScale : initScale * Math.Pow(10, valueAxis.DisplayUnitInternal.GetDisplayUnitLog());
                    // The axis format and colour are computed first and then replaced when labels
                    // are linked, so the linked format wins.
                    string labelText = FormatScale(valueAxis, initScale);


                    System.Drawing.Color labelColor = valueAxis.TickLabelsInternal.FontColor;
                    labelColor = DataLabelsHelperChart2003.GetFontColor(initScale,
                        valueAxis.TickLabelsInternal.Format, labelColor);
                    if (islinkedSource)
                    {
                        labelText = DataLabelsHelperChart2003.FormatScale(valueAxis.Chart.FormatRelInfo, initScale, point.YFormat,
                            point.YValueIsCulture,chart.IsDate1904);
                        labelColor = DataLabelsHelperChart2003.GetFontColor(initScale,
                           point.YFormat, labelColor);
                    }
                    valueAxis.AxisLabels[i] = labelText;
                    System.Drawing.Font font = valueAxis.TickLabelsInternal.Font;
                    int rotation = valueAxis.TickLabelsInternal.Rotation;

                    // Measured against the whole rectangle; the width then gets TextSpan padding
                    // on both sides.
                    Size textRectSize = TextHelperChart2003.GetExactTextBorderSize(
                        valueAxis.Chart.Graphics,
                        labelText, rotation, font, rect.Size, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
                    textRectSize.Width += valueAxis.TextSpan * 2;
                    // Places the box left of the top spoke with a gap of 1.1% of the chart width,
                    // vertically centred on the scale's radius.
                    xBegin = xBegin - textRectSize.Width - valueAxis.Chart.Width * 0.011;
                    yBegin -= textRectSize.Height / 2;

                    Rectangle textRect = new Rectangle((int)xBegin, (int)yBegin, textRectSize.Width, textRectSize.Height);
                    RenderLabel(g, textRect, labelText, rotation, font, labelColor, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, StringFormat.GenericTypographic);
                    // Resetting startAngle here has no effect on the tick passes, which reset it
                    // for every step.
                    startAngle = Math.PI / 2;
                }
            }

            AxisRender2003 axis = valueAxis;
            // The primary value axis of a chart with a shared value axis takes tick positions from
            // the Original bounds and units, moved into log space when logarithmic.
            if (axis.Chart.IsSameValueAxis && axis == axis.Chart.ValueAxisInternal)
            {
                valueLength = 0;
                majorValue = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.OriginalMaxValue) : axis.OriginalMaxValue;
                minValue = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.OriginalMinValue) : axis.OriginalMinValue;
                majorUnitValue = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.OriginalMajorUnit) : axis.OriginalMajorUnit;
                minValueUnitValue = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.OriginalMinorUnit) : axis.OriginalMinorUnit;

                // A non-positive unit skips the pass, which also prevents an endless loop. Steps
                // start one unit above the minimum and stop at the maximum: min 0, max 100 and
                // unit 20 give rings at 20, 40, 60, 80 and 100.
                if (majorUnitValue > 0)
                    for (double k = minValue + majorUnitValue; k <= majorValue; k = UtilDrawing.Add2Double(k, majorUnitValue))
                    {
                        valueLength = Math.Abs(k - minValue);
                        double eachLength = axisRadiu * valueLength / (majorValue - minValue);
                        startAngle = Math.PI / 2;

                        PointF pStart = PointF.Empty;
                        for (int i = 0; i < count; i++)
                        {
                            // Visible major gridlines suppress major ticks; the angle still
                            // advances so later spokes stay aligned.
                            if (axis.MajorGridLinesInternal.IsVisible)
                            {
                                startAngle -= perAngle;
                                continue;
                            }

                            // Major ticks also need hidden minor gridlines and a visible axis.
                            if (axis.MajorTickMark != TickMarkTypeChart.None && !axis.MinorGridLinesInternal.IsVisible && axis.IsVisible)
                            {
                                // Both tick ends lie at distance √(eachLength² + tickLength²) and
                                // at angles ± atan(tickLength / eachLength). That puts them
                                // tickLength either side of the spoke, on a line perpendicular to
                                // it at eachLength. For example, eachLength 100 and tick length 5
                                // give about ±0.05 rad at 100.12 pixels, a 10-pixel tick.
                                double intervalAngle = Math.Atan(axis.MajorTickLength / eachLength);
                                double lineLength = Math.Sqrt(Math.Pow(eachLength, 2) + Math.Pow(axis.MajorTickLength, 2));

                                double beginX = originX + lineLength * Math.Cos(startAngle + intervalAngle);
                                double beginY = originY - lineLength * Math.Sin(startAngle + intervalAngle);

                                PointF pStart1 = new PointF((float)beginX, (float)beginY);

                                double firstX = originX + lineLength * Math.Cos(startAngle - intervalAngle);
                                double firstY = originY - lineLength * Math.Sin(startAngle - intervalAngle);
                                PointF pFirst = new PointF((float)firstX, (float)firstY);
                                LineHelperChart2003.RenderLine(g, pStart1, pFirst, axis.AxisLineInternal);
                            }
                            startAngle -= perAngle;
                        }
                    }
                if (minValueUnitValue > 0)
                    for (double j = minValue + minValueUnitValue; j <= majorValue; j = UtilDrawing.Add2Double(j, minValueUnitValue))
                    {
                        valueLength = Math.Abs(j - minValue);
                        double eachLength = axisRadiu * valueLength / (majorValue - minValue);
                        startAngle = Math.PI / 2;

                        PointF pStart = PointF.Empty;
                        for (int i = 0; i < count; i++)
                        {
                            // Minor ticks are suppressed only by visible minor gridlines; major
                            // gridlines do not affect them.
                            if (axis.MinorGridLinesInternal.IsVisible)
                            {
                                startAngle -= perAngle;
                                continue;
                            }
                            if (axis.MinorTickMark != TickMarkTypeChart.None && axis.IsVisible)
                            {
                                double intervalAngle = Math.Atan(axis.MinorTickLength / eachLength);
                                double lineLength = Math.Sqrt(Math.Pow(eachLength, 2) + Math.Pow(axis.MinorTickLength, 2));

                                double beginX = originX + lineLength * Math.Cos(startAngle + intervalAngle);
                                double beginY = originY - lineLength * Math.Sin(startAngle + intervalAngle);

                                PointF pStart1 = new PointF((float)beginX, (float)beginY);

                                double firstX = originX + lineLength * Math.Cos(startAngle - intervalAngle);
                                double firstY = originY - lineLength * Math.Sin(startAngle - intervalAngle);
                                PointF pFirst = new PointF((float)firstX, (float)firstY);
                                LineHelperChart2003.RenderLine(g, pStart1, pFirst, axis.AxisLineInternal);
                            }
                            startAngle -= perAngle;
                        }
                    }
            }
            else
            {
                // Same tick passes, using the axis's Log bounds and units directly.
                valueLength = 0;
                majorValue = axis.LogMaxValue;
                minValue = axis.LogMinValue;
                majorUnitValue = axis.LogMajorUnit;
                minValueUnitValue = axis.LogMinorUnit;
                if (majorUnitValue > 0)
                    for (double k = minValue + majorUnitValue; k <= majorValue; k = UtilDrawing.Add2Double(k, majorUnitValue))
                    {
                        valueLength = Math.Abs(k - minValue);
                        double eachLength = axisRadiu * valueLength / (majorValue - minValue);
                        startAngle = Math.PI / 2;

                        PointF pStart = PointF.Empty;
                        for (int i = 0; i < count; i++)
                        {
                            if (axis.MajorGridLinesInternal.IsVisible)
                            {
                                startAngle -= perAngle;
                                continue;
                            }

                            if (axis.MajorTickMark != TickMarkTypeChart.None && !axis.MinorGridLinesInternal.IsVisible && axis.IsVisible)
                            {
                                double intervalAngle = Math.Atan(axis.MajorTickLength / eachLength);
                                double lineLength = Math.Sqrt(Math.Pow(eachLength, 2) + Math.Pow(axis.MajorTickLength, 2));

                                double beginX = originX + lineLength * Math.Cos(startAngle + intervalAngle);
                                double beginY = originY - lineLength * Math.Sin(startAngle + intervalAngle);

                                PointF pStart1 = new PointF((float)beginX, (float)beginY);

                                double firstX = originX + lineLength * Math.Cos(startAngle - intervalAngle);
                                double firstY = originY - lineLength * Math.Sin(startAngle - intervalAngle);
                                PointF pFirst = new PointF((float)firstX, (float)firstY);
                                LineHelperChart2003.RenderLine(g, pStart1, pFirst, axis.AxisLineInternal);
                            }
                            startAngle -= perAngle;
                        }
                    }
                if (minValueUnitValue > 0)
                    for (double j = minValue + minValueUnitValue; j <= majorValue; j = UtilDrawing.Add2Double(j, minValueUnitValue))
                    {
                        valueLength = Math.Abs(j - minValue);
                        double eachLength = axisRadiu * valueLength / (majorValue - minValue);
                        startAngle = Math.PI / 2;

                        PointF pStart = PointF.Empty;
                        for (int i = 0; i < count; i++)
                        {
                            // The minor gridline check is folded into the tick condition here,
                            // with the same outcome as the first branch.
                            if (!axis.MinorGridLinesInternal.IsVisible && axis.MinorTickMark != TickMarkTypeChart.None &&
                                axis.IsVisible)
                            {
                                double intervalAngle = Math.Atan(axis.MinorTickLength / eachLength);
                                double lineLength = Math.Sqrt(Math.Pow(eachLength, 2) + Math.Pow(axis.MinorTickLength, 2));

                                double beginX = originX + lineLength * Math.Cos(startAngle + intervalAngle);
                                double beginY = originY - lineLength * Math.Sin(startAngle + intervalAngle);

                                PointF pStart1 = new PointF((float)beginX, (float)beginY);

                                double firstX = originX + lineLength * Math.Cos(startAngle - intervalAngle);
                                double firstY = originY - lineLength * Math.Sin(startAngle - intervalAngle);
                                PointF pFirst = new PointF((float)firstX, (float)firstY);
                                LineHelperChart2003.RenderLine(g, pStart1, pFirst, axis.AxisLineInternal);
                            }
                            startAngle -= perAngle;
                        }
                    }
            }
        }

        /// <summary>
        /// Measures every labelled scale of a value axis and returns the largest label box, also
        /// storing it in TickMarkLabelWidth and TickMarkLabelHeight for the renderers. A hidden
        /// axis, a None label position or an empty plot area returns 0 by 0 and leaves the stored
        /// sizes unchanged.
        /// </summary>
        internal static Size GetValueAxisLabelSize(AbstractGraphics g, AxisRender2003 axis, SeriesRender2003 firstSeries, bool isDisplayAxisSameAsBar)
        {
            if ((axis.IsVisible && axis.TickLabelPosition != TickLabelPositionTypeChart.None) && !axis.Chart.PlotAreaInternal.IsEmptySize())
            {
                ChartRender2003 chart = axis.Chart;
                ChartPointRender2003 point = firstSeries.PointsInternal.getInternalChartPoint(0);
                ChartTypeChart type = firstSeries.ResembleType;

                TickLabelsRender2003 labels = axis.TickLabelsInternal;
                string format = point != null ? point.YFormat : "";
                bool isCulture = point != null ? point.YValueIsCulture : true;

                bool islinkedSource = false;
                if (labels.LinkedSource && point != null)
                {
                    islinkedSource = true;
                }

                int boundWidth = 0;
                int boundHeight = 0;

                ArrayList scales = axis.Scales;
                double maxValue = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MaxValue) : axis.MaxValue;
                double minValue = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MinValue) : axis.MinValue;
                double majorUnit = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MajorUnit) : axis.MajorUnit;
                // The filter below skips a scale when its gap to a neighbour differs from
                // majorUnit by more than 1. The difference is divided by 1e-10 and compared with
                // 1e10, and 1e-10 × 1e10 = 1.
                double minorUnitValue = 0.0000000001;
                for (int i = 0; i < axis.Scales.Count; i++)
                {
                    double scale = Convert.ToDouble(scales[i]);
                    double initScale = axis.IsLogarithmic ? UtilDrawing.GetPowerValue(scale) : scale;
                    if (i - 1 > 0)
                    {
                        if (Math.Abs(UtilDrawing.Reduce2Double(majorUnit, Math.Abs(UtilDrawing.Reduce2Double(scale, Convert.ToDouble(scales[i - 1]))))) / minorUnitValue > 1e10)
                            continue;
                    }
                    else if (i + 1 < scales.Count)
                    {
                        if (Math.Abs(UtilDrawing.Reduce2Double(majorUnit, Math.Abs(UtilDrawing.Reduce2Double(scale, Convert.ToDouble(scales[i + 1]))))) / minorUnitValue > 1e10)
                            continue;
                    }

                    // Percent axes format the value divided by 100 with "0%". The replaced format
                    // persists for later scales and is read only on the linked path.
                    if (axis.IsPercent)
                    {
                        initScale = initScale / 100;
                        format = "0%";
                    }

                    string labelText = "";
                    initScale = axis.IsLogarithmic ? initScale : initScale * Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog());

                    System.Drawing.Color labelColor = labels.FontColor;
                    if (islinkedSource)
                    {
                        labelText = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, initScale, format, isCulture,chart.IsDate1904);
                        labelColor = DataLabelsHelperChart2003.GetFontColor(initScale, format, labelColor);
                    }
                    else
                    {
                        labelText = FormatScale(axis, initScale);
                        labelColor = DataLabelsHelperChart2003.GetFontColor(initScale, labels.Format, labelColor);
                    }
                    Size textRectSize = Size.Empty;
                    // Measured against the plot area's size; TextSpan padding is then added to
                    // both sides of the width.
                    textRectSize = TextHelperChart2003.GetExactTextBorderSize(
                        axis.Chart.Graphics,
                        labelText,
                        labels.Rotation,
                        labels.Font,
                        axis.Chart.PlotAreaInternal.DefaultRect.Size, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
                    textRectSize.Width += axis.TextSpan * 2;
                    // Width and height are maximised separately, so the result can combine
                    // dimensions from two different labels.
                    if (textRectSize.Width > boundWidth)
                        boundWidth = textRectSize.Width;
                    if (textRectSize.Height > boundHeight)
                        boundHeight = textRectSize.Height;
                }

                // Adds room for ticks on both sides: a tick length of 3.2 adds (int)(6.4 + 0.5) =
                // 6 pixels, to the height when isDisplayAxisSameAsBar is set and to the width
                // otherwise.
                if (isDisplayAxisSameAsBar)
                {
                    boundHeight += (int)(2 * axis.MajorTickLength + .5);
                }
                else
                {
                    boundWidth += (int)(2 * axis.MajorTickLength + .5);
                }
                // RenderXValueAxis reads these values to size each label box.
                axis.TickMarkLabelWidth = boundWidth;
                axis.TickMarkLabelHeight = boundHeight;

                return new Size(boundWidth, boundHeight);
            }
            return new Size(0, 0);
        }

    }
}
