/*
 * Works out value-axis and X-axis ranges for 2D chart rendering from the points of each series.
 * GetSameMinMaxValues and GetMinMaxValuesInList split the series into groups with SeperateSeries
 * and call GetOneListMinMaxValue on each group, then merge the minima and maxima.
 * GetOneListMinMaxValue chooses a scheme from the group's first series after sorting: stacked
 * sums, percent shares, or single points. The plain scheme also widens the range for error bars
 * and waterfall totals, and hands histogram charts to InitHistogramInfo. Some paths write results
 * back as well: the percent branch may set axis.MaxValue or axis.MinValue, and the histogram path
 * stores its helper on the chart. The remaining helpers decide whether primary and secondary
 * series share one value axis and copy or snapshot an axis's scale settings.
 */
using System.Collections.Generic;
using System;
using System.Collections;
using System.Drawing;
using Aspose.Cells.Charts;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Rendering
{
	internal partial struct Chart2DHelperChart2007
	{
		/// <summary>
		/// Finds the min and max of one group of series and returns whether any point counted as
		/// visible. The list is sorted in place with SeriesComparerChart, so after sorting list[0]
		/// picks the branch, and the list must hold at least one series. seperatedListCount is the
		/// number of groups the caller made. It matters only in the column and bar percent branch,
		/// where a single group with both axis bounds automatic lets this method write the axis
		/// bound itself.
		/// </summary>
		private static bool GetOneListMinMaxValue(
			System.Collections.ArrayList list, 
			out double minValue, 
			out double maxValue, 
			AxisRender2007 axis,
			int seperatedListCount)
		{
			bool isContainedSeriesVisible = false;
			SeriesComparerChart comparer = new SeriesComparerChart();
			list.Sort(comparer);
			// Both bounds start at zero. The stacked and plain branches overwrite them at the
			// first counted point. The area and line percent branches only widen them, so in those
			// two branches zero always stays in the range.
			minValue = 0;
			maxValue = 0;
			SeriesRender2007 oneSeries = (SeriesRender2007) list[0];
			if (oneSeries.IsStatckedSeries)  
			{
				if (!axis.IsLogarithmic)  
				{
					// Area and line stacks: for each category index a running total grows series
					// by series, and every partial sum is a candidate, since each band edge sits
					// at a partial sum. Example: 3, -5, 4 at one index give sums 3, -2, 2, so this
					// index yields min -2 and max 3.
					if (oneSeries.IsAreaStatckedSeries || oneSeries.IsLineStatckedSeries) 
					{
						// Category indexes run up to the largest point count found in the group.
						int count = GetMaxPointsCount(list);
						bool first = true;
						for (int i = 0; i < count; i++)  
						{
							double point = 0;
							for(int j = 0; j < list.Count; j++)
							{
								SeriesRender2007 series = (SeriesRender2007) list[j];
								// The inner loop stops at the first series that is not stacked, so
								// only the stacked series before it are summed at that index.
								if (!series.IsStatckedSeries) 
								{
									break;
								}
								ChartPointRender2007 chartPoint = series.PointsInternal.getInternalChartPoint(i);
								// Null and not-plotted points add nothing to the running sum. The
								// group counts as visible only once a real point is reached, and
								// that point also seeds both bounds.
								if (chartPoint == null || chartPoint.NotPlotted)
								{
									continue;
								}
								if (chartPoint != null)  
								{
									double tmp = chartPoint.YValue;
									point += tmp;
									if(first)
									{
										first = false;
										isContainedSeriesVisible = true;
										minValue = point;
										maxValue = point;
									}
									else
									{
										if (point < minValue)  
										{
											minValue = point;
										}
										if (point > maxValue)  
										{
											maxValue = point;
										}
									}
								}
							}
						}
					}	
					else
					{
						// Negative values count for min values too
						// Calculate min max of different value type
						int pointValuesType = GetPointValueType(list);
						ArrayList internalList = new ArrayList();
						int count = GetMaxPointsCount(list);
						bool first = true;
						// Column and bar stacks: positive and negative values stack separately, so
						// at each index the positive total and the negative total are the
						// candidates for max and min.
						for (int i = 0; i < count; i++)  
						{
							double positivePoint = 0;
							double negativePoint = 0;
							bool hasPositivePoint = false;
							bool hasNegativePoint = false;
							bool onlyOne = true;
							for(int j = 0; j < list.Count; j++)
							{
								SeriesRender2007 series = (SeriesRender2007) list[j];
								if (!series.IsStatckedSeries) 
								{
									break;
								}
								ChartPointRender2007 chartPoint = series.PointsInternal.getInternalChartPoint(i);
								if (chartPoint != null)  
								{
									double tmp = chartPoint.YValue;
									// Unlike the area and line branch, a not-plotted point still
									// enters the sums here. It only fails to mark the group
									// visible.
									if (!chartPoint.NotPlotted)
									{
										isContainedSeriesVisible = true;
									}
									if(first)
									{
										first = false;
										onlyOne = false;
										// pointValuesType is 1 when the group holds only positive
										// values and 2 when it holds only negative ones. The very
										// first point seeds min in the first case or max in the
										// second, and the other bound stays at 0, so the range
										// includes zero.
										if(pointValuesType == 1)
											minValue = tmp;
										else if(pointValuesType == 2)
											maxValue = tmp;
									}
									else
									{
										// onlyOne is reset at each index, so the first non-null
										// point of every later index can still lower min (type 1)
										// or raise max (type 2). Example, type 1: first values 4
										// and then 2 at the next index leave min at 2.
										if(onlyOne)
										{
											onlyOne = false;
											if(pointValuesType == 1 && tmp < minValue)
												minValue = tmp;
											else if(pointValuesType == 2 && tmp > maxValue)
												maxValue = tmp;
										}
									}
									if(tmp<0)
									{
										hasNegativePoint = true;
										negativePoint += tmp;
									}
									if(tmp>0)
									{
										hasPositivePoint=true;
										positivePoint+=tmp;
									}
								}
							}

							// Example: 3, -5, 4 at one index give a negative total of -5 and a
							// positive total of 7, and these widen min and max.
							if (hasNegativePoint && negativePoint < minValue)
							{
								minValue = negativePoint;
							}
							if (hasPositivePoint && positivePoint > maxValue)
							{
								maxValue = positivePoint;
							}
						}
					}
				} 
				else  
				{
					// Logarithmic axis: the same two schemes run again, but sums are formed from
					// YValueOriginal, and only the final min and max go through axis.GetLogValue.
					if (oneSeries.IsAreaStatckedSeries || oneSeries.IsLineStatckedSeries) 
					{
						int	count = GetMaxPointsCount(list);
						bool	first =true;
						for	(int i = 0;i< count;	i++)  
						{
							double point = 0;

							for(int j = 0; j < list.Count; j++)
							{
								SeriesRender2007 series = (SeriesRender2007) list[j];
								if (!series.IsStatckedSeries) 
								{
									break;
								}
								ChartPointRender2007	chartPoint = series.PointsInternal.getInternalChartPoint(i);
								if (chartPoint == null || chartPoint.NotPlotted)
								{
									continue;
								}
								if (chartPoint != null)  
								{
									double tmp = Convert.ToDouble(chartPoint.YValueOriginal);
									point += tmp;
									if(first)
									{
										first = false;
										isContainedSeriesVisible = true;
										minValue = point;
										maxValue = point;
									}
									else
									{
										if (point < minValue)  
										{
											minValue = point;
										}
										if (point > maxValue)  
										{
											maxValue = point;
										}
									}
								}
							}
						}
						// The conversion runs once on the finished bounds, after all partial sums
						// are compared in the original value space.
						minValue = axis.GetLogValue(minValue);
						maxValue = axis.GetLogValue(maxValue);
					}
					else
					{
						// Calculate min max of different value type
						int pointValuesType = GetPointValueType(list);
						ArrayList internalList = new ArrayList();
						int	count = GetMaxPointsCount(list);
						bool	first =true;
						// Same separate positive and negative totals as the linear column and bar
						// case, seeded by pointValuesType in the same way.
						for	(int i = 0;i< count;	i++)  
						{
							double positivePoint = 0;
							double negativePoint = 0;
							bool hasPositivePoint = false;
							bool hasNegativePoint = false;
							bool onlyOne = true;
							for(int j = 0; j < list.Count; j++)
							{
								SeriesRender2007 series = (SeriesRender2007) list[j];
								if (!series.IsStatckedSeries) 
								{
									break;
								}
								ChartPointRender2007	chartPoint = series.PointsInternal.getInternalChartPoint(i);

								if (chartPoint != null)  
								{
									double tmp = Convert.ToDouble(chartPoint.YValueOriginal);
									if (!chartPoint.NotPlotted)
									{
										isContainedSeriesVisible = true;
									}
									if(first)
									{
										first = false;
										onlyOne = false;
										if(pointValuesType == 1)
											minValue = tmp;
										else if(pointValuesType == 2)
											maxValue = tmp;
									}
									else
									{
										if(onlyOne)
										{
											onlyOne = false;
											if(pointValuesType == 1 && tmp < minValue)
												minValue = tmp;
											else if(pointValuesType == 2 && tmp > maxValue)
												maxValue = tmp;
										}
									}
									if(tmp < 0)
									{
										hasNegativePoint = true;
										negativePoint += tmp;
									}
									if(tmp > 0)
									{
										hasPositivePoint = true;
										positivePoint += tmp;
									}
								}
							}

							if (hasNegativePoint && negativePoint < minValue)
							{
								minValue = negativePoint;
							}
							if (hasPositivePoint && positivePoint > maxValue)
							{
								maxValue = positivePoint;
							}
						}
						// As in the area and line case, only the final bounds are converted to log
						// values.
						minValue = axis.GetLogValue(minValue);
						maxValue = axis.GetLogValue(maxValue);
					}
				}
			} 
			else if (oneSeries.IsPercentSeries)  
			{
				// Percent-stacked groups always report themselves visible, even when every point
				// is null.
				isContainedSeriesVisible = true;
				// Area percent: at each index the running sum is divided by the sum of absolute
				// values. Example: 2, -1, 1 give sums 2, 1, 2 over 4, so max 0.5, while min stays
				// 0 because pointMin starts there.
				if (oneSeries.IsAreaPercentSeries)  
				{
					int	count =	GetMaxPointsCount(list);
					for	(int i = 0;i<	count;	i++)  
					{
						double pointUnsigned=0, pointMin=0, pointMax=0, point=0;
						for	(int j = 0;j< list.Count; j++)  
						{
							SeriesRender2007 series =	(SeriesRender2007)list[j];
							if (!series.IsPercentSeries) 
							{
								break;
							}
							ChartPointRender2007	chartPoint = series.PointsInternal.getInternalChartPoint(i);
							if (chartPoint != null)  
							{
								double tmp = chartPoint.YValue;
								point += tmp;
								pointUnsigned += Math.Abs(tmp);
								if (point < pointMin)  
								{
									pointMin = point;
								}
								if (point > pointMax)  
								{
									pointMax = point;
								}
							}
						}
						// An index whose values are all zero or null is skipped, which avoids
						// dividing by zero.
						if (pointUnsigned != 0)  
						{
							double min = pointMin/pointUnsigned;
							if (min < minValue)  
							{
								minValue = min;
							}
							min = pointMax/pointUnsigned;
							if (min > maxValue) 
							{
								maxValue = min;
							}
						}
					}
				} 
				else if (oneSeries.IsColumnOrBarPercentSeries) 
				{
					int	count =	GetMaxPointsCount(list);
					double	pMax = 0, pMin = 0;
					bool isMinFirst = true;
					bool isMaxFirst = true;
					double bottomMin = 0;
					double bottomMax = 0;
					bool isBottomMinFirst = true;
					bool isBottomMaxFirst = true;

					// Column and bar percent: at each index, the negative total over the absolute
					// total and the positive total over the absolute total are the two extreme
					// shares. The first series' share marks where the stack starts.
					for	(int i=0; i<count; i++) 
					{
						double localUAll=0, localPositive=0, localNegative=0, firstValue=0;
						for	(int j = 0;j<	list.Count; j++)  
						{
							SeriesRender2007 series	= (SeriesRender2007) list[j];
							if (!series.IsPercentSeries) 
							{
								break;
							}
							ChartPointRender2007 chartPoint =	series.PointsInternal.getInternalChartPoint(i);
							if (chartPoint != null)  
							{
								double chartValue = chartPoint.YValue;
								if (j == 0)
								{
                                    firstValue = chartValue;
								}

								localUAll += Math.Abs(chartValue);
								if (chartValue < 0)
								{
									localNegative += chartValue;
								}
								if (chartValue > 0)
								{
									localPositive +=chartValue;
								}

							}

							// After the last series of an index, the first series' share is
							// recorded. A negative share updates bottomMax, which keeps the one
							// closest to zero; a positive share updates bottomMin, which keeps the
							// smallest. Example: 1 and 3 give a bottom share of 0.25.
							if (j == list.Count - 1)
							{
								// The first series lies at the bottom of the stack
								double bottomPoint = firstValue / localUAll;
								if (bottomPoint < 0)
								{
									if (isBottomMaxFirst)
									{
										bottomMax = bottomPoint;
										isBottomMaxFirst = false;
									}
									else if (bottomPoint > bottomMax)
									{
										bottomMax = bottomPoint;
									}
								}
								if (bottomPoint > 0)
								{
									if (isBottomMinFirst)
									{
										bottomMin = bottomPoint;
										isBottomMinFirst = false;
									}
									else if (bottomPoint < bottomMin)
									{
										bottomMin = bottomPoint;
									}
								}
							}
						}

						if (localUAll != 0)  
						{
							double ratio = localNegative/localUAll;
							// The first non-zero ratio seeds pMin, and later smaller ratios
							// replace it. If no index has a negative value, isMinFirst stays true;
							// the same holds for isMaxFirst and positive values.
							if (isMinFirst && ratio != 0)
							{
								pMin = ratio;
								isMinFirst = false;
							}
							else if (ratio < pMin)
							{
								pMin = ratio;
							}

							ratio = localPositive/localUAll;
							if (isMaxFirst && ratio != 0)
							{
								pMax = ratio;
								isMaxFirst = false;
							}
							else if (ratio > pMax)
							{
								pMax = ratio;
							}
						}
					}
                    // Only positive values: the range runs from the smallest bottom share up to
                    // pMax, which is then 1.0. Example: 1 and 3 give 0.25 to 1.0. With one group
                    // and both bounds automatic, the max is also stored in axis.MaxValue.
                    if(!isMaxFirst && isMinFirst){
                        maxValue=pMax;
                        minValue=bottomMin;
                        if (seperatedListCount == 1 && axis.IsAutoMaximum && axis.IsAutoMinimum)
                        {
                            axis.MaxValue = maxValue;
                        }
                    }else if(isMaxFirst && !isMinFirst){
                        maxValue=bottomMax;
                        minValue=pMin;
                        if (seperatedListCount == 1 && axis.IsAutoMaximum && axis.IsAutoMinimum)
                        {
                            axis.MinValue = minValue;
                        }
                    }else{
                        maxValue = pMax;
                        minValue = pMin;
                    }
				}
				else  
				{
					// Other percent series: at each index the negative total and the positive
					// total are each divided by the absolute total, and the range only widens from
					// 0. Example: 2, -1, 1 give -0.25 and 0.75.
					int	count =	GetMaxPointsCount(list);
					for	(int i = 0;i<	count;	i++)  
					{
						double pointUnsigned=0, pointMin=0, pointMax=0;
						for	(int j = 0;j<	list.Count; j++)  
						{
							SeriesRender2007 series =	(SeriesRender2007) list[j];
							if (!series.IsPercentSeries) 
							{
								break;
							}
							ChartPointRender2007	chartPoint =series.PointsInternal.getInternalChartPoint(i);
							if (chartPoint != null)  
							{
								double tmp = chartPoint.YValue;
								pointUnsigned +=Math.Abs(tmp);
								if(tmp	<	0)
								{
									pointMin += tmp;
								}
								if(tmp	>	0)
								{
									pointMax+=tmp;
								}
							}
						}
						if (pointUnsigned != 0)  
						{
							double min = pointMin/pointUnsigned;
							if (min < minValue)  
							{
								minValue = min;
							}
							double max = pointMax/pointUnsigned;
							if (max > maxValue)  
							{
								maxValue = max;
							}
						}
					}
				}
			} 
			else  
			{
				// Non-stacked series: each plotted point counts on its own, with no summing across
				// series. first is shared by all series of the group, so only the group's first
				// counted point seeds the bounds.
				bool first = true;
				ChartTypeChart[] types =	{	ChartTypeChart.Line,	ChartTypeChart.LineWithDataMarkers	};
				for (int j = 0;j< list.Count; j++)  
				{
					SeriesRender2007 series =	(SeriesRender2007) list[j];

					ChartPointCollectionRender2007 chartPoints = series.PointsInternal;
					double wfSum = 0;
					// smooth series? look for min/max in values for spline
					bool forSpline = series.Smooth && series.IsSpecifedSeries(types);
					// Values are kept in point order so the spline check below can rebuild the
					// curve through them.
					ArrayList splineValues = new ArrayList();

					bool hasErrorBar = false;
					ErrorBarRender2007 errorBar = series.YErrorBarInternal;
					if (errorBar != null && (errorBar.DisplayType != ErrorBarDisplayTypeChart.None))
					{
						hasErrorBar = true;
					}

					for (int i = 0;i< chartPoints.Count; i++)  
					{
						// Not-plotted points are ignored. Error-valued points mark the group
						// visible but never move a bound.
						if (chartPoints[i] != null && chartPoints[i].NotPlotted)
						{
							continue;
						}
						if (chartPoints[i] != null && chartPoints[i].IsYValueError)
						{
							isContainedSeriesVisible = true;
							continue;
						}
						// A null point or a NaN Y value counts as 0, which can pull the range to
						// include zero.
						double value = (chartPoints[i] == null || Double.IsNaN(chartPoints[i].YValue))
							? 0 :chartPoints[i].YValue;
						// Waterfall charts use running totals: each value is added to wfSum, and a
						// subtotal point replaces the sum with its own value. Example: 5, -2,
						// subtotal 10, 4 give 5, 3, 10, 14.
						if (axis.Chart.Type == ChartTypeChart.Waterfall)
						{
							if (chartPoints[i] != null && chartPoints[i].IsSubtotal)
							{
								wfSum = value;
							}
							else
							{
								wfSum += value;
							}
							value = wfSum;
						}
						if (forSpline)
						{
							splineValues.Add(value);
						}
						if (first)  
						{
							// This runs once per group while minValue is still 0, so the sign of
							// the first total decides which side is pinned at zero. Example: 5
							// gives [0, 5] and -3 gives [-3, 0].
							if (axis.Chart.Type == ChartTypeChart.Waterfall)
							{
								if (minValue >= 0)
								{
									if (value >= 0)
									{
										minValue = 0;
										maxValue = value;
									}
									else
									{
										minValue = value;
										maxValue = 0;
									}
								}
								else if (minValue < 0)
								{
									minValue = value;
	                                maxValue = 0;
								}
							}
							else
							{
								// For other charts the first value seeds only the bounds the axis
								// computes automatically. A fixed bound stays 0 here but can still
								// widen below.
								if (axis.IsAutoMinimum)
								{
									minValue = value;
								}
								if (axis.IsAutoMaximum)
								{
									maxValue = value;
								}
							}
							isContainedSeriesVisible = true;
							first = false;
						}  
						else  
						{
							if (value < minValue)  
							{
								minValue = value;
							}
							if (value > maxValue)  
							{
								maxValue = value;
							}
						}
						// Error bars widen the range by the amounts
						// UtilChart2007.GetErrorBarAmount returns, measured from the point's raw
						// YValue. Both moves both bounds, Minus only the min, and Plus only the
						// max.
						if (hasErrorBar && chartPoints[i] != null && !chartPoints[i].IsYValueError)
						{
							double errorAmountMinus = 0;
							double errorAmountPlus = 0;
							double errorAmount = 0;
							double errorMinus = 0;
							UtilChart2007.GetErrorBarAmount(
								series.Chart.ValueAxisInternal, 
								errorBar, 
								chartPoints[i].YValue, 
								i, 
								chartPoints, 
								chartPoints.Count, 
								ref errorAmountMinus,
								ref errorAmountPlus);
							if (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both)
							{
								errorAmount = chartPoints[i].YValue + errorAmountPlus;
								errorMinus = chartPoints[i].YValue - errorAmountMinus;
								if (errorMinus < minValue)
								{
									minValue = errorMinus;
								}
								if (errorAmount > maxValue)
								{
									maxValue = errorAmount;
								}
							}
							else if (errorBar.DisplayType == ErrorBarDisplayTypeChart.Minus)
							{
								errorMinus = chartPoints[i].YValue - errorAmountMinus;
								if (errorMinus < minValue)
								{
									minValue = errorMinus;
								}
							}
							else if (errorBar.DisplayType == ErrorBarDisplayTypeChart.Plus)
							{
								errorAmount = chartPoints[i].YValue + errorAmountPlus;
								if (errorAmount > maxValue)
								{
									maxValue = errorAmount;
								}
							}
						}
					}

					// For histogram and pareto-line charts that count by interval, the range found
					// so far feeds InitHistogramInfo and is replaced by the helper's Min and Max.
					// This runs after each series, so with several series the helper stored on the
					// chart comes from the last one.
					if (Chart2DHelperChart2007.DoHistogramCount(oneSeries))
					{
						HistogramHelper histInfo = InitHistogramInfo(minValue, maxValue, chartPoints);
						minValue = histInfo.Min;
						maxValue = histInfo.Max;
						axis.Chart._HistogramHelper = histInfo;
					}

					// Keep the spline curve from crossing the bottom
					if (forSpline && splineValues.Count > 2)
					{
						using (System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath())
						{
							double[] values = PalCollectionUtil.ToDoubleArray(splineValues);
							PointF[] points = new PointF[values.Length];
							int minCount = 0;
							int maxCount = 0;
							int minIndex = 0;
							int maxIndex = 0;
							// Each point uses its index as X and its value as Y. Values exactly
							// equal to the min or max are counted, and the last matching index is
							// kept.
							for (int i = 0; i < points.Length; i++)
							{
								points[i] = new PointF(i, 
									(float)values[i]);
								if (minValue == values[i])
								{
									minCount++;
									minIndex = i;
								}
								else if (maxValue == values[i])
								{
									maxCount++;
									maxIndex = i;								
								}
							}
							// AddCurve fits a cardinal spline through the points. Because Y here
							// is the data value, bound.Y is the lowest value the curve reaches,
							// and it can dip below the lowest data value.
							if (minCount > 0)
							{
								path.AddCurve(points);
								RectangleF bound = PalDrawingUtil.GetGraphicsPathBounds(path);

								if (bound.Y < minValue)
								{
									// Avoid the line cross the bottom
									if (minCount == 1)
									{
										// Move the only point up a little bit
										if (minIndex == 0)
											minIndex = 1;
										else if (minIndex == values.Length -1)
											minIndex--;
										else
											{
												// With a single minimum, the neighbour beside it is
												// flattened to the minimum: the next point at the
												// start, the previous point at the end, otherwise
												// the lower neighbour. The curve is then rebuilt to
												// measure the new overshoot.
												minIndex = values[minIndex - 1] < values[minIndex + 1]
													? minIndex - 1 : minIndex + 1;
											}
										points[minIndex].Y = (float)minValue;
										path.Reset();
										path.AddCurve(points);
										RectangleF newBound = PalDrawingUtil.GetGraphicsPathBounds(path);

										// Both differences are negative, so the ratio compares the
										// overshoots. Above 0.33, minValue is lowered by 1% of the
										// original overshoot. Example: overshoot -2 against -4
										// gives 0.5, so min drops by 0.02.
										if ((bound.Y - minValue) / (newBound.Y - minValue) > 0.33)
										{
											minValue = minValue + (bound.Y - minValue) / 100;
										}
									}
									else
									{
										// With several equal minima, minValue is always lowered by
										// 1% of the overshoot.
										minValue = minValue + (bound.Y - minValue) / 100;
									}
								}
							}
						}
					}
				}
			}
			return isContainedSeriesVisible;
		}

		/// <summary>
		/// True only for histogram or pareto-line charts whose series layout is not Aggregation and
		/// has IsIntervalLeftClosed set.
		/// </summary>
		private static bool DoHistogramCount(SeriesRender2007 _series)
		{
			bool flag = false;
			SeriesLayoutProperties seriesLayoutProperties	=	_series.LayoutProperties;
			if (_series.Chart.Type == ChartTypeChart.Histogram 
				|| _series.Chart.Type == ChartTypeChart.ParetoLine)
			{
				if (seriesLayoutProperties.LabelOptions == ParentLabelLayoutType.Aggregation)
				{
					return false;
				}
				if (seriesLayoutProperties.IsIntervalLeftClosed)
				{
					flag = true;
				}
			}
			return flag;
		}

		/// <summary>
		/// Builds histogram bins starting at min, each catStep wide. The first bin is closed on
		/// both ends and later bins are open on the left. Example: min 0, step 10 give "[0, 10]"
		/// and "(10, 20]", and 10 lands in the first bin while 15 lands in the second. Plotted,
		/// non-error points are counted into the first bin that matches, with null or NaN counted
		/// as 0. A value outside every bin is not counted. For pareto lines the helper then
		/// reorders and colours the points.
		/// </summary>
		private static HistogramHelper InitHistogramInfo(double min, double max, ChartPointCollectionRender2007 points) 
		{
			HistogramHelper info	=	new HistogramHelper(min, max, points, points.ASeries.LayoutProperties);
			double length	=	max - min;

			int colCount	=	info.colCount;
			int catStep	=	info.CatStep;
			string[] catNames	=	info.CatNames;
			int[]		catCountNums	=	info.CatCountNums;
			double[] catRanges		=	info.CatRanges;

			for (int i=0; i< colCount; i++)
			{
				catNames[i]		=	"";
				catCountNums[i]	=	0;
				double indexPoint	=	min + catStep*i;
				catRanges[i]	=	indexPoint;
				string categoryName="";
				if(i==0)
					categoryName	=	string.Format("[{0}, {1}]", indexPoint, indexPoint+catStep);
				else
					categoryName	=	string.Format("({0}, {1}]", indexPoint, indexPoint+catStep);
				catNames[i] = categoryName;
			}
      
			for (int i=0; i< points.Count; i++)
			{
				if(points[i] != null && points[i].NotPlotted)
					continue;
				if(points[i] != null && points[i].IsYValueError)
					continue;
				double point	=	(points[i] == null || double.IsNaN(points[i].YValue))
					? 0	:	points[i].YValue;
				// Is the current point  in that range?
				for (int j = 0; j < colCount; j++)
				{
					if (j == 0)
					{
						if (catRanges[j] <= point && point <= catRanges[j] + catStep)
						{
							catCountNums[j]	++;
							break;
						}
					}
					else
					{
						if (catRanges[j] < point && point <= catRanges[j] + catStep)
						{
							catCountNums[j]	++;
							break;
						}
					}
				}
			}
			info.Calculate();
			if (points.ASeries.Type == ChartTypeChart.ParetoLine)	
			{
				info.OrderForParetoLine(info);
				info.ManagePointColor(info, points);
			}
			return info;
		}

		/// <summary>
		/// Scans every non-null point of every series, ignoring stacking and NotPlotted. Returns 1
		/// when it finds positive values but no negative ones, 2 when it finds only negative ones,
		/// and 3 when it finds both, or neither because the values are all zero, NaN or null.
		/// </summary>
		internal static int GetPointValueType( ArrayList list )
		{
			bool isPositive = false;
			bool isNegative = false;
			for( int j = 0 ; j < list.Count ; j++ )
			{
				ChartPointCollectionRender2007 chartPoints = ((SeriesRender2007)list[j]).PointsInternal;
				for( int i = 0 ; i < chartPoints.Count ; i++ )
				{
					if( chartPoints[ i ] == null)
						continue;
					double tmp = chartPoints[ i ].YValue;
					if( tmp > 0 )
						isPositive = true;
					else if( tmp < 0 )
						isNegative = true;
				}
			}
			if( isPositive && !isNegative )
				return 1;
			else if( !isPositive && isNegative )
				return 2;
			else
				return 3;
		}


		/// <summary>
		/// Takes each series' X range over points that are non-null and not XNotPlotted. The range
		/// is stretched by the largest Backward and Forward of its visible trendlines, then all
		/// series are merged. Example: X 1..5 with Backward 1 and Forward 2 gives 0..7. Fixed axis
		/// bounds override the result, converted on log axes. Returns whether every series reports
		/// null X values.
		/// </summary>
		private static bool GetMinMaxXValues(System.Collections.IList list, out double minValue, out double maxValue, AxisRender2007 axis)  
		{
			minValue = Double.MaxValue;
			maxValue = Double.MinValue;
			bool first = true;
			double lastMaxValueOfTheSeriesList = Double.MinValue;
			for (int j = 0; j < list.Count; j++)  
			{
				SeriesRender2007 series = (SeriesRender2007) list[j];
				ChartPointCollectionRender2007 chartPoints = series.PointsInternal;
				double	_minValue	=	Double.MaxValue, _maxValue	=	Double.MinValue;
				bool isNotSpecifiedSeries = true;
				for (int i = 0; i < chartPoints.Count; i++)  
				{
					if(chartPoints[i] == null || chartPoints[i].XNotPlotted) 
						continue;
					double value = chartPoints[i].XValue;
					if(isNotSpecifiedSeries)
					{
						_minValue =	value;
						_maxValue =	value;
						isNotSpecifiedSeries=false;
					}
					if (value < _minValue)  
					{
						_minValue = value;
					}
					if (value > _maxValue)  
					{
						_maxValue = value;
					}
				}
				double f = 0;
				double b = 0;
				for (int i = 0; i < series.TrendlinesInternal.Count; i++)
				{
					TrendlineRender2007 trendline = series.TrendlinesInternal.GetInternalTrendline(i);
					if (!trendline.BorderInternal.IsVisible)
						continue;
					if (trendline.Forward > f)
					{
						f = trendline.Forward;
					}
					if (trendline.Backward > b)
					{
						b = trendline.Backward;
					}
				}
				_minValue = _minValue - b;
				_maxValue = _maxValue + f;
				
				if (first)  
				{
				    minValue = _minValue;
					maxValue = _maxValue;
				    first = false;
				}  
				if (_minValue < minValue)  
				{
				    minValue = _minValue;
				}
				if (_maxValue > maxValue)  
				{
					maxValue = _maxValue;
				}
			}
			// If no point was found, the sentinels fall back to 0.
			if (minValue == Double.MaxValue)
			{
				minValue = 0;
			}
			if (maxValue == Double.MinValue)
			{
				maxValue = 0;
			}
			if (!axis.IsAutoMinimum)
			{
				minValue = axis.IsLogarithmic ? axis.GetLogValue(axis.MinValue) : axis.MinValue;
			}
			if (!axis.IsAutoMaximum)
			{
				maxValue = axis.IsLogarithmic ? axis.GetLogValue(axis.MaxValue) : axis.MaxValue;
			}
			return XValueIsNull(list);
		}

		/// <summary>
		/// Keeps the integer part of |val| and snaps the hundredths, plus the fraction, to fixed
		/// steps. (4, 5.71] becomes 5, (5.71, 9.5] becomes 9, then 10, 20 and 30, [58, 96) becomes
		/// 90, and other values above 38 become 50. Anything 4 or below stays as is. Example: 2.25
		/// gives u 25.25, snapped to 20, so the result is 2.2. The sign of val is applied last.
		/// </summary>
		private static double ReCalclateMaxMin(double val)  
		{
			double a = Math.Abs(val);
			double t = 100 * a;
			double u = t % 100 + (a - (int)a);
			if (u >= 58 && u < 96) 
			{
				u = 90;
			}
			else if (u > 38)  
			{
				u = 50;
			}
			else if (u > 28)  
			{
				u = 30;
			}
			else if (u > 19.5)  
			{
				u = 20;
			}
			else if (u > 9.5)
			{
				u = 10;
			}
			else if (u > 5.71) 
			{
				u = 9;
			}
			else if (u > 4)  
			{
				u = 5;
			}	
			double d = (int)t / 100 + u / 100;
			d = d * (val > 0 ? 1 : -1);
			return d;
		}

		/// <summary>
		/// Returns false if either list is empty. Otherwise it compares the first series of each
		/// list: the column, stacked column, 100% column and scatter types match each other, the
		/// bar types match each other, and radar matches radar. Any other primary type gives false.
		/// For a compatible pair the result is true only when at least one of the two value axes is
		/// hidden.
		/// </summary>
		private static bool IsUsingSameValueAxis(
			ChartRender2007 c, 
			IList primarySeries, 
			IList secondarySeries)
		{			
			if (secondarySeries.Count <= 0 || primarySeries.Count <= 0)
				return false;
			AxisRender2007 valueAxis = c.ValueAxisInternal;
			AxisRender2007 value2Axis = c.Value2AxisInternal;
			SeriesRender2007 primarySeriesLast = (SeriesRender2007) primarySeries[0];
			SeriesRender2007 secondarySeriesLast = (SeriesRender2007) secondarySeries[0];
			if (primarySeriesLast.ResembleType == ChartTypeChart.Column || primarySeriesLast.ResembleType == ChartTypeChart.ColumnStacked || 
							primarySeriesLast.ResembleType == ChartTypeChart.Column100PercentStacked || primarySeriesLast.ResembleType == ChartTypeChart.Scatter)
			{
				if (!(secondarySeriesLast.ResembleType == ChartTypeChart.Column || secondarySeriesLast.ResembleType == ChartTypeChart.ColumnStacked || 
					secondarySeriesLast.ResembleType == ChartTypeChart.Column100PercentStacked || secondarySeriesLast.ResembleType == ChartTypeChart.Scatter))
				{
					return false;
				}
			}
			else if (primarySeriesLast.ResembleType == ChartTypeChart.Bar || primarySeriesLast.ResembleType == ChartTypeChart.BarStacked 
				|| primarySeriesLast.ResembleType == ChartTypeChart.Bar100PercentStacked)
			{
				if (!(secondarySeriesLast.ResembleType == ChartTypeChart.Bar || secondarySeriesLast.ResembleType == ChartTypeChart.BarStacked || 
					secondarySeriesLast.ResembleType == ChartTypeChart.Bar100PercentStacked))
				{
					return false;
				}
			}
			else if (primarySeriesLast.ResembleType == ChartTypeChart.Radar)
			{
				if (!(secondarySeriesLast.ResembleType == ChartTypeChart.Radar))
					return false;
			}
			else 
			{
				return false;
			}
			if (!valueAxis.IsVisible || !value2Axis.IsVisible)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns the secondary axis only when the primary is hidden and the secondary visible,
		/// otherwise the primary.
		/// </summary>
		private static AxisRender2007 GetSameValueAxis(ChartRender2007 c)  
		{
			AxisRender2007 valueAxis = c.ValueAxisInternal;
			AxisRender2007 value2Axis = c.Value2AxisInternal;
			if (!valueAxis.IsVisible && value2Axis.IsVisible)
			{
				return value2Axis;
			}
			else  
			{
				return valueAxis;
			}
		}

		/// <summary>
		/// Always returns the opposite of GetSameValueAxis, so the two split the axis pair between
		/// them.
		/// </summary>
		private static AxisRender2007 GetNotVisibleValueAxis(ChartRender2007 c) 
		{			
			AxisRender2007 valueAxis = c.ValueAxisInternal;
			AxisRender2007 value2Axis = c.Value2AxisInternal;
			if (!valueAxis.IsVisible && value2Axis.IsVisible)
			{
				return valueAxis;
			}
			else  
			{
				return value2Axis;
			}
		}

		/// <summary>
		/// Merges the ranges of both series lists measured on the same axis, then lets fixed axis
		/// bounds override, converted on log axes. Returns true only if both lists have all-null Y
		/// values.
		/// </summary>
		internal static bool GetSameMinMaxValues(
			IList primarySeries, 
			IList secondarySeries, 
			out double minValue, 
			out double maxValue, 
			AxisRender2007 axis)
		{
			double minValuePri, maxValuePri;
			GetMinMaxValuesInList(primarySeries, out minValuePri, out maxValuePri, axis);
			double minValueSec,maxValueSec;
			GetMinMaxValuesInList(secondarySeries, out minValueSec, out maxValueSec, axis);
			if (minValuePri < minValueSec)  
			{
				minValue = minValuePri;
			}
			else  
			{
				minValue = minValueSec;
			}
			if (maxValuePri < maxValueSec)  
			{
				maxValue = maxValueSec;
			}
			else  
			{
				maxValue = maxValuePri;
			}
			if (!axis.IsAutoMinimum)
			{
				minValue = axis.IsLogarithmic ? axis.GetLogValue(axis.MinValue) : axis.MinValue;
			}
			if (!axis.IsAutoMaximum)
			{
				maxValue = axis.IsLogarithmic ? axis.GetLogValue(axis.MaxValue) : axis.MaxValue;
			}
			return YValueIsNull(primarySeries) && YValueIsNull(secondarySeries);
		}

		/// <summary>
		/// Each group from SeperateSeries is measured separately. The first group seeds the bounds
		/// and later groups only widen them. With no groups the result is 0..0.
		/// </summary>
		internal static void GetMinMaxValuesInList(IList list, out double minValue, out double maxValue, AxisRender2007 axis)
		{
			IList seperatedList = SeperateSeries(list);
			minValue = 0;
			maxValue = 0;
			for (int i = 0; i < seperatedList.Count; i++)
			{
				double onelistMin, onelistMax;
				GetOneListMinMaxValue((System.Collections.ArrayList) seperatedList[i], out onelistMin, out onelistMax, axis, seperatedList.Count);
				if (i == 0)
				{
					minValue = onelistMin;
					maxValue = onelistMax;
				}
				else
				{
					if( onelistMin < minValue )
						minValue = onelistMin;
					if( onelistMax > maxValue )
						maxValue = onelistMax;
				}
			}
		}

		/// <summary>
		/// Copies scales, bounds and unit settings from sameAxis so that both axes carry the same
		/// scale.
		/// </summary>
		private static void SetValueAxisAsSame(AxisRender2007 axis, AxisRender2007 sameAxis)  
		{
			axis.Scales = sameAxis.Scales;
			axis.MaxValue = sameAxis.MaxValue;
			axis.MinValue = sameAxis.MinValue;
			axis.MajorUnitScale = sameAxis.MajorUnitScale;
			axis.MajorUnit = sameAxis.MajorUnit;
			axis.MinorUnitScale = sameAxis.MinorUnitScale;
			axis.MinorUnit = sameAxis.MinorUnit;
		}

		private static void SetOriginalValueAxis(AxisRender2007 axis)  
		{
			// Snapshots the current scale settings into the Original properties of the same axis.
			axis.OriginalScales = axis.Scales;
			axis.OriginalMaxValue = axis.MaxValue;
			axis.OriginalMinValue = axis.MinValue;
			axis.OriginalMajorUnit = axis.MajorUnit;
			axis.OriginalMinorUnit = axis.MinorUnit;
		}

		private static bool YValueIsNull(IList list)
		{
			// True when every series reports PointsYValueIsNull, and also true for an empty list.
			bool ret = true;
			foreach (SeriesRender2007 series in list)  
			{
				if (!series.PointsYValueIsNull)
				{
					ret = false;
				}
			}
			return ret;
		}
		private static bool XValueIsNull(IList list)
		{
			// True when every series reports PointsXValueIsNull, and also true for an empty list.
			bool ret = true;
			foreach (SeriesRender2007 series in list)  
			{
				if (!series.PointsXValueIsNull)
				{
					ret = false;
				}
			}
			return ret;
		}

		internal static void GetYScales(
			AbstractGraphics g, 
			AxisRender2007 axis, 
			double maxValue, 
			double minValue, 
			bool yValueIsNull, 
			System.Collections.ArrayList scales,
			SeriesCollectionRender2007 nSeries,
			System.Drawing.Rectangle rect,
			bool isDisplayAxisSameAsBar)
		{
			// The first series of the collection supplies the ResembleType passed to the overload
			// that does the work.
			SeriesRender2007 series = nSeries.GetInternalSeries(0);
			GetYScales(g, axis, maxValue, minValue, yValueIsNull, scales, series.ResembleType, rect, isDisplayAxisSameAsBar, nSeries);
		}
    }
}
