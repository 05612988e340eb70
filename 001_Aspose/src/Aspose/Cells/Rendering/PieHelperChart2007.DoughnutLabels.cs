/*
 * Lays out exploded doughnut charts. DrawDoughnutExploded paints one closed ring-segment path per
 * point, series by series from the hole outward, with fills first and borders second. It then
 * passes those paths to CalculateDoughnutDataLabel, which places each label and its leader-line
 * start on the middle of that point's band. For the outermost ring it runs up to ten rounds of
 * overlap resolution on OutsideEnd labels, then appends label rectangles and three-point leader
 * paths to the caller's export lists. The remaining methods shrink a pie plot rectangle before
 * layout, run the label/crossing loop for ordinary pies, and measure how far labels overstep the
 * plot area.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Cells.Collections;
using Aspose.Cells.Charts;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Rendering;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// some methods used to calculate and set data lable position
	/// </summary>
	internal partial struct PieHelperChart2007
	{
		//calculate data label position for doughnut and doughnut exploded
		internal static void CalculateDoughnutDataLabel(AbstractGraphics g, ChartRender2007 chart, Rectangle rect, IList list, ArrayList listPath)
		{
			// Angle, hole size and explosion come from the first series and apply to every ring.
			// Example: width 200 and explosion 25 give dbR = 100 / 1.25 = 80; hole 50 gives innR =
			// 40; with two series each band is gap = 20 wide.
			SeriesRender2007 series = (SeriesRender2007)list[0];
			int startAg = series.AngleOfFirstSlice;
			int holeSize = series.DoughnutHoleSize;
			double dbR = rect.Width / 2.0 / (1.0f + series.Explosion / 100.0f);
            double innR = dbR * holeSize / 100.0;
			double gap = (dbR - innR) / list.Count;

			double dbCX = rect.X + rect.Width / 2.0;
			double dbCY = rect.Y + rect.Height / 2.0;
            double dbCRadius = innR;

			float aChartWidth;

			double sweepAngle;
			double startAngle;
			SeriesRender2007 sr;

			// pathInd counts every point of every series, including skipped ones, so it stays
			// aligned with listPath, where DrawDoughnutExploded adds one path per point in the
			// same order.
			int pathInd = -1;
            for (int index = 0; index < list.Count; index++)
			{
				sr = (SeriesRender2007)list[index];

				int seriesIndex = sr.Index;
				ChartPointCollectionRender2007 points = sr.PointsInternal;
				// GDI+ arc angles run clockwise from the positive x-axis, so subtracting 90 makes
				// a first-slice angle of 0 start at the top.
				startAngle = startAg - 90;
				sweepAngle = 0;

				double valuesOfPoints = 0;
				// The total sums magnitudes, so a negative value still claims a share sized by its
				// absolute value.
				for (int i = 0; i < points.Count; i++)
				{
					valuesOfPoints += Math.Abs(points[i].YValue);
				}

                // Labels sit on the middle of this series' band. With innR 40 and gap 20, series
                // index 1 gets 40 + 20 + 10 = 70.
                dbCRadius = innR + index * gap + gap / 2.0;

                for (int i = 0; i < points.Count; i++)
				{
					ChartPointRender2007 point = points.getInternalChartPoint(i);
					DataLabelsRender2007 dl = point.DataLabelsInternal;
					// The counter moves before the skip test so that N/A or unplotted points still
					// consume their path slot.
					pathInd++;

					if (IsNAOrNotPlottedChartPoint(point)) continue;

					// The text width budget is 17.5% of the chart width when the label border is
					// visible, otherwise 20%.
					if (dl.ChartFrameInternal.BorderInternal.IsVisible)
					{
						aChartWidth = chart.Width * 0.175F;
					}
					else aChartWidth = chart.Width * 0.2F;

					// dRat is the point's share of the total, forced to 0 when the total is zero
					// to avoid dividing by zero.
					double dRat = valuesOfPoints == 0 ? 0 : points[i].YValue / valuesOfPoints;
					SizeF dataLabelsSize = GetDataLabelsSize(g, chart.NSeriesInternal, seriesIndex, i, dRat, aChartWidth, chart.Height, 0);

					sweepAngle = GetSweepAngle((points[i].YValue), valuesOfPoints);
					double radialPos;
                    double aRadian;
					float percentExp;
					double dCx, dCy;
					double cx, cy;
					bool isLabelInner;
                    // Only the outermost ring is exploded. Its centre moves outward along the
                    // slice's mid-angle by dbR * explosion / 100; for example dbR 80 and explosion
                    // 10 give 8 pixels.
                    if (index == list.Count - 1)
                    {
                        double radian1 = (360 - startAngle - sweepAngle / 2.0) * Math.PI / 180.0; ;

                        double dbR1 = dbR * points[i].Explosion / 100.0;
                        double dbCX1 = dbR1 * Math.Cos(radian1);
                        double dbCY1 = dbR1 * Math.Sin(radian1);

                        dbCX = rect.X + rect.Width / 2.0 + dbCX1;
                        dbCY = rect.Y + rect.Height / 2.0 - dbCY1;
                    }
					// This turns the clockwise GDI+ mid-angle into a counter-clockwise math angle,
					// because cy is later subtracted from the centre. Example: start -90 and sweep
					// 90 give 405°, i.e. 45°, which lands up and to the right on screen, matching
					// the GDI+ midpoint at -45°.
					radialPos = (360 - startAngle - sweepAngle / 2.0);
					aRadian = radialPos * Math.PI / 180.0;
					//position in the percent
					percentExp = point.Explosion / 100F;

					cx = dbCRadius * Math.Cos(aRadian);
					cy = dbCRadius * Math.Sin(aRadian);
					// With a manual label size, the anchor is shifted by half the gap between the
					// manual frame size and the measured text size on each axis whose position is
					// not automatic.
					if (!dl.ChartFrameInternal.IsSizeAuto)
					{
                        if (!dl.ChartFrameInternal.IsXAuto) cx -= (dl.ChartFrameInternal.GetPixelWidth() - dataLabelsSize.Width) / 2f;
                        if (!dl.ChartFrameInternal.IsYAuto) cy += (dl.ChartFrameInternal.GetPixelHeight() - dataLabelsSize.Height) / 2f;
                    }


					// isLabelInner is set only for OutsideEnd labels on the outermost ring; these
					// are placed past the outer edge instead of on the band.
					isLabelInner = dl.LabelPosition == LabelPositionTypeChart.OutsideEnd && index == list.Count - 1;
					if (isLabelInner)
					{
						// The radius is the explosion offset plus explodedR * (1 + DLOutsideOff),
						// measured from the already shifted centre. FixOutsidePosition then
						// receives the angle reduced by 360.
						double explodedR = rect.Width / 2.0 / (1.0f + points[i].Explosion / 100.0f);
						double innerOutside = explodedR * points[i].Explosion / 100.0;
						double outerOutside = innerOutside + explodedR * (1.0 + DLOutsideOff);
						cx = outerOutside * Math.Cos(aRadian);
						cy = outerOutside * Math.Sin(aRadian);

						FixOutsidePosition(ref cx, ref cy, radialPos - 360, dataLabelsSize);
					}
                
					
					// Offsets become screen coordinates here, with y flipped because screen y
					// grows downward.
					cx = dbCX + cx;
					cy = dbCY - cy;
					// Radian is read later in DrawDoughnutExploded to compare the angles of
					// neighbouring outside labels.
					dl.Radian = aRadian;

					//no auto
					dl.AdjustPoint = new PointF((float)cx, (float)cy);

					// For outside labels the leader starts on the band's mid-radius, scaled by (1
					// + explosion fraction). Otherwise it starts at the anchor, and the anchor is
					// moved to the label's top-left corner so the label is centred on the band.
					if (isLabelInner)
					{
						//percentExp, dCx, dCy relate to the percent exploded size
						dCx = (percentExp + 1.0) * dbCRadius * Math.Cos(aRadian);
						dCy = (percentExp + 1.0) * dbCRadius * Math.Sin(aRadian);
						dl.LeaderLineStart = new PointF((float)(dbCX + dCx), (float)(dbCY - dCy));
					}
					else
					{
						dl.LeaderLineStart = new PointF((float)cx, (float)cy);
						//center ChartPoint
						cx = cx - dataLabelsSize.Width / 2.0f;
						cy = cy - dataLabelsSize.Height / 2.0f;
					}

					// The default rectangle is rounded up to whole pixels. SetActualRect resolves
					// the final frame, which is copied into TempRect; the overlap and export steps
					// read TempRect.
					dl.ChartFrameInternal.DefaultRect = new Rectangle(UtilDrawing.ToCeilingInt(cx), UtilDrawing.ToCeilingInt(cy), UtilDrawing.ToCeilingInt(dataLabelsSize.Width), UtilDrawing.ToCeilingInt(dataLabelsSize.Height));
					dl.ChartFrameInternal.SetActualRect();
					RectangleF rectangle = PalDrawingUtil.ToRectangleF(dl.ChartFrameInternal.ActualRect);
					dl.TempRect = rectangle;
					// Only Custom-positioned labels get a leader here. A label whose rectangle
					// still touches its own segment path gets none unless the point's value is
					// zero.
					if (sr.HasLeaderLines && dl.LabelPosition == LabelPositionTypeChart.Custom)
					{
						//when dl is inner or not plotted then there is no need for leader line
						GraphicsPath path = (GraphicsPath)listPath[pathInd];
						Region region = new Region(path);
						RectangleF rectFrame = new RectangleF(rectangle.X,
							rectangle.Y, rectangle.Width, rectangle.Height);
						region.Intersect(rectFrame);

						bool isRegionEmpty = g.GraphicsTools.Region_IsEmpty(region);
						region.Dispose();
						if (isRegionEmpty || point.YValue == 0)
						{
							// The leader length scales with dbR. When the label lies right of the
							// start by more than that length, the leader ends at the middle of its
							// left edge with a horizontal elbow. Otherwise it ends at the centre
							// of the top or bottom edge with a vertical elbow. If the label spans
							// the start point vertically, no leader is set.
							float leaderLength = (float)(dbR * leaderLineLengthRate);
							if (rectangle.X > dl.LeaderLineStart.X)
							{
								if (rectangle.X - leaderLength > dl.LeaderLineStart.X)
								{
									dl.LeaderLineEnd = new PointF(rectangle.X, rectangle.Y + rectangle.Height / 2.0f);
									dl.LeaderLineMiddle = new PointF(dl.LeaderLineEnd.X - leaderLength, dl.LeaderLineEnd.Y);
								}
								else
								{
									if (rectangle.Y > dl.LeaderLineStart.Y)
									{
										dl.LeaderLineEnd = new PointF(rectangle.X + rectangle.Width / 2.0f, rectangle.Y);
										dl.LeaderLineMiddle = new PointF(dl.LeaderLineEnd.X, dl.LeaderLineEnd.Y - leaderLength);
									}
									else if (rectangle.Bottom < dl.LeaderLineStart.Y)
									{
										dl.LeaderLineEnd = new PointF(rectangle.X + rectangle.Width / 2.0f, rectangle.Bottom);
										dl.LeaderLineMiddle = new PointF(dl.LeaderLineEnd.X, dl.LeaderLineEnd.Y + leaderLength);
									}
								}
							}
							else if (rectangle.Right < dl.LeaderLineStart.X)
							{
								if (rectangle.Right + leaderLength < dl.LeaderLineStart.X)
								{
									dl.LeaderLineEnd = new PointF(rectangle.Right, rectangle.Y + rectangle.Height / 2.0f);
									dl.LeaderLineMiddle = new PointF(dl.LeaderLineEnd.X + leaderLength, dl.LeaderLineEnd.Y);
								}
								else
								{
									if (rectangle.Y > dl.LeaderLineStart.Y)
									{
										dl.LeaderLineEnd = new PointF(rectangle.X + rectangle.Width / 2.0f, rectangle.Y);
										dl.LeaderLineMiddle = new PointF(dl.LeaderLineEnd.X, dl.LeaderLineEnd.Y - leaderLength);
									}
									else if (rectangle.Bottom < dl.LeaderLineStart.Y)
									{
										dl.LeaderLineEnd = new PointF(rectangle.X + rectangle.Width / 2.0f, rectangle.Bottom);
										dl.LeaderLineMiddle = new PointF(dl.LeaderLineEnd.X, dl.LeaderLineEnd.Y + leaderLength);
									}
								}
							}
						}
					}

					// This is reached only by points not skipped above, so the next slice starts
					// where this one ended.
					startAngle += sweepAngle;
				}
			}
        }

		/// <summary>
		/// Paints the segments, computes labels, resolves crossings among the outermost ring's
		/// OutsideEnd labels, then fills paramOfDataLabels and paramOfLeaderlines for later export.
		/// </summary>
		private static void DrawDoughnutExploded(AbstractGraphics g, ChartRender2007 chart, Rectangle rect, IList list, 
            ArrayList paramOfDataLabels, ArrayList paramOfLeaderlines)
		{
			SeriesRender2007 series = (SeriesRender2007)list[0];
			int startAg = series.AngleOfFirstSlice;
			int holeSize = series.DoughnutHoleSize;
			double dbR = rect.Width / 2.0 / (1.0f + series.Explosion / 100.0f);
            double innR = dbR * holeSize / 100.0;
			double gap = (dbR - innR) / list.Count;

			double dbCX = rect.X + rect.Width / 2.0;
			double dbCY = rect.Y + rect.Height / 2.0;
			double dbCRadius = innR;

			// bound is the square around the current inner circle. It starts at the hole and grows
			// by gap on each side after each series.
			RectangleF bound = RectangleF.Empty;
			bound.X = (float)(dbCX - dbCRadius);
			bound.Y = (float)(dbCY - dbCRadius);
			bound.Width = (float)(2 * dbCRadius);
			bound.Height = (float)(2 * dbCRadius);
			ArrayList listChartPoints = new ArrayList();
			ArrayList listGraphicPath = new ArrayList();

			// Anti-aliasing is switched on for fills and borders; the saved state is restored once
			// all borders are painted.
			GraphicsState aState = g.Save();
            g.SetSmoothingMode(SmoothingMode.AntiAlias, true);
            for (int index = 0; index < list.Count; index++)
			{

                SeriesRender2007 sr = (SeriesRender2007)list[index];
				double sweepAngle;
				double startAngle;
				double valuesOfPoints = 0;
				ChartPointCollectionRender2007 points = sr.PointsInternal;
				for (int i = 0; i < points.Count; i++)
				{
					valuesOfPoints += Math.Abs(points[i].YValue);
				}

				startAngle = startAg - 90f;
				sweepAngle = 0;

                for (int i = 0; i < points.Count; i++)
				{
					ChartPointRender2007 point = points.getInternalChartPoint(i);

					sweepAngle = GetSweepAngle(points[i].YValue, valuesOfPoints);
					// A zero sweep becomes 0.001 so that every point still yields a closed path
					// with an arc.
					if (sweepAngle == 0)
					{
						sweepAngle = 0.001; 
					}

					// On the outermost ring each point gets its own centre shifted by its
					// explosion, and bound is re-centred to match.
					if (index == list.Count - 1)
					{
						double radian1 = (360 - startAngle - sweepAngle / 2.0) * Math.PI / 180.0; ;

						double dbR1 = dbR * point.Explosion / 100.0;
						double dbCX1 = dbR1 * Math.Cos(radian1);
						double dbCY1 = dbR1 * Math.Sin(radian1);

						dbCX = rect.X + rect.Width / 2.0 + dbCX1;
						dbCY = rect.Y + rect.Height / 2.0 - dbCY1;
						bound.X = (float)(dbCX - dbCRadius);
						bound.Y = (float)(dbCY - dbCRadius);
						bound.Width = (float)(2 * dbCRadius);
						bound.Height = (float)(2 * dbCRadius);
					}

					// The segment is built as: inner arc clockwise, a radial line at the end angle
					// from inner to outer circle, the outer arc back with negative sweep, and a
					// radial line at the start angle back to the inner circle.
					GraphicsPath temp1 = new GraphicsPath();
					RectangleF temp = new RectangleF(bound.X, bound.Y, bound.Width, bound.Height);
					temp1.AddArc(temp, (float)startAngle, (float)sweepAngle);

					// The end angle is converted to a counter-clockwise math angle for cos/sin,
					// with y subtracted from the centre.
					double radian = (360 - sweepAngle - startAngle) * Math.PI / 180.0; ;
					//add for arc
					double cx = dbCRadius * Math.Cos(radian);
					double cy = dbCRadius * Math.Sin(radian);

					cx = dbCX + cx;
					cy = dbCY - cy;
					PointF pt1 = new PointF((float)cx, (float)cy);

					cx = (dbCRadius + gap) * Math.Cos(radian);
					cy = (dbCRadius + gap) * Math.Sin(radian);

					cx = dbCX + cx;
					cy = dbCY - cy;
					PointF pt2 = new PointF((float)cx, (float)cy);

					temp1.AddLine(pt1, pt2);

					// rectf is bound grown by gap on every side, i.e. the square around this
					// band's outer circle.
					RectangleF rectf = UtilDrawing.DeepClone(bound);
					rectf.X = rectf.X - (float)gap;
					rectf.Y = rectf.Y - (float)gap;
					rectf.Width = rectf.Width + 2f * (float)(gap);
					rectf.Height = rectf.Height + 2f * (float)(gap);

					temp1.AddArc(rectf, (float)(startAngle + sweepAngle), (float)-sweepAngle);

					radian = (360 - startAngle) * Math.PI / 180.0; ;

					//add for arc
					cx = dbCRadius * Math.Cos(radian);
					cy = dbCRadius * Math.Sin(radian);

					cx = dbCX + cx;
					cy = dbCY - cy;
					PointF pt3 = new PointF((float)cx, (float)cy);//left arc pt

					cx = (dbCRadius + gap) * Math.Cos(radian);
					cy = (dbCRadius + gap) * Math.Sin(radian);

					cx = dbCX + cx;
					cy = dbCY - cy;
					PointF pt4 = new PointF((float)cx, (float)cy);

					temp1.AddLine(pt4, pt3);
					temp1.CloseFigure();
					// Zero-value points get no fill, but they keep their path and still get a
					// border in the loop below.
					if (points[i].YValue != 0d)//if the value is 0, then we dont draw the pie
					{
						//draw fill
						point.AreaInternal.Paint(temp1);
					}
					//add
					listChartPoints.Add(point);
					listGraphicPath.Add(temp1);
					// PositionRect holds the centre in X/Y and the outer radius in Width/Height.
					// InnerR is the inner radius, and the angles are in GDI+ degrees.
					point.PositionRect = new RectangleF(rectf.X + rectf.Width / 2.0f, rectf.Y + rectf.Height / 2.0f, rectf.Width / 2.0f, rectf.Height / 2.0f);
					point.InnerR = temp.Width / 2;
					point.StartAngle = (float)startAngle;
					point.EndAngle = (float)(startAngle + sweepAngle);

					startAngle += sweepAngle;
				}
				// Moves to the next band outward for the next series.
				dbCRadius += gap;
				bound.X -= (float)(gap);
				bound.Y -= (float)(gap);
				bound.Width = bound.Width + 2f * (float)(gap);
				bound.Height = bound.Height + 2f * (float)(gap);
			}

			// Borders are painted only after all fills, so no later fill covers an earlier border.
			for (int i = 0; i < listChartPoints.Count; i++)
			{
				ChartPointRender2007 para1 = (ChartPointRender2007)listChartPoints[i];
				GraphicsPath para2 = (GraphicsPath)listGraphicPath[i];
				
				//border
				para1.BorderInternal.Paint(para2);
			}

            //re-set smoothin mode
            g.Restore(aState);


            // The paths are used for the label/segment intersection tests and disposed right
            // after; nothing later reads listGraphicPath.
            CalculateDoughnutDataLabel(g, chart, rect, list, listGraphicPath);
            foreach (GraphicsPath path in listGraphicPath)
                path.Dispose();
			// Overlap handling covers only the outermost series, the one whose labels can sit
			// outside the ring.
			SeriesRender2007 seriesR = (SeriesRender2007)list[list.Count - 1];

			// Counting stops at three; the resolution below runs only when more than two labels
			// are OutsideEnd.
			int cntOutside = 0;
			for (int i = 0; i < seriesR.PointsInternal.Count; i++)
			{
				ChartPointRender2007 temPP = seriesR.PointsInternal.getInternalChartPoint(i);
				if ((temPP.DataLabels.LabelPosition == LabelPositionTypeChart.OutsideEnd) && (++cntOutside > 2))
				{
					break;
				}
			}

			if (cntOutside > 2)
			{
				// Each group is a list of point indices whose labels cross. Groups are walked
				// backwards so RemoveAt(i) does not skip one. Within a group, a pair whose angles
				// differ by more than 2° loses its first index, and j steps back to recheck the
				// new pair. For example, angles 10° and 40° leave one index, and the group is
				// dropped. Pairs involving IsNeverOverlap labels are left alone.
				ArrayList listCross = GetCrossCollections(seriesR, rect, LabelPositionTypeChart.OutsideEnd);
				for (int i = listCross.Count - 1; i >= 0; i--)
				{
					IntArrayList tmpInt = (IntArrayList)listCross[i];
					for (int j = 0; j < tmpInt.Count - 1; j++)
					{
						DataLabelsRender2007 aDLs = seriesR.PointsInternal.getInternalChartPoint(tmpInt[j]).DataLabelsInternal;
						DataLabelsRender2007 aDLe = seriesR.PointsInternal.getInternalChartPoint(tmpInt[j + 1]).DataLabelsInternal;

						if ((aDLs.IsNeverOverlap) || (aDLe.IsNeverOverlap)) continue;
						double temp1 = MathUtil.RadiansToDegrees(aDLs.Radian);
						double temp2 = MathUtil.RadiansToDegrees(aDLe.Radian);

						if (Math.Abs(temp1 - temp2) > 2)
							tmpInt.RemoveAt(j--);
					}
					if (tmpInt.Count < 2)
					{
						listCross.RemoveAt(i);
					}
				}

				// Up to ten rounds: snapshot the groups, let AdjustLeaderLine move labels and
				// record the indices it breaks, then recompute crossings without a position
				// filter. Leader lines are added for every snapshot index not in breakOpo, and the
				// loop stops once breakOpo's count equals the total number of indices still in
				// crossing groups.
				for (int cnt = 0; cnt < 10 && listCross.Count > 0; cnt++)
				{
					// The snapshot is a copy of each group, so it keeps the indices that crossed
					// before this round's adjustment.
					ArrayList bakList = new ArrayList();
					for (int i = 0; i < listCross.Count; i++)
					{
						IntArrayList si = (IntArrayList)listCross[i];
						IntArrayList oneList = new IntArrayList();
						for (int j = 0; j < si.Count; j++)
						{
							oneList.Add(si[j]);
						}
						bakList.Add(oneList);
					}
					IntArrayList breakOpo = new IntArrayList();

					AdjustLeaderLine(seriesR, listCross, rect, rect, breakOpo);
					//reGet
					listCross = GetCrossCollections(seriesR, rect);
					for (int i = 0; i < bakList.Count; i++)
					{
						SeriesRender2007 sr = seriesR;
						IntArrayList sa = (IntArrayList)bakList[i];
						for (int j = 0; j < sa.Count; j++)
						{
							bool isBreak = false;
							for (int k = 0; k < breakOpo.Count; k++)
							{
								if (sa[j] == breakOpo[k])
								{
									isBreak = true;
									break;
								}
							}
							if (!isBreak)
								AddLeaderLineForDoughnutWithOutSideEnd(sr, sa[j], dbR);
						}
					}

					int crossCollectionCount = 0;
					foreach (IntArrayList ia in listCross)
					{
						crossCollectionCount += ia.Count;
					}
					if (breakOpo.Count == crossCollectionCount) break;
				}
			}

			//set parameters for export
			for (int index = 0; index < list.Count; index++)
			{
				SeriesRender2007 sr = (SeriesRender2007)list[index];

				int seriesIndex = sr.Index;
				double sweepAngle;
				double startAngle;
				ChartPointCollectionRender2007 points = sr.PointsInternal;

				startAngle = startAg - 90f;

				double valuesOfPoints = 0d;
				for (int i = 0; i < points.Count; i++)
				{
					valuesOfPoints += Math.Abs(points[i].YValue);
				}

                dbCRadius = innR + index * gap + gap / 2d;
                for (int i = 0; i < points.Count; i++)
				{
					ChartPointRender2007 point = points.getInternalChartPoint(i);
					DataLabelsRender2007 dl = point.DataLabelsInternal;

					if (IsNAOrNotPlottedChartPoint(point))
						continue;

					if (dl.IsVisible)
					{
						// Each label entry is {series index, point index, share, label rectangle
						// fixed to the layout area, 0.0}.
						double dRat = valuesOfPoints == 0 ? 0 : points[i].YValue / valuesOfPoints;
						sweepAngle = GetSweepAngle((points[i].YValue), valuesOfPoints);
                        RectangleF labelRect = dl.TempRect;
                        chart.FixLayoutArea(ref labelRect);
                        object[] one = new object[5];
                        one[0] = seriesIndex;
                        one[1] = i;
                        one[2] = dRat;
                        one[3] = labelRect;
                        one[4] = 0d;
                        paramOfDataLabels.Add(one);
						//draw leader lines with three points. Point 1 is in the pie point. Point 2 is dl's height 
						//middle and Point 3 is in the dl's point which span is the same as point 2.
						if (sr.HasLeaderLines && !dl.LeaderLineEnd.IsEmpty)
						{
							if (!dl.LeaderLineMiddle.IsEmpty)
							{
								GraphicsPath aPath = new GraphicsPath();
								aPath.AddLine(dl.LeaderLineStart, dl.LeaderLineMiddle);
								aPath.AddLine(dl.LeaderLineMiddle, dl.LeaderLineEnd);
                                object[] one1 = new object[5];
                                one1[0] = aPath;
                                one1[1] = sr.LeaderLinesInternal;
                                paramOfLeaderlines.Add(one1);
							}
						}

						startAngle -= sweepAngle;
					}
				}
			}
		}

		/// <summary>
		/// Builds an elbow leader for an OutsideEnd label from anchors on its rectangle: l and
		/// rightp at one third of the height on the left and right edges, t and bom at one third of
		/// the width on the top and bottom edges. GetPositionOfDl sorts the start point into cases
		/// 1 to 8. Each case tries a horizontal elbow, then a vertical one. When the frame is
		/// hidden, it may fall back to a single segment into the label, inset by FrameBlank.
		/// Unknown cases leave the leader unchanged.
		/// </summary>
		private static void AddLeaderLineForDoughnutWithOutSideEnd(SeriesRender2007 aSeries, int ind, double r)
		{
			DataLabelsRender2007 dl = aSeries.PointsInternal.getInternalChartPoint(ind).DataLabelsInternal;
			if (dl.LabelPosition == LabelPositionTypeChart.OutsideEnd)
			{
				bool isFrameVisible = dl.ChartFrameInternal.BorderInternal.IsDraw();

				double left = (dl.TempRect.X);
				double top = (dl.TempRect.Y);
				dl.TempRect.X = (float)left;
				dl.TempRect.Y = (float)top;

				RectangleF rect = dl.TempRect;
				PointF l = new PointF(rect.Left, rect.Top + rect.Height / 3f);
				PointF t = new PointF(rect.Left + rect.Width / 3f, rect.Top);
				PointF rightp = new PointF(rect.Right, rect.Top + rect.Height / 3f);
				PointF bom = new PointF(rect.Left + rect.Width / 3f, rect.Bottom);

				PointF pt = dl.LeaderLineStart;
				int posOfDl = GetPositionOfDl(pt, rect);

				PointF middle = PointF.Empty;
				PointF ptn = PointF.Empty;

				// The leader length is r times leaderLineLengthRate, so it scales with the ring
				// radius.
				float leaderLength = (float)(r * leaderLineLengthRate);
				switch (posOfDl)
				{
					case 1: //right
						middle = new PointF(rightp.X + leaderLength, rightp.Y);
						dl.LeaderLineMiddle = middle;
						dl.LeaderLineEnd = rightp;
						break;
					case 2:
						middle = new PointF(rightp.X + leaderLength, rightp.Y);
						if (middle.X <= pt.X)
						{//rightToStart
							dl.LeaderLineStart = pt;
							dl.LeaderLineMiddle = middle;
							dl.LeaderLineEnd = rightp;
						}
						else
						{
							// In this fallback the start and end are swapped: the line runs from
							// the bottom anchor to the original start point.
							middle = new PointF(bom.X, bom.Y + leaderLength);
							if (middle.Y <= pt.Y)
							{//bomMiddle
								dl.LeaderLineStart = bom;
								dl.LeaderLineMiddle = middle;
								dl.LeaderLineEnd = pt;
							}
							else
							{
								// When Middle and End are the same point, the leader is a single
								// segment to a point inside the hidden frame, FrameBlank in from
								// the right edge and leaderLength below the top.
								if (!isFrameVisible && (rightp.X - FrameBlank <= pt.X))
								{//rightBom
									ptn = new PointF(rightp.X - FrameBlank, t.Y + leaderLength);
									dl.LeaderLineStart = pt;
									dl.LeaderLineMiddle = ptn;
									dl.LeaderLineEnd = ptn;
								}
							}
						}
						break;
					case 3:
						// This case ends straight at the centre of the bottom edge, moved up by
						// FrameBlank when the frame is hidden.
						ptn = new PointF(rect.X + rect.Width / 2.0f, bom.Y);
						if (!isFrameVisible)
						{
							ptn.Y -= FrameBlank;
						}
						dl.LeaderLineStart = pt;
						dl.LeaderLineMiddle = ptn;
						dl.LeaderLineEnd = ptn;
						break;
					case 4:
						middle = new PointF(l.X - leaderLength, l.Y);
						// The extra 1 pixel lets a start point just left of the elbow still take
						// the left-edge elbow.
						if (middle.X + 1f >= pt.X)
						{
							dl.LeaderLineMiddle = middle;
							dl.LeaderLineEnd = l;
						}
						else
						{
							middle = new PointF(bom.X, bom.Y + leaderLength);
							if (middle.Y <= pt.Y)
							{//bomMiddle
								dl.LeaderLineStart = bom;
								dl.LeaderLineMiddle = middle;
								dl.LeaderLineEnd = pt;
							}
							else
							{
								if (!isFrameVisible && (l.X + FrameBlank >= pt.X))
								{//leftBom
									ptn = new PointF(l.X + FrameBlank, t.Y + leaderLength);
									dl.LeaderLineStart = pt;
									dl.LeaderLineMiddle = ptn;
									dl.LeaderLineEnd = ptn;
								}
							}
						}
						break;
					case 5:
						middle = new PointF(l.X - leaderLength, l.Y);
						// This case has no fallback; if the elbow would cross the start point, the
						// leader is left as it was.
						if (middle.X >= pt.X)
						{
							dl.LeaderLineEnd = l;
							dl.LeaderLineMiddle = middle;
						}
						break;

					case 6:
						middle = new PointF(l.X - leaderLength, l.Y);
						if (middle.X >= pt.X)
						{
							dl.LeaderLineStart = l;
							dl.LeaderLineMiddle = middle;
							dl.LeaderLineEnd = pt;
						}
						else
						{
							middle = new PointF(t.X, t.Y - leaderLength);
							if (middle.Y >= pt.Y)
							{//topMiddle
								dl.LeaderLineStart = t;
								dl.LeaderLineMiddle = middle;
								dl.LeaderLineEnd = pt;
							}
							else
							{
								if (!isFrameVisible && (l.X + FrameBlank >= pt.X))
								{//leftBom
									ptn = new PointF(l.X + FrameBlank, bom.Y - leaderLength);
									dl.LeaderLineStart = pt;
									dl.LeaderLineMiddle = ptn;
									dl.LeaderLineEnd = ptn;
								}
							}
						}
						break;
					case 7:
						// This case ends straight at the centre of the top edge, with no
						// FrameBlank inset.
						ptn = new PointF(rect.X + rect.Width / 2.0f, t.Y);
						dl.LeaderLineStart = pt;
						dl.LeaderLineMiddle = ptn;
						dl.LeaderLineEnd = ptn;
						break;
					case 8:
						middle = new PointF(rightp.X + leaderLength, rightp.Y);
						if (middle.X <= pt.X)
						{//rightToStart
							dl.LeaderLineStart = rightp;
							dl.LeaderLineMiddle = middle;
							dl.LeaderLineEnd = pt;
						}
						else
						{
							middle = new PointF(t.X, t.Y - leaderLength);
							if (middle.Y >= pt.Y)
							{
								dl.LeaderLineStart = t;
								dl.LeaderLineMiddle = middle;
								dl.LeaderLineEnd = pt;
							}
							else
							{
								if (!isFrameVisible && (rightp.X - FrameBlank <= pt.X))
								{//rightBom
									ptn = new PointF(rightp.X - FrameBlank, bom.Y - leaderLength);
									dl.LeaderLineStart = pt;
									dl.LeaderLineMiddle = ptn;
									dl.LeaderLineEnd = ptn;
								}
							}
						}
						break;
					default:
						return;
				}
			}
		}

		/// <summary>
		/// For Custom labels on a series with leader lines, it marks HasDefaultLeaderline and, if
		/// no middle point exists yet, adds a horizontal elbow to the label's left or right edge
		/// middle, chosen by IsPositionToLeft.
		/// </summary>
		private static void AddLeaderForDoughnut(SeriesRender2007 aSeries, double r)
		{
			ChartPointCollectionRender2007 points = aSeries.PointsInternal;
			double leaderLength = r * leaderLineLengthRate;

			ArrayList list = new ArrayList();
			if (aSeries.HasLeaderLines)
			{
				for (int i = 0; i < points.Count; i++)
				{
					if (points[i].DataLabels.LabelPosition == LabelPositionTypeChart.Custom)
					{
						list.Add(i);
						ChartPointRender2007 point = points.getInternalChartPoint(i);
						DataLabelsRender2007 dl = point.DataLabelsInternal;
						dl.HasDefaultLeaderline = true;
						if (dl.LeaderLineMiddle.IsEmpty)
						{
							if (!dl.IsPositionToLeft)
							{
								dl.LeaderLineEnd = new PointF(dl.TempRect.X, dl.TempRect.Y + dl.TempRect.Height / 2f);
								dl.LeaderLineMiddle = new PointF(dl.TempRect.X - (float)leaderLength, dl.LeaderLineEnd.Y);
							}
							else
							{
								dl.LeaderLineEnd = new PointF(dl.TempRect.Right, dl.TempRect.Top + dl.TempRect.Height / 2f);
								dl.LeaderLineMiddle = new PointF(dl.TempRect.Right + (float)leaderLength, dl.LeaderLineEnd.Y);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Works only for pie series with a positive size and an automatic plot area. It insets 4
		/// pixels per side, then adds an inset of floor(7% of the smaller side), plus 3 when that
		/// side is under 120, if labels may fall outside. Example: 300x200 becomes 292x192, then
		/// 192 * 0.07 = 13.44 gives 13, leaving 266x166. Width and height are clamped to at least
		/// 10.
		/// </summary>
		internal static void AdjustRectByPie(ChartRender2007 chart, ref Rectangle rect, SeriesRender2007 aSeries)//Circus can't be drawn when width/height smaller than 0
		{
			if (rect.Width <= 0 || rect.Height <= 0 || !aSeries.IsPieSeries) return;
			if (chart.PlotAreaInternal.IsSizeAuto)
			{
				int blank = 4;
				rect.X += blank;
				rect.Y += blank;
				rect.Width -= 2 * blank;
				rect.Height -= 2 * blank;

				bool adjustRect = false;
				// Doughnuts reserve room whenever labels are shown; other pies only for OutsideEnd
				// or Auto positions.
				if (aSeries.Type == ChartTypeChart.Doughnut || aSeries.Type == ChartTypeChart.DoughnutExploded)
				{
					if (aSeries.IsDataLabelsShown)
					{
						adjustRect = true;
					}
				}
				else if (aSeries.IsDataLabelsShown && (aSeries.DataLabelsInternal.LabelPosition == LabelPositionTypeChart.OutsideEnd || aSeries.DataLabelsInternal.LabelPosition == LabelPositionTypeChart.Auto))
				{
					adjustRect = true;
				}

				if (adjustRect)
				{
					int fTop = rect.Width;
					if (rect.Width > rect.Height) fTop = rect.Height;

					int offset = UtilDrawing.ToFloorInt(fTop / 100.0f * 7.0f);
                    if (fTop < 120) offset += 3;
					rect.X += offset;
					rect.Y += offset;
					rect.Width -= 2 * offset;
					rect.Height -= 2 * offset;
				}

				int min = 10;
				if (rect.Width < min) rect.Width = min;
				if (rect.Height < min) rect.Height = min;
			}
		}

		/// <summary>
		/// Positions labels, adds Custom leaders, then runs the same bounded crossing loop as the
		/// doughnut path, with half the plot width as the leader radius. It returns as soon as the
		/// broken count matches the remaining crossings.
		/// </summary>
		internal static void AdjustPieRectByDataLabel(AbstractGraphics g, ChartRender2007 chart, ref Rectangle rectPlot, SeriesRender2007 aSeries)
		{
			CalculateDataLabel(g, chart, rectPlot, aSeries);

			AddLeaderForCustom(aSeries, rectPlot.Width / 2.0f);

			ArrayList listCross = GetCrossCollections(aSeries, rectPlot);

			//NOTE: when one point(group) have cross, we only make other point with offset bigger than 10. if the point dont meet the l2
			// condition we; then translate it's location. we dont use dl rect width to decide wheather to translate, this may result in
			// that some dls are not satisfied with l2, so we need to add leader line, and it will correspond with l7 to move. then there
			// will be big strip between the translated dl. Finally it may be translated many times, then the dls will be divided into 
			// two group, because they are above and under the leader line.
			for (int j = 0; j < 10 && listCross.Count > 0; j++)
			{
				AddDefaultLeaderLine(aSeries, rectPlot.Width / 2.0f, listCross);
				ArrayList bakList = new ArrayList();
				for (int i = 0; i < listCross.Count; i++)
				{
					IntArrayList si = (IntArrayList)listCross[i];
					IntArrayList oneList = new IntArrayList();
					for (int k = 0; k < si.Count; k++)
					{
						oneList.Add(si[k]);
					}
					bakList.Add(oneList);
				}
				IntArrayList breakOpo = new IntArrayList();

				AdjustLeaderLine(aSeries, listCross, rectPlot, rectPlot, breakOpo);

				//reCross
				AddLeaderLine(aSeries, (rectPlot.Width) / 2, bakList, breakOpo);
				listCross = GetCrossCollections(aSeries, rectPlot);

				int crossCollectionCount = 0;
				foreach (IntArrayList ia in listCross)
				{
                    crossCollectionCount += ia.Count;
				}
				if (breakOpo.Count == crossCollectionCount) return;
			}
		}

		internal static float CalculateOffset(Rectangle rectPlot, SeriesRender2007 aSeries)
		{
			return CalculateOffset(UtilDrawing.ToRectangleF(rectPlot), aSeries);
		}

		/// <summary>
		/// Accumulates, through GetOverstep into result (starting at 0), how far InsideEnd or
		/// OutsideEnd label rectangles reach past the plot rectangle. Labels in any Auto crossing
		/// group are skipped; membership is found by a linear search of every group.
		/// </summary>
		internal static float CalculateOffset(RectangleF rectPlot, SeriesRender2007 aSeries)
		{
			ArrayList listCross = GetCrossCollections(aSeries, rectPlot, LabelPositionTypeChart.Auto);
			float result = 0;
			for (int i = 0; i < aSeries.PointsInternal.Count; i++)
			{
				bool findIt = false;
				for (int j = 0; j < listCross.Count; j++)
				{
					IntArrayList temp = (IntArrayList)listCross[j];
					for (int k = 0; k < temp.Count; k++)
					{
						if (temp[k] == i)
						{
							findIt = true;
							break;
						}
					}

					if (findIt)
					{
						break;
					}
				}

				if (!findIt)
				{
					ChartPointRender2007 point = aSeries.PointsInternal.getInternalChartPoint(i);
					DataLabelsRender2007 dl = point.DataLabelsInternal;

					if (dl.LabelPosition == LabelPositionTypeChart.InsideEnd ||
						dl.LabelPosition == LabelPositionTypeChart.OutsideEnd)
						GetOverstep(rectPlot, dl.TempRect, ref result);
				}
			}
			return result;
		}

        /// <summary>
        /// calculate the position of the dataLable
        /// </summary>
        internal static void CalculateDataLabel(AbstractGraphics g, ChartRender2007 chart, Rectangle rect, SeriesRender2007 aSeries)
        {
            // Converts the integer rectangle to floats and forwards to the RectangleF overload.
            RectangleF rx = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
            CalculateDataLabel(g, chart, rx, aSeries);
        }
	}
}
