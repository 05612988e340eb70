/*
 * Draws the axis-dependent parts of a 2003-style chart: straight grid lines across a rectangular
 * plot area, polygonal grid rings for radar charts, and a vertical value axis with its tick
 * labels, major ticks and minor ticks. Each method reads the axis scale (min, max, major and minor
 * units, logarithmic flag, date base units) from an AxisRender2003. It maps scale values linearly
 * onto pixel distances inside a rectangle and passes each segment to
 * LineHelperChart2003.RenderLine with the matching line format. A value's pixel offset is its
 * distance from min scaled by rectangle length over the scale span, measured from the opposite
 * edge when plot order is reversed. RenderValueAxis also stores formatted labels in
 * axis.AxisLabels and finally sizes and renders the display-unit frame, so it relies on
 * axis.Scales and the Log* values being filled in before it runs.
 */
namespace Aspose.Cells.Rendering
{
    using System;
    using System.Collections;
    using System.Drawing;

    using System.Drawing.Drawing2D;
    using Aspose.Cells;

    /// <summary>
    /// Helper methods for rendering chart axes.
    /// </summary>
    internal partial struct AxisHelperChart2003
    {
        /// <summary>
        /// Renders the grid lines.
        /// </summary>
        /// <param name="g">The graphics object</param>
        /// <param name="axis">The axis.</param>
        /// <param name="plotAreaRect">The plot area rect.</param>
        /// <param name="axisIsDisplayAxisSameAsBar">if set to <c>true</c> [axis is display axis same as bar].</param>        
        /// <param name="firstSeries">The first series.</param>
        internal static void RenderGridLines(AbstractGraphics g, AxisRender2003 axis, Rectangle plotAreaRect, bool axisIsDisplayAxisSameAsBar, SeriesRender2003 firstSeries)
        {
            // An empty plot area leaves no room for grid lines, so the method exits before any
            // scale arithmetic.
            if (UtilDrawing.IsEmptySize(plotAreaRect))
            {
                return;
            }

            // With both major and minor grid lines hidden there is nothing to draw.
            if (!(axis.MajorGridLinesInternal.IsVisible || axis.MinorGridLinesInternal.IsVisible))
            {
                return;
            }
            // axisLength is the pixel span along which this axis's values run; it depends on
            // whether the chart swaps its axes.
            int axisLength = 0;

            // our axis X is rendered as Y
            if (axisIsDisplayAxisSameAsBar)
            {
                // In the swapped layout, X and X2 category axes run vertically and so use the
                // height, while value axes run horizontally across the width.
                if (axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2)
                {
                    axisLength = plotAreaRect.Height;
                }
                else
                {
                    axisLength = plotAreaRect.Width;
                }
            }
            else // we don't have flip x-s and y-s.
            {
                // Normal layout: X and X2 run horizontally across the width, all other axes
                // vertically across the height.
                if (axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2)
                {
                    axisLength = plotAreaRect.Width;
                }
                else
                {
                    axisLength = plotAreaRect.Height;
                }
            }

            // ratio is the number of pixels per scale unit, or per category or base-unit step on
            // category axes.
            double ratio = 0;
            // Only X or X2 axes with a TimeScale category type count as date axes; they step by
            // calendar base units through GetCountOfbaseUnit and GetNextScale instead of plain
            // arithmetic.
            bool isDateAxis = axis.CategoryType == CategoryTypeChart.TimeScale && (axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2);

            // tempMaxValue is the inclusive upper bound of both grid loops; on log axes it is
            // moved into log space so the loops walk log values.
            double tempMaxValue = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MaxValue) : axis.MaxValue;
            double max, min;
            // The major step is converted the same way so it matches min and max on log axes.
            double majorUnit = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MajorUnit) : axis.MajorUnit;

            // A category axis without X values positions categories by index, so its bounds are
            // truncated to whole numbers.
            if (!firstSeries.IsXValueSeries && (axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2))
            {
                max = (int)axis.MaxValue;
                min = (int)axis.MinValue;
                //across axis doesn't contain xvalues
                int axisUnitCount;
                if (isDateAxis)
                {
                    // When the axis crosses between categories or a data table is shown, each
                    // category gets its own slot, adding one extra unit and pushing the loop bound
                    // one major step past max so a line is drawn at the far edge.
                    if ((axis.Chart.CategoryAxisInternal.AxisBetweenCategories) || axis.Chart.IsDataTableShown)
                    {
                        axisUnitCount = GetCountOfbaseUnit(axis.BaseUnitScale, (int)max, (int)min, axis.Chart.IsDate1904) + 1;
                        tempMaxValue = GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, 1, (int)tempMaxValue, axis.Chart.IsDate1904);
                    }
                    else
                    {
                        // Otherwise categories sit on the tick marks, so the count is the number
                        // of base units between min and max.
                        axisUnitCount = GetCountOfbaseUnit(axis.BaseUnitScale, (int)max, (int)min, axis.Chart.IsDate1904);
                        // If min and max fall in the same base unit the count would be zero;
                        // forcing 1 keeps ratio finite.
                        if (axisUnitCount == 0)
                        {
                            axisUnitCount = 1;
                        }
                    }
                }
                else
                {
                    if (axis.Chart.CategoryAxisInternal.AxisBetweenCategories || axis.Chart.IsDataTableShown)
                    {
                        // Example: min 1, max 5 gives 5 slots; with a width of 500 the ratio is
                        // 100 px per category, and tempMaxValue becomes 6 so the last line lands
                        // at 500.
                        axisUnitCount = (int)max - (int)min + 1;
                        tempMaxValue++;
                    }
                    else
                    {
                        // Example: min 1, max 5 gives 4 intervals between tick-mark categories;
                        // with a width of 400 the ratio is 100 px.
                        axisUnitCount = (int)max - (int)min;
                        // Equal min and max would give zero intervals; forcing 1 keeps ratio
                        // finite.
                        if (axisUnitCount == 0)
                        {
                            axisUnitCount = 1;
                        }
                    }
                }
                ratio = (double)axisLength / (double)axisUnitCount;

            }
            else
            {
                // Value axes and axes of X-value series map continuously. Example: min 0, max 100,
                // length 400 gives a ratio of 4, so value 25 sits 100 px from the start.
                max = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MaxValue) : axis.MaxValue;
                min = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MinValue) : axis.MinValue;

                ratio = axisLength / (max - min);
            }
            #region Major Grid Lines
            // A non-positive major unit would never advance the loop, so major lines need a
            // positive unit.
            if (axis.MajorGridLinesInternal.IsVisible && majorUnit > 0)
            {
                // The loop variable is advanced at the end of the body, by calendar, category or
                // numeric stepping depending on the axis kind.
                for (double mu = min; mu <= tempMaxValue; )
                {
                    double zeroPos;

                    if (isDateAxis)
                    {
                        // On date axes the offset counts base units from min to mu, so for example
                        // month steps land at equal spacing even though months differ in length.
                        int offsetCount = GetCountOfbaseUnit(axis.BaseUnitScale, (int)mu, (int)min, axis.Chart.IsDate1904);
                        zeroPos = ratio * offsetCount;
                    }
                    else
                    {
                        zeroPos = ratio * (mu - min);
                    }

                    // When the plot-area border is drawn, lines at the first and last value are
                    // skipped because they would lie on the border.
                    if (!axis.Chart.PlotAreaInternal.BorderInternal.IsDraw() || !(mu == min || mu == tempMaxValue))
                    {
                        // Four placements follow: horizontal lines measured up from the bottom, or
                        // down from the top when plot order is reversed, and vertical lines
                        // measured right from the left edge, or left from the right edge when
                        // reversed.
                        if (axisIsDisplayAxisSameAsBar)
                        {
                            if (axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2)
                            {
                                if (axis.IsPlotOrderReversed)
                                {
                                    LineHelperChart2003.RenderLine(g, (float)plotAreaRect.X, (float)(plotAreaRect.Y + zeroPos), (float)plotAreaRect.Right, (float)(plotAreaRect.Y + zeroPos), axis.MajorGridLinesInternal);
                                }
                                else
                                {
                                    LineHelperChart2003.RenderLine(g, (float)plotAreaRect.X, (float)(plotAreaRect.Bottom - zeroPos), (float)plotAreaRect.Right, (float)(plotAreaRect.Bottom - zeroPos), axis.MajorGridLinesInternal);
                                }
                            }
                            else
                            {
                                if (axis.IsPlotOrderReversed)
                                {
                                    LineHelperChart2003.RenderLine(g, (float)(plotAreaRect.Right - zeroPos), (float)plotAreaRect.Y, (float)(plotAreaRect.Right - zeroPos), (float)plotAreaRect.Bottom, axis.MajorGridLinesInternal);
                                }
                                else
                                {
                                    LineHelperChart2003.RenderLine(g, (float)(plotAreaRect.X + zeroPos), (float)plotAreaRect.Y, (float)(plotAreaRect.X + zeroPos), (float)plotAreaRect.Bottom, axis.MajorGridLinesInternal);

                                }

                            }
                        }
                        else
                        {
                            if (axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2)
                            {
                                if (axis.IsPlotOrderReversed)
                                {
                                    LineHelperChart2003.RenderLine(g, (float)(plotAreaRect.Right - zeroPos), (float)plotAreaRect.Y, (float)(plotAreaRect.Right - zeroPos), (float)plotAreaRect.Bottom, axis.MajorGridLinesInternal);
                                }
                                else
                                {
                                    LineHelperChart2003.RenderLine(g, (float)(plotAreaRect.X + zeroPos), (float)plotAreaRect.Y, (float)(plotAreaRect.X + zeroPos), (float)plotAreaRect.Bottom, axis.MajorGridLinesInternal);
                                }
                            }
                            else
                            {
                                if (axis.IsPlotOrderReversed)
                                {
                                    LineHelperChart2003.RenderLine(g, (float)plotAreaRect.X, (float)(plotAreaRect.Y + zeroPos), (float)plotAreaRect.Right, (float)(plotAreaRect.Y + zeroPos), axis.MajorGridLinesInternal);
                                }
                                else
                                {
                                    LineHelperChart2003.RenderLine(g, (float)plotAreaRect.X, (float)(plotAreaRect.Bottom - zeroPos), (float)plotAreaRect.Right, (float)(plotAreaRect.Bottom - zeroPos), axis.MajorGridLinesInternal);

                                }

                            }

                        }
                    }

                    // Step to the next major position; the three kinds of axis advance
                    // differently.
                    if (isDateAxis)
                    {
                        // Date axes advance by the major unit in MajorUnitScale calendar steps
                        // from the current serial date.
                        mu = GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)majorUnit, (int)mu, axis.Chart.IsDate1904);
                    }
                    else
                    {
                        if (!firstSeries.IsXValueSeries && (axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2))
                        {
                            // Category axes scale the step by TickMarkSpacing; a major unit of 1
                            // with spacing 3 puts a line on every third category.
                            mu += majorUnit * axis.TickMarkSpacing;
                        }
                        else
                        {
                            // Value axes add the plain major unit through UtilDrawing.Add2Double.
                            mu = UtilDrawing.Add2Double(mu, majorUnit);
                        }
                    }

                }
            }
            #endregion

            #region Minor Grid Lines

            // Linear minor grid lines are handled here; log axes use the decade-based loop in the
            // else branch.
            if (!axis.IsLogarithmic)
            {
                double minorUnit = axis.MinorUnit;
                if (axis.MinorGridLinesInternal.IsVisible && minorUnit > 0)
                {
                    // On date axes minorOffset is the number of base units in one major step from
                    // min, used to spot minor positions that coincide with a major line.
                    int minorOffset = 0;
                    if (isDateAxis)
                    {
                        int tempMajorValue = GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)majorUnit, (int)min, axis.Chart.IsDate1904);
                        minorOffset = GetCountOfbaseUnit(axis.BaseUnitScale, tempMajorValue, (int)min, axis.Chart.IsDate1904);
                    }
                    for (double mu = min; mu <= tempMaxValue; )
                    {
                        // drawMinor set to true marks a position that already carries a visible
                        // major line; such positions are skipped so the minor line does not
                        // overdraw it.
                        bool drawMinor = false;
                        double zeroPos;

                        if (isDateAxis)
                        {
                            int offsetCount = GetCountOfbaseUnit(axis.BaseUnitScale, (int)mu, (int)min, axis.Chart.IsDate1904);
                            zeroPos = ratio * offsetCount;
                            // A base-unit offset that is a whole multiple of one major step falls
                            // on a major line.
                            if (offsetCount % minorOffset == 0 && axis.MajorGridLinesInternal.IsVisible)
                            {
                                drawMinor = true;
                            }
                        }
                        else
                        {
                            zeroPos = ratio * (mu - min);

                            // Example: min 0, major 20, minor 5: positions 0, 20 and 40 leave
                            // remainder 0 and are left to the major lines, while 5, 10 and 15 get
                            // minor lines.
                            if (UtilDrawing.Reduce2Double(mu, min) % majorUnit == 0 && axis.MajorGridLinesInternal.IsVisible)
                            {
                                drawMinor = true;
                            }
                        }

                        // Same border rule as for major lines, combined with the major-overlap
                        // skip.
                        if ((!axis.Chart.PlotAreaInternal.BorderInternal.IsDraw() || (mu != min && mu != tempMaxValue)) && !drawMinor)
                        {
                            // Placement mirrors the major-line branches but uses the minor grid
                            // line format.
                            if (axisIsDisplayAxisSameAsBar)
                            {
                                if (axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2)
                                {
                                    if (axis.IsPlotOrderReversed)
                                    {
                                        LineHelperChart2003.RenderLine(g, (float)plotAreaRect.X, (float)(plotAreaRect.Y + zeroPos), (float)plotAreaRect.Right, (float)(plotAreaRect.Y + zeroPos), axis.MinorGridLinesInternal);
                                    }
                                    else
                                    {
                                        LineHelperChart2003.RenderLine(g, (float)plotAreaRect.X, (float)(plotAreaRect.Bottom - zeroPos), (float)plotAreaRect.Right, (float)(plotAreaRect.Bottom - zeroPos), axis.MinorGridLinesInternal);

                                    }

                                }
                                else
                                {
                                    if (axis.IsPlotOrderReversed)
                                    {
                                        LineHelperChart2003.RenderLine(g, (float)(plotAreaRect.Right - zeroPos), (float)plotAreaRect.Y, (float)(plotAreaRect.Right - zeroPos), (float)plotAreaRect.Bottom, axis.MinorGridLinesInternal);
                                    }
                                    else
                                    {
                                        LineHelperChart2003.RenderLine(g, (float)(plotAreaRect.X + zeroPos), (float)plotAreaRect.Y, (float)(plotAreaRect.X + zeroPos), (float)plotAreaRect.Bottom, axis.MinorGridLinesInternal);

                                    }
                                }
                            }
                            else
                            {
                                if (axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2)
                                {
                                    if (axis.IsPlotOrderReversed)
                                    {
                                        LineHelperChart2003.RenderLine(g, (float)(plotAreaRect.Right - zeroPos), (float)plotAreaRect.Y, (float)(plotAreaRect.Right - zeroPos), (float)plotAreaRect.Bottom, axis.MinorGridLinesInternal);
                                    }
                                    else
                                    {
                                        LineHelperChart2003.RenderLine(g, (float)(plotAreaRect.X + zeroPos), (float)plotAreaRect.Y, (float)(plotAreaRect.X + zeroPos), (float)plotAreaRect.Bottom, axis.MinorGridLinesInternal);

                                    }
                                }
                                else
                                {
                                    if (axis.IsPlotOrderReversed)
                                    {
                                        LineHelperChart2003.RenderLine(g, (float)plotAreaRect.X, (float)(plotAreaRect.Y + zeroPos), (float)plotAreaRect.Right, (float)(plotAreaRect.Y + zeroPos), axis.MinorGridLinesInternal);
                                    }
                                    else
                                    {
                                        LineHelperChart2003.RenderLine(g, (float)plotAreaRect.X, (float)(plotAreaRect.Bottom - zeroPos), (float)plotAreaRect.Right, (float)(plotAreaRect.Bottom - zeroPos), axis.MinorGridLinesInternal);

                                    }
                                }
                            }
                        }

                        if (isDateAxis)
                        {
                            // Date axes step minor lines by the minor unit in MinorUnitScale
                            // calendar steps.
                            mu = GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, (int)minorUnit, (int)mu, axis.Chart.IsDate1904);
                        }
                        else
                        {
                            if (!firstSeries.IsXValueSeries && (axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2))
                            {
                                // Category axes scale the minor step by TickMarkSpacing, as with
                                // major lines.
                                mu += minorUnit * axis.TickMarkSpacing;
                            }
                            else
                            {
                                // Value axes add the plain minor unit.
                                mu = UtilDrawing.Add2Double(mu, minorUnit);
                            }
                        }
                    }
                }
            }
            else //if axis is logarithmatic and minor unit is visible 
            {
                // Log axes place minor lines inside each decade instead of stepping linearly.
                double minorUnit = axis.MinorUnit;
                //this should be the maximum power for minor ticks of log axis
                int scienceMaxPower = UtilDrawing.GetSciencePower(minorUnit);
                // In this branch axis.IsLogarithmic is true, so this is always the log of the
                // minor unit.
                double logMinorUnit = axis.IsLogarithmic ? UtilDrawing.GetLogValue(minorUnit) : minorUnit;
                // Both the raw and the log unit must be positive, otherwise the outer loop would
                // not advance.
                if (axis.MinorGridLinesInternal.IsVisible && minorUnit > 0 && logMinorUnit > 0)
                {

                    // The outer loop walks log space one logMinorUnit at a time and runs one step
                    // past tempMaxValue, so candidates of the last span are still generated; those
                    // beyond max are filtered below.
                    for (double mu = min; mu <= tempMaxValue + logMinorUnit; mu = UtilDrawing.Add2Double(mu, logMinorUnit))
                    {
                        // Candidates are m^scienceMaxPower times 10^mu; with power 1 and mu 2, m =
                        // 3 gives 300 before it is turned back into a log value.
                        for (int m = 1; m <= 10; m++)
                        {
                            double tempMuValue = Math.Pow(m, scienceMaxPower) * Math.Pow(10, mu);
                            tempMuValue = UtilDrawing.GetLogValue(tempMuValue);
                            // For m = 1 the candidate is exactly 10^mu, since 1 raised to any
                            // power is 1; that decade start is drawn only at min and skipped for
                            // every other decade.
                            if (m == 1 && mu != min)
                            {
                                continue;
                            }
                            // Only candidates that do not exceed the axis maximum are drawn.
                            if (tempMuValue <= tempMaxValue)
                            {
                                double zeroPos = ratio * (tempMuValue - min);// because in log axis, the scale factor is always one
                                if (axisIsDisplayAxisSameAsBar)
                                {
                                    if (axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2)
                                    {
                                        if (axis.IsPlotOrderReversed)
                                        {
                                            LineHelperChart2003.RenderLine(g, (float)plotAreaRect.X, (float)(plotAreaRect.Y + zeroPos), (float)plotAreaRect.Right, (float)(plotAreaRect.Y + zeroPos), axis.MinorGridLinesInternal);
                                        }
                                        else
                                        {
                                            LineHelperChart2003.RenderLine(g, (float)plotAreaRect.X, (float)(plotAreaRect.Bottom - zeroPos), (float)plotAreaRect.Right, (float)(plotAreaRect.Bottom - zeroPos), axis.MinorGridLinesInternal);

                                        }

                                    }
                                    else
                                    {
                                        if (axis.IsPlotOrderReversed)
                                        {
                                            LineHelperChart2003.RenderLine(g, (float)(plotAreaRect.Right - zeroPos), (float)plotAreaRect.Y, (float)(plotAreaRect.Right - zeroPos), (float)plotAreaRect.Bottom, axis.MinorGridLinesInternal);
                                        }
                                        else
                                        {
                                            LineHelperChart2003.RenderLine(g, (float)(plotAreaRect.X + zeroPos), (float)plotAreaRect.Y, (float)(plotAreaRect.X + zeroPos), (float)plotAreaRect.Bottom, axis.MinorGridLinesInternal);

                                        }


                                    }
                                }
                                else
                                {
                                    if (axis.AxisType == AxisTypeChart.X || axis.AxisType == AxisTypeChart.X2)
                                    {
                                        if (axis.IsPlotOrderReversed)
                                        {
                                            LineHelperChart2003.RenderLine(g, (float)(plotAreaRect.Right - zeroPos), (float)plotAreaRect.Y, (float)(plotAreaRect.Right - zeroPos), (float)plotAreaRect.Bottom, axis.MinorGridLinesInternal);
                                        }
                                        else
                                        {
                                            LineHelperChart2003.RenderLine(g, (float)(plotAreaRect.X + zeroPos), (float)plotAreaRect.Y, (float)(plotAreaRect.X + zeroPos), (float)plotAreaRect.Bottom, axis.MinorGridLinesInternal);

                                        }
                                    }
                                    else
                                    {
                                        if (axis.IsPlotOrderReversed)
                                        {
                                            LineHelperChart2003.RenderLine(g, (float)plotAreaRect.X, (float)(plotAreaRect.Y + zeroPos), (float)plotAreaRect.Right, (float)(plotAreaRect.Y + zeroPos), axis.MinorGridLinesInternal);
                                        }
                                        else
                                        {
                                            LineHelperChart2003.RenderLine(g, (float)plotAreaRect.X, (float)(plotAreaRect.Bottom - zeroPos), (float)plotAreaRect.Right, (float)(plotAreaRect.Bottom - zeroPos), axis.MinorGridLinesInternal);

                                        }
                                    }
                                }
                            }


                        }
                    }
                }
            }

            #endregion


        }


        /// <summary>
        /// Renders the radar grid lines.
        /// </summary>
        /// <param name="g">The g.</param>
        /// <param name="axis">The axis.</param>
        /// <param name="rect">The rect.</param>
        /// <param name="maxPointsCount">The max points count.</param>
        internal static void RenderRadarGridLines(AbstractGraphics g, AxisRender2003 axis, Rectangle rect, int maxPointsCount)
        {
            // the is nothing on blank worksheet. (do not draw blank)
            if (UtilDrawing.IsEmptySize(rect))
            {
                return;
            }

            //toRadian method can't work for the reson that you can't get the real center of GDI+shape
            //you should not know about half pen width when Aspose has to calculate the center
            double tempAngle = (2 * Math.PI) / maxPointsCount;
            // The center is computed in double precision from the rectangle so every ring vertex
            // is measured from the same point.
            double centerWidth = (double)rect.X + rect.Width / 2d;
            double centerHeight = (double)rect.Y + rect.Height / 2d;
            PointF center = new PointF((float)centerWidth, (float)centerHeight);
            double currentAngle;
            // The radius is half the width; the height is not used, so rings are sized to the
            // width of the rectangle.
            double raduis = rect.Width / 2d;

            // The primary value axis of a chart flagged IsSameValueAxis takes its range from the
            // Original* values, converted to logs when needed; every other axis uses its
            // precomputed Log* values.
            if (axis.Chart.IsSameValueAxis && axis == axis.Chart.ValueAxisInternal)
            {

                //this is for normal line or gridlines
                double tempPixel = 0;
                double tempMax = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.OriginalMaxValue) : axis.OriginalMaxValue;
                double tempMin = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.OriginalMinValue) : axis.OriginalMinValue;
                double tempMajorValue = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.OriginalMajorUnit) : axis.OriginalMajorUnit;
                double tempMinorValue = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.OriginalMinorUnit) : axis.OriginalMinorUnit;

                // A positive major unit is needed for the ring loop to advance.
                if (tempMajorValue > 0)
                {
                    // Rings start one unit above min, so no ring is drawn at the center itself;
                    // the last ring sits at max when the steps land on it.
                    for (double mu = tempMin + tempMajorValue; mu <= tempMax; )
                    {
                        tempPixel = Math.Abs(mu - tempMin);
                        // pixelLength is the ring's distance from the center. Example: min 0, max
                        // 100, radius 150, mu 20 gives 30 px.
                        double pixelLength = raduis * tempPixel / (tempMax - tempMin);
                        // The start angle points straight up; Y is subtracted because screen Y
                        // grows downward, and decreasing the angle moves clockwise on screen.
                        currentAngle = Math.PI / 2;//from top and clockwise
                        PointF firstPoint = PointF.Empty;
                        // One vertex per category, so the ring is a polygon with maxPointsCount
                        // corners.
                        for (int i = 0; i < maxPointsCount; i++)
                        {
                            if (axis.MajorGridLinesInternal.IsVisible)
                            {
                                double tempX = centerWidth + pixelLength * Math.Cos(currentAngle);
                                double tempY = centerHeight - pixelLength * Math.Sin(currentAngle);
                                PointF secondPoint = new PointF((float)tempX, (float)tempY);
                                // On the first vertex, firstPoint is seeded with the neighbour one
                                // step counter-clockwise, which is the ring's last vertex, so the
                                // polygon closes with the segment from last to first.
                                if (i == 0)
                                {
                                    double tempX2 = centerWidth + pixelLength * Math.Cos(currentAngle + tempAngle);
                                    double tempY2 = centerHeight - pixelLength * Math.Sin(currentAngle + tempAngle);
                                    firstPoint = new PointF((float)tempX2, (float)tempY2);
                                }
                                // Segments no longer than one pixel in both directions are skipped
                                // and firstPoint is kept, so the next segment starts from the last
                                // vertex actually drawn.
                                if (Math.Abs(secondPoint.X - firstPoint.X) > 1 || Math.Abs(secondPoint.Y - firstPoint.Y) > 1)
                                {
                                    LineHelperChart2003.RenderLine(g, secondPoint, firstPoint, axis.MajorGridLinesInternal);
                                    firstPoint = secondPoint;
                                }
                            }
                            // Move one category clockwise for the next vertex.
                            currentAngle -= tempAngle;
                        }
                        // Advance to the next ring outward.
                        mu = UtilDrawing.Add2Double(mu, tempMajorValue);

                    }
                }

                // Minor rings use the same construction at minor-unit spacing with the minor
                // format; they are not filtered against major ring positions.
                if (tempMinorValue > 0)
                {
                    for (double mu = tempMin + tempMinorValue; mu <= tempMax; )
                    {
                        tempPixel = Math.Abs(mu - tempMin);
                        double pixelLength = raduis * tempPixel / (tempMax - tempMin);
                        currentAngle = Math.PI / 2;//from top and clockwise
                        PointF firstPoint = PointF.Empty;
                        for (int i = 0; i < maxPointsCount; i++)
                        {
                            if (axis.MinorGridLinesInternal.IsVisible)
                            {
                                double tempX = centerWidth + pixelLength * Math.Cos(currentAngle);
                                double tempY = centerHeight - pixelLength * Math.Sin(currentAngle);
                                PointF secondPoint = new PointF((float)tempX, (float)tempY);
                                if (i == 0)
                                {
                                    double tempX2 = centerWidth + pixelLength * Math.Cos(currentAngle + tempAngle);
                                    double tempY2 = centerHeight - pixelLength * Math.Sin(currentAngle + tempAngle);
                                    firstPoint = new PointF((float)tempX2, (float)tempY2);
                                }
                                if (Math.Abs(secondPoint.X - firstPoint.X) > 1 || Math.Abs(secondPoint.Y - firstPoint.Y) > 1)
                                {
                                    LineHelperChart2003.RenderLine(g, secondPoint, firstPoint, axis.MinorGridLinesInternal);
                                    firstPoint = secondPoint;
                                }
                            }
                            currentAngle -= tempAngle;
                        }
                        mu = UtilDrawing.Add2Double(mu, tempMinorValue);
                    }
                }
            }
            else
            {
                double tempPixel = 0;
                // Other axes use the Log* values, which the axis already holds in the space that
                // matches its scale.
                double tempMax = axis.LogMaxValue;
                double tempMin = axis.LogMinValue;
                double tempMajorValue = axis.LogMajorUnit;
                double tempMinorValue = axis.LogMinorUnit;
                // A positive major unit is needed for the ring loop to advance.
                if (tempMajorValue > 0)
                {
                    // Same ring construction as the branch above, starting one major unit above
                    // min.
                    for (double mu = tempMin + tempMajorValue; mu <= tempMax; )
                    {
                        tempPixel = Math.Abs(mu - tempMin);
                        double pixelLength = raduis * tempPixel / (tempMax - tempMin);
                        currentAngle = Math.PI / 2;//from top and clockwise
                        PointF firstPoint = PointF.Empty;
                        for (int i = 0; i < maxPointsCount; i++)
                        {
                            if (axis.MajorGridLinesInternal.IsVisible)
                            {
                                double tempX = centerWidth + pixelLength * Math.Cos(currentAngle);
                                double tempY = centerHeight - pixelLength * Math.Sin(currentAngle);
                                PointF secondPoint = new PointF((float)tempX, (float)tempY);
                                if (i == 0)
                                {
                                    double tempX2 = centerWidth + pixelLength * Math.Cos(currentAngle + tempAngle);
                                    double tempY2 = centerHeight - pixelLength * Math.Sin(currentAngle + tempAngle);
                                    firstPoint = new PointF((float)tempX2, (float)tempY2);
                                }
                                if (Math.Abs(secondPoint.X - firstPoint.X) > 1 || Math.Abs(secondPoint.Y - firstPoint.Y) > 1)
                                {
                                    LineHelperChart2003.RenderLine(g, secondPoint, firstPoint, axis.MajorGridLinesInternal);
                                    firstPoint = secondPoint;
                                }
                            }
                            currentAngle -= tempAngle;

                        }
                        mu = UtilDrawing.Add2Double(mu, tempMajorValue);

                    }
                }

                if (tempMinorValue > 0)
                {
                    // Same ring construction for minor rings at minor-unit spacing.
                    for (double mu = tempMin + tempMinorValue; mu <= tempMax;)
                    {
                        tempPixel = Math.Abs(mu - tempMin);
                        double pixelLength = raduis * tempPixel / (tempMax - tempMin);
                        currentAngle = Math.PI / 2;//from top and clockwise
                        PointF firstPoint = PointF.Empty;
                        for (int i = 0; i < maxPointsCount; i++)
                        {
                            if (axis.MinorGridLinesInternal.IsVisible)
                            {
                                double tempX = centerWidth + pixelLength * Math.Cos(currentAngle);
                                double tempY = centerHeight - pixelLength * Math.Sin(currentAngle);
                                PointF secondPoint = new PointF((float)tempX, (float)tempY);
                                if (i == 0)
                                {
                                    double tempX2 = centerWidth + pixelLength * Math.Cos(currentAngle + tempAngle);
                                    double tempY2 = centerHeight - pixelLength * Math.Sin(currentAngle + tempAngle);
                                    firstPoint = new PointF((float)tempX2, (float)tempY2);
                                }
                                if (Math.Abs(secondPoint.X - firstPoint.X) > 1 || Math.Abs(secondPoint.Y - firstPoint.Y) > 1)
                                {
                                    LineHelperChart2003.RenderLine(g, secondPoint, firstPoint, axis.MinorGridLinesInternal);
                                    firstPoint = secondPoint;
                                }
                            }
                            currentAngle -= tempAngle;
                        }
                        mu = UtilDrawing.Add2Double(mu, tempMinorValue);
                    }
                }
            }
        }

        /// <summary>
        /// Renders the value axis.
        /// </summary>
        /// <param name="g">The graphics input.</param>
        /// <param name="axis">The axis.</param>
        /// <param name="reversed">if set to <c>true</c> [reversed].</param>
        /// <param name="left">The left.</param>
        /// <param name="plotAreaRect">The plot area rect.</param>
        /// <param name="firstSeries">The first series.</param>
        internal static void RenderValueAxis(AbstractGraphics g, AxisRender2003 axis, bool reversed, float left, Rectangle plotAreaRect, SeriesRender2003 firstSeries)
        {
            // An empty plot area leaves nothing to draw.
            if (UtilDrawing.IsEmptySize(plotAreaRect))
            {
                return;
            }
            ChartRender2003 chart = axis.Chart;
            ChartTypeChart chartType = firstSeries.ResembleType;
            TickLabelsRender2003 tickLabels = axis.TickLabelsInternal;
            // The first point of the first series supplies the default number format and culture
            // flag for labels linked to the source data.
            ChartPointRender2003 firstYPoint = firstSeries.PointsInternal.getInternalChartPoint(0);
            // Without a first point the default format is empty and the culture flag is true.
            string defaultYFormat = firstYPoint != null ? firstYPoint.YFormat : "";
            bool defaultYValueIsCulture = firstYPoint != null ? firstYPoint.YValueIsCulture : true;

            // blinkingForYCell is true when tick labels are linked to the source and a first point
            // exists; labels are then formatted with the series' Y format instead of the axis
            // format.
            bool blinkingForYCell = false;
            //if cannot get XValues from YValues linked source,use YValues source
            if (tickLabels.LinkedSource && firstYPoint != null)
            {
                blinkingForYCell = true;
            }

            // The axis line is vertical at x = left and spans the full plot-area height.
            LineHelperChart2003.RenderLine(g, (float)left, (float)plotAreaRect.Y, (float)left, (float)plotAreaRect.Bottom, axis.AxisLineInternal);

            // The display-unit frame is positioned next to the label column chosen below.
            DisplayUnitRender2003 dur = axis.DisplayUnitInternal;
            //this TextAligment is just used when tickMarkLabelPosition equals High or Low
            TextAlignmentTypeChart scaleTextAlign = TextAlignmentTypeChart.Right;
            float labelX = 0;
            // margin is two major tick lengths plus the text span; it is the gap between axis and
            // labels in the right-hand placements and is taken off the label width.
            float margin = 2 * axis.MajorTickLength + axis.TextSpan;
            // Half the label height, so each label box is centered vertically on its tick
            // position.
            float textMargin = axis.TickMarkLabelHeight / 2;

            // NextToAxis places the label column just left of the plot area, with the display-unit
            // frame further left.
            if (axis.TickMarkLabelPosition == TickMarkLabelPositionChart.NextToAxis)
            {
                labelX = plotAreaRect.X - axis.TickMarkLabelWidth;
                dur.ChartFrameInternal.DefaultRect.X = (int)labelX - dur.ChartFrameInternal.DefaultRect.Width;
            }
            else if (axis.TickMarkLabelPosition == TickMarkLabelPositionChart.High)
            {
                // High places left-aligned labels to the right of the plot area, past the tick
                // margin, and the display-unit frame to the right of them.
                scaleTextAlign = TextAlignmentTypeChart.Left;
                labelX = plotAreaRect.Right;
                labelX += margin;
                dur.ChartFrameInternal.DefaultRect.X = (int)(labelX + axis.TickMarkLabelWidth);
            }
            else if (axis.TickMarkLabelPosition == TickMarkLabelPositionChart.Low)
            {
                // Low on a reversed axis places left-aligned labels to the right of the axis line.
                if (reversed)
                {
                    scaleTextAlign = TextAlignmentTypeChart.Left;
                    labelX = left;
                    labelX += margin;
                    dur.ChartFrameInternal.DefaultRect.X = (int)(labelX + axis.TickMarkLabelWidth);
                }
                else
                {
                    // Low otherwise places right-aligned labels in a column ending at the axis
                    // line, with the display-unit frame to their left.
                    labelX = left - axis.TickMarkLabelWidth;
                    dur.ChartFrameInternal.DefaultRect.X = (int)labelX - dur.ChartFrameInternal.DefaultRect.Width;

                }
            }
            // The display-unit frame is aligned with the top of the plot area.
            dur.ChartFrameInternal.DefaultRect.Y = plotAreaRect.Y;
            // Scale values are held in log space on log axes; GetPowerValue turns them back for
            // the label text.
            ArrayList list = axis.Scales;

            // Positions are mapped with these values, so scales and bounds are compared in the
            // same space.
            double logMaxValue = axis.LogMaxValue;
            double logMinValue = axis.LogMinValue;
            double logMajorUnit = axis.LogMajorUnit;
            double logMinorUnit = axis.LogMinorUnit;
            // In normal plot order the scales are walked from last to first; labels are still
            // stored by their own index.
            if (!axis.IsPlotOrderReversed)
            {
                // Sizing the label store to the scale count keeps AxisLabels[index] in range for
                // every index.
                axis.InitAxisLabels(list.Count);
                for (int index = list.Count - 1; index >= 0; index--)
                {
                    double value = Convert.ToDouble(list[index]);
                    double labelData = axis.IsLogarithmic ? UtilDrawing.GetPowerValue(value) : value;
                    //compare two axis values
                    if (index - 1 > 0)
                    {
                        // A scale is skipped when its gap to a neighbour differs from the major
                        // unit by more than minErrorValue relative to that unit. For index 2 and
                        // above the previous scale is compared; index 0 and 1 compare with the
                        // next. Example: unit 20 with values 95 and 100 gives 15 / 20 = 0.75.
                        if (Math.Abs(UtilDrawing.Reduce2Double(logMajorUnit, Math.Abs(UtilDrawing.Reduce2Double(value, Convert.ToDouble(list[index - 1]))))) / logMajorUnit > minErrorValue)
                        {
                            continue;
                        }
                    }
                    else if (index + 1 < list.Count && Math.Abs(UtilDrawing.Reduce2Double(logMajorUnit, Math.Abs(UtilDrawing.Reduce2Double(value, Convert.ToDouble(list[index + 1]))))) / logMajorUnit > minErrorValue)
                    {
                        continue;
                    }

                    // Max maps to the top and min to the bottom. Example: min 0, max 100, Y 50,
                    // height 200: value 25 lands at 50 + 0.75 * 200 = 200.
                    float labelPosition = (float)(plotAreaRect.Y + (logMaxValue - value) / (logMaxValue - logMinValue) * plotAreaRect.Height);
                    if (axis.TickMarkLabelPosition != TickMarkLabelPositionChart.None)
                    {
                        // Percent axes divide by 100 and switch the linked default format to "0%",
                        // so a scale of 50 is shown as 50%.
                        if (axis.IsPercent)
                        {
                            labelData /= 100;
                            defaultYFormat = "0%";
                        }
                        string scaleLabel = "";


                        if (axis.IsLogarithmic == false)
                        {
                            // Non-log labels are multiplied by ten raised to the display unit's
                            // GetDisplayUnitLog result.
                            labelData = labelData * Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog());
                        }

                        Color fontColor = tickLabels.FontColor;
                        if (blinkingForYCell)
                        {
                            // Linked labels use the first point's Y format and culture flag; the
                            // font color may change with the format and value through
                            // GetFontColor.
                            scaleLabel = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, labelData, defaultYFormat, defaultYValueIsCulture, chart.IsDate1904);
                            fontColor = DataLabelsHelperChart2003.GetFontColor(labelData, defaultYFormat, fontColor);
                        }
                        else
                        {
                            // Otherwise the axis formats the value itself, and the color follows
                            // the tick-label format.
                            scaleLabel = FormatScale(axis, labelData);
                            fontColor = DataLabelsHelperChart2003.GetFontColor(labelData, tickLabels.Format, fontColor);

                        }
                        //store it for user can read labels from proxy
                        axis.AxisLabels[index] = scaleLabel;



                        // The label box is narrowed by margin and centered vertically on
                        // labelPosition.
                        RectangleF labelRect = new RectangleF(labelX, labelPosition - textMargin, axis.TickMarkLabelWidth - margin, axis.TickMarkLabelHeight);
                        // Rectangle.Round snaps the box to whole pixels before the text is drawn.
                        RenderLabel(g, Rectangle.Round(labelRect), scaleLabel, tickLabels.Rotation, tickLabels.Font, fontColor, scaleTextAlign, TextAlignmentTypeChart.Center, StringFormat.GenericTypographic);

                    }

                    // Log axes draw minor ticks between this scale and the previous one; index > 0
                    // ensures a previous one exists.
                    if (axis.IsLogarithmic && index > 0)
                    {
                        RenderValueAxisMinorTicksForLog(g, axis, reversed, left, plotAreaRect.Y, plotAreaRect.Bottom, Convert.ToDouble(list[index - 1]), Convert.ToDouble(list[index]));
                    }
                    // The major tick is drawn even when tick labels are hidden.
                    RenderValueAxisMajorTicks(g, axis, reversed, left, labelPosition);
                }
            }
            else
            {
                // With reversed plot order the scales are walked in ascending order.
                axis.InitAxisLabels(list.Count);
                for (int index = 0; index < list.Count; index++)
                {
                    double value = Convert.ToDouble(list[index]);
                    // Log scales are turned back to plain values for the label text.
                    double labelData = axis.IsLogarithmic ? UtilDrawing.GetPowerValue(value) : value;
                    //compare two axis values
                    if (index - 1 > 0)
                    {
                        // Same neighbour-gap check as in the normal-order loop.
                        if (Math.Abs(UtilDrawing.Reduce2Double(logMajorUnit, Math.Abs(UtilDrawing.Reduce2Double(value, Convert.ToDouble(list[index - 1]))))) / logMajorUnit > minErrorValue)
                        {
                            continue;
                        }
                    }
                    else if (index + 1 < list.Count && Math.Abs(UtilDrawing.Reduce2Double(logMajorUnit, Math.Abs(UtilDrawing.Reduce2Double(value, Convert.ToDouble(list[index + 1]))))) / logMajorUnit > minErrorValue)
                    {
                        continue;
                    }

                    // With reversed plot order the minimum sits at the top and the maximum at the
                    // bottom. This uses the Log values read above.
                    // Example: min 0, max 100, Y 50, height 200: value 25 lands at 50 + 0.25 * 200
                    // = 100.
                    float labelPosition = (float)(plotAreaRect.Y + (value - logMinValue) / (logMaxValue - logMinValue) * plotAreaRect.Height);
                    if (axis.TickMarkLabelPosition != TickMarkLabelPositionChart.None)
                    {
                        // Percent handling matches the normal-order loop.
                        if (axis.IsPercent)
                        {
                            labelData /= 100;
                            defaultYFormat = "0%";
                        }
                        string scaleLabel = "";
                        if (axis.IsLogarithmic == false)
                        {
                            // Display-unit scaling as in the normal-order loop.
                            labelData = labelData * Math.Pow(10, axis.DisplayUnitInternal.GetDisplayUnitLog());
                        }
                        Color fontColor = tickLabels.FontColor;
                        if (blinkingForYCell)
                        {
                            // Linked labels use the first point's Y format, as in the normal-order
                            // loop.
                            scaleLabel = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, labelData, defaultYFormat, defaultYValueIsCulture, chart.IsDate1904);
                            fontColor = DataLabelsHelperChart2003.GetFontColor(labelData, defaultYFormat, fontColor);
                        }
                        else
                        {
                            scaleLabel = FormatScale(axis, labelData);
                            fontColor = DataLabelsHelperChart2003.GetFontColor(labelData, tickLabels.Format, fontColor);
                        }
                        //store it for user can read labels from proxy
                        axis.AxisLabels[index] = scaleLabel;

                        // Label box narrowed by margin and centered on its tick position.
                        RectangleF labelRect = new RectangleF(labelX, labelPosition - textMargin, axis.TickMarkLabelWidth - margin, axis.TickMarkLabelHeight);
                        RenderLabel(g, Rectangle.Round(labelRect), scaleLabel, tickLabels.Rotation, tickLabels.Font, fontColor, scaleTextAlign, TextAlignmentTypeChart.Center, StringFormat.GenericTypographic);

                    }

                    // Log minor ticks run between this scale and the next; the bound keeps index +
                    // 1 in range.
                    if (axis.IsLogarithmic && (index < list.Count - 1))
                    {
                        RenderValueAxisMinorTicksForLog(g, axis, reversed, left, plotAreaRect.Y, plotAreaRect.Bottom, Convert.ToDouble(list[index]), Convert.ToDouble(list[index + 1]));
                    }
                    // The major tick is drawn even when tick labels are hidden.
                    RenderValueAxisMajorTicks(g, axis, reversed, left, labelPosition);
                }
            }

            // Linear axes draw all minor ticks in one pass over the plot height, after the major
            // ticks.
            if (!axis.IsLogarithmic)
            {
                RenderValueAxisMinorTicks(g, axis, reversed, left, plotAreaRect.Y, plotAreaRect.Bottom);
            }
            // The display-unit frame receives the plot-area size before it renders.
            dur.ChartFrameInternal.SetXScaleLength(plotAreaRect.Width);
            dur.ChartFrameInternal.SetYScaleLength(plotAreaRect.Height);
            dur.Render();
        }


        /// <summary>
        /// Draws one horizontal major tick at height y on the axis line at x = left; inside means
        /// extending right from the axis, outside means extending left. A reversed axis swaps the
        /// sides, and the other axis crossing at its maximum moves Inside ticks outside (inside
        /// when reversed) and Outside ticks inside (outside when reversed). Cross draws both sides,
        /// and any other tick-mark type draws nothing.
        /// </summary>
        private static void RenderValueAxisMajorTicks(AbstractGraphics g, AxisRender2003 axis, bool reversed, float left, float y)
        {
            // The axis that crosses this one decides, through IsCrossMaximum, whether tick sides
            // are mirrored.
            AxisRender2003 otherAxis = GetOtherAxis(axis);
            bool drawInside = false;
            bool drawOutside = false;
            switch (axis.MajorTickMark)
            {
                case TickMarkTypeChart.Inside:
                    drawInside = true;
                    if (reversed)
                    {
                        drawInside = false;
                        drawOutside = true;
                    }
                    // With the crossing at the maximum, the result no longer depends on the
                    // reversed swap above; both flags are set again here.
                    if (otherAxis.IsCrossMaximum)
                    {
                        if (reversed)
                        {
                            drawInside = true;
                            drawOutside = false;
                        }
                        else
                        {
                            drawInside = false;
                            drawOutside = true;
                        }
                    }
                    break;
                case TickMarkTypeChart.Outside:
                    drawOutside = true;
                    if (reversed)
                    {
                        drawOutside = false;
                        drawInside = true;
                    }
                    // Crossing at the maximum overrides the reversed swap for Outside ticks in the
                    // same way.
                    if (otherAxis.IsCrossMaximum)
                    {
                        if (!reversed)
                        {
                            drawInside = true;
                            drawOutside = false;//as outside
                        }
                        else
                        {
                            drawInside = false;
                            drawOutside = true;
                        }
                    }
                    break;
                // Cross ticks span both sides of the axis line.
                case TickMarkTypeChart.Cross:
                    drawInside = true;
                    drawOutside = true;
                    break;
            }
            if (drawInside)
            {
                // The inside part extends MajorTickLength to the right and uses the axis line's
                // format.
                LineHelperChart2003.RenderLine(g, left, y, left + axis.MajorTickLength, y, axis.AxisLineInternal);
            }
            if (drawOutside)
            {//cross with plane
                // The outside part extends MajorTickLength to the left and ends on the axis line.
                LineHelperChart2003.RenderLine(g, left - axis.MajorTickLength, y, left, y, axis.AxisLineInternal);
            }
        }

    }
}
