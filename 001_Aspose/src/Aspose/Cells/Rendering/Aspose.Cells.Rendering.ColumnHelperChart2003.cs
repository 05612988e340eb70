/*
 * Draws stacked line series and 100% stacked column series for a chart renderer, and returns
 * data-label placement records for the caller to draw afterwards. The stacked-line path turns each
 * point's value plus the values of the series displayed before it into a pixel Y, measured from
 * the baseline where value zero sits. It draws the requested series' line, drop lines and markers,
 * and keeps the positioned points of the other stacked series so high-low lines and up/down bars
 * can be drawn per category in a second pass. When the category axis is a time scale, both entry
 * points hand off to date-based variants that place points by base-unit offsets from the axis
 * minimum instead of by index. Error bar geometry is handed to the series' error bar object
 * through AddErrorBarInfo rather than drawn here.
 */
using Aspose.Cells.Collections;
using System;
using System.Collections;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
	internal partial struct ColumnHelperChart2003
	{
		/// <summary>
		/// Renders aSeries as a stacked line and returns its label records, each an object array of
		/// series index, point index, PointF position and category axis. Other series of the same
		/// stacked-line types on the same axis group are positioned too, but only when up/down bars
		/// or high-low lines are on, because those connectors need every series' Y at each
		/// category. Only aSeries gets its line, drop lines, markers and labels drawn or recorded.
		/// </summary>
		internal static ArrayList RenderLineStackeds(AbstractGraphics g, SeriesRender2003 aSeries, Rectangle rect, float categoryAxisY, int maxPointsCount)
		{
			ArrayList labelInfos = new ArrayList();
			ChartRender2003 chart = aSeries.Chart;
			// Series of either type stack together; the ordered series list and each series'
			// display order are looked up with this pair.
			ChartTypeChart[] aTypes = new ChartTypeChart[2]
			{
				ChartTypeChart.LineStacked,
				ChartTypeChart.LineStackedWithDataMarkers
			};
			AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
			AxisRender2003 categoryAxis;
			AxisRender2003 valueAxis;
			if (axisGroup == AxisGroupTypeChart.PrimaryAxis)
			{
				categoryAxis = chart.CategoryAxisInternal;
				valueAxis = chart.ValueAxisInternal;
			}
			else
			{
				categoryAxis = chart.Category2AxisInternal;
				valueAxis = chart.Value2AxisInternal;
			}
			// The time-scale variant takes its point count from the category labels, so
			// maxPointsCount is not passed on.
			if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
			{
				return RenderTimeScaleLineStackeds(g, aSeries, rect, categoryAxisY);
			}
			float baseLineY = 0f;
			// Pixel Y of value zero. Example: rect.Y 10, height 200, axis -50..150 gives 150 / 200
			// * 200 = 150 below the top, so the baseline is at 160. On a reversed value axis the
			// same distance is measured up from rect.Bottom.
			baseLineY = ((!valueAxis.IsPlotOrderReversed) ? (rect.Y + (float)valueAxis.MaxValue / (float)(valueAxis.MaxValue - valueAxis.MinValue) * (float)rect.Height) : (rect.Bottom - (float)valueAxis.MaxValue / (float)(valueAxis.MaxValue - valueAxis.MinValue) * (float)rect.Height));
			SeriesCollectionRender2003 nSeriesInternal = chart.NSeriesInternal;
			int count = nSeriesInternal.Count;
			// GapWidth is a percentage, so 150 becomes 1.5; it is used here only for the up/down
			// bar width.
			float gapRatio = (float)aSeries.GapWidth / 100f;
			double minValue = valueAxis.MinValue;
			double maxValue = valueAxis.MaxValue;
			bool hasDropLines = aSeries.HasDropLines;
			LineRender dropLinesInternal = aSeries.DropLinesInternal;
			LineRender highLowLinesInternal = aSeries.HighLowLinesInternal;
			ChartFrameRender2003 upBarsInternal = aSeries.UpBarsInternal;
			ChartFrameRender2003 downBarsInternal = aSeries.DownBarsInternal;
			int categoryCount = 0;
			int pointCount = maxPointsCount;
			// For a category axis combined with scatter, the axis maximum replaces the point
			// count.
			if (categoryAxis.IsCombineScatter)
			{
				pointCount = (int)categoryAxis.MaxValue;
			}
			// Between categories, each point gets its own slot and sits at the slot's center;
			// otherwise points sit on tick marks, so 5 points span 4 intervals. A single point
			// would give 0 intervals, which is forced to 1 so the width division below stays
			// defined.
			if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
			{
				categoryCount = pointCount;
			}
			else
			{
				categoryCount = pointCount - 1;
				if (categoryCount == 0)
				{
					categoryCount = 1;
				}
			}
			// Example: rect width 400 and 4 intervals give 100 pixels per category.
			double categoryWidth = (double)rect.Width / (double)categoryCount;
			ArrayList seriesPointLists = new ArrayList();
			ArrayList markerPoints = new ArrayList();
			IList specifiedSeriesListByOrder = nSeriesInternal.GetSpecifiedSeriesListByOrder(axisGroup, aTypes);
			for (int i = 0; i < specifiedSeriesListByOrder.Count; i++)
			{
				SeriesRender2003 seriesRender = (SeriesRender2003)specifiedSeriesListByOrder[i];
				// While the chart is only being calculated, every series other than aSeries is
				// skipped.
				if (chart.IsCalculating && !seriesRender.Equals(aSeries))
				{
					continue;
				}
				if (!aSeries.HasUpDownBars && !aSeries.HasHighLowLines && !seriesRender.Equals(aSeries))
				{
					continue;
				}
				// The display order is the number of series stacked beneath this one; the first
				// that many entries of the ordered list are summed below.
				int specifiedSeriesDisplayOrder = nSeriesInternal.GetSpecifiedSeriesDisplayOrder(seriesRender, axisGroup, aTypes);
				int index = seriesRender.Index;
				ArrayList points = new ArrayList();
				IntArrayList pointIndexes = new IntArrayList();
				ChartPointCollectionRender2003 pointsInternal = seriesRender.PointsInternal;
				// A missing point adds a null placeholder so the list index still equals the point
				// index; the connector pass below reads seriesPoints[m] for category m.
				for (int j = 0; j < maxPointsCount; j++)
				{
					ChartPointRender2003 chartPoint = pointsInternal.getInternalChartPoint(j);
					if (chartPoint == null)
					{
						points.Add(null);
						pointIndexes.Add(j);
						if (seriesRender.Equals(aSeries))
						{
							markerPoints.Add(null);
						}
						continue;
					}
					// Example: categoryWidth 100 and j 2 give 201; between categories adds half a
					// slot for 251. The result is then offset from rect.X, or from the right edge
					// when the category axis is reversed.
					double x = (float)categoryWidth * (float)j + 1f;
					if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
					{
						x += (float)(categoryWidth / 2.0);
					}
					x = ((!categoryAxis.IsPlotOrderReversed) ? ((double)rect.X + x) : ((double)(rect.X + rect.Width) - x));
					// The stacked value is this point's value plus the value of every lower series
					// at the same index, missing points skipped. Both sign branches add all lower
					// values whatever their sign: lower values 3 and -1 with own value 2 give 4.
					double pointValue = chartPoint.YValue;
					double stackedValue = pointValue;
					if (pointValue >= 0.0)
					{
						for (int k = 0; k < specifiedSeriesDisplayOrder; k++)
						{
							ChartPointRender2003 lowerPoint = ((SeriesRender2003)specifiedSeriesListByOrder[k]).PointsInternal.getInternalChartPoint(j);
							if (lowerPoint != null)
							{
								double yValue = lowerPoint.YValue;
								stackedValue += yValue;
							}
						}
					}
					else
					{
						for (int l = 0; l < specifiedSeriesDisplayOrder; l++)
						{
							ChartPointRender2003 lowerPoint = ((SeriesRender2003)specifiedSeriesListByOrder[l]).PointsInternal.getInternalChartPoint(j);
							if (lowerPoint != null)
							{
								double yValue = lowerPoint.YValue;
								stackedValue += yValue;
							}
						}
					}
					// Distance in pixels from the baseline to the stacked value, taken on the
					// absolute value; the direction is applied further down. Example: stacked 50,
					// axis range 200, height 200 gives 50.
					float pointY = (float)(Math.Abs(stackedValue) / (valueAxis.MaxValue - valueAxis.MinValue) * (double)rect.Height);
					ErrorBarRender2003 yErrorBarInternal = aSeries.YErrorBarInternal;
					// Error bar geometry is worked out for every positioned series, but it is
					// registered only for aSeries's plotted points, a few lines below.
					if (yErrorBarInternal != null && yErrorBarInternal.DisplayType != ErrorBarDisplayTypeChart.None)
					{
						// The error bar starts at the baseline and is moved by pointY in the same
						// direction as the point, so it is anchored at the stacked position.
						PointF errorBarPoint = new PointF((float)x, baseLineY);
						double minusAmount = 0.0;
						double plusAmount = 0.0;
						float minusLength = 0f;
						float plusLength = 0f;
						if (yErrorBarInternal != null && !chartPoint.NotPlotted)
						{
							switch (yErrorBarInternal.Type)
							{
							case ErrorBarTypeChart.FixedValue:
								minusAmount = plusAmount = yErrorBarInternal.Amount;
								break;
							case ErrorBarTypeChart.Percent:
								// Percent is taken of the point's own value, not the stacked
								// value: Amount 10 on a value of 40 gives 4 on each side.
								minusAmount = (plusAmount = yErrorBarInternal.Amount * pointValue / 100.0);
								break;
							case ErrorBarTypeChart.Custom:
							{
								// Custom amounts come from per-point lists; an index past the end
								// of either list counts as 0.
								double customValue = (double)((yErrorBarInternal.MinusValue.Count > j) ? yErrorBarInternal.ConvertObjectToDouble(yErrorBarInternal.MinusValue[j]) : 0.0);
								minusAmount = customValue;
								customValue = ((yErrorBarInternal.PlusValue.Count > j) ? yErrorBarInternal.ConvertObjectToDouble(yErrorBarInternal.PlusValue[j]) : 0.0);
								plusAmount = customValue;
								break;
							}
							}
							// Amounts are scaled to pixels with the same range-to-height ratio as
							// pointY.
							minusLength = (float)minusAmount / (float)(valueAxis.MaxValue - valueAxis.MinValue) * (float)rect.Height;
							plusLength = (float)plusAmount / (float)(valueAxis.MaxValue - valueAxis.MinValue) * (float)rect.Height;
							if (!valueAxis.IsPlotOrderReversed)
							{
								if (stackedValue < 0.0)
								{
									errorBarPoint.Y += pointY;
								}
								else
								{
									errorBarPoint.Y -= pointY;
								}
							}
							else if (stackedValue < 0.0)
							{
								errorBarPoint.Y -= pointY;
							}
							else
							{
								errorBarPoint.Y += pointY;
							}
						}
						if (seriesRender.Equals(aSeries) && !chartPoint.NotPlotted)
						{
							yErrorBarInternal.AddErrorBarInfo(errorBarPoint, minusLength, plusLength);
						}
					}
					// On a normal axis, positive stacks go up (smaller Y) and negative ones go
					// down; a reversed axis flips this. Example: baseline 160 and pointY 50 give
					// 110 for a positive stack.
					if (!valueAxis.IsPlotOrderReversed)
					{
						if (stackedValue < 0.0)
						{
							pointY = baseLineY + pointY;
						}
						else
						{
							pointY = baseLineY - pointY;
						}
					}
					else if (stackedValue < 0.0)
					{
						pointY = baseLineY - pointY;
					}
					else
					{
						pointY = baseLineY + pointY;
					}
					PointF point = new PointF((float)x, pointY);
					points.Add(point);
					pointIndexes.Add(j);
					if (seriesRender.Equals(aSeries))
					{
						if (hasDropLines)
						{
							// The drop line runs straight from the point down or up to the
							// category axis Y.
							LineHelperChart2003.RenderLine(g, (float)x, pointY, (float)x, categoryAxisY, dropLinesInternal);
						}
						markerPoints.Add(point);
						// Labels are recorded only for plotted points that IsLineDataLabelShown
						// accepts for the axis range.
						if (!chartPoint.NotPlotted && IsLineDataLabelShown(chartPoint, maxValue, minValue))
						{
							labelInfos.Add(new object[4] { index, j, point, categoryAxis });
						}
					}
				}
				// The line is drawn once all of this series' points are known, including the null
				// gaps; the pen is disposed straight after.
				if (seriesRender.Equals(aSeries))
				{
					Aspose.Cells.Internal.Rendering.GarmenixPen linePen = LineHelperChart2003.GetLinePen(seriesRender.LineInternal);
					RenderLineByPointList(g, seriesRender, points, pointIndexes, linePen, rect);
					linePen.Dispose();
				}
				// The full point list, nulls included, is kept for the per-category connector
				// pass.
				seriesPointLists.Add(points);
			}
			// Second pass, per category: the largest and smallest pixel Y across the kept series
			// feed the high-low line, and the first and last entries feed the up/down bar.
			for (int m = 0; m < maxPointsCount; m++)
			{
				bool hasMax = false;
				bool hasMin = false;
				float maxY = 0f;
				float minY = 0f;
				float pointX = 0f;
				bool hasFirst = false;
				bool hasLast = false;
				float firstY = 0f;
				float lastY = 0f;
				for (int n = 0; n < seriesPointLists.Count; n++)
				{
					ArrayList seriesPoints = (ArrayList)seriesPointLists[n];
					SeriesRender2003 series = (SeriesRender2003)specifiedSeriesListByOrder[n];
					ChartPointRender2003 chartPoint = series.PointsInternal.getInternalChartPoint(m);
					// Points whose X or Y value is an error are left out of both the extremes and
					// the first/last choice.
					if (chartPoint != null && (chartPoint.IsXValueError || chartPoint.YValueIsErrorNA))
					{
						continue;
					}
					if (seriesPoints.Count <= m || seriesPoints[m] == null)
					{
						continue;
					}
					PointF seriesPoint = (PointF)seriesPoints[m];
					pointX = seriesPoint.X;
					// maxY holds the largest pixel Y and minY the smallest. hasMin is set only
					// once a second point is seen, so with one positioned series no high-low line
					// is drawn.
					if (!hasMax)
					{
						maxY = seriesPoint.Y;
						hasMax = true;
					}
					else
					{
						if (!hasMin)
						{
							if (maxY < seriesPoint.Y)
							{
								minY = maxY;
								maxY = seriesPoint.Y;
								hasMin = true;
							}
							else
							{
								minY = seriesPoint.Y;
								hasMin = true;
							}
						}
						else
						{
							if (maxY < seriesPoint.Y)
							{
								maxY = seriesPoint.Y;
							}
							if (minY > seriesPoint.Y)
							{
								minY = seriesPoint.Y;
							}
						}
					}
					// First and last are picked by position: the first entry, and the entry at
					// seriesPointLists.Count - 1, which counts only the positioned series. With
					// a single entry hasLast stays false and no up/down bar is drawn.
					if (n == 0)
					{
						firstY = seriesPoint.Y;
						hasFirst = true;
					}
					else if (n == seriesPointLists.Count - 1)
					{
						lastY = seriesPoint.Y;
						hasLast = true;
					}
				}
				// The same pointX is passed as both ends because the line is vertical; it is drawn
				// only when ReviseLineByPlotArea returns true for the plot area.
				if (aSeries.HasHighLowLines && hasMax && hasMin && ReviseLineByPlotArea(valueAxis.MajorTickLength, rect, ref pointX, ref maxY, ref pointX, ref minY))
				{
					LineHelperChart2003.RenderLine(g, pointX, maxY, pointX, minY, highLowLinesInternal);
				}
				if (!aSeries.HasUpDownBars || !hasFirst || !hasLast)
				{
					continue;
				}
				// Example: categoryWidth 100 and gapRatio 1.5 give 100 / 2.5 = 40 pixels,
				// truncated to an int.
				int barWidth = (int)(categoryWidth / (double)(1f + gapRatio));
				RectangleF barRect = default(RectangleF);
				// With Y growing downward, firstY <= lastY means the last series' point sits at or
				// below the first series' point on screen, which gets a down bar; equal values
				// give a zero-height down bar.
				if ((double)firstY <= (double)lastY)
				{
					barRect.Width = barWidth;
					barRect.Height = lastY - firstY;
					barRect.X = pointX - barRect.Width / 2f;
					barRect.Y = firstY;
					RenderUpDownBar(g, downBarsInternal, barRect);
				}
				else
				{
					barRect.Width = barWidth;
					barRect.Height = firstY - lastY;
					barRect.X = pointX - barRect.Width / 2f;
					barRect.Y = lastY;
					RenderUpDownBar(g, upBarsInternal, barRect);
				}
			}
			// Markers are drawn after the line, drop lines, connectors and bars, so they are
			// painted over them.
			RenderMarkerByPointList(g, aSeries, markerPoints, rect);
			return labelInfos;
		}

		/// <summary>
		/// Time-scale form of the stacked-line rendering: X comes from each category label's date
		/// as base units past the axis minimum, and loops run over the category label count. The
		/// label records have the same shape as in the index-based method.
		/// </summary>
		private static ArrayList RenderTimeScaleLineStackeds(AbstractGraphics g, SeriesRender2003 aSeries, Rectangle rect, float categoryAxisY)
		{
			ArrayList labelInfos = new ArrayList();
			ChartRender2003 chart = aSeries.Chart;
			ChartTypeChart[] aTypes = new ChartTypeChart[2]
			{
				ChartTypeChart.LineStacked,
				ChartTypeChart.LineStackedWithDataMarkers
			};
			AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
			SeriesCollectionRender2003 nSeriesInternal = chart.NSeriesInternal;
			int count = nSeriesInternal.Count;
			float gapRatio = aSeries.GapWidth / 100f;
			AxisRender2003 categoryAxis;
			AxisRender2003 valueAxis;
			ArrayList categoryValues;
			if (axisGroup == AxisGroupTypeChart.PrimaryAxis)
			{
				categoryAxis = chart.CategoryAxisInternal;
				valueAxis = chart.ValueAxisInternal;
				// Category labels are converted to integer date values, with the chart's 1904
				// setting passed along.
				categoryValues = Chart2DHelperChart2003.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, aSeries.Chart.IsDate1904);
			}
			else
			{
				categoryAxis = chart.Category2AxisInternal;
				valueAxis = chart.Value2AxisInternal;
				categoryValues = Chart2DHelperChart2003.ConvertObjectToInt(chart.NSeriesInternal.Category2LabelsInternal, aSeries.Chart.IsDate1904);
			}
			float baseLineY = 0f;
			baseLineY = ((!valueAxis.IsPlotOrderReversed) ? (rect.Y + (float)valueAxis.MaxValue / (float)(valueAxis.MaxValue - valueAxis.MinValue) * (float)rect.Height) : (rect.Bottom - (float)valueAxis.MaxValue / (float)(valueAxis.MaxValue - valueAxis.MinValue) * (float)rect.Height));
			double minValue = valueAxis.MinValue;
			double maxValue = valueAxis.MaxValue;
			bool hasDropLines = aSeries.HasDropLines;
			LineRender dropLinesInternal = aSeries.DropLinesInternal;
			LineRender highLowLinesInternal = aSeries.HighLowLinesInternal;
			ChartFrameRender2003 upBarsInternal = aSeries.UpBarsInternal;
			ChartFrameRender2003 downBarsInternal = aSeries.DownBarsInternal;
			int categoryValueCount = categoryValues.Count;
			TimeUnitChart baseUnitScale = categoryAxis.BaseUnitScale;
			// The axis bounds are truncated to whole date values for the unit counting below.
			int minDate = (int)categoryAxis.MinValue;
			int maxDate = (int)categoryAxis.MaxValue;
			int unitCount;
			// Number of base units between the axis bounds, plus one slot when points sit between
			// categories. Example: bounds 10 days apart on a day base unit give 10 units, or 11
			// between categories; a zero count on ticks is forced to 1.
			if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
			{
				unitCount = AxisHelperChart2003.GetCountOfbaseUnit(baseUnitScale, maxDate, minDate, aSeries.Chart.IsDate1904) + 1;
			}
			else
			{
				unitCount = AxisHelperChart2003.GetCountOfbaseUnit(baseUnitScale, maxDate, minDate, aSeries.Chart.IsDate1904);
				if (unitCount == 0)
				{
					unitCount = 1;
				}
			}
			double unitWidth = (double)rect.Width / (double)unitCount;
			// Overwritten at each positioned point, so the up/down bar width uses the value from
			// the last point positioned.
			float majorUnitWidth = 0f;
			ArrayList seriesPointLists = new ArrayList();
			ArrayList markerPoints = new ArrayList();
			IList specifiedSeriesListByOrder = nSeriesInternal.GetSpecifiedSeriesListByOrder(axisGroup, aTypes);
			for (int i = 0; i < specifiedSeriesListByOrder.Count; i++)
			{
				SeriesRender2003 seriesRender = (SeriesRender2003)specifiedSeriesListByOrder[i];
				if (chart.IsCalculating && !seriesRender.Equals(aSeries))
				{
					continue;
				}
				if (!aSeries.HasUpDownBars && !aSeries.HasHighLowLines && !seriesRender.Equals(aSeries))
				{
					continue;
				}
				int specifiedSeriesDisplayOrder = nSeriesInternal.GetSpecifiedSeriesDisplayOrder(seriesRender, axisGroup, aTypes);
				int index = seriesRender.Index;
				ArrayList points = new ArrayList();
				IntArrayList pointIndexes = new IntArrayList();
				for (int j = 0; j < categoryValueCount; j++)
				{
					ChartPointRender2003 chartPoint = seriesRender.PointsInternal.getInternalChartPoint(j);
					// On a reversed category axis, entries go to the front of the list, and
					// pointIndexes mirrors the same order; real points are added below through
					// ChartUtil.InsertToPointList with the same reversed flag.
					if (chartPoint == null)
					{
						if (categoryAxis.IsPlotOrderReversed)
						{
							points.Insert(0, null);
							pointIndexes.Insert(0, j);
						}
						else
						{
							points.Add(null);
							pointIndexes.Add(j);
						}
						if (seriesRender.Equals(aSeries))
						{
							markerPoints.Add(null);
						}
						continue;
					}
					// The label is parsed back to an int, passed through FormatDateTime for the
					// base unit, then counted in base units from the axis minimum. Example:
					// unitWidth 20 and 3 units give an offset of 60.
					int date = int.Parse(categoryValues[j].ToString());
					date = AxisHelperChart2003.FormatDateTime(baseUnitScale, date, aSeries.Chart.IsDate1904);
					int unitOffset = AxisHelperChart2003.GetCountOfbaseUnit(baseUnitScale, date, minDate, aSeries.Chart.IsDate1904);
					float offset = (float)((double)unitWidth * (double)unitOffset);
					// Width of the span from this date to the next major step, in base units times
					// unitWidth.
					int nextDate = AxisHelperChart2003.GetNextScale(categoryAxis.BaseUnitScale, categoryAxis.MajorUnitScale, (int)categoryAxis.MajorUnit, date, aSeries.Chart.IsDate1904);
					majorUnitWidth = (float)((double)unitWidth * (double)AxisHelperChart2003.GetCountOfbaseUnit(baseUnitScale, nextDate, date, aSeries.Chart.IsDate1904));
					if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
					{
						offset += (float)(unitWidth / 2.0);
					}
					float x = ((!categoryAxis.IsPlotOrderReversed) ? ((float)rect.X + offset) : ((float)(rect.X + rect.Width) - offset));
					double pointValue = chartPoint.YValue;
					double stackedValue = pointValue;
					if (pointValue >= 0.0)
					{
						for (int k = 0; k < specifiedSeriesDisplayOrder; k++)
						{
							ChartPointRender2003 lowerPoint = ((SeriesRender2003)specifiedSeriesListByOrder[k]).PointsInternal.getInternalChartPoint(j);
							if (lowerPoint != null)
							{
								double yValue = lowerPoint.YValue;
								stackedValue += yValue;
							}
						}
					}
					else
					{
						for (int l = 0; l < specifiedSeriesDisplayOrder; l++)
						{
							ChartPointRender2003 lowerPoint = ((SeriesRender2003)specifiedSeriesListByOrder[l]).PointsInternal.getInternalChartPoint(j);
							if (lowerPoint != null)
							{
								double yValue = lowerPoint.YValue;
								stackedValue += yValue;
							}
						}
					}
					float pointY = (float)(Math.Abs(stackedValue) / (valueAxis.MaxValue - valueAxis.MinValue) * (double)rect.Height);
					ErrorBarRender2003 yErrorBarInternal = aSeries.YErrorBarInternal;
					if (yErrorBarInternal != null && yErrorBarInternal.DisplayType != ErrorBarDisplayTypeChart.None)
					{
						PointF errorBarPoint = new PointF(x, baseLineY);
						double minusAmount = 0.0;
						double plusAmount = 0.0;
						float minusLength = 0f;
						float plusLength = 0f;
						if (yErrorBarInternal != null && !chartPoint.NotPlotted)
						{
							switch (yErrorBarInternal.Type)
							{
							case ErrorBarTypeChart.FixedValue:
								minusAmount = (plusAmount = yErrorBarInternal.Amount);
								break;
							case ErrorBarTypeChart.Percent:
								minusAmount = (plusAmount = yErrorBarInternal.Amount * pointValue / 100.0);
								break;
							case ErrorBarTypeChart.Custom:
							{
								double customValue = (double)((yErrorBarInternal.MinusValue.Count > j) ? yErrorBarInternal.ConvertObjectToDouble(yErrorBarInternal.MinusValue[j]) : 0.0);
								minusAmount = customValue;
								customValue = ((yErrorBarInternal.PlusValue.Count > j) ? yErrorBarInternal.ConvertObjectToDouble(yErrorBarInternal.PlusValue[j]) : 0.0);
								plusAmount = customValue;
								break;
							}
							}
							minusLength = (float)minusAmount / (float)(valueAxis.MaxValue - valueAxis.MinValue) * (float)rect.Height;
							plusLength = (float)plusAmount / (float)(valueAxis.MaxValue - valueAxis.MinValue) * (float)rect.Height;
							if (!valueAxis.IsPlotOrderReversed)
							{
								if (stackedValue < 0.0)
								{
									errorBarPoint.Y += pointY;
								}
								else
								{
									errorBarPoint.Y -= pointY;
								}
							}
							else if (stackedValue < 0.0)
							{
								errorBarPoint.Y -= pointY;
							}
							else
							{
								errorBarPoint.Y += pointY;
							}
						}
						if (seriesRender.Equals(aSeries) && !chartPoint.NotPlotted)
						{
							yErrorBarInternal.AddErrorBarInfo(errorBarPoint, minusLength, plusLength);
						}
					}
					if (!valueAxis.IsPlotOrderReversed)
					{
						if (stackedValue < 0.0)
						{
							pointY = baseLineY + pointY;
						}
						else
						{
							pointY = baseLineY - pointY;
						}
					}
					else if (stackedValue < 0.0)
					{
						pointY = baseLineY - pointY;
					}
					else
					{
						pointY = baseLineY + pointY;
					}
					PointF point = new PointF(x, pointY);
					ChartUtil.InsertToPointList(point, points, pointIndexes, j, categoryAxis.IsPlotOrderReversed);
					if (!seriesRender.Equals(aSeries))
					{
						continue;
					}
					if (hasDropLines)
					{
						LineHelperChart2003.RenderLine(g, x, pointY, x, categoryAxisY, dropLinesInternal);
					}
					// Unlike the index-based method, a point that is not plotted adds a null
					// marker here.
					if (!chartPoint.NotPlotted)
					{
						markerPoints.Add(point);
					}
					else
					{
						markerPoints.Add(null);
					}
					if (!chartPoint.NotPlotted && IsLineDataLabelShown(chartPoint, maxValue, minValue))
					{
						labelInfos.Add(new object[4] { index, j, point, categoryAxis });
					}
				}
				if (seriesRender.Equals(aSeries))
				{
					Aspose.Cells.Internal.Rendering.GarmenixPen linePen = LineHelperChart2003.GetLinePen(seriesRender.LineInternal);
					RenderLineByPointList(g, seriesRender, points, pointIndexes, linePen, rect);
					linePen.Dispose();
				}
				seriesPointLists.Add(points);
			}
			// Connector pass over categories, the same as in the index-based method; the bar width
			// below comes from majorUnitWidth instead of the category width.
			for (int m = 0; m < categoryValueCount; m++)
			{
				bool hasMax = false;
				bool hasMin = false;
				float maxY = 0f;
				float minY = 0f;
				float pointX = 0f;
				bool hasFirst = false;
				bool hasLast = false;
				float firstY = 0f;
				float lastY = 0f;
				for (int n = 0; n < seriesPointLists.Count; n++)
				{
					ArrayList seriesPoints = (ArrayList)seriesPointLists[n];
					SeriesRender2003 series = (SeriesRender2003)specifiedSeriesListByOrder[n];
					ChartPointRender2003 chartPoint = series.PointsInternal.getInternalChartPoint(m);
					if (chartPoint != null && (chartPoint.IsXValueError || chartPoint.YValueIsErrorNA))
					{
						continue;
					}
					if (seriesPoints.Count <= m || seriesPoints[m] == null)
					{
						continue;
					}
					PointF seriesPoint = (PointF)seriesPoints[m];
					pointX = seriesPoint.X;
					if (!hasMax)
					{
						maxY = seriesPoint.Y;
						hasMax = true;
					}
					else
					{
						if (!hasMin)
						{
							if (maxY < seriesPoint.Y)
							{
								minY = maxY;
								maxY = seriesPoint.Y;
								hasMin = true;
							}
							else
							{
								minY = seriesPoint.Y;
								hasMin = true;
							}
						}
						else
						{
							if (maxY < seriesPoint.Y)
							{
								maxY = seriesPoint.Y;
							}
							if (minY > seriesPoint.Y)
							{
								minY = seriesPoint.Y;
							}
						}
					}
					if (n == 0)
					{
						firstY = seriesPoint.Y;
						hasFirst = true;
					}
					else if (n == seriesPointLists.Count - 1)
					{
						lastY = seriesPoint.Y;
						hasLast = true;
					}
				}
				if (aSeries.HasHighLowLines && hasMax && hasMin && ReviseLineByPlotArea(valueAxis.MajorTickLength, rect, ref pointX, ref maxY, ref pointX, ref minY))
				{
					LineHelperChart2003.RenderLine(g, pointX, maxY, pointX, minY, highLowLinesInternal);
				}
				if (!aSeries.HasUpDownBars || !hasFirst || !hasLast)
				{
					continue;
				}
				// Example: majorUnitWidth 60 and gapRatio 0.5 give 40 pixels.
				int barWidth = (int)(majorUnitWidth / (1f + gapRatio));
				RectangleF barRect = default(RectangleF);
				if ((double)firstY <= (double)lastY)
				{
					barRect.Width = barWidth;
					barRect.Height = lastY - firstY;
					barRect.X = pointX - barRect.Width / 2f;
					barRect.Y = firstY;
					RenderUpDownBar(g, downBarsInternal, barRect);
				}
				else
				{
					barRect.Width = barWidth;
					barRect.Height = firstY - lastY;
					barRect.X = pointX - barRect.Width / 2f;
					barRect.Y = lastY;
					RenderUpDownBar(g, upBarsInternal, barRect);
				}
			}
			RenderMarkerByPointList(g, aSeries, markerPoints, rect);
			return labelInfos;
		}

		/// <summary>
		/// Renders one series of a 100% stacked column chart. Each column's height is the point's
		/// share of the category's total absolute value, and the column sits on top of the
		/// same-sign shares of the series below it. Returns label records of series index, point
		/// index, clipped column rectangle, category axis and a center-placement flag.
		/// </summary>
		internal static ArrayList RenderColumnStacked100s(AbstractGraphics g, SeriesRender2003 aSeries, Rectangle rect, int maxPointsCount)
		{
			ChartRender2003 chart = aSeries.Chart;
			AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
			ChartTypeChart aType = ChartTypeChart.Column100PercentStacked;
			SeriesCollectionRender2003 nSeriesInternal = chart.NSeriesInternal;
			int count = nSeriesInternal.Count;
			int seriesCount;
			AxisRender2003 valueAxis;
			AxisRender2003 categoryAxis;
			if (axisGroup == AxisGroupTypeChart.PrimaryAxis)
			{
				categoryAxis = chart.CategoryAxisInternal;
				valueAxis = chart.ValueAxisInternal;
				// The number of series of this type on the axis group sets how many column widths
				// share one category.
				seriesCount = nSeriesInternal.GetSeriesCount(AxisGroupTypeChart.PrimaryAxis, aType);
			}
			else
			{
				categoryAxis = chart.Category2AxisInternal;
				valueAxis = chart.Value2AxisInternal;
				seriesCount = nSeriesInternal.GetSeriesCount(AxisGroupTypeChart.SecondaryAxis, aType);
			}
			if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
			{
				return RenderTimeScaleColumnStacked100s(g, aSeries, rect);
			}
			float baseLineY = 0f;
			baseLineY = ((!valueAxis.IsPlotOrderReversed) ? (rect.Y + (float)valueAxis.MaxValue / (float)(valueAxis.MaxValue - valueAxis.MinValue) * (float)rect.Height) : (rect.Bottom - (float)valueAxis.MaxValue / (float)(valueAxis.MaxValue - valueAxis.MinValue) * (float)rect.Height));
			// Overlap and GapWidth are percentages, for example 100 becomes 1.0.
			float overlapRatio = (float)aSeries.Overlap / 100f;
			float gapRatio = (float)aSeries.GapWidth / 100f;
			ArrayList labelInfos = new ArrayList();
			int categoryCount = 0;
			int pointCount = maxPointsCount;
			if (categoryAxis.IsCombineScatter)
			{
				pointCount = (int)categoryAxis.MaxValue;
			}
			if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
			{
				categoryCount = pointCount;
			}
			else
			{
				categoryCount = pointCount - 1;
				if (categoryCount == 0)
				{
					categoryCount = 1;
				}
			}
			double categoryWidth = (double)rect.Width / (double)categoryCount;
			float overlapOffset = 0f;
			IList specifiedSeriesListByOrder = nSeriesInternal.GetSpecifiedSeriesListByOrder(axisGroup, aType);
			int specifiedSeriesDisplayOrder = nSeriesInternal.GetSpecifiedSeriesDisplayOrder(aSeries, axisGroup, aType);
			// aSeries is not among the 100% stacked series of its axis group, so an empty list is
			// returned.
			if (specifiedSeriesDisplayOrder == -1)
			{
				return labelInfos;
			}
			int index = aSeries.Index;
			ChartPointCollectionRender2003 pointsInternal = aSeries.PointsInternal;
			ArrayList seriesLinePoints = new ArrayList();
			// Loops over aSeries's own points, not maxPointsCount.
			for (int i = 0; i < pointsInternal.Count; i++)
			{
				ChartPointRender2003 chartPoint = pointsInternal.getInternalChartPoint(i);
				// Example: category width 100 with 3 series, overlap 1.0 and gap 1.5 gives 100 /
				// (3 - 2 + 1.5) = 40; with overlap 0 it gives 100 / 4.5, about 22.2.
				float columnWidth = (float)categoryWidth / ((float)seriesCount - overlapRatio * (float)(seriesCount - 1) + gapRatio);
				float overlapWidth = columnWidth * overlapRatio;
				float gapWidth = columnWidth * gapRatio;
				// Each series shifts right by its display order times the non-overlapping part of
				// a column; at full overlap every series gets the same X, so the columns stack.
				overlapOffset = (float)specifiedSeriesDisplayOrder * (columnWidth - overlapWidth);
				float columnX = (float)categoryWidth * (float)i + gapWidth / 2f + overlapOffset;
				// When points sit on tick marks, the column moves left by half a category so it is
				// centered on the tick.
				if (!categoryAxis.AxisBetweenCategories && !chart.IsDataTableShown)
				{
					columnX -= (float)(categoryWidth / 2.0);
				}
				// On a reversed axis the position is measured from the right edge, and the column
				// width is subtracted so columnX stays the left edge.
				columnX = ((!categoryAxis.IsPlotOrderReversed) ? ((float)rect.X + columnX) : ((float)(rect.X + rect.Width) - columnX - columnWidth));
				ArrayList columnInfos = new ArrayList();
				double yValue = chartPoint.YValue;
				double stackedValue = yValue;
				double totalValue = 0.0;
				// Positive values stack only on positive lower values, and negatives only on
				// non-positive ones. Example: lower values 30 and -10 under an own value of 20
				// give 50.
				if (yValue >= 0.0)
				{
					for (int j = 0; j < specifiedSeriesDisplayOrder; j++)
					{
						ChartPointRender2003 lowerPoint = ((SeriesRender2003)specifiedSeriesListByOrder[j]).PointsInternal.getInternalChartPoint(i);
						if (lowerPoint != null)
						{
							double otherValue = lowerPoint.YValue;
							if (otherValue > 0.0)
							{
								stackedValue += otherValue;
							}
						}
					}
				}
				else
				{
					for (int k = 0; k < specifiedSeriesDisplayOrder; k++)
					{
						ChartPointRender2003 lowerPoint = ((SeriesRender2003)specifiedSeriesListByOrder[k]).PointsInternal.getInternalChartPoint(i);
						if (lowerPoint != null)
						{
							double otherValue = lowerPoint.YValue;
							if (otherValue <= 0.0)
							{
								stackedValue += otherValue;
							}
						}
					}
				}
				// The total is the sum of absolute values of every series in the list at this
				// index, aSeries included; a zero total skips the point entirely, including its
				// series line call.
				for (int l = 0; l < specifiedSeriesListByOrder.Count; l++)
				{
					ChartPointRender2003 otherPoint = ((SeriesRender2003)specifiedSeriesListByOrder[l]).PointsInternal.getInternalChartPoint(i);
					if (otherPoint != null)
					{
						double otherValue = otherPoint.YValue;
						totalValue += Math.Abs(otherValue);
					}
				}
				if (totalValue == 0.0)
				{
					continue;
				}
				// Height and stack top as percentages of the total, scaled by the axis range.
				// Example: value 20, stacked 50, total 80, range 100, height 200 give 25% = 50 px
				// and 62.5% = 125 px.
				float columnHeight = (float)(Math.Abs(yValue) * 100.0 / totalValue / (valueAxis.MaxValue - valueAxis.MinValue) * (double)rect.Height);
				float columnTop = (float)(Math.Abs(stackedValue) * 100.0 / totalValue / (valueAxis.MaxValue - valueAxis.MinValue) * (double)rect.Height);
				// A zero-height column is not drawn, but its label record is still added.
				bool isZeroHeight = false;
				if (columnHeight == 0f)
				{
					isZeroHeight = true;
				}
				ErrorBarRender2003 yErrorBarInternal = aSeries.YErrorBarInternal;
				if (yErrorBarInternal != null && yErrorBarInternal.DisplayType != ErrorBarDisplayTypeChart.None)
				{
					PointF errorBarPoint = new PointF(columnX + columnWidth / 2f, baseLineY);
					double minusAmount = 0.0;
					double plusAmount = 0.0;
					float minusLength = 0f;
					float plusLength = 0f;
					if (yErrorBarInternal != null)
					{
						switch (yErrorBarInternal.Type)
						{
						case ErrorBarTypeChart.FixedValue:
							minusAmount = (plusAmount = yErrorBarInternal.Amount);
							break;
						case ErrorBarTypeChart.Percent:
							minusAmount = (plusAmount = yErrorBarInternal.Amount * yValue / 100.0);
							break;
						case ErrorBarTypeChart.Custom:
						{
							double customValue = (double)((yErrorBarInternal.MinusValue.Count > i) ? yErrorBarInternal.ConvertObjectToDouble(yErrorBarInternal.MinusValue[i]) : 0.0);
							minusAmount = customValue;
							customValue = ((yErrorBarInternal.PlusValue.Count > i) ? yErrorBarInternal.ConvertObjectToDouble(yErrorBarInternal.PlusValue[i]) : 0.0);
							plusAmount = customValue;
							break;
						}
						}
						// Error amounts are turned into percentages of the total so they match the
						// column scale.
						plusAmount = plusAmount * 100.0 / totalValue;
						minusAmount = minusAmount * 100.0 / totalValue;
						minusLength = (float)minusAmount / (float)(valueAxis.MaxValue - valueAxis.MinValue) * (float)rect.Height;
						plusLength = (float)plusAmount / (float)(valueAxis.MaxValue - valueAxis.MinValue) * (float)rect.Height;
						if (!valueAxis.IsPlotOrderReversed)
						{
							if (yValue < 0.0)
							{
								errorBarPoint.Y += columnTop;
							}
							else
							{
								errorBarPoint.Y -= columnTop;
							}
						}
						else if (yValue < 0.0)
						{
							errorBarPoint.Y -= columnTop;
						}
						else
						{
							errorBarPoint.Y += columnTop;
						}
					}
					// Unlike the line methods, the error bar is registered for every point with a
					// non-zero total, including points that are not plotted.
					yErrorBarInternal.AddErrorBarInfo(errorBarPoint, minusLength, plusLength);
				}
				// Turns the stack distance into the rectangle's top. A positive column on a normal
				// axis has its top at baseline minus the stack top (250 - 125 = 125). A negative
				// one hangs below, so its top is baseline plus the stack top minus its own height.
				if (!valueAxis.IsPlotOrderReversed)
				{
					if (yValue < 0.0)
					{
						columnTop = baseLineY + columnTop - columnHeight;
					}
					else
					{
						columnTop = baseLineY - columnTop;
					}
				}
				else if (yValue < 0.0)
				{
					columnTop = baseLineY - columnTop;
				}
				else
				{
					columnTop = baseLineY + columnTop - columnHeight;
				}
				// With a visible border the height ends up unchanged after the +1 below; without
				// one it gains a pixel.
				if (chartPoint.BorderInternal.IsVisible)
				{
					columnHeight -= 1f;
				}
				RectangleF columnRect = new RectangleF(columnX, columnTop, columnWidth, columnHeight + 1f);
				// The unclipped rectangle is kept so the label decision below uses the column's
				// real middle.
				RectangleF originalRect = new RectangleF(columnRect.X, columnRect.Y, columnRect.Width, columnRect.Height);
				// Clips to the plot area vertically; the bottom allows one pixel of overhang
				// before clipping.
				if ((double)columnRect.Y < (double)rect.Y)
				{
					columnRect.Height -= (float)rect.Y - columnRect.Y;
					columnRect.Y = rect.Y;
				}
				if ((double)columnRect.Bottom > (double)rect.Bottom + 1.0)
				{
					columnRect.Height -= columnRect.Bottom - (float)rect.Bottom;
				}
				// Only columns that reach the plot area horizontally are clipped and drawn.
				if (columnRect.Right >= (float)rect.X && columnRect.Left <= (float)rect.Right)
				{
					if ((double)columnRect.X < (double)rect.X)
					{
						columnRect.Width -= (float)((double)rect.X - (double)columnRect.X);
						columnRect.X = rect.X;
					}
					else if ((double)columnRect.Right > (double)rect.Right)
					{
						columnRect.Width -= columnRect.Right - (float)rect.Right;
					}
					// The clipped width plus one must be at least a third of columnWidth minus
					// one; for a 40 px column that means at least 12 px.
					if (columnRect.Width + 1f >= (columnWidth - 1f) / 3f && columnRect.Height >= 0f)
					{
						if (!isZeroHeight)
						{
							RenderColumn(g, chartPoint, columnRect, chart.Palette(aSeries.UseExcel4Palette).GetColor(index), baseLineY, valueAxis);
						}
						// The label goes to the column's center when the unclipped middle lies
						// above the baseline, or when the value is zero on a non-reversed axis.
						bool shouldRenderDataLabelOnCenterOfPoint = ((originalRect.Y + originalRect.Height / 2f < baseLineY) || (yValue == 0.0 && !valueAxis.IsPlotOrderReversed)) ? true : false;
						if (!chartPoint.NotPlotted)
						{
							labelInfos.Add(new object[5] { index, i, columnRect, categoryAxis, shouldRenderDataLabelOnCenterOfPoint });
						}
						if (aSeries.HasSeriesLines)
						{
							columnInfos.Add(columnRect);
							columnInfos.Add(shouldRenderDataLabelOnCenterOfPoint);
						}
					}
				}
				// seriesLinePoints is passed by ref so RenderSeriesLine can carry state from one
				// category to the next; columnInfos is empty when no column was kept.
				RenderSeriesLine(g, aSeries, ref seriesLinePoints, columnInfos);
			}
			return labelInfos;
		}
	}
}
