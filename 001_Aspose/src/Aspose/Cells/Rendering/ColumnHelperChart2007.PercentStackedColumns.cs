/*
 * Renders stacked line series on a date (time-scale) category axis and 100%-stacked column series
 * on either a plain category axis or a date axis. Each method turns values into pixel positions
 * inside the plot rectangle and draws its series' lines, markers, columns, error bars, high-low
 * lines, drop lines, up/down bars and series lines. Each method returns a list of object arrays
 * describing the data labels to draw. RenderColumnStacked100S is the column entry point; it hands
 * off to RenderTimeScaleColumnStacked100S when the category axis is a time scale. Both column
 * methods pass each column's rectangle and top/bottom flag to RenderSeriesLine, which keeps the
 * previous category's column in a ref list so connectors join neighbouring columns.
 */
using System;
using Aspose.Cells.Collections;
using System.Collections;
using System.Drawing;
using Aspose.Cells;
using Aspose.Cells.Charts;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// Helper class for render columns
	/// </summary>
	internal partial struct ColumnHelperChart2007
	{
		/// <summary>
		/// Builds pixel points for every stacked line series on a time-scale axis, stacking each
		/// point on the Y values of series earlier in display order. Only aSeries gets its line,
		/// markers, error bars and labels. The other series' point lists are still built so
		/// high-low lines, drop lines and up/down bars can span all series. When onlySetErrorBar is
		/// true it only records error-bar info and returns null; otherwise it returns arrays of
		/// {seriesIndex, category index, point, axis} for labels to draw.
		/// </summary>
		private static ArrayList RenderTimeScaleLineStackeds
			(AbstractGraphics g, SeriesRender2007 aSeries, Rectangle rect,float categoryAxisY,bool onlySetErrorBar)
		{
			ChartRender2007 aChart = aSeries.Chart;
			// Plain and marker stacked line types form one stacking group, so series of either
			// type stack on each other.
			ChartTypeChart[] types	=new ChartTypeChart[]{ChartTypeChart.LineStacked,ChartTypeChart.LineStackedWithDataMarkers} ;
			AxisGroupTypeChart aGroup=aSeries.AxisGroup;
			SeriesCollectionRender2007 allSeries = aChart.NSeriesInternal;
			int seriesCount = allSeries.Count;
			// GapWidth is a percentage, so 150 becomes 1.5.
			float gapWidth = aSeries.GapWidth/100f;

			AxisRender2007 cateAxis, valueAxis;
			IntArrayList cateValues;
			// Secondary-axis series use the second pair of axes and the second category labels;
			// labels become integer serial dates under the chart's 1900 or 1904 date system.
			if(aGroup == AxisGroupTypeChart.PrimaryAxis)
			{
				cateAxis = aChart.CategoryAxisInternal;
				valueAxis = aChart.ValueAxisInternal;
				cateValues = Chart2DHelperChart2007.ConvertObjectToInt
					(aChart.NSeriesInternal.CategoryLabelsInternal, aChart.IsDate1904);
			}
			else
			{
				cateAxis = aChart.Category2AxisInternal;
				valueAxis = aChart.Value2AxisInternal;
				cateValues = Chart2DHelperChart2007.ConvertObjectToInt
					(aChart.NSeriesInternal.Category2LabelsInternal, aChart.IsDate1904);
			}
			
			float categoryY = 0;
			// categoryY is the pixel row of value zero: with min -1, max 3, height 400 and top 0,
			// zero lies 3/4 of 400 = 300 px below the top, or 300 px above the bottom when the
			// value axis is reversed.
			if(!valueAxis.IsPlotOrderReversed)
			{
				categoryY = rect.Y + (float)valueAxis.MaxValue/(float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height ;
			}
			else
			{
				categoryY = rect.Bottom -(float)valueAxis.MaxValue/(float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
			}
			
			double minY = valueAxis.MinValue;
			double maxY = valueAxis.MaxValue;

			bool isDropLineShow = aSeries.HasDropLines;
			LineRender dropLine = aSeries.DropLinesInternal;
			LineRender highLowLine = aSeries.HighLowLinesInternal;
			ChartFrameRender2007 upBars = aSeries.UpBarsInternal;
			ChartFrameRender2007 downBars = aSeries.DownBarsInternal;
			int cateValuesCount = cateValues.Count;
			TimeUnitChart baseUnit = cateAxis.BaseUnitScale;
			int min = (int)cateAxis.MinValue;
			int max = (int)cateAxis.MaxValue;
			float countInAxis  = 0f;
				
			// countInAxis is the number of base-unit slots across the plot. Between categories, or
			// with a data table, one extra slot gives the last date a full slot. On ticks the span
			// is max minus min units, forced to at least 1 to avoid dividing by zero, plus half a
			// slot when IsAddUnit is set. Example: day units spanning 10 days give 11 slots or 10
			// slots.
			if(cateAxis.AxisBetweenCategories || aChart.IsDataTableShown)
			{
				countInAxis = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit,max,min,aChart.IsDate1904)+1;
			}
			else
			{
				countInAxis = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit,max,min,aChart.IsDate1904);
				if (countInAxis == 0) countInAxis = 1;
				if(cateAxis.IsAddUnit)
				{
					countInAxis += 0.5f;
				}
			}

			// Pixel width of one base unit: 550 px over 11 slots is 50 px per day.
			double dateWidth = (double)rect.Width/countInAxis ;	
			float majorX = 0;
			ArrayList dataLabelShown =  new ArrayList();				
			ArrayList markerRetainList = new ArrayList();
			ArrayList pointFs = new ArrayList();
			// seriesList is in display order, and a series' display order is its position in this
			// list, so the stacking loop below sums exactly the series listed before it.
			IList seriesList = allSeries.GetSpecifiedSeriesListByOrder(aGroup,types);
			for(int index = 0;index < seriesList.Count;index ++)
			{
				
				SeriesRender2007 lineSeries = (SeriesRender2007)seriesList[index];
				// While the chart is being calculated only aSeries is processed, so pointFs then
				// holds a single list.
				if(aChart.IsCalculating)
				{
					if(!lineSeries.Equals(aSeries))
					{
						continue;
					}				
				}
				int displayOrder = allSeries.GetSpecifiedSeriesDisplayOrder(lineSeries,aGroup,types);
				int seriesIndex = lineSeries.Index;
				ArrayList pointList = new ArrayList();
				IntArrayList pointIndexList = new IntArrayList();
				IntArrayList notPlottedIndex = new IntArrayList();
				for(int cateValueIndex = 0;cateValueIndex < cateValuesCount;cateValueIndex ++)
				{
					// A category with no point gets a null placeholder in the else branch, so list
					// positions stay aligned with category indexes.
					ChartPointRender2007 linePoint = lineSeries.PointsInternal.getInternalChartPoint(cateValueIndex);
					if(linePoint != null)
					{	
						int cateValue = cateValues[cateValueIndex];
						int chartPointIntValue = cateValue;
						// The date is rounded to the base unit before measuring its distance from
						// min; chartPointIntValue keeps the raw value for the label range test.
						cateValue = AxisHelperChart2007.FormatDateTime(baseUnit, cateValue, aChart.IsDate1904);
						
						
						// A date 3 base units after min at 50 px per unit gives dateX = 150.
						int dateDelta = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, cateValue, min, aChart.IsDate1904);
						float dateX = (float)(dateWidth * dateDelta);

						// Pixel distance from this date to the next major tick; after the loop
						// majorX holds the last computed value, which sets the up/down bar width.
						majorX = (float)(dateWidth * AxisHelperChart2007.GetCountOfbaseUnit(baseUnit,
								AxisHelperChart2007.GetNextScale(cateAxis.BaseUnitScale,cateAxis.MajorUnitScale,(int)cateAxis.MajorUnit, cateValue, aChart.IsDate1904), cateValue, aChart.IsDate1904));
					
						// Between-category placement centres the point in its slot.
						if(cateAxis.AxisBetweenCategories || aChart.IsDataTableShown)
						{
							dateX += (float)(dateWidth/2);
						}
						
						float pointX = 0;
						if(cateAxis.IsPlotOrderReversed)
						{
							pointX = rect.X + rect.Width -	dateX;
						}
						else
						{
							pointX = rect.X + dateX;
						}
						
						double lineValue = linePoint.YValue;
						double drawValue = lineValue;
						// Stacking adds the Y of every earlier series at the same category and
						// skips missing points; positive and negative values share one running sum
						// here, unlike the column methods.
						for(int i = 0; i < displayOrder;i ++)
						{
							ChartPointRender2007 displayAbovePoint = 
								((SeriesRender2007)seriesList[i]).PointsInternal.getInternalChartPoint
								(cateValueIndex);
							if(displayAbovePoint == null) continue;
							double displayAboveValue = displayAbovePoint.YValue;
							drawValue += displayAboveValue;
						}

						// pointY is a pixel distance from the zero line, not yet a coordinate; the
						// sign of drawValue picks the direction below. Example: drawValue 2 on a
						// range of 4 over 400 px gives 200 px.
						float pointY = (float)(Math.Abs(drawValue)/(valueAxis.MaxValue - valueAxis.MinValue)*rect.Height);
					
						// Error bars come only from aSeries and only for its plotted points with a
						// valid Y. The bar is placed at the stacked position, but its amounts come
						// from the point's own value.
						ErrorBarRender2007 bar = aSeries.YErrorBarInternal;
						if(bar != null && bar.DisplayType != ErrorBarDisplayTypeChart.None &&
							lineSeries.Equals(aSeries) && !linePoint.IsYValueError&&!linePoint.NotPlotted)
						{
							PointF errorPt = new PointF((float)pointX,categoryY);
							double pre = 0;
							double post = 0;
							float errorBarWidth = 0;
							float errorBarHeight = 0;
							if(bar != null)
							{
								
								UtilChart2007.GetErrorBarAmount(valueAxis, bar, lineValue, cateValueIndex, aSeries.PointsInternal, 
									cateValuesCount,ref pre, ref post);
								// Both amounts are scaled like pointY, so despite their names both
								// are vertical pixel lengths (below and above the point).
								errorBarWidth = (float)pre/
									(float)(valueAxis.MaxValue-valueAxis.MinValue)*rect.Height;
								errorBarHeight = (float)post/
									(float)(valueAxis.MaxValue-valueAxis.MinValue)*rect.Height;

								// Positive values move up (smaller Y) on a normal value axis and
								// down on a reversed one.
								if(!valueAxis.IsPlotOrderReversed)
								{
									if(drawValue < 0)
									{
										errorPt.Y += pointY;
									}
									else
									{
										errorPt.Y -= pointY;
									}
								}
								else
								{
									if(drawValue < 0)
									{
										errorPt.Y -= pointY;
									}
									else
									{
										errorPt.Y += pointY; 
									}
								}								
							}
							if(lineSeries.Equals(aSeries))bar.AddErrorBarInfo(errorPt,errorBarWidth,errorBarHeight);
						}
						
						// In error-bar-only mode the rest of the point handling is skipped, so
						// nothing is drawn or collected for labels.
						if(onlySetErrorBar)continue;
						// Turns the distance into an absolute Y measured from categoryY, using the
						// same direction rule as the error bar.
						if(!valueAxis.IsPlotOrderReversed)
						{
							if(drawValue < 0)
							{
								pointY = categoryY + pointY ;

							}
							else
							{
								pointY = categoryY - pointY;
							}
						}
						else
						{
							if(drawValue < 0)
							{
								pointY = categoryY - pointY ;

							}
							else
							{
								pointY = categoryY + pointY;
							}
						}
						
						PointF pointRender = new PointF(pointX,pointY);
						// Not-plotted points are still inserted to hold their position and are
						// nulled after the loop.
						if(linePoint.NotPlotted)notPlottedIndex.Add(cateValueIndex);

						// pointList and pointIndexList are built in parallel; the null
						// placeholders below go to the front when the category axis is reversed
						// and to the end otherwise, so both paths must keep the same order.
						ChartUtil.InsertToPointList(pointRender ,pointList,pointIndexList,cateValueIndex,	cateAxis.IsPlotOrderReversed);
						if(lineSeries.Equals(aSeries)&&!linePoint.NotPlotted)
						{
							markerRetainList.Add(pointRender);
						
							object[]	dataLabelParas = {seriesIndex,cateValueIndex,pointRender,cateAxis};
							// A label is kept only when the raw date is at least the axis min and
							// the rounded date is at most the axis max.
							if(IsLineDataLabelShown(linePoint,maxY,minY)&&
								chartPointIntValue >= min && cateValue <= max)
							{
								dataLabelShown.Add(dataLabelParas);
							}
						}
					}
					else
					{
						if(cateAxis.IsPlotOrderReversed)
						{
							pointList.Insert(0, null);
							pointIndexList.Insert(0, cateValueIndex);
						}
						else
						{
							
							pointList.Add(null);
							pointIndexList.Add(cateValueIndex);
						}
						// A null in the marker list keeps marker positions aligned with
						// categories.
						if(lineSeries.Equals(aSeries))markerRetainList.Add(null);
					}
				}

				// Points flagged as not plotted become null only now, after every position is in
				// place, so the line breaks there.
				ChartUtil.SetNotPlottedPointToNull(pointList, pointIndexList, notPlottedIndex);
				if(lineSeries.Equals(aSeries))
				{
					// Only aSeries draws its line; the other lists are kept in pointFs for the
					// high-low, drop and bar pass.
					RenderLineByPointList(g, lineSeries, pointList, pointIndexList, rect);
				}
				pointFs.Add(pointList);

			}
			
			// Callers using error-bar-only mode get null, not an empty list.
			if(onlySetErrorBar)return null;
			if(!aChart.IsCalculating)
			{
				Aspose.Cells.Rendering.XYScatterHelperChart2007.RenderMarkerByPointList(
					g, aSeries, markerRetainList, rect);
			}
			if(!aChart.IsCalculating&&(aSeries.HasHighLowLines||aSeries.HasDropLines||aSeries.HasUpDownBars))
			{
				// For each category, tracks the highest and lowest pixel Y among series with a
				// usable point, and the Y of the first and last series in display order. maxValue
				// and minValue are pixel rows, so on a normal axis minValue is the highest point
				// on screen.
				for(int j = 0;j < cateValuesCount;j ++)
				{
					bool fisrtCompelete = false;
					bool sencondCompelete = false;
					float maxValue = 0f;
					float minValue = 0f;
					float finalValue = 0f;
					bool firstComplete = false;
					bool secondComplete = false;
					float firstValue = 0;
					float secondValue = 0;
					for(int i = 0; i < pointFs.Count;i ++)
					{
						ArrayList currentSeries = ((ArrayList)pointFs[i]);
						SeriesRender2007 aLine = (SeriesRender2007)seriesList[i];
						ChartPointRender2007 p = aLine.PointsInternal.getInternalChartPoint(j);
						// Points with an X error or a #N/A Y contribute nothing to the extremes or
						// the bar ends.
						if( p != null && (p.IsXValueError || p.YValueIsErrorNA))
						{
							
						}
						else if ( currentSeries.Count > j && currentSeries[j] != null )
						{
							PointF currentPoint = ((PointF)currentSeries[j]);
							finalValue = currentPoint.X;
							// The first valid point seeds both extremes, the second orders them,
							// and later points widen the range.
							if(!fisrtCompelete)
							{
								maxValue = currentPoint.Y;
								minValue = currentPoint.Y;
								fisrtCompelete = true;
							}
							else
							{
								if(!sencondCompelete)
								{
									if(maxValue < currentPoint.Y)
									{
										minValue = maxValue;
										maxValue = currentPoint.Y;
										sencondCompelete = true;
									}
									else
									{
										minValue = currentPoint.Y;
										sencondCompelete = true;
									}
								}
								else
								{
									if(maxValue < currentPoint.Y)
									{
										maxValue = currentPoint.Y;
									}
									if(minValue > currentPoint.Y)
									{
										minValue = currentPoint.Y;
									}
								}
							}
							// firstValue comes only from series 0 and secondValue only from the
							// last series; with a single series the i == 0 branch wins, so
							// secondComplete stays false and no bar is drawn.
							if(i == 0)
							{
								firstValue =  currentPoint.Y;
								firstComplete = true;
							}
							else if(i == pointFs.Count - 1)
							{
								secondValue = currentPoint.Y;
								secondComplete = true;
							}
						}
					}
					// High-low and drop lines are painted only when aSeries is last in display
					// order, so they appear once per category. A high-low line needs at least two
					// valid points; otherwise a drop line runs from minValue to categoryAxisY.
					if(aSeries.Equals(seriesList[seriesList.Count - 1]))
					{
						if(aSeries.HasHighLowLines&&fisrtCompelete&&sencondCompelete)
						{
							highLowLine.Paint(finalValue, maxValue, finalValue, minValue);
						}
						else if(isDropLineShow&&fisrtCompelete)
						{
							dropLine.Paint(finalValue, minValue, finalValue, categoryAxisY);
						}
					}

					// Bar width is majorX / (1 + gap): majorX 60 and gap 1.5 give 24 px, centred
					// on finalValue, the X of the last valid point.
					if(aSeries.HasUpDownBars)
					{
						if(firstComplete&&secondComplete)
						{
							int width = (int)(majorX/(1+gapWidth));
							RectangleF itemRect = new RectangleF();
							// firstValue <= secondValue in pixels means the last series sits at or
							// below the first on screen, which draws a down bar.
							if(firstValue <= secondValue)
							{
								itemRect.Width = width;
								itemRect.Height = secondValue - firstValue;
								itemRect.X = finalValue - itemRect.Width/2;
								itemRect.Y = firstValue;
								RenderUpDownBar(g, downBars, itemRect);
							}
							else
							{
								itemRect.Width = width;
								itemRect.Height = firstValue - secondValue;
								itemRect.X = finalValue - itemRect.Width/2;
								itemRect.Y = secondValue;
								RenderUpDownBar(g, upBars, itemRect);
							}
						}
					}
				}
			}
			return dataLabelShown;
				
		}
	
		/// <summary>
		/// Draws one 100%-stacked column series on a plain category axis and delegates time-scale
		/// axes to RenderTimeScaleColumnStacked100S. Each column's height is |value| divided by the
		/// sum of |values| of all series at that category. Its far end adds the same-sign values of
		/// earlier series. Returns label arrays of {seriesIndex, point index, clipped rect, axis,
		/// isTop}.
		/// </summary>
		internal static ArrayList RenderColumnStacked100S(AbstractGraphics g, SeriesRender2007 aSeries,
			Rectangle rect, int maxPointsCount)
		{
			ChartRender2007 aChart = aSeries.Chart;

			AxisGroupTypeChart aGroup = aSeries.AxisGroup;
			ChartTypeChart aType = ChartTypeChart.Column100PercentStacked;
			SeriesCollectionRender2007 allSeries = aChart.NSeriesInternal;
			int seriesCount = allSeries.Count;

			int categorySeriesCount;
			AxisRender2007 cateAxis, valueAxis;
			if(aGroup == AxisGroupTypeChart.PrimaryAxis)
			{
				cateAxis = aChart.CategoryAxisInternal;
				valueAxis = aChart.ValueAxisInternal;
				// categorySeriesCount counts the 100%-stacked column series on this axis group and
				// sets how many column widths share a category slot.
				categorySeriesCount = allSeries.GetSeriesCount(AxisGroupTypeChart.PrimaryAxis,
					aType);
			}
			else
			{
				cateAxis = aChart.Category2AxisInternal;
				valueAxis = aChart.Value2AxisInternal;
				categorySeriesCount = allSeries.GetSeriesCount(AxisGroupTypeChart.SecondaryAxis,
					aType);
			}

			if(cateAxis.CategoryType == CategoryTypeChart.TimeScale)
			{
				return RenderTimeScaleColumnStacked100S(g, aSeries, rect);
			}

			float categoryY = 0;
			if(!valueAxis.IsPlotOrderReversed)
			{
				categoryY = rect.Y + (float)valueAxis.MaxValue/(float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height ;
			}
			else
			{
				categoryY = rect.Bottom -(float)valueAxis.MaxValue/(float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
			}

			// Overlap and GapWidth are percentages turned into fractions.
			float sepsWidth = aSeries.Overlap/100f;
			float gapWidth = aSeries.GapWidth/100f;
			ArrayList dataLabelShown = new ArrayList();
			float countInAxis  = 0f;

			// One slot per point, unless the axis is combined with a scatter chart, where the axis
			// max sets the count.
			int cateValuesCount = maxPointsCount;
			if(cateAxis.IsCombineScatter)
			{
				cateValuesCount = (int)cateAxis.MaxValue;
			}
			// Between categories there are N slots; on ticks there are N-1 (at least 1), plus half
			// a slot when IsAddUnit is set. Example: 5 points over 500 px between categories give
			// 100 px per category.
			if(cateAxis.AxisBetweenCategories || aChart.IsDataTableShown)
			{
				countInAxis = cateValuesCount;
			}
			else
			{
				countInAxis = (cateValuesCount-1);
				if(countInAxis == 0) countInAxis = 1;
				if(cateAxis.IsAddUnit)
				{
					countInAxis += 0.5f;
				}
			}

			double dateWidth = (double)rect.Width/countInAxis;
		
			float stackedX = 0;
			
			IList seriesList = allSeries.GetSpecifiedSeriesListByOrder(aGroup,aType);
			int displayOrder = allSeries.GetSpecifiedSeriesDisplayOrder(aSeries,aGroup,aType);
			// If aSeries is not in the stacking list nothing is drawn and an empty list is
			// returned.
			if(displayOrder == -1)
			{
				return dataLabelShown;
			}
			int seriesIndex = aSeries.Index;

			ChartPointCollectionRender2007 points = aSeries.PointsInternal;
			
			ArrayList pointsSeriesLine = new ArrayList();
			for(int i = 0;i < points.Count; i++)
			{
				ChartPointRender2007 point = points.getInternalChartPoint(i);
				// Divides the slot among the columns, minus overlapped parts, plus the gap.
				// Example: dateWidth 100, 2 series, overlap 1, gap 1.5 gives 100 / (2 - 1 + 1.5) =
				// 40 px.
				float subItemWidth = (float)dateWidth/(categorySeriesCount - sepsWidth * (categorySeriesCount-1) +  gapWidth);
				float sepWidthItemWidth = subItemWidth * sepsWidth;
				float gapWidthItemWidth = subItemWidth * gapWidth;
				 
				// With full overlap, subItemWidth equals sepWidthItemWidth, so every series gets
				// offset 0 and the stack shares one X.
				stackedX = displayOrder * (subItemWidth - sepWidthItemWidth);
				float pointX = (float)dateWidth*i + gapWidthItemWidth / 2 + stackedX;
				
				// On ticks the column shifts left half a slot so the category is centred on its
				// tick.
				if(!cateAxis.AxisBetweenCategories && !aChart.IsDataTableShown)pointX -= (float)(dateWidth/2);

				if(cateAxis.IsPlotOrderReversed)
				{
					// Mirrored from the right edge; subtracting subItemWidth keeps pointX the
					// column's left edge.
					pointX = rect.X + rect.Width - pointX - subItemWidth;
				}
				else
				{
					pointX = rect.X + pointX;
				}
				ArrayList columnInfo = new ArrayList();
				if(point != null)
				{	
					double lineValue = point.YValue;
					double drawValueAll = lineValue;
					double drawValueSum = 0;
					// drawValueAll adds earlier series' values of the same sign only (above zero
					// for positive, zero or below for negative), so positives stack up and
					// negatives stack down separately.
					if(lineValue >= 0)
					{
						for(int i2 =0;i2 < displayOrder;i2 ++)
						{
							ChartPointRender2007 displayAbovePoint = 
								((SeriesRender2007)seriesList[i2]).PointsInternal.getInternalChartPoint(i);
							if(displayAbovePoint != null)
							{
								double displayAboveValue = displayAbovePoint.YValue;
								if(displayAboveValue > 0)
								{
									drawValueAll += displayAboveValue;
								}
							}
						}
					}
					else
					{
						for(int i2 = 0;i2 < displayOrder;i2 ++)
						{
							ChartPointRender2007 displayAbovePoint = 
								((SeriesRender2007)seriesList[i2]).PointsInternal.getInternalChartPoint(i);
							if(displayAbovePoint != null)
							{
								double displayAboveValue = displayAbovePoint.YValue;
								if(displayAboveValue <= 0)
								{
									drawValueAll += displayAboveValue;
								}
							}
						}
					}
					
					// The total uses absolute values of all series, including later ones, so the
					// shares of one category add up to 1.
					for(int i2 =0;i2 < seriesList.Count;i2 ++)
					{
						ChartPointRender2007 displayAbovePoint = 
							((SeriesRender2007)seriesList[i2]).PointsInternal.getInternalChartPoint(i);
						if(displayAbovePoint != null)
						{
							double displayAboveValue = displayAbovePoint.YValue;
							drawValueSum += Math.Abs(displayAboveValue);
						}
					}
					
					// a is the column height and f the distance from the zero line to its far end.
					// Example: values 2, 3, 5, this series second: sum 10, a = 0.3 and f = 0.5 of
					// the scale, i.e. 120 and 200 px on a 0..1 axis of 400 px.
					float a = 0, f = 0;
					// When every value is zero the sum is zero, a and f stay 0, and the column is
					// treated as zero-height.
					if( drawValueSum !=0)
					{
						a = (float)(Math.Abs(lineValue)/drawValueSum/
							(valueAxis.MaxValue-valueAxis.MinValue)*rect.Height);
						f = (float)(Math.Abs(drawValueAll)/drawValueSum/
							(valueAxis.MaxValue-valueAxis.MinValue)*rect.Height);
					}

					bool isZero = false;
					if(a == 0)
					{
						 isZero = true;
					}
					
					ErrorBarRender2007 bar = aSeries.YErrorBarInternal;
					if(bar != null && bar.DisplayType != ErrorBarDisplayTypeChart.None
						&& !point.IsYValueError)
					{
						PointF errorPt = new PointF(pointX + subItemWidth / 2,categoryY);
						double pre = 0;
						double post = 0;
						float errorBarWidth = 0;
						float errorBarHeight = 0;
						if(bar != null)
						{
								
							// Error amounts are divided by the total so they are in the same share
							// units as the column; the bar sits at the column's horizontal centre
							// at its far end.
							UtilChart2007.GetErrorBarAmount(valueAxis, bar, lineValue, i, aSeries.PointsInternal, 
								maxPointsCount,ref pre, ref post);
							post = drawValueSum == 0 ? 0 : post / drawValueSum;
							pre = drawValueSum == 0 ? 0 : pre / drawValueSum;
							errorBarWidth = (float)pre/
								(float)(valueAxis.MaxValue-valueAxis.MinValue)*rect.Height;
							errorBarHeight = (float)post/
								(float)(valueAxis.MaxValue-valueAxis.MinValue)*rect.Height;

							if(!valueAxis.IsPlotOrderReversed)
							{
								if(lineValue < 0)
								{
									errorPt.Y += f;
								}
								else
								{
									errorPt.Y -= f;
								}
							}
							else
							{
								if(lineValue < 0)
								{
									errorPt.Y -= f;
								}
								else
								{
									errorPt.Y += f; 
								}
							}								
						}
						bar.AddErrorBarInfo(errorPt,errorBarWidth,errorBarHeight);
					}
					
					// f becomes the rectangle's top: a positive column on a normal axis has its
					// far end on top, while a negative one has its far end at the bottom, so a is
					// subtracted.
					if(!valueAxis.IsPlotOrderReversed)
					{
						if(lineValue < 0)
						{
							f = categoryY + f - a ;

						}
						else
						{
							f = categoryY - f;
						}
					}
					else
					{
						if(lineValue < 0)
						{
							f = categoryY - f ;

						}
						else
						{
							f = categoryY + f - a;
						}
					}
				
					RectangleF columnRect = new RectangleF(pointX,f,subItemWidth,a);
					// The unclipped rectangle is kept for the label visibility test.
					RectangleF dataLabelRect = new RectangleF(columnRect.X,columnRect.Y,columnRect.Width,columnRect.Height);
					// Clips to the plot area vertically, allowing 1 px of overflow at the bottom.
					if(columnRect.Y < rect.Y)
					{
						columnRect.Height -= rect.Y - columnRect.Y;
						columnRect.Y = rect.Y;
					}
					if(columnRect.Bottom > rect.Bottom + 1)
					{
						columnRect.Height-= columnRect.Bottom - rect.Bottom;
					}
					// Columns lying entirely outside the plot horizontally are skipped, along with
					// their label and series-line entry.
					if (columnRect.Right >= rect.X && columnRect.Left <= rect.Right)
					{
						if(columnRect.X < rect.X)
						{
							columnRect.Width -= rect.X - columnRect.X;
							columnRect.X = rect.X;
						}
						else if(columnRect.Right > rect.Right)
						{
							columnRect.Width-= columnRect.Right - rect.Right;
						}
						

						// A column clipped to less than about a third of its full width is neither
						// drawn nor labelled.
						if(columnRect.Width + 1 >= (subItemWidth - 1)/3)
						{
							if(!isZero)
							{
								RenderColumn(g,point,columnRect,categoryY,valueAxis,rect);
							}
							// isTop is true when the column's centre is above the zero line, false
							// for other nonzero values, and for a zero value follows the value
							// axis direction.
							bool isTop;
							if(columnRect.Y + columnRect.Height/2 < categoryY)
							{
								isTop = true;
							}
							else if(lineValue != 0)
							{
								isTop = false;
							}
							else
							{
								isTop = !valueAxis.IsPlotOrderReversed;
							}
							object[] dataLabelParas = {seriesIndex,i,columnRect,cateAxis,isTop};
							if(!point.NotPlotted&&IsColumnDataLabelShown(dataLabelRect,rect,point.DataLabelsInternal,isZero))
							{
								dataLabelShown.Add(dataLabelParas);
							}

						
							// columnInfo holds {rect, isTop} only when series lines are on;
							// otherwise it stays empty.
							if(aSeries.HasSeriesLines)
							{
								columnInfo.Add(columnRect);
								columnInfo.Add(isTop);
							}
						}
					}
				}
				// Runs for every category; an empty columnInfo leaves the earlier column stored,
				// so the next line bridges the gap.
				RenderSeriesLine(g, aSeries, ref pointsSeriesLine, columnInfo);
			}
			return dataLabelShown;

		}

		/// <summary>
		/// Joins the previous category's column to the current one when series lines are on; each
		/// list holds {RectangleF, isTop}. If the previous column lies to the left, the line runs
		/// from its right edge to the current left edge, otherwise the reverse. Each end uses the
		/// top or bottom by its flag. A non-empty current list then becomes previous.
		/// </summary>
		private static void RenderSeriesLine
			(AbstractGraphics g, SeriesRender2007 aSeries, ref ArrayList previous, ArrayList current)
		{
			if(previous.Count > 0 && current.Count > 0 && aSeries.HasSeriesLines)
			{
				RectangleF previousRect = (RectangleF)previous[0];
				bool isPre = (bool)previous[1];
				RectangleF currentRect = (RectangleF)current[0];
				bool isCur = (bool)current[1];
				PointF pre, cur;
				if(previousRect.X < currentRect.X)
				{
					if(isPre)
					{
						pre = new PointF(previousRect.Right, previousRect.Top);
					}
					else
					{
						pre = new PointF(previousRect.Right, previousRect.Bottom);
					}

					if(isCur)
					{
						cur = new PointF(currentRect.Left, currentRect.Top);
					}
					else 
					{
						cur = new PointF(currentRect.Left, currentRect.Bottom);
					}
				}
				else
				{
					if(isPre)
					{
						pre = new PointF(previousRect.Left, previousRect.Top);
					}
					else
					{
						pre = new PointF(previousRect.Left, previousRect.Bottom);
					}

					if(isCur)
					{
						cur = new PointF(currentRect.Right, currentRect.Top);
					}
					else 
					{
						cur = new PointF(currentRect.Right, currentRect.Bottom);
					}
				}
				aSeries.SeriesLinesInternal.Paint(cur, pre);
			}
			if(current.Count > 0)
			{
				previous = current;
			}
		}
		/// <summary>
		/// Time-scale version of the 100%-stacked column: X comes from each date's base-unit
		/// distance to the axis min, and heights, stacking and clipping follow the category
		/// version.
		/// </summary>
		private static ArrayList RenderTimeScaleColumnStacked100S(AbstractGraphics g, SeriesRender2007 aSeries,Rectangle rect)
		{
			ChartRender2007 aChart = aSeries.Chart;

			AxisGroupTypeChart aGroup = aSeries.AxisGroup;
			ChartTypeChart aType = ChartTypeChart.Column100PercentStacked;
			SeriesCollectionRender2007 allSeries = aChart.NSeriesInternal;	
			int seriesCount = allSeries.Count;

			int categorySeriesCount;
			float sepsWidth = aSeries.Overlap/100f;
			float gapWidth = aSeries.GapWidth/100f;
			AxisRender2007 cateAxis, valueAxis;
			IntArrayList cateValues;
			if(aGroup == AxisGroupTypeChart.PrimaryAxis)
			{
				cateAxis = aChart.CategoryAxisInternal;
				valueAxis = aChart.ValueAxisInternal;
				categorySeriesCount = allSeries.GetSeriesCount(AxisGroupTypeChart.PrimaryAxis,
					aType);
				cateValues = Chart2DHelperChart2007.ConvertObjectToInt
					(aChart.NSeriesInternal.CategoryLabelsInternal, aChart.IsDate1904);
			}
			else
			{
				cateAxis = aChart.Category2AxisInternal;
				valueAxis =aChart.Value2AxisInternal;
				categorySeriesCount = allSeries.GetSeriesCount(AxisGroupTypeChart.SecondaryAxis,
					aType);
				cateValues = Chart2DHelperChart2007.ConvertObjectToInt
					(aChart.NSeriesInternal.Category2LabelsInternal, aChart.IsDate1904);
			}
			
			float categoryY = 0;
			if(!valueAxis.IsPlotOrderReversed)
			{
				categoryY = rect.Y + (float)valueAxis.MaxValue/(float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height ;
			}
			else
			{
				categoryY = rect.Bottom -(float)valueAxis.MaxValue/(float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
			}
			double minY = valueAxis.MinValue;
			double maxY = valueAxis.MaxValue;

			ArrayList dataLabelShown = new ArrayList();
			int cateValuesCount = cateValues.Count;
			TimeUnitChart baseUnit = cateAxis.BaseUnitScale;
			int min = (int)cateAxis.MinValue;
			int max = (int)cateAxis.MaxValue;
			float countInAxis  = 0f;
				
			if(cateAxis.AxisBetweenCategories||aChart.IsDataTableShown)
			{
				countInAxis = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit,max,min,aChart.IsDate1904)+1;
			}
			else
			{
				countInAxis = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit,max,min,aChart.IsDate1904);
				if (countInAxis == 0) countInAxis = 1;
				if(cateAxis.IsAddUnit)
				{
					countInAxis += 0.5f;
				}
			}

			double dateWidth = (double)rect.Width/countInAxis ;	
			
			ArrayList columns = new ArrayList();
			for(int j = 0;j < cateValuesCount;j ++)
			{
				ChartPointRender2007 point = aSeries.PointsInternal.getInternalChartPoint(j);
				
				// sbWidth is one column's pixel width; sepWidth and gapWidth2 are the overlap and
				// gap lengths derived from it.
				float sbWidth = CalcColumnWidth(dateWidth, categorySeriesCount, sepsWidth, gapWidth);
				float sepWidth = sbWidth * sepsWidth;
				float gapWidth2 = sbWidth * gapWidth;
				
				int cateValue = cateValues[j];
				int chartPointIntValue = cateValue;
				cateValue = AxisHelperChart2007.FormatDateTime(baseUnit, cateValue, aChart.IsDate1904);
				
				
				int dateDelta = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, cateValue, min, aChart.IsDate1904);
				float dateX = (float)(dateWidth * dateDelta);

				// On ticks the slot shifts left half a unit so the date is centred on its tick.
				if(!cateAxis.AxisBetweenCategories && !aChart.IsDataTableShown)
				{
					dateX -= (float)(dateWidth/2);
				}

				
				float cateX = 0;
				// Reversed axes mirror from the right edge and subtract sbWidth so cateX stays the
				// left edge; both branches inset by 1 px.
				if(cateAxis.IsPlotOrderReversed)
				{
					cateX = rect.X + rect.Width 
						-	dateX - gapWidth2 / 2 - sbWidth - 1;
				}
				else
				{
					cateX = rect.X + dateX + gapWidth2 / 2 + 1;
				}

				IList seriesList = allSeries.GetSpecifiedSeriesListByOrder(aGroup,aType);
				int displayOrder = allSeries.GetSpecifiedSeriesDisplayOrder(aSeries,aGroup,aType);
				// If aSeries is not in the stacking list, an empty list is returned before any
				// column is drawn.
				if(displayOrder == -1)return dataLabelShown;
				int seriesIndex = aSeries.Index;
				
				// Later series step by column width minus overlap, in the plot direction.
				if(cateAxis.IsPlotOrderReversed)
				{
					cateX -= displayOrder * (sbWidth-sepWidth);
				}
				else
				{
					cateX +=  displayOrder * (sbWidth-sepWidth);
				}
				ArrayList columnInfo = new ArrayList();
				if(point != null)
				{	
					double lineValue = point.YValue;
					double drawValueAll = lineValue;
					double drawValueSum = 0;
					if(lineValue >= 0)
					{
						for(int i =0;i< displayOrder;i ++)
						{
							ChartPointRender2007 displayAbovePoint = 
								((SeriesRender2007)seriesList[i]).PointsInternal.getInternalChartPoint(j);
							if(displayAbovePoint != null)
							{
								double displayAboveValue = displayAbovePoint.YValue;
								if(displayAboveValue > 0)
								{
									drawValueAll += displayAboveValue;
								}
							}
						}
					}
					else
					{
						for(int i = 0;i < displayOrder;i ++)
						{
							ChartPointRender2007 displayAbovePoint = 
								((SeriesRender2007)seriesList[i]).PointsInternal.getInternalChartPoint(j);
							if(displayAbovePoint != null)
							{
								double displayAboveValue = displayAbovePoint.YValue;
								if(displayAboveValue <= 0)
								{
									drawValueAll += displayAboveValue;
								}
							}
						}
					}
					
					for(int i = 0;i < seriesList.Count;i ++)
					{
						ChartPointRender2007 displayAbovePoint = 
							((SeriesRender2007)seriesList[i]).PointsInternal.getInternalChartPoint(j);
						if(displayAbovePoint != null)
						{
							double displayAboveValue = displayAbovePoint.YValue;
							drawValueSum += Math.Abs(displayAboveValue);
						}
					}
					
					float a = 0, f = 0;
					if( drawValueSum !=0)
					{
						a = (float)(Math.Abs(lineValue)/drawValueSum/
							(valueAxis.MaxValue-valueAxis.MinValue)*rect.Height);
						f = (float)(Math.Abs(drawValueAll)/drawValueSum/
							(valueAxis.MaxValue-valueAxis.MinValue)*rect.Height);
					}

					bool isZero = false;
					if(a == 0)
					{
						 isZero = true;
					}
					
					ErrorBarRender2007 bar = aSeries.YErrorBarInternal;
					if(bar != null && bar.DisplayType != ErrorBarDisplayTypeChart.None
						&& !point.IsYValueError)
					{
						PointF errorPt = new PointF(cateX + sbWidth/2,categoryY);
						double pre = 0;
						double post = 0;
						float errorBarWidth = 0;
						float errorBarHeight = 0;
						if(bar != null)
						{
								
							UtilChart2007.GetErrorBarAmount(valueAxis, bar, lineValue, j, aSeries.PointsInternal, 
								cateValuesCount,ref pre, ref post);
							post = drawValueSum == 0 ? 0 : post / drawValueSum;
							pre = drawValueSum == 0 ? 0 : pre / drawValueSum;
							errorBarWidth = (float)pre/
								(float)(valueAxis.MaxValue-valueAxis.MinValue)*rect.Height;
							errorBarHeight = (float)post/
								(float)(valueAxis.MaxValue-valueAxis.MinValue)*rect.Height;

							if(!valueAxis.IsPlotOrderReversed)
							{
								if(lineValue < 0)
								{
									errorPt.Y += f ;
								}
								else
								{
									errorPt.Y -= f;
								}
							}
							else
							{
								if(lineValue < 0)
								{
									errorPt.Y -= f;
								}
								else
								{
									errorPt.Y += f; 
								}
							}								
						}
						bar.AddErrorBarInfo(errorPt,errorBarWidth,errorBarHeight);
					}
					
					if(!valueAxis.IsPlotOrderReversed)
					{
						if(lineValue < 0)
						{
							f = categoryY + f - a ;

						}
						else
						{
							f = categoryY - f;
						}
					}
					else
					{
						if(lineValue < 0)
						{
							f = categoryY - f ;

						}
						else
						{
							f = categoryY + f - a;
						}
					}
					RectangleF columnRect = new RectangleF(cateX,f,sbWidth,a);
					RectangleF dataLabelRect = new RectangleF(columnRect.X,columnRect.Y,columnRect.Width,columnRect.Height);
					if(columnRect.Y < rect.Y)
					{
						columnRect.Height -= rect.Y - columnRect.Y;
						columnRect.Y = rect.Y;
					}
					if(columnRect.Bottom > rect.Bottom + 1)
					{
						columnRect.Height-= columnRect.Bottom - rect.Bottom;
					}
					if (columnRect.Right >= rect.X && columnRect.Left <= rect.Right)
					{
						if(columnRect.X < rect.X)
						{
							columnRect.Width -= rect.X - columnRect.X;
							columnRect.X = rect.X;
						}
						else if(columnRect.Right > rect.Right)
						{
							columnRect.Width-= columnRect.Right - rect.Right;
						}
						
						if(columnRect.Width + 1 >= (sbWidth - 1)/3)
						{
							if(!isZero)
							{
								RenderColumn(g,point,columnRect,categoryY,valueAxis,rect);
							}
							bool isTop;
							if(columnRect.Y + columnRect.Height/2 < categoryY)
							{
								isTop = true;
							}
							else if(lineValue != 0)
							{
								isTop = false;
							}
							else
							{
								isTop = !valueAxis.IsPlotOrderReversed;
							}
							object[] dataLabelParas = {seriesIndex,j,columnRect,cateAxis,isTop};
							// Besides the plotted and visibility checks, the date must fall within
							// the axis min and max.
							if(!point.NotPlotted&&IsColumnDataLabelShown(dataLabelRect,rect,point.DataLabelsInternal,isZero)
								&&chartPointIntValue >= min && cateValue <= max)
							{
								dataLabelShown.Add(dataLabelParas);
							}
					
							if(aSeries.HasSeriesLines)
							{
								columnInfo.Add(columnRect);
								columnInfo.Add(isTop);
							}
						}
					}
				}
				// columns carries the previous drawn column between categories for series lines.
				RenderSeriesLine(g, aSeries, ref columns, columnInfo);
			}
			return dataLabelShown;
		}					
	}
}
