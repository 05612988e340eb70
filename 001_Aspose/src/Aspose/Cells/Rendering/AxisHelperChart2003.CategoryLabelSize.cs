/*
 * Measures how much room a chart category axis needs for its tick labels and records the results
 * on the axis. GetCategoryAxisLabelSize first chooses the label texts: custom or linked category
 * labels, X values of an XY series, or the axis's own formatted scale values. It then takes one of
 * four sizing paths, chosen by the tick label rotation: automatic rotation, flat or vertical,
 * stacked characters (255), or any other fixed angle. The automatic and flat/vertical paths loop
 * and measure again while they adjust the tick label spacing, the share of the rectangle a label
 * may use and, on the automatic path, the rotation itself. Afterwards the height or width of any
 * multi-level category rows is added. The method stores the first-row size, the full size and how
 * far the first and last labels reach past the axis ends on the axis, which it changes as it runs.
 */
using System;
using System.Collections;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
    internal partial struct AxisHelperChart2003
    {
        /// <summary>
        /// Returns the width and height the category axis labels need inside rect. When
        /// isDisplayAxisSameAsBar is true, labels are spaced along rect's height and stacked across
        /// its width; otherwise they are spaced along the width. maxPointsCount is the number of
        /// categories. firstSeries decides whether the scales are X values of an XY series and
        /// supplies the X number format from its first point, so that point has to exist. Axis
        /// spacing, rotation, OffsetPixel and the TickMarkLabel size fields are all written as side
        /// effects.
        /// </summary>
        internal static Size GetCategoryAxisLabelSize(AbstractGraphics g, AxisRender2003 axis, Rectangle rect,int maxPointsCount,
            bool isDisplayAxisSameAsBar, SeriesRender2003 firstSeries)
        {
            // A hidden axis, labels turned off or an empty rect returns 0 x 0 at once. The axis
            // label fields are not written on this path, so they keep whatever values they held
            // before.
            if (!(axis.IsVisible && axis.TickLabelPosition != TickLabelPositionTypeChart.None) || UtilDrawing.IsEmptySize(rect))
            {
                return new Size(0, 0);
            }
           
            // A time-scale axis shows every scale value. Automatic spacing is switched off on the
            // axis itself and spacing is pinned to 1, so the automatic-spacing blocks in the loops
            // below never change it for such an axis.
            bool isTimeScale = false;
            if (axis.CategoryType == CategoryTypeChart.TimeScale)
            {
                isTimeScale = true;
                axis.IsAutoTickLabelSpacing = false;
                axis.TickLabelSpacing = 1;
            }
            
            // Works on a shallow copy, so the logarithmic conversion below replaces entries only
            // in the copy and leaves axis.Scales as it was for other users of the axis.
            ArrayList scales = (ArrayList)axis.Scales.Clone();
            
            // On a log axis each scale entry is replaced by the value UtilDrawing.GetPowerValue
            // returns for it, and all label formatting below reads these converted values rather
            // than the stored ones.
            if (axis.IsLogarithmic)
            {
                for (int i = 0; i < scales.Count; i++)
                {
                    scales[i] = UtilDrawing.GetPowerValue(Convert.ToDouble(scales[i]));
                }
            }
            
            // The owning chart supplies the series data, the 1904 date flag passed to every
            // formatting call, the data table flag and the IsCallByPdf flag passed to border
            // measurements.
            ChartRender2003 ch = axis.Chart;

            //Get category labels
            bool tmp = false;
            ArrayList categoryLabels;
            ArrayList[] categories;
            // The X axis reads the primary category labels and category levels; any other axis
            // reads the secondary set. tmp records whether that set carries custom labels, which
            // gates automatic rotation and the lookup of per-label formats on time-scale axes.
            if (axis.AxisType == AxisTypeChart.X)
            {
                categoryLabels = ch.NSeriesInternal.CategoryLabelsInternal;
                categories = ch.NSeriesInternal.Categories;

                tmp = ch.NSeriesInternal.HasCustomCategoryLabels;
               
            }
            else
            {
                categoryLabels = ch.NSeriesInternal.Category2LabelsInternal;
                categories = ch.NSeriesInternal.Categories2;

                tmp = ch.NSeriesInternal.HasCustomCategory2Labels;
               
            }
            // True only when multi-level category rows exist, labels are present and tick mark
            // labels are shown. With flat text in column layout it makes the automatic path
            // measure just the first label and widen its area by one pixel.
            bool bCategoryLabelsSource = false;
            if (categories != null && categories.Length != 0 && categoryLabels.Count > 0 && axis.TickMarkLabelPosition != TickLabelPositionTypeChart.None)
            {
                bCategoryLabelsSource = true;
            }

            // The tick label renderer holds the font, rotation, offset and format shared by all
            // labels on this axis, and rotation changes made below are stored on it.
            TickLabelsRender2003 tickLabelRender = axis.TickLabelsInternal;

            // Divisor that, together with the width of one measured character, turns the
            // renderer's Offset setting into OffsetPixel; it depends on the chart and on the bar
            // layout flag.
            float offsetParam = ChartUtil.GetAxisLabelOffsetParam(ch, isDisplayAxisSameAsBar);
            // X number format and culture flag of the first point of firstSeries, used only when
            // an XY series formats its raw X values directly.
            string xFormat = firstSeries.PointsInternal[0].XFormat;
            bool xValueIsCulture = firstSeries.PointsInternal[0].XValueIsCulture;
            // sourceFormat and isCulture are overwritten for each label that is formatted below;
            // they carry no meaning from one label to the next.
            string sourceFormat = "";
            bool isCulture = false;

            // Decides whether labels use their own source number format. Scatter and bubble series
            // need only a linked source. Other chart types qualify when categoryLabels is
            // non-empty and either the source is linked or multi-level category rows exist.
            bool isLinkedOrAutoGen = false;
            if (firstSeries.ResembleType == ChartTypeChart.Scatter
                || firstSeries.ResembleType == ChartTypeChart.Bubble)
            {
                if (tickLabelRender.LinkedSource)
                {
                    isLinkedOrAutoGen = true;
                }
            }
            else
            {
                if (tickLabelRender.LinkedSource && categoryLabels.Count > 0)
                {
                    isLinkedOrAutoGen = true;
                }
                if (categories != null && categories.Length != 0 && categoryLabels.Count > 0)
                {
                    isLinkedOrAutoGen = true;
                }
            }




            // areaTextSize is the box one label may occupy: its slot along the axis and a share of
            // the rectangle across it. Every path overwrites it before measuring, and the
            // category-level loop at the end reuses it.
            SizeF areaTextSize = new SizeF(0, 0);

            // count is the number of equal slots the axis length is split into. Labels between
            // categories, or a shown data table, give each of the maxPointsCount categories its
            // own slot. Otherwise the points span maxPointsCount - 1 intervals, floored at 1, so 5
            // points give 4 slots. A time-scale axis uses one slot per scale value.
            int count = 0;
            if (!isTimeScale)
            {
                if (axis.AxisBetweenCategories || ch.IsDataTableShown)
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
            }
            else
            {
                count = scales.Count;
            }
        
            // In column layout a label's width spans this many slots whenever the value exceeds
            // the current spacing, so labels get at least that much room even at low spacing.
            int maxTickLabelCount = GetMaxTickLabelCount(axis);
            // step is how much each automatic spacing change adds or removes. For category series
            // with less than one pixel per slot it becomes 10, and 100 when ten slots still cover
            // less than a pixel. E.g. width 50 with 2000 slots gives 0.025 px, then 0.25 px, so
            // step is 100. t only feeds that second test.
            int step = 1;

            
            if (!firstSeries.IsXValueSeries)
            {
                if (isDisplayAxisSameAsBar)
                {
                    if ((float)rect.Height / count < 1)
                    {
                        float t = (float)rect.Height / count * 10;
                        step *= 10;
                        if (t < 1)
                        {
                            t = (float)rect.Width / count * 10;
                            step *= 10;
                        }
                    }
                }
                else
                {
                    if ((float)rect.Width / count < 1)
                    {
                        float t = (float)rect.Width / count * 10;
                        step *= 10;
                        if (t < 1)
                        {
                            t = (float)rect.Width / count * 10;
                            step *= 10;
                        }
                    }
                }
            }
            

            // textWidth and textHeight are running maxima over the measured labels. tmpOffsetStart
            // and tmpOffsetEnd become how far labels stick out past the start and end of the axis.
            int textWidth = 0;
            int textHeight = 0;
            int tmpOffsetStart = 0;
            int tmpOffsetEnd = 0;

            //Get max textsize
            if (tickLabelRender.AutoRotation)
            {
                // Automatic rotation path. maxAreaRate is the share of the rectangle across the
                // axis that a label may use; it starts at 55% and shrinks while labels leave a lot
                // of room. subSize, the size of one 'a', is the unit for the fit tests that change
                // spacing or rotation.
                float maxAreaRate = 0.55f;
                int textWidthTemp = 0;
                int textHeightTemp = 0;
                float areaHeightTemp = 0;
                float areaWidthTemp = 0;
                bool needIncreaseTickLabelSpacing = false;
                SizeF subSize = TextHelperChart2003.GetTextSize(g, "a", tickLabelRender.Font);

                // counter counts finished passes. On pass 0 labels are formatted and measured.
                // Later passes reuse textCache, subTextCache (widest word and exact width per
                // label) and textBorderCache (unconstrained size), all indexed by scale position.
                int counter = 0;

                float[,] subTextCache = new float[scales.Count, 2];
                System.Drawing.Size[] textBorderCache = new System.Drawing.Size[scales.Count];
                String[] textCache = new String[scales.Count];
                // Each pass recomputes the area from the current spacing, rotation and maxAreaRate
                // and then measures the labels. A continue starts a new pass after one of those
                // has changed; the break at the end is reached only when a pass changes nothing.
                while (true)
                {
                    // Reset on every pass so the maxima and end overhangs describe only the latest
                    // measurement, not a pass made with an older spacing or rotation.
                    textWidth = 0;
                    textHeight = 0;
                    tmpOffsetStart = 0;
                    tmpOffsetEnd = 0;
                    
                    // minArea is the slot size along the axis. It is compared later with the
                    // widest word to decide whether custom labels must be rotated.
                    float minArea = 0;
                    // For an XY series the scale values are tick positions, so the axis splits
                    // into scales.Count - 1 intervals, at least 1. Each slot is widened by the
                    // rounded-up size TextHelperChart2003.GetDifferenceTextSize returns for the
                    // digit '3'.
                    if (firstSeries.IsXValueSeries)
                    {
                        // XY scatter
                        int realScaleCount = scales.Count - 1;
                        if (realScaleCount <= 0)
                        {
                            realScaleCount = 1;
                        }

                        //Get difference
                        SizeF diffSize = TextHelperChart2003.GetDifferenceTextSize(g, "3", tickLabelRender.Font);

                        if (isDisplayAxisSameAsBar)
                        {
                            areaTextSize.Height = (float)rect.Height / realScaleCount;
                            areaTextSize.Width = rect.Width * maxAreaRate;

                            // minArea includes this widening, so the rotation test below compares
                            // words against the widened slot.
                            areaTextSize.Height += UtilDrawing.ToCeilingInt(diffSize.Height);
                            minArea = areaTextSize.Height;
                        }
                        else
                        {
                            areaTextSize.Width = (float)rect.Width / realScaleCount;
                            areaTextSize.Height = rect.Height * maxAreaRate;
                            areaTextSize.Width += UtilDrawing.ToCeilingInt(diffSize.Width);
                            minArea = areaTextSize.Width;
                        }
                    }
                    else
                    {
                        //Not XYScatter
                        if (isDisplayAxisSameAsBar)
                        {
                            // Bar layout: a label may span TickLabelSpacing slots of the height.
                            // E.g. height 300, 30 slots and spacing 2 give 20 px, while the width
                            // is 55% of the rectangle at first.
                            areaTextSize.Height = (float)rect.Height / count * axis.TickLabelSpacing;
                            areaTextSize.Width = rect.Width * maxAreaRate;

                            // With automatic spacing, a slot thinner than one character grows the
                            // spacing by step and starts a new pass before any label is measured.
                            // The character's height is used for flat text and its width for
                            // vertical text, and growth stops once spacing reaches count.
                            if (axis.IsAutoTickLabelSpacing)
                            {
                                if (Math.Abs(tickLabelRender.Rotation) == 0
                                    && axis.TickLabelSpacing < count)
                                {
                                    if (areaTextSize.Height < subSize.Height)
                                    {
                                        axis.TickLabelSpacing = axis.TickLabelSpacing + step;
                                        continue;
                                    }
                                }
                                else if (Math.Abs(tickLabelRender.Rotation) == 90)
                                {
                                    if (areaTextSize.Height < subSize.Width && axis.TickLabelSpacing < count)
                                    {
                                        axis.TickLabelSpacing = axis.TickLabelSpacing + step;
                                        continue;
                                    }
                                }

                            }
                            // Taken after the spacing tests, so minArea reflects the spacing this
                            // pass actually measures with.
                            minArea = areaTextSize.Height;
                        }
                        else
                        {
                            // Column layout: the label width spans the larger of maxTickLabelCount
                            // and the current spacing, in slots. E.g. width 600, 60 slots, spacing
                            // 3 and maxTickLabelCount 2 give 30 px.
                            if (maxTickLabelCount > axis.TickLabelSpacing)
                            {
                                areaTextSize.Width = (float)rect.Width / count * maxTickLabelCount;
                            }
                            else
                            {
                                areaTextSize.Width = (float)rect.Width / count * axis.TickLabelSpacing;
                            }

                            areaTextSize.Height = rect.Height * maxAreaRate;

                            // Same one-character fit test as in the bar case: width is compared
                            // with the character's width for flat text and with its height for
                            // vertical text. Here there is no cap at count.
                            if (axis.IsAutoTickLabelSpacing)
                            {
                                if (Math.Abs(tickLabelRender.Rotation) == 0)
                                {
                                    if (areaTextSize.Width < subSize.Width)
                                    {
                                        axis.TickLabelSpacing = axis.TickLabelSpacing + step;
                                        continue;
                                    }
                                }
                                else if (Math.Abs(tickLabelRender.Rotation) == 90)
                                {
                                    if (areaTextSize.Width < subSize.Height)
                                    {
                                        axis.TickLabelSpacing = axis.TickLabelSpacing + step;
                                        continue;
                                    }
                                }
                            }
                            minArea = areaTextSize.Width;
                        }
                    }

                    // At 45 degrees offset is the pitch between neighbouring labels. The per-label
                    // loop uses it to give each label the room left from its centre to the far end
                    // of the rectangle.
                    float offset = 0;
                    if (tickLabelRender.Rotation == 45)
                    {
                        if (firstSeries.IsXValueSeries)
                        {
                            int realScaleCount = scales.Count - 1;
                            if (realScaleCount <= 0)
                            {
                                realScaleCount = 1;
                            }

                            if (isDisplayAxisSameAsBar)
                            {
                                offset = rect.Height / (float)realScaleCount;
                            }
                            else
                            {
                                offset = rect.Width / (float)realScaleCount;
                            }
                        }
                        else
                        {
                            if (isDisplayAxisSameAsBar)
                            {
                                offset = (float)rect.Height / count;
                            }
                            else
                            {
                                offset = (float)rect.Width / count;
                            }
                        }
                    }

                    // maxWordWidth and maxStringWidth collect the widest single word and the
                    // widest one-line string of this pass for the rotation tests after the loop.
                    float maxWordWidth = 0;
                    float maxStringWidth = 0;
                    int tmpIndex = 0;
                    // Visits every scale entry; this path does not skip by spacing. tmpIndex is
                    // the same position counted from the other end of the axis.
                    for (int i = 0; i < scales.Count; i++)
                    {
                        tmpIndex = scales.Count - 1 - i;
                        // At 45 degrees the area along the axis is the length left beyond the
                        // label's centre, counted from the end chosen by plot order, and then
                        // floored at maxAreaRate of the rectangle. E.g. width 400, four labels,
                        // offset 100, normal order, i = 1: tmpIndex 2 gives 400 - 200 - 50 = 150,
                        // raised to 0.55 x 400 = 220.
                        if (tickLabelRender.Rotation == 45)
                        {
                            if (isDisplayAxisSameAsBar)
                            {
                                if (axis.IsPlotOrderReversed)
                                {
                                    if (tickLabelRender.Rotation > 0)
                                    {
                                        areaTextSize.Width = rect.Width * maxAreaRate;
                                        areaTextSize.Height = rect.Height - i * offset - offset / 2;
                                    }
                                    else
                                    {
                                        areaTextSize.Width = rect.Width * maxAreaRate;
                                        areaTextSize.Height = rect.Height - tmpIndex * offset - offset / 2;
                                    }
                                }
                                else
                                {
                                    if (tickLabelRender.Rotation > 0)
                                    {
                                        areaTextSize.Width = rect.Width * maxAreaRate;
                                        areaTextSize.Height = rect.Height - tmpIndex * offset - offset / 2;
                                    }
                                    else
                                    {
                                        areaTextSize.Width = rect.Width * maxAreaRate;
                                        areaTextSize.Height = rect.Height - i * offset - offset / 2;
                                    }
                                }

                            }
                            else
                            {
                                if (axis.IsPlotOrderReversed)
                                {
                                    if (tickLabelRender.Rotation > 0)
                                    {
                                        areaTextSize.Width = rect.Width - i * offset - offset / 2;
                                        areaTextSize.Height = rect.Height * maxAreaRate;
                                    }
                                    else
                                    {
                                        areaTextSize.Width = rect.Width - tmpIndex * offset - offset / 2;
                                        areaTextSize.Height = rect.Height * maxAreaRate;
                                    }
                                }
                                else
                                {
                                    if (tickLabelRender.Rotation > 0)
                                    {
                                        areaTextSize.Width = rect.Width - tmpIndex * offset - offset / 2;
                                        areaTextSize.Height = rect.Height * maxAreaRate;
                                    }
                                    else
                                    {
                                        areaTextSize.Width = rect.Width - i * offset - offset / 2;
                                        areaTextSize.Height = rect.Height * maxAreaRate;
                                    }
                                }
                            } 
                              

                            if (areaTextSize.Width < rect.Width * maxAreaRate)
                            {
                                areaTextSize.Width = rect.Width * maxAreaRate;
                            }
                            if (areaTextSize.Height < rect.Height * maxAreaRate)
                            {
                                areaTextSize.Height = rect.Height * maxAreaRate;
                            }
                        }

                        // Only on the first label of the first pass, the renderer's Offset is
                        // converted to pixels: the width of 'a' times Offset divided by
                        // offsetParam, rounded up.
                        if (i == 0 && counter <= 0)
                        {
                            axis.TickLabelsInternal.OffsetPixel =
                                UtilDrawing.ToCeilingInt(
                                    subSize.Width * axis.TickLabelsInternal.Offset / offsetParam);
                        }

                        string tmpString;
                        // The label is formatted on the first pass, or when its cache entry is
                        // still empty. Later passes change only spacing, rotation and area, so the
                        // cached string is reused.
                        if (counter <= 0 || textCache[i] == null)
                        {
                            tmpString = "";
                            if (isTimeScale)
                            {
                                // Time-scale labels with custom linked labels start from the
                                // axis's own formatting. Then they search for the category label
                                // whose value converts to the same integer as the scale entry and
                                // format again with that label's source format and culture. With
                                // no match, the axis formatting stays.
                                if (isLinkedOrAutoGen && tmp)
                                {
                                    tmpString = FormatScale(axis, scales[i]);
                                    
                                    //Get the source format and culture information.
                                    foreach (CategoryLabelRender2003 label in categoryLabels)
                                    {
                                        int tmpIndex2;
                                        if (Chart2DHelperChart2003.ConvertObjectToInt(label.LabelValue, ch.IsDate1904, out tmpIndex2)
                                            && tmpIndex2 == Convert.ToInt32(scales[i]))
                                        {
                                            sourceFormat = label.SourceFormat;
                                            isCulture = label.IsCulture;
                                            tmpString = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, scales[i], sourceFormat, isCulture, ch.IsDate1904);
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    tmpString = FormatScale(axis, scales[i]);
                                }
                            }
                            else
                            {
                                // Category labels take the format and culture of the label at the
                                // same index, or none past the end of categoryLabels. An XY series
                                // without axis.IsCombineScatter instead formats the raw X value,
                                // the scale entry times 10 to the power of the display unit's log,
                                // with the first point's X format.
                                if (isLinkedOrAutoGen)
                                {
                                    sourceFormat = (i < categoryLabels.Count) ? ((CategoryLabelRender2003)categoryLabels[i]).SourceFormat : "";
                                    isCulture = (i < categoryLabels.Count) ? ((CategoryLabelRender2003)categoryLabels[i]).IsCulture : false;
                                    if (firstSeries.IsXValueSeries && !axis.IsCombineScatter)
                                    {
                                        tmpString = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, Convert.ToDouble(scales[i]) * Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog()), xFormat, xValueIsCulture, ch.IsDate1904);
                                    }
                                    else
                                    {
                                        tmpString = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, scales[i], sourceFormat, isCulture, ch.IsDate1904);
                                    }
                                }
                                else
                                {
                                    tmpString = FormatScale(axis, scales[i]);
                                }
                            }
                            // The string is stored by scale index, so later passes return exactly
                            // what this pass measured.
                            textCache[i] = tmpString;
                        }
                        else
                        {
                            tmpString = textCache[i];
                        }
                        //Calculate the size of the ticklabel with the specified size.
                        float maxWord;
                        float stringWidth;
                        // The widest single word and the exact one-line width are measured once
                        // per label and cached, because neither depends on spacing, rotation or
                        // area.
                        if (counter <= 0)
                        {
                            maxWord = TextHelperChart2003.GetMaxWordSize(g, tmpString, tickLabelRender.Font);                        
                            SizeF exactSize = TextHelperChart2003.GetExactTextSize(g,tmpString,tickLabelRender.Font);
                            stringWidth = exactSize.Width;
                            subTextCache[i,0] = maxWord;
                            subTextCache[i, 1] = stringWidth;
                        }
                        else
                        {
                            maxWord = subTextCache[i, 0];
                            stringWidth = subTextCache[i, 1];
                        }
                        
                        if (maxWord > maxWordWidth)
                        {
                            maxWordWidth = maxWord;
                        }

                        if (stringWidth > maxStringWidth)
                        {
                            maxStringWidth = stringWidth;
                        }

                        // With multi-level category rows, flat text and column layout, the area
                        // gets one extra pixel. Only the first label is measured in that case,
                        // because of the break further down.
                        if (bCategoryLabelsSource && tickLabelRender.Rotation == 0 && !isDisplayAxisSameAsBar)
                        {
                            areaTextSize.Width += 1;
                        }

                        Size textSize = new Size(0, 0);

                        // Custom labels, rotated text or an explicit tick label format are
                        // measured against areaTextSize with centred alignment. Otherwise the text
                        // does not depend on the area, so its plain size is computed once and
                        // cached for later passes.
                        if ((tmp || tickLabelRender.Rotation != 0) ||
                            axis.TickLabelsInternal.Format != "")
                        {
                            textSize =
                                TextHelperChart2003.GetTextBorderSize(g, tmpString, tickLabelRender.Rotation,
                                    tickLabelRender.Font,
                                    areaTextSize, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, ch.IsCallByPdf);
                        }
                        else
                        {
                            if (counter <= 0)
                            {
                                textSize = TextHelperChart2003.GetTextSize(g, tmpString, tickLabelRender.Font);
                                textBorderCache[i] = textSize;
                            }
                            else
                            {
                                textSize = textBorderCache[i];
                            }
                        }
                        
                        // The largest width and height over all labels become the first-row size
                        // of this pass.
                        if (textSize.Width > textWidth)
                        {
                            textWidth = textSize.Width;
                        }

                        if (textSize.Height > textHeight)
                        {
                            textHeight = textSize.Height;
                        }

                        // Half the first and the last label's size along the axis: how far a
                        // centred label at each end sticks out past its position. With a single
                        // scale entry both come from the same label.
                        if (i == 0)
                        {
                            if (isDisplayAxisSameAsBar)
                            {
                                tmpOffsetStart = textSize.Height / 2;
                            }
                            else
                            {
                                tmpOffsetStart = textSize.Width / 2;
                            }
                        }

                        if (i == scales.Count - 1)
                        {
                            if (isDisplayAxisSameAsBar)
                            {
                                tmpOffsetEnd = textSize.Height / 2;
                            }
                            else
                            {
                                tmpOffsetEnd = textSize.Width / 2;
                            }
                        }
                        // In this case only the first label is measured. counter is decremented
                        // before the break, so the increment after the loop leaves it unchanged,
                        // and every later pass stays in first-pass mode and formats and measures
                        // anew.
                        if (bCategoryLabelsSource && i == 0 && tickLabelRender.Rotation == 0 && !isDisplayAxisSameAsBar)
                        {
                            counter--;
                            break;
                        }
                    }
                    counter++;

                    // The first-row sizes are written on every pass, so the axis ends up with the
                    // values of the final pass.
                    axis.TickMarkLabelHeightOfFirstRow = textHeight;
                    axis.TickMarkLabelWidthOfFirstRow = textWidth;

                    // Custom labels whose widest word does not fit in one slot are turned step by
                    // step. They go from 0 to 45 degrees when the flat text measures taller than
                    // 1.5 times an 'a', and from 45 to 90 when the tests on the turned string
                    // fail. Each change starts a new pass, and the angle stays on the renderer
                    // after this call.
                    if (tmp && minArea < maxWordWidth)
                    {
                        if (isDisplayAxisSameAsBar)
                        {
                            if (tickLabelRender.Rotation == 0
                                && textHeight > subSize.Height * 1.5f)
                            {
                                tickLabelRender.Rotation = 45;
                                continue;
                            }
                            if (tickLabelRender.Rotation == 45)
                            {

                                // Projected width of the longest one-line string at 45 degrees:
                                // string width times cos plus one line height times sin. E.g. a
                                // 100 px string with a 14 px line gives 70.7 + 9.9 = 80.6 px; if
                                // that exceeds the measured width, rotation moves to 90.
                                double radians = Math.Abs(tickLabelRender.Rotation) / 180.0 * Math.PI;                           
                                double currentWidth = 
                                    maxStringWidth * Math.Cos(radians) + subSize.Height * Math.Sin(radians);
                                if (currentWidth > textWidth)
                                {
                                    tickLabelRender.Rotation = 90;
                                    continue;
                                }
                            }
                        }
                        else
                        {
                            if (tickLabelRender.Rotation == 0
                                && textHeight > subSize.Height * 1.5f)
                            {
                                tickLabelRender.Rotation = 45;
                                continue;
                            }

                            if (tickLabelRender.Rotation == 45)
                            {
                                double radians = Math.Abs(tickLabelRender.Rotation) / 180.0 * Math.PI;

                                // With multi-level category rows, the column layout uses the same
                                // projection test as the bar layout.
                                if (bCategoryLabelsSource)
                                {
                                    double currentWidth =
                                        maxStringWidth * Math.Cos(radians) + subSize.Height * Math.Sin(radians);

                                    if (currentWidth > textWidth)
                                    {
                                        tickLabelRender.Rotation = 90;
                                        continue;
                                    }
                                }
                                else
                                {
                                    // Otherwise 90 degrees is chosen in two cases. The first is
                                    // when the projected string is taller than 30% of the
                                    // rectangle while the slot is wider than 2.5 character
                                    // heights. The second is when two rotated lines plus 3 px
                                    // exceed the slot: with a 14 px line, 14 x 0.707 x 2 + 3 is
                                    // about 22.8, so a 20 px slot forces 90.
                                    double currentWidth =
                                        maxStringWidth * Math.Cos(radians) + subSize.Height * Math.Sin(radians);
                                
                                    if (currentWidth > rect.Height * 0.3f && minArea > 2.5 * subSize.Height)
                                    {
                                        tickLabelRender.Rotation = 90;
                                        continue;
                                    }
                                    double currentHeight =
                                        subSize.Height * Math.Cos(radians) * 2 + 3;
                                    if (currentHeight > minArea)
                                    {
                                        tickLabelRender.Rotation = 90;
                                        continue;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // For labels that fit, or are not custom, maxAreaRate is cut to four
                        // fifths and the pass repeats while the area is much bigger than the text.
                        // Bar layout needs the area height above 2.5 times the text height, a rate
                        // above 0.2 and the widest word under 80% of the area width. This allows
                        // up to five cuts from 0.55, down to about 0.18.
                        if (isDisplayAxisSameAsBar)
                        {
                            if (areaTextSize.Height / textHeight > 2.5 && maxAreaRate > 0.2 && areaTextSize.Width * 4 / 5 > maxWordWidth)
                            {
                                maxAreaRate = maxAreaRate * 4 / 5;
                                continue;
                            }
                        }
                        else
                        {
                            // Column layout cuts the rate while the area is more than twice the
                            // text width and the rate is above 0.3. That gives at most three cuts:
                            // 0.55, 0.44, 0.352, 0.2816.
                            if (areaTextSize.Width / textWidth > 2 && maxAreaRate > 0.3)
                            {
                                maxAreaRate = maxAreaRate * 4 / 5;
                                continue;
                            }
                        }
                    }

                    // Automatic spacing grows by step while three things hold: the widest label
                    // (tallest in bar layout) is bigger than its area less 5 px, spacing is below
                    // count, and the sizes or area changed since the last increase. When growth
                    // stops, spacing drops back one step, floored at 1.
                    // needIncreaseTickLabelSpacing then shuts this block off, and one last pass
                    // measures at that spacing.
                    if (axis.IsAutoTickLabelSpacing && !needIncreaseTickLabelSpacing)
                    {
                        if (isDisplayAxisSameAsBar)
                        {
                            if ((textWidth != textWidthTemp
                            || textHeight != textHeightTemp
                            || areaHeightTemp != areaTextSize.Height)
                            && textHeight > areaTextSize.Height - 5
                            && axis.TickLabelSpacing < count
                            )
                            {
                                // Remembers the sizes and area that caused this increase. A later
                                // pass with identical values cannot increase again, which ends the
                                // growth even if the label still does not fit.
                                textWidthTemp = textWidth;
                                textHeightTemp = textHeight;
                                areaHeightTemp = areaTextSize.Height;

                                axis.TickLabelSpacing = axis.TickLabelSpacing + step;
                                continue;
                            }
                            else
                            {
                                // Spacing 1 cannot drop, so the pass falls through to the final
                                // break without the extra measuring pass.
                                if (axis.TickLabelSpacing > 1)
                                {
                                    axis.TickLabelSpacing = axis.TickLabelSpacing - step;
                                    if (axis.TickLabelSpacing < 1)
                                    {
                                        axis.TickLabelSpacing = 1;
                                    }
                                    needIncreaseTickLabelSpacing = true;
                                    continue;
                                }
                            }
                        }
                        else
                        {
                            if ((textWidth != textWidthTemp
                                || textHeight != textHeightTemp
                                || areaWidthTemp != areaTextSize.Width)
                                && textWidth > areaTextSize.Width - 5
                                && axis.TickLabelSpacing < count
                                )
                            {
                                textWidthTemp = textWidth;
                                textHeightTemp = textHeight;
                                areaWidthTemp = areaTextSize.Width;

                                axis.TickLabelSpacing = axis.TickLabelSpacing + step;
                                continue;
                            }
                            else
                            {
                                if (axis.TickLabelSpacing > 1)
                                {
                                    axis.TickLabelSpacing = axis.TickLabelSpacing - step;
                                    if (axis.TickLabelSpacing < 1)
                                    {
                                        axis.TickLabelSpacing = 1;
                                    }
                                    needIncreaseTickLabelSpacing = true;
                                    continue;
                                }
                            }
                        }
                    }
                    // With reversed plot order the first label sits at the other end of the axis,
                    // so the start and end overhangs swap.
                    if (axis.IsPlotOrderReversed)
                    {
                        int tmpStart = tmpOffsetStart;
                        tmpOffsetStart = tmpOffsetEnd;
                        tmpOffsetEnd = tmpStart;
                    }
                    break;
                }
            }
            else if (tickLabelRender.Rotation == 0 
                || tickLabelRender.Rotation == 90 || tickLabelRender.Rotation == -90)
            {
                // Flat or vertical path. Its structure is the same as the automatic path, but it
                // never changes the rotation, starts the rate at 50% and caches only the formatted
                // strings.
                float maxAreaRate = 0.5f;
                
                int textWidthTemp = 0;
                int textHeightTemp = 0;
                bool needIncreaseTickLabelSpacing = false;

                // subSize is one 'a'. Its width converts Offset to pixels, and its size is the
                // one-character unit for the spacing tests.
                SizeF subSize = TextHelperChart2003.GetTextSize(g, "a", tickLabelRender.Font);

                int counter = 0;

                String[] textCache = new String[scales.Count];
                // Before the pass loop, finds the widest single word among the labels shown at the
                // current spacing. In column layout with flat text it later sets the least area
                // width, so the area is never narrower than that word.
                float maxStringWidth = 0;
                // Steps by TickLabelSpacing, so only the labels that will be shown count, and it
                // uses the spacing as it was before the loop below changes it.
                for (int i = 0; i < scales.Count; i += axis.TickLabelSpacing)
                {
                    string tmpString = "";

                    if (isTimeScale)
                    {
                        if (isLinkedOrAutoGen && tmp)
                        {
                            tmpString = FormatScale(axis, scales[i]);

                            //Get the source format and culture information.
                            foreach (CategoryLabelRender2003 label in categoryLabels)
                            {
                                int tmpIndex;
                                if (Chart2DHelperChart2003.ConvertObjectToInt(label.LabelValue, ch.IsDate1904, out tmpIndex)
                                    && tmpIndex == Convert.ToInt32(scales[i]))
                                {
                                    sourceFormat = label.SourceFormat;
                                    isCulture = label.IsCulture;
                                    tmpString = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, 
                                        scales[i], sourceFormat, isCulture, ch.IsDate1904);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            tmpString = FormatScale(axis, scales[i]);
                        }
                    }
                    else
                    {
                        if (isLinkedOrAutoGen)
                        {
                            sourceFormat = (i < categoryLabels.Count) ? ((CategoryLabelRender2003)categoryLabels[i]).SourceFormat : "";
                            isCulture = (i < categoryLabels.Count) ? ((CategoryLabelRender2003)categoryLabels[i]).IsCulture : false;

                            if (firstSeries.IsXValueSeries && !axis.IsCombineScatter)
                            {
                                tmpString = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, Convert.ToDouble(scales[i]) * Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog()), xFormat, xValueIsCulture, ch.IsDate1904);
                            }
                            else
                            {
                                tmpString = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo,scales[i], sourceFormat, isCulture, ch.IsDate1904);
                            }

                        }
                        else
                        {
                            tmpString = FormatScale(axis, scales[i]);
                        }
                    }

                    // Despite its name, maxStringWidth on this path holds the widest single word
                    // as returned by GetMaxWordSize, not whole strings.
                    float maxWord = TextHelperChart2003.GetMaxWordSize(g, tmpString, tickLabelRender.Font);
                    if (maxWord > maxStringWidth)
                    {
                        maxStringWidth = maxWord;
                    }

                }
                // Each pass computes the area, measures the shown labels and then either shrinks
                // the rate, changes the spacing and repeats, or stops.
                while (true)
                {
                    textWidth = 0;
                    textHeight = 0;
                    tmpOffsetStart = 0;
                    tmpOffsetEnd = 0;

                    // XY series use the interval between scale positions plus the size returned
                    // for '3', and leave the spacing untouched.
                    if (firstSeries.IsXValueSeries)
                    {
                        int realScaleCount = scales.Count - 1;
                        if (realScaleCount <= 0)
                        {
                            realScaleCount = 1;
                        }
                        SizeF diffSize = TextHelperChart2003.GetDifferenceTextSize(g, "3", tickLabelRender.Font);

                        if (isDisplayAxisSameAsBar)
                        {
                            areaTextSize.Height = (float)rect.Height / realScaleCount;
                            areaTextSize.Width = rect.Width * maxAreaRate;
                            areaTextSize.Height += UtilDrawing.ToCeilingInt(diffSize.Height);
                        }
                        else
                        {
                            areaTextSize.Width = (float)rect.Width / realScaleCount;
                            areaTextSize.Height = rect.Height * maxAreaRate;
                            areaTextSize.Width += UtilDrawing.ToCeilingInt(diffSize.Width);
                        }
                    }
                    else
                    {
                        if (isDisplayAxisSameAsBar)
                        {
                            // Same slot sizes and one-character fit tests as in the automatic
                            // path.
                            areaTextSize.Height = (float)rect.Height / count * axis.TickLabelSpacing;
                            areaTextSize.Width = rect.Width * maxAreaRate;

                            if (axis.IsAutoTickLabelSpacing)
                            {
                                if (Math.Abs(tickLabelRender.Rotation) == 0
                                    && axis.TickLabelSpacing < count)
                                {
                                    if (areaTextSize.Height < subSize.Height)
                                    {
                                        axis.TickLabelSpacing = axis.TickLabelSpacing + step;
                                        continue;
                                    }
                                }
                                else if (Math.Abs(tickLabelRender.Rotation) == 90)
                                {
                                    if (areaTextSize.Height < subSize.Width && axis.TickLabelSpacing < count)
                                    {
                                        axis.TickLabelSpacing = axis.TickLabelSpacing + step;
                                        continue;
                                    }
                                }
                            }
                        }
                        else
                        {
                            if (maxTickLabelCount > axis.TickLabelSpacing)
                            {
                                areaTextSize.Width = (float)rect.Width / count * maxTickLabelCount;
                            }
                            else
                            {
                                areaTextSize.Width = (float)rect.Width / count * axis.TickLabelSpacing;
                            }

                            areaTextSize.Height = rect.Height * maxAreaRate;

                            // Flat labels in column layout grow the spacing by 1 rather than by
                            // step; vertical ones grow by step. There is no cap at count here.
                            if (axis.IsAutoTickLabelSpacing)
                            {
                                if (Math.Abs(tickLabelRender.Rotation) == 0)
                                {
                                    if (areaTextSize.Width < subSize.Width)
                                    {
                                        axis.TickLabelSpacing = axis.TickLabelSpacing + 1;
                                        continue;
                                    }
                                }
                                else if (Math.Abs(tickLabelRender.Rotation) == 90)
                                {
                                    if (areaTextSize.Width < subSize.Height)
                                    {
                                        axis.TickLabelSpacing = axis.TickLabelSpacing + step;
                                        continue;
                                    }
                                }
                            }
                            // For flat labels in column layout, when spacing is fixed or the
                            // automatic spacing has already backed off, the area is widened to at
                            // least the widest word found before the loop.
                            if (Math.Abs(tickLabelRender.Rotation) == 0
                                && (!axis.IsAutoTickLabelSpacing || (axis.IsAutoTickLabelSpacing & needIncreaseTickLabelSpacing)))
                            {
                                if (areaTextSize.Width < maxStringWidth)
                                {
                                    areaTextSize.Width = maxStringWidth;
                                }
                            }
                        }
                    }

                    // Only labels at multiples of the spacing are measured, so the last scale
                    // entry sets tmpOffsetEnd only when its index is such a multiple. E.g. with 10
                    // entries, spacing 3 visits 0, 3, 6, 9 and reaches the last one, while spacing
                    // 4 visits 0, 4, 8 and the end overhang stays 0.
                    for (int i = 0; i < scales.Count; i+= axis.TickLabelSpacing)
                    {
                        // OffsetPixel is set once, on the first pass, using
                        // UtilDrawing.ToGeneralInt rather than the rounding up used on the
                        // automatic path.
                        if (i == 0 && counter <= 0)
                        {
                            axis.TickLabelsInternal.OffsetPixel =
                               UtilDrawing.ToGeneralInt(
                               subSize.Width * axis.TickLabelsInternal.Offset / offsetParam);
                        }

                        string tmpString;
                        // textCache holds strings by scale index. Entries reached for the first
                        // time after the spacing changed are still null and are formatted here.
                        if (counter <= 0 || textCache[i] == null)
                        {
                            tmpString = "";
                            if (isTimeScale)
                            {
                                if (isLinkedOrAutoGen && tmp)
                                {
                                    tmpString = FormatScale(axis, scales[i]);


                                    //Get the source format and culture information.
                                    foreach (CategoryLabelRender2003 label in categoryLabels)
                                    {
                                        int tmpIndex;
                                        if (Chart2DHelperChart2003.ConvertObjectToInt(label.LabelValue, ch.IsDate1904, out tmpIndex)
                                            && tmpIndex == Convert.ToInt32(scales[i]))
                                        {
                                            sourceFormat = label.SourceFormat;
                                            isCulture = label.IsCulture;
                                            tmpString = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, scales[i], sourceFormat, isCulture, ch.IsDate1904);
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    tmpString = FormatScale(axis, scales[i]);
                                }
                            }
                            else
                            {
                                if (isLinkedOrAutoGen)
                                {
                                    sourceFormat = (i < categoryLabels.Count) ? ((CategoryLabelRender2003)categoryLabels[i]).SourceFormat : "";
                                    isCulture = (i < categoryLabels.Count) ? ((CategoryLabelRender2003)categoryLabels[i]).IsCulture : false;
                                    if (firstSeries.IsXValueSeries && !axis.IsCombineScatter)
                                    {
                                        tmpString = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, Convert.ToDouble(scales[i]) * Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog()), xFormat, xValueIsCulture, ch.IsDate1904);
                                    }
                                    else
                                    {
                                        tmpString = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, scales[i], sourceFormat, isCulture, ch.IsDate1904);
                                    }
                                }
                                else
                                {
                                    tmpString = FormatScale(axis, scales[i]);
                                }
                            }
                            textCache[i] = tmpString;
                        }
                        else
                        {
                            tmpString = textCache[i];
                        }

                        // Every shown label is measured against the current area, using its
                        // rotation and centred alignment.
                        Size textSize = TextHelperChart2003.GetTextBorderSize(g, tmpString, tickLabelRender.Rotation,
                            tickLabelRender.Font,
                            areaTextSize, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, ch.IsCallByPdf);

                        // Flat text whose measured height is 1.5 to 3 font heights is measured
                        // again as one line with TextHelperChart2007.GetExactTextSize. If that
                        // line fits the area width and is at least as wide as the border size, the
                        // one-line size replaces it. E.g. font height 12 and measured height 26
                        // give 2.17, which triggers the check.
                        if (tickLabelRender.Rotation == 0)
                        {
                            float tmpRate = (float)textSize.Height / (float)tickLabelRender.Font.Height;
                            if (tmpRate > 1.5 && tmpRate < 3)
                            {
                                SizeF stringSize = TextHelperChart2007.GetExactTextSize(g, tmpString, tickLabelRender.Font);
                                if (stringSize.Width < areaTextSize.Width && stringSize.Width >= textSize.Width)
                                {
                                    textSize.Width = UtilDrawing.ToCeilingInt(stringSize.Width);
                                    textSize.Height = UtilDrawing.ToCeilingInt(stringSize.Height);
                                }
                            }
                        }
                        else
                        {
                            // Vertical text compares its width with the font height (1.4 to 3) and
                            // the one-line width with the area height. When the line fits, width
                            // and height are taken crosswise from the one-line size, because the
                            // rotated line's length lies along the height.
                            float tmpRate = (float)textSize.Width / (float)tickLabelRender.Font.Height;
                            if (tmpRate > 1.4 && tmpRate < 3)
                            {
                                SizeF stringSize = TextHelperChart2007.GetExactTextSize(g, tmpString, tickLabelRender.Font);
                                if (stringSize.Width < areaTextSize.Height && stringSize.Width >= textSize.Width)
                                {
                                    textSize.Height = UtilDrawing.ToCeilingInt(stringSize.Width);
                                    textSize.Width = UtilDrawing.ToCeilingInt(stringSize.Height);
                                }
                            }
                        }


                        if (textSize.Width > textWidth)
                        {
                            textWidth = textSize.Width;
                        }

                        if (textSize.Height > textHeight)
                        {
                            textHeight = textSize.Height;
                        }
                        if (i == 0)
                        {
                            if (isDisplayAxisSameAsBar)
                            {
                                tmpOffsetStart = textSize.Height / 2;
                            }
                            else
                            {
                                tmpOffsetStart = textSize.Width / 2;
                            }
                        }

                        if (i ==  scales.Count - 1)
                        {
                            if (isDisplayAxisSameAsBar)
                            {
                                tmpOffsetEnd = textSize.Height / 2;
                            }
                            else
                            {
                                tmpOffsetEnd = textSize.Width / 2;
                            }
                        }
                    }
                    // Later passes take their strings from textCache, and OffsetPixel is not
                    // recomputed.
                    counter++;

                    axis.TickMarkLabelHeightOfFirstRow = textHeight;
                    axis.TickMarkLabelWidthOfFirstRow = textWidth;

                    // Time-scale axes skip the rate shrinking. Other axes cut the rate to four
                    // fifths while the area is more than 2.5 times the text height (bar) or twice
                    // its width (column) and the rate is above 0.3, which allows at most three
                    // cuts: 0.5, 0.4, 0.32, 0.256.
                    if (!isTimeScale)
                    {
                        if (isDisplayAxisSameAsBar)
                        {
                            if (areaTextSize.Height / textHeight > 2.5 && maxAreaRate > 0.3)
                            {
                                maxAreaRate = maxAreaRate * 4 / 5;
                                continue;
                            }
                        }
                        else
                        {
                            if (areaTextSize.Width / textWidth > 2 && maxAreaRate > 0.3)
                            {
                                maxAreaRate = maxAreaRate * 4 / 5;
                                continue;
                            }
                        }
                    }
                    
                    // Same grow-then-back-off spacing rule as on the automatic path, except that
                    // only changes in the measured width or height count, not changes in the area.
                    if (axis.IsAutoTickLabelSpacing && !needIncreaseTickLabelSpacing)
                    {
                        if (isDisplayAxisSameAsBar)
                        {
                            if ((textWidth != textWidthTemp
                            || textHeight != textHeightTemp)
                            && textHeight > areaTextSize.Height - 5
                            && axis.TickLabelSpacing < count
                            )
                            {
                                textWidthTemp = textWidth;
                                textHeightTemp = textHeight;

                                axis.TickLabelSpacing = axis.TickLabelSpacing + step;
                                continue;
                            }
                            else
                            {
                                if (axis.TickLabelSpacing > 1)
                                {
                                    axis.TickLabelSpacing = axis.TickLabelSpacing - step;
                                    if (axis.TickLabelSpacing < 1)
                                    {
                                        axis.TickLabelSpacing = 1;
                                    }
                                    needIncreaseTickLabelSpacing = true;
                                    continue;
                                }
                            }
                        }
                        else
                        {
                            if ((textWidth != textWidthTemp
                                || textHeight != textHeightTemp)
                                && textWidth > areaTextSize.Width - 5
                                && axis.TickLabelSpacing < count
                                )
                            {
                                textWidthTemp = textWidth;
                                textHeightTemp = textHeight;

                                axis.TickLabelSpacing = axis.TickLabelSpacing + step;
                                continue;
                            }
                            else
                            {
                                if (axis.TickLabelSpacing > 1)
                                {
                                    axis.TickLabelSpacing = axis.TickLabelSpacing - step;
                                    if (axis.TickLabelSpacing < 1)
                                    {
                                        axis.TickLabelSpacing = 1;
                                    }
                                    needIncreaseTickLabelSpacing = true;
                                    continue;
                                }
                            }
                        }
                    }
                    if (axis.IsPlotOrderReversed)
                    {
                        int tmpStart = tmpOffsetStart;
                        tmpOffsetStart = tmpOffsetEnd;
                        tmpOffsetEnd = tmpStart;
                    }
                    break;
                }

            }
            else if (tickLabelRender.Rotation == 255)
            {
                // Rotation 255 stacks the characters of a label vertically. Labels are one 'H'
                // wide and as tall as the longest label's character count times one 'H' height,
                // capped at half the rectangle. E.g. a 7-character label with a 15 px 'H' gives
                // 105 px, which a 160 px rectangle cuts to 80.
                Size subSize = TextHelperChart2003.GetTextSize(g, "H", tickLabelRender.Font);

                string maxStr = "";

                // Only string lengths matter, so labels are formatted but not measured, stepping
                // by spacing. When lengths tie, the first longest label is kept.
                for (int i = 0; i < scales.Count; i += axis.TickLabelSpacing)
                {
                    if (i == 0)
                    {
                        // The first label visited is always index 0, so OffsetPixel is set exactly
                        // once here.
                        axis.TickLabelsInternal.OffsetPixel =
                            UtilDrawing.ToGeneralInt(
                            subSize.Width * axis.TickLabelsInternal.Offset / offsetParam);
                    }

                    string tmpString = "";
                    if (isTimeScale)
                    {
                        if (isLinkedOrAutoGen && tmp)
                        {
                            tmpString = FormatScale(axis, scales[i]);


                            //Get the source format and culture information.
                            foreach (CategoryLabelRender2003 label in categoryLabels)
                            {
                                int tmpIndex;
                                if (Chart2DHelperChart2003.ConvertObjectToInt(label.LabelValue, ch.IsDate1904, out tmpIndex)
                                    && tmpIndex == Convert.ToInt32(scales[i]))
                                {
                                    sourceFormat = label.SourceFormat;
                                    isCulture = label.IsCulture;
                                    tmpString = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, scales[i], sourceFormat, isCulture, ch.IsDate1904);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            tmpString = FormatScale(axis, scales[i]);
                        }
                    }
                    else
                    {
                        if (isLinkedOrAutoGen)
                        {
                            sourceFormat = (i < categoryLabels.Count) ? ((CategoryLabelRender2003)categoryLabels[i]).SourceFormat : "";
                            isCulture = (i < categoryLabels.Count) ? ((CategoryLabelRender2003)categoryLabels[i]).IsCulture : false;
                            if (firstSeries.IsXValueSeries && !axis.IsCombineScatter)
                            {
                                tmpString = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, Convert.ToDouble(scales[i]) * Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog()), xFormat, xValueIsCulture, ch.IsDate1904);
                            }
                            else
                            {
                                tmpString = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo,scales[i], sourceFormat, isCulture, ch.IsDate1904);
                            }
                        }
                        else
                        {
                            tmpString = FormatScale(axis, scales[i]);
                        }
                    }

                    if (tmpString.Length > maxStr.Length) maxStr = tmpString;
                }
                // This path computes no end overhangs; tmpOffsetStart and tmpOffsetEnd stay 0.
                textWidth = subSize.Width;
                textHeight = maxStr.Length * subSize.Height;

                if (textHeight > rect.Height / 2)
                {
                    textHeight = rect.Height / 2;
                }

                axis.TickMarkLabelHeightOfFirstRow = textHeight;
                axis.TickMarkLabelWidthOfFirstRow = textWidth;
            }
            else
            {
                // Other fixed angles. First the pitch between shown labels is settled, then every
                // label's overhang past the axis ends is measured.
                float maxAreaRate = 0.5f;
                
                SizeF subSize = TextHelperChart2003.GetTextSize(g, "a", tickLabelRender.Font);
                float offset = 0;
                while (true)
                {
                    // XY series use the interval between scale positions plus the size returned
                    // for '3'. Category series grow the spacing by step while it is below count
                    // and the pitch is under one 'a' height.
                    if (firstSeries.IsXValueSeries)
                    {
                        int realScaleCount = scales.Count - 1;
                        if (realScaleCount <= 0)
                        {
                            realScaleCount = 1;
                        }
                        SizeF diffSize = TextHelperChart2003.GetDifferenceTextSize(g, "3", tickLabelRender.Font);

                        if (isDisplayAxisSameAsBar)
                        {
                            offset = rect.Height / (float)realScaleCount;
                            offset += diffSize.Height;
                        }
                        else
                        {
                            offset = rect.Width / (float)realScaleCount;
                            offset += diffSize.Width;
                        }
                    }
                    else
                    {
                        //Not XYScatter
                        if (isDisplayAxisSameAsBar)
                        {
                            offset = (float)rect.Height / count * axis.TickLabelSpacing;
                        }
                        else
                        {
                            offset = (float)rect.Width / count * axis.TickLabelSpacing;
                        }

                        if (axis.IsAutoTickLabelSpacing)
                        {
                            if (axis.TickLabelSpacing < count && offset < subSize.Height)
                            {
                                axis.TickLabelSpacing = axis.TickLabelSpacing + step;
                                continue;
                            }
                        }
                    }
                    break;
                }

                // Each scale entry gets the room from its centre to the end of the axis, chosen by
                // rotation sign and plot order, floored at half the rectangle. E.g. height 200,
                // offset 40, five entries, positive rotation, normal order, i = 0: tmpIndex 4
                // gives 200 - 160 - 20 = 20, raised to 100.
                for (int i = 0; i < scales.Count; i++)
                {
                    int tmpIndex = scales.Count - 1 - i;
                    
                    if (isDisplayAxisSameAsBar)
                    {
                        if (axis.IsPlotOrderReversed)
                        {
                            if (tickLabelRender.Rotation > 0)
                            {
                                areaTextSize.Width = rect.Width * maxAreaRate;
                                areaTextSize.Height = rect.Height - i * offset - offset / 2;
                            }
                            else
                            {
                                areaTextSize.Width = rect.Width * maxAreaRate;
                                areaTextSize.Height = rect.Height - tmpIndex * offset - offset / 2;
                            }
                        }
                        else
                        {
                            if (tickLabelRender.Rotation > 0)
                            {
                                areaTextSize.Width = rect.Width * maxAreaRate;
                                areaTextSize.Height = rect.Height - tmpIndex * offset - offset / 2;
                            }
                            else
                            {
                                areaTextSize.Width = rect.Width * maxAreaRate;
                                areaTextSize.Height = rect.Height - i * offset - offset / 2;
                            }
                        }
                    }
                    else
                    {

                        if (axis.IsPlotOrderReversed)
                        {
                            if (tickLabelRender.Rotation > 0)
                            {
                                areaTextSize.Width = rect.Width - i * offset - offset / 2;
                                areaTextSize.Height = rect.Height * maxAreaRate;
                            }
                            else
                            {
                                areaTextSize.Width = rect.Width - tmpIndex * offset - offset / 2;
                                areaTextSize.Height = rect.Height * maxAreaRate;
                            }
                        }
                        else
                        {
                            if (tickLabelRender.Rotation > 0)
                            {
                                areaTextSize.Width = rect.Width - tmpIndex * offset - offset / 2;
                                areaTextSize.Height = rect.Height * maxAreaRate;
                            }
                            else
                            {
                                areaTextSize.Width = rect.Width - i * offset - offset / 2;
                                areaTextSize.Height = rect.Height * maxAreaRate;
                            }
                        }
                    }

                    if (areaTextSize.Width < rect.Width * maxAreaRate)
                        areaTextSize.Width = rect.Width * maxAreaRate;
                    if (areaTextSize.Height < rect.Height * maxAreaRate)
                        areaTextSize.Height = rect.Height * maxAreaRate;

                    // OffsetPixel uses the width of 'a', rounded up, as on the automatic path;
                    // this path makes a single pass.
                    if (i == 0)
                    {
                        axis.TickLabelsInternal.OffsetPixel =
                            UtilDrawing.ToCeilingInt(
                            subSize.Width * axis.TickLabelsInternal.Offset / offsetParam);
                    }

                    
                    string tmpString = "";
                    if (isTimeScale)
                    {
                        if (isLinkedOrAutoGen && tmp)
                        {
                            tmpString = FormatScale(axis, scales[i]);


                            //Get the source format and culture information.
                            foreach (CategoryLabelRender2003 label in categoryLabels)
                            {
                                int tmpIndex2;
                                if (Chart2DHelperChart2003.ConvertObjectToInt(label.LabelValue, ch.IsDate1904, out tmpIndex2)
                                    && tmpIndex2 == Convert.ToInt32(scales[i]))
                                {
                                    sourceFormat = label.SourceFormat;
                                    isCulture = label.IsCulture;
                                    tmpString = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, scales[i], sourceFormat, isCulture, ch.IsDate1904);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            tmpString = FormatScale(axis, scales[i]);
                        }
                    }
                    else
                    {
                        if (isLinkedOrAutoGen)
                        {
                            sourceFormat = (i < categoryLabels.Count) ? ((CategoryLabelRender2003)categoryLabels[i]).SourceFormat : "";
                            isCulture = (i < categoryLabels.Count) ? ((CategoryLabelRender2003)categoryLabels[i]).IsCulture : false;
                            if (firstSeries.IsXValueSeries && !axis.IsCombineScatter)
                            {
                                tmpString = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, Convert.ToDouble(scales[i]) * Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog()), xFormat, xValueIsCulture, ch.IsDate1904);
                            }
                            else
                            {
                                tmpString = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, scales[i], sourceFormat, isCulture, ch.IsDate1904);
                            }
                        }
                        else
                        {
                            tmpString = FormatScale(axis, scales[i]);
                        }
                    }

                    // Each label is measured at its own angle within the area computed for it
                    // above.
                    Size textSize = TextHelperChart2003.GetTextBorderSize(g, tmpString, tickLabelRender.Rotation,
                        tickLabelRender.Font,
                        areaTextSize, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, ch.IsCallByPdf);

                    if (textSize.Width > textWidth)
                    {
                        textWidth = textSize.Width;
                    }

                    if (textSize.Height > textHeight)
                    {
                        textHeight = textSize.Height;
                    }

                    // firstValue is the largest label extent along the axis measured so far, the
                    // running maximum rather than the current label's own size.
                    int firstValue = textWidth;
                    if (isDisplayAxisSameAsBar)
                    {
                        firstValue = textHeight;
                    }

                    // A label whose centre lies index x offset + offset / 2 from one end sticks
                    // out by firstValue minus that distance when positive, and the largest such
                    // amount is kept. E.g. offset 50, a label at index 0 (centre 25) and
                    // firstValue 80 stick out 55 px. Axis position, plot order and rotation sign
                    // choose which end is updated and which index counts.
                    switch (axis.AxisPositionType)
                    {
                        // Bottom: positive rotation counts from the start and updates
                        // tmpOffsetStart; other angles count from the far end and update
                        // tmpOffsetEnd. Reversed order swaps the roles of i and tmpIndex.
                        case AxisPositionTypeChart.Bottom:
                            if (axis.IsPlotOrderReversed)
                            {
                                if (tickLabelRender.Rotation > 0)
                                {
                                    float tmpStart = tmpIndex * offset + offset / 2;
                                    if (firstValue > tmpStart)
                                    {
                                        float tmpOffset = firstValue - tmpStart;
                                        if (tmpOffset > tmpOffsetStart)
                                        {
                                            tmpOffsetStart = (int)tmpOffset;
                                        }
                                    }
                                }
                                else
                                {
                                    float tmpEnd = i * offset + offset / 2;
                                    if (firstValue > tmpEnd)
                                    {
                                        float tmpOffset = firstValue - tmpEnd;
                                        if (tmpOffset > tmpOffsetEnd)
                                        {
                                            tmpOffsetEnd = (int)tmpOffset;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (tickLabelRender.Rotation > 0)
                                {
                                    float tmpStart = i * offset + offset / 2;
                                    if (firstValue > tmpStart)
                                    {
                                        float tmpOffset = firstValue - tmpStart;
                                        if (tmpOffset > tmpOffsetStart)
                                        {
                                            tmpOffsetStart = (int)tmpOffset;
                                        }
                                    }
                                }
                                else
                                {
                                    float tmpEnd = tmpIndex * offset + offset / 2;
                                    if (firstValue > tmpEnd)
                                    {
                                        float tmpOffset = firstValue - tmpEnd;
                                        if (tmpOffset > tmpOffsetEnd)
                                        {
                                            tmpOffsetEnd = (int)tmpOffset;
                                        }
                                    }
                                }
                            }
                            break;
                        // Top: the sign test is flipped, so negative rotation updates
                        // tmpOffsetStart and other angles update tmpOffsetEnd, again with i and
                        // tmpIndex swapped when the order is reversed.
                        case AxisPositionTypeChart.Top:
                            if (axis.IsPlotOrderReversed)
                            {
                                if (tickLabelRender.Rotation < 0)
                                {
                                    float tmpEnd = tmpIndex * offset + offset / 2;
                                    if (firstValue > tmpEnd)
                                    {
                                        float tmpOffset = firstValue - tmpEnd;
                                        if (tmpOffset > tmpOffsetStart)
                                        {
                                            tmpOffsetStart = (int)tmpOffset;
                                        }
                                    }
                                }
                                else
                                {
                                    float tmpStart = i * offset + offset / 2;
                                    if (firstValue > tmpStart)
                                    {
                                        float tmpOffset = firstValue - tmpStart;
                                        if (tmpOffset > tmpOffsetEnd)
                                        {
                                            tmpOffsetEnd = (int)tmpOffset;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (tickLabelRender.Rotation < 0)
                                {
                                    float tmpStart = i * offset + offset / 2;
                                    if (firstValue > tmpStart)
                                    {
                                        float tmpOffset = firstValue - tmpStart;
                                        if (tmpOffset > tmpOffsetStart)
                                        {
                                            tmpOffsetStart = (int)tmpOffset;
                                        }
                                    }
                                }
                                else
                                {
                                    float tmpEnd = tmpIndex * offset + offset / 2;
                                    if (firstValue > tmpEnd)
                                    {
                                        float tmpOffset = firstValue - tmpEnd;
                                        if (tmpOffset > tmpOffsetEnd)
                                        {
                                            tmpOffsetEnd = (int)tmpOffset;
                                        }
                                    }
                                }
                            }
                            break;
                        // Left uses exactly the same rules as Bottom.
                        case AxisPositionTypeChart.Left:
                            if (axis.IsPlotOrderReversed)
                            {
                                if (tickLabelRender.Rotation > 0)
                                {
                                    float tmpStart = tmpIndex * offset + offset / 2;
                                    if (firstValue > tmpStart)
                                    {
                                        float tmpOffset = firstValue - tmpStart;
                                        if (tmpOffset > tmpOffsetStart)
                                        {
                                            tmpOffsetStart = (int)tmpOffset;
                                        }
                                    }
                                }
                                else
                                {
                                    float tmpEnd = i * offset + offset / 2;
                                    if (firstValue > tmpEnd)
                                    {
                                        float tmpOffset = firstValue - tmpEnd;
                                        if (tmpOffset > tmpOffsetEnd)
                                        {
                                            tmpOffsetEnd = (int)tmpOffset;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (tickLabelRender.Rotation > 0)
                                {
                                    float tmpStart = i * offset + offset / 2;
                                    if (firstValue > tmpStart)
                                    {
                                        float tmpOffset = firstValue - tmpStart;
                                        if (tmpOffset > tmpOffsetStart)
                                        {
                                            tmpOffsetStart = (int)tmpOffset;
                                        }
                                    }
                                }
                                else
                                {
                                    float tmpEnd = tmpIndex * offset + offset / 2;
                                    if (firstValue > tmpEnd)
                                    {
                                        float tmpOffset = firstValue - tmpEnd;
                                        if (tmpOffset > tmpOffsetEnd)
                                        {
                                            tmpOffsetEnd = (int)tmpOffset;
                                        }
                                    }
                                }
                            }
                            break;
                        // Right uses exactly the same rules as Top.
                        case AxisPositionTypeChart.Right:
                            if (axis.IsPlotOrderReversed)
                            {
                                if (tickLabelRender.Rotation < 0)
                                {
                                    float tmpEnd = tmpIndex * offset + offset / 2;
                                    if (firstValue > tmpEnd)
                                    {
                                        float tmpOffset = firstValue - tmpEnd;
                                        if (tmpOffset > tmpOffsetStart)
                                        {
                                            tmpOffsetStart = (int)tmpOffset;
                                        }
                                    }
                                }
                                else
                                {
                                    float tmpStart = i * offset + offset / 2;
                                    if (firstValue > tmpStart)
                                    {
                                        float tmpOffset = firstValue - tmpStart;
                                        if (tmpOffset > tmpOffsetEnd)
                                        {
                                            tmpOffsetEnd = (int)tmpOffset;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (tickLabelRender.Rotation < 0)
                                {
                                    float tmpStart = i * offset + offset / 2;
                                    if (firstValue > tmpStart)
                                    {
                                        float tmpOffset = firstValue - tmpStart;
                                        if (tmpOffset > tmpOffsetStart)
                                        {
                                            tmpOffsetStart = (int)tmpOffset;
                                        }
                                    }
                                }
                                else
                                {
                                    float tmpEnd = tmpIndex * offset + offset / 2;
                                    if (firstValue > tmpEnd)
                                    {
                                        float tmpOffset = firstValue - tmpEnd;
                                        if (tmpOffset > tmpOffsetEnd)
                                        {
                                            tmpOffsetEnd = (int)tmpOffset;
                                        }
                                    }
                                }
                            }
                            break;
                    }
                }
                

                // Reversed order is handled through the index choice above instead of a final swap
                // of the start and end overhangs.
                axis.TickMarkLabelWidthOfFirstRow = textWidth;
                axis.TickMarkLabelHeightOfFirstRow = textHeight;
            }


            //Get category2 labels size

            if (categories != null && categories.Length != 0 && categoryLabels.Count > 0)
            {
                // With multi-level category rows, spacing is reset to 1 and each level adds its
                // size to the first-row size: height in column layout, width in bar layout, where
                // level text is turned 90 degrees.
                axis.TickLabelSpacing = 1;
                
                int rotation = 0;
                if (isDisplayAxisSameAsBar)
                {
                    rotation = 90;
                }

                

                // Each level divides the axis length by its own item count and may use half of the
                // other dimension. E.g. width 600 with 4 items gives 150 px per item and half the
                // height.
                for (int i = 0; i < categories.Length; i ++)
                {
                    ArrayList categoryList = categories[i];
                    if (isDisplayAxisSameAsBar)
                    {
                        areaTextSize.Height = (float)rect.Height / categoryList.Count;
                        areaTextSize.Width = rect.Width * 0.5f;
                    }
                    else
                    {
                        areaTextSize.Width = (float)rect.Width / categoryList.Count;
                        areaTextSize.Height = rect.Height * 0.5f;
                    }
                    Size categorySize = GetMaxCategoryListSize(g, categoryList, rotation, tickLabelRender, areaTextSize);

                    if (isDisplayAxisSameAsBar)
                    {
                        textWidth += categorySize.Width;
                    }
                    else
                    {
                        textHeight += categorySize.Height;
                    }
                }
            }
            // Full label size including every category level; the first-row fields written earlier
            // exclude the levels.
            axis.TickMarkLabelWidth = textWidth;
            axis.TickMarkLabelHeight = textHeight;


            // When IsMaxLabelEffect holds, both ends get half the full label size along the axis.
            // Otherwise, when IsFirstOrLastEffect holds, the measured first and last half-sizes
            // are used. If neither holds, the overhang fields keep their earlier values.
            if (IsMaxLabelEffect(axis, firstSeries))
            {
                if (isDisplayAxisSameAsBar)
                {
                    axis.TickMarkLabelOutOfRangeLeftOrBottom = textHeight / 2f;
                }
                else
                {
                    axis.TickMarkLabelOutOfRangeLeftOrBottom = textWidth / 2f;
                }
                axis.TickMarkLabelOutOfRangeRightOrTop = axis.TickMarkLabelOutOfRangeLeftOrBottom;
            }
            else if (IsFirstOrLastEffect(axis, firstSeries))
            {
                axis.TickMarkLabelOutOfRangeLeftOrBottom = tmpOffsetStart;
                axis.TickMarkLabelOutOfRangeRightOrTop = tmpOffsetEnd;
            }

            // The returned size includes the category levels; in bar layout its width is the
            // extent across the axis.
            return new Size(textWidth, textHeight);
        }

    }
}
