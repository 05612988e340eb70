/*
 * Works out where each slice's data label sits on a 2007-style pie or doughnut chart, and builds
 * the leader-line points that join labels to their slices. CalculateDataLabel walks the slices in
 * order. For each one it finds the mid angle and the radius, allowing for explosion, then places
 * the label by its LabelPosition using the FixInsidePosition and FixOutsidePosition corner
 * adjustments. For best fit it tries inside end first, then a half-degree scan (PlaceFinePosition,
 * testing each spot with CanPlaceFine's region check), then outside end. The results are stored on
 * each DataLabelsRender2007 as Radian, LeaderLineStart, TempRect and OriginalRect, which the
 * leader-line methods later read, so CalculateDataLabel must run before them. AdjustLeaderLine
 * puts cancelled labels back at OriginalRect and clears their leader points.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

using Aspose.Cells.Collections;
using Aspose.Cells.Charts;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.Internal.Porting;


namespace Aspose.Cells.Rendering
{
    /// <summary>
    /// Rendering pie charts
    /// </summary>
    internal partial struct PieHelperChart2007
    {
        #region Calculate
        /// <summary>
        /// Positions are first worked out relative to the pie centre with y pointing up, and are
        /// converted to chart pixels (y down) only after the position switch.
        /// </summary>
        internal static void CalculateDataLabel(AbstractGraphics g, ChartRender2007 chart, RectangleF rect, SeriesRender2007 aSeries)
        {
            int index = aSeries.Index;
            // Absolute values are summed, so a negative point takes a slice sized by its
            // magnitude; a total of zero is handled where percent is computed.
            double totalY = 0;
            ChartPointCollectionRender2007 points = aSeries.PointsInternal;
            for (int i = 0; i < points.Count; i++)
            {
                totalY += Math.Abs(points[i].YValue);
            }

            // Centre of the pie rectangle; every label offset below is measured from this point.
            double x = rect.X + rect.Width / 2d;
            double y = rect.Y + rect.Height / 2d;

            // Mathematical angle (counterclockwise from +x) where the current slice begins; it
            // decreases by each sweep, so slices run clockwise. With AngleOfFirstSlice 0 the first
            // slice starts at 90, twelve o'clock.
            double drawingStartAngle = 90f - aSeries.AngleOfFirstSlice;
            double sweepAngle = 0;
            // GDI+ start angle (clockwise, y down) of the same slice; it is kept as the negative
            // of drawingStartAngle for the whole loop.
            double angle = -drawingStartAngle;

            float dataLabelsMaxWidth = chart.Height;
            for (int i = 0; i < points.Count; i++)
            {
                ChartPointRender2007 chartPoint = points.getInternalChartPoint(i);
                DataLabelsRender2007 dataLabels = chartPoint.DataLabelsInternal;
                DataLabelsHelperChart2007.SetSourceDataLabels(chart, index, i, false);

                float limitWidth;
                // Width cap for wrapping label text: with a chart 400 wide it is 70 when the label
                // border is visible and 80 otherwise.
                if (dataLabels.ChartFrameInternal.BorderInternal.IsVisible)
                    limitWidth = chart.Width * 0.175f;
                else //no frame
                    limitWidth = chart.Width * 0.2f;

                // Share of the total for this point; when the total is 0 every share is 0 and
                // there is no division.
                double percent = totalY == 0 ? 0 : Math.Abs(points[i].YValue) / totalY;
                SizeF dataLabelsSize = GetDataLabelsSize(g,
                    chart.NSeriesInternal, index, i, percent, limitWidth, dataLabelsMaxWidth, 0);

                sweepAngle = GetSweepAngle(points[i].YValue, totalY);

                // Mid angle of the slice. The C# % keeps the sign, so the value stays negative
                // after wrapping: start 90 with sweep 60 gives 60, start -300 with sweep 60 gives
                // -330.
                double dlAngle = (drawingStartAngle - sweepAngle / 2) % 360;

                double r1 = dlAngle * Math.PI / 180;
                // The mid angle in radians is kept on the label because AddDefaultLeaderLine reads
                // it to offset the label from LeaderLineStart.
                dataLabels.Radian = r1;

                //解决导出chart图形时，标签引导线与饼图重叠的bug, 传入爆炸系数
                double expRatio = chartPoint.Explosion / 100f;

                //考虑explosion后重新计算w[pie 和 doughout定位时有区分, explode]
                double v;
                // v is the unexploded radius. For a pie it is half the rect width; otherwise it is
                // shrunk so the exploded slice still fits: width 200 with Explosion 25 gives v =
                // 100 / 1.25 = 80, w = 20, outer edge at 100.
                if (chart.Type == ChartTypeChart.Pie)
                {
                    v = rect.Width / 2d;
                }
                else
                {
                    v = rect.Width / 2d / (1 + expRatio);
                }
                //考虑explosion后重新计算w
                double w = v * expRatio;
                //解决导出chart图形时，标签位置不正确的bug
                //解决导出chart图形时，饼图内部标签显示不全的bug 考虑explode后需要加上的半径
                double xWithExpRatio = (1 + expRatio) * v * Math.Cos(r1);
                // The leader line starts on the outer rim of the exploded slice, at distance v + w
                // = (1 + expRatio) * v along the mid angle; y is subtracted because screen y grows
                // downward.
                double yWithExpRatio = (1 + expRatio) * v * Math.Sin(r1);
                //解决图表内部带线框的标签显示不全的问题
                if (dataLabelsSize.Height >= 50)
                {
                    // For labels 50 or more high the start point is moved 32 pixels down on
                    // screen.
                    dataLabels.LeaderLineStart = new PointF((float)(x + xWithExpRatio), (float)(y - yWithExpRatio + 32));
                }
                else
                    dataLabels.LeaderLineStart = new PointF((float)(x + xWithExpRatio), (float)(y - yWithExpRatio));

                // Top-left corner of the label relative to the centre, y up, until converted after
                // the loop.
                double xDataLabel = 0;
                double yDataLabel = 0;

                bool caled = false;
                LabelPositionTypeChart position = dataLabels.LabelPosition;

                double distance;
                // The loop runs at most twice: only the best-fit branch can leave caled false, and
                // it then switches to OutsideEnd, which always finishes.
                while (!caled)
                {
                    switch (position)
                    {
                        case LabelPositionTypeChart.Center:
                            // Centre: the label's middle sits halfway out along the slice, shifted
                            // by the explosion w; the next two lines turn that middle point into
                            // the top-left corner.
                            distance = w + v * 0.5;
                            xDataLabel = distance * Math.Cos(r1);
                            yDataLabel = (double)(distance * Math.Sin(r1));
                            xDataLabel -= dataLabelsSize.Width / 2f;
                            yDataLabel += dataLabelsSize.Height / 2f;
                            caled = true;
                            break;
                        case LabelPositionTypeChart.InsideEnd:
                            // Inside end: the anchor lies DLOutsideOff (a fraction of v) inside
                            // the rim, and FixInsidePosition moves the corner so the label extends
                            // toward the centre.
                            distance = w + (double)(v * (1f - DLOutsideOff));
                            xDataLabel = distance * Math.Cos(r1);
                            yDataLabel = (double)(distance * Math.Sin(r1));
                            FixInsidePosition(ref xDataLabel, ref yDataLabel, dlAngle, dataLabelsSize);
                            caled = true;
                            break;
                        case LabelPositionTypeChart.OutsideEnd:
                        case LabelPositionTypeChart.Custom://自定义时也和best fit互斥          
                            // Outside end, and Custom, which is computed the same way here but
                            // replaced by its frame rectangle after the loop; the anchor lies
                            // DLOutsideOff outside the rim.
                            distance = w + (double)(v * (1f + DLOutsideOff));
                            xDataLabel = distance * Math.Cos(r1);
                            yDataLabel = (double)(distance * Math.Sin(r1));
                            FixOutsidePosition(ref xDataLabel, ref yDataLabel, dlAngle, dataLabelsSize);
                            caled = true;
                            break;
                        default:
                            {

                                // Best fit and any other position: the inside-end spot is tried
                                // first.
                                distance = w + (double)(v * (1f - DLOutsideOff));
                                xDataLabel = distance * Math.Cos(r1);
                                yDataLabel = (double)(distance * Math.Sin(r1));
                                FixInsidePosition(ref xDataLabel, ref yDataLabel, dlAngle, dataLabelsSize);
                                // This rectangle is in centre-relative, y-up coordinates, which is
                                // what CanPlaceFine expects; it flips y itself.
                                RectangleF dataLabelsRect = new RectangleF((float)xDataLabel, (float)yDataLabel,
                                    dataLabelsSize.Width, dataLabelsSize.Height);
                                // The argument order matters: the GDI+ angle goes into the
                                // parameter named drawingStartAngle, and the mathematical
                                // drawingStartAngle goes into startAngle.
                                bool canPlace = CanPlaceFine(g, (float)angle, (float)drawingStartAngle, (float)sweepAngle, (float)v,
                                    (float)w, dataLabelsRect, dataLabels);
                                if (canPlace)
                                {
                                    caled = true;
                                }
                                else
                                {
                                    // If the inside-end spot overlaps the slice edge, the slice is
                                    // scanned in half-degree steps for a spot that fits inside it.
                                    PointF dataLabelsPos = PlaceFinePosition(g, (float)angle, (float)drawingStartAngle, (float)sweepAngle,
                                        (float)v, (float)w, dataLabelsSize, dataLabels);
                                    if (dataLabelsPos.IsEmpty)
                                    {
                                        caled = false;
                                        // No spot fits anywhere, so the loop runs again as
                                        // OutsideEnd.
                                        position = LabelPositionTypeChart.OutsideEnd;

                                        //兼容不合理角度值带线框显示不全
                                        if (drawingStartAngle > -244 && drawingStartAngle < -242
                                            && sweepAngle > 27 && sweepAngle < 30)
                                        {
                                            // For slices starting between -244 and -242 with a
                                            // sweep between 27 and 30, the label stays at inside
                                            // end, 6 pixels to the left, with no corner fix.
                                            position = LabelPositionTypeChart.InsideEnd;
                                            distance = w + (double)(v * (1f - DLOutsideOff));
                                            xDataLabel = distance * Math.Cos(r1) - 6;
                                            yDataLabel = (double)(distance * Math.Sin(r1));
                                            caled = true;
                                        }
                                    }
                                    else
                                    {
                                        xDataLabel = dataLabelsPos.X;
                                        yDataLabel = dataLabelsPos.Y;
                                        caled = true;
                                    }
                                }
                            }
                            break;
                    }
                }
                // Conversion from centre-relative, y-up offsets to chart pixels.
                xDataLabel = x + xDataLabel;
                yDataLabel = y - yDataLabel;

                if (dataLabels.LabelPosition == LabelPositionTypeChart.Custom)
                {
                    // A Custom label takes its place from its frame: the rectangle is rounded up
                    // to whole pixels, fitted by FixLayoutArea, and the final X and Y are read
                    // back from ActualRect after SetActualRect. The width and height stay at the
                    // measured size.
                    dataLabels.ChartFrameInternal.DefaultRect = new Rectangle(
                        UtilDrawing.ToCeilingInt(xDataLabel),
                        UtilDrawing.ToCeilingInt(yDataLabel),
                        UtilDrawing.ToCeilingInt(dataLabelsSize.Width),
                        UtilDrawing.ToCeilingInt(dataLabelsSize.Height));

                    // FixLayoutArea works on a copy, which is then written back into DefaultRect
                    // field by field.
                    Rectangle rectTemp = new Rectangle(dataLabels.ChartFrameInternal.DefaultRect.X,
                                    dataLabels.ChartFrameInternal.DefaultRect.Y,
                                    dataLabels.ChartFrameInternal.DefaultRect.Width,
                                    dataLabels.ChartFrameInternal.DefaultRect.Height);
                    chart.FixLayoutArea(ref rectTemp);
                    dataLabels.ChartFrameInternal.DefaultRect.X = rectTemp.X;
                    dataLabels.ChartFrameInternal.DefaultRect.Y = rectTemp.Y;
                    dataLabels.ChartFrameInternal.DefaultRect.Width = rectTemp.Width;
                    dataLabels.ChartFrameInternal.DefaultRect.Height = rectTemp.Height;
                    dataLabels.ChartFrameInternal.SetActualRect();
                    xDataLabel = dataLabels.ChartFrameInternal.ActualRect.X;
                    yDataLabel = dataLabels.ChartFrameInternal.ActualRect.Y;
                }
                else if (dataLabels.LabelPosition == LabelPositionTypeChart.Auto)
                {
                }
                RectangleF rectDLReal = new RectangleF((float)xDataLabel, (float)yDataLabel,
                    dataLabelsSize.Width, dataLabelsSize.Height);
                // Both angles advance by this slice's sweep so the next point starts where this
                // one ends.
                angle += sweepAngle;
                drawingStartAngle -= sweepAngle;

                // Zero-value slices have no area, so their labels easily leave the chart. When one
                // crosses the top or the right edge it is fitted first, then moved so its left
                // edge lies on the circle at the height of its bottom edge: v = 100 and dY = 60
                // give dX = 80.
                if (percent == 0)
                {
                    if (rectDLReal.Y < 0) //<0说明出边界了      
                    {
                        chart.FixLayoutArea(ref rectDLReal);
                        double dY = y - rectDLReal.Y - rectDLReal.Height;
                        double dX = (int)Math.Sqrt(v * v - dY * dY);
                        rectDLReal.X = (float)(x + dX);
                    }
                    if (rectDLReal.Right > chart.Width)
                    {
                        chart.FixLayoutArea(ref rectDLReal);
                        double dY = y - rectDLReal.Y - rectDLReal.Height;
                        double dX = (int)Math.Sqrt(v * v - dY * dY);
                        rectDLReal.X = (float)(x + dX);


                    }
                }
                // TempRect is the working position that the leader-line methods move; OriginalRect
                // keeps this result so AdjustLeaderLine can restore it.
                dataLabels.TempRect = rectDLReal;
                dataLabels.OriginalRect = rectDLReal;
            }
        }

        /// <summary>
        /// Moves an outside-end anchor, given as the label's top-left corner in y-up offsets, so
        /// the label extends away from the pie. The shift is by the label's width and height and
        /// varies with the mid angle dlAngle in degrees, fading linearly in bands around the
        /// bottom, left, top and right.
        /// </summary>
        private static void FixOutsidePosition(ref double x, ref double y, double dlAngle,
            SizeF dataLabelsSize)
        {
            // Half-width of the bands around the bottom (-90) and top (-270) where the horizontal
            // shift fades; range is the full band of 35 degrees.
            double detaAngle = 17.5;
            double range = 2 * detaAngle;
            if (dlAngle <= -90 + detaAngle && dlAngle >= -90 - detaAngle)
            {
                // Near the bottom the shift grows from 0 at -72.5 to the full width at -107.5; at
                // -90 it is half the width, so the label is centred under the point.
                x -= ((-90 + detaAngle - dlAngle) * dataLabelsSize.Width / range);
            }
            else if (dlAngle <= -90 - detaAngle && dlAngle >= -270 + detaAngle)
            {
                // Left side: the whole width is subtracted, so the label's right edge touches the
                // anchor.
                x -= dataLabelsSize.Width;
            }
            else if (dlAngle <= -270 + detaAngle && dlAngle >= -270 - detaAngle)
            {
                // Near the top the shift falls from the full width at -252.5 to 0 at -287.5.
                x -= ((dlAngle - (-270 - detaAngle)) * dataLabelsSize.Width / range);
            }
            else if (dlAngle >= 90 - detaAngle && dlAngle <= 90)
            {
                // Just right of twelve o'clock the shift rises from 0 at 72.5 to half the width at
                // 90.
                x -= ((dlAngle - (90 - detaAngle)) * dataLabelsSize.Width / range);
            }

            if (dlAngle <= -135 && dlAngle >= -225)
            {
                // Lower-left to upper-left: the top edge rises from the anchor at -135 to a full
                // height above it at -225; at -180 the label is centred vertically.
                y += ((-135 - dlAngle) * dataLabelsSize.Height / 90);

                if (dlAngle < -200 && dlAngle > -201
                    && dataLabelsSize.Width > 150)
                {
                    // Extra lift of 0.65 of the height, only for mid angles between -200 and -201
                    // with labels wider than 150.
                    y += 0.65f * dataLabelsSize.Height;
                }
            }
            else if (dlAngle <= -225 && dlAngle >= -315
                || (dlAngle <= 90 && dlAngle >= 45))
            {
                // Upper half: the label sits wholly above the anchor.
                y += dataLabelsSize.Height;
            }
            else if (dlAngle < -315 && dlAngle >= -360)
            {
                // From -315 to -360 the lift falls from a full height to half a height.
                y += ((dlAngle - (-405)) * dataLabelsSize.Height / 90);
            }
            else if (dlAngle <= 45 && dlAngle >= -45)
            {
                // Right side: the lift goes from 0 at -45 through half a height at 0 to a full
                // height at 45, centring the label vertically at three o'clock.
                y += ((dlAngle - (-45)) * dataLabelsSize.Height / 90);
            }
        }

        /// <summary>
        /// Moves an inside-end anchor, given as the top-left corner in y-up offsets, so the label
        /// extends from the anchor toward the centre of the pie. Bands are 45 degrees wide and
        /// centred on multiples of 22.5.
        /// </summary>
        private static void FixInsidePosition(ref double x, ref double y, double dlAngle,
            SizeF dataLabelsSize)
        {
            if (dlAngle >= -67.5 - 45 && dlAngle <= -67.5)
            {
                // Around the bottom the horizontal shift grows from 0 at -112.5 to the full width
                // at -67.5.
                x -= ((dlAngle - (-67.5 - 45)) * dataLabelsSize.Width / 45);
            }
            else if (dlAngle >= -67.5 - 180 - 45 && dlAngle <= -67.5 - 180)
            {
                // Around the top-left the shift grows from 0 at -247.5 to the full width at
                // -292.5.
                x -= (((-67.5 - 180) - dlAngle) * dataLabelsSize.Width / 45);
            }
            else if (dlAngle > 90 - 22.5 && dlAngle <= 90)
            {
                // Just right of twelve o'clock the shift falls from the full width at 67.5 to half
                // the width at 90.
                x -= ((90 + 22.5 - dlAngle) * dataLabelsSize.Width / 45);
            }
            else if ((dlAngle >= -67.5 && dlAngle <= 67.5) || (dlAngle <= -292.5))
            {
                // Right side: the full width is subtracted so the label extends left, inward. The
                // left side gets no shift and extends right, inward.
                x -= dataLabelsSize.Width;
            }

            if (dlAngle <= 22.5 && dlAngle >= -22.5)
            {
                // Around three o'clock the lift goes from 0 at 22.5 to a full height at -22.5, so
                // at 0 the label is centred vertically.
                y += ((22.5 - dlAngle) * dataLabelsSize.Height / 45);
            }
            else if (dlAngle <= -337.5)
            {
                // Wrapped angles below -337.5 continue the same ramp, reaching half a height at
                // -360.
                y += ((-337.5 - dlAngle) * dataLabelsSize.Height / 45);
            }
            else if (dlAngle >= -202.5 && dlAngle <= -157.5)
            {
                // Around nine o'clock the lift goes from 0 at -202.5 to a full height at -157.5.
                y += ((dlAngle - (-202.5)) * dataLabelsSize.Height / 45);
            }
            else if (dlAngle >= -157.5 && dlAngle <= -22.5)
            {
                // Lower half: the label sits above the anchor, inward. The upper half gets no lift
                // and hangs below the anchor.
                y += (dataLabelsSize.Height);
            }
        }
        #endregion

        #region Position
        /// <summary>
        /// Returns true when the label rectangle (centre-relative, y up), after its margins are
        /// trimmed, lies wholly inside the slice's wedge. The test builds a region from a rectangle
        /// 1.5 times the chart size XOR the wedge and checks that the label does not intersect it.
        /// drawingStartAngle is the GDI+ clockwise start angle; startAngle is the mathematical one.
        /// </summary>
        private static bool CanPlaceFine(AbstractGraphics g, float drawingStartAngle, float startAngle,
            float sweepAngle, float r, float explodeLength, RectangleF rectDl,
            DataLabelsRender2007 dataLabels)
        {
            ChartRender2007 chart = dataLabels.ChartFrameInternal.Chart;
            // 考虑到某些操作系统的支持，加了一个这里(一般情况图表较小)
            if (PalSystem.IsUnix() && chart.Width * chart.Height > 2000000)
            {
                // On Unix with a chart area above 2,000,000 square pixels the region test is
                // skipped and every spot counts as fitting.
                return true;
            }

            //Can't crossover the chart well
            GraphicsPath pathGraphics = new GraphicsPath();
            // Large rectangle around the origin; XOR with the wedge leaves everything in it except
            // the slice.
            RectangleF largeRangle = new RectangleF((float)(-chart.Width / 2), (float)(-chart.Height / 2),
                (float)(chart.Width * 3 / 2), (float)(chart.Height * 3 / 2));
            pathGraphics.AddRectangle(largeRangle);

            GraphicsPath pathDL = new GraphicsPath();
            // Mid angle of the slice in radians, used to push the wedge's circle outward by the
            // explosion length.
            double r1 = ((startAngle - sweepAngle / 2) * Math.PI / 180) % (2 * Math.PI);

            double xWithExplode = explodeLength * Math.Cos(r1);
            double yWithExplode = explodeLength * Math.Sin(r1);

            // Bounding square of the circle of radius r, centred on the exploded slice's offset;
            // its Y is the top edge in y-up terms and is negated for AddPie.
            RectangleF rectDLWithExp = new RectangleF((float)xWithExplode - r,
                (float)yWithExplode + r, 2 * r, 2 * r);
            //We have some special definition for our axises
            pathDL.AddPie(rectDLWithExp.X, -rectDLWithExp.Y,
                rectDLWithExp.Width, rectDLWithExp.Height, drawingStartAngle, sweepAngle);

            // The Region holds GDI+ resources, so it is disposed on both return paths and the
            // paths right after use.
            Region region = new Region(pathGraphics);
            region.Xor(pathDL);
            pathGraphics.Dispose();
            pathDL.Dispose();

            //Border
            RectangleF rect;

            // Margins are trimmed only when the label has no visible border formatting, so the
            // test uses the text area rather than the full frame.
            if (dataLabels.ChartFrameInternal.BorderInternal.Formatting == FormattingType.None ||
                dataLabels.ChartFrameInternal.BorderInternal.Color.IsEmpty)
            {
                // The as-cast gives null for frames not owned by a chart point; those take the
                // FrameBlank inflate branch.
                ChartPointRender2007 cp = dataLabels.ChartFrameInternal.Parent as ChartPointRender2007;

                if (cp != null && cp.ChartPoints.ASeries.Type == ChartTypeChart.Pie)
                {
                    if (startAngle > -250 && startAngle < -205 && sweepAngle < 40)
                    {
                        // For pie slices starting between -250 and -205 with a sweep under 40,
                        // only the plain margins are removed.
                        rectDl.X += dataLabels.LeftMargin;
                        rectDl.Y += dataLabels.TopMargin;
                        rectDl.Width -= dataLabels.LeftMargin + dataLabels.RightMargin;
                        rectDl.Height -= dataLabels.TopMargin + dataLabels.BottomMargin;
                    }
                    else
                    {
                        //FILLPOLYGON can't get correct pixel
                        rectDl.X += dataLabels.LeftMargin + 1;
                        // Elsewhere one extra pixel is removed on each side.
                        rectDl.Y += dataLabels.TopMargin + 1;
                        rectDl.Width -= dataLabels.LeftMargin + dataLabels.RightMargin + 2;
                        rectDl.Height -= dataLabels.TopMargin + dataLabels.BottomMargin + 2;
                    }

                }
                else
                {
                    // Other series shrink by FrameBlank plus one pixel on every side.
                    rectDl.Inflate(-FrameBlank - 1, -FrameBlank - 1);
                }
            }
            // Flips the top edge into the y-down space used by the region.
            rect = new RectangleF(rectDl.X, -rectDl.Y, rectDl.Width, rectDl.Height);

            region.Intersect(rect);
            // An empty intersection means no part of the label falls in the area outside the
            // wedge.
            if (g.GraphicsTools.Region_IsEmpty(region))
            {
                region.Dispose();
                region = null;
                return true;
            }
            else
            {
                region.Dispose();
                region = null;
                return false;
            }
        }
        #endregion

        #region Get Better position
        /// <summary>
        /// Searches the slice for a best-fit label position in half-degree steps and returns its
        /// top-left corner (centre-relative, y up), or PointF.Empty when no step fits; the caller
        /// treats Empty as no fit. It moves from the mid angle toward one edge of the slice, then
        /// back from the mid angle toward the other, and returns the middle of the first run of
        /// fitting angles.
        /// </summary>
        private static PointF PlaceFinePosition(AbstractGraphics g, float drawingStartAngle, 
            float startAngle,float sweepAngle, float r, float explodeLength, SizeF dataLabelsSize,
            DataLabelsRender2007 dataLabels)
        {
            // Mid angle of the slice in mathematical degrees; startAngle here is the caller's
            // drawingStartAngle.
            float startPosition = startAngle - sweepAngle / 2;
            float totalForward = 0f;
            float totalForwardOffset = 0;
            // Adding the step moves clockwise toward the slice end (startAngle - sweepAngle);
            // subtracting it moves counterclockwise toward the slice start.
            float detalStep = -0.5f;
            bool findSuccess = false;
            // When the mid angle is in the lower-right quarter (-90, 0) or the upper-left [-270,
            // -180), the clockwise side is searched first; otherwise the counterclockwise side.
            if ((startPosition > -90 && startPosition < 0)
                || (startPosition < -180 && startPosition >= -270))
            {
                findSuccess = false;
                float a = startPosition;
                // Each step builds a rectangle and runs the full region test, so a 30-degree slice
                // costs up to 60 tests per side.
                while (a > startAngle - sweepAngle)
                {
                    a += detalStep;
                    RectangleF rect = GetDataLabelsRect(r, a, dataLabelsSize, startAngle, sweepAngle, explodeLength);

                    // totalForward is how far the scan has moved; totalForwardOffset is the span
                    // of steps that fitted so far.
                    totalForward += detalStep;
                    if (CanPlaceFine(g, drawingStartAngle, startAngle, sweepAngle, r, explodeLength, rect, dataLabels))
                    {
                        totalForwardOffset += detalStep;
                        if (!findSuccess)
                        {
                            findSuccess = true;
                        }
                    }
                    else
                    {
                        if (findSuccess)
                        {
                            // When the first failure comes after a fitting run, the run's middle
                            // is returned: successes at steps 3 to 6 and a failure at step 7 give
                            // 7 - 4/2 = step 5, about 2.5 degrees from the mid angle.
                            rect = GetDataLabelsRect(r, startPosition + totalForward - totalForwardOffset / 2, 
                                dataLabelsSize, startAngle, sweepAngle, explodeLength);
                            return rect.Location;
                        }
                    }
                }
                // The run reached the slice edge without failing; its middle is used in the same
                // way.
                if (findSuccess) 
                {
                    return GetDataLabelsRect(r, startPosition + totalForward - totalForwardOffset / 2, 
                        dataLabelsSize, startAngle, sweepAngle, explodeLength).Location;
                }

                // Counters are reset before searching the other side.
                findSuccess = false;
                a = startPosition;
                totalForward = 0;
                totalForwardOffset = 0;
                // Counterclockwise scan from the mid angle to the slice's start.
                while (a < startAngle)
                {
                    a -= detalStep;
                    RectangleF rect = GetDataLabelsRect(r, a, dataLabelsSize, startAngle, sweepAngle, explodeLength);
                    totalForward -= detalStep;
                    if (CanPlaceFine(g, drawingStartAngle, startAngle, sweepAngle, r, explodeLength, rect, dataLabels))
                    {
                        totalForwardOffset -= detalStep;
                        if (!findSuccess)
                        {
                            findSuccess = true;
                        }
                    }
                    else
                    {
                        if (findSuccess)
                        {
                            rect = GetDataLabelsRect(r, startPosition + totalForward - totalForwardOffset / 2, dataLabelsSize, startAngle, sweepAngle, explodeLength);
                            return rect.Location;
                        }
                    }
                }
                if (findSuccess) return GetDataLabelsRect(r, startPosition + totalForward - totalForwardOffset / 2, dataLabelsSize, startAngle, sweepAngle, explodeLength).Location;

            }
            else
            {
                // Same two scans in the opposite order: counterclockwise first, then clockwise.
                findSuccess = false;
                float a = startPosition;

                while (a < startAngle)
                {
                    a -= detalStep;
                    RectangleF rect = GetDataLabelsRect(r, a, dataLabelsSize, startAngle, sweepAngle, explodeLength);
                    totalForward -= detalStep;
                    if (CanPlaceFine(g, drawingStartAngle, startAngle, sweepAngle, r, explodeLength, rect, dataLabels))
                    {
                        totalForwardOffset -= detalStep;
                        if (!findSuccess)
                        {
                            findSuccess = true;
                        }
                    }
                    else
                    {
                        if (findSuccess)
                        {
                            rect = GetDataLabelsRect(r, startPosition + totalForward - totalForwardOffset / 2, 
                                dataLabelsSize, startAngle, sweepAngle, explodeLength);
                            return rect.Location;
                        }
                    }
                }
                if (findSuccess)
                {
                    return GetDataLabelsRect(r, startPosition + totalForward - totalForwardOffset / 2, 
                        dataLabelsSize, startAngle, sweepAngle, explodeLength).Location;
                }

                findSuccess = false;
                a = startPosition;
                totalForward = 0;
                totalForwardOffset = 0;
                while (a > startAngle - sweepAngle)
                {
                    a += detalStep;
                    RectangleF rect = GetDataLabelsRect(r, a, dataLabelsSize, startAngle, sweepAngle, explodeLength);
                    totalForward += detalStep;
                    if (CanPlaceFine(g, drawingStartAngle, startAngle, sweepAngle, r, explodeLength, rect, dataLabels))
                    {
                        totalForwardOffset += detalStep;
                        if (!findSuccess)
                        {
                            findSuccess = true;
                        }
                    }
                    else
                    {
                        if (findSuccess)
                        {
                            rect = GetDataLabelsRect(r, startPosition + totalForward - totalForwardOffset / 2, dataLabelsSize, 
                                startAngle, sweepAngle, explodeLength);
                            return rect.Location;
                        }
                        
                    }

                }
                if (findSuccess) return GetDataLabelsRect(r, startPosition + totalForward - totalForwardOffset / 2, 
                    dataLabelsSize, startAngle, sweepAngle, explodeLength).Location;
            }
            // Both scans found no fitting angle.
            return PointF.Empty;
        }

        /// <summary>
        /// Builds the label rectangle for an inside-end anchor at the given angle (degrees), in
        /// centre-relative y-up coordinates, then shifts it by the slice's explosion offset.
        /// </summary>
        private static RectangleF GetDataLabelsRect(double r, double angle, SizeF dataLabelsSize, 
            float startAngle, float sweepAngle, float explodeLength)
        {
            angle %= 360;
            double r1 = angle * Math.PI / 180;
            // The anchor lies DLOutsideOff of the radius inside the rim, matching the InsideEnd
            // distance in CalculateDataLabel.
            r -= r * DLOutsideOff;
            double x = r * Math.Cos(r1);
            double y = r * Math.Sin(r1);
            // On the right half the right edge sits on the anchor, so the label extends left,
            // toward the centre: at 30 degrees x becomes r*cos - width.
            if ((angle < 90 && angle > -90) || angle < -270) x -= dataLabelsSize.Width;
            // On the lower half the top is raised by the height so the bottom edge sits on the
            // anchor and the label extends upward, inward.
            if (angle > -180 && angle < 0) y += dataLabelsSize.Height;

            // The explosion offset follows the slice's mid angle, not the scanned angle, so every
            // trial rectangle moves with the exploded slice.
            r1 = ((startAngle - sweepAngle / 2) * Math.PI / 180) % (2 * Math.PI);
            double xWithExplode = explodeLength * Math.Cos(r1);
            double yWithExplode = explodeLength * Math.Sin(r1);
            //解决导出图片饼图为1扇区时标签位置不正确的bug
            x = x + xWithExplode;
            y = y + yWithExplode;
            return new RectangleF((float)x, (float)y,
                dataLabelsSize.Width, dataLabelsSize.Height);
        }
        #endregion

        #region Add leader
        /// <summary>
        /// Gives every Custom-positioned label a two-segment leader end when the series has leader
        /// lines: the end point is the middle of the label's side nearer the pie, and the middle
        /// point is lineLength further out horizontally. Labels that already have a middle point
        /// are left unchanged.
        /// </summary>
        internal static void AddLeaderForCustom(SeriesRender2007 aSeries, double r)
        {
            ChartPointCollectionRender2007 points = aSeries.PointsInternal;
            // Leader horizontal length as a fraction of the radius r.
            double lineLength = r * leaderLineLengthRate;
            double fixX = lineLength;

            ArrayList listCross = new ArrayList();
            //add per item
            if (aSeries.HasLeaderLines)
            {
                for (int i = 0; i < points.Count; i++)
                {
                    if (points[i].DataLabels.LabelPosition == LabelPositionTypeChart.Custom)
                    {
                        listCross.Add(i);
                        ChartPointRender2007 chartPoint = points.getInternalChartPoint(i);
                        DataLabelsRender2007 dataLabels = chartPoint.DataLabelsInternal;

                        // The flag is set for every Custom label, even when its middle point
                        // already exists.
                        dataLabels.HasDefaultLeaderline = true;
                        //get middle
                        if (dataLabels.LeaderLineMiddle.IsEmpty)
                        {
                            if (!dataLabels.IsPositionToLeft)
                            {
                                // Label not to the left of the pie: the line ends at the middle of
                                // its left edge, and the bend sits lineLength further left.
                                dataLabels.LeaderLineEnd = new PointF(dataLabels.TempRect.X,
                                    dataLabels.TempRect.Y + dataLabels.TempRect.Height / 2);
                                dataLabels.LeaderLineMiddle = new PointF(dataLabels.TempRect.X - (float)lineLength,
                                    dataLabels.LeaderLineEnd.Y);
                            }
                            else
                            {
                                // Label to the left: the line ends at the middle of its right
                                // edge, and the bend sits lineLength further right.
                                dataLabels.LeaderLineEnd = new PointF(dataLabels.TempRect.Right,
                                    dataLabels.TempRect.Top + dataLabels.TempRect.Height / 2);
                                dataLabels.LeaderLineMiddle = new PointF(dataLabels.TempRect.Right + (float)lineLength,
                                    dataLabels.LeaderLineEnd.Y);

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each group of point indices in listCross (each entry is an IntArrayList), moves
        /// every label that has no leader middle yet to a fixed offset from its LeaderLineStart,
        /// then builds the end and bend points from the new rectangle. It relies on
        /// LeaderLineStart, Radian and TempRect set by CalculateDataLabel.
        /// </summary>
        internal static void AddDefaultLeaderLine(SeriesRender2007 aSeries, double r, ArrayList listCross)
        {
            double lineLength = r * leaderLineLengthRate;
            double fixX = lineLength;
            for (int i = 0; i < listCross.Count; i++)
            {
                // Each entry must be an IntArrayList; any other type throws on this cast.
                IntArrayList item = (IntArrayList)listCross[i];
                for (int j = 0; j < item.Count; j++)
                {
                    ChartPointRender2007 chartPoint = aSeries.PointsInternal.getInternalChartPoint(item[j]);
                    DataLabelsRender2007 dataLabels = chartPoint.DataLabelsInternal;
                    dataLabels.HasDefaultLeaderline = true;
                    RectangleF rect = dataLabels.TempRect;
                    //get final dataLabels position
                    if (dataLabels.LeaderLineMiddle.IsEmpty)
                    {
                        // Horizontal gap from the start point is fixX * (1 + |cos|). With fixX 10
                        // at three o'clock (Radian 0) the label's left edge lands 20 to the right
                        // and the bend 10 to the right, giving a 10-pixel radial then a 10-pixel
                        // horizontal segment.
                        if (!dataLabels.IsPositionToLeft)
                        {
                            double dlAngle = dataLabels.Radian * 180 / Math.PI;
                            // At -270 degrees (twelve o'clock, with wrapped angles) the X position
                            // is kept.
                            if (CalcMath.IsEqual(dlAngle, -270))
                            {
                            }
                            else
                            {
                                dataLabels.TempRect.X = (float)(dataLabels.LeaderLineStart.X +
                                    fixX + fixX * Math.Abs(Math.Cos(dataLabels.Radian)));
                            }
                        }
                        else
                        {
                            // Left-hand labels mirror the rule: their right edge lands fixX * (1 +
                            // |cos|) left of the start.
                            dataLabels.TempRect.X = (float)(dataLabels.LeaderLineStart.X -
                                dataLabels.TempRect.Width - fixX - fixX * Math.Abs(Math.Cos(dataLabels.Radian)));
                        }

                        // Vertically the label is centred on a point fixX * |sin| below
                        // (IsPositionToBottom) or above the start; at three o'clock sin is 0, so
                        // it is centred on the start.
                        if (dataLabels.IsPositionToBottom)
                        {
                            dataLabels.TempRect.Y = (float)(dataLabels.LeaderLineStart.Y +
                                fixX * Math.Abs(Math.Sin(dataLabels.Radian)) - dataLabels.TempRect.Height / 2);
                        }
                        else
                        {
                            dataLabels.TempRect.Y = (float)(dataLabels.LeaderLineStart.Y -
                                fixX * Math.Abs(Math.Sin(dataLabels.Radian)) - dataLabels.TempRect.Height / 2);
                        }

                        //get middle
                        if (!dataLabels.IsPositionToLeft)
                        {
                            // End and bend are rebuilt from the moved rectangle, the same way
                            // AddLeaderForCustom does.
                            dataLabels.LeaderLineEnd = new PointF(dataLabels.TempRect.X,
                                dataLabels.TempRect.Y + dataLabels.TempRect.Height/2);
                            dataLabels.LeaderLineMiddle = new PointF(dataLabels.TempRect.X - (float)fixX,
                                dataLabels.LeaderLineEnd.Y);
                        }
                        else
                        {
                            dataLabels.LeaderLineEnd = new PointF(dataLabels.TempRect.Right,
                                dataLabels.TempRect.Top + dataLabels.TempRect.Height/2);
                            dataLabels.LeaderLineMiddle = new PointF(dataLabels.TempRect.Right + (float)fixX, 
                                dataLabels.LeaderLineEnd.Y);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds leader end and bend points from the labels' current TempRect for every index in
        /// listCross that is not in listCancel, without moving any label.
        /// </summary>
        internal static void AddLeaderLine(SeriesRender2007 aSeries, double r, 
            ArrayList listCross, IntArrayList listCancel)
        {
            double lineLength = r * leaderLineLengthRate;
            double fixX = lineLength;

            for (int i = 0; i < listCross.Count; i++)
            {
                IntArrayList item = (IntArrayList)listCross[i];

                for (int j = 0; j < item.Count; j++)
                {
                    // Linear search of listCancel; k reaching Count means the index was not found,
                    // so its leader is built.
                    int k = 0;
                    for (; k < listCancel.Count; k++)
                    {
                        if (item[j] == listCancel[k])
                        {
                            break;
                        }
                    }
                    if (k == listCancel.Count)
                    {

                        ChartPointRender2007 chartPoint = aSeries.PointsInternal.getInternalChartPoint(item[j]);
                        DataLabelsRender2007 dataLabels = chartPoint.DataLabelsInternal;

                        //get middle
                        if (!dataLabels.IsPositionToLeft)
                        {
                            // End on the label's inner side at mid-height, with the bend fixX
                            // further out, matching the other leader builders.
                            dataLabels.LeaderLineEnd = new PointF(dataLabels.TempRect.X,
                                dataLabels.TempRect.Y + dataLabels.TempRect.Height / 2);
                            dataLabels.LeaderLineMiddle = new PointF(dataLabels.TempRect.X - (float)fixX,
                                dataLabels.LeaderLineEnd.Y);
                        }
                        else
                        {
                            dataLabels.LeaderLineEnd = new PointF(dataLabels.TempRect.Right,
                                dataLabels.TempRect.Top + dataLabels.TempRect.Height / 2);
                            dataLabels.LeaderLineMiddle = new PointF(dataLabels.TempRect.Right + (float)fixX, 
                                dataLabels.LeaderLineEnd.Y);

                        }
                    }
                }
            }
        }
        #endregion

        #region Adjust Leader
        /// <summary>
        /// Runs AdjustOneList on each group of point indices in listCross, then resets every label
        /// listed in listCancel.
        /// </summary>
        internal static void AdjustLeaderLine(SeriesRender2007 aSeries, ArrayList listCross, 
            Rectangle maxRect, Rectangle plotRect, IntArrayList listCancel)
        {
            for (int i = 0; i < listCross.Count; i++)
            {
                IntArrayList item = (IntArrayList)listCross[i];
                //adjust and calc again
                AdjustOneList(aSeries, item, maxRect, plotRect, listCancel);
            }

            // Cancelled labels return to the rectangle CalculateDataLabel produced and lose their
            // leader points. An empty middle is the state AddDefaultLeaderLine and
            // AddLeaderForCustom check before building a leader.
            for (int i = 0; i < listCancel.Count; i++)
            {
                DataLabelsRender2007 dataLabels = aSeries.PointsInternal.getInternalChartPoint(listCancel[i]).DataLabelsInternal;
                dataLabels.TempRect = dataLabels.OriginalRect;
                dataLabels.LeaderLineEnd = PointF.Empty;
                dataLabels.LeaderLineMiddle = PointF.Empty;
            }

        }
        #endregion
    }
}
