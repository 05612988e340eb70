/*
 * Measures the tick-label band of a 3D chart's category axis or series axis, returns its width and
 * height, and writes the measured sizes and end overhangs back onto the axis. After the early
 * exits, the projected end points of the axis give a slot size per label and a screen angle.
 * Labels are then fitted in one of two ways. One is a retry loop that widens tick-label spacing,
 * turns text vertical or shrinks a size coefficient until the label boxes suit the text. The other
 * is a single pass that measures slanted labels against the wall length left beyond each slot.
 * Rows for multi-level categories are added afterwards. The call changes shared axis and
 * tick-label state (spacing, auto flags, rotation, pixel offset, first-row and total sizes,
 * out-of-range margins), so anything that reads those values must run after it.
 */
using System;
using Aspose.Cells;
using System.Drawing;
using System.Collections;
using Aspose.Cells.Services;

namespace Aspose.Cells.Rendering
{
    internal partial struct AxisHelperChart2003
    {
        /// <summary>
        /// Returns the label band size in pixels. Width is the widest measured label, plus
        /// category-level widths in the bar layout. Height is the tallest label, plus
        /// category-level heights otherwise. plotRect bounds every label box. maxPointsCount sets
        /// the slot count of a non-time category axis. isDisplayAxisSameAsBar selects the layout in
        /// which category slots are spread over the wall height rather than the projected X span.
        /// firstSeries is handed to the word-size and overflow helpers.
        /// </summary>
        internal static Size GetCategoryOrSeriesLabelSize3D(AbstractGraphics g, AxisRender2003 axis, Rectangle plotRect, int maxPointsCount, bool isDisplayAxisSameAsBar, SeriesRender2003 firstSeries)
        {
            // Shallow copy of the scale values taken at entry. Every measuring loop below walks
            // this copy, while GetMaxWordSizeOfLabel reads axis.Scales directly.
            ArrayList scaleValue = (ArrayList)axis.Scales.Clone();
            TickLabelsRender2003 tickLabels = axis.TickLabelsInternal;

            // Zero size means no label band: the axis is hidden, its labels are switched off,
            // there is no scale value to label, or the plot rectangle is empty. No axis state is
            // touched on this path.
            if (!axis.IsVisible ||
                axis.TickLabelPosition == TickLabelPositionTypeChart.None ||
                scaleValue.Count == 0 ||
                UtilDrawing.IsEmptySize(plotRect))
            {
                return new Size(0, 0);
            }

            ChartRender2003 chart = axis.Chart;

            // The value axis decides, through its crossing point, whether labels survive a
            // negative elevation.
            AxisRender2003 vAxis = chart.ValueAxisInternal;
            bool isRightWallInLeft = false;
            // isRightWallInLeft is set only when the value axis crosses at its own minimum. It
            // matters only for negative elevation, below.
            if (vAxis.MinValue == vAxis.CrossAt)
            {
                isRightWallInLeft = true;
            }

            // Any elevation of zero or more keeps the labels. With a negative elevation they are
            // kept only when the value axis does not cross at its minimum and the labels sit next
            // to the axis; every other case returns zero size before any state changes.
            if (chart.Elevation >= 0 ||
               (chart.Elevation < 0 && !isRightWallInLeft &&
                axis.TickLabelPosition == TickLabelPositionTypeChart.NextToAxis))
            {
                //OK, Display label
            }
            else
            {
                return new Size(0, 0);
            }

            // The two apex points are the projected screen ends of the axis line. All slot steps
            // and the axis angle below come from them, so index 0 and index 1 must both exist.
            PointF[] apexPoints;
            bool isXAxis = true;
            if (axis.AxisType == AxisTypeChart.X)
                apexPoints = Chart3DHelperChart2003.GetApexPointsOfXAxis(chart);
            else
            {
                apexPoints = Chart3DHelperChart2003.GetApexPointsOfSeriesAxis(chart);
                isXAxis = false;
            }


            // A time-scale category axis switches the slot count to base units and fixes the label
            // spacing.
            bool isTimeCategory = false;
            if (isXAxis)
            {
                // A time-scale category axis gets one label per slot. Automatic spacing is
                // switched off and spacing set to 1 on the axis itself, so the fitting loops
                // cannot raise it, and callers see the change after this method returns.
                if (axis.CategoryType == CategoryTypeChart.TimeScale)
                {
                    isTimeCategory = true;
                    axis.IsAutoTickLabelSpacing = false;
                    axis.TickLabelSpacing = 1;
                }
            }

            // Equal Y at both ends means the axis is drawn level on screen. Labels then sit side
            // by side and are sized from the X step alone.
            bool isFrontAngle = false;
            if (apexPoints[0].Y == apexPoints[1].Y)
            {
                isFrontAngle = true;
            }

            // spaceCount is the number of equal slots that the projected axis length is divided
            // into.
            int spaceCount = 0;

            if (isXAxis)
            {
                // With offset, whether from categories between tick marks or from a shown data
                // table, each category owns a slot. Without it the labels sit on the ticks, so
                // there is one gap fewer. Example: 5 categories over 400 px give 5 slots of 80 px
                // with offset and 4 slots of 100 px without.
                bool offset = axis.AxisBetweenCategories || chart.IsDataTableShown;
                if (isTimeCategory)
                {
                    int maxCategory = (int)chart.CategoryAxisInternal.MaxValue;
                    int minCategory = (int)chart.CategoryAxisInternal.MinValue;
                    // Minimum and maximum are read from the chart's category axis and truncated to
                    // integers before the units are counted.
                    TimeUnitChart baseScaleUnit = axis.BaseUnitScale;
                    if (offset)
                    {
                        // With offset the slot count is the number of base units that
                        // GetCountOfbaseUnit counts between the category minimum and maximum, plus
                        // one so that each category value owns a slot.
                        spaceCount = GetCountOfbaseUnit(baseScaleUnit, maxCategory, minCategory, axis.Chart.IsDate1904) + 1;
                    }
                    else
                    {
                        // Without offset the count is used as is, and a zero result, as with equal
                        // minimum and maximum, is raised to one so the division below has a
                        // non-zero divisor.
                        spaceCount = GetCountOfbaseUnit(baseScaleUnit, maxCategory, minCategory, axis.Chart.IsDate1904);
                        if (spaceCount == 0)
                            spaceCount = 1;
                    }

                }
                else
                {
                    if (offset)
                    {
                        // One slot per data point when labels sit between ticks.
                        spaceCount = maxPointsCount;
                    }
                    else
                    {
                        // The same floor of one slot applies to a single category without offset:
                        // 1 - 1 = 0 becomes 1.
                        spaceCount = maxPointsCount - 1;
                        if (spaceCount == 0)
                            spaceCount = 1;
                    }
                }
            }
            else
                spaceCount = scaleValue.Count;

            // The slot step in each screen direction is the projected span divided by the slot
            // count. Example: apex points (100,300) and (500,200) with 4 slots give 100 px in X
            // and 25 px in Y.
            float spaceByX = (float)Math.Abs((apexPoints[1].X - apexPoints[0].X) / spaceCount);
            float spaceByY = (float)Math.Abs((apexPoints[1].Y - apexPoints[0].Y) / spaceCount);

            // In the bar layout the category slots run along the wall height instead. The X step
            // becomes zero and the Y step is the wall height over the slot count, e.g. 300 / 6 =
            // 50 px.
            if (isXAxis & isDisplayAxisSameAsBar)
            {
                spaceByX = 0;
                spaceByY = (float)(chart.WallsInternal.Height / spaceCount);
            }

            // Screen angle of the axis line against the horizontal, in radians: atan(|dy/dx|), or
            // a right angle for a vertical line so no division by zero occurs. With the points
            // above, atan(100/400) ≈ 0.245 rad, or 14.04 degrees, which becomes the integer 14.
            double angle = apexPoints[1].X == apexPoints[0].X ? Math.PI / 2 : Math.Atan(Math.Abs((apexPoints[0].Y - apexPoints[1].Y) / (apexPoints[1].X - apexPoints[0].X)));
            int angleInt = UtilDrawing.ToGeneralInt(angle * 180 / Math.PI);

            bool isCriticalAngle = false;
            // isCriticalAngle is true when the axis slopes no more than CategoryLabelCriticalAngle
            // degrees. Such shallow axes size label boxes from the X step, like level ones, while
            // steeper axes size them from the Y step.
            if (!(angleInt > CategoryLabelCriticalAngle))
            {
                isCriticalAngle = true;
            }

            if (isXAxis)
            {
                // Auto-rotation is switched off and rotation reset to 0 for a category axis that
                // is level or steeper than the threshold. This writes to the shared tick-label
                // settings, so it also selects the branch taken below and affects later drawing.
                if (tickLabels.AutoRotation & (isFrontAngle || !isCriticalAngle))
                {
                    tickLabels.AutoRotation = false;
                    tickLabels.Rotation = 0;
                }
            }
            else
            {
                // A series axis keeps auto-rotation on a level axis and loses it only when steeper
                // than the threshold.
                if (tickLabels.AutoRotation & !isCriticalAngle)
                {
                    tickLabels.AutoRotation = false;
                    tickLabels.Rotation = 0;
                }
            }

            // When maxTickLabelCount is larger than the current spacing, it replaces the spacing
            // as the slot multiplier for the label box in the non-bar layout.
            int maxTickLabelCount = GetMaxTickLabelCount(axis);

            // Category label records, the multi-level category lists and the custom-label flag
            // control how each label's text is formatted in every measuring loop.
            ArrayList catsLabels = chart.NSeriesInternal.CategoryLabelsInternal;
            ArrayList[] categories = chart.NSeriesInternal.Categories;
            bool custom = chart.NSeriesInternal.HasCustomCategoryLabels;

            // isfirst marks a category axis that has multi-level categories and at least one
            // category label record. It restricts the first-row measurement and enables the
            // per-level rows near the end.
            bool isfirst = false;
            if (isXAxis)
            {
                if (categories != null && categories.Length > 0 && catsLabels.Count > 0)
                    isfirst = true;
            }

            // Divisor that converts the tick-label Offset into pixels relative to the width of one
            // "a".
            float paramForOffset = ChartUtil.GetAxisLabelOffsetParam(chart, isDisplayAxisSameAsBar);

            // format and isCulture are shared across every label and loop, so a label without a
            // matching record can keep the previous label's values.
            String format = "";
            bool isCulture = false;
            bool isProcessed = false;
            // isProcessed means category records supply number formats for X-axis labels, either
            // because the labels are linked to the source or because real category data exists.
            // Otherwise the plain FormatScale text is measured.
            if (isXAxis)
            {
                if (tickLabels.LinkedSource && catsLabels.Count > 0)
                {
                    isProcessed = true;
                }

                //For real data
                if (categories != null && categories.Length > 0 && catsLabels.Count > 0)
                {
                    isProcessed = true;
                }
            }

            // Running results shared by all branches. labelCountOfFirstSpace and
            // labelCountOfLastSpace hold pixel overhangs at the first and last ends of the axis.
            SizeF singleLabelSize = new SizeF(0, 0);
            int maxWidth = 0;
            int maxHeight = 0;
            int labelCountOfFirstSpace = 0;
            int labelCountOfLastSpace = 0;

            // Auto-rotation branch: each pass builds a box per label, tests it against the text
            // size, and either retries with new settings or measures every label and stops.
            if (tickLabels.AutoRotation)
            {
                // reduceCoefficient is the share of the plot size across the axis given to each
                // label box. It starts at 0.55 and loses a fifth on each shrinking retry.
                float reduceCoefficient = (float)0.55;
                // The size of one "a" serves as the one-line text size in the fit tests.
                // maxWordSize, the widest single word over all labels, is the box size that
                // spacing keeps growing toward.
                Size labelSize = TextHelperChart2003.GetTextSize(g, "a", tickLabels.Font);
                float maxWordSize = GetMaxWordSizeOfLabel(g, axis, firstSeries);

                // Each continue either raises TickLabelSpacing, which only happens while it is
                // below the scale count, switches rotation from 0 to 90, or shrinks the
                // coefficient while it is above 0.2. The retries are therefore bounded.
                while (true)
                {
                    // Maxima and overhangs are cleared on every pass, so each retry measures from
                    // scratch.
                    maxWidth = 0;
                    maxHeight = 0;
                    labelCountOfFirstSpace = 0;
                    labelCountOfLastSpace = 0;
                    // Bar layout: the box height is the Y step times the spacing, e.g. 50 px × 2 =
                    // 100 px, and the box width is the coefficient share of the plot width.
                    if (isDisplayAxisSameAsBar)
                    {
                        singleLabelSize.Height = spaceByY * axis.TickLabelSpacing;
                        singleLabelSize.Width = plotRect.Width * reduceCoefficient;

                        // Auto spacing enlarges the box by skipping labels. Unrotated text needs
                        // one text line of height; vertical text needs the widest word.
                        if (axis.IsAutoTickLabelSpacing)
                        {
                            if (Math.Abs(tickLabels.Rotation) == 0)
                            {
                                // Each increment adds one more Y step to the box; the next pass
                                // recomputes it.
                                if (singleLabelSize.Height < labelSize.Height && axis.TickLabelSpacing < scaleValue.Count)
                                {
                                    axis.TickLabelSpacing += 1;
                                    continue;
                                }
                            }
                            else if (Math.Abs(tickLabels.Rotation) == 90)
                            {
                                // Vertical text runs along the box height, so the height must
                                // reach the widest word.
                                if (singleLabelSize.Height < maxWordSize && axis.TickLabelSpacing < scaleValue.Count)
                                {
                                    axis.TickLabelSpacing += 1;
                                    continue;
                                }
                            }

                        }

                    }
                    else
                    {
                        // When GetMaxTickLabelCount exceeds the spacing, it sets the box length
                        // along the axis; otherwise the spacing does. Level or shallow axes take
                        // the width from the X step and the height from the coefficient share of
                        // the plot height.
                        if (maxTickLabelCount > axis.TickLabelSpacing)
                        {
                            if (isFrontAngle)
                            {
                                singleLabelSize.Width = (float)spaceByX * maxTickLabelCount;
                                singleLabelSize.Height = plotRect.Height * reduceCoefficient;
                            }
                            else
                            {
                                if (isCriticalAngle)
                                {
                                    singleLabelSize.Width = (float)spaceByX * maxTickLabelCount;
                                    singleLabelSize.Height = plotRect.Height * reduceCoefficient;
                                }
                                else
                                {
                                    // Steep axes stack labels along Y, so the box is half the plot
                                    // width wide and a multiple of the Y step tall.
                                    singleLabelSize.Width = plotRect.Width * 0.5f;
                                    singleLabelSize.Height = spaceByY * maxTickLabelCount;
                                }
                            }
                        }
                        else
                        {
                            if (isFrontAngle)
                            {
                                singleLabelSize.Width = (float)spaceByX * axis.TickLabelSpacing;
                                singleLabelSize.Height = plotRect.Height * reduceCoefficient;
                            }
                            else
                            {
                                if (isCriticalAngle)
                                {
                                    singleLabelSize.Width = (float)spaceByX * axis.TickLabelSpacing;
                                    singleLabelSize.Height = plotRect.Height * reduceCoefficient;
                                }
                                else
                                {
                                    singleLabelSize.Width = plotRect.Width * 0.5f;
                                    singleLabelSize.Height = spaceByY * axis.TickLabelSpacing;
                                }
                            }
                        }
                        // Auto-spacing tests for the non-bar layout, split by rotation and axis
                        // slope.
                        if (axis.IsAutoTickLabelSpacing)
                        {
                            if (Math.Abs(tickLabels.Rotation) == 0)
                            {
                                if (isFrontAngle)
                                {
                                    // A zero-width box, as when the X step is zero, sets spacing
                                    // straight to the scale count and falls back to half the plot
                                    // width. Measuring then goes ahead without a retry.
                                    if (singleLabelSize.Width == 0)
                                    {
                                        axis.TickLabelSpacing = scaleValue.Count;
                                        singleLabelSize.Width = plotRect.Width * 0.5f;
                                    }
                                    else if (singleLabelSize.Width < maxWordSize && axis.TickLabelSpacing < scaleValue.Count)
                                    {
                                        if (isXAxis)
                                        {
                                            axis.TickLabelSpacing += 1;
                                            continue;
                                        }
                                        else
                                        {
                                            // A series axis instead turns its text vertical, and
                                            // also skips a label if the box is narrower than one
                                            // text line. The next pass then takes the
                                            // vertical-text tests.
                                            tickLabels.Rotation = 90;
                                            if (singleLabelSize.Width < labelSize.Height)
                                            {
                                                axis.TickLabelSpacing += 1;
                                            }
                                            continue;
                                        }
                                    }
                                }
                                else
                                {
                                    // A shallow axis turns text vertical before it skips. It adds
                                    // spacing only when the box is narrower than one text line,
                                    // for category and series axes alike.
                                    if (isCriticalAngle)
                                    {
                                        if (singleLabelSize.Width < maxWordSize && axis.TickLabelSpacing < scaleValue.Count)
                                        {
                                            tickLabels.Rotation = 90;
                                            if (singleLabelSize.Width < labelSize.Height)
                                            {
                                                axis.TickLabelSpacing += 1;
                                            }
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        // A steep axis stacks labels along Y, so spacing grows
                                        // until the box is at least one text line high.
                                        if (singleLabelSize.Height < labelSize.Height && axis.TickLabelSpacing < scaleValue.Count)
                                        {
                                            axis.TickLabelSpacing += 1;
                                            continue;
                                        }
                                    }
                                }
                            }
                            else if (Math.Abs(tickLabels.Rotation) == 90)
                            {
                                // Vertical text only needs one line height across the box width,
                                // in every slope case.
                                if (isFrontAngle)
                                {
                                    if (singleLabelSize.Width < labelSize.Height && axis.TickLabelSpacing < scaleValue.Count)
                                    {
                                        axis.TickLabelSpacing += 1;
                                        continue;
                                    }
                                }
                                else
                                {
                                    if (isCriticalAngle)
                                    {
                                        if (singleLabelSize.Width < labelSize.Height && axis.TickLabelSpacing < scaleValue.Count)
                                        {
                                            axis.TickLabelSpacing += 1;
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        if (singleLabelSize.Width < labelSize.Height && axis.TickLabelSpacing < scaleValue.Count)
                                        {
                                            axis.TickLabelSpacing += 1;
                                            continue;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Measures every label with the current box and rotation. The largest width
                    // and height and the half-sizes of the first and last labels become this
                    // pass's result.
                    for (int i = 0; i < scaleValue.Count; i++)
                    {
                        if (i == 0)
                        {
                            // OffsetPixel is the tick-label Offset in pixels: the width of "a"
                            // times Offset over paramForOffset, rounded up. It is written once per
                            // pass.
                            axis.TickLabelsInternal.OffsetPixel = UtilDrawing.ToCeilingInt(labelSize.Width * axis.TickLabelsInternal.Offset / paramForOffset);
                        }

                        string text = "";
                        //For real data in X axis
                        text = FormatScale(axis, scaleValue[i]);

                        Size size;

                        if (isXAxis & isProcessed)
                        {
                            // Time-scale axis with custom labels: finds the record whose value,
                            // converted to an integer (using the 1904 date system if set), equals
                            // this scale value, and formats with its source format. Without a
                            // match the default text stays.
                            if (isTimeCategory & custom)
                            {
                                foreach (CategoryLabelRender2003 item in catsLabels)
                                {
                                    int categoryValue;
                                    if (Chart2DHelperChart2003.ConvertObjectToInt(item.LabelValue, chart.IsDate1904, out categoryValue) &&
                                        categoryValue == Convert.ToInt32(scaleValue[i]))
                                    {
                                        format = item.SourceFormat;
                                        isCulture = item.IsCulture;
                                        text = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, scaleValue[i], format, isCulture, chart.IsDate1904);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                // Otherwise records match scale values by index; positions past
                                // the last record use an empty format and no culture.
                                format = i < catsLabels.Count ? ((CategoryLabelRender2003)catsLabels[i]).SourceFormat : "";
                                isCulture = i < catsLabels.Count ? ((CategoryLabelRender2003)catsLabels[i]).IsCulture : false;
                                text = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, scaleValue[i], format, isCulture, chart.IsDate1904);
                            }
                        }

                        size = new Size(0, 0);
                        // For a multi-level category axis with unrotated text, the box is widened
                        // by 1 px before measuring. Because the iteration then breaks after the
                        // first label, the widening happens once per pass.
                        if (isfirst && tickLabels.Rotation == 0 && !isDisplayAxisSameAsBar)
                            singleLabelSize.Width += 1;
                        // Measures the bordered text box for this rotation and font inside the
                        // available box, centred both ways; IsCallByPdf is passed through to the
                        // text helper.
                        size = TextHelperChart2003.GetTextBorderSize(g, text, tickLabels.Rotation, tickLabels.Font, singleLabelSize, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
                        if (size.Width > maxWidth)
                        {
                            maxWidth = size.Width;
                        }
                        if (size.Height > maxHeight)
                        {
                            maxHeight = size.Height;
                        }
                        // Half of the first label's extent along the axis is how far it can hang
                        // past the first end: its height in the bar layout, its width otherwise.
                        // Integer division, so 45 px gives 22.
                        if (i == 0)
                        {
                            if (isDisplayAxisSameAsBar)
                            {
                                labelCountOfFirstSpace = size.Height / 2;
                            }
                            else
                            {
                                // Width is the along-axis extent when labels sit side by side.
                                labelCountOfFirstSpace = size.Width / 2;
                            }
                        }
                        // The same half-extent for the last label; with a single scale value both
                        // ends use the same label.
                        if (i == scaleValue.Count - 1)
                        {
                            if (isDisplayAxisSameAsBar)
                            {
                                labelCountOfLastSpace = size.Height / 2;
                            }
                            else
                            {
                                labelCountOfLastSpace = size.Width / 2;
                            }
                        }
                        // On a multi-level category axis the first label stands for the whole
                        // first row, so the last overhang stays 0 unless only one scale value
                        // exists. The category levels are measured after the branches.
                        if (isfirst && i == 0 && tickLabels.Rotation == 0 && !isDisplayAxisSameAsBar)
                        {
                            break;
                        }
                    }

                    // First-row sizes are stored on every pass, including passes that go on to
                    // retry.
                    axis.TickMarkLabelHeightOfFirstRow = maxHeight;
                    axis.TickMarkLabelWidthOfFirstRow = maxWidth;

                    // A box more than twice the measured label is shrunk: the coefficient goes
                    // 0.55, 0.44, 0.352, 0.2816, 0.22528, then 0.180224, where shrinking stops,
                    // and the labels are measured again. In the bar layout the shrunk width must
                    // also stay above the widest word.
                    if (isDisplayAxisSameAsBar)
                    {
                        if (((float)singleLabelSize.Height / maxHeight) > 2f &&
                           reduceCoefficient > 0.2 &&
                            singleLabelSize.Width * 4f / 5f > maxWordSize)
                        {
                            // In the bar layout the coefficient sets the box width, so each retry
                            // narrows the labels' room by a fifth.
                            reduceCoefficient = reduceCoefficient * 4f / 5f;
                            continue;
                        }
                    }
                    else
                    {
                        // A level axis never retries here. A shallow axis compares box width with
                        // the widest label, a steep one compares box height with the tallest
                        // label.
                        if (!isFrontAngle)
                        {
                            if (isCriticalAngle)
                            {
                                if (((float)singleLabelSize.Width / maxWidth) > 2f &&
                                    reduceCoefficient > 0.2)
                                {
                                    reduceCoefficient = reduceCoefficient * 4f / 5f;
                                    continue;
                                }
                            }
                            else
                            {
                                if (((float)singleLabelSize.Height / maxHeight) > 2f &&
                                    reduceCoefficient > 0.2)
                                {
                                    reduceCoefficient = reduceCoefficient * 4f / 5f;
                                    continue;
                                }
                            }
                        }
                    }
                    // With reversed plot order the first scale value is drawn at the far end, so
                    // the two overhangs trade places.
                    if (axis.IsPlotOrderReversed)
                    {
                        int temp = labelCountOfFirstSpace;
                        labelCountOfFirstSpace = labelCountOfLastSpace;
                        labelCountOfLastSpace = temp;
                    }
                    break;
                }
            }
            else
            {
                // No auto-rotation, but text at 0 or ±90 degrees: the same fitting loop as above,
                // except that rotation is never changed, a box narrower than the widest word only
                // skips labels, and every label is measured, even on a multi-level category axis.
                if (tickLabels.Rotation == 0 || Math.Abs(tickLabels.Rotation) == 90)
                {
                    float reduceCoefficient = (float)0.55;
                    Size labelSize = TextHelperChart2003.GetTextSize(g, "a", tickLabels.Font);
                    float maxWordSize = GetMaxWordSizeOfLabel(g, axis, firstSeries);
                    while (true)
                    {
                        maxWidth = 0;
                        maxHeight = 0;
                        labelCountOfFirstSpace = 0;
                        labelCountOfLastSpace = 0;
                        if (isDisplayAxisSameAsBar)
                        {
                            // Bar-layout box as in the auto-rotation branch.
                            singleLabelSize.Height = spaceByY * axis.TickLabelSpacing;
                            singleLabelSize.Width = plotRect.Width * reduceCoefficient;

                            if (axis.IsAutoTickLabelSpacing)
                            {
                                if (Math.Abs(tickLabels.Rotation) == 0)
                                {
                                    if (singleLabelSize.Height < labelSize.Height && axis.TickLabelSpacing < scaleValue.Count)
                                    {
                                        axis.TickLabelSpacing += 1;
                                        continue;
                                    }
                                }
                                else if (Math.Abs(tickLabels.Rotation) == 90)
                                {
                                    if (singleLabelSize.Height < maxWordSize && axis.TickLabelSpacing < scaleValue.Count)
                                    {
                                        axis.TickLabelSpacing += 1;
                                        continue;
                                    }
                                }

                            }

                        }
                        else
                        {
                            if (maxTickLabelCount > axis.TickLabelSpacing)
                            {
                                if (isFrontAngle)
                                {
                                    singleLabelSize.Width = (float)spaceByX * maxTickLabelCount;
                                    singleLabelSize.Height = plotRect.Height * reduceCoefficient;
                                }
                                else
                                {
                                    if (isCriticalAngle)
                                    {
                                        singleLabelSize.Width = (float)spaceByX * maxTickLabelCount;
                                        singleLabelSize.Height = plotRect.Height * reduceCoefficient;
                                    }
                                    else
                                    {
                                        singleLabelSize.Width = plotRect.Width * 0.5f;
                                        singleLabelSize.Height = spaceByY * maxTickLabelCount;
                                    }
                                }
                            }
                            else
                            {
                                if (isFrontAngle)
                                {
                                    singleLabelSize.Width = (float)spaceByX * axis.TickLabelSpacing;
                                    singleLabelSize.Height = plotRect.Height * reduceCoefficient;
                                }
                                else
                                {
                                    if (isCriticalAngle)
                                    {
                                        singleLabelSize.Width = (float)spaceByX * axis.TickLabelSpacing;
                                        singleLabelSize.Height = plotRect.Height * reduceCoefficient;
                                    }
                                    else
                                    {
                                        singleLabelSize.Width = plotRect.Width * 0.5f;
                                        singleLabelSize.Height = spaceByY * axis.TickLabelSpacing;
                                    }
                                }
                            }
                            if (axis.IsAutoTickLabelSpacing)
                            {
                                if (Math.Abs(tickLabels.Rotation) == 0)
                                {
                                    if (isFrontAngle)
                                    {
                                        // A zero-width box takes the same fallback as in the
                                        // auto-rotation branch.
                                        if (singleLabelSize.Width == 0)
                                        {
                                            axis.TickLabelSpacing = scaleValue.Count;
                                            singleLabelSize.Width = plotRect.Width * 0.5f;
                                        }
                                        else if (singleLabelSize.Width < maxWordSize && axis.TickLabelSpacing < scaleValue.Count)
                                        {
                                            axis.TickLabelSpacing += 1;
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        if (isCriticalAngle)
                                        {
                                            if (singleLabelSize.Width < maxWordSize && axis.TickLabelSpacing < scaleValue.Count)
                                            {
                                                axis.TickLabelSpacing += 1;
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            if (singleLabelSize.Height < labelSize.Height && axis.TickLabelSpacing < scaleValue.Count)
                                            {
                                                axis.TickLabelSpacing += 1;
                                                continue;
                                            }
                                        }
                                    }
                                }
                                else if (Math.Abs(tickLabels.Rotation) == 90)
                                {
                                    if (isFrontAngle)
                                    {
                                        if (singleLabelSize.Width < labelSize.Height && axis.TickLabelSpacing < scaleValue.Count)
                                        {
                                            axis.TickLabelSpacing += 1;
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        if (isCriticalAngle)
                                        {
                                            if (singleLabelSize.Width < labelSize.Height && axis.TickLabelSpacing < scaleValue.Count)
                                            {
                                                axis.TickLabelSpacing += 1;
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            if (singleLabelSize.Width < labelSize.Height && axis.TickLabelSpacing < scaleValue.Count)
                                            {
                                                axis.TickLabelSpacing += 1;
                                                continue;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // With no early break, the first-row maxima here cover every label.
                        for (int i = 0; i < scaleValue.Count; i++)
                        {
                            if (i == 0)
                            {
                                axis.TickLabelsInternal.OffsetPixel = UtilDrawing.ToCeilingInt(labelSize.Width * axis.TickLabelsInternal.Offset / paramForOffset);
                            }

                            string text = "";
                            //For real data in X axis
                            text = FormatScale(axis, scaleValue[i]);

                            Size size;

                            if (isXAxis & isProcessed)
                            {
                                if (isTimeCategory & custom)
                                {
                                    foreach (CategoryLabelRender2003 item in catsLabels)
                                    {
                                        int categoryValue;
                                        if (Chart2DHelperChart2003.ConvertObjectToInt(item.LabelValue, chart.IsDate1904, out categoryValue) &&
                                            categoryValue == Convert.ToInt32(scaleValue[i]))
                                        {
                                            format = item.SourceFormat;
                                            isCulture = item.IsCulture;
                                            text = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, scaleValue[i], format, isCulture, chart.IsDate1904);
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    format = i < catsLabels.Count ? ((CategoryLabelRender2003)catsLabels[i]).SourceFormat : "";
                                    isCulture = i < catsLabels.Count ? ((CategoryLabelRender2003)catsLabels[i]).IsCulture : false;
                                    text = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, scaleValue[i], format, isCulture, chart.IsDate1904);
                                }
                            }

                            size = new Size(0, 0);
                            // There is no early break in this loop, so the 1 px is added only
                            // before the first label is measured.
                            if (isfirst && i == 0 && tickLabels.Rotation == 0 && !isDisplayAxisSameAsBar)
                                singleLabelSize.Width += 1;

                            size = TextHelperChart2003.GetTextBorderSize(g, text, tickLabels.Rotation, tickLabels.Font, singleLabelSize, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
                            if (size.Width > maxWidth)
                            {
                                maxWidth = size.Width;
                            }
                            if (size.Height > maxHeight)
                            {
                                maxHeight = size.Height;
                            }
                            if (i == 0)
                            {
                                if (isDisplayAxisSameAsBar)
                                {
                                    labelCountOfFirstSpace = size.Height / 2;
                                }
                                else
                                {
                                    labelCountOfFirstSpace = size.Width / 2;
                                }
                            }
                            if (i == scaleValue.Count - 1)
                            {
                                if (isDisplayAxisSameAsBar)
                                {
                                    labelCountOfLastSpace = size.Height / 2;
                                }
                                else
                                {
                                    labelCountOfLastSpace = size.Width / 2;
                                }
                            }
                        }

                        axis.TickMarkLabelHeightOfFirstRow = maxHeight;
                        axis.TickMarkLabelWidthOfFirstRow = maxWidth;

                        if (isDisplayAxisSameAsBar)
                        {
                            if (((float)singleLabelSize.Height / maxHeight) > 2f &&
                            reduceCoefficient > 0.2 &&
                            singleLabelSize.Width * 4f / 5f > maxWordSize)
                            {
                                reduceCoefficient = reduceCoefficient * 4f / 5f;
                                continue;
                            }
                        }
                        else
                        {
                            if (!isFrontAngle)
                            {
                                if (isCriticalAngle)
                                {
                                    if (((float)singleLabelSize.Width / maxWidth) > 2f &&
                                        reduceCoefficient > 0.2)
                                    {
                                        reduceCoefficient = reduceCoefficient * 4f / 5f;
                                        continue;
                                    }
                                }
                                else
                                {
                                    if (((float)singleLabelSize.Height / maxHeight) > 2f &&
                                        reduceCoefficient > 0.2)
                                    {
                                        reduceCoefficient = reduceCoefficient * 4f / 5f;
                                        continue;
                                    }
                                }
                            }
                        }

                        // Swapped for reversed plot order, as in the auto-rotation branch.
                        if (axis.IsPlotOrderReversed)
                        {
                            int temp = labelCountOfFirstSpace;
                            labelCountOfFirstSpace = labelCountOfLastSpace;
                            labelCountOfLastSpace = temp;
                        }

                        break;
                    }
                }
                else
                {
                    // Any other fixed rotation: a single pass with no spacing changes. Each
                    // slanted label is measured against the wall length left beyond its slot, and
                    // the pass records how far it sticks out past an axis end.
                    float reduceCoefficient = (float)0.5;
                    // spaceValue is the slot step along the axis: the Y step in the bar layout,
                    // the X step otherwise.
                    float spaceValue = 0;

                    if (isDisplayAxisSameAsBar)
                    {
                        spaceValue = spaceByY;
                    }
                    else
                    {
                        spaceValue = spaceByX;
                    }

                    Size singleSize = new Size(0, 0);
                    for (int i = 0; i < scaleValue.Count; i++)
                    {
                        // nIndex mirrors i from the other end; with 5 labels, i = 1 gives nIndex =
                        // 3.
                        int nIndex = scaleValue.Count - 1 - i;
                        // The box along the axis is the wall length beyond the label's slot
                        // centre, counted from the end picked by rotation sign and plot order. The
                        // box across the axis is half the plot size.
                        if (isDisplayAxisSameAsBar)
                        {
                            if (axis.IsPlotOrderReversed)
                            {
                                if (tickLabels.Rotation > 0)
                                {
                                    singleLabelSize.Width = plotRect.Width * reduceCoefficient;
                                    singleLabelSize.Height = chart.WallsInternal.Height - i * spaceValue - spaceValue / 2;
                                }
                                else
                                {
                                    singleLabelSize.Width = plotRect.Width * reduceCoefficient;
                                    singleLabelSize.Height = chart.WallsInternal.Height - nIndex * spaceValue - spaceValue / 2;
                                }

                            }
                            else
                            {
                                if (tickLabels.Rotation > 0)
                                {
                                    singleLabelSize.Width = plotRect.Width * reduceCoefficient;
                                    singleLabelSize.Height = chart.WallsInternal.Height - nIndex * spaceValue - spaceValue / 2;
                                }
                                else
                                {
                                    singleLabelSize.Width = plotRect.Width * reduceCoefficient;
                                    singleLabelSize.Height = chart.WallsInternal.Height - i * spaceValue - spaceValue / 2;
                                }
                            }

                        }
                        else
                        {
                            if (axis.IsPlotOrderReversed)
                            {
                                if (tickLabels.Rotation > 0)
                                {
                                    // Example: wall width 500, step 100 and index 1 give 500 - 100
                                    // - 50 = 350 px.
                                    singleLabelSize.Width = chart.WallsInternal.Width - i * spaceValue - spaceValue / 2;
                                    singleLabelSize.Height = plotRect.Height * reduceCoefficient;
                                }
                                else
                                {
                                    singleLabelSize.Width = chart.WallsInternal.Width - nIndex * spaceValue - spaceValue / 2;
                                    singleLabelSize.Height = plotRect.Height * reduceCoefficient;
                                }
                            }
                            else
                            {
                                if (tickLabels.Rotation > 0)
                                {
                                    singleLabelSize.Width = chart.WallsInternal.Width - nIndex * spaceValue - spaceValue / 2;
                                    singleLabelSize.Height = plotRect.Height * reduceCoefficient;
                                }
                                else
                                {
                                    singleLabelSize.Width = chart.WallsInternal.Width - i * spaceValue - spaceValue / 2;
                                    singleLabelSize.Height = plotRect.Height * reduceCoefficient;
                                }
                            }
                        }

                        // Boxes are never smaller than half the plot size in either direction.
                        // With index 3 the wall gives 500 - 300 - 50 = 150 px, which a 600 px plot
                        // raises to 300 px.
                        if (singleLabelSize.Width < plotRect.Width * reduceCoefficient)
                            singleLabelSize.Width = plotRect.Width * reduceCoefficient;

                        if (singleLabelSize.Height < plotRect.Height * reduceCoefficient)
                            singleLabelSize.Height = plotRect.Height * reduceCoefficient;

                        if (i == 0)
                        {
                            // The width of "a" for the offset conversion is measured once, with
                            // the first label.
                            singleSize = TextHelperChart2003.GetTextSize(g, "a", tickLabels.Font);
                            axis.TickLabelsInternal.OffsetPixel = UtilDrawing.ToCeilingInt(singleSize.Width * axis.TickLabelsInternal.Offset / paramForOffset);
                        }

                        string text = "";
                        // Text formatting follows the same rules as in the fitting loops.
                        text = FormatScale(axis, scaleValue[i]);

                        Size size;
                        if (isXAxis & isProcessed)
                        {
                            if (isTimeCategory & custom)
                            {
                                foreach (CategoryLabelRender2003 item in catsLabels)
                                {
                                    int categoryValue;
                                    if (Chart2DHelperChart2003.ConvertObjectToInt(item.LabelValue, chart.IsDate1904, out categoryValue) &&
                                        categoryValue == Convert.ToInt32(scaleValue[i]))
                                    {
                                        format = item.SourceFormat;
                                        isCulture = item.IsCulture;
                                        text = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, scaleValue[i], format, isCulture, chart.IsDate1904);
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                format = i < catsLabels.Count ? ((CategoryLabelRender2003)catsLabels[i]).SourceFormat : "";
                                isCulture = i < catsLabels.Count ? ((CategoryLabelRender2003)catsLabels[i]).IsCulture : false;
                                text = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, scaleValue[i], format, isCulture, chart.IsDate1904);
                            }
                        }

                        // Measures the rotated bordered box inside the clamped box, centred both
                        // ways.
                        size = TextHelperChart2003.GetTextBorderSize(g, text, tickLabels.Rotation, tickLabels.Font, singleLabelSize, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
                        if (size.Width > maxWidth)
                        {
                            maxWidth = size.Width;
                        }
                        if (size.Height > maxHeight)
                        {
                            maxHeight = size.Height;
                        }

                        // dimensionValue is the running maximum along the axis so far, not this
                        // label's own size: height in the bar layout, width otherwise.
                        int dimensionValue = maxWidth;
                        if (isDisplayAxisSameAsBar)
                        {
                            dimensionValue = maxHeight;
                        }

                        // Overhang per label: effectLabelWidth is the distance from the slot
                        // centre to one axis end, index × step + step / 2. Whatever part of
                        // dimensionValue reaches past that distance sticks out, and the largest
                        // such amount is kept for that end.
                        switch (axis.AxisPositionType)
                        {
                            // Bottom: positive rotation overhangs the first end, any other
                            // rotation the last end. Reversed plot order swaps which index
                            // measures the distance.
                            case AxisPositionTypeChart.Bottom:
                                if (axis.IsPlotOrderReversed)
                                {
                                    if (tickLabels.Rotation > 0)
                                    {
                                        // Example: step 80 and index 0 give 40 px, so a 130 px
                                        // label leaves 90 px of overhang; index 2 gives 200 px and
                                        // leaves none.
                                        float effectLabelWidth = nIndex * spaceValue + spaceValue / 2;
                                        if (dimensionValue > effectLabelWidth)
                                        {
                                            float width = dimensionValue - effectLabelWidth;
                                            if (width > labelCountOfFirstSpace)
                                                labelCountOfFirstSpace = (int)width;
                                        }
                                    }
                                    else
                                    {
                                        float effectLabelWidth = i * spaceValue + spaceValue / 2;
                                        if (dimensionValue > effectLabelWidth)
                                        {
                                            float width = dimensionValue - effectLabelWidth;
                                            if (width > labelCountOfLastSpace)
                                                labelCountOfLastSpace = (int)width;
                                        }
                                    }
                                }
                                else
                                {
                                    if (tickLabels.Rotation > 0)
                                    {
                                        float effectLabelWidth = i * spaceValue + spaceValue / 2;
                                        if (dimensionValue > effectLabelWidth)
                                        {
                                            float width = dimensionValue - effectLabelWidth;
                                            if (width > labelCountOfFirstSpace)
                                                labelCountOfFirstSpace = (int)width;
                                        }
                                    }
                                    else
                                    {
                                        float effectLabelWidth = nIndex * spaceValue + spaceValue / 2;
                                        if (dimensionValue > effectLabelWidth)
                                        {
                                            float width = dimensionValue - effectLabelWidth;
                                            if (width > labelCountOfLastSpace)
                                                labelCountOfLastSpace = (int)width;
                                        }
                                    }
                                }
                                break;
                            // Top: the same pattern with the rotation sign flipped, so negative
                            // rotation overhangs the first end.
                            case AxisPositionTypeChart.Top:
                                if (axis.IsPlotOrderReversed)
                                {
                                    if (tickLabels.Rotation < 0)
                                    {
                                        float effectLabelWidth = nIndex * spaceValue + spaceValue / 2;
                                        if (dimensionValue > effectLabelWidth)
                                        {
                                            float width = dimensionValue - effectLabelWidth;
                                            if (width > labelCountOfFirstSpace)
                                                labelCountOfFirstSpace = (int)width;
                                        }
                                    }
                                    else
                                    {
                                        float effectLabelWidth = i * spaceValue + spaceValue / 2;
                                        if (dimensionValue > effectLabelWidth)
                                        {
                                            float width = dimensionValue - effectLabelWidth;
                                            if (width > labelCountOfLastSpace)
                                                labelCountOfLastSpace = (int)width;
                                        }
                                    }
                                }
                                else
                                {
                                    if (tickLabels.Rotation < 0)
                                    {
                                        float effectLabelWidth = i * spaceValue + spaceValue / 2;
                                        if (dimensionValue > effectLabelWidth)
                                        {
                                            float width = dimensionValue - effectLabelWidth;
                                            if (width > labelCountOfFirstSpace)
                                                labelCountOfFirstSpace = (int)width;
                                        }
                                    }
                                    else
                                    {
                                        float effectLabelWidth = nIndex * spaceValue + spaceValue / 2;
                                        if (dimensionValue > effectLabelWidth)
                                        {
                                            float width = dimensionValue - effectLabelWidth;
                                            if (width > labelCountOfLastSpace)
                                                labelCountOfLastSpace = (int)width;
                                        }
                                    }
                                }
                                break;
                            // Left follows the Bottom pattern.
                            case AxisPositionTypeChart.Left:
                                if (axis.IsPlotOrderReversed)
                                {
                                    if (tickLabels.Rotation > 0)
                                    {
                                        float effectLabelWidth = nIndex * spaceValue + spaceValue / 2;
                                        if (dimensionValue > effectLabelWidth)
                                        {
                                            float width = dimensionValue - effectLabelWidth;
                                            if (width > labelCountOfFirstSpace)
                                                labelCountOfFirstSpace = (int)width;
                                        }
                                    }
                                    else
                                    {
                                        float effectLabelWidth = i * spaceValue + spaceValue / 2;
                                        if (dimensionValue > effectLabelWidth)
                                        {
                                            float width = dimensionValue - effectLabelWidth;
                                            if (width > labelCountOfLastSpace)
                                                labelCountOfLastSpace = (int)width;
                                        }
                                    }
                                }
                                else
                                {
                                    if (tickLabels.Rotation > 0)
                                    {
                                        float effectLabelWidth = i * spaceValue + spaceValue / 2;
                                        if (dimensionValue > effectLabelWidth)
                                        {
                                            float width = dimensionValue - effectLabelWidth;
                                            if (width > labelCountOfFirstSpace)
                                                labelCountOfFirstSpace = (int)width;
                                        }
                                    }
                                    else
                                    {
                                        float effectLabelWidth = nIndex * spaceValue + spaceValue / 2;
                                        if (dimensionValue > effectLabelWidth)
                                        {
                                            float width = dimensionValue - effectLabelWidth;
                                            if (width > labelCountOfLastSpace)
                                                labelCountOfLastSpace = (int)width;
                                        }
                                    }
                                }
                                break;
                            // Right follows the Top pattern.
                            case AxisPositionTypeChart.Right:
                                if (axis.IsPlotOrderReversed)
                                {
                                    if (tickLabels.Rotation < 0)
                                    {
                                        float effectLabelWidth = nIndex * spaceValue + spaceValue / 2;
                                        if (dimensionValue > effectLabelWidth)
                                        {
                                            float width = dimensionValue - effectLabelWidth;
                                            if (width > labelCountOfFirstSpace)
                                                labelCountOfFirstSpace = (int)width;
                                        }
                                    }
                                    else
                                    {
                                        float effectLabelWidth = i * spaceValue + spaceValue / 2;
                                        if (dimensionValue > effectLabelWidth)
                                        {
                                            float width = dimensionValue - effectLabelWidth;
                                            if (width > labelCountOfLastSpace)
                                                labelCountOfLastSpace = (int)width;
                                        }
                                    }
                                }
                                else
                                {
                                    if (tickLabels.Rotation < 0)
                                    {
                                        float effectLabelWidth = i * spaceValue + spaceValue / 2;
                                        if (dimensionValue > effectLabelWidth)
                                        {
                                            float width = dimensionValue - effectLabelWidth;
                                            if (width > labelCountOfFirstSpace)
                                                labelCountOfFirstSpace = (int)width;
                                        }
                                    }
                                    else
                                    {
                                        float effectLabelWidth = nIndex * spaceValue + spaceValue / 2;
                                        if (dimensionValue > effectLabelWidth)
                                        {
                                            float width = dimensionValue - effectLabelWidth;
                                            if (width > labelCountOfLastSpace)
                                                labelCountOfLastSpace = (int)width;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                    // This branch never swaps the overhangs for reversed order; the choice between
                    // i and nIndex above covers plot order.
                    axis.TickMarkLabelWidthOfFirstRow = maxWidth;
                    axis.TickMarkLabelHeightOfFirstRow = maxHeight;
                }
            }

            // Multi-level categories add one row per level. Spacing goes back to 1 on the axis,
            // overriding whatever the branches settled on, and each level's largest label is added
            // to the total width in the bar layout, or to the total height otherwise.
            if (isfirst && categories != null && categories.Length > 0 && catsLabels.Count > 0)
            {
                axis.TickLabelSpacing = 1;
                // Level rows are measured vertical in the bar layout and unrotated otherwise.
                int isRotated = 0;
                if (isDisplayAxisSameAsBar)
                {
                    isRotated = 90;
                }
                for (int i = 0; i < categories.Length; i++)
                {
                    IList labelValues = categories[i];

                    // Each level's box divides the plot length along the axis by its label count,
                    // e.g. 600 px over 4 labels gives 150 px, and takes half the plot size across
                    // the axis.
                    if (isDisplayAxisSameAsBar)
                    {
                        singleLabelSize.Height = (float)plotRect.Height / labelValues.Count;
                        singleLabelSize.Width = plotRect.Width * 0.5f;
                    }
                    else
                    {
                        singleLabelSize.Width = (float)plotRect.Width / labelValues.Count;
                        singleLabelSize.Height = plotRect.Height * 0.5f;
                    }

                    // The per-level maximum comes from GetMaxCategoryListSize with the box and
                    // rotation chosen above.
                    Size maxSize = GetMaxCategoryListSize(g, labelValues, isRotated, tickLabels, singleLabelSize);
                    if (isDisplayAxisSameAsBar)
                    {
                        maxWidth += maxSize.Width;
                    }
                    else
                    {
                        maxHeight += maxSize.Height;
                    }
                }
            }

            // The totals include the category rows; the first-row values stored earlier exclude
            // them.
            axis.TickMarkLabelWidth = maxWidth;
            axis.TickMarkLabelHeight = maxHeight;

            // Out-of-range margins: when IsMaxLabelEffect holds, both ends reserve half the
            // largest label extent along the axis. Otherwise, when IsFirstOrLastEffect holds, each
            // end reserves the overhang of its own label. If neither holds, the margins keep their
            // earlier values.
            if (IsMaxLabelEffect(axis, firstSeries))
            {
                if (isDisplayAxisSameAsBar)
                {
                    // Height is the along-axis extent in the bar layout, e.g. 40 px reserves 20 px
                    // at each end.
                    axis.TickMarkLabelOutOfRangeLeftOrBottom = maxHeight / 2f;
                }
                else
                {
                    axis.TickMarkLabelOutOfRangeLeftOrBottom = maxWidth / 2f;
                }
                axis.TickMarkLabelOutOfRangeRightOrTop = axis.TickMarkLabelOutOfRangeLeftOrBottom;
            }
            else if (IsFirstOrLastEffect(axis, firstSeries))
            {
                // These are the overhangs already swapped for reversed order in the fitting
                // branches.
                axis.TickMarkLabelOutOfRangeLeftOrBottom = labelCountOfFirstSpace;
                axis.TickMarkLabelOutOfRangeRightOrTop = labelCountOfLastSpace;
            }

            // The returned size equals the TickMarkLabelWidth and TickMarkLabelHeight just stored.
            return new Size(maxWidth, maxHeight);
        }

        /// <summary>
        /// Returns the largest single-word size reported by TextHelperChart2003.GetMaxWordSize over
        /// all of the axis's scale labels, or 0 when there are none. Category axes with label
        /// records format each label by index with that record's source format; other axes use
        /// FormatScale. Unlike the measuring loops, it reads axis.Scales directly and has no
        /// time-scale matching by value.
        /// </summary>
        private static float GetMaxWordSizeOfLabel(AbstractGraphics g, AxisRender2003 axis, SeriesRender2003 firstSeries)
        {
            ChartRender2003 chart = axis.Chart;

            ArrayList scaleValue = axis.Scales;

            TickLabelsRender2003 tickLabels = axis.TickLabelsInternal;

            String format = "";

            bool isCulture = false;

            bool isProcessed = false;

            ArrayList catsLabels = chart.NSeriesInternal.CategoryLabelsInternal;

            ArrayList[] categories = chart.NSeriesInternal.Categories;

            // The same isProcessed rule as in the caller, with the X-axis test applied inside the
            // loop instead.
            if (tickLabels.LinkedSource && catsLabels.Count > 0)
            {
                isProcessed = true;
            }

            //For real data
            if (categories != null && categories.Length > 0 && catsLabels.Count > 0)
            {
                isProcessed = true;
            }

            float maxWordSize = 0;

            for (int i = 0; i < scaleValue.Count; i++)
            {
                string text = "";
                //For real data in X axis
                if (axis.AxisType == AxisTypeChart.X)
                {
                    if (isProcessed)
                    {
                        // Records past the end of the list fall back to an empty format and no
                        // culture.
                        format = i < catsLabels.Count ? ((CategoryLabelRender2003)catsLabels[i]).SourceFormat : "";
                        isCulture = i < catsLabels.Count ? ((CategoryLabelRender2003)catsLabels[i]).IsCulture : false;
                        text = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, scaleValue[i], format, isCulture, chart.IsDate1904);
                    }
                    else
                    {
                        text = FormatScale(axis, scaleValue[i]);
                    }
                }
                else
                {
                    text = FormatScale(axis, scaleValue[i]);
                }
                // The maximum across labels is what the caller's fit tests compare box sizes
                // against.
                float size = TextHelperChart2003.GetMaxWordSize(g, text, tickLabels.Font);
                if (size > maxWordSize)
                {
                    maxWordSize = size;
                }
            }
            return maxWordSize;
        }
    }
}
