/*
 * Draws the value axis of a 2007-style radar chart and measures the tick labels of a value axis.
 * RenderRadarValueAxis draws one spoke per category from the centre of the plot rectangle. It
 * writes the major scale labels beside the upward spoke, records their text in the axis's
 * AxisLabels, then draws major and minor tick marks across every spoke at each unit step.
 * GetValueAxisLabelSize formats the same scale values, stores each label's padded size in the
 * axis's ScaleSizes, and stores the largest size plus the tick length in TickMarkLabelWidth and
 * TickMarkLabelHeight. Both methods take label text from the first point's Y format when tick
 * labels are linked to source and that point exists, and from FormatScale otherwise.
 */
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Charts.Charts2007;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Rendering;
using Aspose.Cells.Tables;
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Aspose.Cells.Rendering
{
	internal partial struct AxisHelperChart2007
	{
		/// <summary>
		/// Geometry depends on rect: its centre is the radar centre, and half its width is the
		/// radius used for spokes, label positions and tick positions.
		/// </summary>
		internal static void RenderRadarValueAxis(AbstractGraphics g, SeriesCollectionRender2007 nSeries, AxisRender2007 valueAxis, Rectangle rect)
		{
			// An empty plot rectangle or a hidden axis draws nothing and leaves AxisLabels
			// untouched.
			if (UtilDrawing.IsEmptySize(rect))
			{
				return;
			}
			if (!valueAxis.IsVisible)
			{
				return;
			}
			SeriesRender2007 internalSeries = nSeries.GetInternalSeries(0);
			ChartRender2007 chart = valueAxis.Chart;
			TickLabelsRender2007 tickLabelsInternal = valueAxis.TickLabelsInternal;
			ChartPointRender2007 internalChartPoint = internalSeries.PointsInternal.getInternalChartPoint(0);
			bool isLinked = false;
			// Linked labels need the first point of the first series, because its YFormat and
			// YValueIsCulture drive the number format; with no such point, FormatScale is used.
			if (tickLabelsInternal.LinkedSource && internalChartPoint != null)
			{
				isLinked = true;
			}
			// There is one spoke per category, using the longest series, so the spokes divide the
			// full circle evenly, e.g. 5 points give steps of 2π/5 ≈ 1.2566 rad.
			int pointCount = Chart2DHelperChart2007.GetMaxPointsCount(nSeries.ListSeries);
			double angleStep = 6.2831853071795862 / (double)pointCount;
			double centerX = (double)rect.X + (double)rect.Width / 2.0;
			double centerY = (double)rect.Y + (double)rect.Height / 2.0;
			PointF zero = new PointF((float)centerX, (float)centerY);
			// The angle starts one step past π/2 because the loop subtracts the step before using
			// it, so the first spoke points straight up. Later spokes go clockwise on screen,
			// since y is centre minus r·sin.
			double angle = 1.5707963267948966 + angleStep;
			double radius = (double)rect.Width / 2.0;
			for (int i = 0; i < pointCount; i++)
			{
				angle -= angleStep;
				double x = centerX + radius * Math.Cos(angle);
				double y = centerY - radius * Math.Sin(angle);
				PointF pointF = new PointF((float)x, (float)y);
				// Each spoke runs from the outer vertex at the full radius to the centre, drawn
				// with the axis line style.
				valueAxis.AxisLineInternal.Paint(pointF, zero);
			}
			double offset = 0.0;
			// Scales is sorted before reading so that neighbouring entries differ by the major
			// unit and index order matches distance from the centre.
			valueAxis.Scales.Sort();
			double logMaxValue = valueAxis.LogMaxValue;
			double logMinValue = valueAxis.LogMinValue;
			double logMajorUnit = valueAxis.LogMajorUnit;
			double logMinorUnit = valueAxis.LogMinorUnit;
			ArrayList scales = valueAxis.Scales;
			// Labels are drawn only when a tick label position is set; both branches size
			// AxisLabels to the scale count, so skipped indexes keep their initial entries.
			if (valueAxis.IsVisible && valueAxis.TickLabelPosition != TickLabelPositionTypeChart.None)
			{
				if (!valueAxis.IsPlotOrderReversed)
				{
					valueAxis.InitAxisLabels(valueAxis.Scales.Count);
					for (int index = valueAxis.Scales.Count - 1; index >= 0; index--)
					{
						double scale = Convert.ToDouble(scales[index]);
						double powerValue = valueAxis.IsLogarithmic ? valueAxis.GetPowerValue(scale) : scale;
						// A scale is labelled only when its gap to a neighbour equals the major
						// unit exactly. From index 2 onward the previous entry is checked; indexes
						// 0 and 1 check the next entry, if any. This drops minor entries kept in
						// Scales.
						if (index - 1 > 0)
						{
							if (Math.Abs(UtilDrawing.Reduce2Double(scale, Convert.ToDouble(scales[index - 1]))) != logMajorUnit)
							{
								continue;
							}
						}
						else if (index + 1 < scales.Count && Math.Abs(UtilDrawing.Reduce2Double(scale, Convert.ToDouble(scales[index + 1]))) != logMajorUnit)
						{
							continue;
						}
						offset = Math.Abs(scale - logMinValue);
						// The distance is linear from the minimum to the maximum. For example,
						// radius 100, min 0, max 50 and scale 25 give a distance of 50, so the
						// label sits 50 units above the centre.
						double distance = radius * offset / (logMaxValue - logMinValue);
						double labelX = centerX + distance * Math.Cos(1.5707963267948966);
						double labelY = centerY - distance * Math.Sin(1.5707963267948966);
						// Non-logarithmic values are scaled by the display unit, e.g. a
						// display-unit log of 3 turns 2.5 into 2500 before formatting. Logarithmic
						// values were already turned back from log space by GetPowerValue.
						powerValue = valueAxis.IsLogarithmic ? powerValue : (powerValue * Math.Pow(10.0, valueAxis.DisplayUnitInternal.GetDisplayUnitLog()));
						string text = FormatScale(valueAxis, powerValue);
						Color color = valueAxis.TickLabelsInternal.FontColor;
						color = DataLabelsHelperChart2007.GetFontColor(powerValue, valueAxis.TickLabelsInternal.Format, color, valueAxis);
						if (isLinked)
						{
							text = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, powerValue, internalChartPoint.YFormat, internalChartPoint.YValueIsCulture, chart.IsDate1904);
							color = DataLabelsHelperChart2007.GetFontColor(powerValue, internalChartPoint.YFormat, color, valueAxis);
						}
						Font font = valueAxis.TickLabelsInternal.Font;
						int rotation = valueAxis.TickLabelsInternal.Rotation;
						// The label is measured against the plot rectangle's size, and TextSpan is
						// then added on both sides as padding.
						Size exactTextBorderSize = TextHelperChart2007.GetExactTextBorderSize(valueAxis.Chart.Graphics, text, rotation, font, rect.Size, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
						exactTextBorderSize.Width += valueAxis.TextSpan * 2;
						// cos(π/2) is about zero, so the label's right edge sits just left of the
						// vertical spoke, pushed out by a further 1.1% of the chart width.
						// Subtracting half the height centres the label on its scale position.
						labelX = labelX - (double)exactTextBorderSize.Width - valueAxis.Chart.Width * 0.011;
						labelY -= (double)exactTextBorderSize.Height / 2.0;
						Rectangle rectangle = new Rectangle((int)labelX, (int)labelY, exactTextBorderSize.Width, exactTextBorderSize.Height);
						RenderLabel(g, rectangle, text, rotation, tickLabelsInternal.CellFont, font, color, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, StringFormat.GenericTypographic, chart.IsCallByPdf);
						angle = 1.5707963267948966;
						// AxisLabels records the text at the same index as its scale entry, so
						// later readers can match the text to Scales.
						valueAxis.AxisLabels[index] = text;
					}
				}
				else
				{
					valueAxis.InitAxisLabels(valueAxis.Scales.Count);
					// For a reversed plot order, the text still comes from scales[j], but the
					// position comes from the mirrored entry scales[Count-1-j]. With ascending
					// scales, the smallest value is drawn at the outer edge and the largest
					// nearest the centre.
					for (int j = 0; j < valueAxis.Scales.Count; j++)
					{
						double scale2 = Convert.ToDouble(scales[j]);
						double powerValue2 = valueAxis.IsLogarithmic ? valueAxis.GetPowerValue(scale2) : scale2;
						if (j - 1 > 0)
						{
							if (Math.Abs(UtilDrawing.Reduce2Double(scale2, Convert.ToDouble(scales[j - 1]))) != logMajorUnit)
							{
								continue;
							}
						}
						else if (j + 1 < scales.Count && Math.Abs(UtilDrawing.Reduce2Double(scale2, Convert.ToDouble(scales[j + 1]))) != logMajorUnit)
						{
							continue;
						}
						offset = Math.Abs(Convert.ToDouble(scales[scales.Count - 1 - j]) - logMinValue);
						double distance2 = radius * offset / (logMaxValue - logMinValue);
						double labelX2 = centerX + distance2 * Math.Cos(1.5707963267948966);
						double labelY2 = centerY - distance2 * Math.Sin(1.5707963267948966);
						powerValue2 = valueAxis.IsLogarithmic ? powerValue2 : (powerValue2 * Math.Pow(10.0, valueAxis.DisplayUnitInternal.GetDisplayUnitLog()));
						string text2 = FormatScale(valueAxis, powerValue2);
						Color color2 = valueAxis.TickLabelsInternal.FontColor;
						color2 = DataLabelsHelperChart2007.GetFontColor(powerValue2, valueAxis.TickLabelsInternal.Format, color2, valueAxis);
						if (isLinked)
						{
							text2 = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, powerValue2, internalChartPoint.YFormat, internalChartPoint.YValueIsCulture, chart.IsDate1904);
							color2 = DataLabelsHelperChart2007.GetFontColor(powerValue2, internalChartPoint.YFormat, color2, valueAxis);
						}
						Font font2 = valueAxis.TickLabelsInternal.Font;
						int rotation2 = valueAxis.TickLabelsInternal.Rotation;
						Size exactTextBorderSize2 = TextHelperChart2007.GetExactTextBorderSize(valueAxis.Chart.Graphics, text2, rotation2, font2, rect.Size, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
						exactTextBorderSize2.Width += valueAxis.TextSpan * 2;
						labelX2 = labelX2 - (double)exactTextBorderSize2.Width - valueAxis.Chart.Width * 0.011;
						labelY2 -= (double)exactTextBorderSize2.Height / 2.0;
						Rectangle rectangle2 = new Rectangle((int)labelX2, (int)labelY2, exactTextBorderSize2.Width, exactTextBorderSize2.Height);
						RenderLabel(g, rectangle2, text2, rotation2, tickLabelsInternal.CellFont, font2, color2, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, StringFormat.GenericTypographic, chart.IsCallByPdf);
						angle = 1.5707963267948966;
						valueAxis.AxisLabels[j] = text2;
					}
				}
			}
			AxisRender2007 axisRender = valueAxis;
			// When the chart shares one value axis and this is its primary value axis, tick
			// positions use the Original min, max and units, converted to log space for a
			// logarithmic axis. Otherwise the axis's current Log values are used.
			if (axisRender.Chart.IsSameValueAxis && (object)axisRender == (object)axisRender.Chart.ValueAxisInternal)
			{
				offset = 0.0;
				logMaxValue = (axisRender.IsLogarithmic ? axisRender.GetLogValue(axisRender.OriginalMaxValue) : axisRender.OriginalMaxValue);
				logMinValue = (axisRender.IsLogarithmic ? axisRender.GetLogValue(axisRender.OriginalMinValue) : axisRender.OriginalMinValue);
				logMajorUnit = (axisRender.IsLogarithmic ? axisRender.GetLogValue(axisRender.OriginalMajorUnit) : axisRender.OriginalMajorUnit);
				logMinorUnit = (axisRender.IsLogarithmic ? axisRender.GetLogValue(axisRender.OriginalMinorUnit) : axisRender.OriginalMinorUnit);
				// Without a positive unit the stepping loop would never advance, so ticks of that
				// kind are skipped entirely.
				if (logMajorUnit > 0.0)
				{
					// Ticks start one unit above the minimum, so none is drawn at the centre, and
					// they include the maximum when a step lands on it exactly.
					for (double value = logMinValue + logMajorUnit; value <= logMaxValue; value = UtilDrawing.Add2Double(value, logMajorUnit))
					{
						offset = Math.Abs(value - logMinValue);
						double distance3 = radius * offset / (logMaxValue - logMinValue);
						angle = 1.5707963267948966;
						// The angle is reset to π/2 for each ring and stepped clockwise in the
						// same way as the spokes, so each tick crosses a spoke.
						for (int k = 0; k < pointCount; k++)
						{
							// Major ticks are drawn only when major and minor gridlines are both
							// hidden and the major tick mark is not None.
							if (!axisRender.MajorGridLinesInternal.IsVisible && axisRender.MajorTickMark != TickMarkTypeChart.None && !axisRender.MinorGridLinesInternal.IsVisible && axisRender.IsVisible)
							{
								// The tick is a segment perpendicular to the spoke at the given
								// distance, reaching the tick length to each side. Its ends lie at
								// radius √(d²+L²), offset by ±atan(L/d). For example, d = 40 and L
								// = 3 give about ±0.0749 rad at radius about 40.11.
								double halfAngle = Math.Atan((double)axisRender.MajorTickLength / distance3);
								double tickRadius = Math.Sqrt(Math.Pow(distance3, 2.0) + Math.Pow(axisRender.MajorTickLength, 2.0));
								double fromX = centerX + tickRadius * Math.Cos(angle + halfAngle);
								double fromY = centerY - tickRadius * Math.Sin(angle + halfAngle);
								PointF pointFrom = new PointF((float)fromX, (float)fromY);
								double toX = centerX + tickRadius * Math.Cos(angle - halfAngle);
								double toY = centerY - tickRadius * Math.Sin(angle - halfAngle);
								PointF pointTo = new PointF((float)toX, (float)toY);
								axisRender.AxisLineInternal.Paint(pointFrom, pointTo);
							}
							angle -= angleStep;
						}
					}
				}
				if (logMinorUnit > 0.0)
				{
					for (double value2 = logMinValue + logMinorUnit; value2 <= logMaxValue; value2 = UtilDrawing.Add2Double(value2, logMinorUnit))
					{
						offset = Math.Abs(value2 - logMinValue);
						double distance4 = radius * offset / (logMaxValue - logMinValue);
						angle = 1.5707963267948966;
						for (int l = 0; l < pointCount; l++)
						{
							// Minor ticks need only the minor gridlines hidden and the minor tick
							// mark not None; they use the same perpendicular-segment construction
							// with the minor tick length.
							if (!axisRender.MinorGridLinesInternal.IsVisible && axisRender.MinorTickMark != TickMarkTypeChart.None && axisRender.IsVisible)
							{
								double halfAngle2 = Math.Atan((double)axisRender.MinorTickLength / distance4);
								double tickRadius2 = Math.Sqrt(Math.Pow(distance4, 2.0) + Math.Pow(axisRender.MinorTickLength, 2.0));
								double fromX2 = centerX + tickRadius2 * Math.Cos(angle + halfAngle2);
								double fromY2 = centerY - tickRadius2 * Math.Sin(angle + halfAngle2);
								PointF pointFrom2 = new PointF((float)fromX2, (float)fromY2);
								double toX2 = centerX + tickRadius2 * Math.Cos(angle - halfAngle2);
								double toY2 = centerY - tickRadius2 * Math.Sin(angle - halfAngle2);
								PointF pointTo2 = new PointF((float)toX2, (float)toY2);
								axisRender.AxisLineInternal.Paint(pointFrom2, pointTo2);
							}
							angle -= angleStep;
						}
					}
				}
			}
			else
			{
				// This path matches the shared-axis path above, except that the range and units
				// come straight from LogMaxValue, LogMinValue and the log units.
				offset = 0.0;
				logMaxValue = axisRender.LogMaxValue;
				logMinValue = axisRender.LogMinValue;
				logMajorUnit = axisRender.LogMajorUnit;
				logMinorUnit = axisRender.LogMinorUnit;
				if (logMajorUnit > 0.0)
				{
					for (double value3 = logMinValue + logMajorUnit; value3 <= logMaxValue; value3 = UtilDrawing.Add2Double(value3, logMajorUnit))
					{
						offset = Math.Abs(value3 - logMinValue);
						double distance5 = radius * offset / (logMaxValue - logMinValue);
						angle = 1.5707963267948966;
						for (int m = 0; m < pointCount; m++)
						{
							if (!axisRender.MajorGridLinesInternal.IsVisible && axisRender.MajorTickMark != TickMarkTypeChart.None && !axisRender.MinorGridLinesInternal.IsVisible && axisRender.IsVisible)
							{
								double halfAngle3 = Math.Atan((double)axisRender.MajorTickLength / distance5);
								double tickRadius3 = Math.Sqrt(Math.Pow(distance5, 2.0) + Math.Pow(axisRender.MajorTickLength, 2.0));
								double fromX3 = centerX + tickRadius3 * Math.Cos(angle + halfAngle3);
								double fromY3 = centerY - tickRadius3 * Math.Sin(angle + halfAngle3);
								PointF pointFrom3 = new PointF((float)fromX3, (float)fromY3);
								double toX3 = centerX + tickRadius3 * Math.Cos(angle - halfAngle3);
								double toY3 = centerY - tickRadius3 * Math.Sin(angle - halfAngle3);
								PointF pointTo3 = new PointF((float)toX3, (float)toY3);
								axisRender.AxisLineInternal.Paint(pointFrom3, pointTo3);
							}
							angle -= angleStep;
						}
					}
				}
				if (logMinorUnit > 0.0)
				{
					for (double value4 = logMinValue + logMinorUnit; value4 <= logMaxValue; value4 = UtilDrawing.Add2Double(value4, logMinorUnit))
					{
						offset = Math.Abs(value4 - logMinValue);
						double distance6 = radius * offset / (logMaxValue - logMinValue);
						angle = 1.5707963267948966;
						for (int n = 0; n < pointCount; n++)
						{
							if (!axisRender.MinorGridLinesInternal.IsVisible && axisRender.MinorTickMark != TickMarkTypeChart.None && axisRender.IsVisible)
							{
								double halfAngle4 = Math.Atan((double)axisRender.MinorTickLength / distance6);
								double tickRadius4 = Math.Sqrt(Math.Pow(distance6, 2.0) + Math.Pow(axisRender.MinorTickLength, 2.0));
								double fromX4 = centerX + tickRadius4 * Math.Cos(angle + halfAngle4);
								double fromY4 = centerY - tickRadius4 * Math.Sin(angle + halfAngle4);
								PointF pointFrom4 = new PointF((float)fromX4, (float)fromY4);
								double toX4 = centerX + tickRadius4 * Math.Cos(angle - halfAngle4);
								double toY4 = centerY - tickRadius4 * Math.Sin(angle - halfAngle4);
								PointF pointTo4 = new PointF((float)toX4, (float)toY4);
								axisRender.AxisLineInternal.Paint(pointFrom4, pointTo4);
							}
							angle -= angleStep;
						}
					}
				}
			}
		}

		/// <summary>
		/// The return value is the largest padded label size, with the tick length added either to
		/// the height (when isDisplayAxisSameAsBar) or to the width. It also writes ScaleSizes,
		/// TickMarkLabelWidth and TickMarkLabelHeight on the axis.
		/// </summary>
		internal static Size GetValueAxisLabelSize(AbstractGraphics g, AxisRender2007 axis, SeriesRender2007 firstSeries, bool isDisplayAxisSameAsBar)
		{
			// A hidden axis, a position of None or an empty plot area yields (0, 0) without
			// touching ScaleSizes or the tick-mark sizes.
			if (!axis.IsVisible || axis.TickLabelPosition == TickLabelPositionTypeChart.None || axis.Chart.PlotAreaInternal.IsEmptySize())
			{
				return new Size(0, 0);
			}
			ChartRender2007 chart = axis.Chart;
			ChartPointRender2007 internalChartPoint = firstSeries.PointsInternal.getInternalChartPoint(0);
			TickLabelsRender2007 tickLabelsInternal = axis.TickLabelsInternal;
			// With no first point, the format is empty and culture formatting is assumed; both
			// matter only on the linked path.
			string format = (internalChartPoint != null) ? internalChartPoint.YFormat : "";
			bool isCulture = internalChartPoint == null || internalChartPoint.YValueIsCulture;
			bool isLinked = false;
			if (tickLabelsInternal.LinkedSource && internalChartPoint != null)
			{
				isLinked = true;
			}
			int maxWidth = 0;
			int maxHeight = 0;
			ArrayList scales = axis.Scales;
			// The major unit is put into log space so that it can be compared with differences
			// between scale entries, which are in that space for a logarithmic axis.
			double majorUnit = axis.IsLogarithmic ? axis.GetLogValue(axis.MajorUnit) : axis.MajorUnit;
			// ScaleSizes gets one slot per scale entry; entries skipped below keep the default 0×0
			// size.
			axis.ScaleSizes = new Size[scales.Count];
			for (int i = 0; i < axis.Scales.Count; i++)
			{
				double scale = Convert.ToDouble(scales[i]);
				double value = axis.IsLogarithmic ? axis.GetPowerValue(scale) : scale;
				// The test |x|/1e-10 > 1e10 holds when the gap to a neighbour differs from the
				// major unit by more than 1. For example, major 20 with a gap of 20 is kept, and a
				// gap of 5 (difference 15) is skipped. Neighbours are chosen as in the renderer.
				if (i - 1 > 0)
				{
					if (Math.Abs(UtilDrawing.Reduce2Double(majorUnit, Math.Abs(UtilDrawing.Reduce2Double(scale, Convert.ToDouble(scales[i - 1]))))) / 1E-10 > 1E+10)
					{
						continue;
					}
				}
				else if (i + 1 < scales.Count && Math.Abs(UtilDrawing.Reduce2Double(majorUnit, Math.Abs(UtilDrawing.Reduce2Double(scale, Convert.ToDouble(scales[i + 1]))))) / 1E-10 > 1E+10)
				{
					continue;
				}
				// A percent axis forces the "0%" format and skips display-unit scaling; the forced
				// format is used only on the linked path.
				if (axis.IsPercent)
				{
					format = "0%";
				}
				else
				{
					value = (axis.IsLogarithmic ? value : (value * Math.Pow(10.0, axis.DisplayUnitInternal.GetDisplayUnitLog())));
				}
				string label = "";
				Color color = tickLabelsInternal.FontColor;
				if (isLinked)
				{
					label = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo, value, format, isCulture, chart.IsDate1904);
					color = DataLabelsHelperChart2007.GetFontColor(value, format, color, axis);
				}
				else
				{
					label = FormatScale(axis, value);
					color = DataLabelsHelperChart2007.GetFontColor(value, tickLabelsInternal.Format, color, axis);
				}
				Size exactTextBorderSize = TextHelperChart2007.GetExactTextBorderSize(chart.Graphics, label, tickLabelsInternal.Rotation, tickLabelsInternal.Font, chart.PlotAreaInternal.DefaultRect.Size, TextAlignmentTypeChart.Center, TextAlignmentTypeChart.Center, chart.IsCallByPdf);
				// The width is padded by TextSpan on each side, matching the width the renderer
				// uses to place each label.
				exactTextBorderSize.Width += axis.TextSpan * 2;
				axis.ScaleSizes[i] = exactTextBorderSize;
				if (exactTextBorderSize.Width > maxWidth)
				{
					maxWidth = exactTextBorderSize.Width;
				}
				if (exactTextBorderSize.Height > maxHeight)
				{
					maxHeight = exactTextBorderSize.Height;
				}
			}
			// The tick allowance is twice MajorTickLength, rounded by adding 0.5 and truncating,
			// e.g. a length of 2.3 adds 5.
			if (isDisplayAxisSameAsBar)
			{
				maxHeight += (int)(2.0 * axis.MajorTickLength + 0.5);
			}
			else
			{
				maxWidth += (int)(2.0 * axis.MajorTickLength + 0.5);
			}
			axis.TickMarkLabelWidth = maxWidth;
			axis.TickMarkLabelHeight = maxHeight;
			return new Size(maxWidth, maxHeight);
		}
	}
}
