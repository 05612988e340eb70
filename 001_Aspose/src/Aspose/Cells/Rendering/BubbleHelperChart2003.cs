/*
 * Draws the bubbles of a bubble-chart series and widens bubble-chart axis ranges so bubbles fit
 * inside them. AdjustScales takes the X and Y spans of all points and turns a default bubble
 * radius into axis units. Where an axis bound was set automatically and a bubble edge would cross
 * it, it extends that bound by a major unit, may double the major unit and rebuild the tick list,
 * and writes the result back to the axes. Render reads those axis bounds, maps each plotted point
 * of one series to pixels and records X and Y error-bar geometry. It then draws a bubble sized
 * against the largest bubble value over all bubble series and returns one entry per drawn bubble.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using Aspose.Cells.Charts;
using Aspose.Cells.Shapes;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Rendering;



using Aspose.Cells.Rendering;
namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// Holds only static helpers; all state lives in the chart render objects passed in.
	/// </summary>
	internal struct BubbleHelperChart2003
	{
		/// <summary>
		/// categoryAxisY is the pixel row where the category axis crosses and categoryAxisCrossAt
		/// the value at that crossing; bubble heights are measured from there. Returns object[4]
		/// entries of series index, point index, pixel centre and category axis.
		/// </summary>
		internal static ArrayList Render(AbstractGraphics g, SeriesRender2003 aSeries, Rectangle rect, float categoryAxisY, double categoryAxisCrossAt, int maxPointsCount)
		{


			// The saved state is restored before returning, so the clip to rect applies only while
			// this series is drawn.
			GraphicsState gsave = g.Save();
			RectangleF oldRect = g.ClipBounds;

			g.SetClip(rect);

			ChartRender2003 aChart = aSeries.Chart;
			AxisGroupTypeChart type = aSeries.AxisGroup;

			AxisRender2003 valueAxis, categoryAxis;
			// Series on the secondary group are mapped against the second category/value axis
			// pair.
			if (type == AxisGroupTypeChart.PrimaryAxis)
			{
				categoryAxis = aChart.CategoryAxisInternal;
				valueAxis = aChart.ValueAxisInternal;
			}
			else
			{
				categoryAxis = aChart.Category2AxisInternal;
				valueAxis = aChart.Value2AxisInternal;
			}
			SeriesCollectionRender2003 nSeries = aChart.NSeriesInternal;
			int nSeriesCount = nSeries.Count;

			// For logarithmic axes the bounds and crossing value are taken in log space before the
			// linear mapping below.
			double ymin = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
			double ymax = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
			categoryAxisCrossAt = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt;
			double xmin = categoryAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxis.MinValue) : categoryAxis.MinValue;
			double xmax = categoryAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxis.MaxValue) : categoryAxis.MaxValue;
			double xUnit = categoryAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxis.MajorUnit) : categoryAxis.MajorUnit;

			ArrayList allPoints = new ArrayList();

			// Despite its name this is pixels per X unit: width 400 with xmin 0 and xmax 10 gives
			// 40.
			double yUnit = (double)rect.Width / (xmax - xmin);

			// Taken over every bubble series so that bubble sizes stay comparable between series.
			double maxBubbleSize = GetMaxBubbleSize(nSeries);
			int seriesIndex = aSeries.Index;

			ArrayList emptyPoints = new ArrayList();
			ChartPointCollectionRender2003 pts = aSeries.PointsInternal;


			// Runs to maxPointsCount rather than this series' own count; missing indices come back
			// as null and are skipped.
			for (int j = 0; j < maxPointsCount; j++)
			{
				ChartPointRender2003 point = pts.getInternalChartPoint(j);

				if (null == point || point.NotPlotted)
				{
					emptyPoints.Add(null);
					continue;
				}

				if (point.XNotPlotted)
					continue;

				// Points outside either axis range are skipped entirely, not clipped.
				if (point.YValue > ymax || point.YValue < ymin)
					continue;

				if (point.XValue > xmax || point.XValue < xmin)
					continue;


				// With XValue 2.5, xmin 0 and 40 px per unit the offset is 100; with rect.X 50 the
				// centre lands at 150, or at 50+400-100=350 when the axis is reversed.
				double xStep = (float)yUnit * (point.XValue - xmin);
				if (categoryAxis.IsPlotOrderReversed)
					xStep = rect.X + rect.Width - xStep;
				else xStep = rect.X + xStep;


				double pointy = categoryAxisY;
				double yValue = point.YValue;
				// Pixel distance from the category axis: YValue 30, crossing 0, range 0..100 and
				// height 200 give 60, so the centre sits 60 px above categoryAxisY, or below it
				// when the value axis is reversed.
				double pointStep = (yValue - categoryAxisCrossAt) / (ymax - ymin) * rect.Height;

				ErrorBarRender2003 xerrorBar = aSeries.XErrorBarInternal;
				PointF pt = new PointF((float)xStep, categoryAxisY);
				double minusValue = 0;
				double plusValue = 0;
				float errorBarLength1 = 0;
				float errorBarLength2 = 0;

				// Minus and plus amounts are in X units; Percent takes them from this point's
				// XValue, and Custom reads the j-th entries, using 0 when a list is shorter.
				if (null != xerrorBar)
				{
					switch (xerrorBar.Type)
					{
						case ErrorBarTypeChart.FixedValue:
							minusValue = xerrorBar.Amount; plusValue = minusValue;
							break;
						case ErrorBarTypeChart.Percent:
							minusValue = xerrorBar.Amount * point.XValue / 100; plusValue = minusValue;
							break;

						case ErrorBarTypeChart.Custom:
							double doubleValue = (xerrorBar.MinusValue.Count > j) ? xerrorBar.ConvertObjectToDouble(xerrorBar.MinusValue[j]) : 0;
							minusValue = doubleValue;
							doubleValue = (xerrorBar.PlusValue.Count > j) ? xerrorBar.ConvertObjectToDouble(xerrorBar.PlusValue[j]) : 0;
							plusValue = doubleValue;
							break;

						default:
							break;
					}
					// Converted to pixels with the same X scale used for the bubble centre.
					errorBarLength1 = (float)(minusValue / (xmax - xmin) * rect.Width);
					errorBarLength2 = (float)(plusValue / (xmax - xmin) * rect.Width);

					// pt is moved to the bubble's height only inside this branch, and the Y error
					// bar below is anchored at pt.
					if (!valueAxis.IsPlotOrderReversed)
						pt.Y -= (float)pointStep;
					else pt.Y += (float)pointStep;
				}
				xerrorBar.AddErrorBarInfo(pt, errorBarLength1, errorBarLength2);

				ErrorBarRender2003 yerrorBar = aSeries.YErrorBarInternal;
				minusValue = 0;
				plusValue = 0;
				errorBarLength1 = 0;
				errorBarLength2 = 0;
				if (null != yerrorBar)
				{

					switch (yerrorBar.Type)
					{
						case ErrorBarTypeChart.FixedValue:
							minusValue = yerrorBar.Amount; plusValue = minusValue;
							break;
						case ErrorBarTypeChart.Percent:
							minusValue = yerrorBar.Amount * point.YValue / 100; plusValue = minusValue;
							break;

						case ErrorBarTypeChart.Custom:
							double doubleValue = (yerrorBar.MinusValue.Count > (int)j) ? yerrorBar.ConvertObjectToDouble(yerrorBar.MinusValue[(int)j]) : 0;
							minusValue = doubleValue;
							doubleValue = (yerrorBar.PlusValue.Count > (int)j) ? yerrorBar.ConvertObjectToDouble(yerrorBar.PlusValue[(int)j]) : 0;
							plusValue = doubleValue;
							break;


						default:
							break;
					}
					// Y amounts are scaled by the value-axis span and plot height, mirroring the X
					// case.
					errorBarLength1 = (float)minusValue / (float)(ymax - ymin) * rect.Height;
					errorBarLength2 = (float)plusValue / (float)(ymax - ymin) * rect.Height;

				}
				yerrorBar.AddErrorBarInfo(pt, errorBarLength1, errorBarLength2);

				// Applies the same pixel offset as pt to get the bubble centre.
				if (!valueAxis.IsPlotOrderReversed)
					pointy -= pointStep;
				else pointy += pointStep;

				PointF pos = new PointF((float)xStep, (float)pointy);

				float bubbleSize = 0;
				// The largest bubble gets a radius of one eighth of the shorter side of rect; only
				// bubbles actually drawn get their pixel diameter stored and an entry returned.
				if (DrawBubble(g, pos, aSeries, point, maxBubbleSize, (int)GetDefaultRadius(rect), ref bubbleSize))
				{
					point.BubbleSizePixel = bubbleSize;
					allPoints.Add(new object[4] { seriesIndex, j, pos, categoryAxis });
				}
			}

			g.Restore(gsave);

			return allPoints;
		}

		/// <summary>
		/// Returns false and draws nothing when the size is zero, or negative while negatives are
		/// hidden. maxBubble_R is the radius given to a bubble whose value equals maxBubbleSize,
		/// before BubbleScale.
		/// </summary>
		private static bool DrawBubble(AbstractGraphics g, PointF point, SeriesRender2003 series, ChartPointRender2003 chartPoint, double maxBubbleSize, int maxBubble_R, ref float bubbleSize)
		{

			double r;
			double bubbleSizeValue = chartPoint.BubbleSizeValue;

			float bubbleScale = ((float)series.BubbleScale) / 100;

			BubbleSizeRepresentsTypeChart sizeRepresent = series.SizeRepresents;

			bool showNegativeBubbles = series.ShowNegativeBubbles;

			if (bubbleSizeValue == 0)
				return false;
			if (showNegativeBubbles)
				bubbleSizeValue = Math.Abs(bubbleSizeValue);
			else
			{
				if (bubbleSizeValue < 0)
					return false;
			}

			double ry2Pixel = 0;
			// Area mode makes r = maxR*sqrt(v/max): maxR 25, max 100, v 25 gives ry2Pixel 6.25π
			// and r 12.5. Width mode makes r proportional to v, giving 6.25 for the same input.
			if (sizeRepresent == BubbleSizeRepresentsTypeChart.SizeIsArea)
			{
				ry2Pixel = Math.PI * Math.Pow(maxBubble_R, 2) / maxBubbleSize;
				r = Math.Sqrt(bubbleSizeValue * ry2Pixel / Math.PI);
			}
			else
			{
				ry2Pixel = 2 * maxBubble_R / maxBubbleSize;
				r = bubbleSizeValue * ry2Pixel / 2;

			}
			// BubbleScale is a percentage, so 50 halves the radius in either mode.
			r *= bubbleScale;

			RectangleF rect = new RectangleF(point.X - (float)r, point.Y - (float)r, (float)(2 * r), (float)(2 * r));
			// PositionRect holds the centre and the radius, not a bounding box.
			chartPoint.PositionRect = new RectangleF(point.X, point.Y, (float)r, (float)r);

			#region 获取填充色
			if (chartPoint.AreaInternal.Formatting != FormattingType.None)
			{
				Brush m_Brush;
				// Tests the original signed value, so a negative bubble drawn by its absolute size
				// gets a white fill instead of its area brush.
				if (chartPoint.BubbleSizeValue > 0.0)
					using (m_Brush = AreaHelperChart2003.GetAreaBrush(chartPoint.AreaInternal, rect))
					{
						g.FillEllipse(m_Brush, rect);
					}
				else
				{
					using (m_Brush = new SolidBrush(Color.White))
					{
						g.FillEllipse(m_Brush, rect);
					}
				}

			}
			#endregion

			// The outline is drawn even when the fill is skipped because the area has no
			// formatting.
			using (GarmenixPen m_Pen = LineHelperChart2003.GetLinePen(chartPoint.BorderInternal))
			{
				g.DrawEllipse(m_Pen, rect);
			}

			// Reports the diameter in pixels.
			bubbleSize = rect.Width;
			return true;
		}

		/// <summary>
		/// Only Bubble and Bubble3D series count. Negative sizes count by absolute value when that
		/// series shows negatives; otherwise they never beat the starting 0. Returns 0 when no
		/// point has a positive size.
		/// </summary>
		private static double GetMaxBubbleSize(SeriesCollectionRender2003 nSeries)
		{
			double maxBubbleSize = 0;
			for (int k = 0; k < nSeries.Count; k++)
			{
				SeriesRender2003 series = nSeries.GetInternalSeries(k);

				bool showNegativeBubbles = series.ShowNegativeBubbles;

				if (series.Type != ChartTypeChart.Bubble && series.Type != ChartTypeChart.Bubble3D)
					continue;

				ChartPointCollectionRender2003 points = series.PointsInternal;
				for (int j = 0; j < points.Count; j++)
				{
					ChartPointRender2003 point = points.getInternalChartPoint(j);

					if (null == point || point.NotPlotted)
						continue;

					double bubbleSizeValue = point.BubbleSizeValue;

					if (showNegativeBubbles)
						bubbleSizeValue = Math.Abs(bubbleSizeValue);

					if (maxBubbleSize < bubbleSizeValue)
						maxBubbleSize = bubbleSizeValue;

				}
			}
			return maxBubbleSize;
		}

		internal static float GetDefaultRadius(Rectangle plotArea)
		{
			RectangleF f = new RectangleF(plotArea.X, plotArea.Y, plotArea.Width, plotArea.Height);
			return GetDefaultRadius(f);
		}

		/// <summary>
		/// One eighth of the shorter side: a 400x200 area gives 25.
		/// </summary>
		internal static float GetDefaultRadius(RectangleF plotArea)
		{
			float temp = plotArea.Width > plotArea.Height ? plotArea.Height : plotArea.Width;

			return temp / 8;
		}

		/// <summary>
		/// Reads the primary axes of the first series' chart. The flags say which axis settings
		/// were automatic, and only those are changed. Render later reads the MinValue and MaxValue
		/// written here.
		/// </summary>
		internal static void AdjustScales(AbstractGraphics g, SeriesCollectionRender2003 nSeries, Rectangle plotArea, int maxPointsCount, bool xIsAutoMajorUnitOriginal, bool xIsAutoMinorUnitOriginal, bool xIsAutoMaximumOriginal, bool xIsAutoMinimumOriginal, bool yIsAutoMajorUnitOriginal, bool yIsAutoMinorUnitOriginal, bool yIsAutoMaximumOriginal, bool yIsAutoMinimumOriginal)
		{
			ChartRender2003 chart = nSeries.GetInternalSeries(0).Chart;
			AxisRender2003 vAxis, cAxis = chart.CategoryAxisInternal;
			vAxis = chart.ValueAxisInternal;

			double ymin = vAxis.IsLogarithmic ? UtilDrawing.GetLogValue(vAxis.MinValue) : vAxis.MinValue;
			double ymax = vAxis.IsLogarithmic ? UtilDrawing.GetLogValue(vAxis.MaxValue) : vAxis.MaxValue;
			double yMajorUnit = vAxis.IsLogarithmic ? UtilDrawing.GetLogValue(vAxis.MajorUnit) : vAxis.MajorUnit;
			double xmin = cAxis.IsLogarithmic ? UtilDrawing.GetLogValue(cAxis.MinValue) : cAxis.MinValue;
			double xmax = cAxis.IsLogarithmic ? UtilDrawing.GetLogValue(cAxis.MaxValue) : cAxis.MaxValue;
			double xMajorUnit = cAxis.IsLogarithmic ? UtilDrawing.GetLogValue(cAxis.MajorUnit) : cAxis.MajorUnit;

			// Half-span seeds are kept only when no point supplies a value.
			double xMaxValue = (xmax - xmin) / 2, xMinValue = xMaxValue;
			double yMaxValue = (ymax - ymin) / 2, yMinValue = yMaxValue;
			GetMaxXYValue(nSeries, maxPointsCount, ref xMaxValue, ref xMinValue, ref yMaxValue, ref yMinValue);

			double defaultRadius = GetDefaultRadius(plotArea);

			// The first series' BubbleScale shrinks the radius, which is then converted to axis
			// units: 25 px over span 10 and width 400 gives 0.625 X units.
			float bubbleScale = ((float)nSeries.GetInternalSeries(0).BubbleScale) / 100;
			defaultRadius *= bubbleScale;
			double defaultRadiusX = defaultRadius * (xmax - xmin) / (double)plotArea.Width;
			double defaultRadiusY = defaultRadius * (ymax - ymin) / (double)plotArea.Height;

			if (!vAxis.IsLogarithmic)
			{
				// Tick lists run from the top value first to the bottom value last, so a new
				// minimum is appended and a new maximum inserted at index 0.
				ArrayList scales = vAxis.Scales;
				bool scalesNeedToUpdate = false;

				// When the lowest bubble edge reaches ymin, the bottom drops by one major unit;
				// the radius in units is recomputed because the span grew.
				if (yIsAutoMinimumOriginal && yMinValue - defaultRadiusY <= ymin)
				{
					ymin = UtilDrawing.Reduce2Double(ymin, yMajorUnit);
					scales.Add(ymin);
					defaultRadiusY = defaultRadius * (ymax - ymin) / plotArea.Height;
					scalesNeedToUpdate = true;
				}
				if (yIsAutoMaximumOriginal && yMaxValue + defaultRadiusY >= ymax)
				{
					ymax = UtilDrawing.Add2Double(ymax, yMajorUnit);
					scales.Insert(0, ymax);
					defaultRadiusY = defaultRadius * (ymax - ymin) / plotArea.Height;
					scalesNeedToUpdate = true;
				}

				#region 此段保证在y数字轴少与11个时不会出现数字不完全显示的情况
				// With more than 11 ticks and a bubble edge within 35% of a major unit of an end
				// tick, the major unit is doubled and the ticks rebuilt between the old end
				// values.
				if (yIsAutoMajorUnitOriginal && vAxis.Scales.Count > 11)
				{
					double restrictedDistance = yMajorUnit * 0.35;
					if ((yMinValue - defaultRadiusY - (double)scales[scales.Count - 1] < restrictedDistance) || ((double)scales[0] - (yMaxValue + defaultRadiusY) < restrictedDistance))
					{
						scalesNeedToUpdate = true;
						yMajorUnit *= 2;

						// Here min holds the top tick and max the bottom tick, matching the list
						// order.
						double min = (double)scales[0];
						double max = (double)scales[scales.Count - 1];
						double interval = yMajorUnit;
						int decuple = UtilDrawing.GetDecuple(interval);
						scales.Clear();
						// Direction 1 steps down from the top, 2 steps up from the bottom and then
						// reverses, and 3 builds up from zero, reverses, then continues down from
						// zero.
						int direction = GetDirection(yIsAutoMaximumOriginal, yIsAutoMinimumOriginal, min, max);
						if (direction == 1)
						{
							// The loop continues while inside the range or within one interval of
							// its end, so the last tick can go one step past the old end to cover
							// it.
							for (double i = min; i > max || (UtilDrawing.Reduce2Double(max, i) < interval); )
							{

								i = UtilDrawing.MathRound(i, decuple);
								scales.Add(i);
								i -= interval;
							}
						}
						else if (direction == 2)
						{
							for (double i = max; i <= min || (UtilDrawing.Reduce2Double(i, min) < interval); )
							{

								i = UtilDrawing.MathRound(i, decuple);
								scales.Add(i);
								i += interval;

							}
							scales.Reverse();
						}
						else
						{
							for (double i = 0; i <= min || (UtilDrawing.Reduce2Double(i, min) < interval); )
							{

								i = UtilDrawing.MathRound(i, decuple);
								scales.Add(i);
								i += interval;
							}
							scales.Reverse();
							for (double i = 0; i > max || (UtilDrawing.Reduce2Double(max, i) < interval); )
							{

								i = UtilDrawing.MathRound(i, decuple);
								scales.Add(i);
								i -= interval;
							}
						}
					}
				}
				#endregion

				// Bounds are written only when at least two ticks remain, taking the first and
				// last ticks; the minor unit becomes one fifth of the major unit. Label sizes are
				// then measured again since the tick text may have changed.
				if (scalesNeedToUpdate)
				{
					if (scales.Count >= 2)
					{
						if (yIsAutoMaximumOriginal)
						{
							vAxis.MaxValue = (double)scales[0];

						}
						if (yIsAutoMinimumOriginal)
						{
							vAxis.MinValue = (double)scales[scales.Count - 1];

						}
						if (yIsAutoMajorUnitOriginal) vAxis.MajorUnit = yMajorUnit;
						if (yIsAutoMinorUnitOriginal) vAxis.MinorUnit = yMajorUnit / 5;
					}
					AxisHelperChart2003.GetValueAxisLabelSize(g, vAxis, nSeries.GetInternalSeries(0), false);

				}

			}

			// The X axis gets the same edge checks as Y plus a fill-ratio test on each side.
			if (!cAxis.IsLogarithmic)
			{
				ArrayList scales = cAxis.Scales;
				bool scalesNeedToUpdate = false;

				if (xIsAutoMinimumOriginal && xMinValue - defaultRadiusX <= xmin)
				{
					xmin = UtilDrawing.Reduce2Double(xmin, xMajorUnit);
					scales.Add(xmin);
					defaultRadiusX = defaultRadius * (xmax - xmin) / plotArea.Width;
					scalesNeedToUpdate = true;
				}
				if (xIsAutoMaximumOriginal && xMaxValue + defaultRadiusX >= xmax)
				{
					xmax = UtilDrawing.Add2Double(xmax, xMajorUnit);
					scales.Insert(0, xmax);
					defaultRadiusX = defaultRadius * (xmax - xmin) / plotArea.Width;
					scalesNeedToUpdate = true;
				}

				if (xIsAutoMinimumOriginal)
				{
					int decuple = UtilDrawing.GetDecuple(xMajorUnit);
					// Compares the total bubble extent with the distance from xmin to the right
					// bubble edge; above the fixed threshold the bubbles nearly fill the range, so
					// one more major unit is added below.
					if ((xMinValue - defaultRadiusX - (xMaxValue + defaultRadiusX)) / (xmin - (xMaxValue + defaultRadiusX)) > 0.952380952380952)
					{
						double tempmin = UtilDrawing.MathRound(xmin - xMajorUnit, decuple);
						scales.Add(tempmin);
						xmin = tempmin;
						defaultRadiusX = defaultRadius * (xmax - xmin) / plotArea.Width;
						scalesNeedToUpdate = true;
					}
				}
				if (xIsAutoMaximumOriginal)
				{
					int decuple = UtilDrawing.GetDecuple(xMajorUnit);
					// Mirror of the test above for the right side, adding a major unit at the top.
					if ((xMaxValue + defaultRadiusX - (xMinValue - defaultRadiusX)) / (xmax - (xMinValue - defaultRadiusX)) > 0.952380952380952)
					{
						double tempmax = UtilDrawing.MathRound(xmax + xMajorUnit, decuple);
						scales.Insert(0, tempmax);
						xmax = tempmax;
						defaultRadiusX = defaultRadius * (xmax - xmin) / plotArea.Width;
						scalesNeedToUpdate = true;
					}
				}

				#region 此段保证在x大件轴少与11个时不会出现数字不完全显示的情况
				// Unlike the Y axis, the rebuild here does not check the distance to the end
				// ticks; any list longer than 11 with an automatic major unit is rebuilt.
				if (xIsAutoMajorUnitOriginal && cAxis.Scales.Count > 11)
				{
					scalesNeedToUpdate = true;
					xMajorUnit *= 2;

					double min = (double)scales[0];
					double max = (double)scales[scales.Count - 1];
					double interval = xMajorUnit;
					int decuple = UtilDrawing.GetDecuple(interval);
					scales.Clear();
					int direction = GetDirection(xIsAutoMaximumOriginal, xIsAutoMinimumOriginal, min, max);
					if (direction == 1)
					{
						for (double i = min; i > max || (UtilDrawing.Reduce2Double(max, i) < interval); )
						{

							i = UtilDrawing.MathRound(i, decuple);
							scales.Add(i);
							i -= interval;
						}
					}
					else if (direction == 2)
					{
						for (double i = max; i <= min || (UtilDrawing.Reduce2Double(i, min) < interval); )
						{

							i = UtilDrawing.MathRound(i, decuple);
							scales.Add(i);
							i += interval;

						}
						scales.Reverse();
					}
					else
					{
						for (double i = 0; i <= min || (UtilDrawing.Reduce2Double(i, min) < interval); )
						{

							i = UtilDrawing.MathRound(i, decuple);
							scales.Add(i);
							i += interval;
						}
						scales.Reverse();
						for (double i = 0; i > max || (UtilDrawing.Reduce2Double(max, i) < interval); )
						{
							i = UtilDrawing.MathRound(i, decuple);
							scales.Add(i);
							i -= interval;
						}
					}
				}
				#endregion


				if (scalesNeedToUpdate)
				{
					if (scales.Count >= 2)
					{
						if (xIsAutoMaximumOriginal)
						{
							cAxis.MaxValue = (double)scales[0];

						}
						if (xIsAutoMinimumOriginal)
						{
							cAxis.MinValue = (double)scales[scales.Count - 1];

						}
						if (xIsAutoMajorUnitOriginal) cAxis.MajorUnit = xMajorUnit;
						if (xIsAutoMinorUnitOriginal) cAxis.MinorUnit = xMajorUnit / 5;
					}
					AxisHelperChart2003.GetCategoryAxisLabelSize(g, cAxis, plotArea, maxPointsCount, false, nSeries.GetInternalSeries(0));

				}


			}

		}

		/// <summary>
		/// When both bounds are automatic the result is 3, except 2 when the first value is zero
		/// and 1 when the second is zero, the later check winning if both are. Only the minimum
		/// automatic gives 1; any other case gives 2.
		/// </summary>
		private static int GetDirection(bool isAutoMaximum, bool isAutoMinimum, double minValue, double maxValue)
		{
			int iResult = 2;
			if (isAutoMaximum & isAutoMinimum)
			{
				iResult = 3;
				if (minValue == 0) { iResult = 2; }
				if (maxValue == 0) { iResult = 1; }
			}
			else if ((!isAutoMaximum) & isAutoMinimum)
			{
				iResult = 1;
			}
			else
			{
				iResult = 2;
			}
			return iResult;
		}

		/// <summary>
		/// The X range takes points whose X is plotted and the Y range points not marked
		/// NotPlotted, each with its own first-point flag, so either seed survives when no point
		/// qualifies.
		/// </summary>
		private static void GetMaxXYValue(SeriesCollectionRender2003 nSeries, int maxPointsCount, ref double xMaxValue, ref double xMinValue, ref double yMaxValue, ref double yMinValue)
		{
			bool firstPointOnX = false, firstPointOnY = false;
			for (int i = 0; i < nSeries.Count; i++)
			{
				ChartPointCollectionRender2003 points = nSeries.GetInternalSeries(i).PointsInternal;
				for (int j = 0; j < maxPointsCount; j++)
				{

					ChartPointRender2003 point = points.getInternalChartPoint(j);

					// calculate the x axis value
					if (null != point && !point.XNotPlotted)
					{

						if (!firstPointOnX)
						{

							xMaxValue = point.XValue;
							xMinValue = xMaxValue;
							firstPointOnX = true;
						}
						else
						{
							if (point.XValue > xMaxValue)
								xMaxValue = point.XValue;
							if (point.XValue < xMinValue)
								xMinValue = point.XValue;
						}
					}
					// calculate the y axis value
					if (null != point && !point.NotPlotted)
					{

						if (!firstPointOnY)
						{

							yMaxValue = point.YValue;
							yMinValue = yMaxValue;
							firstPointOnY = true;
						}
						else
						{
							if (point.YValue > yMaxValue)
								yMaxValue = point.YValue;
							if (point.YValue < yMinValue)
								yMinValue = point.YValue;
						}
					}

				}
			}
		}
	}
}
