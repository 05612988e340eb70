/*
 * Lays out stacked column and stacked line series inside a plot rectangle by turning each point's
 * value into pixel geometry measured from the pixel row where the value axis reads zero.
 * RenderColumnStackeds and RenderLineStackeds handle text category axes and pass time-scale axes
 * to RenderTimeScaleColumnStackeds and RenderTimeScaleLineStackeds. A column point is stacked on
 * the same-sign values of the series before it in display order at the same index, while a line
 * point adds all earlier values. Each point is then clipped, drawn, and recorded for error bars,
 * series lines and data labels. The column methods return five-entry label records; the line
 * method returns four-entry records, or null when it only collects error bar data.
 */
using System;
using System.Collections;
using System.Drawing;
using Aspose.Cells.Collections;

namespace Aspose.Cells.Rendering
{
	internal partial struct ColumnHelperChart2007
	{
		/// <summary>
		/// Draws one stacked column series on a text category axis and returns its label records.
		/// maxPointsCount sets how many category cells the plot width is split into. The series'
		/// own position in the stack decides both its x offset and which earlier series it sits on.
		/// If the series is not found among the stacked columns of its axis group, it draws nothing
		/// and returns an empty list.
		/// </summary>
		internal static ArrayList RenderColumnStackeds(AbstractGraphics g, SeriesRender2007 aSeries, Rectangle rect, int maxPointsCount) 
		{
			ChartRender2007 chart = aSeries.Chart;
			ChartTypeChart seriesType = ChartTypeChart.ColumnStacked;
			SeriesCollectionRender2007 seriesCollection = chart.NSeriesInternal;
			int totalSeriesCount = seriesCollection.Count;
			int seriesCount;
			AxisRender2007 categoryAxis;
			AxisRender2007 valueAxis;
			AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
			if (axisGroup == AxisGroupTypeChart.PrimaryAxis) 
			{
				//primary axis series to be displayed
				categoryAxis = chart.CategoryAxisInternal;
				valueAxis = chart.ValueAxisInternal;
				// seriesCount is the number of stacked column series on this axis group. The width
				// formula uses it as the number of column slots in each category cell.
				seriesCount = seriesCollection.GetSeriesCount(AxisGroupTypeChart.PrimaryAxis, seriesType);
			} 
			else 
			{
				categoryAxis = chart.Category2AxisInternal;
				valueAxis = chart.Value2AxisInternal;
				seriesCount = seriesCollection.GetSeriesCount(AxisGroupTypeChart.SecondaryAxis, seriesType);
			}
			if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale) 
			{
				// Date-based category axes place columns by their distance in base units from the
				// axis minimum, so they use a separate layout.
				return RenderTimeScaleColumnStackeds(g, aSeries, rect); 
			}
			// These log-space bounds are used only by the logarithmic height formulas below. The
			// linear formulas and the zero line use the raw axis MaxValue and MinValue.
			double maxValue1 = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue; 
			double minValue1 = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue; 
			float categoryAxisY = 0.0F;
			if (!valueAxis.IsPlotOrderReversed) 
			{
				// categoryAxisY is the pixel row of value zero. For example, with Max 100, Min
				// -50, rect.Y 10 and Height 300, it is 10 + 100/150*300 = 210. When the axis is
				// reversed, the same distance is measured up from rect.Bottom.
				categoryAxisY = (float)rect.Y + (float)valueAxis.MaxValue / (float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
			} 
			else 
			{
				categoryAxisY = (float)rect.Bottom - (float)valueAxis.MaxValue / (float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
			}
			// Overlap and GapWidth are percentages, so 100 becomes 1.0 and 150 becomes 1.5.
			float overlap = aSeries.Overlap / 100.0F;
			float gapWidth = aSeries.GapWidth / 100.0F;
			ArrayList columnDataLabelAmounts = new ArrayList();
			float maxCategoryCount = 0;
			int categoryCount = maxPointsCount;
			// When the chart is combined with scatter, the cell count comes from the category axis
			// maximum. For the one combo type named here, it comes from the number of category
			// labels instead.
			if (categoryAxis.IsCombineScatter)
			{
				categoryCount = (int)categoryAxis.MaxValue;
				if (chart.NSeriesInternal.ComboSeriesType == ComboSeriesTypeChart.ColumnStacked_Line_Scatter_ScatterConnectedByCurvesWithDataMarker)
				{
					categoryCount = chart.NSeriesInternal.CategoryLabelsInternal.Count;
				}
			}			
			// When the axis sits between categories, or a data table is shown, each category fills
			// a whole cell. Otherwise points sit on tick marks, so n categories span n-1 cells.
			// For example, 5 categories across 400 px give 4 cells of 100 px. The floor of 1 stops
			// a single category from dividing by zero, and IsAddUnit adds half a cell.
			if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown) 
			{
				maxCategoryCount = categoryCount;
			} 
			else 
			{
				maxCategoryCount = categoryCount - 1;
				if (maxCategoryCount == 0)
					maxCategoryCount = 1;

				if (categoryAxis.IsAddUnit) 
				{
					maxCategoryCount += 0.5F;
				}
			}
			double cellWidth = (double)rect.Width / (double)maxCategoryCount;
			float interval = 0f;
			IList orderedSeriesList = seriesCollection.GetSpecifiedSeriesListByOrder(axisGroup, seriesType);
			// displayOrder is this series' index in orderedSeriesList. It decides the horizontal
			// offset and which earlier series are summed beneath this one.
			int displayOrder = seriesCollection.GetSpecifiedSeriesDisplayOrder(aSeries, axisGroup, seriesType);
			if (displayOrder == -1)
			{
				return columnDataLabelAmounts;
			}
			int seriesIndex = aSeries.Index;
			ChartPointCollectionRender2007 aPoints = aSeries.PointsInternal;
			bool highLow = false;
			// highLow is set when the smallest absolute value of this series maps to under one
			// pixel and it is the only stacked column series. Drawn columns are then grown by half
			// a pixel.
			double nPointMinYAbsolute = aPoints.GetAbsMinYValue();
			double nPointHeight = nPointMinYAbsolute / (valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
			if (nPointHeight < 1 && orderedSeriesList.Count == 1)
			{
				highLow = true;
			}
			bool hasColumnLine = false;
			ArrayList seriesLinePoints = new ArrayList();
			for (int j = 0; j < aPoints.Count; j++) 
			{
				ChartPointRender2007 aPoint = aPoints.getInternalChartPoint(j); 
				// For example, with cellWidth 100, one series, overlap 1.0 and gap 1.5, width is
				// 100/2.5 = 40 and gapW is 60, so left starts at 100*j + 30. With full overlap,
				// interval is displayOrder*(40-40) = 0, so every stacked series shares the same x.
				float width = (float)cellWidth / (seriesCount - overlap * (seriesCount - 1) + gapWidth);
				float overWidth = width * overlap;
				float gapW = width * gapWidth;
				interval = displayOrder * (width - overWidth);
				float left = (float)cellWidth * j + gapW / 2f + interval;
				// On tick-mark layout the cell starts half a cell earlier, so the column is
				// centred on its tick.
				if (!categoryAxis.AxisBetweenCategories && !chart.IsDataTableShown) 
				{
					left -= (float)(cellWidth/ 2.0f);
				}
				// A reversed category axis mirrors the column inside rect. Subtracting width keeps
				// the mirrored rectangle's left edge as its x.
				if (categoryAxis.IsPlotOrderReversed)
				{
					left = rect.X + rect.Width - left - width;
				}
				else
				{
					left = rect.X + left;
				}
				ArrayList linePoint = new ArrayList();
				if (aPoint != null)
				{
					// left1 holds the point's value, not a coordinate. On a log axis the original
					// value is used in place of YValue.
					double left1 = aPoint.YValue;
					if (valueAxis.IsLogarithmic)
					{
						left1 = Convert.ToDouble(aPoint.YValueOriginal); 
					}
					double temp = left1;  
					double h1 = 0.0D;
					// temp becomes this value plus the earlier series' values of the same sign at
					// this index, and h1 becomes the earlier sum alone. For example, with earlier
					// values 3, -2, 5 and this value 4, temp = 12 and h1 = 8. With this value -1,
					// temp = -3 and h1 = -2. Zero is grouped with the negatives.
					if (left1 >= 0.0D) 
					{
						for (int m = 0; m < displayOrder; m++) 
						{ 
							ChartPointRender2007 cPoint = ((SeriesRender2007)orderedSeriesList[m]).PointsInternal.getInternalChartPoint(j);
							if (cPoint != null) 
							{  
								double h2 = cPoint.YValue;
								if (valueAxis.IsLogarithmic)
								{
									h2 = Convert.ToDouble(cPoint.YValueOriginal); 
								}
								if (h2 > 0.0D) 
								{
									temp += h2;
									h1 += h2;
								}
							} 
						} 
					} 
					else 
					{
						for (int n = 0; n < displayOrder; n++) 
						{ 
							ChartPointRender2007 cPoint = ((SeriesRender2007)orderedSeriesList[n]).PointsInternal.getInternalChartPoint(j);
							if (cPoint != null) 
							{  
								double h2 = cPoint.YValue;
								if (valueAxis.IsLogarithmic)
									h2 = Convert.ToDouble(cPoint.YValueOriginal); 
								if (h2 <= 0.0D) {
									temp += h2;
									h1 += h2;
								} 
							} 
						} 
					}
					// Linear scale: height1 is this segment's length and height2 is the distance
					// from the zero line to the far end of the stack. With a range of 150 and a
					// height of 300, value 4 gives 8 px and temp 12 gives 24 px.
					float height1 = (float)(Math.Abs(left1) / (valueAxis.MaxValue - valueAxis.MinValue) * rect.Height);
					float height2 = (float)(Math.Abs(temp) / (valueAxis.MaxValue - valueAxis.MinValue) * rect.Height);
					float height3 = 0.0F; 
					// On a log axis, lengths are measured from the log minimum. When earlier
					// series exist, the segment height is the stack top minus the top of the
					// earlier stack (height3).
					if (valueAxis.IsLogarithmic)
					{
						height1 = (float)((valueAxis.GetLogValue(Math.Abs(left1)) - minValue1) / (maxValue1 - minValue1) * rect.Height);
						height2 = (float)((valueAxis.GetLogValue(Math.Abs(temp)) - minValue1) / (maxValue1 - minValue1) * rect.Height);
						if (displayOrder != 0)
						{
							height3 = (float)((valueAxis.GetLogValue(Math.Abs(h1)) - minValue1) / (maxValue1 - minValue1) * rect.Height);
							height1 = height2 - height3;
						}
					}
					// A zero-height segment is not drawn, but it can still produce a label record.
					bool isZeroValue = false;
					if (height1 == 0)
					{
						isZeroValue = true;
					}

					ErrorBarRender2007 aErrorBar = aSeries.YErrorBarInternal;
					// The error bar reference starts at the column centre on the zero line. It
					// then moves to the stack's far end: up for positive values and down for zero
					// or negative ones, with the directions swapped on a reversed value axis.
					// Error amounts are scaled by the linear axis range.
					if (aErrorBar != null && aErrorBar.DisplayType != ErrorBarDisplayTypeChart.None && !aPoint.IsYValueError)
					{
						PointF referPoint = new PointF(left + width / 2f, categoryAxisY);
						double minError = 0f, maxError = 0f;
						float minErrorValue = 0f, maxErrorValue = 0f;
						if (aErrorBar != null)
						{
							UtilChart2007.GetErrorBarAmount(valueAxis, aErrorBar, left1, j, aSeries.PointsInternal, aSeries.PointsInternal.Count, ref minError, ref maxError);
							minErrorValue = (float)minError / (float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
							maxErrorValue = (float)maxError / (float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height; 
							if (!valueAxis.IsPlotOrderReversed)
							{
								if (left1 <= 0)
								{
									referPoint.Y = referPoint.Y + (float)height2;
								}
								else
								{
									referPoint.Y = referPoint.Y - (float)height2;
								}
							}
							else
							{ 
								if (left1 <= 0)
								{
									referPoint.Y = referPoint.Y - (float)height2;
								}
								else
								{
									referPoint.Y = referPoint.Y + (float)height2;
								}
							} 
						}
						aErrorBar.AddErrorBarInfo(referPoint, minErrorValue, maxErrorValue);
					}

					bool isLittle = false;
					float height4 = 0;
					if (!valueAxis.IsPlotOrderReversed)
					{
						if (left1 < 0.0D)
						{
							height4 = height2;
							height2 = categoryAxisY + (float)height2 - height1;
							// A negative stack shorter than 15 px while the zero line lies below y
							// 195 is flagged isLittle. Its label rectangle is then placed twice
							// that distance above the zero line.
							if (height4 < 15 && categoryAxisY > (195))
							{
								isLittle = true;
							}
						}
						else
						{
							height2 = (categoryAxisY - (float)height2); 
						}
					}
					else
					{
						if (left1 < 0.0D)
						{
							height2 = categoryAxisY - (float)(height2);
						}
						else
						{
							height2 = (categoryAxisY + (float)height2 - height1);
						}
					}
					RectangleF hwRectangle = new RectangleF(left, height2, width, height1);
					// RectangleF is a struct, so tempRect is an independent copy that gets
					// clipped. tempRect1 keeps the unclipped geometry, or the raised top for
					// isLittle, for label placement and visibility tests.
					RectangleF tempRect = hwRectangle;
					float top1 = tempRect.Y;
					if (isLittle)
					{
						top1 = categoryAxisY - height4 * 2;
					}
					RectangleF tempRect1 = new RectangleF(tempRect.X, top1, tempRect.Width, tempRect.Height);

					// Vertical clipping trims the top to rect.Y. The bottom is trimmed only when
					// it overshoots by more than one pixel, and is then trimmed to rect.Bottom
					// exactly.
					if (tempRect.Y < rect.Y) 
					{
						tempRect.Height -= rect.Y - tempRect.Y; 
						tempRect.Y = rect.Y;
					}
					if (tempRect.Bottom > rect.Bottom + 1) 
					{
						tempRect.Height -= tempRect.Bottom - rect.Bottom; 
					}
					// A column wholly outside the plot width is skipped entirely: no drawing, no
					// label and no series line point.
					if (tempRect.Right >= rect.X && tempRect.Left <= rect.Right) 
					{
						if (tempRect.X < rect.X) 
						{
							tempRect.Width -= rect.X - tempRect.X;
							tempRect.X = (float)rect.X;
						} 
						else if (tempRect.Right > rect.Right) 
						{
							tempRect.Width -= tempRect.Right - rect.Right;
						}
						// A column clipped below about a third of its full width is dropped. For
						// width 40, the test is visible width + 1 >= 13.
						if (tempRect.Width + 1 >= (width - 1) / 3)
						{ 
							object[] lblAmount = new Object[5];
							bool isOrientationUp;

							// Labels point up when the segment's centre is above the zero line. A
							// zero value points up unless the value axis is reversed, and
							// everything else points down.
							if (tempRect.Y + tempRect.Height / 2.0f < categoryAxisY)
							{
								isOrientationUp = true;
							}
							else
							{
								if (left1 == 0)
								{
									if (valueAxis.IsPlotOrderReversed)
									{
										isOrientationUp = false;
									}
									else
									{
										isOrientationUp = true;
									}
								}
								else
								{
									isOrientationUp = false;
								}
							}

							if (!isZeroValue)
							{
								// The extra half pixel grows upward for upward columns and
								// downward otherwise, so the base stays on the zero line.
								if (highLow)
								{
									float minHeight = 0.5f;
									if (isOrientationUp)
									{
										tempRect.Y = tempRect.Y - minHeight;
										tempRect.Height = tempRect.Height + minHeight;
									}
									else
									{
										tempRect.Height = tempRect.Height + minHeight;
									}
								}
								// totalSeriesCount counts every series in the collection, not only
								// stacked columns. This one-pixel minimum applies only when
								// displayOrder equals that count minus one.
								if (tempRect.Height < 1 && displayOrder == (totalSeriesCount - 1))
								{
									tempRect.Height = 1;
								}
								// In the two ColumnStacked_Line combo types, slivers between 0.18
								// and 1 px are raised to a full pixel so they stay visible.
								if (tempRect.Height > 0.18f && tempRect.Height < 1)
								{
									if (chart.NSeries.ComboSeriesType == ComboSeriesTypeChart.ColumnStacked_Line ||
										chart.NSeries.ComboSeriesType == ComboSeriesTypeChart.ColumnStacked_Line_SCBLWO)
									{
										tempRect.Height = 1;
									}
								}
								if (tempRect.Y < rect.Bottom)
								{
									RenderColumn(g, aPoint, tempRect, categoryAxisY, valueAxis, rect);
								}
							}
							// Label record layout: series index, point index, label rectangle,
							// category axis, and whether the label points up.
							lblAmount[0] = seriesIndex;
							lblAmount[1] = j;
							lblAmount[2] = isLittle ? tempRect1 : tempRect;
							// In a ColumnStacked_Line combo with more than 10 points, a shown
							// label from the tenth point on is shifted right by 0.56 of a cell
							// (0.52 for GarmenixGraphics). This happens only while no earlier
							// label of this series was shown. Because hasColumnLine is then set,
							// at most one point per call is shifted.
							if (j > 8 && maxPointsCount > 10 && aSeries.NSeries.ComboSeriesType == ComboSeriesTypeChart.ColumnStacked_Line
								&& aPoint.DataLabelsInternal.IsShown && !hasColumnLine)
							{
								RectangleF tempRect2 = (RectangleF)lblAmount[2];
								float labelOffset = 0.56f;
								if (g is GarmenixGraphics)
								{
									labelOffset = 0.52f;
								}
								tempRect2.X += (float)(cellWidth * labelOffset);
								if (aPoint.DataLabelsInternal.LabelPosition == LabelPositionTypeChart.Center &&
									aPoint.DataLabelsInternal.TextHorizontalAlignment == TextAlignmentTypeChart.Center)
								{
									aPoint.DataLabelsInternal.SpecialAligned = true;
									tempRect2.X -= (float)cellWidth;
								}
								// Unboxing lblAmount[2] produced a copy, so the shifted rectangle
								// must be stored back into the array.
								lblAmount[2] = tempRect2;
							}
							if (!hasColumnLine && aPoint.DataLabelsInternal.IsShown) 
							{
								hasColumnLine = true;
							}
							lblAmount[3] = categoryAxis;
							lblAmount[4] = isOrientationUp;
							// Points marked NotPlotted get no label record. Visibility is judged
							// on the unclipped rectangle.
							if (!aPoint.NotPlotted)
							{	
									if (IsColumnDataLabelShown(tempRect1, rect, aPoint.DataLabelsInternal, isZeroValue))
									{
										columnDataLabelAmounts.Add(lblAmount);
									}
							}

							// Series line data is stored as rectangle and orientation pairs. The
							// list stays empty when the point was skipped.
							if (aSeries.HasSeriesLines && !aPoint.NotPlotted)
							{
								linePoint.Add(tempRect);
								linePoint.Add(isOrientationUp);
							}
						}
					}
				}
				// Called for every index, even one that added nothing. seriesLinePoints is passed
				// by reference and carried from one category to the next.
				RenderSeriesLine(g, aSeries, ref seriesLinePoints, linePoint);
			} 
			return columnDataLabelAmounts;
		}
		/// <summary>
		/// Time-scale version of the stacked column layout. Each category value is an integer date,
		/// and it is placed by how many base units it lies after the axis minimum. Only categories
		/// inside the axis range get labels. It has no highLow, isLittle or one-pixel minimum
		/// adjustments.
		/// </summary>
		private static ArrayList RenderTimeScaleColumnStackeds(AbstractGraphics g, SeriesRender2007 aSeries, Rectangle rect) 
		{
			ChartRender2007 chart = aSeries.Chart;
			AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
			ChartTypeChart seriesType = ChartTypeChart.ColumnStacked;
			int totalSeriesCount = chart.NSeriesInternal.Count;
			SeriesCollectionRender2007 seriesCollection = chart.NSeriesInternal;
			int seriesCount;
			float overlap = aSeries.Overlap / 100.0F;
			float gapWidth = aSeries.GapWidth / 100.0F;
			AxisRender2007 categoryAxis;
			AxisRender2007 valueAxis;
			IntArrayList categoryValues;
			if (axisGroup == AxisGroupTypeChart.PrimaryAxis) 
			{
				categoryAxis = chart.CategoryAxisInternal;
				valueAxis = chart.ValueAxisInternal;
				seriesCount = seriesCollection.GetSeriesCount(AxisGroupTypeChart.PrimaryAxis, seriesType);
				// Category labels are converted to integers using the chart's 1904 date system
				// flag, taken from the primary or secondary labels to match the axis group.
				categoryValues = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.CategoryLabelsInternal, chart.IsDate1904);
			} 
			else 
			{
				categoryAxis = chart.Category2AxisInternal;
				valueAxis = chart.Value2AxisInternal;
				seriesCount = seriesCollection.GetSeriesCount(AxisGroupTypeChart.SecondaryAxis, seriesType);
				categoryValues = Chart2DHelperChart2007.ConvertObjectToInt(chart.NSeriesInternal.Category2LabelsInternal, chart.IsDate1904);
			} 
			
			float categoryAxisY = 0.0F;
			if (!valueAxis.IsPlotOrderReversed) 
			{
				categoryAxisY = (float)rect.Y + (float)valueAxis.MaxValue / (float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
			} 
			else 
			{
				categoryAxisY = (float)rect.Bottom - (float)valueAxis.MaxValue / (float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
			}
			double maxValue1 = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue; 
			double minValue1 = valueAxis.IsLogarithmic ? valueAxis.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue; 
			ArrayList columnDataLabelAmounts = new ArrayList();
			int categoryValueCount = categoryValues.Count;
			TimeUnitChart baseUnit = categoryAxis.BaseUnitScale;
			int minValue = (int)categoryAxis.MinValue;
			int maxValue = (int)categoryAxis.MaxValue;
			float maxCategoryCount = 0;
			if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown) 
			{
				// The cell count is the number of base units between the axis minimum and maximum,
				// plus one when the axis sits between categories. The floor of 1 and the IsAddUnit
				// half cell follow the same rules as the text-axis layout.
				maxCategoryCount = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, maxValue, minValue, chart.IsDate1904) + 1;
			} 
			else 
			{
				maxCategoryCount = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, maxValue, minValue, chart.IsDate1904);
				if (maxCategoryCount == 0)
					maxCategoryCount = 1;

				if (categoryAxis.IsAddUnit) 
				{
					maxCategoryCount += 0.5F;
				}
			}
			double cellWidth = (double)rect.Width / (double)maxCategoryCount;
			ArrayList seriesLinePoints = new ArrayList();
			// The loop runs over the category values, not over the series' point count.
			for (int index = 0; index < categoryValueCount; index++) 
			{
				ChartPointRender2007 aPoint = aSeries.PointsInternal.getInternalChartPoint(index); 
				float width = CalcColumnWidth(cellWidth, seriesCount, overlap, gapWidth);
				float overlapWidth = width * overlap;
				float gapW = width * gapWidth;
				int currentCategoryValue = categoryValues[index];
				int currentCategoryValueReal = currentCategoryValue;

				// The value is aligned to the base unit for placement and the upper range test.
				// The unaligned value is kept for the lower range test.
				currentCategoryValue = AxisHelperChart2007.FormatDateTime(baseUnit, currentCategoryValue, chart.IsDate1904);

				int currentCategoryCount = AxisHelperChart2007.GetCountOfbaseUnit(baseUnit, currentCategoryValue, minValue, chart.IsDate1904);
				float left = (float)(cellWidth * currentCategoryCount);
				if (!categoryAxis.AxisBetweenCategories && !chart.IsDataTableShown) 
				{
					left -= (float)(cellWidth / 2.0D);
				}
				float left1 = 0.0F;
				if (categoryAxis.IsPlotOrderReversed) 
				{
					// The column is inset by half the gap plus one pixel. A reversed axis mirrors
					// the column and subtracts its width.
					left1 = rect.X + rect.Width - left - gapW / 2.0f - width - 1;
				}
				else
				{
					left1 = rect.X + left + gapW / 2.0f + 1;
				}
				IList orderedSeriesList = seriesCollection.GetSpecifiedSeriesListByOrder(axisGroup, seriesType);
				int displayOrder = seriesCollection.GetSpecifiedSeriesDisplayOrder(aSeries, axisGroup, seriesType);
				// displayOrder does not depend on index, so a series missing from the stack
				// returns on the first iteration with an empty list.
				if (displayOrder == -1)
					return columnDataLabelAmounts;
				int seriesIndex = aSeries.Index;
				// The series offset moves left on a reversed axis and right otherwise. With full
				// overlap it is zero.
				if (categoryAxis.IsPlotOrderReversed)
				{
					left1 -= displayOrder * (width - overlapWidth);
				}
				else
				{
					left1 += displayOrder * (width - overlapWidth);
				}
				ArrayList linePoint = new ArrayList();
				if (aPoint != null)
				{
					double seriesValue = aPoint.YValue;
					if (valueAxis.IsLogarithmic)
					{
						seriesValue = Convert.ToDouble(aPoint.YValueOriginal); 
					}
					double temp = seriesValue;
					double h2 = 0.0D;
					// Same same-sign stacking as the text-axis version: h2 is the earlier sum, and
					// temp includes this point.
					if (seriesValue >= 0.0D) 
					{
						for (int m = 0; m < displayOrder; m++) 
						{ 
							ChartPointRender2007 cPoint = ((SeriesRender2007)orderedSeriesList[m]).PointsInternal.getInternalChartPoint(index);
							if (cPoint != null) 
							{  
								double hValue;
								if (valueAxis.IsLogarithmic)
								{
									hValue = Convert.ToDouble(cPoint.YValueOriginal);
								}
								else
								{
									hValue = cPoint.YValue;
								}
								if (hValue > 0.0D) 
								{
									temp += hValue;
									h2 += hValue;
								}
							} 
						} 
					} 
					else 
					{
						for (int n = 0; n < displayOrder; n++) 
						{ 
							ChartPointRender2007 cPoint = ((SeriesRender2007)orderedSeriesList[n]).PointsInternal.getInternalChartPoint(index);
							if (cPoint != null) 
							{  
								double hValue;
								if (valueAxis.IsLogarithmic)
								{
									hValue = Convert.ToDouble(cPoint.YValueOriginal); 
								}
								else
								{
									hValue = cPoint.YValue;
								}
								if (hValue <= 0.0D) 
								{
									temp += hValue;
									h2 += hValue;
								} 
							} 
						} 
					}
					float height1 = (float)(Math.Abs(seriesValue) / (valueAxis.MaxValue - valueAxis.MinValue) * rect.Height);
					float height2 = (float)(Math.Abs(temp) / (valueAxis.MaxValue - valueAxis.MinValue) * rect.Height); 
					float height3 = 0.0F; 
					if (valueAxis.IsLogarithmic)
					{
						height1 = (float)((valueAxis.GetLogValue(Math.Abs(seriesValue)) - minValue1) / (maxValue1 - minValue1) * rect.Height);
						height2 = (float)((valueAxis.GetLogValue(Math.Abs(temp)) - minValue1) / (maxValue1 - minValue1) * rect.Height);
						if (displayOrder != 0)
						{
							height3 = (float)((valueAxis.GetLogValue(Math.Abs(h2)) - minValue1) / (maxValue1 - minValue1) * rect.Height);
							height1 = height2 - height3;
						}
					}
					bool isZeroValue = false;
					if (height1 == 0)
					{
						isZeroValue = true;
					}
					ErrorBarRender2007 aErrorBar = aSeries.YErrorBarInternal;
					if (aErrorBar != null && aErrorBar.DisplayType != ErrorBarDisplayTypeChart.None && !aPoint.IsYValueError)
					{
						PointF referPoint = new PointF(left1 + width / 2f, categoryAxisY);
						double minError = 0f, maxError = 0f;
						float minErrorValue = 0f, maxErrorValue = 0f;
						if (aErrorBar != null)
						{
							UtilChart2007.GetErrorBarAmount(valueAxis, aErrorBar, seriesValue, index, aSeries.PointsInternal, categoryValueCount, ref minError, ref maxError);
							minErrorValue = (float)minError / (float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
							maxErrorValue = (float)maxError / (float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
							if (!valueAxis.IsPlotOrderReversed)
							{
								if (seriesValue <= 0)
								{
									referPoint.Y = referPoint.Y + (float)height2;
								}
								else
								{
									referPoint.Y = referPoint.Y - (float)height2;
								}
							}
							else
							{
								if (seriesValue <= 0)
								{
									referPoint.Y = referPoint.Y - (float)height2;
								}
								else
								{
									referPoint.Y = referPoint.Y + (float)height2;
								}
							}
						}
						aErrorBar.AddErrorBarInfo(referPoint, minErrorValue, maxErrorValue);
					}

					// height2 changes from a length to the top y, with the same sign and reversal
					// rules as the text-axis layout.
					if (!valueAxis.IsPlotOrderReversed)
					{
						if (seriesValue < 0.0D)
						{
							height2 = categoryAxisY + (float)height2 - height1;
						}
						else
						{
							height2 = (categoryAxisY - (float)height2);
						}
					}
					else
					{
						if (seriesValue < 0.0D)
						{
							height2 = categoryAxisY - (float)(height2);
						}
						else
						{
							height2 = (categoryAxisY + (float)height2 - height1);
						}
					} 
					RectangleF timeScaleRect = new RectangleF(left1, height2, width, height1);
					RectangleF tempRect = timeScaleRect;
					// tempRect1 keeps the unclipped rectangle, which is used for the label
					// visibility test.
					RectangleF tempRect1 = new RectangleF(tempRect.X, tempRect.Y, tempRect.Width, tempRect.Height);
					if (tempRect.Y < rect.Y) 
					{
						tempRect.Height -= rect.Y - tempRect.Y; 
						tempRect.Y = rect.Y;
					}
					if (tempRect.Bottom > rect.Bottom + 1) 
					{
						tempRect.Height -= tempRect.Bottom - rect.Bottom; 
					}
					if (tempRect.Right >= rect.X && tempRect.Left <= rect.Right) 
					{
						if (tempRect.X < rect.X) 
						{
							tempRect.Width -= rect.X - tempRect.X;
							tempRect.X = (float)rect.X;
						} 
						else if (tempRect.Right > rect.Right) 
						{
							tempRect.Width -= tempRect.Right - rect.Right;
						}
						if (tempRect.Width + 1 >= (width - 1) / 3)
						{ 
							if (!isZeroValue)
							{
								RenderColumn(g, aPoint, tempRect, categoryAxisY, valueAxis, rect);
							}
							Object[] lblAmount = new Object[5];
							bool isOrientationUp;
							if (tempRect.Y + tempRect.Height / 2.0f < categoryAxisY)
							{
								isOrientationUp = true;
							}
							else
							{
								if (seriesValue == 0)
								{
									if (valueAxis.IsPlotOrderReversed)
									{
										isOrientationUp = false;
									}
									else
									{
										isOrientationUp = true;
									}
								}
								else
								{
									isOrientationUp = false;
								}
							}
							lblAmount[0] = seriesIndex;
							lblAmount[1] = index;
							lblAmount[2] = tempRect;
							lblAmount[3] = categoryAxis;
							lblAmount[4] = isOrientationUp;
							if (!aPoint.NotPlotted)
							{
								// A label is kept only if the unaligned date is at or after the
								// axis minimum and the aligned date does not pass the maximum.
								if (IsColumnDataLabelShown(tempRect1, rect, aPoint.DataLabelsInternal, isZeroValue) && currentCategoryValueReal >= minValue && !(currentCategoryValue > maxValue))
								{
									columnDataLabelAmounts.Add(lblAmount);
								}
							}
							
							if (aSeries.HasSeriesLines)
							{
								linePoint.Add(tempRect);
								linePoint.Add(isOrientationUp);
							}
						}
					}
				}
				RenderSeriesLine(g, aSeries, ref seriesLinePoints, linePoint); 
			} 
			return columnDataLabelAmounts;
		}

		/// <summary>
		/// Computes stacked line points for every stacked line series on the axis group, in display
		/// order. It draws the line, markers and labels only for aSeries, but keeps all series'
		/// points for high-low lines, drop lines and up/down bars. When onlySetErrorBar is true, it
		/// only registers error bar data and returns null.
		/// </summary>
		internal static ArrayList RenderLineStackeds(AbstractGraphics g, SeriesRender2007 aSeries, Rectangle rect, float categoryAxisY, int maxPointsCount, bool onlySetErrorBar)
		{
			//设置错误信息
			ChartRender2007 chart = aSeries.Chart;
			// Plain and marker stacked lines count as one stack, so display order spans both
			// types.
			ChartTypeChart[] seriesType = new ChartTypeChart[2] { ChartTypeChart.LineStacked, ChartTypeChart.LineStackedWithDataMarkers };

			AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
			AxisRender2007 categoryAxis, valueAxis;
			if (axisGroup == AxisGroupTypeChart.PrimaryAxis)
			{//primary axis series to be displayed
				categoryAxis = chart.CategoryAxisInternal;
				valueAxis = chart.ValueAxisInternal;
			}
			else
			{
				categoryAxis = chart.Category2AxisInternal;
				valueAxis = chart.Value2AxisInternal;
				// A secondary group falls back to the primary value axis when the secondary value
				// axis is hidden.
				if (!chart.Value2AxisInternal.IsVisible)
				{
					valueAxis = chart.ValueAxisInternal;
				}
			}
			if (categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
			{
				return RenderTimeScaleLineStackeds(g, aSeries, rect, categoryAxisY, onlySetErrorBar);
			}

			// Points and error bars use this zero line computed from the value axis. The
			// categoryAxisY argument is used only for drop lines and the time-scale call.
			float categoryAxisY1 = 0.0F;
			if (!valueAxis.IsPlotOrderReversed)
			{
				categoryAxisY1 = (float)rect.Y + (float)valueAxis.MaxValue / (float)(valueAxis.MaxValue - valueAxis.MinValue) * (float)rect.Height;
			}
			else
			{
				categoryAxisY1 = (float)rect.Bottom - (float)valueAxis.MaxValue / (float)(valueAxis.MaxValue - valueAxis.MinValue) * (float)rect.Height;
			}
			SeriesCollectionRender2007 seriesCollection = chart.NSeriesInternal;
			int totalSeriesCount = seriesCollection.Count;
			float gapWidth = aSeries.GapWidth / 100F;
			double minValue = valueAxis.MinValue;
			double maxValue = valueAxis.MaxValue;


			bool hasDropLines = aSeries.HasDropLines;
			LineRender aDropLines = aSeries.DropLinesInternal;
			LineRender aHighLowLines = aSeries.HighLowLinesInternal;
			ChartFrameRender2007 upBars = aSeries.UpBarsInternal;
			ChartFrameRender2007 downBars = aSeries.DownBarsInternal;
			ArrayList dataLabelAmounts = new ArrayList();
			float maxCategoryCount = 0;
			int categoryCount = maxPointsCount;
			if (categoryAxis.IsCombineScatter)
			{
				categoryCount = (int)categoryAxis.MaxValue;
			}
			if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
			{
				maxCategoryCount = categoryCount;
			}
			else
			{
				maxCategoryCount = categoryCount - 1;
				if (maxCategoryCount == 0)
				{
					maxCategoryCount = 1;
				}
				if (categoryAxis.IsAddUnit)
				{
					maxCategoryCount += 0.5F;
				}
			}

			double cellWidth = (double)rect.Width / (double)maxCategoryCount;
			ArrayList totalLinePoints = new ArrayList();
			ArrayList allSeriesLinePoints = new ArrayList();
			IList orderedSeriesList = seriesCollection.GetSpecifiedSeriesListByOrder(axisGroup, seriesType);
			for (int i = 0; i < orderedSeriesList.Count; i++)
			{
				SeriesRender2007 cSeries = (SeriesRender2007)orderedSeriesList[i];
				
				int displayOrder = seriesCollection.GetSpecifiedSeriesDisplayOrder(cSeries, axisGroup, seriesType);
				int seriesIndex = cSeries.Index;
				// calculating chart first, only handle first series 
				if (chart.IsCalculating &&  ! cSeries.Equals( aSeries ) ) 
				{ 
					// allSeriesLinePoints then holds only this series' list, but the high-low pass
					// that indexes it by orderedSeriesList position is skipped while calculating.
					continue;
				} 
				ArrayList singleLinePoints = new ArrayList();
				IntArrayList invalidIndex = new IntArrayList();
				ChartPointCollectionRender2007 aPoints = cSeries.PointsInternal;
				for (int j = 0; j < maxPointsCount; j++)
				{
					ChartPointRender2007 aPoint = aPoints.getInternalChartPoint(j);
					if (aPoint != null && !aPoint.NotPlotted)
					{
						// Points sit at the cell start on tick-mark layout, or at the cell centre
						// between categories. A reversed axis mirrors x without subtracting a
						// width.
						double left = (float)cellWidth * j; // Note : float -> double
						if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
						{
							left += (float)(cellWidth / 2.0d);
						}
						if (categoryAxis.IsPlotOrderReversed)
						{
							left = (float)rect.X + rect.Width - left;
						}
						else
						{
							left = (float)rect.X + left;
						}
						// Unlike columns, both branches add every earlier series' value regardless
						// of sign, so h1 is the running total. For example, with earlier values 3
						// and -2 and this value 4, h1 = 5. No log scaling is applied.
						double temp = aPoint.YValue;
						double h1 = temp;
						if (temp >= 0)
						{
							for (int k = 0; k < displayOrder; k++)
							{
								ChartPointRender2007 cPoint = ((SeriesRender2007)orderedSeriesList[k]).PointsInternal.getInternalChartPoint(j);
								if (cPoint != null)
								{
									double h2 = cPoint.YValue;
									h1 += h2;
								}
							}
						}
						else
						{
							for (int k = 0; k < displayOrder; k++)
							{
								ChartPointRender2007 cPoint = ((SeriesRender2007)orderedSeriesList[k]).PointsInternal.getInternalChartPoint(j);
								if (cPoint != null)
								{
									double h2 = cPoint.YValue;
									h1 += h2;
								}
							}
						}
						float height2 = (float)(Math.Abs(h1) / (valueAxis.MaxValue - valueAxis.MinValue) * rect.Height);

		 
						ErrorBarRender2007 aErrorBar = aSeries.YErrorBarInternal;
						// Error bars are registered only for aSeries. The reference point moves
						// from the zero line to the cumulative total, using the same direction
						// rules as the columns.
						if (aErrorBar != null && aErrorBar.DisplayType != ErrorBarDisplayTypeChart.None && (cSeries.Equals(aSeries)) && !aPoint.IsYValueError)
						{
							PointF referPoint = new PointF((float)left, categoryAxisY1);
							double minError = 0f, maxError = 0f;
							float minErrorValue = 0f, maxErrorValue = 0f;
							if (aErrorBar != null)
							{
								UtilChart2007.GetErrorBarAmount(valueAxis, aErrorBar, temp, j, aSeries.PointsInternal, maxPointsCount, ref minError, ref maxError);
								minErrorValue = (float)minError / (float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
								maxErrorValue = (float)maxError / (float)(valueAxis.MaxValue - valueAxis.MinValue) * rect.Height;
								if (!valueAxis.IsPlotOrderReversed)
								{
									if (h1 < 0)
									{
										referPoint.Y = referPoint.Y + (float)height2;
									}
									else
									{
										referPoint.Y = referPoint.Y - (float)height2;
									}
								}
								else
								{
									if (h1 < 0)
									{
										referPoint.Y = referPoint.Y - (float)height2;
									}
									else
									{
										referPoint.Y = referPoint.Y + (float)height2;
									}
								}

							}
							if (cSeries.Equals(aSeries))
							{
								aErrorBar.AddErrorBarInfo(referPoint, minErrorValue, maxErrorValue);
							}
						}
						//取得误差线信息后设置完成
						if (onlySetErrorBar)
						{
							// Skipping here leaves singleLinePoints empty, and the method returns
							// null after the loop.
							continue;
						}

						// height2 changes from a distance to the point's y. Negative totals fall
						// below the zero line unless the axis is reversed.
						if (!valueAxis.IsPlotOrderReversed)
						{
							if (h1 < 0)
							{
								height2 = categoryAxisY1 + height2;
							}
							else
							{
								height2 = categoryAxisY1 - height2;
							}
						}
						else
						{
							if (h1 < 0)
							{
								height2 = categoryAxisY1 - height2;
							}
							else
							{
								height2 = categoryAxisY1 + height2;
							}
						}
						 
						PointF bottomPoint = new PointF((float)left, height2);
						singleLinePoints.Add(bottomPoint);
						// Both branches add j, so invalidIndex ends up listing every index from 0
						// to maxPointsCount-1.
						invalidIndex.Add(j);
						if (cSeries.Equals(aSeries)) 
						{
							totalLinePoints.Add(bottomPoint);
							object[] lblAmount = new object[4];
							lblAmount[0] = seriesIndex;
							lblAmount[1] = j;
							lblAmount[2] = bottomPoint;
							lblAmount[3] = categoryAxis;
							if (IsLineDataLabelShown(aPoint, maxValue, minValue))
							{
								dataLabelAmounts.Add(lblAmount);
							}
						}
					}
					else
					{
						// A null placeholder keeps each list position equal to its point index,
						// which the later per-column lookup relies on.
						singleLinePoints.Add(null);
						invalidIndex.Add(j);
						
						if (cSeries.Equals(aSeries)) 
						{
							totalLinePoints.Add(null);
						}
					}
				}
			
				if (cSeries.Equals(aSeries)) 
				{
					RenderLineByPointList(g, aSeries, singleLinePoints, invalidIndex, rect);
				}

				allSeriesLinePoints.Add(singleLinePoints);
			}

			if (onlySetErrorBar)
			{
				return null;
			}
			// While calculating, markers, high-low lines, drop lines and up/down bars are not
			// drawn.
			if (!chart.IsCalculating)
			{
				XYScatterHelperChart2007.RenderMarkerByPointList(g, aSeries, totalLinePoints, rect);
			}

			if (!chart.IsCalculating && (aSeries.HasHighLowLines || aSeries.HasDropLines || aSeries.HasUpDownBars))
			{
				// For each column, collects the pixel y range across all series' points. Points
				// with error values are ignored. high ends as the largest y and low as the
				// smallest, and left is the x of the last valid point.
				for (int column = 0; column < maxPointsCount; column++)
				{
					bool hasPoint = false;
					bool isPointsMoreThan1 = false;
					float high = 0.0f;
					float low = 0.0f;
					float left = 0.0f;
					bool isFirst = false;
					bool isLast = false;
					float firstY = 0.0f;
					float lastY = 0.0f;

                    for (int i = 0; i < allSeriesLinePoints.Count; i++)
                    {
                        ArrayList singleLinePoints = (ArrayList)allSeriesLinePoints[i];
                        SeriesRender2007 aSeries1 = (SeriesRender2007)orderedSeriesList[i];
                        ChartPointRender2007 aPoint = aSeries1.PointsInternal.getInternalChartPoint(column);

                        if (aPoint != null && (aPoint.IsXValueError || aPoint.YValueIsErrorNA))
                        {

                        }
                        else if (singleLinePoints.Count > column && singleLinePoints[column] != null)
                        {
                            PointF point = (PointF)singleLinePoints[column];
                            left = point.X;
                            if (!hasPoint)
                            {
                                high = point.Y;
                                low = point.Y;
                                hasPoint = true;
                            }
                            else
                            {
                                if (!isPointsMoreThan1)
                                {
                                    if (high < point.Y)
                                    {
                                        low = high;
                                        high = point.Y;
                                        isPointsMoreThan1 = true;
                                    }
                                    else
                                    {
                                        low = point.Y;
                                        isPointsMoreThan1 = true;
                                    }
                                }
                                else
                                {
                                    if (high < point.Y)
                                    {
                                        high = point.Y;
                                    }
                                    if (low > point.Y)
                                    {
                                        low = point.Y;
                                    }
                                }
                            }
                            // firstY comes from the first series in order and lastY from the last.
                            // Because of the else-if, a single series never sets isLast, so it
                            // gets no up/down bar.
                            if ((i == 0))
                            {
                                firstY = point.Y;
                                isFirst = true;
                            }
                            else if ((i == (allSeriesLinePoints.Count - 1)))
                            {
                                lastY = point.Y;
                                isLast = true;
                            }

                        }
                    }

					// High-low and drop lines are painted only when aSeries is last in order, so
					// each column is painted once. A drop line runs from the smallest y to the
					// passed categoryAxisY.
					if (aSeries.Equals(orderedSeriesList[orderedSeriesList.Count - 1]))
					{
						if (aSeries.HasHighLowLines && hasPoint && isPointsMoreThan1)
						{
							aHighLowLines.Paint(left, high, left, low);
						}
						else if (hasDropLines && hasPoint)
						{
							aDropLines.Paint(left, low, left, categoryAxisY);
						}
					}

					if (aSeries.HasUpDownBars)
					{
						if (isFirst && isLast)
						{
							// Bar width is cellWidth / (1 + gap); for example, a 100 px cell with
							// a gap of 1.5 gives 40. When the first series' point is at or above
							// the last series' point on screen, the bar uses downBars, otherwise
							// upBars.
							int width = (int)(cellWidth / (1.0 + gapWidth));
							RectangleF rectF = new RectangleF();
							if (firstY <= lastY)
							{
								rectF.Width = width;
								rectF.Height = lastY - firstY;
								rectF.X = left - rectF.Width / 2;
								rectF.Y = firstY;
								RenderUpDownBar(g, downBars, rectF);
							}
							else
							{
								rectF.Width = width;
								rectF.Height = firstY - lastY;
								rectF.X = left - rectF.Width / 2;
								rectF.Y = lastY;
								RenderUpDownBar(g, upBars, rectF);
							}
						}
					}
				}
			}			

			return dataLabelAmounts;
		} 
	}
} 
