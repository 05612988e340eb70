/*
 * Draws tick labels for three kinds of chart axes: a time-scale category axis laid out vertically
 * beside a bar plot area, a horizontal value axis, and the category labels placed around a radar
 * plot. Each renderer first works out a label band or anchor point from the tick-label position.
 * It then walks the axis's Scales list and formats each scale, either with a linked source format
 * or with the axis's own format, through FormatScale and DataLabelsHelperChart2007, and draws it
 * with RenderLabel or a rotation-specific helper. Each renderer sizes axis.AxisLabels through
 * InitAxisLabels and then stores the texts it draws there, so that array reflects what was
 * rendered. The value-axis renderer also moves the display-unit frame next to its labels and
 * renders it last, and GetCategoriesText supplies the multi-level category prefix used by the
 * radar labels.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using Aspose.Cells.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Collections;
using System.Linq;
using Aspose.Cells.Charts;

namespace Aspose.Cells.Rendering
{
    internal partial struct AxisHelperChart2007
    {
        #region Category[X]

        /// <summary>
        /// Places time-based category labels in a vertical band next to a bar chart's plot area.
        /// Each label's Y comes from how many base time units separate its scale from the axis
        /// minimum, so dates that are not evenly spaced still land at their time position.
        /// </summary>
        private static void RenderBarTimeCategoryAxis(AbstractGraphics g, AxisRender2007 axis, bool reversed, float left, Rectangle plotAreaRect)
        {
            ArrayList scales = axis.Scales;

            ChartRender2007 chart = axis.Chart;

            // labelX is the left edge of a band TickMarkLabelWidth wide, and the horizontal
            // alignment pushes the text toward the plot area on whichever side the band sits.
            float labelX = 0;
            float offset = axis.TickLabelsInternal.OffsetPixel;
            TextAlignmentTypeChart hType = TextAlignmentTypeChart.Right;

            // High puts the band left of the plot area; Low puts it to the right with left
            // alignment; NextTo hangs it off the crossing line, to the left normally and to the
            // right when reversed. Any other position leaves labelX at 0.
            if (axis.TickMarkLabelPosition == TickLabelPositionChart.High)
            {
                labelX = plotAreaRect.X - axis.TickMarkLabelWidth - offset;
            }
            else if (axis.TickMarkLabelPosition == TickLabelPositionChart.Low)
            {
                labelX = plotAreaRect.Right + offset;
                hType = TextAlignmentTypeChart.Left;
            }
            else if (axis.TickMarkLabelPosition == TickLabelPositionChart.NextTo)
            {
                if (reversed)
                {
                    labelX = left + offset;
                    hType = TextAlignmentTypeChart.Left;
                }
                else
                {
                    labelX = left - offset - axis.TickMarkLabelWidth;
                }
            }

            TickLabelsRender2007 tickLabels = axis.TickLabelsInternal;
            ArrayList catLabels;
            ArrayList[] cates;

            // The X axis reads the primary category labels and levels, and any other axis type
            // reads the secondary ones.
            if (axis.AxisType == AxisTypeChart.X)
            {
                catLabels = chart.NSeriesInternal.CategoryLabelsInternal;
                cates = chart.NSeriesInternal.Categories;
            }
            else
            {
                catLabels = chart.NSeriesInternal.Category2LabelsInternal;
                cates = chart.NSeriesInternal.Categories2;
            }

            // Linked formatting applies when the tick labels are linked to source or when
            // multi-level categories exist, but in both cases only if at least one category label
            // is there to take the format from.
            bool linkedSource = false;

            if (tickLabels.LinkedSource && catLabels.Count > 0)
            {
                linkedSource = true;
            }

            if (cates != null && cates.Length != 0 && catLabels.Count > 0)
            {
                linkedSource = true;
            }

            //The count of unit level.

            int unitLevelCount = 0;
            // Minimum and maximum are truncated to whole serial numbers, so any fractional part of
            // a date is dropped before units are counted.
            int maxUnit = (int)axis.MaxValue;
            int minUnit = (int)axis.MinValue;

            TimeUnitChart baseUnit = axis.BaseUnitScale;

            // Between-categories layout, or a visible data table, reserves one extra slot so each
            // label can sit in the middle of its slot. Otherwise labels sit on slot boundaries,
            // and the count is forced to at least 1 so the height division below never divides by
            // zero.
            if (axis.AxisBetweenCategories || chart.IsDataTableShown)
            {
                unitLevelCount = GetCountOfbaseUnit(baseUnit, maxUnit, minUnit, axis.Chart.IsDate1904) + 1;
            }
            else
            {
                unitLevelCount = GetCountOfbaseUnit(baseUnit, maxUnit, minUnit, axis.Chart.IsDate1904);
                if (unitLevelCount == 0)
                {
                    unitLevelCount = 1;
                }
            }

            //Unit level's height
            double unitLevelHeigth = (double)plotAreaRect.Height / (double)unitLevelCount;

            float labelY = 0;
            // Every scale gets an entry in AxisLabels, but only the labels actually drawn are
            // written into it.
            axis.InitAxisLabels(scales.Count);
            // Example: if GetCountOfbaseUnit reports 4 units between minimum and maximum and the
            // axis is between categories, there are 5 slots. With a 500-pixel plot height each
            // slot is 100 pixels, and a scale 2 units past the minimum lands 2 × 100 + 50 = 250
            // pixels from the bottom edge, or from the top edge when plot order is reversed.
            for (int i = 0; i < scales.Count; i++)
            {
                int value = Convert.ToInt32(axis.Scales[i]);

                // The step is counted from the axis minimum up to this scale's value, in the same
                // base unit used for the slot count.
                int step = GetCountOfbaseUnit(baseUnit, value, minUnit, axis.Chart.IsDate1904);

                float dis = (float)(unitLevelHeigth * step);

                if (axis.AxisBetweenCategories || chart.IsDataTableShown)
                {
                    dis += (float)(unitLevelHeigth / 2.0);
                }

                // Reversed plot order measures the distance down from the top edge; otherwise it
                // is measured up from the bottom edge, so later times appear higher.
                if (axis.IsPlotOrderReversed)
                {
                    labelY = plotAreaRect.Y + dis;
                }
                else
                {
                    labelY = plotAreaRect.Y + plotAreaRect.Height - dis;
                }

                // Moving up by half the label height centres the text box vertically on the
                // computed position.
                labelY -= axis.TickMarkLabelHeight / 2f;

                //For 'None' of TickLabels
                if (axis.TickMarkLabelPosition != TickLabelPositionChart.None)
                {
                    // Only every TickLabelSpacing-th scale, counting from the first, gets a label.
                    if (i % axis.TickLabelSpacing == 0)
                    {
                        //Get text
                        string text = "";
                        Color textColor = tickLabels.FontColor;
                        // Without a linked source, the axis's own number format drives both text
                        // and colour. With one, the first category label's source format and
                        // culture flag are used for every scale.
                        if (!linkedSource)
                        {
                            text = FormatScale(axis, axis.Scales[i]);
                            textColor = DataLabelsHelperChart2007.GetFontColor(axis.Scales[i], tickLabels.Format, textColor, axis);
                        }
                        else
                        {
                            string sourceFormat = "";
                            bool isCulture = false;
                            sourceFormat = (catLabels[0] as CategoryLabelRender2007).SourceFormat;
                            isCulture = (catLabels[0] as CategoryLabelRender2007).IsCulture;

                            text = DataLabelsHelperChart2007.FormatScale(
                                chart.FormatRelInfo,
                                axis.Scales[i],
                                sourceFormat,
                                isCulture,
                                chart.IsDate1904);

                            textColor = DataLabelsHelperChart2007.GetFontColor(axis.Scales[i], sourceFormat, textColor, axis);
                        }

                        RectangleF labelRect = new RectangleF(labelX, labelY, axis.TickMarkLabelWidth, axis.TickMarkLabelHeight);

                        FillAxis(axis, text, labelRect);

                        RenderLabel(g, Rectangle.Round(labelRect), text, tickLabels.Rotation, tickLabels.CellFont as TextOptions, tickLabels.Font,
                            textColor, hType, TextAlignmentTypeChart.Center, chart.IsCallByPdf);

                        // The stored text is the formatted string that was drawn for this scale's
                        // index.
                        axis.AxisLabels[i] = text;
                    }
                }

            }
        }

        #endregion Category[X]


        #region Value[X]

        /// <summary>
        /// Render the X value axis.
        /// </summary>
        internal static void RenderXValueAxis(AbstractGraphics g, AxisRender2007 axis, bool reversed, float top,
            Rectangle plotAreaRect, SeriesRender2007 firstSeries)
        {
            // When the plot area has no size, nothing is drawn and the display unit is not
            // positioned.
            if (UtilDrawing.IsEmptySize(plotAreaRect)) return;
            //Check if one-side rectangle exists. For rotated(90 or -90) axis labels
            if (axis.OneSideAxis != null)
            {
                // A one-side axis, used for labels rotated 90 or -90 degrees, takes up space
                // beside the line. The crossing position therefore moves past its height plus the
                // major tick length: down for High and up for Low.
                if (axis.TickMarkLabelPosition == TickLabelPositionChart.High)
                {
                    top += axis.OneSideAxis.AxisSize.Height + axis.MajorTickLength;
                }
                else if (axis.TickMarkLabelPosition == TickLabelPositionChart.Low)
                {
                    top -= axis.OneSideAxis.AxisSize.Height + axis.MajorTickLength;
                }
            }

            ChartRender2007 chart = axis.Chart;

            DisplayUnitRender2007 dispUnit = axis.DisplayUnitInternal;

            float labelY = 0;
            float offset = axis.TickLabelsInternal.OffsetPixel;

            // The same extra height is also added to the gap between the line and the labels,
            // whatever the label position.
            if (axis.OneSideAxis != null)
            {
                offset += axis.OneSideAxis.AxisSize.Height + axis.MajorTickLength;
            }

            // High puts labels below the plot area with the display-unit frame under them. Low
            // puts labels above the plot area with the frame above them. NextTo follows the
            // crossing line: labels go above it when reversed and below it otherwise. The frame's
            // Y is truncated to an integer.
            if (axis.TickMarkLabelPosition == TickLabelPositionChart.High) //High
            {
                labelY = plotAreaRect.Bottom + offset;
                dispUnit.ChartFrameInternal.DefaultRect.Y = (int)(labelY + axis.TickMarkLabelHeight);
            }
            else if (axis.TickMarkLabelPosition == TickLabelPositionChart.Low) //Low
            {
                labelY = plotAreaRect.Y - offset - axis.TickMarkLabelHeight;
                dispUnit.ChartFrameInternal.DefaultRect.Y = (int)labelY - dispUnit.ChartFrameInternal.DefaultRect.Height;
            }
            else if (axis.TickMarkLabelPosition == TickLabelPositionChart.NextTo)//NextTo
            {
                if (reversed)
                {
                    labelY = top - offset - axis.TickMarkLabelHeight;
                    dispUnit.ChartFrameInternal.DefaultRect.Y = (int)labelY - dispUnit.ChartFrameInternal.DefaultRect.Height;
                }
                else
                {
                    labelY = top + offset;
                    dispUnit.ChartFrameInternal.DefaultRect.Y = (int)(labelY + axis.TickMarkLabelHeight);
                }
            }

            //Re-locate the DisplayUnitFrame rectangle location.
            dispUnit.ChartFrameInternal.DefaultRect.X = plotAreaRect.Right - dispUnit.ChartFrameInternal.DefaultRect.Width;
            // The display-unit frame now has both coordinates, with its right edge aligned to the
            // plot area, and dispUnit.Render at the end draws it there.
            TickLabelsRender2007 tickLabels = axis.TickLabelsInternal;

            //Get the value data format and culture info from the points in first series
            ChartPointRender2007 point = firstSeries.PointsInternal.getInternalChartPoint(0);

            // Linked formatting comes from the first point of the first series. With no point, the
            // format is empty, the culture flag is true and linked formatting stays off.
            string format = (point == null) ? "" : point.XFormat;
            bool isCulture = point == null ? true : point.XValueIsCulture;

            bool linkedSource = false;
            if (tickLabels.LinkedSource && point != null)
            {
                linkedSource = true;
            }
            ArrayList scales = axis.Scales;

            // On a logarithmic axis the bounds and major unit are converted to log space, the same
            // space the scale values are read in (GetPowerValue turns them back for the text).
            // Positions below then interpolate linearly in that space.
            double maxValue = axis.IsLogarithmic ? axis.GetLogValue(axis.MaxValue) : axis.MaxValue;
            double minValue = axis.IsLogarithmic ? axis.GetLogValue(axis.MinValue) : axis.MinValue;
            double majorUnit = axis.IsLogarithmic ? axis.GetLogValue(axis.MajorUnit) : axis.MajorUnit;

            //Clear the Label of zero value in Logarithmic scaling if there are no scaling mark at zero.
            DoubleArrayList vScales = new DoubleArrayList(scales.Count, 0);
            // Each kept scale, its text and its colour share the same index across vScales and
            // these two lists, and the drawing loops read them together.
            List<string> labelStrList = new List<string>();
            List<Color> colorList = new List<Color>();

            for (int i = 0; i < scales.Count; i++)
            {
                double s = Convert.ToDouble(scales[i]);
                double powerValue = axis.IsLogarithmic ? axis.GetPowerValue(s) : s;
                // A scale is dropped when it sits closer than majorUnit × ScaleDeviation to a
                // neighbour. From the third scale on it is compared with the previous one, while
                // the first two are compared with the next one if there is one. A dropped scale
                // gets neither a label nor a position.
                if (!(i - 1 > 0
                    ? Math.Abs(UtilDrawing.Reduce2Double(s, (Convert.ToDouble(scales[i - 1])))) < majorUnit * ScaleDeviation
                    : i + 1 < scales.Count && Math.Abs(UtilDrawing.Reduce2Double(s, (Convert.ToDouble(scales[i + 1])))) < majorUnit * ScaleDeviation))

                {
                    string text = string.Empty;
                    Color textColor = tickLabels.FontColor;

                    // Non-log values are scaled by 10 raised to GetDisplayUnitLog before
                    // formatting; if that returns 2, a scale of 5 is formatted as 500. Log values
                    // are already in linear form from GetPowerValue.
                    powerValue = axis.IsLogarithmic ? powerValue : powerValue * Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog());

                    if (linkedSource)
                    {
                        text = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo,
                                                                     powerValue,
                                                                     format,
                                                                     isCulture,
                                                                     chart.IsDate1904);

                        textColor = DataLabelsHelperChart2007.GetFontColor(powerValue, format, textColor, axis);
                    }
                    else
                    {
                        text = FormatScale(axis, powerValue);
                        textColor = DataLabelsHelperChart2007.GetFontColor(powerValue, tickLabels.Format, textColor, axis);
                    }

                    // The raw scale, not the formatted value, is kept because it is what positions
                    // the label.
                    vScales.Add(s);
                    labelStrList.Add(text);
                    colorList.Add(textColor);

                }

            }

            //Render labels (MajorUnitScale: if plotorderisreversed then reverse the labels)
            if (!axis.IsPlotOrderReversed)
            {
                // Example: with minimum 0, maximum 100, plot X of 50 and width 400, the scale 25
                // is centred at 50 + 0.25 × 400 = 150.
                axis.InitAxisLabels(vScales.Count);
                for (int i = 0; i < vScales.Count; i++)
                {
                    double v = vScales[i];
                    float labelX = (float)(plotAreaRect.X + (v - minValue) / (maxValue - minValue) * plotAreaRect.Width);

                    //For 'None' of TickLabels
                    if (axis.TickMarkLabelPosition != TickLabelPositionChart.None)
                    {
                        //Get text
                        string text = labelStrList[i];

                        axis.AxisLabels[i] = text;
                        Color textColor = colorList[i];

                        // The text is measured unrotated inside a very large bound to get its
                        // natural width and height, which the ±90 and free-angle cases use.
                        SizeF boundSize = new SizeF(10000, 10000);
                        Size fontBound = TextHelperChart2007.GetTextBorderSize(
                            g, text, 0, tickLabels.Font, boundSize, TextAlignmentTypeChart.Center,
                            TextAlignmentTypeChart.Center, 0, chart.IsCallByPdf);

                        // At 0 degrees the label is centred on labelX across the full tick-label
                        // width.
                        if (tickLabels.Rotation == 0)
                        {
                            RectangleF labelRect = new RectangleF(labelX - axis.TickMarkLabelWidth / 2f, labelY,
                                axis.TickMarkLabelWidth, axis.TickMarkLabelHeight);

                            RenderLabel(g, Rectangle.Round(labelRect), text, tickLabels.Rotation, tickLabels.CellFont as TextOptions, tickLabels.Font,
                                textColor, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
                        }
                        else if (tickLabels.Rotation == 90)
                        {
                            // At ±90 degrees the text's height becomes its horizontal extent, so
                            // the box starts half a text height left of labelX. The alignment
                            // passed depends on whether the axis is at the bottom or the top, and
                            // it is mirrored between +90 and -90.
                            RectangleF labelRect = new RectangleF(labelX - fontBound.Height / 2f, labelY,
                                axis.TickMarkLabelWidth, axis.TickMarkLabelHeight);

                            TextAlignmentTypeChart vType = TextAlignmentTypeChart.Center;

                            if (axis.AxisPositionType == AxisPositionTypeChart.Bottom)
                            {
                                vType = TextAlignmentTypeChart.Right;
                            }
                            else if (axis.AxisPositionType == AxisPositionTypeChart.Top)
                            {
                                vType = TextAlignmentTypeChart.Left;
                            }

                            RenderLabel(g, Rectangle.Round(labelRect), text, tickLabels.Rotation, tickLabels.CellFont as TextOptions, tickLabels.Font,
                                textColor, vType, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
                        }
                        else if (tickLabels.Rotation == -90)
                        {
                            RectangleF labelRect = new RectangleF(labelX - fontBound.Height / 2f, labelY,
                                axis.TickMarkLabelWidth, axis.TickMarkLabelHeight);

                            TextAlignmentTypeChart vType = TextAlignmentTypeChart.Center;

                            if (axis.AxisPositionType == AxisPositionTypeChart.Bottom)
                            {
                                vType = TextAlignmentTypeChart.Left;
                            }
                            else if (axis.AxisPositionType == AxisPositionTypeChart.Top)
                            {
                                vType = TextAlignmentTypeChart.Right;
                            }

                            RenderLabel(g, Rectangle.Round(labelRect), text, tickLabels.Rotation, tickLabels.CellFont as TextOptions, tickLabels.Font,
                                textColor, vType, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
                        }
                        else
                        {
                            // Any other angle is drawn by RenderAxisLabelByRotation anchored at
                            // labelX and labelY, using the chart's own Graphics rather than g.
                            RenderAxisLabelByRotation(chart.Graphics, chart, text,
                                new PointF(labelX, labelY), new SizeF(fontBound.Width, fontBound.Height),
                                tickLabels.Rotation, tickLabels.Font, textColor, axis.AxisPositionType);
                        }
                    }
                }
            }
            else
            {
                // Reversed plot order mirrors positions by measuring from the maximum; with the
                // numbers above, the scale 25 sits at 50 + 0.75 × 400 = 350. The loop runs
                // backwards but writes the same AxisLabels indices as the forward branch.
                axis.InitAxisLabels(vScales.Count);
                for (int i = vScales.Count - 1; i >= 0; i--)
                {
                    double v = vScales[i];
                    float labelX = (float)(plotAreaRect.X + (maxValue - v) / (maxValue - minValue) * plotAreaRect.Width);

                    //For 'None' of TickLabels
                    if (axis.TickMarkLabelPosition != TickLabelPositionChart.None)
                    {
                        //Get text
                        string text = labelStrList[i];

                        axis.AxisLabels[i] = text;
                        Color textColor = colorList[i];

                        SizeF boundSize = new SizeF(10000, 10000);
                        Size fontBound = TextHelperChart2007.GetTextBorderSize(
                            g, text, 0, tickLabels.Font, boundSize, TextAlignmentTypeChart.Center,
                            TextAlignmentTypeChart.Center, 0, chart.IsCallByPdf);

                        // Rotation handling is the same as in the forward branch; only labelX
                        // differs.
                        if (tickLabels.Rotation == 0)
                        {
                            RectangleF labelRect = new RectangleF(labelX - axis.TickMarkLabelWidth / 2f, labelY,
                                axis.TickMarkLabelWidth, axis.TickMarkLabelHeight);

                            RenderLabel(g, Rectangle.Round(labelRect), text, tickLabels.Rotation, tickLabels.CellFont as TextOptions, tickLabels.Font,
                                textColor, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
                        }
                        else if (tickLabels.Rotation == 90)
                        {
                            RectangleF labelRect = new RectangleF(labelX - fontBound.Height / 2f, labelY,
                                axis.TickMarkLabelWidth, axis.TickMarkLabelHeight);

                            TextAlignmentTypeChart vType = TextAlignmentTypeChart.Center;

                            if (axis.AxisPositionType == AxisPositionTypeChart.Bottom)
                            {
                                vType = TextAlignmentTypeChart.Right;
                            }
                            else if (axis.AxisPositionType == AxisPositionTypeChart.Top)
                            {
                                vType = TextAlignmentTypeChart.Left;
                            }

                            RenderLabel(g, Rectangle.Round(labelRect), text, tickLabels.Rotation, tickLabels.CellFont as TextOptions, tickLabels.Font,
                                textColor, vType, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
                        }
                        else if (tickLabels.Rotation == -90)
                        {
                            RectangleF labelRect = new RectangleF(labelX - fontBound.Height / 2f, labelY,
                                axis.TickMarkLabelWidth, axis.TickMarkLabelHeight);

                            TextAlignmentTypeChart vType = TextAlignmentTypeChart.Center;

                            if (axis.AxisPositionType == AxisPositionTypeChart.Bottom)
                            {
                                vType = TextAlignmentTypeChart.Left;
                            }
                            else if (axis.AxisPositionType == AxisPositionTypeChart.Top)
                            {
                                vType = TextAlignmentTypeChart.Right;
                            }

                            RenderLabel(g, Rectangle.Round(labelRect), text, tickLabels.Rotation, tickLabels.CellFont as TextOptions, tickLabels.Font,
                                textColor, vType, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
                        }
                        else
                        {
                            RenderAxisLabelByRotation(chart.Graphics, chart, text,
                                new PointF(labelX, labelY), new SizeF(fontBound.Width, fontBound.Height),
                                tickLabels.Rotation, tickLabels.Font, textColor, axis.AxisPositionType);
                        }
                    }
                }
            }

            //Render display-unit
            dispUnit.Render();
        }

        #endregion Value[X]

        #region radar category

        
        /// <summary>
        /// Draws each category label just outside a radar chart's circle, one per point position.
        /// It thins the labels out when there are many points and shifts each text box so it lies
        /// outside the circle on its side.
        /// </summary>
        internal static void RenderRadarCategoryLabels(AbstractGraphics g, SeriesCollectionRender2007 nSeries, AxisRender2007 categoryAxis, Rectangle rect)
        {
            // When the area is empty, the axis is hidden or tick labels are set to None, the
            // method returns without drawing and without touching AxisLabels.
            if (UtilDrawing.IsEmptySize(rect))
            {
                return;
            }
            if( !categoryAxis.IsVisible)
            {
                return;
            }
            bool flag = categoryAxis.TickLabelPosition != TickLabelPositionTypeChart.None;

            if (!flag)
            {
                return;
            }
            ChartRender2007 chart = categoryAxis.Chart;

            TickLabelsRender2007 tickLabels = categoryAxis.TickLabelsInternal;

            SeriesRender2007 firstSeries = nSeries.GetInternalSeries(0);

            ArrayList catLabels;
            ArrayList[] cates;

            if (categoryAxis.AxisType == AxisTypeChart.X)
            {
                catLabels = chart.NSeriesInternal.CategoryLabelsInternal;
                cates = chart.NSeriesInternal.Categories;
            }
            else
            {
                catLabels = chart.NSeriesInternal.Category2LabelsInternal;
                cates = chart.NSeriesInternal.Categories2;
            }
            float offset = categoryAxis.TickLabelsInternal.OffsetPixel;

            //according to max points count defferent series , calculating render angle of point           
            int maxPointsCount = Chart2DHelperChart2007.GetMaxPointsCount(nSeries.ListSeries);

            // Each point takes an equal slice of the full circle, based on the longest series.
            double angle = (Math.PI * 2) / maxPointsCount;

            double cenLeft = rect.X + rect.Width / 2d;
            double cenTop = rect.Y + rect.Height / 2d;
            // Point i is drawn at startAngle − (i + 1) × angle, which reduces to π/2 − i × angle.
            // The first category is at the top and the rest follow clockwise. Reversed plot order
            // uses π/2 + i × angle, which goes counter-clockwise.
            double startAngle = Math.PI / 2 + angle;
            // The radius is taken from the rectangle's width only.
            double r = rect.Width / 2d;


            //support Skip of Radar
            int count = maxPointsCount / 2 / 50 - 1;

            // Thinning example: with 300 points, count is 300/2/50 − 1 = 2 in integer division,
            // and multiple is ceil(149/50) = 3, so every third category is labelled. At 100 points
            // or fewer, multiple works out to 1 and every label is drawn.
            int multiple = (int)Math.Ceiling((double)((maxPointsCount - count) / 2d) / 50);

            // idx counts the labels actually drawn, while i steps through point indexes by
            // multiple. AxisLabels is sized for maxPointsCount / multiple + 1 entries.
            int idx = 0;
            categoryAxis.InitAxisLabels(maxPointsCount / multiple + 1);
            for (int i = 0; i < maxPointsCount; i += multiple)
            {
                double pointAngle = startAngle - (i + 1) * angle;

                double _pointAngle = categoryAxis.IsPlotOrderReversed ? startAngle + ((i) - 1) * angle : pointAngle;

                //get text
                string text = "";

                Color textColor = tickLabels.FontColor;

                // The tick-label width and height bound the text measurement.
                SizeF boundSize = new SizeF(categoryAxis.TickMarkLabelWidth, categoryAxis.TickMarkLabelHeight);

                // With a linked source, each label takes the format and culture flag of the
                // category label at the same index. Indexes past the end of the category labels or
                // of Scales fall back to an empty format, empty text and Color.Empty.
                if (tickLabels.LinkedSource && catLabels.Count > 0)
                {
                    string sourceFormat = "";
                    bool isCulture = false;
                    sourceFormat = i < catLabels.Count ? (catLabels[i] as CategoryLabelRender2007).SourceFormat : "";
                    isCulture = i < catLabels.Count ? (catLabels[i] as CategoryLabelRender2007).IsCulture : false;

                    text = i < categoryAxis.Scales.Count ? DataLabelsHelperChart2007.FormatScale(
                        chart.FormatRelInfo,
                        categoryAxis.Scales[i],
                        sourceFormat,
                        isCulture,
                        chart.IsDate1904) : "";

                    textColor = i < categoryAxis.Scales.Count
                        ? DataLabelsHelperChart2007.GetFontColor(categoryAxis.Scales[i], sourceFormat, textColor, categoryAxis) : Color.Empty;
                }
                else
                {
                    text = i < categoryAxis.Scales.Count ? FormatScale(categoryAxis, categoryAxis.Scales[i]) : "";

                    textColor = i < categoryAxis.Scales.Count ? 
                        DataLabelsHelperChart2007.GetFontColor(categoryAxis.Scales[i], tickLabels.Format, textColor, categoryAxis) : Color.Empty;
                }

                Font labelFont = tickLabels.Font;
                int rotation = tickLabels.Rotation;
                
                // The plain label is recorded first and overwritten below if a category prefix is
                // added.
                categoryAxis.AxisLabels[idx] = text;


                // The box is measured with the label's rotation and vertical text type, so the
                // positioning below accounts for its rotated extent.
                Size boundRectSize = TextHelperChart2007.GetTextBorderSize(
                    chart.Graphics, text, rotation, labelFont, boundSize, TextAlignmentTypeChart.Center,
                    TextAlignmentTypeChart.Center, tickLabels.VertType, chart.IsCallByPdf);

                StringFormat stringTrim = null;

                string cateName = "";

                #region Category Level

                // With multi-level categories, the level texts are put in front of the label. The
                // box is re-measured but kept no taller than the single-level text and no wider
                // than the radar rectangle, and an ellipsis trimming format is created for text
                // that overflows.
                if (cates != null)
                {
                    if (cates.Length != 0)
                    {
                        cateName = GetCategoriesText(cates, i, categoryAxis);
                    }
                    if (!string.IsNullOrEmpty(cateName))
                    {
                        text = cateName + text;
                        categoryAxis.AxisLabels[idx] = text;
                        Size oldRect = boundRectSize;
                        boundRectSize = TextHelperChart2007.GetTextBorderSize(
                            chart.Graphics, text, rotation, labelFont, boundSize, TextAlignmentTypeChart.Center,
                            TextAlignmentTypeChart.Center, tickLabels.VertType, chart.IsCallByPdf);

                        if (boundRectSize.Height > oldRect.Height)
                        {
                            boundRectSize.Height = oldRect.Height;
                        }

                        int maxWidth = rect.Width;

                        if (boundRectSize.Width > maxWidth)
                        {
                            boundRectSize.Width = maxWidth;
                        }

                        stringTrim = new StringFormat(StringFormat.GenericTypographic);
                        stringTrim.Trimming = StringTrimming.EllipsisCharacter;
                    }
                }

                #endregion

                // The anchor lies on a circle pushed outward by the tick-label offset, in
                // coordinates where y points up.
                double px = (r + offset) * Math.Cos(_pointAngle);
                double py = (r + offset) * Math.Sin(_pointAngle);

                // The horizontal shift depends on the angle in degrees, negated for reversed
                // order. Between −135 and −45 the box slides from wholly left of the anchor to
                // starting at it; at −90 it moves left by half its width and is centred. Between
                // 45 and 90 it moves left by up to half its width, and between −270 and −225 by
                // half to all of it. Between −225 and −135 it lies wholly left of the anchor, and
                // elsewhere it starts at the anchor.
                double degAngle = ((categoryAxis.IsPlotOrderReversed ? -1 : 1) * _pointAngle) / Math.PI * 180;

                if (degAngle >= -135 && degAngle <= -45)
                {
                    px = (float)(px + (degAngle - (-45)) * boundRectSize.Width / 90d);
                }
                else if (degAngle <= -(360 - 135) && degAngle >= -(360 - 90))
                {
                    px = (float)(px - (degAngle - (-(360 - 45))) * boundRectSize.Width / 90d);
                }
                else if (degAngle <= 90 && degAngle >= 45)
                {
                    px = (float)(px - (degAngle - 45) * boundRectSize.Width / 90d);
                }
                else if (degAngle <= -(360 - 225) && degAngle >= -(360 - 135))
                {
                    px = px - boundRectSize.Width;
                }
                

                // The vertical shift uses the unreversed angle. py is the box's top edge with y
                // pointing up, so adding the height lifts the box above the anchor. Between −225
                // and −135 the box moves from above to below, centred at −180; between −45 and 45
                // it moves from below to above, centred at 0. Near the top it sits fully above,
                // and elsewhere it hangs below the anchor.
                degAngle = ((pointAngle) / Math.PI * 180);

                if (degAngle >= -(360 - 135) && degAngle <= -(360 - 225))
                {
                    py = (float)(py - (degAngle - (-(360 - 225))) * boundRectSize.Height / 90d);
                }
                else if (degAngle >= -(360 - 315) && degAngle <= 45)
                {
                    py = (float)(py + (degAngle - (-(360 - 315))) * boundRectSize.Height / 90d);
                }
                else if (degAngle <= -(360 - 135) && degAngle >= -(360 - 90) || degAngle <= 90 && degAngle >= 45)
                {
                    py = py + boundRectSize.Height;
                }

                // These lines convert to screen pixels by adding the centre and flipping y,
                // because screen y grows downward.
                px = cenLeft + px;
                py = cenTop - py;

                Rectangle textBound = new Rectangle((int)px, (int)py, boundRectSize.Width, boundRectSize.Height);

                bool isRTL = UtilDrawing.IsRTL(text);

                // When the text yields Arabic data-format runs and the rotation is 0 or ±90, it is
                // drawn as rich text. Every other case falls through to RenderLabel with the
                // optional ellipsis trimming.
                ArrayList runList = UtilDrawing.GetArabicDataFormatRunList(text, tickLabels.TextDirection, tickLabels.CellFont, false);

                if (runList.Count > 0 && (Math.Abs(tickLabels.Rotation) == 90 || tickLabels.Rotation == 0))
                {
                    // The graphics state is saved so that Restore after drawing undoes the
                    // translate and rotate applied for ±90.
                    GraphicsState state = g.Save();
                    RectangleF rangeRect = UtilDrawing.ToRectangleF(textBound);
                    if (tickLabels.Rotation != 0)
                    {
                        float x3 = rangeRect.X + rangeRect.Width / 2f;
                        float y3 = rangeRect.Y + rangeRect.Height / 2f;
                        // For ±90 the box is rebuilt centred on the origin with width and height
                        // swapped. The origin is then moved to the box centre and rotated by the
                        // negated angle.
                        rangeRect = new RectangleF(-rangeRect.Height / 2f, -rangeRect.Width / 2f, rangeRect.Height, rangeRect.Width);
                        g.TranslateTransform(x3, y3);
                        g.RotateTransform((float)(-tickLabels.Rotation));
                    }

                    TextAlignmentTypeChart hAlignment = TextAlignmentTypeChart.Center;
                    TextAlignmentTypeChart vAlignment = TextAlignmentTypeChart.Center;

                    RichCharactersCollection arabicCharsCollection = new RichCharactersCollection();
                    UtilDrawing.ToArabicRichText(runList, arabicCharsCollection, tickLabels.Font, textColor, new FontEffectChart());

                    RichAlignmentChart richAlignment = new RichAlignmentChart();
                    richAlignment.TextHorizontalAlignment = TextHelperChart2007.GetStringAlignment(hAlignment);
                    richAlignment.TextVerticalAlignment = TextHelperChart2007.GetStringAlignment(vAlignment);
                    RichTextChart richText = new RichTextChart(rangeRect, richAlignment, arabicCharsCollection, tickLabels.Font, isRTL, true);
                    richText.TextOpt = tickLabels.CellFont as TextOptions;
                    richText.warningCallback = chart.ImageOptions.WarningCallback;
                    richText.Render(g, chart.IsCallByPdf);
                    g.Restore(state);
                }
                else
                {
                    RenderLabel(g, textBound, text, tickLabels.Rotation, tickLabels.CellFont as TextOptions, labelFont,
                        textColor, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, stringTrim, chart.IsCallByPdf);
                }
                // The trimming format is created per label and disposed as soon as that label is
                // drawn.
                if (stringTrim != null)
                {
                    stringTrim.Dispose();
                }
                idx++;
            }
        }

        /// <summary>
        /// Joins the formatted value of every category level at pointIndex, each followed by a
        /// space, so the result ends in a space that separates it from the label text. Every level
        /// must have an entry at pointIndex for the indexer to succeed.
        /// </summary>
        private static string GetCategoriesText(ArrayList[] categories, int pointIndex, AxisRender2007 axis)
        {
            string strCate = "";

            for (int i = 0; i < categories.Length; i++)
            {
                IList cate = categories[i];
                CategoryLabelRender2007 labelRender = (CategoryLabelRender2007)cate[pointIndex];
                ChartRender2007 chart = axis.Chart;
                string scale = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, labelRender.LabelValue, labelRender.SourceFormat,
                    labelRender.IsCulture, chart.IsDate1904);

                strCate = strCate + scale + " ";
            }

            return strCate;
        }
        #endregion
    }
}
