/*
 * Draws the date-based category axis of a 3D chart, its tick labels and its tick marks.
 * RenderTimeCategoryAxis3D works out how far the value axis crossing lifts the axis above the wall
 * floor. It draws the axis line at that lift and, unless elevation is negative, at the floor. It
 * then lays out one label per scale value along the projected axis and passes the same lift to
 * Render3DTimeCategoryAxisTicks. Both tick methods choose vertical or horizontal tick strokes from
 * how steep the projected axis is, and draw a second pass at the lifted line when the lift is
 * positive and elevation is not negative. Render3DCategoryAxisTicks spaces ticks evenly by point
 * count, while the time version spaces them by counts of base date units.
 */
using System;
using System.Drawing;
using System.Collections;

using Aspose.Cells.Drawing;
using Aspose.Cells.Charts;
using Aspose.Cells;
using Aspose.Cells.Rendering;
using Aspose.Cells.SVG;
using Aspose.Cells.Rendering.GdiGraphics;




namespace Aspose.Cells.Rendering
{
    internal partial struct AxisHelperChart2003
    {
        /// <summary>
        /// Draws one time-scale category axis in three steps: the axis lines, then a text and
        /// rectangle for each scale value, then the ticks. Labels are laid out along the segment
        /// between the two projected axis ends, divided into tickMarkSpacing equal slots. The pixel
        /// lift computed here is later handed to Render3DTimeCategoryAxisTicks, so labels and ticks
        /// follow the same raised line.
        /// </summary>
        static private void RenderTimeCategoryAxis3D(AbstractGraphics g, AxisRender2003 axis)
        {
            ChartRender2003 chart = axis.Chart;
            WallsRender2003 walls = chart.WallsInternal;

            // These are the two projected ends of the X axis on the wall floor. Their Y values are
            // shifted in place further down when labels sit next to the axis.
            // Render3DTimeCategoryAxisTicks does not take this array; it calls
            // GetApexPointsOfXAxis again itself and applies the lift from its own parameter.
            PointF[] apexPnts = Chart3DHelperChart2003.GetApexPointsOfXAxis(chart);

            // This flag is read only when elevation is negative, to decide whether next-to-axis
            // labels are placed at all. The test is exact double equality, so a CrossAt that
            // merely comes close to MinValue does not set it.
            bool isCrossAxisMin = false;
            if (chart.ValueAxisInternal.MinValue == chart.ValueAxisInternal.CrossAt)
            {
                //在图表最下面
                //then in 3Dcharts nextto axis should use another position
                //由于原本3dchart当categoryaxis位于valueaxis的最下面是，nextto是两个错开的位置，(正常来说在同一线上)
                //所以要特别判断这种最下面的情况，表示是可以错开的
                isCrossAxisMin = true;
            }

            // This is the distance on the value scale from the end that sits at the wall floor up
            // to the crossing point. It is measured from MinValue normally and from MaxValue when
            // the value axis is reversed.
            double axisDist;
            if (chart.ValueAxisInternal.IsPlotOrderReversed)
            {
                axisDist = chart.ValueAxisInternal.MaxValue - chart.ValueAxisInternal.CrossAt;
            }
            else
            {
                axisDist = chart.ValueAxisInternal.CrossAt - chart.ValueAxisInternal.MinValue;
            }
            
            // The distance becomes a fraction of the value range and is scaled by the wall height;
            // the cast truncates toward zero. Example: Min 0, Max 100, CrossAt 25 and wall height
            // 200 give 25 / 100 × 200 = 50 pixels. With the value axis reversed the same numbers
            // give (100 − 25) / 100 × 200 = 150.
            int categoryAxisHeigth = (int)(axisDist / (chart.ValueAxisInternal.MaxValue - chart.ValueAxisInternal.MinValue) * chart.WallsInternal.Height);
            // The lifted line is drawn only when there is a lift. Screen Y grows downward, so
            // subtracting the height moves the line up the wall.
            if (categoryAxisHeigth != 0)
            {
                LineHelperChart2003.RenderLine(g, apexPnts[0].X, apexPnts[0].Y - categoryAxisHeigth, apexPnts[1].X, apexPnts[1].Y - categoryAxisHeigth, (LineRender)axis.AxisLineInternal);
            }

            //if the categoryAxis is on the top, only eneter when the categoryAxis is on the bottom
            //当elevation为负时，从下往上，则不绘制原位置线条，如果从上往下，则绘制(因为(一开始不是根据X值的位置负不负来判断，而是根据elevation来判断)
            if (!(chart.Elevation < 0))
            {
                // With a non-zero lift and non-negative elevation both this floor line and the
                // lifted line are drawn. This matches the two tick passes in
                // Render3DTimeCategoryAxisTicks.
                LineHelperChart2003.RenderLine(g, apexPnts[0].X, apexPnts[0].Y, apexPnts[1].X, apexPnts[1].Y, (LineRender)axis.AxisLineInternal);
            }

            // Only next-to-axis labels follow the lifted line; the other label positions keep the
            // floor end points. Because the array is changed in place, every later position in
            // this method, including the angle and the slot steps, uses the shifted ends.
            if (axis.TickLabelPosition == TickLabelPositionTypeChart.NextToAxis)
            {
                //在这里要根据categoryAixs显示的位置来偏移nextto显示的位置
                //在Excel里是往下
                apexPnts[0].Y -= categoryAxisHeigth;
                apexPnts[1].Y -= categoryAxisHeigth;
            }

            SeriesCollectionRender2003 chartSeries = chart.NSeriesInternal;
            TickLabelsRender2003 tickLabels = axis.TickLabelsInternal;
            // These category labels are searched further down only when the tick labels link to
            // the source and the series have custom category labels.
            ArrayList cateLabels = chart.NSeriesInternal.CategoryLabelsInternal;

            // This is the pixel gap between the axis line and the near edge of each label.
            float tickLabelsOffset = axis.TickLabelsInternal.OffsetPixel;

            // This is the angle of the projected axis against the horizontal. The absolute value
            // folds it into 0 to π/2, and a vertical axis maps straight to π/2 so the slope never
            // divides by zero. Example: ends (0, 0) and (100, −100) give atan(1) = π/4, so nAngle
            // is 45.
            double angle = apexPnts[1].X == apexPnts[0].X ? Math.PI / 2 : Math.Atan(Math.Abs((apexPnts[0].Y - apexPnts[1].Y) / (apexPnts[1].X - apexPnts[0].X)));
            int nAngle = UtilDrawing.ToGeneralInt(180 * angle / Math.PI);

            bool isAngle90 = false;
            // isAngle90 is true for axes no steeper than CategoryLabelCriticalAngle degrees. Such
            // axes get labels under or over their slot centres; steeper axes get labels beside the
            // line, offset sideways by ylength.
            if (nAngle <= CategoryLabelCriticalAngle)
            {
                isAngle90 = true;
            }

            // The scale bounds are truncated to whole serial date numbers before the base units
            // between them are counted.
            int maxBaseUnit = (int)axis.MaxValue;
            int minBaseUnit = (int)axis.MinValue;

            TimeUnitChart baseUnitScale = axis.BaseUnitScale;

            // When data sits between tick marks, or a data table is shown, every date gets its own
            // slot, so there is one more slot than base-unit intervals. Example: if
            // GetCountOfbaseUnit returns 6, there are 7 slots; without the flag there are 6
            // intervals. The else branch raises a zero count to 1 so the slot division stays
            // finite.
            bool dataOnTicMark = axis.AxisBetweenCategories || chart.IsDataTableShown;
            int tickMarkSpacing;

            if (dataOnTicMark)
            {
                //判断两个日期相隔的单位值

                tickMarkSpacing = GetCountOfbaseUnit(baseUnitScale, maxBaseUnit, minBaseUnit, axis.Chart.IsDate1904) + 1;
            }
            else
            {
                tickMarkSpacing = GetCountOfbaseUnit(baseUnitScale, maxBaseUnit, minBaseUnit, axis.Chart.IsDate1904);
                if (tickMarkSpacing == 0) tickMarkSpacing = 1;
            }

            // Each entry of axis.Scales produces one label, so the loop count follows the axis
            // scale values, not the series points.
            ArrayList axisLabels = axis.Scales;

            // This is the step per slot in each screen direction. The signs follow the direction
            // from apexPnts[0] to apexPnts[1] and decide below which side of a steep axis the
            // labels go. Example: ends at X 100 and 450 with 7 slots give a step of 50 in X.
            float tickMarkSpacingX = (float)(apexPnts[1].X - apexPnts[0].X) / tickMarkSpacing;
            float tickMarkSpacingY = (float)(apexPnts[1].Y - apexPnts[0].Y) / tickMarkSpacing;

            TextAlignmentTypeChart txtAlign = TextAlignmentTypeChart.Center;
            TextAlignmentTypeChart txtVAlign = TextAlignmentTypeChart.Center;

            // The axis label store is sized to one entry per scale value before the loop fills it
            // by slot index.
            axis.InitAxisLabels(axisLabels.Count);

            for (int i = 0; i < axisLabels.Count; i++)
            {
                // With reversed plot order the scale values are read from the end, but i still
                // counts slots from apexPnts[0], so the last value lands in the first slot.
                // AxisLabels is filled in slot order, not scale order.
                int index = i;
                if (axis.IsPlotOrderReversed)
                {
                    index = axisLabels.Count - 1 - i;
                }

                object scaleObj = axis.Scales[index];
                string displayText = "";
                Color fontColor = tickLabels.FontColor;

                // The default text and colour come from the axis number format. The colour can
                // change when that format assigns a colour to this value.
                displayText = FormatScale(axis, scaleObj);
                fontColor = DataLabelsHelperChart2003.GetFontColor(scaleObj, tickLabels.Format, fontColor);

                // With linked source formatting and custom category labels, the first category
                // label whose value converts to the same integer as the scale value supplies the
                // format. Its source format and culture flag replace both the text and the colour.
                // The break ignores later matches, and if nothing matches the defaults above stay.
                if (tickLabels.LinkedSource && chart.NSeriesInternal.HasCustomCategoryLabels)
                {
                    string sourceFormat = "";
                    bool isCulture = false;
                    foreach (CategoryLabelRender2003 cateLabel in cateLabels)
                    {
                        int tmpLabel;
                        if (Chart2DHelperChart2003.ConvertObjectToInt(cateLabel.LabelValue, chart.IsDate1904, out tmpLabel) && tmpLabel ==
                            Convert.ToInt32(scaleObj))
                        {
                            sourceFormat = cateLabel.SourceFormat;

                            isCulture = cateLabel.IsCulture;
                            displayText = DataLabelsHelperChart2003.FormatScale(axis.Chart.FormatRelInfo, scaleObj, sourceFormat, isCulture, chart != null ? chart.IsDate1904 : false);

                            fontColor = DataLabelsHelperChart2003.GetFontColor(scaleObj, cateLabel.SourceFormat, fontColor);
                            
                            break;
			            }
		            }
	            }
                // The text is stored before the visibility check, so AxisLabels holds every value
                // even when tick labels are hidden.
                axis.AxisLabels[i] = displayText;
                if (axis.TickLabelPosition == TickLabelPositionTypeChart.None) continue;

                // The rectangle stays empty on any path that sets no position. That happens with
                // negative elevation when labels are not next to the axis or when the value axis
                // crosses at its minimum. Empty rectangles are skipped at the end of the loop.
                RectangleF labelRect = RectangleF.Empty;

                // Both alignments reset on every pass, because the branches below change them only
                // for their own case.
                txtAlign = TextAlignmentTypeChart.Center;
                txtVAlign = TextAlignmentTypeChart.Center;

                if (!(chart.Elevation < 0))
                {
                    ////if elevation > 0, the category title is on the top

                    if (apexPnts[0].Y == apexPnts[1].Y)
                    {
                        // The label is centred in slot i: start X, plus i slots, plus half a slot,
                        // minus half the label width. Example: start 100, slot 50, i = 2 and label
                        // width 40 give 100 + 100 + 25 − 20 = 205.
                        labelRect.X = apexPnts[0].X + i * tickMarkSpacingX + tickMarkSpacingX / 2 - axis.TickMarkLabelWidth / 2f;
                        // On a level axis the label hangs below the line by the offset and is
                        // top-aligned, so it grows away from the axis.
                        labelRect.Y = apexPnts[0].Y + tickLabelsOffset;

                        txtVAlign = TextAlignmentTypeChart.Top;

                        // When data sits on the tick marks, the label moves back half a slot to
                        // centre on tick i. In the example it becomes 180, centred on X 200.
                        if (!dataOnTicMark)
                        {
                            labelRect.X -= tickMarkSpacingX / 2;
                        }

                        labelRect.Width = axis.TickMarkLabelWidth;
                        labelRect.Height = axis.TickMarkLabelHeight;
                    }
                    else
                    {
                        if (isAngle90)
                        {
                            // On a shallow slanted axis both X and Y follow the slot centre along
                            // the slope. The label hangs below that point by the offset.
                            labelRect.X = apexPnts[0].X + i * tickMarkSpacingX + tickMarkSpacingX / 2 - axis.TickMarkLabelWidth / 2f;
                            labelRect.Y = apexPnts[0].Y + i * tickMarkSpacingY + tickMarkSpacingY / 2;
                            labelRect.Y += tickLabelsOffset;

                            txtVAlign = TextAlignmentTypeChart.Top;

                            labelRect.Width = axis.TickMarkLabelWidth;
                            labelRect.Height = axis.TickMarkLabelHeight;
                        }
                        else
                        {
                            // This is the horizontal gap from the slot centre to the label's near
                            // edge. (h / 2) / tan(angle) clears the sloped line at the label's
                            // half height, and offset / sin(angle) turns the perpendicular offset
                            // into a horizontal distance. Example: 45 degrees, height 20 and
                            // offset 5 give 10 + 7.07 ≈ 17.07.
                            float ylength = (float)((axis.TickMarkLabelHeight / 2f) / Math.Tan(angle) + tickLabelsOffset / Math.Sin(angle));

                            // The signs of the two steps show which way the axis runs on screen.
                            // The (+,+) and (−,−) cases put the label to the left, right-aligned.
                            // The (−,+) case and every other mix, including a zero step, put it to
                            // the right, left-aligned.
                            if (tickMarkSpacingX > 0f && tickMarkSpacingY > 0f)
                            {
                                labelRect.X = apexPnts[0].X + i * tickMarkSpacingX + tickMarkSpacingX / 2 - ylength - axis.TickMarkLabelWidth;
                                txtAlign = TextAlignmentTypeChart.Right;
                            }
                            else if (tickMarkSpacingX < 0f && tickMarkSpacingY > 0f)
                            {
                                labelRect.X = apexPnts[0].X + i * tickMarkSpacingX + tickMarkSpacingX / 2 + ylength;
                                txtAlign = TextAlignmentTypeChart.Left;
                            }
                            else if (tickMarkSpacingX < 0f && tickMarkSpacingY < 0f)
                            {
                                labelRect.X = apexPnts[0].X + i * tickMarkSpacingX + tickMarkSpacingX / 2 - ylength - axis.TickMarkLabelWidth;
                                txtAlign = TextAlignmentTypeChart.Right;
                            }
                            else
                            {
                                labelRect.X = apexPnts[0].X + i * tickMarkSpacingX + tickMarkSpacingX / 2 + ylength;
                                txtAlign = TextAlignmentTypeChart.Left;
                            }

                            // Beside a steep axis the label is centred vertically on the slot
                            // centre of the slope.
                            labelRect.Y = apexPnts[0].Y + i * tickMarkSpacingY + tickMarkSpacingY / 2 - axis.TickMarkLabelHeight / 2f;

                            labelRect.Width = axis.TickMarkLabelWidth;
                            labelRect.Height = axis.TickMarkLabelHeight;
                        }
                        // This is the same half-slot shift as on a level axis, applied in both
                        // directions so the label slides along the slope back to tick i.
                        if (!dataOnTicMark)
                        {
                            labelRect.X -= tickMarkSpacingX / 2;
                            labelRect.Y -= tickMarkSpacingY / 2;
                        }
                    }
                }
                else if (chart.Elevation < 0 && !isCrossAxisMin && axis.TickLabelPosition == TickLabelPositionTypeChart.NextToAxis)
                {
                    ////如果nextto的话，当elevation为负的时候，文本会在纵坐标柱的下面，这里要特别指出弯曲的情况(曲线的时候，文本的位置不变)

                    if (apexPnts[0].Y == apexPnts[1].Y)
                    {
                        // The label is centred on the slot as above, but placed above the line.
                        // Its bottom sits offset pixels over the axis Y, which was already lifted
                        // because this branch needs next-to-axis labels.
                        labelRect.X = apexPnts[0].X + i * tickMarkSpacingX + tickMarkSpacingX / 2 - axis.TickMarkLabelWidth / 2f;

                        //这里要根据axis显示的位置来调整nextto的显示，axis当elevation < 0时会往下移动
                        labelRect.Y = apexPnts[0].Y - axis.TickMarkLabelHeight - tickLabelsOffset;

                        if (!dataOnTicMark)
                        {
                            labelRect.X -= tickMarkSpacingX / 2;
                        }

                        labelRect.Width = axis.TickMarkLabelWidth;
                        labelRect.Height = axis.TickMarkLabelHeight;
                    }
                    else
                    {
                        if (isAngle90)
                        {
                            // On a shallow axis the label sits above the slot centre and is
                            // bottom-aligned, so the text grows away from the line.
                            labelRect.X = apexPnts[0].X + i * tickMarkSpacingX + tickMarkSpacingX / 2 - axis.TickMarkLabelWidth / 2f;
                            labelRect.Y = apexPnts[0].Y + i * tickMarkSpacingY + tickMarkSpacingY / 2;
                            //这里要根据axis显示的位置来调整nextto的显示，axis当elevation < 0时会往下移动
                            labelRect.Y -= tickLabelsOffset;
                            labelRect.Y -= axis.TickMarkLabelHeight;

                            txtVAlign = TextAlignmentTypeChart.Bottom;

                            labelRect.Width = axis.TickMarkLabelWidth;
                            labelRect.Height = axis.TickMarkLabelHeight;
                        }
                        else
                        {
                            // This is the same gap formula as in the non-negative elevation case.
                            float ylength = (float)((axis.TickMarkLabelHeight / 2f) / Math.Tan(angle) + tickLabelsOffset / Math.Sin(angle));

                            // The side rules are mirrored on the Y sign compared with non-negative
                            // elevation. The (+,−) and (−,+) cases go to the left, right-aligned;
                            // (−,−) and any other mix go to the right, left-aligned.
                            if (tickMarkSpacingX > 0 && tickMarkSpacingY < 0)
                            {
                                labelRect.X = apexPnts[0].X + i * tickMarkSpacingX + tickMarkSpacingX / 2 - ylength - axis.TickMarkLabelWidth;
                                txtAlign = TextAlignmentTypeChart.Right;
                            }
                            else if (tickMarkSpacingX < 0 && tickMarkSpacingY < 0)
                            {
                                labelRect.X = apexPnts[0].X + i * tickMarkSpacingX + tickMarkSpacingX / 2 + ylength;
                                txtAlign = TextAlignmentTypeChart.Left;
                            }
                            else if (tickMarkSpacingX < 0 && tickMarkSpacingY > 0)
                            {
                                labelRect.X = apexPnts[0].X + i * tickMarkSpacingX + tickMarkSpacingX / 2 - ylength - axis.TickMarkLabelWidth;
                                txtAlign = TextAlignmentTypeChart.Right;
                            }
                            else
                            {
                                labelRect.X = apexPnts[0].X + i * tickMarkSpacingX + tickMarkSpacingX / 2 + ylength;
                                txtAlign = TextAlignmentTypeChart.Left;
                            }

                            labelRect.Y = apexPnts[0].Y + i * tickMarkSpacingY + tickMarkSpacingY / 2 - axis.TickMarkLabelHeight / 2f;

                            labelRect.Width = axis.TickMarkLabelWidth;
                            labelRect.Height = axis.TickMarkLabelHeight;
                        }
                        // This is the half-slot shift back to tick i when data sits on the tick
                        // marks.
                        if (!dataOnTicMark)
                        {
                            labelRect.X -= tickMarkSpacingX / 2;
                            labelRect.Y -= tickMarkSpacingY / 2;
                        }
                    }
                }
                // Only rectangles that were set and have a positive size are drawn.
                // Rectangle.Round snaps the float layout to whole pixels before RenderLabel
                // applies the tick label rotation, font and colour.
                if (!labelRect.IsEmpty && labelRect.Width > 0 && labelRect.Height > 0)
                    RenderLabel(g, Rectangle.Round(labelRect), displayText, tickLabels.Rotation,
                        tickLabels.Font, fontColor, txtAlign, txtVAlign);

            }


            // The ticks get the same pixel lift, so they can appear at the lifted line as well as
            // at the floor.
            Render3DTimeCategoryAxisTicks(g, axis, categoryAxisHeigth);
        }
        /// <summary>
        /// Draws major and minor ticks for an evenly spaced category axis, or for the series axis,
        /// over maxPointsCount positions. axisHeight is a pixel lift. When it is positive and
        /// elevation is not negative, ticks are drawn at the floor and again at the lifted line.
        /// With negative elevation they are drawn only once, at the lifted line.
        /// </summary>
        static private void Render3DCategoryAxisTicks(AbstractGraphics g, AxisRender2003 axis, int axisHeight, int maxPointsCount)
        {
            ChartRender2003 chart = axis.Chart;
            WallsRender2003 walls = chart.WallsInternal;

            // Check to see if the axis has any ticks to display.
            // If not, throw out.
            if (axis.MajorTickMark == TickMarkTypeChart.None && axis.MinorTickMark == TickMarkTypeChart.None
                || !axis.AxisLineInternal.IsVisible)
            {
                return;
            }

            // Check to see if we are dealing with the x or z axes because they are the ones
            // that get the "3D" ticks on the walls.
            bool dataOnTicMark = axis.AxisBetweenCategories || axis.Chart.IsDataTableShown;
            PointF[] apexPnts;
            if (axis.AxisType == AxisTypeChart.Z)
            {
                apexPnts = Chart3DHelperChart2003.GetApexPointsOfSeriesAxis(chart);
                dataOnTicMark = true;
            }
            else
            {
                apexPnts = Chart3DHelperChart2003.GetApexPointsOfXAxis(chart);
            }

            double angle = apexPnts[1].X == apexPnts[0].X ? Math.PI / 2 : Math.Atan(Math.Abs((apexPnts[0].Y - apexPnts[1].Y) / (apexPnts[1].X - apexPnts[0].X)));
            int nAngle = UtilDrawing.ToGeneralInt(180 * angle / Math.PI);

            bool isAngle90 = false;
            if (nAngle <= CategoryLabelCriticalAngle)
            {
                isAngle90 = true;
            }

            float tickMarkSpacingX, tickMarkSpacingY;
            PointF point, endPoint;
            int tickMarkSpacing;

            // maxPointsCount gives that many slots when data sits between ticks, otherwise one
            // fewer interval with a minimum of 1. Example: 5 points give 5 slots or 4 intervals.
            if (dataOnTicMark)
            {
                tickMarkSpacing = maxPointsCount;
            }
            else
            {
                tickMarkSpacing = maxPointsCount - 1;
                if (tickMarkSpacing == 0) tickMarkSpacing = 1;
            }

            // This body runs at most once. With negative elevation the ticks move straight to the
            // lifted line, and the zeroed height stops the second pass at the end of the outer
            // loop.
            if (chart.Elevation < 0)
            {
                while (axisHeight > 0)
                {
                    apexPnts[0].Y -= axisHeight;
                    apexPnts[1].Y -= axisHeight;

                    axisHeight = 0;
                }
            }

            // The loop draws once at the current end points and, while axisHeight is still
            // positive, once more after lifting them.
            while (true)
            {
                // Shallow axes get vertical tick strokes stepped along X; steeper axes get
                // horizontal strokes stepped along Y.
                if (isAngle90)
                {
                    bool inside = false;
                    bool outside = false;

                    // Inside draws upward from the axis and outside downward, and negative
                    // elevation swaps the two. Cross sets both flags; any other mark type sets
                    // neither, so no major tick is drawn.
                    switch (axis.MajorTickMark)
                    {
                        case TickMarkTypeChart.Inside:
                            if (!(chart.Elevation < 0))
                            {
                                inside = true;
                            }
                            else
                            {
                                outside = true;
                            }
                            break;
                        case TickMarkTypeChart.Outside:
                            if (!(chart.Elevation < 0))
                            {
                                outside = true;
                            }
                            else
                            {
                                inside = true;
                            }
                            break;
                        case TickMarkTypeChart.Cross:
                            inside = true;
                            outside = true;
                            break;
                    }

                    // Reversed plot order starts the walk from the other end of the axis.
                    if (!axis.IsPlotOrderReversed)
                    {
                        point = apexPnts[0];
                        endPoint = apexPnts[1];
                    }
                    else
                    {
                        point = apexPnts[1];
                        endPoint = apexPnts[0];
                    }
                    // If both steps are zero the position would never move, so the method returns
                    // instead of looping.
                    tickMarkSpacingX = (endPoint.X - point.X) / tickMarkSpacing;
                    tickMarkSpacingY = (endPoint.Y - point.Y) / tickMarkSpacing;
                    if (tickMarkSpacingX == 0 && tickMarkSpacingY == 0) return;

                    // Iterate through the points and display the ticks (as lines)
                    float currx = point.X;
                    float curry = point.Y;
                    // The walk continues while currx lies between the ends in either direction, or
                    // rounds to the same pixel as either end. A last tick a little past the end
                    // because of float error is still drawn.
                    while ((((point.X <= currx) && (currx <= endPoint.X)) || ((point.X >= currx) && (currx >= endPoint.X))) || Math.Round(currx) == Math.Round(point.X) || Math.Round(currx) == Math.Round(endPoint.X))
                    {
                        if (inside)
                            LineHelperChart2003.RenderLine(g, currx, curry - axis.MajorTickLength, currx, curry, (LineRender)axis.AxisLineInternal);
                        if (outside)
                            LineHelperChart2003.RenderLine(g, currx, curry, currx, curry + axis.MajorTickLength, (LineRender)axis.AxisLineInternal);

                        // Major ticks sit every TickMarkSpacing slots. Example: TickMarkSpacing 2
                        // with a 30-pixel slot gives ticks at 0, 60 and 120 pixels from the start.
                        currx += axis.TickMarkSpacing * tickMarkSpacingX;
                        curry += axis.TickMarkSpacing * tickMarkSpacingY;
                    }

                    bool minorInside = false;
                    bool minorOutside = false;

                    switch (axis.MinorTickMark)
                    {
                        case TickMarkTypeChart.Inside:
                            if (!(chart.Elevation < 0))
                            {
                                minorInside = true;
                            }
                            else
                            {
                                minorOutside = true;
                            }
                            break;
                        case TickMarkTypeChart.Outside:
                            if (!(chart.Elevation < 0))
                            {
                                minorOutside = true;
                            }
                            else
                            {
                                minorInside = true;
                            }
                            break;
                        case TickMarkTypeChart.Cross:
                            minorInside = true;
                            minorOutside = true;
                            break;
                    }

                    // Minor ticks start half a major step in, one per major interval; in the
                    // example they fall at 30, 90 and 150.
                    currx = point.X + axis.TickMarkSpacing * tickMarkSpacingX / 2;
                    curry = point.Y + axis.TickMarkSpacing * tickMarkSpacingY / 2;
                    while ((((point.X <= currx) && (currx <= endPoint.X)) || ((point.X >= currx) && (currx >= endPoint.X))) || Math.Round(currx) == Math.Round(point.X) || Math.Round(currx) == Math.Round(endPoint.X))
                    {
                        if (minorInside)
                            LineHelperChart2003.RenderLine(g, currx, curry - axis.MinorTickLength, currx, curry, (LineRender)axis.AxisLineInternal);
                        if (minorOutside)
                            LineHelperChart2003.RenderLine(g, currx, curry, currx, curry + axis.MinorTickLength, (LineRender)axis.AxisLineInternal);
                        // With no major ticks, a minor tick is also drawn at the full major step
                        // (60 and 120 in the example). The position is then put back, so the minor
                        // ticks also fill the places the majors would take.
                        if (axis.MajorTickMark == TickMarkTypeChart.None)
                        {
                            currx += axis.TickMarkSpacing * tickMarkSpacingX / 2;
                            curry += axis.TickMarkSpacing * tickMarkSpacingY / 2;
                            if ((((point.X <= currx) && (currx <= endPoint.X)) || ((point.X >= currx) && (currx >= endPoint.X))) || Math.Round(currx) == Math.Round(point.X) || Math.Round(currx) == Math.Round(endPoint.X))
                            {
                                if (minorInside)
                                    LineHelperChart2003.RenderLine(g, currx, curry - axis.MinorTickLength, currx, curry, (LineRender)axis.AxisLineInternal);
                                if (minorOutside)
                                    LineHelperChart2003.RenderLine(g, currx, curry, currx, curry + axis.MinorTickLength, (LineRender)axis.AxisLineInternal);
                            }
                            currx -= axis.TickMarkSpacing * tickMarkSpacingX / 2;
                            curry -= axis.TickMarkSpacing * tickMarkSpacingY / 2;
                        }
                        currx += axis.TickMarkSpacing * tickMarkSpacingX;
                        curry += axis.TickMarkSpacing * tickMarkSpacingY;
                    }
                }
                else
                {
                    // Check and set our in/out flags based on the tick type and the chart rotation
                    bool inside = false;
                    bool outside = false;

                    // On steep axes the side depends on rotation. Below 90 degrees, or from 225 up
                    // to but not including 270, inside draws to the right (+X) and outside to the
                    // left; any other rotation swaps them.
                    switch (axis.MajorTickMark)
                    {
                        case TickMarkTypeChart.Inside:
                            if (chart.Rotation < 90 || (chart.Rotation >= 225 && chart.Rotation < 270))
                            {
                                inside = true;
                            }
                            else
                            {
                                outside = true;
                            }
                            break;
                        case TickMarkTypeChart.Outside:
                            if (chart.Rotation < 90 || (chart.Rotation >= 225 && chart.Rotation < 270))
                            {
                                outside = true;
                            }
                            else
                            {
                                inside = true;
                            }
                            break;
                        case TickMarkTypeChart.Cross:
                            inside = true;
                            outside = true;
                            break;
                    }

                    if (!axis.IsPlotOrderReversed)
                    {
                        point = apexPnts[0];
                        endPoint = apexPnts[1];
                    }
                    else
                    {
                        point = apexPnts[1];
                        endPoint = apexPnts[0];
                    }

                    tickMarkSpacingX = (endPoint.X - point.X) / tickMarkSpacing;
                    tickMarkSpacingY = (endPoint.Y - point.Y) / tickMarkSpacing;
                    // A zero step in both directions would never advance the walk, so the method
                    // returns.
                    if (tickMarkSpacingX == 0 && tickMarkSpacingY == 0) return;

                    // Iterate through the points and display the ticks (as lines)
                    float currx = point.X;
                    float curry = point.Y;
                    // This bound tests Y instead of X, because the walk on a steep axis moves
                    // mainly vertically.
                    while ((((point.Y <= curry) && (curry <= endPoint.Y)) || ((point.Y >= curry) && (curry >= endPoint.Y))) || Math.Round(curry) == Math.Round(point.Y) || Math.Round(curry) == Math.Round(endPoint.Y))
                    {
                        if (inside)
                            LineHelperChart2003.RenderLine(g, currx, curry, currx + axis.MajorTickLength, curry, (LineRender)axis.AxisLineInternal);
                        if (outside)
                            LineHelperChart2003.RenderLine(g, currx - axis.MajorTickLength, curry, currx, curry, (LineRender)axis.AxisLineInternal);

                        currx += axis.TickMarkSpacing * tickMarkSpacingX;
                        curry += axis.TickMarkSpacing * tickMarkSpacingY;
                    }

                    bool minorInside = false;
                    bool minorOutside = false;

                    switch (axis.MinorTickMark)
                    {
                        case TickMarkTypeChart.Inside:
                            if (chart.Rotation < 90 || (chart.Rotation >= 225 && chart.Rotation < 270))
                            {
                                minorInside = true;
                            }
                            else
                            {
                                minorOutside = true;
                            }
                            break;
                        case TickMarkTypeChart.Outside:
                            if (chart.Rotation < 90 || (chart.Rotation >= 225 && chart.Rotation < 270))
                            {
                                minorOutside = true;
                            }
                            else
                            {
                                minorInside = true;
                            }
                            break;
                        case TickMarkTypeChart.Cross:
                            minorInside = true;
                            minorOutside = true;
                            break;
                    }

                    // Minor placement follows the shallow case: half a major step in, with extra
                    // ticks at full steps when there are no major marks.
                    currx = point.X + axis.TickMarkSpacing * tickMarkSpacingX / 2;
                    curry = point.Y + axis.TickMarkSpacing * tickMarkSpacingY / 2;
                    while ((((point.Y <= curry) && (curry <= endPoint.Y)) || ((point.Y >= curry) && (curry >= endPoint.Y))) || Math.Round(curry) == Math.Round(point.Y) || Math.Round(curry) == Math.Round(endPoint.Y))
                    {
                        if (minorInside)
                            LineHelperChart2003.RenderLine(g, currx, curry, currx + axis.MinorTickLength, curry, (LineRender)axis.AxisLineInternal);
                        if (minorOutside)
                            LineHelperChart2003.RenderLine(g, currx - axis.MinorTickLength, curry, currx, curry, (LineRender)axis.AxisLineInternal);
                        if (axis.MajorTickMark == TickMarkTypeChart.None)
                        {
                            currx += axis.TickMarkSpacing * tickMarkSpacingX / 2;
                            curry += axis.TickMarkSpacing * tickMarkSpacingY / 2;
                            if ((((point.Y <= curry) && (curry <= endPoint.Y)) || ((point.Y >= curry) && (curry >= endPoint.Y))) || Math.Round(curry) == Math.Round(point.Y) || Math.Round(curry) == Math.Round(endPoint.Y))
                            {
                                if (minorInside)
                                    LineHelperChart2003.RenderLine(g, currx, curry, currx + axis.MinorTickLength, curry, (LineRender)axis.AxisLineInternal);
                                if (minorOutside)
                                    LineHelperChart2003.RenderLine(g, currx - axis.MinorTickLength, curry, currx, curry, (LineRender)axis.AxisLineInternal);
                            }
                            currx -= axis.TickMarkSpacing * tickMarkSpacingX / 2;
                            curry -= axis.TickMarkSpacing * tickMarkSpacingY / 2;
                        }
                        currx += axis.TickMarkSpacing * tickMarkSpacingX;
                        curry += axis.TickMarkSpacing * tickMarkSpacingY;
                    }
                }

                // After the first pass, a positive axisHeight lifts both ends and the loop runs
                // once more. Zeroing it ends the loop after that second pass.
                if (axisHeight > 0)
                {
                    apexPnts[0].Y -= axisHeight;
                    apexPnts[1].Y -= axisHeight;

                    axisHeight = 0;
                }
                else
                    break;
            }

        }

        /// <summary>
        /// Tick drawing for date axes. Slots are the base date units between MinValue and MaxValue.
        /// Each major or minor step spans as many slots as there are base units from MinValue to
        /// the next major or minor scale value. Lift handling and stroke direction match
        /// Render3DCategoryAxisTicks.
        /// </summary>
        static private void Render3DTimeCategoryAxisTicks(AbstractGraphics g, AxisRender2003 axis, int axisHeight)
        {
            ChartRender2003 chart = axis.Chart;
            WallsRender2003 walls = chart.WallsInternal;

            // Check to see if the axis has any ticks to display.
            // If not, throw out.
            if (axis.MajorTickMark == TickMarkTypeChart.None && axis.MinorTickMark == TickMarkTypeChart.None
                || !axis.AxisLineInternal.IsVisible)
            {
                return;
            }

            // The lift is not yet in these points; it is applied below from axisHeight.
            PointF[] apexPnts = Chart3DHelperChart2003.GetApexPointsOfXAxis(chart);
            double angle = apexPnts[1].X == apexPnts[0].X ? Math.PI / 2 : Math.Atan(Math.Abs((apexPnts[0].Y - apexPnts[1].Y) / (apexPnts[1].X - apexPnts[0].X)));
            int nAngle = UtilDrawing.ToGeneralInt(180 * angle / Math.PI);

            bool isAngle90 = false;
            if (nAngle <= CategoryLabelCriticalAngle)
            {
                isAngle90 = true;
            }

            float tickMarkSpacingX, tickMarkSpacingY;
            PointF point, endPoint;

            //时间类型无法按时间均匀断开，而是实际时间值断开了，多余的时间部分要重新算过。

            //判断取值范围及单位
            int maxBaseUnit = (int)axis.MaxValue;
            int minBaseUnit = (int)axis.MinValue;

            // The slot count rule is the same as in RenderTimeCategoryAxis3D, so ticks and labels
            // share one slot width.
            TimeUnitChart baseUnitScale = axis.BaseUnitScale;

            bool dataOnTicMark = axis.AxisBetweenCategories || chart.IsDataTableShown;
            int tickMarkSpacing;

            if (dataOnTicMark)
            {
                //判断两个日期相隔的单位值

                tickMarkSpacing = GetCountOfbaseUnit(baseUnitScale, maxBaseUnit, minBaseUnit, axis.Chart.IsDate1904) + 1;
            }
            else
            {
                tickMarkSpacing = GetCountOfbaseUnit(baseUnitScale, maxBaseUnit, minBaseUnit, axis.Chart.IsDate1904);
                if (tickMarkSpacing == 0) tickMarkSpacing = 1;
            }

            // A zero-length axis, or a zero base-unit count for a major or minor step, would keep
            // the tick loops below from advancing, so the method returns before drawing any tick.
            if ((apexPnts[0].X == apexPnts[1].X && apexPnts[0].Y == apexPnts[1].Y)
                || GetCountOfbaseUnit(baseUnitScale, GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, (int)axis.MinValue, axis.Chart.IsDate1904), (int)axis.MinValue, axis.Chart.IsDate1904) == 0
                || GetCountOfbaseUnit(baseUnitScale, GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, (int)axis.MinorUnit, (int)axis.MinValue, axis.Chart.IsDate1904), (int)axis.MinValue, axis.Chart.IsDate1904) == 0)
            {
                return;
            }

            // This runs at most once, moving the ticks straight to the lifted line for negative
            // elevation so there is no second pass.
            if (chart.Elevation < 0)
            {
                while (axisHeight > 0)
                {
                    apexPnts[0].Y -= axisHeight;
                    apexPnts[1].Y -= axisHeight;

                    axisHeight = 0;
                }
            }

            // One pass at the current ends, and a second at the lifted line while axisHeight is
            // still positive.
            while (true)
            {
                if (isAngle90)
                {
                    bool inside = false;
                    bool outside = false;

                    // Inside draws upward and outside downward, swapped for negative elevation;
                    // Cross sets both.
                    switch (axis.MajorTickMark)
                    {
                        case TickMarkTypeChart.Inside:
                            if (!(chart.Elevation < 0))
                            {
                                inside = true;
                            }
                            else
                            {
                                outside = true;
                            }
                            break;
                        case TickMarkTypeChart.Outside:
                            if (!(chart.Elevation < 0))
                            {
                                outside = true;
                            }
                            else
                            {
                                inside = true;
                            }
                            break;
                        case TickMarkTypeChart.Cross:
                            inside = true;
                            outside = true;
                            break;
                    }

                    if (!axis.IsPlotOrderReversed)
                    {
                        point = apexPnts[0];
                        endPoint = apexPnts[1];
                    }
                    else
                    {
                        point = apexPnts[1];
                        endPoint = apexPnts[0];
                    }

                    // A zero-length axis has already returned at the guard above, so at least one
                    // of these steps is non-zero.
                    tickMarkSpacingX = (endPoint.X - point.X) / tickMarkSpacing;
                    tickMarkSpacingY = (endPoint.Y - point.Y) / tickMarkSpacing;



                    // Iterate through the points and display the ticks (as lines)
                    float currx = point.X;
                    float curry = point.Y;
                    // The walk continues while currx is between the ends or rounds to either end,
                    // which tolerates float drift at the last tick.
                    while ((((point.X <= currx) && (currx <= endPoint.X)) || ((point.X >= currx) && (currx >= endPoint.X))) || Math.Round(currx) == Math.Round(point.X) || Math.Round(currx) == Math.Round(endPoint.X))
                    {
                        if (inside)
                            LineHelperChart2003.RenderLine(g, currx, curry - axis.MajorTickLength, currx, curry, (LineRender)axis.AxisLineInternal);
                        if (outside)
                            LineHelperChart2003.RenderLine(g, currx, curry, currx, curry + axis.MajorTickLength, (LineRender)axis.AxisLineInternal);

                        // One major step is the slot width times the number of base units from
                        // MinValue to the scale value one major unit later, as given by
                        // GetNextScale. The arguments do not change inside the loop, so every step
                        // has the same length. Example: a count of 31 with a 4-pixel slot puts
                        // major ticks every 124 pixels.
                        currx += tickMarkSpacingX * GetCountOfbaseUnit(baseUnitScale, GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, (int)axis.MinValue, axis.Chart.IsDate1904), (int)axis.MinValue, axis.Chart.IsDate1904);
                        curry += tickMarkSpacingY * GetCountOfbaseUnit(baseUnitScale, GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, (int)axis.MinValue, axis.Chart.IsDate1904), (int)axis.MinValue, axis.Chart.IsDate1904);
                    }

                    bool minorInside = false;
                    bool minorOutside = false;

                    switch (axis.MinorTickMark)
                    {
                        case TickMarkTypeChart.Inside:
                            if (!(chart.Elevation < 0))
                            {
                                minorInside = true;
                            }
                            else
                            {
                                minorOutside = true;
                            }
                            break;
                        case TickMarkTypeChart.Outside:
                            if (!(chart.Elevation < 0))
                            {
                                minorOutside = true;
                            }
                            else
                            {
                                minorInside = true;
                            }
                            break;
                        case TickMarkTypeChart.Cross:
                            minorInside = true;
                            minorOutside = true;
                            break;
                    }

                    // Unlike Render3DCategoryAxisTicks, minor ticks here start at the axis start
                    // instead of half a step in. They step by the minor unit count.
                    currx = point.X;
                    curry = point.Y;
                    while ((((point.X <= currx) && (currx <= endPoint.X)) || ((point.X >= currx) && (currx >= endPoint.X))) || Math.Round(currx) == Math.Round(point.X) || Math.Round(currx) == Math.Round(endPoint.X))
                    {
                        if (minorInside)
                            LineHelperChart2003.RenderLine(g, currx, curry - axis.MinorTickLength, currx, curry, (LineRender)axis.AxisLineInternal);
                        if (minorOutside)
                            LineHelperChart2003.RenderLine(g, currx, curry, currx, curry + axis.MinorTickLength, (LineRender)axis.AxisLineInternal);

                        // One minor step is the slot width times the base units from MinValue to
                        // the scale value one minor unit later. The guard above ensures this count
                        // is not zero.
                        currx += tickMarkSpacingX * GetCountOfbaseUnit(baseUnitScale, GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, (int)axis.MinorUnit, (int)axis.MinValue, axis.Chart.IsDate1904), (int)axis.MinValue, axis.Chart.IsDate1904);
                        curry += tickMarkSpacingY * GetCountOfbaseUnit(baseUnitScale, GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, (int)axis.MinorUnit, (int)axis.MinValue, axis.Chart.IsDate1904), (int)axis.MinValue, axis.Chart.IsDate1904);
                    }


                }
                else
                {
                    // Check and set our in/out flags based on the tick type and the chart rotation
                    bool inside = false;
                    bool outside = false;

                    // On steep axes the side depends on rotation. Below 90 degrees, or from 225 up
                    // to but not including 270, inside draws to the right and outside to the left;
                    // other rotations swap them.
                    switch (axis.MajorTickMark)
                    {
                        case TickMarkTypeChart.Inside:
                            if (chart.Rotation < 90 || (chart.Rotation >= 225 && chart.Rotation < 270))
                            {
                                inside = true;
                            }
                            else
                            {
                                outside = true;
                            }
                            break;
                        case TickMarkTypeChart.Outside:
                            if (chart.Rotation < 90 || (chart.Rotation >= 225 && chart.Rotation < 270))
                            {
                                outside = true;
                            }
                            else
                            {
                                inside = true;
                            }
                            break;
                        case TickMarkTypeChart.Cross:
                            inside = true;
                            outside = true;
                            break;
                    }

                    if (!axis.IsPlotOrderReversed)
                    {
                        point = apexPnts[0];
                        endPoint = apexPnts[1];
                    }
                    else
                    {
                        point = apexPnts[1];
                        endPoint = apexPnts[0];
                    }

                    tickMarkSpacingX = (endPoint.X - point.X) / tickMarkSpacing;
                    tickMarkSpacingY = (endPoint.Y - point.Y) / tickMarkSpacing;


                    // Iterate through the points and display the ticks (as lines)
                    float currx = point.X;
                    float curry = point.Y;
                    // On steep axes the bound tests Y, with the same rounding tolerance at both
                    // ends.
                    while ((((point.Y <= curry) && (curry <= endPoint.Y)) || ((point.Y >= curry) && (curry >= endPoint.Y))) || Math.Round(curry) == Math.Round(point.Y) || Math.Round(curry) == Math.Round(endPoint.Y))
                    {
                        if (inside)
                            LineHelperChart2003.RenderLine(g, currx, curry, currx + axis.MajorTickLength, curry, (LineRender)axis.AxisLineInternal);
                        if (outside)
                            LineHelperChart2003.RenderLine(g, currx - axis.MajorTickLength, curry, currx, curry, (LineRender)axis.AxisLineInternal);

                        // This is the same fixed major step as in the shallow case, applied to
                        // both coordinates so the walk follows the slope.
                        currx += tickMarkSpacingX * GetCountOfbaseUnit(baseUnitScale, GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, (int)axis.MinValue, axis.Chart.IsDate1904), (int)axis.MinValue, axis.Chart.IsDate1904);
                        curry += tickMarkSpacingY * GetCountOfbaseUnit(baseUnitScale, GetNextScale(axis.BaseUnitScale, axis.MajorUnitScale, (int)axis.MajorUnit, (int)axis.MinValue, axis.Chart.IsDate1904), (int)axis.MinValue, axis.Chart.IsDate1904);
                    }

                    bool minorInside = false;
                    bool minorOutside = false;

                    switch (axis.MinorTickMark)
                    {
                        case TickMarkTypeChart.Inside:
                            if (chart.Rotation < 90 || (chart.Rotation >= 225 && chart.Rotation < 270))
                            {
                                minorInside = true;
                            }
                            else
                            {
                                minorOutside = true;
                            }
                            break;
                        case TickMarkTypeChart.Outside:
                            if (chart.Rotation < 90 || (chart.Rotation >= 225 && chart.Rotation < 270))
                            {
                                minorOutside = true;
                            }
                            else
                            {
                                minorInside = true;
                            }
                            break;
                        case TickMarkTypeChart.Cross:
                            minorInside = true;
                            minorOutside = true;
                            break;
                    }

                    // Minor ticks on steep axes also start at the axis start.
                    currx = point.X;
                    curry = point.Y;
                    while ((((point.Y <= curry) && (curry <= endPoint.Y)) || ((point.Y >= curry) && (curry >= endPoint.Y))) || Math.Round(curry) == Math.Round(point.Y) || Math.Round(curry) == Math.Round(endPoint.Y))
                    {
                        if (minorInside)
                            LineHelperChart2003.RenderLine(g, currx, curry, currx + axis.MinorTickLength, curry, (LineRender)axis.AxisLineInternal);
                        if (minorOutside)
                            LineHelperChart2003.RenderLine(g, currx - axis.MinorTickLength, curry, currx, curry, (LineRender)axis.AxisLineInternal);

                        // The date system flag is read once per step and used for both
                        // coordinates.
                        bool isDate1904 = axis.Chart.IsDate1904;
                        currx += tickMarkSpacingX * GetCountOfbaseUnit(baseUnitScale, GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, (int)axis.MinorUnit, (int)axis.MinValue, isDate1904), (int)axis.MinValue, isDate1904);
                        curry += tickMarkSpacingY * GetCountOfbaseUnit(baseUnitScale, GetNextScale(axis.BaseUnitScale, axis.MinorUnitScale, (int)axis.MinorUnit, (int)axis.MinValue, isDate1904), (int)axis.MinValue, isDate1904);
                    }
                }

                // A positive axisHeight lifts both ends for a second pass; zeroing it ends the
                // loop after that pass.
                if (axisHeight > 0)
                {
                    apexPnts[0].Y -= axisHeight;
                    apexPnts[1].Y -= axisHeight;

                    axisHeight = 0;
                }
                else
                    break;
            }
        }
    }


}
