/*
 * Sizes the plot area for pie and radar charts, widens axis ranges and tick lists so error bars
 * fit, picks which side each axis crosses on, and builds legend entries for series, trendlines and
 * points. FitPlotArea narrows the rectangle passed by reference and, for pie-of-pie and
 * bar-of-pie, stores the derived radii on the chart. ExtendRangeForErrorBars hands log-scale value
 * axes to ExtendLogRangeForErrorBars. Both edit the axis TickValues list in place, keeping the
 * largest tick at index 0: ticks above the maximum are inserted at the front and ticks below the
 * minimum are appended. BuildLegendEntries adds series entries to the overlay's value-font list
 * first, then trendline entries placed by depth, and last calls RefreshSeriesPoints.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

	internal partial struct AxisTickCalculator
	{
		/// <summary>
		/// Shrinks plotArea in place; it does nothing unless one of the two series is in the pie or
		/// radar family. Pie charts return early, so the radar code never runs when a pie series is
		/// present.
		/// </summary>
		private static void FitPlotArea(RenderContext context, ChartTitle chart, ChartSeriesNode first, ChartSeriesNode second, ref Rectangle plotArea)
		{
			// Both pie insets are applied before any radius is derived, so the radius formulas
			// below see the already reduced width.
			if (first.IsPieFamily() || second.IsPieFamily())
			{
				double secondSize = 75.0;
				double gap = 100.0;
				ChartType2 firstType = first.GetChartType();
				ChartType2 secondType = second.GetChartType();
				PieChartRenderer.InsetPlotArea(chart, ref plotArea, first);
				PieChartRenderer.InsetPlotArea(chart, ref plotArea, second);
				// If both series are pie-of-pie, the second series' settings win, because its
				// check runs last and overwrites the first's.
				if (firstType == ChartType2.PieOfPie || secondType == ChartType2.PieOfPie)
				{
					if (firstType == ChartType2.PieOfPie)
					{
						secondSize = first.GetSecondPlotSize();
						gap = first.GetOpacity();
					}
					if (secondType == ChartType2.PieOfPie)
					{
						secondSize = second.GetSecondPlotSize();
						gap = second.GetOpacity();
					}
					// The width has to hold two main radii, two secondary radii scaled by
					// secondSize percent, and a gap scaled by the GetOpacity value as a percent.
					// For example, width 400 with secondSize 75 and gap 100 gives 400 / (2 + 1.5 +
					// 1) = 88.9.
					double radius = (double)plotArea.Width / (2.0 + 2.0 * secondSize / 100.0 + gap / 100.0);
					// When the secondary plot is no larger than the main one, the main radius is
					// capped at half the height. For example, 88.9 with height 150 is capped to
					// 75, giving Left 75, Top from 56.25 and Order from 75, each passed through
					// RoundToInt.
					if (secondSize <= 100.0)
					{
						if (radius > (double)plotArea.Height / 2.0)
						{
							radius = (double)plotArea.Height / 2.0;
						}
						chart.SetLeft(DrawingUtils.RoundToInt(radius));
						chart.SetTop(DrawingUtils.RoundToInt(radius * secondSize / 100.0));
						chart.SetOrder(DrawingUtils.RoundToInt(radius * gap / 100.0));
					}
					else
					{
						// When the secondary plot is larger than the main one, the secondary
						// radius is the one capped at half the height, and the main radius is
						// derived back from it. For example, width 500, secondSize 150 and gap 100
						// give radius 83.3 and secondRadius 125; with height 200 that is capped to
						// 100, so Top is 100 and Left and Order both come from 66.7.
						double secondRadius = secondSize * radius / 100.0;
						if (secondRadius > (double)plotArea.Height / 2.0)
						{
							secondRadius = (double)plotArea.Height / 2.0;
						}
						chart.SetTop(DrawingUtils.RoundToInt(secondRadius));
						chart.SetLeft(DrawingUtils.RoundToInt(secondRadius * 100.0 / secondSize));
						chart.SetOrder(DrawingUtils.RoundToInt(secondRadius * 100.0 / secondSize * gap / 100.0));
					}
				}
				else if (firstType == ChartType2.BarOfPie || secondType == ChartType2.BarOfPie)
				{
					if (firstType == ChartType2.BarOfPie)
					{
						secondSize = first.GetSecondPlotSize();
						// For bar-of-pie the GetOpacity value is halved before it is used as the
						// gap percent.
						gap = first.GetOpacity() / 2.0;
					}
					if (secondType == ChartType2.BarOfPie)
					{
						secondSize = second.GetSecondPlotSize();
						gap = second.GetOpacity() / 2.0;
					}
					// The bar takes only one secondSize share, unlike the pie-of-pie formula,
					// which takes two. For example, width 400, secondSize 100 and a halved gap of
					// 50 give 400 / (2 + 1 + 0.5) = 114.3.
					double radius = (double)plotArea.Width / (2.0 + secondSize / 100.0 + gap / 100.0);
					if (secondSize <= 100.0)
					{
						if (radius > (double)plotArea.Height / 2.0)
						{
							radius = (double)plotArea.Height / 2.0;
						}
						chart.SetLeft(DrawingUtils.RoundToInt(radius));
						chart.SetTop(DrawingUtils.RoundToInt(radius * secondSize / 100.0));
						chart.SetOrder(DrawingUtils.RoundToInt(radius * gap / 100.0));
					}
					else
					{
						double secondRadius = secondSize * radius / 100.0;
						if (secondRadius > (double)plotArea.Height / 2.0)
						{
							secondRadius = (double)plotArea.Height / 2.0;
						}
						chart.SetTop(DrawingUtils.RoundToInt(secondRadius));
						chart.SetLeft(DrawingUtils.RoundToInt(secondRadius * 100.0 / secondSize));
						chart.SetOrder(DrawingUtils.RoundToInt(secondRadius * 100.0 / secondSize * gap / 100.0));
					}
				}
				else
				{
					// A plain pie with no secondary plot only needs its plot area made square.
					DrawingUtils.MakeSquareRectangle(ref plotArea);
				}
				return;
			}
			if (first.IsRadarFamily() || second.IsRadarFamily())
			{
				// Tick labels on a radar axis may use at most a quarter of the chart width and the
				// full chart height.
				SizeF labelArea = new SizeF(((ChartElement)chart).Width * 0.25f, ((ChartElement)chart).Height);
				bool showPrimaryLabels = !(chart.GetPrimaryAxis().GetTickLabelPosition() == LabelPosition.None);
				bool showSecondaryLabels = !(chart.GetSecondaryAxis().GetTickLabelPosition() == LabelPosition.None);
				int primaryIndent;
				int secondaryIndent;
				// Tick labels are measured and the plot area shrunk only when the secondary plot
				// area is visible. Otherwise only the label limits are set on each radar axis that
				// shows labels.
				if (chart.GetSecondaryPlotArea().IsVisible())
				{
					Size labelSize = Size.Empty;
					primaryIndent = 0;
					secondaryIndent = 0;
					if (first.IsRadarFamily() && showPrimaryLabels)
					{
						chart.GetPrimaryAxis().LabelMaxWidth = labelArea.Width;
						chart.GetPrimaryAxis().LabelMaxHeight = labelArea.Height;
						// Half the measured width of this fixed string becomes the axis text
						// indent. That indent is later added to both label dimensions.
						Size size = TextLayout.MeasureString(context, StringTable.GetString(-301288514), chart.GetPrimaryAxis().GetTextFormat().GetFont());
						chart.GetPrimaryAxis().GetTextFormat().SetIndent((float)size.Width / 2f);
						primaryIndent = (int)chart.GetPrimaryAxis().GetTextFormat().GetIndent();
						// Keeps the widest and the tallest tick-label box separately, so labelSize
						// can combine the width of one label with the height of another.
						for (int index = 0; index < chart.GetPrimaryAxis().TickValues.Count; index++)
						{
							string text = chart.GetPrimaryAxis().TickValues[index].ToString();
							Font font = chart.GetPrimaryAxis().GetTextFormat().GetFont();
							int rotation = chart.GetPrimaryAxis().GetTextFormat().GetRotation();
							Size textSize = TextLayout.MeasureText(chart.Mode(), text, rotation, font, labelArea, TextAlignment.Center, TextAlignment.Center, chart.IsEnabled());
							if (textSize.Width > labelSize.Width)
							{
								labelSize.Width = textSize.Width;
							}
							if (textSize.Height > labelSize.Height)
							{
								labelSize.Height = textSize.Height;
							}
						}
					}
					if (second.IsRadarFamily() && showSecondaryLabels)
					{
						chart.GetSecondaryAxis().LabelMaxWidth = labelArea.Width;
						chart.GetSecondaryAxis().LabelMaxHeight = labelArea.Height;
						Size size = TextLayout.MeasureString(context, StringTable.GetString(-301288514), chart.GetSecondaryAxis().GetTextFormat().GetFont());
						chart.GetSecondaryAxis().GetTextFormat().SetIndent((float)size.Width / 2f);
						secondaryIndent = (int)chart.GetSecondaryAxis().GetTextFormat().GetIndent();
						for (int index = 0; index < chart.GetSecondaryAxis().TickValues.Count; index++)
						{
							string text = chart.GetSecondaryAxis().TickValues[index].ToString();
							Font font = chart.GetSecondaryAxis().GetTextFormat().GetFont();
							int rotation = chart.GetSecondaryAxis().GetTextFormat().GetRotation();
							Size textSize = TextLayout.MeasureText(chart.Mode(), text, rotation, font, labelArea, TextAlignment.Center, TextAlignment.Center, chart.IsEnabled());
							if (textSize.Width > labelSize.Width)
							{
								labelSize.Width = textSize.Width;
							}
							if (textSize.Height > labelSize.Height)
							{
								labelSize.Height = textSize.Height;
							}
						}
					}
					// labelSize stays empty when no radar axis shows labels. Only then is the
					// indent left out of the amount the plot area shrinks by.
					if (labelSize != Size.Empty)
					{
						// The larger of the two axis indents is used. An axis that was not
						// measured keeps an indent of 0.
						if (primaryIndent < secondaryIndent)
						{
							primaryIndent = secondaryIndent;
						}
						labelSize.Width += primaryIndent;
						labelSize.Height += primaryIndent;
					}
					// Inflate with negative values shrinks each side, so the total width falls by
					// twice labelSize.Width. For example, labels of 40 by 12 with indent 8 shrink
					// the width by 96 and the height by 40.
					plotArea.Inflate(-labelSize.Width, -labelSize.Height);
				}
				else
				{
					if (first.IsRadarFamily() && showPrimaryLabels)
					{
						chart.GetPrimaryAxis().LabelMaxWidth = labelArea.Width;
						chart.GetPrimaryAxis().LabelMaxHeight = labelArea.Height;
					}
					if (second.IsRadarFamily() && showSecondaryLabels)
					{
						chart.GetSecondaryAxis().LabelMaxWidth = labelArea.Width;
						chart.GetSecondaryAxis().LabelMaxHeight = labelArea.Height;
					}
				}
				DrawingUtils.MakeSquareRectangle(ref plotArea);
				// After squaring, neither side may fall below 15 pixels, however small the chart
				// is.
				int minimumSize = 15;
				if (plotArea.Width < minimumSize)
				{
					plotArea.Width = minimumSize;
				}
				if (plotArea.Height < minimumSize)
				{
					plotArea.Height = minimumSize;
				}
			}
		}

		/// <summary>
		/// Grows the axis maximum and/or minimum, as chosen by extendMax and extendMin, so that
		/// every error bar of every series fits. It adds ticks in steps of the major unit so the
		/// new bounds land on tick positions.
		/// </summary>
		private static void ExtendRangeForErrorBars(ChartAxisScale axis, FormatConditionList seriesList, bool extendMax, bool extendMin)
		{
			ArrayList ticks = axis.TickValues;
			bool isValueAxis;
			// A log-scale value axis is handed off completely. A log-scale axis of any other kind
			// stays here and uses the log checks further down.
			if (axis.GetAxisKind() == AxisKind5.Value || axis.GetAxisKind() == AxisKind5.SecondaryValue)
			{
				isValueAxis = true;
				if (axis.IsLogScale())
				{
					ExtendLogRangeForErrorBars(axis, seriesList, extendMax, extendMin);
					return;
				}
			}
			else
			{
				isValueAxis = false;
			}
			// Series are walked in sorted order. The stacking code below relies on that order,
			// because it sums only the series that come before the current one.
			IList sortedSeries = seriesList.GetSortedCopy();
			for (int seriesIndex = 0; seriesIndex < sortedSeries.Count; seriesIndex++)
			{
				ChartSeriesNode series = (ChartSeriesNode)sortedSeries[seriesIndex];
				ChartType2 chartType = series.GetPlotChartType();
				DataLabel errorBar;
				// Value axes read their error-bar settings from GetFillFormat and other axes from
				// GetLineFormat. A series with neither, or with display type None, adds nothing.
				if (isValueAxis)
				{
					errorBar = series.GetFillFormat();
				}
				else
				{
					errorBar = series.GetLineFormat();
				}
				if (errorBar == null || errorBar.GetDisplayType() == Alignment.None)
				{
					continue;
				}
				bool onValueScale = false;
				// Value axes, axes flagged IsValueScale and scatter series place points on a
				// continuous scale. Other axes are treated in steps and use the branch that only
				// moves the bounds.
				if (isValueAxis || axis.IsValueScale || chartType == ChartType2.Scatter)
				{
					onValueScale = true;
				}
				// These starting bounds are read once per series. The non-value-scale branch
				// raises or lowers them point by point and writes them back after every point.
				double maxValue = axis.GetMaxValue();
				double minValue = axis.GetMinValue();
				for (int pointIndex = 0; pointIndex < series.GetSeriesCollection().Count; pointIndex++)
				{
					ChartElement3 point = series.GetSeriesCollection().GetItem(pointIndex);
					// A locked point is skipped on every axis. A value axis also skips points
					// whose GetEnabled flag is set, and any other axis skips points whose
					// GetPrintable flag is set.
					if (point.GetLocked())
					{
						continue;
					}
					double value = 0.0;
					if (isValueAxis)
					{
						if (point.GetEnabled())
						{
							continue;
						}
						value = point.GetMargin();
					}
					else
					{
						if (point.GetPrintable())
						{
							continue;
						}
						value = point.GetAngle();
						// On a stepped axis the position moves back by half a major unit. For
						// example, angle 3 with a major unit of 1 becomes 2.5.
						if (!onValueScale)
						{
							value -= axis.GetMajorUnit() / 2.0;
						}
					}
					double minus = 0.0;
					double plus = 0.0;
					// Finds the error amount below (minus) and above (plus) the point. For
					// example, Percentage 10 on a value of 50 gives 5 each way. Custom amounts
					// fall back to 0 past the end of their lists. StandardError is computed over
					// the whole series, so every point gets the same amount.
					switch (errorBar.GetValueMode())
					{
					case LabelValueMode.FixedValue:
						minus = errorBar.GetAmount();
						plus = minus;
						break;
					case LabelValueMode.Percentage:
						minus = errorBar.GetAmount() * value / 100.0;
						plus = minus;
						break;
					case LabelValueMode.Custom:
						minus = ((errorBar.GetMinusValues().Count > pointIndex) ? errorBar.ToDouble(errorBar.GetMinusValues()[pointIndex]) : 0.0);
						plus = ((errorBar.GetPlusValues().Count > pointIndex) ? errorBar.ToDouble(errorBar.GetPlusValues()[pointIndex]) : 0.0);
						break;
					case LabelValueMode.StandardError:
						minus = errorBar.ComputeStandardError(series.GetSeriesCollection(), series.GetSeriesCollection().Count);
						plus = minus;
						break;
					}
					// For stacked bars and columns the bar's top is the running total at this
					// point index. Earlier series count only when their sign matches. For example,
					// earlier values 3 and -2 with a current value of 4 give 7.
					if (isValueAxis && (chartType == ChartType2.BarStacked || chartType == ChartType2.ColumnStacked))
					{
						double stacked = value;
						for (int previous = 0; previous < seriesIndex; previous++)
						{
							ChartElement3 previousPoint = ((ChartSeriesNode)sortedSeries[previous]).GetSeriesCollection().GetItem(pointIndex);
							if (previousPoint != null)
							{
								double previousValue = previousPoint.GetMargin();
								if (previousValue > 0.0 && value > 0.0)
								{
									stacked += previousValue;
								}
								if (previousValue <= 0.0 && value <= 0.0)
								{
									stacked += previousValue;
								}
							}
						}
						value = stacked;
					}
					else if (isValueAxis && (chartType == ChartType2.BarPercentStacked || chartType == ChartType2.ColumnPercentStacked))
					{
						double stacked = value;
						double total = 0.0;
						for (int previous = 0; previous < seriesIndex; previous++)
						{
							ChartElement3 previousPoint = ((ChartSeriesNode)sortedSeries[previous]).GetSeriesCollection().GetItem(pointIndex);
							if (previousPoint != null)
							{
								double previousValue = previousPoint.GetMargin();
								if (previousValue > 0.0 && value > 0.0)
								{
									stacked += previousValue;
								}
								if (previousValue <= 0.0 && value <= 0.0)
								{
									stacked += previousValue;
								}
							}
						}
						for (int other = 0; other < sortedSeries.Count; other++)
						{
							ChartElement3 otherPoint = ((ChartSeriesNode)sortedSeries[other]).GetSeriesCollection().GetItem(pointIndex);
							if (otherPoint != null)
							{
								double otherValue = otherPoint.GetMargin();
								total += Math.Abs(otherValue);
							}
						}
						value = stacked * 100.0 / total;
						plus = plus * 100.0 / total;
						minus = minus * 100.0 / total;
					}
					if (onValueScale)
					{
						// The upper end of the bar reaches or passes the maximum. A case where
						// both the end and the maximum are zero is left alone.
						if (extendMax && plus > 0.0 && plus + value >= axis.GetMaxValue())
						{
							if (errorBar.GetDisplayType() == Alignment.Both || errorBar.GetDisplayType() == Alignment.Plus)
							{
								if (plus + value != 0.0 || axis.GetMaxValue() != 0.0)
								{
									double tick = axis.GetMaxValue() + axis.GetMajorUnit();
									double limit = plus + value + axis.GetMajorUnit();
									// More than 10 new major units would be needed, so the ticks
									// are rebuilt from the series' starting minimum with a unit of
									// a tenth of the span. For example, max 10, unit 1 and a bar
									// end of 30 give limit 31, 20 steps, and so ticks from 0 in
									// steps of 3.1.
									if ((limit - tick) / axis.GetMajorUnit() > 10.0)
									{
										tick = minValue;
										axis.SetMajorUnit((limit - tick) / 10.0);
										ticks.Clear();
									}
									// The tiny tolerance stops rounding drift from dropping the
									// last tick. Each tick goes to the front, so ticks[0] becomes
									// the new maximum. For example, max 10, unit 2 and a bar end
									// of 13 add 12 and 14, and the maximum becomes 14.
									while (tick <= limit + axis.GetMajorUnit() * 1E-06)
									{
										ticks.Insert(0, tick);
										tick += axis.GetMajorUnit();
									}
									axis.SetMaxValue((double)ticks[0]);
								}
							}
						}
						// A negative minus amount means the minus bar points upward, so its end is
						// the value minus the amount, and it can push the maximum too.
						if (extendMax && minus < 0.0 && 0.0 - minus + value >= axis.GetMaxValue() && (errorBar.GetDisplayType() == Alignment.Both || errorBar.GetDisplayType() == Alignment.Minus) && (0.0 - minus + value != 0.0 || axis.GetMaxValue() != 0.0))
						{
							for (double tick = axis.GetMaxValue() + axis.GetMajorUnit(); tick <= 0.0 - minus + value + axis.GetMajorUnit(); tick += axis.GetMajorUnit())
							{
								ticks.Insert(0, tick);
							}
							axis.SetMaxValue((double)ticks[0]);
						}
						// Appends ticks downward past the lower end of the bar, so the last tick
						// becomes the new minimum. For example, min 0, unit 1 and a bar end of
						// -2.5 append -1, -2 and -3.
						if (extendMin && minus > 0.0 && value - minus <= axis.GetMinValue() && (errorBar.GetDisplayType() == Alignment.Both || errorBar.GetDisplayType() == Alignment.Minus) && (axis.GetMinValue() != 0.0 || value - minus != 0.0))
						{
							for (double tick = axis.GetMinValue() - axis.GetMajorUnit(); tick >= value - minus - axis.GetMajorUnit(); tick -= axis.GetMajorUnit())
							{
								ticks.Add(tick);
							}
							// Only non-value axes reach this on a log scale. The ticks are
							// searched from the bottom for the first one above -9 whose
							// FromLogScale result is positive and finite, and that one becomes the
							// minimum.
							if (axis.IsLogScale())
							{
								for (int tickIndex = ticks.Count - 1; tickIndex >= 0; tickIndex--)
								{
									double tickValue = (double)ticks[tickIndex];
									if (!(tickValue > -9.0))
									{
										continue;
									}
									double scaled = (axis.IsLogScale() ? axis.FromLogScale(tickValue) : tickValue);
									if (scaled > 0.0 && scaled < double.MaxValue)
									{
										axis.SetMinValue(scaled);
										break;
									}
								}
							}
							else
							{
								axis.SetMinValue((double)ticks[ticks.Count - 1]);
							}
						}
						// A negative plus amount points the plus bar downward, so the bar's end at
						// value + plus can lower the minimum.
						if (extendMin && plus < 0.0 && value + plus <= axis.GetMinValue() && (errorBar.GetDisplayType() == Alignment.Both || errorBar.GetDisplayType() == Alignment.Plus) && (value + plus != 0.0 || axis.GetMinValue() != 0.0))
						{
							for (double tick = axis.GetMinValue() - axis.GetMajorUnit(); tick >= value + plus - axis.GetMajorUnit(); tick -= axis.GetMajorUnit())
							{
								ticks.Add(tick);
							}
							if (axis.IsLogScale())
							{
								for (int tickIndex = ticks.Count - 1; tickIndex >= 0; tickIndex--)
								{
									double tickValue = (double)ticks[tickIndex];
									if (tickValue > 0.0)
									{
										axis.SetMinValue(tickValue);
										break;
									}
								}
							}
							else
							{
								axis.SetMinValue((double)ticks[ticks.Count - 1]);
							}
						}
					}
					else
					{
						// On a stepped axis no ticks are added. The bound moves to the last
						// whole-unit step past the bar's end plus one unit, and that step is
						// written back to the axis.
						if (extendMax && plus > 0.0 && plus + value >= axis.GetMaxValue())
						{
							if (errorBar.GetDisplayType() == Alignment.Both || errorBar.GetDisplayType() == Alignment.Plus)
							{
								for (double tick = axis.GetMaxValue() + axis.GetMajorUnit(); tick <= plus + value + axis.GetMajorUnit(); tick += axis.GetMajorUnit())
								{
									maxValue = tick;
								}
							}
						}
						if (extendMax && minus < 0.0 && 0.0 - minus + value >= axis.GetMaxValue() && (errorBar.GetDisplayType() == Alignment.Both || errorBar.GetDisplayType() == Alignment.Minus))
						{
							for (double tick = axis.GetMaxValue() + axis.GetMajorUnit(); tick <= 0.0 - minus + value + axis.GetMajorUnit(); tick += axis.GetMajorUnit())
							{
								maxValue = tick;
							}
						}
						if (extendMin && minus > 0.0 && value - minus <= axis.GetMinValue() && (errorBar.GetDisplayType() == Alignment.Both || errorBar.GetDisplayType() == Alignment.Minus))
						{
							for (double tick = axis.GetMinValue() - axis.GetMajorUnit(); tick >= value - minus - axis.GetMajorUnit(); tick -= axis.GetMajorUnit())
							{
								// On a log-scale axis the lower bound stops at the last positive
								// step, because stepping never goes to zero or below.
								if (axis.IsLogScale() && tick <= 0.0)
								{
									break;
								}
								minValue = tick;
							}
						}
						if (extendMin && plus < 0.0 && value + plus <= axis.GetMinValue() && (errorBar.GetDisplayType() == Alignment.Both || errorBar.GetDisplayType() == Alignment.Plus))
						{
							for (double tick = axis.GetMinValue() - axis.GetMajorUnit(); tick >= value + plus - axis.GetMajorUnit(); tick -= axis.GetMajorUnit())
							{
								if (axis.IsLogScale() && tick <= 0.0)
								{
									break;
								}
								minValue = tick;
							}
						}
						// Both bounds are written back after every point, so the next point
						// compares against the widened range.
						axis.SetMaxValue(maxValue);
						axis.SetMinValue(minValue);
					}
				}
			}
		}

		/// <summary>
		/// Mirrors ExtendRangeForErrorBars for log-scale value axes. The same points and amounts
		/// are gathered, but the ticks are kept in log units and the axis bounds are set back
		/// through FromLogScale.
		/// </summary>
		private static void ExtendLogRangeForErrorBars(ChartAxisScale axis, FormatConditionList seriesList, bool extendMax, bool extendMin)
		{
			ArrayList ticks = axis.TickValues;
			bool isValueAxis;
			if (axis.GetAxisKind() == AxisKind5.Value || axis.GetAxisKind() == AxisKind5.SecondaryValue)
			{
				isValueAxis = true;
			}
			else
			{
				isValueAxis = false;
			}
			IList sortedSeries = seriesList.GetSortedCopy();
			for (int seriesIndex = 0; seriesIndex < sortedSeries.Count; seriesIndex++)
			{
				ChartSeriesNode series = (ChartSeriesNode)sortedSeries[seriesIndex];
				ChartType2 chartType = series.GetPlotChartType();
				DataLabel errorBar;
				if (isValueAxis)
				{
					errorBar = series.GetFillFormat();
				}
				else
				{
					errorBar = series.GetLineFormat();
				}
				if (errorBar == null || errorBar.GetDisplayType() == Alignment.None)
				{
					continue;
				}
				bool onValueScale = false;
				if (isValueAxis || axis.IsValueScale || chartType == ChartType2.Scatter)
				{
					onValueScale = true;
				}
				double maxValue = axis.GetMaxValue();
				double minValue = axis.GetMinValue();
				for (int pointIndex = 0; pointIndex < series.GetSeriesCollection().Count; pointIndex++)
				{
					ChartElement3 point = series.GetSeriesCollection().GetItem(pointIndex);
					if (point.GetLocked())
					{
						continue;
					}
					double value = 0.0;
					if (isValueAxis)
					{
						if (point.GetEnabled())
						{
							continue;
						}
						value = point.GetMargin();
					}
					else
					{
						if (point.GetPrintable())
						{
							continue;
						}
						value = point.GetAngle();
						if (!onValueScale)
						{
							value -= axis.GetMajorUnit() / 2.0;
						}
					}
					double minus = 0.0;
					double plus = 0.0;
					switch (errorBar.GetValueMode())
					{
					case LabelValueMode.FixedValue:
						minus = errorBar.GetAmount();
						plus = minus;
						break;
					case LabelValueMode.Percentage:
						minus = errorBar.GetAmount() * value / 100.0;
						plus = minus;
						break;
					case LabelValueMode.Custom:
						minus = ((errorBar.GetMinusValues().Count > pointIndex) ? errorBar.ToDouble(errorBar.GetMinusValues()[pointIndex]) : 0.0);
						plus = ((errorBar.GetPlusValues().Count > pointIndex) ? errorBar.ToDouble(errorBar.GetPlusValues()[pointIndex]) : 0.0);
						break;
					case LabelValueMode.StandardError:
						minus = errorBar.ComputeStandardError(series.GetSeriesCollection(), series.GetSeriesCollection().Count);
						plus = minus;
						break;
					}
					if (isValueAxis && (chartType == ChartType2.BarStacked || chartType == ChartType2.ColumnStacked))
					{
						double stacked = value;
						for (int previous = 0; previous < seriesIndex; previous++)
						{
							ChartElement3 previousPoint = ((ChartSeriesNode)sortedSeries[previous]).GetSeriesCollection().GetItem(pointIndex);
							if (previousPoint != null)
							{
								double previousValue = previousPoint.GetMargin();
								if (previousValue > 0.0 && value > 0.0)
								{
									stacked += previousValue;
								}
								if (previousValue <= 0.0 && value <= 0.0)
								{
									stacked += previousValue;
								}
							}
						}
						value = stacked;
					}
					else if (isValueAxis && (chartType == ChartType2.BarPercentStacked || chartType == ChartType2.ColumnPercentStacked))
					{
						double stacked = value;
						double total = 0.0;
						for (int previous = 0; previous < seriesIndex; previous++)
						{
							ChartElement3 previousPoint = ((ChartSeriesNode)sortedSeries[previous]).GetSeriesCollection().GetItem(pointIndex);
							if (previousPoint != null)
							{
								double previousValue = previousPoint.GetMargin();
								if (previousValue > 0.0 && value > 0.0)
								{
									stacked += previousValue;
								}
								if (previousValue <= 0.0 && value <= 0.0)
								{
									stacked += previousValue;
								}
							}
						}
						for (int other = 0; other < sortedSeries.Count; other++)
						{
							ChartElement3 otherPoint = ((ChartSeriesNode)sortedSeries[other]).GetSeriesCollection().GetItem(pointIndex);
							if (otherPoint != null)
							{
								double otherValue = otherPoint.GetMargin();
								total += Math.Abs(otherValue);
							}
						}
						value = stacked * 100.0 / total;
						plus = plus * 100.0 / total;
						minus = minus * 100.0 / total;
					}
					// Only the error amounts are converted to log units. The point value is added
					// to them unchanged, and the sums are compared with the log-scale bounds.
					plus = axis.ToLogScale(plus);
					minus = axis.ToLogScale(minus);
					if (onValueScale)
					{
						// An infinite log amount is ignored, so it can never create an endless run
						// of ticks.
						if (extendMax && plus > 0.0 && plus + value >= axis.GetLogMaxValue() && !double.IsInfinity(plus))
						{
							if (errorBar.GetDisplayType() == Alignment.Both || errorBar.GetDisplayType() == Alignment.Plus)
							{
								if (plus + value != 0.0 || axis.GetLogMaxValue() != 0.0)
								{
									// Ticks are added in log major units. For example, log max 2,
									// log unit 1 and an end of 2.4 insert 3, so the maximum
									// becomes FromLogScale(3).
									for (double tick = axis.GetLogMaxValue() + axis.GetLogMajorUnit(); tick <= plus + value + axis.GetLogMajorUnit(); tick += axis.GetLogMajorUnit())
									{
										ticks.Insert(0, tick);
									}
									axis.SetMaxValue(axis.FromLogScale((double)ticks[0]));
								}
							}
						}
						if (extendMax && minus < 0.0 && 0.0 - minus + value >= axis.GetLogMaxValue() && !double.IsInfinity(minus) && (errorBar.GetDisplayType() == Alignment.Both || errorBar.GetDisplayType() == Alignment.Minus) && (0.0 - minus + value != 0.0 || axis.GetLogMaxValue() != 0.0))
						{
							for (double tick = axis.GetLogMaxValue() + axis.GetLogMajorUnit(); tick <= 0.0 - minus + value + axis.GetLogMajorUnit(); tick += axis.GetLogMajorUnit())
							{
								ticks.Insert(0, tick);
							}
							axis.SetMaxValue(axis.FromLogScale((double)ticks[0]));
						}
						// The zero-minimum guard here differs from the linear version: when the
						// log minimum is 0, only a lower end that is not negative passes.
						if (extendMin && minus > 0.0 && value - minus <= axis.GetLogMinValue() && !double.IsInfinity(minus) && (errorBar.GetDisplayType() == Alignment.Both || errorBar.GetDisplayType() == Alignment.Minus) && (axis.GetLogMinValue() != 0.0 || !(value - minus < 0.0)))
						{
							for (double tick = axis.GetLogMinValue() - axis.GetLogMajorUnit(); tick >= value - minus - axis.GetLogMajorUnit(); tick -= axis.GetLogMajorUnit())
							{
								ticks.Add(tick);
							}
							axis.SetMinValue(axis.FromLogScale((double)ticks[ticks.Count - 1]));
						}
						if (extendMin && plus < 0.0 && value + plus <= axis.GetLogMinValue() && !double.IsInfinity(plus) && (errorBar.GetDisplayType() == Alignment.Both || errorBar.GetDisplayType() == Alignment.Plus) && (value + plus != 0.0 || axis.GetLogMinValue() != 0.0))
						{
							for (double tick = axis.GetLogMinValue() - axis.GetLogMajorUnit(); tick >= value + plus - axis.GetLogMajorUnit(); tick -= axis.GetLogMajorUnit())
							{
								ticks.Add(tick);
							}
							axis.SetMinValue(axis.FromLogScale((double)ticks[ticks.Count - 1]));
						}
					}
					else
					{
						// Non-value-scale axes of a log value axis behave as in the linear
						// function, using linear units and no positivity check on the steps.
						if (extendMax && plus > 0.0 && plus + value >= axis.GetMaxValue())
						{
							if (errorBar.GetDisplayType() == Alignment.Both || errorBar.GetDisplayType() == Alignment.Plus)
							{
								for (double tick = axis.GetMaxValue() + axis.GetMajorUnit(); tick <= plus + value + axis.GetMajorUnit(); tick += axis.GetMajorUnit())
								{
									maxValue = tick;
								}
							}
						}
						if (extendMax && minus < 0.0 && 0.0 - minus + value >= axis.GetMaxValue() && (errorBar.GetDisplayType() == Alignment.Both || errorBar.GetDisplayType() == Alignment.Minus))
						{
							for (double tick = axis.GetMaxValue() + axis.GetMajorUnit(); tick <= 0.0 - minus + value + axis.GetMajorUnit(); tick += axis.GetMajorUnit())
							{
								maxValue = tick;
							}
						}
						if (extendMin && minus > 0.0 && value - minus <= axis.GetMinValue() && (errorBar.GetDisplayType() == Alignment.Both || errorBar.GetDisplayType() == Alignment.Minus))
						{
							for (double tick = axis.GetMinValue() - axis.GetMajorUnit(); tick >= value - minus - axis.GetMajorUnit(); tick -= axis.GetMajorUnit())
							{
								minValue = tick;
							}
						}
						if (extendMin && plus < 0.0 && value + plus <= axis.GetMinValue() && (errorBar.GetDisplayType() == Alignment.Both || errorBar.GetDisplayType() == Alignment.Plus))
						{
							for (double tick = axis.GetMinValue() - axis.GetMajorUnit(); tick >= value + plus - axis.GetMajorUnit(); tick -= axis.GetMajorUnit())
							{
								minValue = tick;
							}
						}
						axis.SetMaxValue(maxValue);
						axis.SetMinValue(minValue);
					}
				}
			}
		}

		/// <summary>
		/// The title axis follows the primary swap flag and the value axis follows the secondary
		/// one, paired like the primary and secondary axes.
		/// </summary>
		private static void UpdateCrossPositions(ChartTitle chart, bool primarySwapped, bool secondarySwapped)
		{
			UpdateCrossPosition(chart.GetPrimaryAxis(), primarySwapped);
			UpdateCrossPosition(chart.GetSecondaryAxis(), secondarySwapped);
			UpdateCrossPosition(chart.GetTitleAxis(), primarySwapped);
			UpdateCrossPosition(chart.GetValueAxis(), secondarySwapped);
		}

		/// <summary>
		/// Picks the side an axis crosses on from its partner axis. A category partner that does
		/// not cross at max, or a non-category partner that does, gives Top or Bottom; otherwise it
		/// gives Left or Right. Each of reversed and swapped flips the side, so both together give
		/// the same result as neither.
		/// </summary>
		private static void UpdateCrossPosition(ChartAxisScale axis, bool swapped)
		{
			// An axis with no partner keeps its current cross position.
			ChartAxisScale crossAxis = AxisPainter.SelectAxisForType(axis);
			if (crossAxis == null)
			{
				return;
			}
			if (crossAxis.GetScaleKind() == AxisKind3.Category && !crossAxis.IsCrossedAtMax())
			{
				if (!swapped)
				{
					if (axis.IsReversed())
					{
						axis.SetCrossPosition(AxisRef.Bottom);
					}
					else
					{
						axis.SetCrossPosition(AxisRef.Top);
					}
				}
				else if (axis.IsReversed())
				{
					axis.SetCrossPosition(AxisRef.Top);
				}
				else
				{
					axis.SetCrossPosition(AxisRef.Bottom);
				}
			}
			else if (crossAxis.GetScaleKind() != AxisKind3.Category && crossAxis.IsCrossedAtMax())
			{
				if (!swapped)
				{
					if (axis.IsReversed())
					{
						axis.SetCrossPosition(AxisRef.Bottom);
					}
					else
					{
						axis.SetCrossPosition(AxisRef.Top);
					}
				}
				else if (axis.IsReversed())
				{
					axis.SetCrossPosition(AxisRef.Top);
				}
				else
				{
					axis.SetCrossPosition(AxisRef.Bottom);
				}
			}
			else if (!swapped)
			{
				if (axis.IsReversed())
				{
					axis.SetCrossPosition(AxisRef.Left);
				}
				else
				{
					axis.SetCrossPosition(AxisRef.Right);
				}
			}
			else if (axis.IsReversed())
			{
				axis.SetCrossPosition(AxisRef.Right);
			}
			else
			{
				axis.SetCrossPosition(AxisRef.Left);
			}
			// High tick labels turn the chosen side: Left and Bottom swap, and Right and Top swap.
			// For example, a non-swapped, non-reversed axis with a category partner gets Top,
			// which becomes Right.
			if (axis.GetTickLabelPosition() == LabelPosition.High)
			{
				switch (axis.GetCrossPosition())
				{
				case AxisRef.Left:
					axis.SetCrossPosition(AxisRef.Bottom);
					break;
				case AxisRef.Bottom:
					axis.SetCrossPosition(AxisRef.Left);
					break;
				case AxisRef.Right:
					axis.SetCrossPosition(AxisRef.Top);
					break;
				case AxisRef.Top:
					axis.SetCrossPosition(AxisRef.Right);
					break;
				}
			}
		}

		/// <summary>
		/// Adds one series entry to the chart's label collection for each sorted series, giving it
		/// the series' sorted position as its index. No styles or trendlines are considered here.
		/// </summary>
		internal static void BuildAxisLegendEntries(ChartTitle chart)
		{
			ArrayList seriesList = chart.GetCanvas().GetSortedCopy();
			RowCollection2 entries = chart.GetLabelCollection().GetEntries();
			for (int i = 0; i < seriesList.Count; i++)
			{
				ChartSeriesNode series = (ChartSeriesNode)seriesList[i];
				LegendEntry2 entry = new LegendEntry2(chart, chart.GetAxes(), i);
				entry.SetLabel(series.GetSeriesName());
				if (series.HasLegendSymbol())
				{
					entry.Attach(series.GetLegendSymbol());
				}
				entry.SetMode(ItemRole.Series);
				entry.Attach(series);
				entries.Add((TextStyleBase)entry);
			}
		}

		/// <summary>
		/// Fills the overlay's value-font list with series entries, then trendline entries, and
		/// last refreshes the series points with the two flags. Styles found in the label-font list
		/// by entry index decide whether an entry is rebuilt fresh or copies a stored font, color
		/// and layout.
		/// </summary>
		internal static void BuildLegendEntries(ChartTitle chart, bool primaryFlag, bool secondaryFlag)
		{
			ArrayList seriesList = chart.GetCanvas().GetSortedCopy();
			TextCellLayout layout = chart.GetOverlay();
			RowCollection2 labelFonts = layout.GetLabelFonts();
			RowCollection2 valueFonts = layout.GetValueFonts();
			// A waterfall legend always has exactly three synthetic entries, for increase,
			// decrease and total. Each copies the first series' label and border format and takes
			// palette colors 0, 1 and 2, so the palette must hold at least three colors. It
			// returns without adding trendlines or refreshing points.
			if (chart.GetChartKind() == ChartType2.Waterfall)
			{
				ChartSeriesNode source = chart.GetCanvas().GetConditionAt(0);
				Color[] colors = GetPaletteColors(chart);
				ChartSeriesNode increase = new ChartSeriesNode(chart, chart.GetCanvas(), ChartType2.Waterfall);
				increase.SetName(chart.GetTargetChart().Worksheet.Workbook.Settings.GlobalizationSettings.ChartSettings.GetLegendIncreaseName());
				increase.GetDataLabels().CopyFormat(source.GetDataLabels());
				increase.GetDataLabels().SetForeColor(colors[0]);
				increase.GetBorder().CopyLine(source.GetBorder());
				increase.GetBorder().SetLineColor(colors[0]);
				LegendEntry2 entry = new LegendEntry2(chart, layout, 0);
				entry.SetLabel(increase.GetSeriesName());
				entry.SetMode(ItemRole.Series);
				entry.Attach(increase);
				layout.GetValueFonts().Add((TextStyleBase)entry);
				ChartSeriesNode decrease = new ChartSeriesNode(chart, chart.GetCanvas(), ChartType2.Waterfall);
				decrease.SetName(chart.GetTargetChart().Worksheet.Workbook.Settings.GlobalizationSettings.ChartSettings.GetLegendDecreaseName());
				decrease.GetDataLabels().CopyFormat(source.GetDataLabels());
				decrease.GetDataLabels().SetForeColor(colors[1]);
				decrease.GetBorder().CopyLine(source.GetBorder());
				decrease.GetBorder().SetLineColor(colors[1]);
				entry = new LegendEntry2(chart, layout, 0);
				entry.SetLabel(decrease.GetSeriesName());
				entry.SetMode(ItemRole.Series);
				entry.Attach(decrease);
				layout.GetValueFonts().Add((TextStyleBase)entry);
				ChartSeriesNode total = new ChartSeriesNode(chart, chart.GetCanvas(), ChartType2.Waterfall);
				total.SetName(chart.GetTargetChart().Worksheet.Workbook.Settings.GlobalizationSettings.ChartSettings.GetLegendTotalName());
				total.GetDataLabels().CopyFormat(source.GetDataLabels());
				total.GetDataLabels().SetForeColor(colors[2]);
				total.GetBorder().CopyLine(source.GetBorder());
				total.GetBorder().SetLineColor(colors[2]);
				entry = new LegendEntry2(chart, layout, 0);
				entry.SetLabel(total.GetSeriesName());
				entry.SetMode(ItemRole.Series);
				entry.Attach(total);
				layout.GetValueFonts().Add((TextStyleBase)entry);
				return;
			}
			bool primaryFirst = true;
			bool stockFound = false;
			bool stockOnSecondary = true;
			for (int i = 0; i < seriesList.Count; i++)
			{
				ChartSeriesNode series = (ChartSeriesNode)seriesList[i];
				// If the first sorted series is on the secondary axis, trendline containers are
				// later gathered flagged-first instead of unflagged-first.
				if (i == 0 && series.IsOnSecondaryAxis())
				{
					primaryFirst = false;
				}
				int order = series.GetPlotOrder();
				if (chart.GetChartKind() == ChartType2.Pie)
				{
					order = series.GetIndex();
				}
				int lookupIndex = order;
				// A stacked bar chart with a right-side legend looks up stored styles in mirrored
				// order. For example, with 4 series, order 0 reads the style at index 3.
				if (chart.GetChartKind() == ChartType2.BarStacked && layout.GetLegendPosition() == LegendPosition.Right)
				{
					lookupIndex = seriesList.Count - order - 1;
				}
				TextStyleBase existingStyle = labelFonts.FindByIndex(lookupIndex);
				// A clustered bar chart swaps in the mirrored series and puts each entry at the
				// front, so its legend lists the series in the opposite order.
				bool reversed = chart.GetChartKind() == ChartType2.BarClustered;
				if (reversed)
				{
					series = (ChartSeriesNode)seriesList[seriesList.Count - order - 1];
				}
				// Builds a fresh entry when no style is stored, when the points ask for a full
				// rebuild, or when the stored style is linked and the points ask for linked styles
				// to be rebuilt.
				if (existingStyle == null || chart.GetPoints().GetSettings() == AxisKind4.Rebuild || (existingStyle.IsLinked() && chart.GetPoints().GetSettings() == AxisKind4.RebuildLinked))
				{
					if (series.GetIndex() < chart.GetTargetChart().NSeries.Count)
					{
						LegendEntry2 entry = new LegendEntry2(chart, layout, order);
						Aspose.Cells.Charts.Series chartSeries = chart.GetTargetChart().NSeries[series.GetIndex()];
						// With one series, one value and one category, the legend shows the
						// formatted category value instead of the series name.
						if (chart.GetCanvas().Count == 1 && chartSeries.GetValueList() != null && chartSeries.GetValueList().Count == 1 && chart.GetCanvas().GetOrderedItems().Count == 1)
						{
							ChildNode2 category = (ChildNode2)chart.GetCanvas().GetOrderedItems()[0];
							entry.SetLabel(DataLabelRenderer.FormatValue(chart.GetPrintSettings(), category.GetValue(), category.GetNumberFormat(), category.IsDateFormat(), chart.IsEnabledFlag()));
						}
						else
						{
							if (chart.GetChartKind() == ChartType2.BoxWhisker)
							{
								series.SetNameIndex(series.GetIndex());
							}
							entry.SetLabel(series.GetSeriesName());
						}
						if (series.HasLegendSymbol())
						{
							entry.Attach(series.GetLegendSymbol());
						}
						entry.SetMode(ItemRole.Series);
						entry.Attach(series);
						SolidPen.CopyLayout(layout.GetContext().GetDefaultLayout(), entry.GetLayout());
						// Once a stock series has been added, later series get an entry only when
						// their axis group differs from that stock series' group. The stock series
						// itself is added because the flag is set only afterwards.
						if (!stockFound)
						{
							if (reversed)
							{
								valueFonts.Insert(0, (TextStyleBase)entry);
							}
							else
							{
								valueFonts.Add((TextStyleBase)entry);
							}
						}
						else if (stockOnSecondary != series.IsOnSecondaryAxis())
						{
							if (reversed)
							{
								valueFonts.Insert(0, (TextStyleBase)entry);
							}
							else
							{
								valueFonts.Add((TextStyleBase)entry);
							}
						}
						if (!stockFound && series.IsChartType(ChartType2.Stock))
						{
							stockFound = true;
							stockOnSecondary = series.IsOnSecondaryAxis();
						}
						continue;
					}
				}
				// Reached also when existingStyle is null but the series index is out of range;
				// neither that case nor linked styles add an entry here.
				if (existingStyle != null && !existingStyle.IsLinked())
				{
					// A stored, unlinked style keeps its font, cell font, color and layout on the
					// new entry. Such entries are added only until the first stock series is seen.
					LegendEntry2 styledEntry = new LegendEntry2(chart, layout, order);
					if (chart.GetCanvas().GetOrderedItems().Count == 1 && seriesList.Count == 1)
					{
						ChildNode2 category = (ChildNode2)chart.GetCanvas().GetOrderedItems()[order];
						styledEntry.SetLabel(DataLabelRenderer.FormatValue(chart.GetPrintSettings(), category.GetValue(), category.GetNumberFormat(), category.IsDateFormat(), chart.IsEnabledFlag()));
					}
					else
					{
						styledEntry.SetLabel(series.GetSeriesName());
					}
					if (series.HasLegendSymbol())
					{
						styledEntry.Attach(series.GetLegendSymbol());
					}
					styledEntry.SetMode(ItemRole.Series);
					styledEntry.Attach(series);
					styledEntry.SetFont(existingStyle.GetFont());
					styledEntry.SetCellFont(existingStyle.GetCellFont());
					styledEntry.SetColor(existingStyle.GetColor());
					SolidPen.CopyLayout(existingStyle.GetLayout(), styledEntry.GetLayout());
					if (!stockFound)
					{
						if (reversed)
						{
							valueFonts.Insert(0, (TextStyleBase)styledEntry);
						}
						else
						{
							valueFonts.Add((TextStyleBase)styledEntry);
						}
					}
					if (series.IsChartType(ChartType2.Stock))
					{
						stockFound = true;
					}
				}
			}
			// Trendline containers are gathered in the same axis-group order as the first series.
			System.Collections.ArrayList containers = new System.Collections.ArrayList();
			if (primaryFirst)
			{
				containers.AddRange((ICollection)chart.GetCanvas().CollectUnflagged());
				containers.AddRange((ICollection)chart.GetCanvas().CollectFlagged());
			}
			else
			{
				containers.AddRange((ICollection)chart.GetCanvas().CollectFlagged());
				containers.AddRange((ICollection)chart.GetCanvas().CollectUnflagged());
			}
			// Trendline entries are placed after the last series entry, so they never move
			// ahead of series entries.
			int startIndex = valueFonts.Count;
			for (int j = 0; j < containers.Count; j++)
			{
				DrawingContainer container = (DrawingContainer)containers[j];
				// Trendline styles are indexed after all series. For example, with 3 series a
				// container at entry index 1 looks up style index 4.
				int entryIndex = seriesList.Count + container.GetEntryIndex();
				TextStyleBase containerStyle = labelFonts.FindByIndex(entryIndex);
				if (containerStyle == null)
				{
					// A trendline with no stored style gets the default layout. One whose stored
					// style is linked gets no entry.
					LegendEntry2 trendEntry = new LegendEntry2(chart, layout, entryIndex);
					trendEntry.SetLabel(container.GetName());
					if (container.HasItems())
					{
						trendEntry.Attach(container.GetItems());
					}
					trendEntry.SetMode(ItemRole.Trendline);
					trendEntry.Attach(container.GetRecordSet().GetFirstRecord());
					trendEntry.Attach(container);
					SolidPen.CopyLayout(layout.GetContext().GetDefaultLayout(), trendEntry.GetLayout());
					InsertByDepth(trendEntry, valueFonts, startIndex);
				}
				else if (!containerStyle.IsLinked())
				{
					LegendEntry2 styledTrendEntry = new LegendEntry2(chart, layout, entryIndex);
					styledTrendEntry.SetLabel(container.GetName());
					if (container.HasItems())
					{
						styledTrendEntry.Attach(container.GetItems());
					}
					styledTrendEntry.SetMode(ItemRole.Trendline);
					styledTrendEntry.Attach(container.GetRecordSet().GetFirstRecord());
					styledTrendEntry.Attach(container);
					styledTrendEntry.SetFont(containerStyle.GetFont());
					styledTrendEntry.SetColor(containerStyle.GetColor());
					SolidPen.CopyLayout(containerStyle.GetLayout(), styledTrendEntry.GetLayout());
					InsertByDepth(styledTrendEntry, valueFonts, startIndex);
				}
			}
			// Points are refreshed only after every legend entry exists.
			RefreshSeriesPoints(chart, primaryFlag, secondaryFlag);
		}

		/// <summary>
		/// Inserts the entry before the first entry at or after startIndex with a greater depth, so
		/// equal depths keep their arrival order and entries before startIndex are never passed.
		/// For example, trailing depths 1 and 3 with a new depth of 2 put it between them.
		/// </summary>
		private static void InsertByDepth(LegendEntry2 entry, RowCollection2 entries, int startIndex)
		{
			if (entries.Count == 0)
			{
				entries.Add((TextStyleBase)entry);
				return;
			}
			bool inserted = false;
			for (int i = startIndex; i < entries.Count; i++)
			{
				if (entries[i].GetDepth() > entry.GetDepth())
				{
					entries.Insert(i, (TextStyleBase)entry);
					inserted = true;
					break;
				}
			}
			if (!inserted)
			{
				entries.Add((TextStyleBase)entry);
			}
		}

		/// <summary>
		/// Adds one point label per data point, or one per category group for multi-level sunburst
		/// and treemap charts, using the overlay layout.
		/// </summary>
		internal static void AddPointLabels(ChartTitle chart, ChartSeriesNode series)
		{
			TextCellLayout layout = chart.GetOverlay();
			layout.GetLabelFonts();
			layout.GetValueFonts();
			System.Collections.ArrayList categories;
			// Primary-axis series pair points with the ordered categories, and other series pair
			// them with the reversed list.
			if (series.GetAxisGroup() == AxisGroup.Primary)
			{
				categories = chart.GetCanvas().GetOrderedItems();
			}
			else
			{
				categories = chart.GetCanvas().GetReverseItems();
			}
			if (series.IsKindOf(ChartType2.Sunburst) || series.IsKindOf(ChartType2.Treemap))
			{
				// For sunburst or treemap with multi-level category labels, one label is made per
				// group that LayoutCalculator builds from the series' category levels. The
				// per-point loop is skipped.
				if (chart.GetTargetChart().CategoryAxis.HasMultiLevelLabels && categories.Count > 0)
				{
					LayoutCalculator calculator = new LayoutCalculator();
					calculator.AssignLevels(categories, series.GetCategoryLevels());
					for (int i = 0; i < calculator.GetNodes().Count; i++)
					{
						CategoryGroup group = (CategoryGroup)calculator.GetNodes()[i];
						AddPointLabel(chart, series, layout, i, group.Label);
					}
					return;
				}
			}
			for (int j = 0; j < series.GetSeriesCollection().Count; j++)
			{
				ChildNode2 category = null;
				// A point beyond the end of the category list gets a null category label.
				if (categories.Count > j)
				{
					category = (ChildNode2)categories[j];
				}
				AddPointLabel(chart, series, layout, j, (CategoryLabel)category);
			}
		}
	}
