/*
 * Lays out and paints two pie-chart variants. The first is a pie whose slices are each pushed
 * outward by their own explosion percentage. The second is a pie-of-pie, where some points move to
 * a smaller second pie on the right and are replaced in the main pie by one aggregate slice. Both
 * draw methods paint slice fills and borders inside a saved, anti-aliased graphics state and store
 * each point's center, radius and start/end angles on the point. They then restore the state and
 * append one object-array entry per label they lay out to paramOfDataLabels. The exploded pie also
 * queues leader-line requests in paramOfLeaderlines, while the pie-of-pie draws its connecting
 * series lines itself, using GetSeriesLineExprosionIndex to find the second-pie slice each line
 * ends on.
 */
namespace Aspose.Cells.Rendering
{
    using Aspose.Cells.Charts;
    using Aspose.Cells.Drawing;
    using Aspose.Cells.Effects;
    using Aspose.Cells.Internal.Porting;
    using Aspose.Cells.Internal.Rendering;
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    internal partial struct PieHelperChart2007
    {
        // Methods
        private static void DrawPieExploded(AbstractGraphics g, ChartRender2007 chart, Rectangle rect, SeriesRender2007 aSeries, ArrayList paramOfDataLabels, ArrayList paramOfLeaderlines)
        {
            SeriesCollectionRender2007 seriesCollection = chart.NSeriesInternal;
            int seriesIndex = aSeries.Index;
            // Slice sizes use absolute values, so a negative Y value still takes a slice
            // proportional to its magnitude; yAll is the denominator for every sweep and label
            // fraction below.
            double yAll = 0d;
            ChartPointCollectionRender2007 points = aSeries.PointsInternal;
            for (int y = 0; y < points.Count; y++)
            {
                yAll += Math.Abs(points[y].YValue);
            }
            // With no non-zero value nothing is painted and no label or leader-line entry is
            // added.
            if (yAll == 0d)
            {
                return;
            }
            double centerX = rect.X + (((double)rect.Width) / 2d);
            double centerY = rect.Y + (((double)rect.Height) / 2d);
            // Anti-aliasing is switched on only while slices are painted; the saved state is
            // restored before label layout starts.
            GraphicsState gstate = g.Save();
            g.SetSmoothingMode(SmoothingMode.AntiAlias, true);
            GraphicsPath allpath = new GraphicsPath();
            ArrayList paths = new ArrayList();
            // startpa is a GDI+ angle, measured clockwise from the positive x-axis, so subtracting
            // 90 puts the first slice edge at twelve o'clock when AngleOfFirstSlice is 0.
            // currentPa is the same edge as a counterclockwise math angle, which is why it is
            // negated and later decreases while startpa increases.
            double startpa = aSeries.AngleOfFirstSlice - 90f;
            double sweep = 0d;
            double currentPa = 90f - aSeries.AngleOfFirstSlice;
            // The base radius is shrunk by the series explosion so there is room for exploded
            // slices: a width of 200 with Explosion 25 gives 100 / 1.25 = 80, leaving 20 pixels
            // for the outward shift.
            double radius = ((((double)rect.Width) / 2d) / ((double)(1f + aSeries.Explosion / 100f)));
            for (int i = 0; i < points.Count; i++)
            {
                DataLabelsRender2007 labels2 = points.getInternalChartPoint(i).DataLabelsInternal;
                sweep = GetSweepAngle(points[i].YValue, yAll);
                // Bisector of the slice in radians: half the sweep back from the slice's start
                // edge, in the counterclockwise math sense used by Cos and Sin.
                double currentAlphaAngle = (((currentPa - (sweep / 2f)) * Math.PI) / 180d) % (Math.PI * 2);
                ChartPointRender2007 point = points.getInternalChartPoint(i);
                // Each point's own explosion percentage moves its slice along that bisector by
                // that fraction of the radius; radius 80 and Explosion 50 shift the slice 40
                // pixels.
                float myExp = point.Explosion / 100f;
                double offRadius = radius * myExp;
                double arcCenterX = offRadius * Math.Cos(currentAlphaAngle);
                double arcCenterY = offRadius * Math.Sin(currentAlphaAngle);
                double realCenterX = centerX + arcCenterX;
                // Y is subtracted because screen Y grows downward while the angle is measured
                // counterclockwise.
                double realCenterY = centerY - arcCenterY;
                // The slice is cut from a full circle's square bounds moved to the shifted center;
                // the int casts truncate any fractional pixels.
                Rectangle arcRect = new Rectangle((int)(realCenterX - radius), (int)(realCenterY - radius), (int)(2d * radius), (int)(2d * radius));

                // A zero sweep is widened to a sliver of 0.001 degrees before the path is built;
                // the offset above was already computed from the true zero sweep.
                if (sweep == 0d)
                {
                    sweep = 0.001;
                }
                GraphicsPath gp = new GraphicsPath();
                gp.AddPie(arcRect, (float)startpa, (float)sweep);
                // allpath gathers every slice so its bounds can travel with each leader-line
                // request, while paths keeps the individual slices in point order.
                allpath.AddPath(gp, false);
                paths.Add(gp);
                point.AreaInternal.Paint(gp);
                point.BorderInternal.Paint(gp);
                // PositionRect is not a bounding box: X and Y hold the shifted center, and Width
                // and Height both hold the radius. StartAngle and EndAngle are GDI+ angles.
                point.PositionRect = new RectangleF((float)realCenterX, (float)realCenterY, (float)radius, (float)radius);
                point.StartAngle = (float)startpa;
                point.EndAngle = (float)(startpa + sweep);
                // The two angles move in opposite numeric directions, but both step to the next
                // slice clockwise on screen.
                startpa += sweep;
                currentPa -= sweep;
            }
            g.Restore(gstate);
            // Label layout restarts from the first slice edge, in counterclockwise math degrees.
            double currentLabelAngle = 90f - aSeries.AngleOfFirstSlice;
            RectangleF piePathRect = PalDrawingUtil.GetGraphicsPathBounds(allpath);
            for (int j = 0; j < points.Count; j++)
            {
                ChartPointRender2007 cp = points.getInternalChartPoint(j);
                DataLabelsRender2007 labels = cp.DataLabelsInternal;

                // A skipped point produces no label entry, and currentLabelAngle is left unchanged
                // for it.
                if (IsNAOrNotPlottedChartPoint(cp))
                {
                    continue;
                }

                // thispy is the point's signed share of the absolute total, e.g. 30 out of a total
                // of 120 gives 0.25.
                double thispy = ((yAll == 0.0) ? 0.0 : (cp.YValue / yAll));
                sweep = GetSweepAngle(points[j].YValue, yAll);
                // alphaAngle is the slice bisector in degrees; its radian form is stored on the
                // labels object.
                double alphaAngle = (currentLabelAngle - (sweep / 2.0)) % 360.0;
                double radian = ((double)(alphaAngle * Math.PI)) / 180.0;
                labels.Radian = radian;
                double tempSplitOneExp = cp.Explosion / 100f;
                // The anchor sits on the outer arc of the exploded slice, at the explosion offset
                // plus the radius from the pie center, i.e. radius × (1 + explosion); radius 80
                // and Explosion 50 put it 120 pixels out.
                double tempBase = (1.0 + tempSplitOneExp) * radius * Math.Cos(radian);
                double tempHeight = (1.0 + tempSplitOneExp) * radius * Math.Sin(radian);
                tempBase = centerX + tempBase;
                tempHeight = centerY - tempHeight;


                // The label rectangle comes from the labels' TempRect, adjusted by the chart's
                // layout-area method; the last array element is always 0 for this pie type.
                RectangleF dlRect = labels.TempRect;
                chart.FixLayoutArea(ref dlRect);
                paramOfDataLabels.Add(new object[] { seriesIndex, j, thispy, dlRect, 0d });

                // The same outer-arc point serves as both leader-line start and adjust point.
                labels.LeaderLineStart = new PointF((float)tempBase, (float)tempHeight);

                labels.AdjustPoint = new PointF((float)tempBase, (float)tempHeight);

                // Leader-line length scales with the radius by leaderLineLengthRate.
                float spanLen = (float)(radius * leaderLineLengthRate);
                if (aSeries.HasLeaderLines)
                {
                    // A request is queued only when the labels already hold non-empty middle and
                    // end points. It carries the overall slice bounds, all slice paths, the series
                    // leader-line format, the label rectangle, the start point and the span
                    // length.
                    if (!labels.LeaderLineMiddle.IsEmpty && !labels.LeaderLineEnd.IsEmpty)
                    {
                        paramOfLeaderlines.Add(new object[] { labels, piePathRect, paths, aSeries.LeaderLinesInternal, dlRect, labels.LeaderLineStart, spanLen });
                    }
                }
                currentLabelAngle -= sweep ;
            }
        }

        private static void DrawPieOfPie(AbstractGraphics g, ChartRender2007 chart, Rectangle rect, SeriesRender2007 aSeries, ArrayList paramOfDataLabels, ArrayList paramOfLeaderlines)
        {
            // Both radii and the gap between the two pies come from the chart.
            int bigRadius = chart.RadiusFirst;
            int smallRadius = chart.RadiusSecond;
            int gap = chart.GapWidthBetween2Plots;
            ChartPointRender2007 virPoint = aSeries.VirtualPointInternal;
            // left is the horizontal space not used by the two pies and the gap, and half of it
            // goes on each side so the pair is centered. With X 0, width 400, radii 100 and 50 and
            // gap 50, left is 50, the big center is at 125 and the small one at 325, which is 125
            // + 100 + 50 + 50.
            int left = rect.Width - (2 * bigRadius + gap + 2 * smallRadius);
            int leftCenterX = rect.X + left / 2 + bigRadius;
            int leftCenterY = rect.Y + rect.Height / 2;
            int rightCenterX = rect.Right - left / 2 - smallRadius;
            // Both pies share one vertical center, which lets the series-line code mirror the
            // upper line to get the lower one.
            int rightCenterY = leftCenterY;
            SeriesCollectionRender2007 seriesCollection = chart.NSeriesInternal;
            int seriesIndex = aSeries.Index;
            ChartPointCollectionRender2007 points = aSeries.PointsInternal;
            int count = points.Count;
            // These are parallel lists: bigPointArr/bigcPointArr hold absolute values and points
            // of the first pie, and smallValueArr/smallPointArr those of the second pie. Entries
            // at the same index belong together.
            ArrayList bigPointArr = new ArrayList();
            ArrayList smallValueArr = new ArrayList();
            ArrayList bigcPointArr = new ArrayList();
            ArrayList smallPointArr = new ArrayList();
            double allOfBigPlot = 0.0;
            double allOfSmallPlot = 0.0;
            double all = 0.0;
            for (int i = 0; i < count; i++)
            {
                all += Math.Abs(points[i].YValue);
            }
            if (aSeries.SplitType == SliceSplitTypeChart.Custom)
            {
                // Custom split: points whose index is listed in SecondPlotPoints go to the second
                // pie, and a null or empty list keeps every point in the first pie.
                for (int i = 0; i < count; i++)
                {
                    int j = 0;
                    for (; aSeries.SecondPlotPoints != null && j < aSeries.SecondPlotPoints.Length; j++)
                    {
                        if (i == aSeries.SecondPlotPoints[j])
                        {
                            points.getInternalChartPoint(i).IsSecondaryPlot = true;
                            smallPointArr.Add(points[i]);
                            smallValueArr.Add((double)Math.Abs(points[i].YValue));
                            allOfSmallPlot += Math.Abs(points[i].YValue);
                            break;
                        }
                    }
                    // j equals the list length only when the inner loop ended without a match, so
                    // the point stays in the first pie.
                    if (aSeries.SecondPlotPoints == null || aSeries.SecondPlotPoints.Length == 0 || j == aSeries.SecondPlotPoints.Length)
                    {
                        bigcPointArr.Add(points[i]);
                        bigPointArr.Add((double)Math.Abs(points[i].YValue));
                        allOfBigPlot += Math.Abs(points[i].YValue);
                    }
                }
            }
            else if (aSeries.SplitType == SliceSplitTypeChart.PercentValue)
            {
                // PercentValue split: a point stays in the first pie when its signed Y value is at
                // least SplitValue percent of the absolute total. With a total of 200 and
                // SplitValue 10, a value of 15 (7.5%) moves to the second pie.
                for (int i = 0; i < count; i++)
                {
                    if ((points[i].YValue * 100d) / all >= aSeries.SplitValue)
                    {
                        bigcPointArr.Add(points[i]);
                        bigPointArr.Add((double)Math.Abs(points[i].YValue));
                        allOfBigPlot += Math.Abs(points[i].YValue);
                    }
                    else
                    {
                        points.getInternalChartPoint(i).IsSecondaryPlot = true;
                        smallPointArr.Add(points[i]);
                        smallValueArr.Add((double)Math.Abs(points[i].YValue));
                        allOfSmallPlot += Math.Abs(points[i].YValue);
                    }
                }
            }
            else if (aSeries.SplitType == SliceSplitTypeChart.Value)
            {
                for (int i = 0; i < count; i++)
                {
                    // Value split compares the signed Y value with SplitValue directly; a value
                    // equal to SplitValue stays in the first pie.
                    if (points[i].YValue >= aSeries.SplitValue)
                    {
                        bigcPointArr.Add(points[i]);
                        bigPointArr.Add((double)Math.Abs(points[i].YValue));
                        allOfBigPlot += Math.Abs(points[i].YValue);
                    }
                    else
                    {
                        points.getInternalChartPoint(i).IsSecondaryPlot = true;
                        smallPointArr.Add(points[i]);
                        smallValueArr.Add((double)Math.Abs(points[i].YValue));
                        allOfSmallPlot += Math.Abs(points[i].YValue);
                    }
                }
            }
            else
            {
                // Position and any other split type move the last threePoint points to the second
                // pie, keeping their order.
                int threePoint;
                if (aSeries.SplitType == SliceSplitTypeChart.Position)
                {
                    // Position uses SplitValue truncated to an integer and capped at the point
                    // count.
                    threePoint = (int)aSeries.SplitValue;
                    if (threePoint > count)
                    {
                        threePoint = count;
                    }
                }
                else
                {
                    // Otherwise threePoint is derived from a third of the point count through
                    // UtilDrawing.ToCeilingInt.
                    threePoint = UtilDrawing.ToCeilingInt((float)count / 3f);
                }
                for (int i = 0; i < count; i++)
                {
                    if (i < (count - threePoint))
                    {
                        bigcPointArr.Add(points[i]);
                        bigPointArr.Add((double)Math.Abs(points[i].YValue));
                        allOfBigPlot += Math.Abs(points[i].YValue);
                    }
                    else
                    {
                        points.getInternalChartPoint(i).IsSecondaryPlot = true;
                        smallPointArr.Add(points[i]);
                        smallValueArr.Add((double)Math.Abs(points[i].YValue));
                        allOfSmallPlot += Math.Abs(points[i].YValue);
                    }
                }
            }
            // The first pie gets an aggregate slice at index 0 that stands for the whole second
            // pie and is backed by the series' virtual point. When the second pie is empty its
            // value is 0, so every drawing loop skips it. Otherwise its value is the second pie's
            // total, which is added to allOfBigPlot so first-pie sweeps are shares of all points.
            if (smallValueArr.Count == 0)
            {
                bigPointArr.Insert(0, 0d);
                bigcPointArr.Insert(0, virPoint);
            }
            else
            {
                bigPointArr.Insert(0, allOfSmallPlot);
                allOfBigPlot += allOfSmallPlot;
                bigcPointArr.Insert(0, virPoint);
            }
            GraphicsState gstate = g.Save();
            g.SetSmoothingMode(SmoothingMode.AntiAlias, true);
            // The first pie starts half the aggregate sweep before 0 degrees, which centers the
            // aggregate slice on three o'clock, facing the second pie: an aggregate of 90 out of
            // 360 sweeps 90 degrees, from -45 to 45.
            double startpa = (allOfBigPlot == 0.0) ? 0.0 : -Math.Abs((double)((double)bigPointArr[0])) / allOfBigPlot * 360.0 / 2.0;
            // When only the aggregate entry exists, every point is in the second pie and the first
            // pie starts at 0.
            if (bigPointArr.Count == 1)
            {
                startpa = 0.0;
            }

            double sweep = 0.0;
            // As in the exploded pie, the radius is shrunk by the series explosion to leave room
            // for exploded slices.
            double bigPlotRadius = ((double)bigRadius) / ((double)(1f + aSeries.Explosion / 100f));
            RectangleF arcBigRect = new RectangleF((float)(leftCenterX - bigPlotRadius), (float)(leftCenterY - bigPlotRadius), (float)(2d * bigPlotRadius), (float)(2d * bigPlotRadius));
            // currentAlphaAngle mirrors startpa as a counterclockwise angle for TranslatePie; the
            // two move in opposite directions.
            double currentAlphaAngle = -startpa;
            for (int j = 0; j < bigPointArr.Count; j++)
            {
                // Zero-value entries, including an empty aggregate, are neither painted nor given
                // a position or angles.
                if ((double)bigPointArr[j] == 0.0)
                {
                    continue;
                }
                if (j == 0)
                {
                    if (virPoint != null)
                    {
                        // The aggregate slice takes the theme series color one past the real
                        // points: the palette is requested for count + 1 colors and index count is
                        // used.
                        Color[] colors = chart.Themes.ThemeColors.GetSeriesColor(chart.StyleIndex, count + 1);
                        Color virPointColor = colors[count];
                        virPoint.AreaInternal.SetAutomaticForegroundColor(virPointColor);

                        // In black-and-white mode the aggregate fill is converted, passing count
                        // as the index when the fill is automatic or an accent color, and its
                        // border is set to automatic black either way.
                        if (chart.IsBlackAndWhite)
                        {
                            if (virPoint.AreaInternal.IsAutomatic() || virPoint.AreaInternal.IsAccentColor)
                            {
                                virPoint.AreaInternal.SetBlackAndWhite(count);
                                virPoint.BorderInternal.Formatting = FormattingTypeChart.Automatic;
                                virPoint.BorderInternal.SetAutomaticLineColor(Color.Black);
                            }
                            else
                            {
                                virPoint.AreaInternal.SetBlackAndWhite();
                                virPoint.BorderInternal.Formatting = FormattingTypeChart.Automatic;
                                virPoint.BorderInternal.SetAutomaticLineColor(Color.Black);
                            }
                        }
                    }
                }


                ChartPointRender2007 cp = (ChartPointRender2007)bigcPointArr[j];
                sweep = GetSweepAngle((double)((double)bigPointArr[j]), allOfBigPlot);
                if (sweep == 0.0)
                {
                    sweep = 0.001;
                }
                PointF leftOffPoint = new PointF(leftCenterX, leftCenterY);
                GraphicsState oldb = null;
                // For an exploded slice the graphics state is saved before TranslatePie and
                // restored after painting, so whatever TranslatePie changes on g applies to this
                // slice only. Its returned point becomes the slice position.
                if (cp.Explosion > 0)
                {
                    oldb = g.Save();
                    leftOffPoint = TranslatePie(cp, arcBigRect, startpa, (float)((sweep == 0.0) ? 0.01f : sweep), currentAlphaAngle);

                }
                // This loop paints the fills of all first-pie slices and the next loop paints
                // their borders, so no fill is painted over a neighbour's border.
                GraphicsPath gp = new GraphicsPath();
                gp.AddPie(arcBigRect.X, arcBigRect.Y, arcBigRect.Width, arcBigRect.Height, (float)startpa, (float)sweep);

                cp.AreaInternal.Paint(gp);
                gp.Dispose();

                if (cp.Explosion > 0)
                {
                    g.Restore(oldb);
                }

                // PositionRect follows the same convention as in the exploded pie: center point
                // plus radius, not a bounding box.
                cp.PositionRect = new RectangleF(leftOffPoint.X, leftOffPoint.Y, (arcBigRect.Width / 2f), (arcBigRect.Height / 2f));
                cp.StartAngle = (float)startpa;
                cp.EndAngle = (float)(startpa + sweep);
                startpa += sweep;
                currentAlphaAngle -= sweep;
            }
            // The border pass recomputes the same start angle and walks the same slices, so each
            // outline lands on its fill, including any TranslatePie shift.
            startpa = (allOfBigPlot == 0.0) ? 0.0 : -Math.Abs((double)((double)bigPointArr[0])) / allOfBigPlot * 360.0 / 2.0;
            if (bigPointArr.Count == 1)
            {
                startpa = 0.0;
            }
            currentAlphaAngle = -startpa;
            for (int j = 0; j < bigPointArr.Count; j++)
            {
                if ((double)bigPointArr[j] == 0.0)
                {
                    continue;
                }
                ChartPointRender2007 cp = (ChartPointRender2007)bigcPointArr[j];
                sweep = GetSweepAngle((double)((double)bigPointArr[j]), allOfBigPlot);
                if (sweep == 0.0)
                {
                    sweep = 0.001;
                }
                GraphicsState oldb = null;
                if (cp.Explosion > 0)
                {
                    oldb = g.Save();
                    TranslatePie(cp, arcBigRect, startpa, (float)((sweep == 0.0) ? 0.01f : sweep), currentAlphaAngle);
                }
                GraphicsPath gp = new GraphicsPath();
                // A full 360-degree slice is outlined with an arc only, so no radial line from the
                // center is drawn.
                if (sweep == 360.0)
                {
                    gp.AddArc(arcBigRect, (float)startpa, (float)sweep);
                }
                else
                {
                    gp.AddPie(arcBigRect.X, arcBigRect.Y, arcBigRect.Width, arcBigRect.Height, (float)startpa, (float)sweep);
                }
                cp.BorderInternal.Paint(gp);
                gp.Dispose();


                if (cp.Explosion > 0)
                {
                    g.Restore(oldb);
                }
                startpa += sweep;
                currentAlphaAngle -= sweep;
            }
            // The second pie starts at the positive half of the aggregate sweep, e.g. 45 degrees
            // for a 90-degree aggregate, not at the negative value used for the first pie.
            startpa = (allOfBigPlot == 0.0) ? 0.0 : Math.Abs((double)((double)bigPointArr[0])) / allOfBigPlot * 360.0 / 2.0;
            if (bigPointArr.Count == 1)
            {
                startpa = 0.0;
            }
            // The second pie's radius is shrunk by the same series explosion ratio as the first.
            double smallPlotRadius = ((double)smallRadius) / ((double)(1f + aSeries.Explosion / 100f));
            RectangleF arcSmallRect = new RectangleF((float)(rightCenterX - smallPlotRadius), (float)(rightCenterY - smallPlotRadius), (float)(2d * smallPlotRadius), (float)(2d * smallPlotRadius));
            currentAlphaAngle = -startpa;
            for (int j = 0; j < smallValueArr.Count; j++)
            {
                if ((double)smallValueArr[j] == 0.0)
                {
                    continue;
                }
                ChartPointRender2007 cp = (ChartPointRender2007)smallPointArr[j];
                sweep = GetSweepAngle((double)smallValueArr[j], allOfSmallPlot);
                if (sweep == 0.0)
                {
                    sweep = 0.001;
                }
                PointF rightOffPoint = new PointF(rightCenterX, rightCenterY);
                GraphicsState oldb = null;
                if (cp.Explosion > 0)
                {
                    oldb = g.Save();
                    rightOffPoint = TranslatePie(cp, arcSmallRect, startpa, (float)((sweep == 0.0) ? 0.01f : sweep), currentAlphaAngle);
                }
                GraphicsPath gp = new GraphicsPath();
                gp.AddPie(arcSmallRect.X, arcSmallRect.Y, arcSmallRect.Width, arcSmallRect.Height, (float)startpa, (float)sweep);

                cp.AreaInternal.Paint(gp);
                gp.Dispose();


                if (cp.Explosion > 0)
                {
                    g.Restore(oldb);
                }
                cp.PositionRect = new RectangleF(rightOffPoint.X, rightOffPoint.Y, (arcSmallRect.Width / 2f), (arcSmallRect.Height / 2f));
                cp.StartAngle = (float)startpa;
                cp.EndAngle = (float)(startpa + sweep);
                startpa += sweep;
                currentAlphaAngle -= sweep;
            }
            // This border pass also records each second-pie slice's GDI+ start angle and sweep for
            // the series-line lookups. Entries for skipped zero values stay 0 in both arrays.
            startpa = (allOfBigPlot == 0.0) ? 0.0 : Math.Abs((double)((double)bigPointArr[0])) / allOfBigPlot * 360.0 / 2.0;
            if (bigPointArr.Count == 1)
            {
                startpa = 0.0;
            }
            currentAlphaAngle = -startpa;
            double[] smallStartArr = new double[smallValueArr.Count];
            double[] swipArr = new double[smallValueArr.Count];
            for (int j = 0; j < smallValueArr.Count; j++)
            {
                if ((double)smallValueArr[j] == 0.0)
                {
                    continue;
                }
                ChartPointRender2007 cp = (ChartPointRender2007)smallPointArr[j];
                sweep = GetSweepAngle((double)smallValueArr[j], allOfSmallPlot);
                if (sweep == 0.0)
                {
                    sweep = 0.001;
                }
                GraphicsState oldb = null;
                if (cp.Explosion > 0)
                {
                    oldb = g.Save();
                    TranslatePie(cp, arcSmallRect, startpa, (float)((sweep == 0.0) ? 0.01f : sweep), currentAlphaAngle);
                }
                GraphicsPath gp = new GraphicsPath();
                if (sweep == 360.0)
                {
                    gp.AddArc(arcSmallRect, (float)startpa, (float)sweep);
                }
                else
                {
                    gp.AddPie(arcSmallRect.X, arcSmallRect.Y, arcSmallRect.Width, arcSmallRect.Height, (float)startpa, (float)sweep);
                }
                cp.BorderInternal.Paint(gp);
                gp.Dispose();


                if (cp.Explosion > 0)
                {
                    g.Restore(oldb);
                }
                // startpa is never reduced modulo 360, so later starts can go past 360, which the
                // second pass of GetSeriesLineExprosionIndex with angle + 360 can match.
                smallStartArr[j] = startpa;
                swipArr[j] = sweep;
                startpa += sweep;
                currentAlphaAngle -= sweep;
            }
            // An empty second pie is still drawn, as a dark gray disc with a black outline of
            // width 3.
            if (smallPointArr.Count == 0)
            {
                SolidBrush gray = new SolidBrush(Color.FromArgb(0x40, 0x40, 0x40));


                g.FillEllipse(gray, arcSmallRect.X, arcSmallRect.Y, arcSmallRect.Width, arcSmallRect.Height);
                gray.Dispose();

                GarmenixPen p = new GarmenixPen(Color.FromArgb(0x00, 0x00, 0x00), 3f);

                g.DrawEllipse(p, arcSmallRect.X, arcSmallRect.Y, arcSmallRect.Width, arcSmallRect.Height);
                p.Dispose();
            }
            // Series lines join the two pies only when they are enabled, the total is non-zero and
            // the second pie has points.
            if (aSeries.HasSeriesLines && allOfBigPlot != 0.0 && smallPointArr.Count > 0)
            {
                PointF startPoint;
                PointF endPoint;
                PointF startPoint2;
                PointF endPoint2;
                int exprosionIndex;
                ChartPointRender2007 cp;
                float expX;
                double angle;
                float expY;
                double angle2;
                float expY2;
                double angle3;
                // When the aggregate slice spans more than 180 degrees, the lines are the two
                // outer common tangents of the circles. phi = acos((R - r) / d) is the angle of
                // the tangent points on both circles, measured from the line of centers: with R
                // 100, r 50 and centers 200 apart, phi = acos(0.25), about 75.5 degrees. The upper
                // line uses +phi and the lower line -phi.
                if (((double)((double)bigPointArr[0])) / allOfBigPlot * 360.0 > 180.0)
                {
                    double phi = Math.Acos((bigPlotRadius - smallPlotRadius) / (double)(rightCenterX - leftCenterX));
                    startPoint = new PointF((float)(leftCenterX + (bigPlotRadius * Math.Cos(phi))), (float)(leftCenterY - (bigPlotRadius * Math.Sin(phi))));
                    endPoint = new PointF((float)(rightCenterX + (smallPlotRadius * Math.Cos(phi))), (float)(rightCenterY - (smallPlotRadius * Math.Sin(phi))));
                    startPoint2 = new PointF((float)(leftCenterX + (bigPlotRadius * Math.Cos(-phi))), (float)(leftCenterY - (bigPlotRadius * Math.Sin(-phi))));
                    endPoint2 = new PointF((float)(rightCenterX + (smallPlotRadius * Math.Cos(-phi))), (float)(rightCenterY - (smallPlotRadius * Math.Sin(-phi))));
                    // An exploded aggregate slice moves both line starts to the right by its
                    // explosion share of the big radius.
                    if (virPoint.Explosion > 0)
                    {
                        float start = (float)(bigPlotRadius * virPoint.Explosion / 100d);
                        startPoint.X += start;
                        startPoint2.X += start;
                    }
                    // phi read as a clockwise GDI+ angle is where the lower end point lies, so the
                    // slice found there moves endPoint2 along its bisector by that slice's
                    // explosion; 360 - phi does the same for the upper endPoint.
                    exprosionIndex = GetSeriesLineExprosionIndex(smallStartArr, swipArr, phi * 180d / Math.PI);
                    cp = (ChartPointRender2007)smallPointArr[exprosionIndex];
                    if (cp.Explosion > 0)
                    {
                        expX = (float)(smallPlotRadius * ((double)cp.Explosion) / 100d);
                        // 360 minus the GDI+ bisector turns it into the counterclockwise angle Cos
                        // and Sin expect, and Y is subtracted for the screen.
                        angle = (((360.0 - smallStartArr[exprosionIndex]) - (swipArr[exprosionIndex] / 2d)) * Math.PI / 180.0) % (Math.PI * 2);
                        endPoint2.X += (float)(expX * Math.Cos(angle));
                        endPoint2.Y -= (float)(expX * Math.Sin(angle));
                    }
                    exprosionIndex = GetSeriesLineExprosionIndex(smallStartArr, swipArr, 360.0 - (phi * 180f / Math.PI));
                    cp = (ChartPointRender2007)smallPointArr[exprosionIndex];
                    if (cp.Explosion > 0)
                    {
                        expY = (float)(smallPlotRadius * ((double)cp.Explosion) / 100d);
                        angle2 = (((360.0 - smallStartArr[exprosionIndex]) - (swipArr[exprosionIndex] / 2d)) * Math.PI / 180.0) % (Math.PI * 2);
                        endPoint.X += (float)(expY * Math.Cos(angle2));
                        endPoint.Y -= (float)(expY * Math.Sin(angle2));
                    }
                    aSeries.SeriesLinesInternal.Paint(startPoint, endPoint);
                    aSeries.SeriesLinesInternal.Paint(startPoint2, endPoint2);
                }
                else
                {
                    // Otherwise each line starts where an edge of the aggregate slice meets the
                    // big circle and runs tangent to the small circle. startpa is reused here in
                    // radians: the aggregate share times pi is half its sweep, so a quarter share
                    // gives pi/4.
                    startpa = (allOfBigPlot == 0.0) ? 0.0 : Math.Abs((double)((double)bigPointArr[0])) / allOfBigPlot * 3.1415926535897931;
                    if (bigPointArr.Count == 1)
                    {
                        startpa = 0.0;
                    }
                    double rx = leftCenterX + (bigPlotRadius * Math.Cos(startpa));
                    double ry = leftCenterY - (bigPlotRadius * Math.Sin(startpa));
                    // dis is the distance from the upper start point to the small center. phi adds
                    // the direction of that center, seen from the start point, to acos(r / dis),
                    // the angle at the small center between that point and the tangent point,
                    // which puts the upper end point at pi - phi.
                    double dis = Math.Sqrt(Math.Pow(ry -  rightCenterY, 2.0) + Math.Pow(rx -  rightCenterX, 2.0));
                    double phi = Math.Acos((rightCenterX - rx) / dis) + Math.Acos(smallPlotRadius / dis);
                    PointF startPoint3 = new PointF((float)rx, (float)ry);
                    PointF endPoint3 = new PointF((float)(rightCenterX + (smallPlotRadius * Math.Cos(3.1415926535897931 - phi))), (float)(rightCenterY - (smallPlotRadius * Math.Sin(3.1415926535897931 - phi))));
                    // The lower line mirrors the upper one across the shared horizontal center
                    // line, starting at -startpa and ending at pi + phi.
                    PointF startPoint4 = new PointF((float)(leftCenterX + (bigPlotRadius * Math.Cos(-startpa))), (float)(leftCenterY - (bigPlotRadius * Math.Sin(-startpa))));
                    PointF endPoint4 = new PointF((float)(rightCenterX + (smallPlotRadius * Math.Cos(phi + 3.1415926535897931))), (float)(rightCenterY - (smallPlotRadius * Math.Sin(phi + 3.1415926535897931))));
                    if (virPoint.Explosion > 0)
                    {
                        float start = (float)(bigPlotRadius * virPoint.Explosion / 100d);
                        startPoint3.X += start;
                        startPoint4.X += start;
                    }
                    // GDI+ angle 180 - phi in degrees is where the lower end point lies, and 180 +
                    // phi is where the upper one lies. Each end moves with the explosion of the
                    // second-pie slice found at its angle.
                    exprosionIndex = GetSeriesLineExprosionIndex(smallStartArr, swipArr, 180.0 - (phi * 180d / Math.PI));
                    cp = (ChartPointRender2007)smallPointArr[exprosionIndex];
                    if (cp.Explosion > 0)
                    {
                        expY2 = (float)(smallPlotRadius * ((double)cp.Explosion) / 100d);
                        angle3 = (((360.0 - smallStartArr[exprosionIndex]) - (swipArr[exprosionIndex] / 2d)) * Math.PI / 180.0) % (Math.PI * 2);
                        endPoint4.X += (float)(expY2 * Math.Cos(angle3));
                        endPoint4.Y -= (float)(expY2 * Math.Sin(angle3));
                    }
                    exprosionIndex = GetSeriesLineExprosionIndex(smallStartArr, swipArr, 180.0 + (phi * 180d / Math.PI));
                    cp = (ChartPointRender2007)smallPointArr[exprosionIndex];
                    if (cp.Explosion > 0)
                    {
                        expY = (float)(smallPlotRadius * ((double)cp.Explosion) / 100d);
                        angle3 = (((360.0 - smallStartArr[exprosionIndex]) - (swipArr[exprosionIndex] / 2d)) * Math.PI / 180.0) % (Math.PI * 2);
                        endPoint3.X += (float)(expY * Math.Cos(angle3));
                        endPoint3.Y -= (float)(expY * Math.Sin(angle3));
                    }
                    aSeries.SeriesLinesInternal.Paint(startPoint3, endPoint3);
                    aSeries.SeriesLinesInternal.Paint(startPoint4, endPoint4);
                }
            }
            g.Restore(gstate);
            // labels starts as the series-level labels and is replaced by each non-null point's
            // own labels inside the loop.
            DataLabelsRender2007 labels = (DataLabelsRender2007)aSeries.DataLabelsInternal;
            // Label angles are counterclockwise degrees. The first pie starts at half the
            // aggregate sweep above 0, so the aggregate's bisector lands on 0, and each step
            // subtracts the slice sweep. spaceHalfAngleLast runs the opposite way and is passed to
            // the best-fit helpers.
            startpa = (allOfBigPlot == 0.0) ? 0.0 : Math.Abs((double)((double)bigPointArr[0])) / allOfBigPlot * 180.0;
            double spaceHalfAngleLast = -startpa;
            if (bigPointArr.Count == 1)
            {
                startpa = 0.0;
            }
            sweep = 0.0;
            float newChartHeight = chart.Height;
            // One pass covers the first-pie entries, with the aggregate at j = 0, and then the
            // second-pie entries, which are indexed after them.
            for (int j = 0; j < (bigPointArr.Count + smallValueArr.Count); j++)
            {
                ChartPointRender2007 cp = null;
                if (j < bigPointArr.Count)
                {
                    cp = (ChartPointRender2007)bigcPointArr[j];
                }
                else
                {
                    cp = (ChartPointRender2007)smallPointArr[j - bigPointArr.Count];
                }
                if (IsNAOrNotPlottedChartPoint(cp))
                {
                    continue;
                }
                // The aggregate label is identified to GetDataLabelsSize and to the label list by
                // index -1; real points use their own index.
                int lauminarIndex = cp.Index;
                if (j == 0)
                {
                    lauminarIndex = -1;
                }
                double explosion = 0d;
                if (cp != null)
                {
                    labels = cp.DataLabelsInternal;
                    explosion = cp.Explosion / 100f;
                }
                float labelMaxWidth;
                // Labels with a visible frame border get a narrower maximum width: 17.5% of the
                // chart width instead of 20%.
                if (labels.ChartFrameInternal.BorderInternal.IsVisible)
                {
                    labelMaxWidth = chart.Width * 0.175f;
                }
                else
                {
                    labelMaxWidth = chart.Width * 0.2f;
                }
                double thispy;
                double labelX = 0d;
                double labelY = 0d;
                double explodeOffset = 0d;
                double plotRadius;
                if (j < bigPointArr.Count)
                {
                    // thispy is a share of the whole series' absolute total, even for points in
                    // the second pie.
                    thispy = (all == 0.0) ? 0.0 : (double)bigPointArr[j] / all;
                    sweep = (allOfBigPlot == 0.0) ? 0.0 : (double)bigPointArr[j] / allOfBigPlot * 360.0;
                    plotRadius = bigPlotRadius;
                    explodeOffset = bigPlotRadius * explosion;
                }
                else
                {
                    thispy = (all == 0.0) ? 0.0 : (double)smallValueArr[j - bigPointArr.Count] / all;
                    // At the first second-pie entry the angle restarts at minus half the aggregate
                    // sweep, matching the start used when the second pie was painted, and
                    // spaceHalfAngleLast restarts at its negation.
                    if (j == bigPointArr.Count)
                    {
                        startpa = (allOfBigPlot == 0.0) ? 0.0 : -Math.Abs((double)bigPointArr[0]) / allOfBigPlot * 180.0;
                        spaceHalfAngleLast = -startpa;
                        if (bigPointArr.Count == 1)
                        {
                            startpa = 0.0;
                        }
                    }
                    sweep = (allOfSmallPlot == 0.0) ? 0.0 : (double)smallValueArr[j - bigPointArr.Count] / allOfSmallPlot * 360.0;
                    plotRadius = smallPlotRadius;
                    explodeOffset = smallPlotRadius * explosion;
                }
                // The size is measured before the zero-sweep skip, which applies to every entry
                // except the aggregate.
                SizeF labelSize = GetDataLabelsSize(g, chart.NSeriesInternal, seriesIndex, lauminarIndex, thispy, labelMaxWidth, newChartHeight, (double)bigPointArr[0]);
                if (sweep == 0.0 && j != 0)
                {
                    continue;
                }
                double alphaAngle = (startpa - sweep / 2.0) % 360.0;
                double radian = alphaAngle * Math.PI / 180.0;
                // The adjust point sits just beyond the slice's outer arc: AdjustOff of the radius
                // further out, plus the slice's explosion offset.
                double adjustX = (explodeOffset + plotRadius * (1f + AdjustOff)) * Math.Cos(radian);
                double adjustY = (explodeOffset + plotRadius * (1f + AdjustOff)) * Math.Sin(radian);
                if (j < bigPointArr.Count)
                {
                    adjustX = leftCenterX + adjustX;
                    adjustY = leftCenterY - adjustY;
                }
                else
                {
                    adjustX = rightCenterX + adjustX;
                    adjustY = rightCenterY - adjustY;
                }
                labels.AdjustPoint = new PointF((float)adjustX, (float)adjustY);

                // The label offset is computed relative to the pie center with Y pointing up and
                // is converted to screen coordinates after the loop.
                bool placed = false;
                LabelPositionTypeChart position = labels.LabelPosition;
                double offset;
                while (!placed)
                {
                    switch (position)
                    {
                        case LabelPositionTypeChart.Center:
                            // Center puts the middle of the label box at half the radius along the
                            // bisector; Y is raised by half the height because it is flipped when
                            // converted to the screen.
                            offset = explodeOffset + plotRadius * 0.5;
                            labelX = offset * Math.Cos(radian);
                            labelY = offset * Math.Sin(radian);
                            labelX -= labelSize.Width / 2f;
                            labelY += labelSize.Height / 2f;
                            placed = true;
                            break;
                        case LabelPositionTypeChart.InsideEnd:
                            offset = explodeOffset + plotRadius * (1f - DLOutsideOff);
                            labelX = offset * Math.Cos(radian);
                            labelY = offset * Math.Sin(radian);
                            FixInsidePosition(ref labelX, ref labelY, alphaAngle, labelSize);
                            placed = true;
                            break;
                        case LabelPositionTypeChart.OutsideEnd:
                        case LabelPositionTypeChart.Custom:
                            offset = explodeOffset + plotRadius * (1f + DLOutsideOff);
                            labelX = offset * Math.Cos(radian);
                            labelY = offset * Math.Sin(radian);
                            FixOutsidePosition(ref labelX, ref labelY, alphaAngle, labelSize);
                            placed = true;
                            break;
                        // Any other position first tries an inside-end spot and keeps it if
                        // CanPlaceFine accepts it; otherwise it asks PlaceFinePosition for another
                        // spot. An empty answer falls back to OutsideEnd on the next pass, which
                        // always places, so the loop runs at most twice.
                        default:
                            offset = explodeOffset + plotRadius * (1f - DLOutsideOff);
                            labelX = offset * Math.Cos(radian);
                            labelY = offset * Math.Sin(radian);
                            FixInsidePosition(ref labelX, ref labelY, alphaAngle, labelSize);
                            RectangleF fineRect = new RectangleF((float)labelX, (float)labelY, labelSize.Width, labelSize.Height);
                            bool canPlace = CanPlaceFine(g, (float)spaceHalfAngleLast, (float)startpa, (float)sweep, (float)plotRadius, (float)explodeOffset, fineRect, labels);
                            if (canPlace)
                            {
                                placed = true;
                            }
                            else
                            {
                                PointF finePoint = PlaceFinePosition(g, (float)spaceHalfAngleLast, (float)startpa, (float)sweep, (float)plotRadius, (float)explodeOffset, labelSize, labels);
                                if (finePoint.IsEmpty)
                                {
                                    placed = false;
                                    position = LabelPositionTypeChart.OutsideEnd;
                                }
                                else
                                {
                                    labelX = finePoint.X;
                                    labelY = finePoint.Y;
                                    placed = true;
                                }
                            }
                            break;
                    }
                }
                // Offsets become screen coordinates around the center of the pie the entry belongs
                // to.
                if (j < bigPointArr.Count)
                {
                    labelX = leftCenterX + labelX;
                    labelY = leftCenterY - labelY;
                }
                else
                {
                    labelX = rightCenterX + labelX;
                    labelY = rightCenterY - labelY;
                }
                // For Custom positions the computed rectangle becomes the frame's default, and the
                // frame's actual rectangle supplies the final top-left corner.
                if (labels.LabelPosition == LabelPositionTypeChart.Custom)
                {
                    labels.ChartFrameInternal.DefaultRect = new Rectangle(UtilDrawing.ToCeilingInt(labelX), UtilDrawing.ToCeilingInt(labelY), UtilDrawing.ToCeilingInt(labelSize.Width), UtilDrawing.ToCeilingInt(labelSize.Height));
                    labels.ChartFrameInternal.SetActualRect();
                    labelX = labels.ChartFrameInternal.ActualRect.X;
                    labelY = labels.ChartFrameInternal.ActualRect.Y;
                }
                RectangleF dlRect = new RectangleF((float)labelX, (float)labelY, labelSize.Width, labelSize.Height);

                // Unlike the exploded pie, the last element is the aggregate slice's value.
                paramOfDataLabels.Add(new object[] { seriesIndex, lauminarIndex, thispy, dlRect, bigPointArr[0] });

                // Step both running angles to the next slice.
                startpa -= sweep;
                spaceHalfAngleLast += sweep;
            }
        }


        /// <summary>
        /// Returns the index of the slice whose range, exclusive at its start and inclusive at its
        /// end, holds the given GDI+ angle; zero-sweep entries never match. Because starts can pass
        /// 360, a second pass tries angle + 360. For example, starts 45 and 245 with sweeps 200 and
        /// 160 cover 45 to 245 and 245 to 405, so 30 matches nothing but 390 matches index 1. If
        /// neither pass matches, 0 is returned.
        /// </summary>
        private static int GetSeriesLineExprosionIndex(double[] startAngelArray, double[] sweepArray, double angle)
        {
            for (int i = 0; i < startAngelArray.Length; i++)
            {
                if (angle > startAngelArray[i] % 360.0 && angle <= startAngelArray[i] + sweepArray[i] % 360.0)
                {
                    return i;
                }
            }
            angle += 360.0;
            for (int i = 0; i < startAngelArray.Length; i++)
            {
                if (angle > startAngelArray[i] % 360.0 && angle <= startAngelArray[i] + sweepArray[i] % 360.0)
                {
                    return i;
                }
            }
            return 0;
        }
    }
}
