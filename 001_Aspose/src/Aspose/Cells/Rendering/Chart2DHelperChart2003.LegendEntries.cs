/*
 * Prepares a chart for drawing by shrinking the plot rectangle to fit pie and radar plots,
 * widening axis scales so error bars fit, choosing the side each axis and its title sit on, and
 * building the legend and data-table entry lists. Every method writes its results into the chart,
 * axis or legend objects it is given rather than returning them. SetAxisTitlePosType reads the
 * AxisPositionType that SetAxisPositionType writes, so it gives sensible results only after that
 * has run. In the chart-wide SetDisplayEntries, trendline entries are placed through AddEntry
 * after the series entries are already in the display list. GetMinMaxValues splits the series into
 * type groups with SeperateSeries before it merges each group's range.
 */
using Aspose.Cells.Charts.Design;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.EscherDevice;
using Aspose.Cells.Rendering;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 1591, 618, 465
namespace Aspose.Cells.Rendering
{
	/// <summary>
	/// Some methods are placed in this class as static. These methods are need for setting properties of chart object.
	/// These methods might be use in {@link ChartRender2003} and {@link SeriesRender2003} as non-static methods, if we do not group these methods in another class.
	/// Because of this reason, these methods are as static methods in "helper" classes like this.
	/// </summary>
	internal partial class Chart2DHelperChart2003
	{
		/// <summary>
		/// Shrinks rect in place to the area that the first primary and first secondary series
		/// need. For pie-of-pie and bar-of-pie it also stores the two radii and the gap in the
		/// chart. For radar it reserves room for category labels and then squares the rect. Any
		/// other chart type leaves rect untouched.
		/// </summary>
		private static void AdjustRectForPieAndRadar(AbstractGraphics g, ChartRender2003 chart, SeriesRender2003 firstPrimarySeries, SeriesRender2003 firstSecondarySeries, ref System.Drawing.Rectangle rect)
		{
			ChartTypeChart primaryType = firstPrimarySeries.Type;
			ChartTypeChart secondaryType = firstSecondarySeries.Type;
			if (firstPrimarySeries.IsPieSeries || firstSecondarySeries.IsPieSeries)
			{
				// These are the defaults used when neither series carries its own second-plot
				// settings: the second plot is 75 percent of the first, and the gap is 100
				// percent.
				double sizeOfSecondPlot = 75;
				double gapWidth = 100;
				// Both series go through the pie adjustment, so whichever of them is a pie gets
				// its effect applied to rect.
				PieHelperChart2003.AdjustRectByPie(chart, ref rect, firstPrimarySeries);
				PieHelperChart2003.AdjustRectByPie(chart, ref rect, firstSecondarySeries);
				// When both groups qualify, the secondary series' settings are read last and
				// therefore win.
				if (primaryType == ChartTypeChart.PiePie || secondaryType == ChartTypeChart.PiePie)
				{
					if (primaryType == ChartTypeChart.PiePie)
					{
						sizeOfSecondPlot = firstPrimarySeries.SizeOfSecondPlot;
						gapWidth = firstPrimarySeries.GapWidth;
					}
					if (secondaryType == ChartTypeChart.PiePie)
					{
						sizeOfSecondPlot = firstSecondarySeries.SizeOfSecondPlot;
						gapWidth = firstSecondarySeries.GapWidth;
					}
					// The row holds two full diameters plus the second plot's diameter and the
					// gap, both scaled from the first radius. With width 500, size 75 and gap 100,
					// the radius is 500 / (2 + 1.5 + 1), about 111.
					double width = rect.Width / (2 + (2 * sizeOfSecondPlot / 100) + (gapWidth / 100));
					// If the second plot is no larger than the first, the first radius is the
					// limit, capped at half the height. Otherwise the second radius is capped at
					// half the height and the first radius is derived from it.
					if (sizeOfSecondPlot <= 100)
					{
						if (width > rect.Height / 2d) { width = rect.Height / 2d; }
						chart.RadiusFirst = UtilDrawing.ToGeneralInt(width);
						chart.RadiusSecond = UtilDrawing.ToGeneralInt(width * sizeOfSecondPlot / 100);
						chart.GapWidthBetween2Plots = UtilDrawing.ToGeneralInt(width * gapWidth / 100);
						// The leftover space is split evenly on both sides so the plots stay
						// centred. In the example, 500 - (222 + 111 + 166) leaves 1, and the
						// height of 300 leaves 78. Integer division makes the horizontal inset 0
						// and the vertical inset 39.
						int changeHorz = rect.Width - ((2 * chart.RadiusFirst) + chart.GapWidthBetween2Plots + (2 * chart.RadiusSecond));
						int changeVert = rect.Height - (2 * chart.RadiusFirst);
						rect.Inflate(-changeHorz / 2, -changeVert / 2);
					}
					else
					{
						// The second plot is larger here, with temp as its radius. With size 200
						// the first radius is temp * 100 / 200, so the first plot becomes half as
						// wide.
						double temp = sizeOfSecondPlot * width / 100;
						if (temp > rect.Height / 2d) { temp = rect.Height / 2d; }
						chart.RadiusSecond = UtilDrawing.ToGeneralInt(temp);
						chart.RadiusFirst = UtilDrawing.ToGeneralInt(temp * 100 / sizeOfSecondPlot);
						chart.GapWidthBetween2Plots = UtilDrawing.ToGeneralInt(temp * 100 / sizeOfSecondPlot * gapWidth / 100);
						int changeHorz = rect.Width - ((2 * chart.RadiusFirst) + chart.GapWidthBetween2Plots + (2 * chart.RadiusSecond));
						int changeVert = rect.Height - (2 * chart.RadiusSecond);
						rect.Inflate(-changeHorz / 2, -changeVert / 2);
					}
				}
				else if (primaryType == ChartTypeChart.PieBar || secondaryType == ChartTypeChart.PieBar)
				{
					if (primaryType == ChartTypeChart.PieBar)
					{
						sizeOfSecondPlot = firstPrimarySeries.SizeOfSecondPlot;
						// For bar-of-pie the gap counts at half its percentage, and the bar takes
						// one second-plot width rather than two radii. This is why the divisor
						// below uses sizeOfSecondPlot / 100 once.
						gapWidth = firstPrimarySeries.GapWidth / 2d;
					}
					if (secondaryType == ChartTypeChart.PieBar)
					{
						sizeOfSecondPlot = firstSecondarySeries.SizeOfSecondPlot;
						gapWidth = firstSecondarySeries.GapWidth / 2d;
					}
					// With width 500, size 75 and gap 100 (halved to 50), the divisor is 3.25,
					// giving about 153.8. Against a height of 300 this is capped at 150, so the
					// first radius is 150, the second about 112 and the gap 75.
					double width = rect.Width / (2 + (sizeOfSecondPlot / 100) + (gapWidth / 100));
					if (sizeOfSecondPlot <= 100)
					{
						if (width > rect.Height / 2d) { width = rect.Height / 2d; }
						chart.RadiusFirst = UtilDrawing.ToGeneralInt(width);
						chart.RadiusSecond = UtilDrawing.ToGeneralInt(width * sizeOfSecondPlot / 100);
						chart.GapWidthBetween2Plots = UtilDrawing.ToGeneralInt(width * gapWidth / 100);
						// Only one RadiusSecond is added here, matching the single second-plot
						// width used in the divisor.
						int changeHorz = rect.Width - ((2 * chart.RadiusFirst) + chart.GapWidthBetween2Plots + (chart.RadiusSecond));
						int changeVert = rect.Height - (2 * chart.RadiusFirst);
						rect.Inflate(-changeHorz / 2, -changeVert / 2);
					}
					else
					{
						double temp = sizeOfSecondPlot * width / 100;
						if (temp > rect.Height / 2d) { temp = rect.Height / 2d; }
						chart.RadiusSecond = UtilDrawing.ToGeneralInt(temp);
						chart.RadiusFirst = UtilDrawing.ToGeneralInt(temp * 100 / sizeOfSecondPlot);
						chart.GapWidthBetween2Plots = UtilDrawing.ToGeneralInt(temp * 100 / sizeOfSecondPlot * gapWidth / 100);
						int changeHorz = rect.Width - ((2 * chart.RadiusFirst) + chart.GapWidthBetween2Plots + (chart.RadiusSecond));
						int changeVert = rect.Height - (2 * chart.RadiusSecond);
						rect.Inflate(-changeHorz / 2, -changeVert / 2);
					}
				}
				else { UtilDrawing.ToSquare(ref rect); }
			}
			else if (firstPrimarySeries.IsRardarSeries || firstSecondarySeries.IsRardarSeries) 
			{
				// Each label is measured inside a box at most 30 percent of the chart width wide
				// and the full chart height tall.
				System.Drawing.SizeF maxSize = new System.Drawing.SizeF(chart.Width * 0.3f, (float)chart.Height);	
				bool isPrimaryLabel = (chart.CategoryAxisInternal.TickLabelPosition != TickLabelPositionTypeChart.None);
				bool isSecondaryLabel = (chart.Category2AxisInternal.TickLabelPosition != TickLabelPositionTypeChart.None);
				if (chart.PlotAreaInternal.IsSizeAuto)
				{					
					// An automatic plot area first loses a fixed 13-pixel margin on every side. It
					// then loses the largest label size found on either category axis.
					rect.Inflate(-13, -13);
					int textWidth = 0;
					int textHeight = 0;
					int maxPrimaryOffsetY = 0;
					int maxSecondaryOffsetY = 0;
					if (firstPrimarySeries.IsRardarSeries && isPrimaryLabel)
					{					
						System.Drawing.Size tempSize = TextHelperChart2003.GetTextSize(g, "a", chart.CategoryAxisInternal.TickLabelsInternal.Font);
						// The label offset is half the width of the letter "a" in the tick-label
						// font. The larger of the primary and secondary offsets is later added to
						// the vertical inset.
						chart.CategoryAxisInternal.TickLabelsInternal.OffsetPixel = (tempSize.Width / 2);
						maxPrimaryOffsetY = (int)chart.CategoryAxisInternal.TickLabelsInternal.OffsetPixel;						
						// Every scale label is measured with its rotation, and the widest width
						// and tallest height seen so far are kept. The secondary loop below
						// continues from these same maxima.
						for (int i = 0; i < chart.CategoryAxisInternal.Scales.Count; ++i)
						{
							string value = chart.CategoryAxisInternal.Scales[i].ToString();							
							System.Drawing.Font font = chart.CategoryAxisInternal.TickLabelsInternal.Font;
							int fontArea = chart.CategoryAxisInternal.TickLabelsInternal.Rotation;
							System.Drawing.Size textMax = TextHelperChart2003.GetTextBorderSize(chart.Graphics, value, fontArea, font,
								maxSize, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
							if (textMax.Width > textWidth) { textWidth = textMax.Width; }
							if (textMax.Height > textHeight) { textHeight = textMax.Height; }							
						}
						chart.CategoryAxisInternal.TickMarkLabelWidth = maxSize.Width;
						chart.CategoryAxisInternal.TickMarkLabelHeight = maxSize.Height;
					}
					if (firstSecondarySeries.IsRardarSeries && isSecondaryLabel)
					{
						System.Drawing.Size tempSize = TextHelperChart2003.GetTextSize(g, "a", chart.Category2AxisInternal.TickLabelsInternal.Font);
						chart.Category2AxisInternal.TickLabelsInternal.OffsetPixel = (tempSize.Width / 2);
						maxSecondaryOffsetY = (int)chart.Category2AxisInternal.TickLabelsInternal.OffsetPixel;						
						for (int i = 0; i < chart.Category2AxisInternal.Scales.Count; ++i)
						{
							string value = chart.Category2AxisInternal.Scales[i].ToString();							
							System.Drawing.Font font = chart.Category2AxisInternal.TickLabelsInternal.Font;
							int fontArea = chart.Category2AxisInternal.TickLabelsInternal.Rotation;
							System.Drawing.Size textMax = TextHelperChart2003.GetTextBorderSize(chart.Graphics, value, fontArea, font,
								maxSize, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
							if (textMax.Width > textWidth) { textWidth = textMax.Width; }
							if (textMax.Height > textHeight) { textHeight = textMax.Height; }							
						}
						chart.Category2AxisInternal.TickMarkLabelWidth = maxSize.Width;
						chart.Category2AxisInternal.TickMarkLabelHeight = maxSize.Height;
					}					
					// The offset is added only when some label was measured, so a radar plot
					// without labels is shrunk by the 13-pixel margin alone.
					if (textHeight > 0)
					{
						if (maxPrimaryOffsetY < maxSecondaryOffsetY)
						{
							maxPrimaryOffsetY = maxSecondaryOffsetY;
						}
						textHeight = textHeight + maxPrimaryOffsetY;
					}
					rect.Inflate(-textWidth, -textHeight);					
				}
				else
				{
					if (firstPrimarySeries.IsRardarSeries && isPrimaryLabel)
					{
						chart.CategoryAxisInternal.TickMarkLabelWidth = maxSize.Width;
						chart.CategoryAxisInternal.TickMarkLabelHeight = maxSize.Height;
					}
					if (firstSecondarySeries.IsRardarSeries && isSecondaryLabel)
					{
						chart.Category2AxisInternal.TickMarkLabelWidth = maxSize.Width;
						chart.Category2AxisInternal.TickMarkLabelHeight = maxSize.Height;
					}
				}
				// After squaring, both sides are forced to at least 15 pixels so a crowded chart
				// still draws a visible radar.
				UtilDrawing.ToSquare(ref rect);
				int minSize = 15;
				if (rect.Width < minSize) { rect.Width = minSize; }
				if (rect.Height < minSize) { rect.Height = minSize; }
			}
		}
		
		/// <summary>
		/// Extends the axis scale list and MaxValue or MinValue in MajorUnit steps until every
		/// shown error bar fits. The list holds its largest value at index 0 and its smallest at
		/// the end. Y and Y2 axes use Y error bars and point Y values; all other axes use X.
		/// </summary>
		private static void ChangeScalesByErrorBar(AxisRender2003 axis, SeriesCollectionRender2003 nSeries)
		{
			ArrayList scales = axis.Scales;
			bool isY;
			if (axis.AxisType == AxisTypeChart.Y || axis.AxisType == AxisTypeChart.Y2)
			{
				isY = true;	
			}
			else
			{
				isY = false;
			}
			ErrorBarRender2003 errorBar;
			// Series are visited in their drawing order, because the stacked cases below add up
			// the series before index i.
			IList list = nSeries.GetSeriesByOrder();
			for (int i = 0; i < list.Count; i++)
			{
				SeriesRender2003 aSeries = (SeriesRender2003)list[i];
				ChartTypeChart resemType = aSeries.ResembleType;
				if (isY)
				{
					errorBar = aSeries.YErrorBarInternal;
				}
				else
				{
					errorBar = aSeries.XErrorBarInternal;
				}
				// Series with no error bar, or with one that is not displayed, leave the scale
				// unchanged.
				if (errorBar == null || errorBar.DisplayType == ErrorBarDisplayTypeChart.None)
				{
					continue;
				}
				for (int j = 0; j < aSeries.PointsInternal.Count; j++)
				{
					ChartPointRender2003 point = aSeries.PointsInternal.getInternalChartPoint(j);
					double value = 0;
					if (isY)
					{
						value = point.YValue;	
					}
					else
					{
						value = point.XValue;
					}
					double minus = 0;
					double plus = 0;
					switch (errorBar.Type)
					{
						case ErrorBarTypeChart.FixedValue:
						{
							minus = errorBar.Amount;
							plus = minus;
							break;
						}
						case ErrorBarTypeChart.Percent:
						{
							// A percent bar scales with the point value, so its extent changes
							// sign with the value.
							minus = errorBar.Amount * value / 100;
							plus = minus;
							break;
						}
						case ErrorBarTypeChart.Custom:
						{
							double temp = 0;
							// Custom bars take the value at the point's index from the minus and
							// plus lists. A list shorter than the point count gives 0 for the
							// missing points.
							if (errorBar.MinusValue.Count > j)
							{
								temp = errorBar.ConvertObjectToDouble(errorBar.MinusValue[j]);
							}
							minus = temp;
							temp = 0;
							if (errorBar.PlusValue.Count > j)
							{
								temp = errorBar.ConvertObjectToDouble(errorBar.PlusValue[j]);
							}
							plus = temp;
							break;
						}
					}
					// For stacked columns or bars, the bar sits at the top of the stack. Earlier
					// series' values at the same point index are added when their sign matches
					// this point. For example, 30 and 20 below a value of 10 give 60.
					if (isY && (resemType == ChartTypeChart.ColumnStacked || resemType == ChartTypeChart.BarStacked))
					{
						double tempValue = value;
						for (int ii = 0; ii < i; ii++)
						{
							ChartPointRender2003 temp = ((SeriesRender2003)list[ii]).PointsInternal.getInternalChartPoint(j);
							if (temp != null)
							{
								double tempPointValue = temp.YValue;
								if (tempPointValue > 0 && value > 0)
								{
									tempValue = tempValue + tempPointValue;
								}
								if (tempPointValue <= 0 && value <= 0)
								{
									tempValue = tempValue + tempPointValue;
								}
							}
						}
						value = tempValue;
					}
					else if (isY && (resemType == ChartTypeChart.Column100PercentStacked || resemType == ChartTypeChart.Bar100PercentStacked))
					{
						double tempValue = value;
						double sectionSum = 0;
						for (int ii = 0; ii < i; ii++)
						{
							ChartPointRender2003 temp = ((SeriesRender2003)list[ii]).PointsInternal.getInternalChartPoint(j);
							if (temp != null)
							{
								double tempPointValue = temp.YValue;
								if (tempPointValue > 0 && value > 0)
								{
									tempValue = tempValue + tempPointValue;
								}
								if (tempPointValue <= 0 && value <= 0)
								{
									tempValue = tempValue + tempPointValue;
								}
							}
						}
						for (int ii = 0; ii < list.Count; ii++)
						{
							ChartPointRender2003 temp = ((SeriesRender2003)list[ii]).PointsInternal.getInternalChartPoint(j);
							if (temp != null)
							{
								double tempPointValue = temp.YValue;
								sectionSum += Math.Abs(tempPointValue);
							}
						}
						value = tempValue * 100 / sectionSum;
						plus = plus * 100 / sectionSum;
						minus = minus * 100 / sectionSum;
					}
					// New ticks are inserted at the front, each one MajorUnit above the last,
					// until one MajorUnit past the bar end is covered. With max 100, unit 20,
					// value 90 and plus 25, only 120 is added, and MaxValue becomes 120.
					if (plus > 0 && plus + value >= axis.MaxValue && (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both || errorBar.DisplayType == ErrorBarDisplayTypeChart.Plus))
					{
						double temp = axis.MaxValue + axis.MajorUnit;
						while (temp <= plus + value + axis.MajorUnit)
						{
							scales.Insert(0, temp);
							temp = temp + axis.MajorUnit;
						}
						axis.MaxValue = (double)scales[0];
					}
					if (minus < 0 && -minus + value >= axis.MaxValue && (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both || errorBar.DisplayType == ErrorBarDisplayTypeChart.Minus))
					{
						double temp = axis.MaxValue + axis.MajorUnit;
						while (temp <= -minus + value + axis.MajorUnit)
						{
							scales.Insert(0, temp);
							temp = temp + axis.MajorUnit;
						}
						axis.MaxValue = (double)scales[0];
					}
					// The lower end works the same way in the downward direction: ticks are
					// appended at the end, and MinValue takes the last, smallest one.
					if (minus > 0 && value - minus <= axis.MinValue && (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both || errorBar.DisplayType == ErrorBarDisplayTypeChart.Minus))
					{
						double temp = axis.MinValue - axis.MajorUnit;
						while (temp >= value - minus - axis.MajorUnit)
						{
							scales.Add(temp);
							temp = temp - axis.MajorUnit;
						}
						axis.MinValue = (double)scales[scales.Count - 1];
					}
					if (plus < 0 && value + plus <= axis.MinValue && (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both || errorBar.DisplayType == ErrorBarDisplayTypeChart.Plus))
					{
						double temp = axis.MinValue - axis.MajorUnit;
						while (temp >= value + plus - axis.MajorUnit)
						{
							scales.Add(temp);
							temp = temp - axis.MajorUnit;
						}
						axis.MinValue = (double)scales[scales.Count - 1];
					}
				}
			}
		}
		
		/// <summary>
		/// Applies the single-axis rule to all four axes. Category and value axes of a group share
		/// that group's flag.
		/// </summary>
		private static void SetAxisPositionType(ChartRender2003 chart, bool primaryAxisIsDisplayAxisSameAsBar, bool secondaryAxisIsDisplayAxisSameAsBar)
		{
			SetAxisPositionType(chart.CategoryAxisInternal, primaryAxisIsDisplayAxisSameAsBar);
			SetAxisPositionType(chart.Category2AxisInternal, secondaryAxisIsDisplayAxisSameAsBar);
			SetAxisPositionType(chart.ValueAxisInternal, primaryAxisIsDisplayAxisSameAsBar);
			SetAxisPositionType(chart.Value2AxisInternal, secondaryAxisIsDisplayAxisSameAsBar);
		}
		
		/// <summary>
		/// Chooses the side an axis is drawn on from the axis returned by
		/// AxisHelperChart2003.GetOtherAxis. The far side is chosen when that axis either crosses
		/// at its maximum or has reversed plot order, but not both. Otherwise the near side is
		/// chosen. When isDisplayAxisSameAsBar is true, the horizontal and vertical choices swap. A
		/// null result from GetOtherAxis leaves the position unchanged.
		/// </summary>
		internal static void SetAxisPositionType(AxisRender2003 axis, bool isDisplayAxisSameAsBar)
		{
			AxisRender2003 vertAxis = AxisHelperChart2003.GetOtherAxis(axis);
			if (vertAxis == null)
			{
				return;
			}
			if (vertAxis.CrossType == CrossTypeChart.Maximum && !vertAxis.IsPlotOrderReversed)
			{
				if (!isDisplayAxisSameAsBar)
				{
					if (axis.IsX)
					{
						axis.AxisPositionType = AxisPositionTypeChart.Top;
					}
					else
					{
						axis.AxisPositionType = AxisPositionTypeChart.Right;
					}
				}
				else
				{
					if (axis.IsX)
					{
						axis.AxisPositionType = AxisPositionTypeChart.Right;
					}
					else
					{
						axis.AxisPositionType = AxisPositionTypeChart.Top;
					}
				}
			}
			else if (vertAxis.CrossType != CrossTypeChart.Maximum && vertAxis.IsPlotOrderReversed)
			{
				if (!isDisplayAxisSameAsBar)
				{
					if (axis.IsX)
					{
						axis.AxisPositionType = AxisPositionTypeChart.Top;
					}
					else
					{
						axis.AxisPositionType = AxisPositionTypeChart.Right;
					}
				}
				else
				{
					if (axis.IsX)
					{
						axis.AxisPositionType = AxisPositionTypeChart.Right;
					}
					else
					{
						axis.AxisPositionType = AxisPositionTypeChart.Top;
					}
				}
			}
			else
			{
				if (!isDisplayAxisSameAsBar)
				{
					if (axis.IsX)
					{
						axis.AxisPositionType = AxisPositionTypeChart.Bottom;
					}
					else
					{
						axis.AxisPositionType = AxisPositionTypeChart.Left;
					}
				}
				else
				{
					if (axis.IsX)
					{
						axis.AxisPositionType = AxisPositionTypeChart.Left;
					}
					else
					{
						axis.AxisPositionType = AxisPositionTypeChart.Bottom;
					}
				}
			}
			// High tick labels move the axis to the side opposite the one chosen above. For
			// example, Bottom becomes Top.
			if (axis.TickLabelPosition == TickLabelPositionTypeChart.High)
			{
				switch (axis.AxisPositionType)
				{
					case AxisPositionTypeChart.Bottom:
						{
							axis.AxisPositionType = AxisPositionTypeChart.Top;
							break;
						}
					case AxisPositionTypeChart.Top:
						{
							axis.AxisPositionType = AxisPositionTypeChart.Bottom;
							break;
						}
					case AxisPositionTypeChart.Left:
						{
							axis.AxisPositionType = AxisPositionTypeChart.Right;
							break;
						}
					case AxisPositionTypeChart.Right:
						{
							axis.AxisPositionType = AxisPositionTypeChart.Left;
							break;
						}
				}
			}
		}
		
		/// <summary>
		/// Must run after SetAxisPositionType, since the title side is taken from each axis's
		/// AxisPositionType.
		/// </summary>
		private static void SetAxisTitlePosType(ChartRender2003 chart)
		{
			SetAxisTitlePosType(chart.CategoryAxisInternal);
			SetAxisTitlePosType(chart.Category2AxisInternal);
			SetAxisTitlePosType(chart.ValueAxisInternal);
			SetAxisTitlePosType(chart.Value2AxisInternal);
		}
		
		/// <summary>
		/// An axis on the left or right gets a Left title when IsTitleNear and a Right title
		/// otherwise. A Bottom or Top axis gets Bottom or Top in the same way. Any other position
		/// leaves AxisTitlePosType unchanged.
		/// </summary>
		private static void SetAxisTitlePosType(AxisRender2003 axis)
		{
			if (axis.AxisPositionType == AxisPositionTypeChart.Left)
			{				
				if (axis.IsTitleNear)
				{
					axis.AxisTitlePosType = AxisTitlePosTypeChart.Left;
				}
				else
				{
					axis.AxisTitlePosType = AxisTitlePosTypeChart.Right;
				}
			}
			if (axis.AxisPositionType == AxisPositionTypeChart.Right)
			{				
				if (axis.IsTitleNear)
				{
					axis.AxisTitlePosType = AxisTitlePosTypeChart.Left;
				}
				else
				{
					axis.AxisTitlePosType = AxisTitlePosTypeChart.Right;
				}
			}
			if (axis.AxisPositionType == AxisPositionTypeChart.Bottom)
			{			
				if (axis.IsTitleNear)
				{
					axis.AxisTitlePosType = AxisTitlePosTypeChart.Bottom;
				}
				else
				{
					axis.AxisTitlePosType = AxisTitlePosTypeChart.Top;
				}
			}
			if (axis.AxisPositionType == AxisPositionTypeChart.Top)
			{			
				if (axis.IsTitleNear)
				{
					axis.AxisTitlePosType = AxisTitlePosTypeChart.Bottom;
				}
				else
				{
					axis.AxisTitlePosType = AxisTitlePosTypeChart.Top;
				}
			}
		}
		
		/// <summary>
		/// Adds one entry per series to the data table, in drawing order. Each entry's index is the
		/// series' position in that order, not its ID.
		/// </summary>
		internal static void SetEntriesInChartTable(ChartRender2003 chart)
		{
			ArrayList list = chart.NSeriesInternal.GetSeriesByOrder();
			LegendEntrieCollectionRender2003 chartDataTableEntries = chart.ChartDataTableInternal.LegendEntries;
			for (int i = 0; i < list.Count; i++)
			{
				SeriesRender2003 aSeries = (SeriesRender2003)list[i];
				LegendEntryRender2003 entry = new LegendEntryRender2003(chart, chart.ChartDataTable, i);
				entry.Name = aSeries.Name;
				entry.Type = LegendEntryTypeChart.Series;
				entry.ASeries = aSeries;
				chartDataTableEntries.Add(entry);
			}
		}
		
		/// <summary>
		/// Builds the list of visible legend entries: series first, then trendlines. Existing
		/// entries are looked up by series ID. An entry that is absent is created with the legend
		/// frame's font effect. An entry that is present and not deleted is rebuilt with its own
		/// font, colour and effect. A deleted entry is left out.
		/// </summary>
		internal static void SetDisplayEntries(ChartRender2003 chart)
		{
			ArrayList series = chart.NSeriesInternal.GetSeriesByOrder();		
			LegendRender2003 legend = chart.LegendInternal;
			LegendEntrieCollectionRender2003 allEntries = legend.LegendEntriesInternal;
			LegendEntrieCollectionRender2003 displayEntries = legend.DisPlayLegendEntries;
			bool isPrimary = true;
			bool hasPieSeries = false;
			for (int i = 0; i < series.Count; i++)
			{
				SeriesRender2003 aSeries = (SeriesRender2003)series[i];
				// Only the first series decides whether the primary group's trendlines are listed
				// before the secondary group's.
				if (i == 0 && aSeries.PlotOnSecondAxis)
				{
					isPrimary = false;
				}
				int id = aSeries.ID;
				LegendEntryRender entry = allEntries.GetEntryByIndex(id);
				if (entry == null)
				{
					LegendEntryRender2003 newEntry = new LegendEntryRender2003(chart, legend, id);
					newEntry.Name = aSeries.Name;
					newEntry.Type = LegendEntryTypeChart.Series;
					newEntry.ASeries = aSeries;
					FontEffectChart.CopyFontEffect(legend.ChartFrameInternal.FontEffect, newEntry.FontEffect);
					if (!hasPieSeries)
					{
						displayEntries.Add(newEntry);
					}
					// The flag is set after adding, so the first pie-like series still gets an
					// entry. No series after it is added.
					if (aSeries.IsSpecifedSeriesByResembleType(ChartTypeChart.Pie))
					{
						hasPieSeries = true;
					}
				}
				else if (!entry.IsDeleted)
				{
					LegendEntryRender2003 newEntry = new LegendEntryRender2003(chart, legend, id);
					newEntry.Name = aSeries.Name;
					newEntry.Type = LegendEntryTypeChart.Series;
					newEntry.ASeries = aSeries;
					newEntry.Font = entry.Font;
					newEntry.FontColor = entry.FontColor;
					FontEffectChart.CopyFontEffect(entry.FontEffect, newEntry.FontEffect);
					if (!hasPieSeries)
					{
						displayEntries.Add(newEntry);
					}
					if (aSeries.IsSpecifedSeriesByResembleType(ChartTypeChart.Pie))
					{
						hasPieSeries = true;
					}
				}
			}
			ArrayList shortId = new ArrayList();
			if (isPrimary)
			{
				shortId.AddRange(chart.NSeriesInternal.GetPrimaryTrendlines());
				shortId.AddRange(chart.NSeriesInternal.GetSecondaryTrendlines());
			}
			else
			{
				shortId.AddRange(chart.NSeriesInternal.GetSecondaryTrendlines());
				shortId.AddRange(chart.NSeriesInternal.GetPrimaryTrendlines());
			}
			// Trendline placement starts at the last series entry, so trendlines are sorted among
			// themselves and never placed before a series.
			int startIndex = 0;
			if (displayEntries.Count > 0)
			{
				startIndex = displayEntries.Count - 1;
			}
			for (int i = 0; i < shortId.Count; i++)
			{
				TrendlineRender2003 aTrendline = (TrendlineRender2003)shortId[i];
				// Trendline IDs are offset by the series count so they do not overlap the series
				// IDs in the same entry collection. With 3 series, trendline 0 gets ID 3.
				int id = series.Count + aTrendline.ID;
				LegendEntryRender entry = allEntries.GetEntryByIndex(id);
				if (entry == null)
				{
					LegendEntryRender2003 newEntry = new LegendEntryRender2003(chart, legend, id);
					newEntry.Name = aTrendline.Name;
					newEntry.Type = LegendEntryTypeChart.Trendline;
					newEntry.ASeries = aTrendline.TrendlinesInternal.ASeriesInternal;
					newEntry.TrendlineInternal = aTrendline;
					FontEffectChart.CopyFontEffect(legend.ChartFrameInternal.FontEffect, newEntry.FontEffect);
					AddEntry(newEntry, displayEntries, startIndex);
				}
				else if (!entry.IsDeleted)
				{
					LegendEntryRender2003 newEntry = new LegendEntryRender2003(chart, legend, id);
					newEntry.Name = aTrendline.Name;
					newEntry.Type = LegendEntryTypeChart.Trendline;
					newEntry.ASeries = aTrendline.TrendlinesInternal.ASeriesInternal;
					newEntry.TrendlineInternal = aTrendline;
					newEntry.Font = entry.Font;
					newEntry.FontColor = entry.FontColor;
					FontEffectChart.CopyFontEffect(entry.FontEffect, newEntry.FontEffect);
					AddEntry(newEntry, displayEntries, startIndex);
				}
			}
		}
		
		/// <summary>
		/// Inserts entry before the first entry at or after startIndex whose ID is larger, or
		/// appends it if there is none. This keeps that tail ordered by ID. With IDs [0, 1, 2, 5]
		/// and start 2, ID 4 is inserted before 5.
		/// </summary>
		private static void AddEntry(LegendEntryRender2003 entry, LegendEntrieCollectionRender2003 entries, int startIndex)
		{
			if (entries.Count == 0) { entries.Add(entry); }
			else
			{
				bool inserted = false;
				for (int i = startIndex; i < entries.Count; i++)
				{
					if (entries[i].ID > entry.ID)
					{
						entries.Insert(i, entry);
						inserted = true;
						break;
					}
				}
				if (!inserted)
				{
					entries.Add(entry);
				}
			}
		}
		
		/// <summary>
		/// Builds one legend entry per point of a single series, with the point index as the entry
		/// ID. Deleted entries are skipped, as in the series-level overload.
		/// </summary>
		internal static void SetDisplayEntries(ChartRender2003 chart, SeriesRender2003 sereis)
		{
			LegendRender2003 legend = chart.LegendInternal;
			LegendEntrieCollectionRender2003 allEntries = legend.LegendEntriesInternal;
			LegendEntrieCollectionRender2003 displayEntries = legend.DisPlayLegendEntries;
			ArrayList catLabels;
			if (sereis.AxisGroup == AxisGroupTypeChart.PrimaryAxis)
			{
				catLabels = chart.NSeriesInternal.CategoryLabelsInternal;
			}
			else
			{
				catLabels = chart.NSeriesInternal.Category2LabelsInternal;
			}
			for (int i = 0; i < sereis.PointsInternal.Count; i++)
			{
				ChartPointRender2003 aPoint = sereis.PointsInternal.getInternalChartPoint(i);
                int id = i;
				LegendEntryRender entry = allEntries.GetEntryByIndex(id);
				// The default name is the 1-based point number. It is replaced by the formatted
				// category label from the series' own axis group whenever a label exists at that
				// index.
				int iValue = i + 1;
				string name = Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(iValue);
				if (catLabels.Count > i)
				{
					CategoryLabelRender2003 label = (CategoryLabelRender2003)catLabels[i];
					name = LegendHelperChart2003.FormatLegendText(chart, label, chart.IsDate1904);
				}
				if (entry == null)
				{
					LegendEntryRender2003 newEntry = new LegendEntryRender2003(chart, legend, id);
					newEntry.Name = name;
					newEntry.Type = LegendEntryTypeChart.Series;
					newEntry.ASeries = sereis;
					FontEffectChart.CopyFontEffect(legend.ChartFrameInternal.FontEffect, newEntry.FontEffect);
					displayEntries.Add(newEntry);
				}
				else if (!entry.IsDeleted)
				{
					LegendEntryRender2003 newEntry = new LegendEntryRender2003(chart, legend, id);
					newEntry.Name = name;
					newEntry.Type = LegendEntryTypeChart.Series;
					newEntry.ASeries = sereis;
					newEntry.Font = entry.Font;
					newEntry.FontColor = entry.FontColor;
					FontEffectChart.CopyFontEffect(entry.FontEffect, newEntry.FontEffect);
					displayEntries.Add(newEntry);
				}
			}
		}				
		
		/// <summary>
		/// Sorting the point counts and taking the last one gives the largest. For counts 3, 7 and
		/// 5 it returns 7. An empty list returns 0.
		/// </summary>
		internal static int GetMaxPointsCount(IList list)
		{
			System.Collections.ArrayList al = new System.Collections.ArrayList();
			for (int i = 0; i < list.Count; i++)
			{
				al.Add(((SeriesRender2003)list[i]).PointsInternal.Count);
			}
			al.Sort();
			if (al.Count == 0)
			{
				return 0;
			}
			return (int)al[al.Count - 1];
		}
		
		/// <summary>
		/// Merges the range of each type group from SeperateSeries. Leading groups whose
		/// GetOneListMinMaxValue result is false are skipped until one succeeds, and that group
		/// seeds both bounds. Every later group only widens the bounds, whatever its result.
		/// </summary>
		internal static bool GetMinMaxValues(IList list, out double minValue, out double maxValue, AxisRender2003 axis)
		{			
			ArrayList newList = SeperateSeries(list);
			minValue = 0;
			maxValue = 0;
			int offset = 0;
			for (int ii = 0; ii < newList.Count; ii++)
			{
				bool result;
				double minTemp; double maxTemp;
				result = GetOneListMinMaxValue((ArrayList)newList[ii], out minTemp, out maxTemp, axis);
				if (ii == offset && result == false) { offset++; }
				else if (ii == offset)
				{
					minValue = minTemp;
					maxValue = maxTemp;
				}
				else
				{
					if (minTemp < minValue)
					{
						minValue = minTemp;
					}
					if (maxTemp > maxValue)
					{
						maxValue = maxTemp;
					}
				}
			}
			// A fixed axis minimum or maximum overrides the computed bound and is converted with
			// GetLogValue on logarithmic axes. The return value comes from YValueIsNull alone.
			if (axis.IsAutoMinimum == false)
			{
				minValue = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MinValue) : axis.MinValue;
			}
			if (axis.IsAutoMaximum == false)
			{
				maxValue = axis.IsLogarithmic ? UtilDrawing.GetLogValue(axis.MaxValue) : axis.MaxValue;
			}
			return YValueIsNull(list);
		}
		
		/// <summary>
		/// Splits the series into at most three lists. The first holds the series IsSpecifedSeries
		/// accepts for the first series' type. The second does the same for the first leftover
		/// series' type. The third holds all remaining series together, whatever their types. Empty
		/// lists are left out.
		/// </summary>
		private static ArrayList SeperateSeries(IList list)
		{
			SeriesRender2003 aSeries = (SeriesRender2003)list[0];
			ArrayList result = new ArrayList();
			ArrayList allSeries = new ArrayList();
			ArrayList firstSeries = new ArrayList();
			foreach (SeriesRender2003 series in list)
			{
				if (series.IsSpecifedSeries(aSeries.Type))
				{
					firstSeries.Add(series);
				}
				else
				{
					allSeries.Add(series);
				}
			}
			if (firstSeries.Count > 0) { result.Add(firstSeries); }
			ArrayList secondSeries = new ArrayList();
			if (allSeries.Count > 0)
			{
				aSeries = (SeriesRender2003)allSeries[0];
				ArrayList temp = new ArrayList();
				temp.AddRange(allSeries);
				allSeries.Clear();
				foreach (SeriesRender2003 series in temp)
				{
					if (series.IsSpecifedSeries(aSeries.Type))
					{
						secondSeries.Add(series);
					}
					else
					{
						allSeries.Add(series);
					}
				}
			}
			if (secondSeries.Count > 0) { result.Add(secondSeries); }
			if (allSeries.Count > 0) { result.Add(allSeries); }
			return result;			
		}
	}
}
