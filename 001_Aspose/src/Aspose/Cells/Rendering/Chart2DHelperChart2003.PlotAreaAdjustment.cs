/*
 * Lays out the plot area of a 2D chart drawn in the older chart style around its axes, and finds
 * where the value axis crosses the category axis. GetCoordinateOfValueAxis turns the category
 * axis's crossing setting into a pixel offset along that axis and writes the clamped crossing back
 * onto the axis. SetTickLabelPosition turns each axis's label placement into an integer code: 0
 * for none, 1 for the low side, 2 for the high side and 3 for next to the crossing axis. While
 * doing so it can rewrite the other axis's CrossAt or CrossType. AdjustRectByValueAxis,
 * AdjustRectByValueAxisAgain and AdjustRectByCategoryAxis read that code, so it has to be set
 * before they run. They either shrink the plot rectangle to make room for labels or, for a
 * manually sized plot area in inner mode, grow the chart bounding box instead, and then pass the
 * rectangle to UtilDrawing.FixPlotArea.
 */
using Aspose.Cells.Charts;

namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// Exce 2003以前chart帮助类
	/// </summary>
	internal partial class Chart2DHelperChart2003
	{
		/// <summary>
		/// 计算值轴横坐标
		/// </summary>
		internal static float GetCoordinateOfValueAxis(AxisRender2003 categoryAxis, float jumping_off, float length, bool isDisplayAxisSameAsBar, SeriesCollectionRender2003 nSeries)
		{
			// With no series there is nothing to measure against, so the result is 0 rather than
			// jumping_off.
			if (nSeries.Count == 0) return 0f;
			float result = 0f;
			bool isReverse;
			// When isDisplayAxisSameAsBar is true the category axis runs the other way, so the
			// reversed flag is inverted to keep the offset measured from the correct end.
			if (isDisplayAxisSameAsBar)
			{
				isReverse = !categoryAxis.IsPlotOrderReversed;
			}
			else
			{
				isReverse = categoryAxis.IsPlotOrderReversed;
			}
			ChartRender2003 chart = categoryAxis.Chart;
			if (categoryAxis.CategoryType != CategoryTypeChart.TimeScale)
			{
				// Category slots run from 1 to the longest series' point count. One extra slot is
				// added when the axis sits between categories or a data table is shown, and the
				// count is at least 2, so the divisor minValue - nMinValue below is never zero.
				// Example: 4 points between categories gives slots 1 to 5.
				int maxValue = Chart2DHelperChart2003.GetMaxPointsCount(nSeries.ListSeries);
				int minValue = maxValue;
				if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
					minValue++;
				int nMinValue = 1;
				if (minValue <= nMinValue)
				{
					minValue = 2;
				}
				//如果 crossType == Automatic的情况下
				double crossValue = categoryAxis.CrossAt;
				if (categoryAxis.CrossType == CrossTypeChart.Maximum)
				{
					crossValue = minValue;
				}
				else if (categoryAxis.CrossType == CrossTypeChart.Minimum)
				{
					crossValue = nMinValue;
				}
				else
				{
					if (crossValue > minValue)
					{
						crossValue = minValue;
					}
					else if (crossValue < nMinValue)
					{
						crossValue = nMinValue;
					}
				}
				// When the first series supplies X values, the slot-based crossing above is
				// discarded. CrossAt is instead clamped to the axis MinValue and MaxValue, in the
				// log space of UtilDrawing.GetLogValue when the axis is logarithmic.
				if (nSeries.GetInternalSeries(0).IsXValueSeries)
				{
					crossValue = categoryAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxis.CrossAt) : categoryAxis.CrossAt;
					double maxVal = categoryAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxis.MaxValue) : categoryAxis.MaxValue;
					double minVal = categoryAxis.IsLogarithmic ? UtilDrawing.GetLogValue(categoryAxis.MinValue) : categoryAxis.MinValue;

					if (categoryAxis.CrossType == CrossTypeChart.Maximum)
					{
						crossValue = maxVal;
					}
					else if (categoryAxis.CrossType == CrossTypeChart.Minimum)
					{
						crossValue = minVal;
					}
					else
					{
						if (crossValue > maxVal)
						{
							crossValue = maxVal;
						}
						if (crossValue < minVal)
						{
							crossValue = minVal;
						}
					}
					// The clamped crossing is written back to the axis, converted out of log
					// space, so later readers of CrossAt see the clamped value.
					categoryAxis.CrossAt = categoryAxis.IsLogarithmic ? UtilDrawing.GetPowerValue(crossValue) : crossValue;
					if (isReverse)
					{
						// Linear interpolation over length, measured from the max end when
						// reversed. Example: min 0, max 10, cross 2.5, length 200, not reversed
						// gives jumping_off + 50.
						result = (float)(jumping_off + (maxVal - crossValue) / (maxVal - minVal) * length);
					}
					else
					{
						result = (float)(jumping_off + (crossValue - minVal) / (maxVal - minVal) * length);
					}
				}
				else
				{
					// Example: slots 1 to 5 and CrossAt 3, not reversed, give (3 - 1) / (5 - 1) *
					// length, which puts the axis halfway along.
					categoryAxis.CrossAt = crossValue;
					if (isReverse)
					{
						result = (float)(jumping_off + (minValue - crossValue) / (minValue - nMinValue) * length);
					}
					else
					{
						result = (float)(jumping_off + (crossValue - nMinValue) / (minValue - nMinValue) * length);
					}
				}
			}
			else
			{
				// Time-scale axes work in whole date serials: MaxValue and MinValue are truncated
				// to int, and distances are counted in base units of BaseUnitScale.
				TimeUnitChart chartUnit = categoryAxis.BaseUnitScale;
				int maxValue = (int)categoryAxis.MaxValue;
				int minValue = (int)categoryAxis.MinValue;
				int totalCountOfBaseUnit = 0;
				if (categoryAxis.AxisBetweenCategories || chart.IsDataTableShown)
				{
					// Between-categories or data-table layouts extend the maximum by one base
					// unit, so the last date gets a full slot in the count.
					maxValue = AxisHelperChart2003.GetNextScale(chartUnit, chartUnit, 1, maxValue, chart.IsDate1904);
					totalCountOfBaseUnit = AxisHelperChart2003.GetCountOfbaseUnit(chartUnit, maxValue, minValue, categoryAxis.Chart.IsDate1904);
				}
				else
				{
					totalCountOfBaseUnit = AxisHelperChart2003.GetCountOfbaseUnit(chartUnit, maxValue, minValue, categoryAxis.Chart.IsDate1904);
					// A zero count is raised to 1 here so the final division has a non-zero
					// divisor.
					if (totalCountOfBaseUnit == 0)
					{
						totalCountOfBaseUnit = 1;
					}
				}
				// The stored crossing is first brought to the base unit by FormatDateTime and then
				// clamped to the date range, the same way as in the category case.
				int crossValue =
					AxisHelperChart2003.FormatDateTime(chartUnit, (int)categoryAxis.CrossAt, chart.IsDate1904);
				if (categoryAxis.CrossType == CrossTypeChart.Maximum)
				{
					crossValue = maxValue;
				}
				else if (categoryAxis.CrossType == CrossTypeChart.Minimum)
				{
					crossValue = minValue;
				}
				else
				{
					if (crossValue > maxValue)
					{
						crossValue = maxValue;
					}
					else if (crossValue < minValue)
					{
						crossValue = minValue;
					}
				}
				categoryAxis.CrossAt = crossValue;
				// The offset is the share of base units from the minimum to the crossing, taken
				// from the far end when reversed. Example: 10 units in total and a crossing 3
				// units past the minimum with length 100 give 30 from jumping_off, or 70 when
				// reversed.
				if (isReverse)
				{
					result = jumping_off + length -
					         AxisHelperChart2003.GetCountOfbaseUnit(chartUnit, crossValue, minValue,
						         categoryAxis.Chart.IsDate1904)/(float) totalCountOfBaseUnit*length;
				}
				else
				{
					result = jumping_off +
					         AxisHelperChart2003.GetCountOfbaseUnit(chartUnit, crossValue, minValue,
						         categoryAxis.Chart.IsDate1904)/(float) totalCountOfBaseUnit*length;
				}
			}
			return result;
		}

		/// <summary>
		/// 设置标签位置
		/// </summary>
		private static void SetTickLabelPosition(AxisRender2003 label_axis,
			AxisRender2003 other_axis, SeriesCollectionRender2003 nSeries, ChartRender2003 chart)
		{
			// Reads the type of the first series, so nSeries must hold at least one entry. The
			// switch sets label_axis.TickMarkLabelPosition to 0, 1, 2 or 3, the codes the adjust
			// methods below act on.
			ChartTypeChart nSeriesType = nSeries.GetInternalSeries(0).ResembleType;
			//设置标签的位置
			switch (label_axis.TickLabelPosition)
			{
				case TickLabelPositionTypeChart.None:
					label_axis.TickMarkLabelPosition = 0;
					break;
				// Low and High trade sides when the crossing axis is reversed, because reversal
				// flips which end of that axis is low.
				case TickLabelPositionTypeChart.Low:
					label_axis.TickMarkLabelPosition = 1;
					if (other_axis.IsPlotOrderReversed)
						label_axis.TickMarkLabelPosition = 2;
					break;
				case TickLabelPositionTypeChart.High:
					label_axis.TickMarkLabelPosition = 2;
					if (other_axis.IsPlotOrderReversed)
						label_axis.TickMarkLabelPosition = 1;
					break;
				case TickLabelPositionTypeChart.NextToAxis:
					label_axis.TickMarkLabelPosition = 3;
					// Labels start as code 3. An axis crossed at the other axis's maximum moves
					// them to the high side, or to the low side when that axis is reversed.
					if (other_axis.CrossType == CrossTypeChart.Maximum)
					{
						if (!other_axis.IsPlotOrderReversed)
							label_axis.TickMarkLabelPosition = 2;
						else
							label_axis.TickMarkLabelPosition = 1;
					}
					else if (other_axis.CrossType == CrossTypeChart.Automatic)
					{
						if (other_axis.AxisType == AxisTypeChart.Y || other_axis.AxisType == AxisTypeChart.Y2)
						{
							other_axis.CrossAt = 0;
						}
						else if (other_axis.AxisType == AxisTypeChart.X || other_axis.AxisType == AxisTypeChart.X2)
						{
							if (IsValueCategory(nSeriesType))
							{
								other_axis.CrossAt = 0;
							}
							else
							{
								if (other_axis.AxisType == AxisTypeChart.X2)
								{
									// A secondary category axis facing a visible primary category
									// axis that crosses at its own minimum is switched to Maximum
									// crossing, and its labels go to the high side, or the low
									// side when reversed.
									AxisRender2003 categoryAxis = other_axis.Chart.CategoryAxisInternal;
									if (categoryAxis.IsVisible && categoryAxis.CrossAt == categoryAxis.MinValue)
									{
										other_axis.CrossType = CrossTypeChart.Maximum;
										if (!other_axis.IsPlotOrderReversed)
											label_axis.TickMarkLabelPosition = 2;
										else
											label_axis.TickMarkLabelPosition = 1;
									}
									else
										other_axis.CrossAt = other_axis.MinValue;
								}
								else
								{
									other_axis.CrossAt = other_axis.MinValue;
								}
							}
						}
					}
					// A Custom crossing at the low end of the other axis sends labels to the low
					// side, or the high side when reversed; any other Custom crossing keeps code
					// 3.
					if (other_axis.CrossType == CrossTypeChart.Custom)
					{
						if (other_axis.CategoryType != CategoryTypeChart.TimeScale && (other_axis.AxisType == AxisTypeChart.X || other_axis.AxisType == AxisTypeChart.X2)
							&& nSeries.GetInternalSeries(0).ResembleType != ChartTypeChart.Bubble && nSeries.GetInternalSeries(0).ResembleType != ChartTypeChart.Scatter)
						{
							// Uses the same slot count and clamping as GetCoordinateOfValueAxis,
							// here only to test whether the crossing lands on slot 1. Example:
							// CrossAt 0 clamps to 1, so labels get code 1, or 2 when reversed.
							int maxValue = Chart2DHelperChart2003.GetMaxPointsCount(nSeries.ListSeries);
							int minValue = maxValue;
							if (other_axis.AxisBetweenCategories || chart.IsDataTableShown)
								minValue++;
							int nMinValue = 1;
							if (minValue <= nMinValue)
							{
								minValue = 2;
							}
							double crossValue = other_axis.CrossAt;
							if (other_axis.CrossType == CrossTypeChart.Maximum)
							{
								crossValue = minValue;
							}
							if (crossValue > minValue)
							{
								crossValue = minValue;
							}
							else if (crossValue < nMinValue)
							{
								crossValue = nMinValue;
							}
							if (!other_axis.IsPlotOrderReversed)
							{
								if (crossValue == nMinValue)
									label_axis.TickMarkLabelPosition = 1;
							}
							else
							{
								if (crossValue == nMinValue)
									label_axis.TickMarkLabelPosition = 2;
							}
						}
						else
						{
							// Time-scale, value, bubble and scatter axes compare CrossAt directly
							// with MinValue; a crossing at or below it counts as the low end.
							double minValue = other_axis.MinValue;
							if (other_axis.CrossAt <= minValue)
							{
								if (!other_axis.IsPlotOrderReversed)
									label_axis.TickMarkLabelPosition = 1;
								else
									label_axis.TickMarkLabelPosition = 2;
							}
						}
					}
					break;
			}
		}

		/// <summary>
		/// 调整plotArea大小（数值轴）
		/// </summary>
		private static void AdjustRectByValueAxis(ChartRender2003 chart, AbstractGraphics g, AxisRender2003 valueAxis, System.Drawing.Size labelSize, System.Drawing.Size displayUnitSize, ref System.Drawing.Rectangle rect, bool isDisplayAxisSameAsBar)
		{
			// When isDisplayAxisSameAsBar is true the value axis runs horizontally, so its labels
			// cost height: code 1 reserves space at the bottom and code 2 at the top.
			if (isDisplayAxisSameAsBar)
			{
				switch (valueAxis.TickMarkLabelPosition)
				{
					case 1:
						// An auto-sized plot area, or a manual one outside inner mode, shrinks
						// rect to fit the labels. A manual plot area in inner mode keeps rect and
						// grows the chart bounding box outward instead.
						if (chart.PlotAreaInternal.IsSizeAuto || ((!chart.PlotArea.IsSizeAuto) && (!chart.IsInnerMode)))
						{
							rect.Height = rect.Height - labelSize.Height;
							rect.Height = rect.Height - displayUnitSize.Height;
						}
						else
						{
							// In the bounding-box path the data table is pushed down by the label
							// and display-unit height.
							chart.ChartDataTableInternal.ActualRect.Y += labelSize.Height + displayUnitSize.Height;
							chart.BoundingBox_Height += labelSize.Height;
							// The display-unit height is added to the bounding box only when its
							// frame has a zero X or Y ratio to the chart.
							if (valueAxis.DisplayUnitInternal.ChartFrameInternal.XRatioToChart == 0
							    || valueAxis.DisplayUnitInternal.ChartFrameInternal.YRatioToChart == 0)
							{
								chart.BoundingBox_Height += displayUnitSize.Height;
							}
						}
						break;
					case 2:
						if (chart.PlotAreaInternal.IsSizeAuto || ((!chart.PlotArea.IsSizeAuto) && (!chart.IsInnerMode)))
						{
							rect.Y = rect.Y + labelSize.Height;
							rect.Height = rect.Height - labelSize.Height;
							rect.Y = rect.Y + displayUnitSize.Height;
							rect.Height = rect.Height - displayUnitSize.Height;
						}
						else
						{
							chart.BoundingBox_Y -= labelSize.Height;
							chart.BoundingBox_Height += labelSize.Height;
							chart.BoundingBox_Y -= displayUnitSize.Height;
							if (valueAxis.DisplayUnitInternal.ChartFrameInternal.XRatioToChart == 0
							    || valueAxis.DisplayUnitInternal.ChartFrameInternal.YRatioToChart == 0)
							{
								chart.BoundingBox_Height += displayUnitSize.Height;
							}
						}
						break;
					case 3:
						if (chart.PlotAreaInternal.IsSizeAuto || ((!chart.PlotArea.IsSizeAuto) && (!chart.IsInnerMode)))
						{
							// Labels beside the axis need no reserved space, but with a data table
							// shown 5 pixels still come off the height.
							if (chart.IsDataTableShown)
							{
								rect.Height -= 5;
							}
						}
						break;
					case 0:
						//同时指定不同轴的标签位置为none，则显示结果会有区别
						break;
				}
			}
			else
			{
				// Otherwise the value axis is vertical and its labels cost width: code 1 reserves
				// space on the left by moving X right, and code 2 on the right.
				switch (valueAxis.TickMarkLabelPosition)
				{
					case 1:
						if (chart.PlotAreaInternal.IsSizeAuto || ((!chart.PlotArea.IsSizeAuto) && (!chart.IsInnerMode)))
						{
							if (chart.IsDataTableShown == false)
							{
								rect.X = rect.X + labelSize.Width;
								rect.Width = rect.Width - labelSize.Width;
								rect.X = rect.X + displayUnitSize.Width;
								rect.Width = rect.Width - displayUnitSize.Width;
							}
							else
							{
								// With a data table shown, its legend width already counts toward
								// the left margin, so only the excess is taken. Example: labels
								// 40, unit 10 and legend 30 shift X by 20.
								System.Drawing.Size legendSize = chart.ChartDataTableInternal.LegendSize;
								if (labelSize.Width + displayUnitSize.Width > legendSize.Width)
								{
									rect.X += labelSize.Width + displayUnitSize.Width - legendSize.Width;
									rect.Width -= (labelSize.Width + displayUnitSize.Width - legendSize.Width);
								}
							}

						}
						else
						{
							if (chart.IsDataTableShown == false)
							{
								chart.BoundingBox_X -= labelSize.Width;
								chart.BoundingBox_Width += labelSize.Width;
								if (valueAxis.DisplayUnitInternal.ChartFrameInternal.XRatioToChart == 0
								    || valueAxis.DisplayUnitInternal.ChartFrameInternal.YRatioToChart == 0)
								{
									chart.BoundingBox_X -= displayUnitSize.Width;
									chart.BoundingBox_Width += displayUnitSize.Width;
								}
							}
							else
							{
								System.Drawing.Size legendSize = chart.ChartDataTableInternal.LegendSize;
								if (valueAxis.DisplayUnitInternal.ChartFrameInternal.XRatioToChart == 0
								    || valueAxis.DisplayUnitInternal.ChartFrameInternal.YRatioToChart == 0)
								{
									if (labelSize.Width + displayUnitSize.Width > legendSize.Width)
									{
										chart.BoundingBox_X -= labelSize.Width + displayUnitSize.Width - legendSize.Width;
										chart.BoundingBox_Width += labelSize.Width + displayUnitSize.Width - legendSize.Width;
									}
								}
								else
								{
									// A display-unit frame with non-zero ratios is left out, so
									// only the label width is compared with the legend width.
									if (labelSize.Width > legendSize.Width)
									{
										chart.BoundingBox_X -= labelSize.Width - legendSize.Width;
										chart.BoundingBox_Width += labelSize.Width - legendSize.Width;
									}
								}
							}
						}
						break;
					case 2:
						if (chart.PlotAreaInternal.IsSizeAuto || ((!chart.PlotArea.IsSizeAuto) && (!chart.IsInnerMode)))
						{
							rect.Width = rect.Width - labelSize.Width;
							rect.Width = rect.Width - displayUnitSize.Width;
						}
						else
						{
							chart.BoundingBox_Width += labelSize.Width;
							if (valueAxis.DisplayUnitInternal.ChartFrameInternal.XRatioToChart == 0
							    || valueAxis.DisplayUnitInternal.ChartFrameInternal.YRatioToChart == 0)
							{
								chart.BoundingBox_Width += displayUnitSize.Width;
							}
						}
						break;
					case 0:
					case 3:
						break;
				}
			}
			// Runs on every path, including codes 0 and 3 where rect may be unchanged.
			UtilDrawing.FixPlotArea(ref rect);
		}

        /// <summary>
        /// Applies diffLabelsSize with the same codes, sides and data-table legend rule as
        /// AdjustRectByValueAxis, with no display-unit size. In the non-bar branch rect is changed
        /// in every plot-area mode, and the bounding box is never grown there.
        /// </summary>
        private static void AdjustRectByValueAxisAgain(ChartRender2003 chart, AbstractGraphics g, AxisRender2003 valueAxis, System.Drawing.Size diffLabelsSize, ref System.Drawing.Rectangle rect, bool isDisplayAxisSameAsBar)
		{
			if (isDisplayAxisSameAsBar)
			{
				switch (valueAxis.TickMarkLabelPosition)
				{
					case 1:
						if (chart.PlotAreaInternal.IsSizeAuto || ((!chart.PlotArea.IsSizeAuto) && (!chart.IsInnerMode)))
						{
							rect.Height = rect.Height - diffLabelsSize.Height;
						}
						else
						{
							chart.BoundingBox_Height += diffLabelsSize.Height;
						}
						break;
					case 2:
						if (chart.PlotAreaInternal.IsSizeAuto || ((!chart.PlotArea.IsSizeAuto) && (!chart.IsInnerMode)))
						{
							rect.Y = rect.Y + diffLabelsSize.Height;
							rect.Height = rect.Height - diffLabelsSize.Height;
						}
						else
						{
							chart.BoundingBox_Y -= diffLabelsSize.Height;
							chart.BoundingBox_Height += diffLabelsSize.Height;
						}
						break;
					case 3:
						if (chart.PlotAreaInternal.IsSizeAuto || ((!chart.PlotArea.IsSizeAuto) && (!chart.IsInnerMode)))
						{
							if (chart.IsDataTableShown)
							{
								rect.Height -= 5;
							}
						}
						break;
				}
			}
			else
			{
				switch (valueAxis.TickMarkLabelPosition)
				{
					case 1:
						if (chart.IsDataTableShown == false)
						{
							rect.X += diffLabelsSize.Width;
							rect.Width -= diffLabelsSize.Width;
						}
						else
						{
							System.Drawing.Size legendSize = chart.ChartDataTableInternal.LegendSize;
							if (diffLabelsSize.Width > legendSize.Width)
							{
								rect.X += diffLabelsSize.Width - legendSize.Width;
								rect.Width -= (diffLabelsSize.Width - legendSize.Width);
							}
						}
						break;
					case 2:
						rect.Width -= diffLabelsSize.Width;
						break;
				}
			}
			UtilDrawing.FixPlotArea(ref rect);
		}

		/// <summary>
		/// 调整plotArea大小(分类轴)
		/// </summary>
		private static void AdjustRectByCategoryAxis(ChartRender2003 chart, AbstractGraphics g, AxisRender2003 categoryAxis, System.Drawing.Size labelSize, int labelOffset, ref System.Drawing.Rectangle rect, bool isDisplayAxisSameAsBar)
		{
			// The starting rect is kept so the result can be floored at a quarter of its size
			// along the direction the labels take space from.
			System.Drawing.Rectangle originalPlotAreaRect = new System.Drawing.Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
			float magicNumber = 0.25f;
			// In bar layout the category axis is vertical. Code 1 puts labels on the left by
			// moving X right, and code 2 on the right; each takes label width plus labelOffset.
			if (isDisplayAxisSameAsBar)
			{
				switch (categoryAxis.TickMarkLabelPosition)
				{
					case 1:
						//可以把绘图区起始点上移
						if (chart.PlotAreaInternal.IsSizeAuto || ((!chart.PlotArea.IsSizeAuto) && (!chart.IsInnerMode)))
						{
							if (chart.IsDataTableShown == false)
							{
								rect.X = rect.X + labelSize.Width + labelOffset;
								rect.Width = rect.Width - labelSize.Width - labelOffset;
							}
							else
							{
								System.Drawing.Size legendSize = chart.ChartDataTableInternal.LegendSize;
								if (labelSize.Width + labelOffset > legendSize.Width)
								{
									rect.X += (labelSize.Width + labelOffset) - legendSize.Width;
									rect.Width -= ((labelSize.Width + labelOffset) - legendSize.Width);
								}
							}
						}
						else
						{
							if (chart.IsDataTableShown == false)
							{
								chart.BoundingBox_X -= (labelSize.Width + labelOffset);
								chart.BoundingBox_Width += (labelSize.Width + labelOffset);
							}
							else
							{
								System.Drawing.Size legendSize = chart.ChartDataTableInternal.LegendSize;
								if (labelSize.Width + labelOffset > legendSize.Width)
								{
									chart.BoundingBox_X -= ((labelSize.Width + labelOffset) - legendSize.Width);
									chart.BoundingBox_Width += ((labelSize.Width + labelOffset) - legendSize.Width);
								}
							}
						}
						break;
					case 2:
						//可以把绘图区终点增大
						if (chart.PlotAreaInternal.IsSizeAuto || ((!chart.PlotArea.IsSizeAuto) && (!chart.IsInnerMode)))
						{
							rect.Width = rect.Width - labelSize.Width - labelOffset;
						}
						else
						{
							chart.BoundingBox_Width += (labelSize.Width + labelOffset);
						}
						break;
					case 3:
						// Labels beside the crossing axis are handled by
						// AdjustRectByCategoryAxisForInner, which needs the value axis to find
						// where the crossing sits.
						AdjustRectByCategoryAxisForInner(AxisHelperChart2003.GetOtherAxis(categoryAxis), ref rect, isDisplayAxisSameAsBar, labelSize, labelOffset);
						break;
					case 0:
						//同时指定不同轴的标签位置为none，则显示结果会有区别
						break;
				}
				// Example: an original width of 401 floors at (int)100.25 = 100, however wide the
				// labels are.
				if (rect.Width < (int)(originalPlotAreaRect.Width * magicNumber))
				{
					rect.Width = (int)(originalPlotAreaRect.Width * magicNumber);
				}
			}
			else
			{
				// In column layout, a data table shown with a non-time-scale category axis carries
				// the category labels. The axis label code becomes 0, its tick marks are removed
				// and labelOffset is zeroed, so no space is reserved; these changes stay on the
				// axis.
				if (chart.IsDataTableShown && categoryAxis.CategoryType != CategoryTypeChart.TimeScale)
				{
					categoryAxis.TickMarkLabelPosition = 0;
					categoryAxis.MajorTickMark = TickMarkTypeChart.None;
					categoryAxis.MinorTickMark = TickMarkTypeChart.None;
					labelOffset = 0;
				}
				switch (categoryAxis.TickMarkLabelPosition)
				{
					case 1:
						//可以把绘图区起始点下移
						if (chart.PlotAreaInternal.IsSizeAuto || ((!chart.PlotArea.IsSizeAuto) && (!chart.IsInnerMode)))
						{
							rect.Height = rect.Height - labelSize.Height - labelOffset;
						}
						else
						{
							chart.BoundingBox_Height += (labelSize.Height + labelOffset);
							// The data table is pushed down by the same label height plus offset
							// that the bounding box grows.
							chart.ChartDataTableInternal.ActualRect.Y += (labelSize.Height + labelOffset);
						}
						break;
					case 2:
						//可以把绘图区终点增大
						if (chart.PlotAreaInternal.IsSizeAuto || ((!chart.PlotArea.IsSizeAuto) && (!chart.IsInnerMode)))
						{
							// With a data table on a time-scale axis, 8 more pixels are taken
							// beyond the label height and offset.
							if (chart.IsDataTableShown && categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
							{
								rect.Y += labelSize.Height + labelOffset;
								rect.Height -= (labelSize.Height + labelOffset + 8);
							}
							else
							{
								rect.Y = rect.Y + labelSize.Height + labelOffset;
								rect.Height = rect.Height - labelSize.Height - labelOffset;
							}
						}
						else
						{
							if (chart.IsDataTableShown && categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
							{
								chart.BoundingBox_Y -= (labelSize.Height + labelOffset);
								chart.BoundingBox_Height += (labelSize.Height + labelOffset + 8);
							}
							else
							{
								chart.BoundingBox_Y -= (labelSize.Height + labelOffset);
								chart.BoundingBox_Height += (labelSize.Height + labelOffset);
							}
						}
						break;
					case 3:
						if (chart.PlotAreaInternal.IsSizeAuto || ((!chart.PlotArea.IsSizeAuto) && (!chart.IsInnerMode)))
						{
							// For code 3, the same data-table time-scale case takes a flat 8
							// pixels instead of the crossing-based adjustment.
							if (chart.IsDataTableShown && categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
							{
								rect.Height -= 8;
							}
							else
							{
								AdjustRectByCategoryAxisForInner(AxisHelperChart2003.GetOtherAxis(categoryAxis), ref rect, isDisplayAxisSameAsBar, labelSize, labelOffset);
							}
						}
						else
						{
							if (chart.IsDataTableShown && categoryAxis.CategoryType == CategoryTypeChart.TimeScale)
							{
								chart.BoundingBox_Height += 8;
							}
							else
							{
								AdjustRectByCategoryAxisForInner(AxisHelperChart2003.GetOtherAxis(categoryAxis), ref rect, isDisplayAxisSameAsBar, labelSize, labelOffset);
							}
						}
						break;
					case 0:
						//同时指定不同轴的标签位置为none，则显示结果会有区别
						break;
				}
				// Same quarter floor as the bar layout, applied to height. Example: an original
				// height of 300 never ends below 75.
				if (rect.Height < (int)(originalPlotAreaRect.Height * magicNumber))
				{
					rect.Height = (int)(originalPlotAreaRect.Height * magicNumber);
				}
			}
			UtilDrawing.FixPlotArea(ref rect);
		}
		/// <summary>
		/// Shrinks plotArea so labels drawn beside the crossing axis stay inside it. y is the pixel
		/// distance from the value axis minimum to its crossing. When label size plus labelOffset
		/// exceeds y, the difference is cut from the minimum end, y is rescaled to the new size,
		/// and the step runs once more from the starting rectangle. Example: height 200, range 0 to
		/// 100 and crossing 10 give y 20. A label of 30 plus offset 5 cuts 15 and y becomes 18.5;
		/// the second pass cuts 16, leaving height 184.
		/// </summary>
		internal static void AdjustRectByCategoryAxisForInner(AxisRender2003 valueAxis, ref System.Drawing.Rectangle plotArea, bool isDisplayAxisSameAsBar, System.Drawing.Size labelSizeIn, int labelOffset)
		{
			System.Drawing.Size labelSize = new System.Drawing.Size(labelSizeIn.Width, labelSizeIn.Height);
			labelSize.Width += labelOffset;
			labelSize.Height += labelOffset;
			float top = plotArea.Y;
			float height = plotArea.Height;
			if (isDisplayAxisSameAsBar)
			{
				top = plotArea.X;
				height = plotArea.Width;
			}
			// Crossing and range are compared in log space for logarithmic axes, so y is linear in
			// the drawn scale.
			double crossValue = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.CrossAt) : valueAxis.CrossAt;
			double maxValue = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
			double minValue = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
			// Maximum crossing pins to the top of the range, and any other value is clamped to
			// MinValue and MaxValue.
			if (valueAxis.CrossType == CrossTypeChart.Maximum)
			{
				crossValue = maxValue;
			}
			if (crossValue > maxValue)
			{
				crossValue = maxValue;
			}
			if (crossValue < minValue)
			{
				crossValue = minValue;
			}
			// In bar layout height holds the plot width, so y measures across the horizontal value
			// axis.
			float y = (float)((crossValue - minValue) / (maxValue - minValue) * height);
			if (isDisplayAxisSameAsBar)
			{
				//如果有角度，则很可能y < 0，需循环计算，才能将y大致校正过来；否则有的图表类型会被裁剪掉去
				int cnt = 2;
				System.Drawing.Rectangle plotAreaOriginal = new System.Drawing.Rectangle(plotArea.X, plotArea.Y, plotArea.Width, plotArea.Height);
				while (cnt > 0)
				{
					// Each pass restarts from the starting rectangle so the cuts don't add up;
					// only the rescaled y carries over.
					plotArea = new System.Drawing.Rectangle(plotAreaOriginal.X, plotAreaOriginal.Y, plotAreaOriginal.Width, plotAreaOriginal.Height);

					int deltaV = (int)(labelSize.Width - y);
					if (deltaV > 0)
					{
						// A reversed axis has its minimum at the right, so only the width shrinks;
						// otherwise X moves right as well.
						if (valueAxis.IsPlotOrderReversed)
						{
							plotArea.Width -= deltaV;
						}
						else
						{
							plotArea.X += deltaV;
							plotArea.Width -= deltaV;
						}
					}
					y = plotArea.Width * y / plotAreaOriginal.Width;
					cnt--;
				}
			}
			else
			{
				//如果有角度，则很可能y < 0，需循环计算，才能将y大致校正过来；否则有的图表类型会被裁剪掉去
				int cnt = 2;
				System.Drawing.Rectangle plotAreaOriginal = new System.Drawing.Rectangle(plotArea.X, plotArea.Y, plotArea.Width, plotArea.Height);
				while (cnt > 0)
				{
					plotArea = new System.Drawing.Rectangle(plotAreaOriginal.X, plotAreaOriginal.Y, plotAreaOriginal.Width, plotAreaOriginal.Height);
					int deltaV = (int)(labelSize.Height - y);
					if (deltaV > 0)
					{
						// A reversed axis has its minimum at the top, so Y moves down; otherwise
						// only the height shrinks, at the bottom.
						if (valueAxis.IsPlotOrderReversed)
						{
							plotArea.Y += deltaV;
							plotArea.Height -= deltaV;
						}
						else
						{
							plotArea.Height -= deltaV;
						}
					}
					y = plotArea.Height * y / plotAreaOriginal.Height;
					cnt--;
				}
			}
		}


	}
}
