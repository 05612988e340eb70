/*
 * Renders 100%-stacked line series and waterfall series into a plot rectangle and returns, for the
 * series being drawn, a list of data-label entries (series index, point index, position or box,
 * category axis). RenderLineStacked100S stacks every matching series point by point, scales each
 * cumulative value by the category's total absolute value, and draws only the requested series'
 * line and markers. It then adds high-low lines, drop lines and up-down bars from the pixel
 * positions of all stacked series. A time-scale category axis hands the work to
 * RenderTimeScaleLineStacked100S, which places points by counting base time units from the axis
 * minimum. RenderWaterfall draws floating columns at a running total, with connector lines between
 * them.
 */
using System;
using System.Collections;
using Aspose.Cells.Collections;

namespace Aspose.Cells.Rendering
{
	internal partial struct ColumnHelperChart2007
	{
		/// <summary>
		/// When onlySetErrorBar is true, only error-bar info is recorded on aSeries and null is
		/// returned. When chart.IsCalculating is true, only aSeries is processed and nothing is
		/// painted, but label entries are still collected.
		/// </summary>
		internal static ArrayList RenderLineStacked100S(AbstractGraphics g, SeriesRender2007 aSeries, System.Drawing.Rectangle rect, float categoryAxisY, int maxPointsCount, bool onlySetErrorBar)
		{
			ChartRender2007 chart = aSeries.Chart;
			// Only series of these two chart types take part in the stack, in the display order
			// and index lookups below.
			ChartTypeChart[] chartsTypes = new ChartTypeChart[]
			{
				ChartTypeChart.Line100PercentStacked,
				ChartTypeChart.Line100PercentStackedWithDataMarkers
			};
			AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
			AxisRender2007 axisXRender;
			AxisRender2007 axisYRender;
			if (axisGroup == AxisGroupTypeChart.PrimaryAxis)
			{
				axisXRender = chart.CategoryAxisInternal;
				axisYRender = chart.ValueAxisInternal;
			}
			else
			{
				axisXRender = chart.Category2AxisInternal;
				axisYRender = chart.Value2AxisInternal;
			}
			// A time-scale category axis places points by date distance rather than by point
			// index, so it uses the separate routine.
			if (axisXRender.CategoryType == CategoryTypeChart.TimeScale)
			{
				return ColumnHelperChart2007.RenderTimeScaleLineStacked100S(g, aSeries, rect, categoryAxisY, onlySetErrorBar);
			}
			float categoryAxisTemp = 0f;
			// categoryAxisTemp is the pixel Y of value zero on the value axis. For example, with
			// MaxValue 1, MinValue 0, rect.Y 10 and Height 200 it is 10 + 1/1*200 = 210, the
			// bottom edge. With MinValue -1 it is 10 + 0.5*200 = 110, the middle.
			if (!axisYRender.IsPlotOrderReversed)
			{
				categoryAxisTemp = rect.Y + (float)axisYRender.MaxValue / (float)(axisYRender.MaxValue - axisYRender.MinValue) * (float)rect.Height;
			}
			else
			{
				categoryAxisTemp = (float)rect.Bottom - (float)axisYRender.MaxValue / (float)(axisYRender.MaxValue - axisYRender.MinValue) * (float)rect.Height;
			}
			SeriesCollectionRender2007 nSeries = chart.NSeriesInternal;
			int SeriesCount = nSeries.Count;
			float GapWidth = (float)aSeries.GapWidth / 100f;
			double minV = axisYRender.MinValue;
			double maxV = axisYRender.MaxValue;
			bool hasDropLine = aSeries.HasDropLines;
			LineRender dropLine = aSeries.DropLinesInternal;
			LineRender highLowLine = aSeries.HighLowLinesInternal;
			ChartFrameRender2007 upFrame = aSeries.UpBarsInternal;
			ChartFrameRender2007 downFrame = aSeries.DownBarsInternal;
			ArrayList labelsInfoAL = new ArrayList();
			float categoryCount = 0f;
			int dataLength = maxPointsCount;
			// A category axis shared with a scatter chart takes its point count from the axis
			// maximum instead of maxPointsCount.
			if (axisXRender.IsCombineScatter)
			{
				dataLength = (int)axisXRender.MaxValue;
			}
			// Between categories, each point sits in the middle of its own slot, so there are
			// dataLength slots. Otherwise points sit on slot boundaries, giving dataLength - 1
			// slots, at least 1, plus half a slot when IsAddUnit is set. Example: 5 points over
			// 400 px gives 80 px slots with points at 40, 120, and so on, or 100 px slots with
			// points at 0, 100, and so on up to 400.
			if (axisXRender.AxisBetweenCategories || chart.IsDataTableShown)
			{
				categoryCount = (float)dataLength;
			}
			else
			{
				categoryCount = (float)(dataLength - 1);
				if (categoryCount == 0f)
				{
					categoryCount = 1f;
				}
				if (axisXRender.IsAddUnit)
				{
					categoryCount += 0.5f;
				}
			}
			double categoryWidth = (double)rect.Width / (double)categoryCount;
			ArrayList seriesPoints = new ArrayList();
			ArrayList addList = new ArrayList();
			IList renderingNSeriesList = nSeries.GetSpecifiedSeriesListByOrder(axisGroup, chartsTypes);
			for (int i = 0; i < renderingNSeriesList.Count; i++)
			{
				SeriesRender2007 series = (SeriesRender2007)renderingNSeriesList[i];
				// While calculating, every series except aSeries is skipped. seriesPoints then
				// holds only aSeries's list, which is harmless because the later pass over
				// seriesPoints also requires !IsCalculating.
				if (!(chart.IsCalculating && !series.Equals(aSeries)))
				{
					// The display order is this series' position among the filtered series. Series
					// at earlier positions are stacked beneath it.
					int seriesDisplayOrder = nSeries.GetSpecifiedSeriesDisplayOrder(series, axisGroup, chartsTypes);
					int seriesIndex = series.Index;
					ArrayList pointAL = new ArrayList();
					IntArrayList pointKeyAl = new IntArrayList();
					ChartPointCollectionRender2007 points = series.PointsInternal;
					for (int pointIndex = 0; pointIndex < maxPointsCount; pointIndex++)
					{
						ChartPointRender2007 point = points.getInternalChartPoint(pointIndex);
						if (point != null && !point.NotPlotted)
						{
							double rectX = (float)categoryWidth * (float)pointIndex;
							if (axisXRender.AxisBetweenCategories || chart.IsDataTableShown)
							{
								rectX += (float)(categoryWidth / 2.0);
							}
							// With a reversed category axis the offset is measured from the right
							// edge.
							if (axisXRender.IsPlotOrderReversed)
							{
								rectX = rect.X + rect.Width - rectX;
							}
							else
							{
								rectX = rect.X + rectX;
							}
							double yValue = point.YValue;
							double sYValue = yValue;
							double totalValue = 0.0;
							// Positive values stack only on earlier positive values, and negative
							// or zero values stack only on earlier values that are zero or below.
							// Example: A=10, B=-5, C=20 in that order gives C a stacked value of
							// 30, and B stays at -5 because A is not at or below zero.
							if (yValue >= 0.0)
							{
								for (int previousSeriesPosition = 0; previousSeriesPosition < seriesDisplayOrder; previousSeriesPosition++)
								{
									ChartPointRender2007 tempPoint = ((SeriesRender2007)renderingNSeriesList[previousSeriesPosition]).PointsInternal.getInternalChartPoint(pointIndex);
									if (tempPoint != null)
									{
										double tempYValue = tempPoint.YValue;
										if (tempYValue > 0.0)
										{
											sYValue += tempYValue;
										}
									}
								}
							}
							else
							{
								for (int previousSeriesPosition2 = 0; previousSeriesPosition2 < seriesDisplayOrder; previousSeriesPosition2++)
								{
									ChartPointRender2007 tempPoint2 = ((SeriesRender2007)renderingNSeriesList[previousSeriesPosition2]).PointsInternal.getInternalChartPoint(pointIndex);
									if (tempPoint2 != null)
									{
										double tempYValue2 = tempPoint2.YValue;
										if (tempYValue2 <= 0.0)
										{
											sYValue += tempYValue2;
										}
									}
								}
							}
							// The total is the sum of absolute values of this category across
							// every filtered series, including those after this one. For A, B and
							// C above that is 35.
							for (int temp = 0; temp < renderingNSeriesList.Count; temp++)
							{
								ChartPointRender2007 tempPoint3 = ((SeriesRender2007)renderingNSeriesList[temp]).PointsInternal.getInternalChartPoint(pointIndex);
								if (tempPoint3 != null)
								{
									double tempYValue3 = tempPoint3.YValue;
									totalValue += Math.Abs(tempYValue3);
								}
							}
							float rateHeight;
							// A zero total would divide by zero, so the point is placed on the
							// zero line instead.
							if (totalValue == 0.0)
							{
								rateHeight = 0f;
							}
							else
							{
								// The stacked value becomes a share of the total, then pixels. For
								// example, 30/35 with maxV 1, minV 0 and Height 200 gives about
								// 171 px from the zero line.
								rateHeight = (float)Math.Abs(sYValue) / (float)totalValue / (float)(maxV - minV) * (float)rect.Height;
							}
							// Error bars are recorded only for aSeries points whose Y value is not
							// an error. They are anchored at the point's stacked position, not at
							// its raw value.
							ErrorBarRender2007 errorBar = aSeries.YErrorBarInternal;
							if (errorBar != null && errorBar.DisplayType != ErrorBarDisplayTypeChart.None && series.Equals(aSeries) && !point.IsYValueError)
							{
								System.Drawing.PointF tempPoint4 = new System.Drawing.PointF((float)rectX, categoryAxisTemp);
								double negative = 0.0;
								double positive = 0.0;
								float tempNegative = 0f;
								float tempPositive = 0f;
								if (errorBar != null)
								{
									UtilChart2007.GetErrorBarAmount(axisYRender, errorBar, yValue, pointIndex, aSeries.PointsInternal, maxPointsCount, ref negative, ref positive);
									// The raw error amounts are converted to a percentage of the
									// category total before being scaled to pixels with the same
									// axis span as rateHeight.
									positive = totalValue == 0.0 ? 0.0 : positive * 100.0 / totalValue;
									negative = totalValue == 0.0 ? 0.0 : negative * 100.0 / totalValue;
									tempNegative = (float)negative / (float)(maxV - minV) * (float)rect.Height;
									tempPositive = (float)positive / (float)(maxV - minV) * (float)rect.Height;
									if (!axisYRender.IsPlotOrderReversed)
									{
										if (yValue < 0.0)
										{
											tempPoint4.Y += rateHeight;
										}
										else
										{
											tempPoint4.Y -= rateHeight;
										}
									}
									else
									{
										if (yValue < 0.0)
										{
											tempPoint4.Y -= rateHeight;
										}
										else
										{
											tempPoint4.Y += rateHeight;
										}
									}
								}
								if (series.Equals(aSeries))
								{
									errorBar.AddErrorBarInfo(tempPoint4, tempNegative, tempPositive);
								}
							}
							// In error-bar-only mode, positions and labels are not built.
							if (onlySetErrorBar)
							{
								continue;
							}
							float rectY;
							// Without reversal, positive shares rise above the zero line (smaller
							// Y) and negative shares fall below it. Reversal swaps the two
							// directions.
							if (!axisYRender.IsPlotOrderReversed)
							{
								if (yValue < 0.0)
								{
									rectY = categoryAxisTemp + rateHeight;
								}
								else
								{
									rectY = categoryAxisTemp - rateHeight;
								}
							}
							else
							{
								if (yValue < 0.0)
								{
									rectY = categoryAxisTemp - rateHeight;
								}
								else
								{
									rectY = categoryAxisTemp + rateHeight;
								}
							}
							System.Drawing.PointF rectPointF = new System.Drawing.PointF((float)rectX, rectY);
							// pointAL and pointKeyAl grow together, one entry per point index. A
							// null entry keeps the gap so RenderLineByPointList can break the line
							// there.
							pointAL.Add(rectPointF);
							pointKeyAl.Add(pointIndex);
							// Only aSeries contributes marker positions (addList) and label
							// entries. Other series' positions are kept only for the high-low,
							// drop line and up-down bar pass.
							if (series.Equals(aSeries))
							{
								addList.Add(rectPointF);
								object[] dataLabels = new object[]
								{
									seriesIndex,
									pointIndex,
									rectPointF,
									axisXRender
								};
								// The axis bounds are passed to the label test multiplied by 100.
								if (ColumnHelperChart2007.IsLineDataLabelShown(point, maxV * 100.0, minV * 100.0))
								{
									labelsInfoAL.Add(dataLabels);
								}
							}
						}
						else
						{
							pointAL.Add(null);
							pointKeyAl.Add(pointIndex);
							if (series.Equals(aSeries))
							{
								addList.Add(null);
							}
						}
					}
					// Only the requested series' line is painted. Each series is drawn by its own
					// call to this method.
					if (series.Equals(aSeries))
					{
						ColumnHelperChart2007.RenderLineByPointList(g, series, pointAL, pointKeyAl, rect);
					}
					seriesPoints.Add(pointAL);
				}
			}
			if (onlySetErrorBar)
			{
				return null;
			}
			if (!chart.IsCalculating)
			{
				// Markers are drawn after the line so they sit on top of it.
				XYScatterHelperChart2007.RenderMarkerByPointList(g, aSeries, addList, rect);
			}
			if (!chart.IsCalculating && (aSeries.HasHighLowLines || aSeries.HasDropLines || aSeries.HasUpDownBars))
			{
				// Each category is scanned across all stacked series to find the extreme pixel Y
				// values and the Y of the first and last series. Points with an X error or a #N/A
				// Y value are ignored.
				for (int pointsPostion = 0; pointsPostion < maxPointsCount; pointsPostion++)
				{
					bool bFlagMax = false;
					bool bFlagMin = false;
					float maxV2 = 0f;
					float minV2 = 0f;
					float cordinateX = 0f;
					bool bFlagFirst = false;
					bool bFlagLast = false;
					float firstV = 0f;
					float lastV = 0f;
					for (int seriesPosition = 0; seriesPosition < seriesPoints.Count; seriesPosition++)
					{
						ArrayList points2 = (ArrayList)seriesPoints[seriesPosition];
						SeriesRender2007 tempSeries = (SeriesRender2007)renderingNSeriesList[seriesPosition];
						ChartPointRender2007 point2 = tempSeries.PointsInternal.getInternalChartPoint(pointsPostion);
						if (point2 != null && (point2.IsXValueError || point2.YValueIsErrorNA))
						{
						}
						else if (points2.Count > pointsPostion && points2[pointsPostion] != null)
						{
							System.Drawing.PointF pointF = (System.Drawing.PointF)points2[pointsPostion];
							cordinateX = pointF.X;
							// The first usable point seeds both extremes. The second orders the
							// pair and sets bFlagMin, so a high-low line needs at least two usable
							// points in the category.
							if (!bFlagMax)
							{
								maxV2 = pointF.Y;
								minV2 = pointF.Y;
								bFlagMax = true;
							}
							else if (!bFlagMin)
							{
								if (maxV2 < pointF.Y)
								{
									minV2 = maxV2;
									maxV2 = pointF.Y;
									bFlagMin = true;
								}
								else
								{
									minV2 = pointF.Y;
									bFlagMin = true;
								}
							}
							else
							{
								if (maxV2 < pointF.Y)
								{
									maxV2 = pointF.Y;
								}
								if (minV2 > pointF.Y)
								{
									minV2 = pointF.Y;
								}
							}
							// firstV comes only from position 0, and lastV only from the last
							// position. With a single series, position 0 is also the last
							// position, but the else-if leaves bFlagLast false, so no up-down bar
							// is drawn.
							if (seriesPosition == 0)
							{
								firstV = pointF.Y;
								bFlagFirst = true;
							}
							else if (seriesPosition == seriesPoints.Count - 1)
							{
								lastV = pointF.Y;
								bFlagLast = true;
							}
						}
					}
					// High-low and drop lines are painted only when aSeries is the last stacked
					// series, so they appear once per group. The high-low line takes priority. The
					// drop line runs from the smallest pixel Y down to categoryAxisY.
					if (aSeries.Equals(renderingNSeriesList[renderingNSeriesList.Count - 1]))
					{
						if (aSeries.HasHighLowLines && bFlagMax && bFlagMin)
						{
							highLowLine.Paint(cordinateX, maxV2, cordinateX, minV2);
						}
						else if (hasDropLine && bFlagMax)
						{
							dropLine.Paint(cordinateX, minV2, cordinateX, categoryAxisY);
						}
					}
					if (aSeries.HasUpDownBars && bFlagFirst && bFlagLast)
					{
						// The bar width is the slot width shrunk by the gap. For example, a 100 px
						// slot with GapWidth 150 (1.5) gives 40 px.
						int width = (int)(categoryWidth / (double)(1f + GapWidth));
						System.Drawing.RectangleF barRect = default(System.Drawing.RectangleF);
						// Pixel comparison: when the first series' point is at or above the last
						// one on screen, downFrame is used, otherwise upFrame. In both cases the
						// bar spans the two Y values and is centred on the category's X.
						if (firstV <= lastV)
						{
							barRect.Width = (float)width;
							barRect.Height = lastV - firstV;
							barRect.X = cordinateX - barRect.Width / 2f;
							barRect.Y = firstV;
							ColumnHelperChart2007.RenderUpDownBar(g, downFrame, barRect);
						}
						else
						{
							barRect.Width = (float)width;
							barRect.Height = firstV - lastV;
							barRect.X = cordinateX - barRect.Width / 2f;
							barRect.Y = lastV;
							ColumnHelperChart2007.RenderUpDownBar(g, upFrame, barRect);
						}
					}
				}
			}
			return labelsInfoAL;
		}

		/// <summary>
		/// Same stacking, error-bar, line and bar logic as RenderLineStacked100S, but X positions
		/// come from category dates measured in base time units, and points with NotPlotted set are
		/// still positioned.
		/// </summary>
		private static ArrayList RenderTimeScaleLineStacked100S(AbstractGraphics g, SeriesRender2007 aSeries, System.Drawing.Rectangle rect, float categoryAxisY, bool onlySetErrorBar)
		{
			ChartRender2007 chart = aSeries.Chart;
			ChartTypeChart[] chartsTypes = new ChartTypeChart[]
			{
				ChartTypeChart.Line100PercentStacked,
				ChartTypeChart.Line100PercentStackedWithDataMarkers
			};
			AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
			SeriesCollectionRender2007 nSeries = chart.NSeriesInternal;
			int SeriesCount = nSeries.Count;
			float Overlap = (float)aSeries.Overlap / 100f;
			float GapWidth = (float)aSeries.GapWidth / 100f;
			AxisRender2007 axisXRender;
			AxisRender2007 axisYRender;
			IntArrayList valueForAxisX;
			if (axisGroup == AxisGroupTypeChart.PrimaryAxis)
			{
				axisXRender = chart.CategoryAxisInternal;
				axisYRender = chart.ValueAxisInternal;
				// The category labels of the matching axis group are turned into integer values,
				// using the chart's 1904 date setting. Their count sets the number of points
				// handled.
				valueForAxisX = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
			}
			else
			{
				axisXRender = chart.Category2AxisInternal;
				axisYRender = chart.Value2AxisInternal;
				valueForAxisX = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.Category2LabelsInternal, chart.IsDate1904);
			}
			float sectionPointY = 0f;
			if (!axisYRender.IsPlotOrderReversed)
			{
				sectionPointY = (float)rect.Y + (float)axisYRender.MaxValue / (float)(axisYRender.MaxValue - axisYRender.MinValue) * (float)rect.Height;
			}
			else
			{
				sectionPointY = (float)rect.Bottom - (float)axisYRender.MaxValue / (float)(axisYRender.MaxValue - axisYRender.MinValue) * (float)rect.Height;
			}
			double minV = axisYRender.MinValue;
			double maxV = axisYRender.MaxValue;
			bool hasDropLine = aSeries.HasDropLines;
			LineRender dropLine = aSeries.DropLinesInternal;
			LineRender highLowLine = aSeries.HighLowLinesInternal;
			ChartFrameRender2007 upFrame = aSeries.UpBarsInternal;
			ChartFrameRender2007 downFrame = aSeries.DownBarsInternal;
			int dataLength = valueForAxisX.Count;
			TimeUnitChart baseUnitScale = axisXRender.BaseUnitScale;
			int minValue = (int)axisXRender.MinValue;
			int maxValue = (int)axisXRender.MaxValue;
			float categoryCount;
			if (axisXRender.AxisBetweenCategories || chart.IsDataTableShown)
			{
				// The slot count is the number of base units between the axis minimum and maximum,
				// plus one when points sit between categories. Otherwise it is at least 1, plus a
				// half slot when IsAddUnit is set.
				categoryCount = (float)(AxisHelperChart2007.GetCountOfbaseUnit(baseUnitScale, maxValue, minValue, chart.IsDate1904) + 1);
			}
			else
			{
				categoryCount = (float)AxisHelperChart2007.GetCountOfbaseUnit(baseUnitScale, maxValue, minValue, chart.IsDate1904);
				if (categoryCount == 0f)
				{
					categoryCount = 1f;
				}
				if (axisXRender.IsAddUnit)
				{
					categoryCount += 0.5f;
				}
			}
			double categoryWidth = (double)rect.Width / (double)categoryCount;
			float nextCountBaseUnit = 0f;
			ArrayList labelsInfoAL = new ArrayList();
			ArrayList seriesPoints = new ArrayList();
			ArrayList addList = new ArrayList();
			IList renderingNSeriesList = nSeries.GetSpecifiedSeriesListByOrder(axisGroup, chartsTypes);
			for (int i = 0; i < renderingNSeriesList.Count; i++)
			{
				SeriesRender2007 series = (SeriesRender2007)renderingNSeriesList[i];
				if (!(chart.IsCalculating && !series.Equals(aSeries)))
				{
					int seriesDisplayOrder = nSeries.GetSpecifiedSeriesDisplayOrder(series, axisGroup, chartsTypes);
					int seriesIndex = series.Index;
					ArrayList pointAL = new ArrayList();
					IntArrayList pointKeyAL = new IntArrayList();
					IntArrayList nullPointPosition = new IntArrayList();
					for (int pointPosition = 0; pointPosition < dataLength; pointPosition++)
					{
						ChartPointRender2007 point = series.PointsInternal.getInternalChartPoint(pointPosition);
						if (point != null)
						{
							// nextTempValue keeps the raw category value for the label range test.
							// tempValue is snapped to the base unit before it is measured from the
							// axis minimum in whole base units.
							int tempValue = valueForAxisX[pointPosition];
							int nextTempValue = tempValue;
							tempValue = AxisHelperChart2007.FormatDateTime(baseUnitScale, tempValue, chart.IsDate1904);
							int n = AxisHelperChart2007.GetCountOfbaseUnit(baseUnitScale, tempValue, minValue, chart.IsDate1904);
							float rectX = (float)(categoryWidth * (double)n);
							// This is the pixel width of one major step starting at this point. It
							// is overwritten on every non-null point, so the up-down bars use the
							// value from the last point processed.
							nextCountBaseUnit = (float)(categoryWidth * (double)AxisHelperChart2007.GetCountOfbaseUnit(baseUnitScale, AxisHelperChart2007.GetNextScale(axisXRender.BaseUnitScale, axisXRender.MajorUnitScale, (int)axisXRender.MajorUnit, tempValue, chart.IsDate1904), tempValue, chart.IsDate1904));
							if (axisXRender.AxisBetweenCategories || chart.IsDataTableShown)
							{
								rectX += (float)(categoryWidth / 2.0);
							}
							float startX;
							if (axisXRender.IsPlotOrderReversed)
							{
								startX = (float)rect.X + (float)rect.Width - (float)rectX;
							}
							else
							{
								startX = (float)rect.X + (float)rectX;
							}
							double yValue = point.YValue;
							double sYValue = yValue;
							double totalValue = 0.0;
							if (yValue >= 0.0)
							{
								for (int previousSeriesPosition = 0; previousSeriesPosition < seriesDisplayOrder; previousSeriesPosition++)
								{
									ChartPointRender2007 tempPoint = ((SeriesRender2007)renderingNSeriesList[previousSeriesPosition]).PointsInternal.getInternalChartPoint(pointPosition);
									if (tempPoint != null)
									{
										double tempYValue = tempPoint.YValue;
										if (tempYValue > 0.0)
										{
											sYValue += tempYValue;
										}
									}
								}
							}
							else
							{
								for (int previousSeriesPosition2 = 0; previousSeriesPosition2 < seriesDisplayOrder; previousSeriesPosition2++)
								{
									ChartPointRender2007 tempPoint2 = ((SeriesRender2007)renderingNSeriesList[previousSeriesPosition2]).PointsInternal.getInternalChartPoint(pointPosition);
									if (tempPoint2 != null)
									{
										double tempYValue2 = tempPoint2.YValue;
										if (tempYValue2 <= 0.0)
										{
											sYValue += tempYValue2;
										}
									}
								}
							}
							for (int temp = 0; temp < renderingNSeriesList.Count; temp++)
							{
								ChartPointRender2007 tempPoint3 = ((SeriesRender2007)renderingNSeriesList[temp]).PointsInternal.getInternalChartPoint(pointPosition);
								if (tempPoint3 != null)
								{
									double tempYValue3 = tempPoint3.YValue;
									totalValue += Math.Abs(tempYValue3);
								}
							}
							float rateHeight;
							if (totalValue == 0.0)
							{
								rateHeight = 0f;
							}
							else
							{
								rateHeight = (float)Math.Abs(sYValue) / (float)totalValue / (float)(maxV - minV) * (float)rect.Height;
							}
							ErrorBarRender2007 errorBar = aSeries.YErrorBarInternal;
							// Unlike the index-based routine, this check must exclude NotPlotted
							// points, because here they reach this code.
							if (errorBar != null && errorBar.DisplayType != ErrorBarDisplayTypeChart.None && series.Equals(aSeries) && !point.IsYValueError && !point.NotPlotted)
							{
								System.Drawing.PointF tempPoint4 = new System.Drawing.PointF(startX, sectionPointY);
								double negative = 0.0;
								double positive = 0.0;
								UtilChart2007.GetErrorBarAmount(axisYRender, errorBar, yValue, pointPosition, aSeries.PointsInternal, dataLength, ref negative, ref positive);
								positive = totalValue == 0.0 ? 0.0 : positive * 100.0 / totalValue;
								negative = totalValue == 0.0 ? 0.0 : negative * 100.0 / totalValue;
								float tempNegative = (float)negative / (float)(maxV - minV) * (float)rect.Height;
								float tempPositive = (float)positive / (float)(maxV - minV) * (float)rect.Height;
								if (!axisYRender.IsPlotOrderReversed)
								{
									if (yValue < 0.0)
									{
										tempPoint4.Y += rateHeight;
									}
									else
									{
										tempPoint4.Y -= rateHeight;
									}
								}
								else
								{
									if (yValue < 0.0)
									{
										tempPoint4.Y -= rateHeight;
									}
									else
									{
										tempPoint4.Y += rateHeight;
									}
								}
								errorBar.AddErrorBarInfo(tempPoint4, tempNegative, tempPositive);
							}
							if (onlySetErrorBar)
							{
								continue;
							}
							float rectY;
							if (!axisYRender.IsPlotOrderReversed)
							{
								if (yValue < 0.0)
								{
									rectY = sectionPointY + rateHeight;
								}
								else
								{
									rectY = sectionPointY - rateHeight;
								}
							}
							else
							{
								if (yValue < 0.0)
								{
									rectY = sectionPointY - rateHeight;
								}
								else
								{
									rectY = sectionPointY + rateHeight;
								}
							}
							System.Drawing.PointF rectPointF = new System.Drawing.PointF(startX, rectY);
							// NotPlotted points are still inserted at their position, and their
							// positions are collected. After the loop,
							// ChartUtil.SetNotPlottedPointToNull receives these positions together
							// with the point and key lists.
							if (point.NotPlotted)
							{
								nullPointPosition.Add(pointPosition);
							}
							ChartUtil.InsertToPointList(rectPointF, pointAL, pointKeyAL, pointPosition, axisXRender.IsPlotOrderReversed);
							if (series.Equals(aSeries) && !point.NotPlotted)
							{
								addList.Add(rectPointF);
								object[] dataLabels = new object[]
								{
									seriesIndex,
									pointPosition,
									rectPointF,
									axisXRender
								};
								// A label is kept only if the raw date is not before the axis
								// minimum and the snapped date is not after the axis maximum.
								if (ColumnHelperChart2007.IsLineDataLabelShown(point, maxV * 100.0, minV * 100.0) && nextTempValue >= minValue && tempValue <= maxValue)
								{
									labelsInfoAL.Add(dataLabels);
								}
							}
						}
						else
						{
							// Null points go to the front when the axis is reversed and to the end
							// otherwise, so pointAL and pointKeyAL stay parallel.
							if (axisXRender.IsPlotOrderReversed)
							{
								pointAL.Insert(0, null);
								pointKeyAL.Insert(0, pointPosition);
							}
							else
							{
								pointAL.Add(null);
								pointKeyAL.Add(pointPosition);
							}
							if (series.Equals(aSeries))
							{
								addList.Add(null);
							}
						}
					}
					ChartUtil.SetNotPlottedPointToNull(pointAL, pointKeyAL, nullPointPosition);
					if (series.Equals(aSeries))
					{
						ColumnHelperChart2007.RenderLineByPointList(g, series, pointAL, pointKeyAL, rect);
					}
					seriesPoints.Add(pointAL);
				}
			}
			if (onlySetErrorBar)
			{
				return null;
			}
			if (!chart.IsCalculating)
			{
				XYScatterHelperChart2007.RenderMarkerByPointList(g, aSeries, addList, rect);
			}
			if (!chart.IsCalculating && (aSeries.HasHighLowLines || aSeries.HasDropLines || aSeries.HasUpDownBars))
			{
				for (int pointsPostion = 0; pointsPostion < dataLength; pointsPostion++)
				{
					bool bFlagMax = false;
					bool bFlagMin = false;
					float maxV2 = 0f;
					float minV2 = 0f;
					float cordinateX = 0f;
					bool bFlagFirst = false;
					bool bFlagLast = false;
					float firstV = 0f;
					float lastV = 0f;
					for (int seriesPosition = 0; seriesPosition < seriesPoints.Count; seriesPosition++)
					{
						ArrayList points = (ArrayList)seriesPoints[seriesPosition];
						SeriesRender2007 tempSeries = (SeriesRender2007)renderingNSeriesList[seriesPosition];
						ChartPointRender2007 point2 = tempSeries.PointsInternal.getInternalChartPoint(pointsPostion);
						if (point2 != null && (point2.IsXValueError || point2.YValueIsErrorNA))
						{
						}
						else if (points.Count > pointsPostion && points[pointsPostion] != null)
						{
							System.Drawing.PointF pointF = (System.Drawing.PointF)points[pointsPostion];
							cordinateX = pointF.X;
							if (!bFlagMax)
							{
								maxV2 = pointF.Y;
								minV2 = pointF.Y;
								bFlagMax = true;
							}
							else if (!bFlagMin)
							{
								if (maxV2 < pointF.Y)
								{
									minV2 = maxV2;
									maxV2 = pointF.Y;
									bFlagMin = true;
								}
								else
								{
									minV2 = pointF.Y;
									bFlagMin = true;
								}
							}
							else
							{
								if (maxV2 < pointF.Y)
								{
									maxV2 = pointF.Y;
								}
								if (minV2 > pointF.Y)
								{
									minV2 = pointF.Y;
								}
							}
							if (seriesPosition == 0)
							{
								firstV = pointF.Y;
								bFlagFirst = true;
							}
							else if (seriesPosition == seriesPoints.Count - 1)
							{
								lastV = pointF.Y;
								bFlagLast = true;
							}
						}
					}
					if (aSeries.Equals(renderingNSeriesList[renderingNSeriesList.Count - 1]))
					{
						if (aSeries.HasHighLowLines && bFlagMax && bFlagMin)
						{
							highLowLine.Paint(cordinateX, maxV2, cordinateX, minV2);
						}
						else if (hasDropLine && bFlagMax)
						{
							dropLine.Paint(cordinateX, minV2, cordinateX, categoryAxisY);
						}
					}
					if (aSeries.HasUpDownBars && bFlagFirst && bFlagLast)
					{
						// The bar width here is based on the major-step width rather than on the
						// base-unit slot width.
						int width = (int)(nextCountBaseUnit / (1f + GapWidth));
						System.Drawing.RectangleF barRect = default(System.Drawing.RectangleF);
						if (firstV <= lastV)
						{
							barRect.Width = (float)width;
							barRect.Height = lastV - firstV;
							barRect.X = cordinateX - barRect.Width / 2f;
							barRect.Y = firstV;
							ColumnHelperChart2007.RenderUpDownBar(g, downFrame, barRect);
						}
						else
						{
							barRect.Width = (float)width;
							barRect.Height = firstV - lastV;
							barRect.X = cordinateX - barRect.Width / 2f;
							barRect.Y = lastV;
							ColumnHelperChart2007.RenderUpDownBar(g, upFrame, barRect);
						}
					}
				}
			}
			return labelsInfoAL;
		}

		/// <summary>
		/// Draws one column per point of aSeries. Each column floats between the previous running
		/// total and the new one, and a subtotal point resets the total to its own value. Returns
		/// label entries whose fifth element is a boolean flag.
		/// </summary>
		internal static ArrayList RenderWaterfall(AbstractGraphics g, SeriesRender2007 aSeries, System.Drawing.Rectangle rect, float categoryAxisY, double categoryAxisCrossAt, int maxPointsCount)
		{
			ChartRender2007 chart = aSeries.Chart;
			SeriesCollectionRender2007 nSeries = chart.NSeriesInternal;
			ArrayList labelsInfoAL = new ArrayList();
			AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
			AxisRender2007 axisXRender;
			AxisRender2007 axisYRender;
			if (axisGroup == AxisGroupTypeChart.PrimaryAxis)
			{
				axisXRender = chart.CategoryAxisInternal;
				axisYRender = chart.ValueAxisInternal;
			}
			else
			{
				axisXRender = chart.Category2AxisInternal;
				axisYRender = chart.Value2AxisInternal;
			}
			// On a logarithmic value axis, the bounds and the crossing point are converted with
			// GetLogValue so that all pixel math below uses the same scale.
			double maxV = axisYRender.IsLogarithmic ? axisYRender.GetLogValue(axisYRender.MaxValue) : axisYRender.MaxValue;
			double minV = axisYRender.IsLogarithmic ? axisYRender.GetLogValue(axisYRender.MinValue) : axisYRender.MinValue;
			categoryAxisCrossAt = (axisYRender.IsLogarithmic ? axisYRender.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt);
			float Overlap = (float)aSeries.Overlap / 100f;
			float GapWidth = (float)aSeries.GapWidth / 100f;
			float categoryCount = 0f;
			int dataLength = maxPointsCount;
			if (axisXRender.IsCombineScatter)
			{
				dataLength = (int)axisXRender.MaxValue;
			}
			if (axisXRender.AxisBetweenCategories || chart.IsDataTableShown)
			{
				categoryCount = (float)dataLength;
			}
			else
			{
				categoryCount = (float)(dataLength - 1);
				if (categoryCount == 0f)
				{
					categoryCount = 1f;
				}
				if (axisXRender.IsAddUnit)
				{
					categoryCount += 0.5f;
				}
			}
			double categoryWidth = (double)rect.Width / (double)categoryCount;
			// -1 means aSeries is not among the waterfall series of this axis group, so no columns
			// or labels are produced.
			int displayOrder = nSeries.GetSpecifiedSeriesDisplayOrder(aSeries, axisGroup, ChartTypeChart.Waterfall);
			if (displayOrder == -1)
			{
				return labelsInfoAL;
			}
			int seriesIndex = aSeries.Index;
			ChartPointCollectionRender2007 points = aSeries.PointsInternal;
			double cumulativeValue = 0.0;
			System.Drawing.PointF processPointF = System.Drawing.PointF.Empty;
			// catCount is fixed at 1, so the overlap term cancels and each column takes
			// categoryWidth / (1 + GapWidth). For example, a 100 px category with GapWidth 0.5
			// gives about 66.7 px wide columns starting 16.7 px into the slot.
			int catCount = 1;
			for (int pointIndex = 0; pointIndex < points.Count; pointIndex++)
			{
				ChartPointRender2007 point = points.getInternalChartPoint(pointIndex);
				float categoryWidthTemp = (float)categoryWidth / ((float)catCount - Overlap * ((float)catCount - 1f) + GapWidth);
				float barWidth = categoryWidthTemp * Overlap;
				float gapWidth = categoryWidthTemp * GapWidth;
				float displayOrderOffset = (float)displayOrder * (categoryWidthTemp - barWidth);
				float rectX = (float)categoryWidth * (float)pointIndex + gapWidth / 2f + displayOrderOffset;
				// When points sit on tick marks rather than between them, the column moves back
				// half a category so that it is centred on the tick.
				if (!axisXRender.AxisBetweenCategories && !chart.IsDataTableShown)
				{
					rectX -= (float)(categoryWidth / 2.0);
				}
				if (axisXRender.IsPlotOrderReversed)
				{
					// Mirroring gives the right edge, so the column width is subtracted to get the
					// left edge.
					rectX = (float)rect.X + (float)rect.Width - rectX - categoryWidthTemp;
				}
				else
				{
					rectX = (float)rect.X + rectX;
				}
				if (point != null && !point.NotPlotted)
				{
					// The running total includes this point. A subtotal point replaces it with its
					// own value instead of adding to it.
					cumulativeValue += point.YValue;
					if (point.IsSubtotal)
					{
						cumulativeValue = point.YValue;
					}
					double yValue = point.YValue;
					float rectH = (float)(Math.Abs(yValue) / (maxV - minV) * rect.Height);
					// Columns thinner than one pixel but above 0.02 px are widened to 1 px so that
					// they stay visible.
					if (rectH > 0.02f && rectH < 1f)
					{
						rectH = 1f;
					}
					// The column top is placed at the running total relative to the crossing
					// value. Example: crossing at 0, previous total 30, value 20, range 100,
					// Height 200: the total is 50, the top is 100 px above categoryAxisY, and the
					// 40 px column ends at the level of 30. A negative value is shifted up by its
					// height, so it hangs from the previous total.
					float startPointY = (float)((categoryAxisCrossAt - cumulativeValue) / (maxV - minV) * rect.Height);
					float rectY = categoryAxisY + startPointY;
					if (yValue < 0.0)
					{
						rectY -= rectH;
					}
					System.Drawing.RectangleF rect2 = new System.Drawing.RectangleF(rectX, rectY, categoryWidthTemp, rectH);
					// rectS is a separate copy used for label placement. It is clipped like the
					// column but can also move independently.
					System.Drawing.RectangleF rectS = new System.Drawing.RectangleF(rect2.X, rect2.Y, rect2.Width, rect2.Height);
					// The label size is measured with a width limit of 20% of the chart width.
					System.Drawing.SizeF dataLabelsSize = DataLabelsHelperChart2007.GetDataLabelsSize(g, axisXRender, nSeries, seriesIndex, pointIndex, (int)((float)chart.Width * 0.2f), pointIndex);
					// The column is clipped to the top of the plot area, and to the bottom with a
					// 1 px tolerance.
					if (rect2.Y < (float)rect.Y)
					{
						rect2.Height -= rect.Y - rect2.Y;
						rect2.Y = (float)rect.Y;
						rectS.Y = (float)rect.Y;
					}
					if (rect2.Bottom > rect.Bottom + 1)
					{
						rect2.Height -= rect2.Bottom - rect.Bottom;
						rectS.Height = rect2.Height;
					}
					// When the label of a negative column would extend more than 3 px past the
					// bottom, the label box is moved up by the overflow plus the frame margin.
					if (yValue < 0.0 && rectS.Bottom + dataLabelsSize.Height > rect.Bottom + 3)
					{
						rectS.Y -= rectS.Bottom + dataLabelsSize.Height - (float)rect.Bottom - DataLabelsHelperChart2007.FrameBlank - 3f;
					}
					// Visible columns keep a minimum height (0.1 px for PDF, 0.2 px otherwise).
					// Fully clipped columns whose height became negative are set to zero.
					if (rect2.Height > 0f)
					{
						float minBarHeight = chart.IsCallByPdf ? 0.1f : 0.2f;
						if (rect2.Height < minBarHeight)
						{
							rect2.Height = minBarHeight;
						}
					}
					else if (rect2.Height < 0f)
					{
						rect2.Height = 0f;
					}
					// Columns outside the plot area horizontally are skipped. Those that overlap
					// an edge are trimmed to it.
					if (rect2.Right >= (float)rect.X && rect2.Left <= (float)rect.Right)
					{
						if (rect2.X < (float)rect.X)
						{
							rect2.Width -= rect.X - rect2.X;
							rect2.X = (float)rect.X;
						}
						else if (rect2.Right > (float)rect.Right)
						{
							rect2.Width -= rect2.Right - (float)rect.Right;
						}
						// A column is drawn only if at least about a third of its width remains
						// after trimming. Example: a 31 px column needs a trimmed width of at
						// least 9 px, since (31-1)/3 = 10.
						if (rect2.Width + 1f >= (categoryWidthTemp - 1f) / 3f)
						{
							ColumnHelperChart2007.RenderColumn(g, point, rect2, categoryAxisY, axisYRender, rect);
							System.Drawing.PointF priotPoint = processPointF;
							System.Drawing.PointF pointF;
							// The connector ends on this column's left edge at the previous total.
							// That is the bottom of a positive column and the top of a negative
							// one. A subtotal connects at its top when positive and at its bottom
							// when negative.
							if (point.IsSubtotal)
							{
								if (yValue >= 0.0)
								{
									pointF = new System.Drawing.PointF(rect2.X, rectY);
								}
								else
								{
									pointF = new System.Drawing.PointF(rect2.X, rect2.Bottom);
								}
							}
							else if (yValue >= 0.0)
							{
								pointF = new System.Drawing.PointF(rect2.X, rect2.Bottom);
							}
							else
							{
								pointF = new System.Drawing.PointF(rect2.X, rect2.Y);
							}
							// processPointF is still empty before the first drawn column, so no
							// connector leads into it.
							if (!priotPoint.IsEmpty && aSeries.LayoutProperties.ShowConnectorLines)
							{
								// An explicit series line colour draws the connector with the
								// series line. Otherwise, unless its formatting is none, the
								// connector uses the chart style's series line colour, or else
								// theme colour tx1 with a 0.75 tint, made fully opaque.
								if (!aSeries.LineInternal.LineColorIsPhClr() && !aSeries.LineInternal.Color.IsEmpty)
								{
									aSeries.LineInternal.Paint(priotPoint, pointF);
								}
								else if (aSeries.LineInternal.Formatting != LineFormatType.none)
								{
									System.Drawing.Color color;
									if (!chart.SourceChart.ChartStyle.SeriesLine.Line.Color.IsEmpty)
									{
										color = chart.SourceChart.ChartStyle.SeriesLine.Line.Color;
									}
									else
									{
										color = chart.Themes.ThemeColors.GetSchemeColor("tx1");
										color = chart.Themes.ThemeColors.ConvertTint(color, 0.75);
										color = System.Drawing.Color.FromArgb(255, color);
									}
									Aspose.Cells.Internal.Rendering.GarmenixPen pen = new Aspose.Cells.Internal.Rendering.GarmenixPen(color);
									g.DrawLine(pen, priotPoint, pointF);
								}
							}
							// The next connector starts on this column's right edge at the new
							// total: the top for positive values, the bottom for negative ones.
							if (yValue >= 0.0)
							{
								processPointF = new System.Drawing.PointF(rect2.Right, rect2.Y);
							}
							else
							{
								processPointF = new System.Drawing.PointF(rect2.Right, rect2.Bottom);
							}
							object[] dataLabels = new object[5];
							bool value = false;
							// The flag is true for non-negative values, except for a zero value
							// whose format contains "0.0".
							if (yValue >= 0.0)
							{
								value = true;
								if (yValue == 0.0 && point.YFormat.IndexOf("0.0") >= 0)
								{
									value = false;
								}
							}
							dataLabels[0] = seriesIndex;
							dataLabels[1] = pointIndex;
							dataLabels[2] = rectS;
							dataLabels[3] = axisXRender;
							dataLabels[4] = value;
							if (ColumnHelperChart2007.IsColumnDataLabelShown(rectS, rect, point.DataLabelsInternal, false))
							{
								labelsInfoAL.Add(dataLabels);
							}
						}
					}
				}
			}
			return labelsInfoAL;
		}

		/// <summary>
		/// Searches from the end of the list, so the last branch whose name matches exactly
		/// (ordinal ==) is returned. Returns null when none matches or the list is empty.
		/// </summary>
		private static TreemapBranch FindTreemap(System.Collections.Generic.List<TreemapBranch> branchList, string name)
		{
			for (int i = branchList.Count - 1; i >= 0; i--)
			{
				TreemapBranch treemapBranch = branchList[i];
				if (name == treemapBranch.Name)
				{
					return treemapBranch;
				}
			}
			return null;
		}
	}
}
