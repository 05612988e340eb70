/*
 * Lays out one scatter series in plot pixels on its primary or secondary axis pair, or hands
 * time-scale category axes to ColumnHelperChart2007.RenderTimeScaleLines. For each point it maps X
 * and Y to a position, records X and Y error-bar info, and builds two index-aligned lists. The
 * marker list holds null for unplotted points; the line list gets a null gap for them unless empty
 * cells are interpolated. Unless only error bars are wanted, it then draws lines and markers and
 * returns data-label requests. Each request is an object array of series index, point index,
 * position and category axis. RenderMarkerByPointList paints the visible markers inside a slightly
 * enlarged plot area.
 */
using Aspose.Cells.Charts;
using Aspose.Cells.Collections;
using Aspose.Cells.Internal.Rendering;
using System;
using System.Collections;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
	internal struct XYScatterHelperChart2007
	{
		/// <summary>
		/// categoryAxisY is the pixel row of the category axis and categoryAxisCrossAt its value on
		/// the value axis; Y offsets are measured from them. Returns null when onlySetErrorBar is
		/// set.
		/// </summary>
		internal static ArrayList RenderXYScatters(AbstractGraphics g, SeriesRender2007 aSeries, Rectangle rect, float categoryAxisY, double categoryAxisCrossAt, int maxPointsCount, bool onlySetErrorBar)
		{
			ChartRender2007 chart = aSeries.Chart;
			AxisGroupTypeChart axisGroup = aSeries.AxisGroup;
			AxisRender2007 axis;
			AxisRender2007 axis2;
			// axis2 is the horizontal (category) axis and axis the vertical (value) axis.
			if (axisGroup == AxisGroupTypeChart.PrimaryAxis)
			{
				axis2 = chart.CategoryAxisInternal;
				axis = chart.ValueAxisInternal;
			}
			else
			{
				axis2 = chart.Category2AxisInternal;
				axis = chart.Value2AxisInternal;
			}
			if (axis2.CategoryType == CategoryTypeChart.TimeScale)
			{
				return ColumnHelperChart2007.RenderTimeScaleLines(g, aSeries, rect, categoryAxisY, categoryAxisCrossAt, onlySetErrorBar);
			}
			// Bounds and the crossing value are moved into log space for logarithmic axes so the
			// linear interpolation below works.
			double num = (axis.IsLogarithmic ? axis.GetLogValue(axis.MinValue) : axis.MinValue);
			double num2 = (axis.IsLogarithmic ? axis.GetLogValue(axis.MaxValue) : axis.MaxValue);
			categoryAxisCrossAt = (axis.IsLogarithmic ? axis.GetLogValue(categoryAxisCrossAt) : categoryAxisCrossAt);
			double num3 = (axis2.IsLogarithmic ? axis2.GetLogValue(axis2.MinValue) : axis2.MinValue);
			double num4 = (axis2.IsLogarithmic ? axis2.GetLogValue(axis2.MaxValue) : axis2.MaxValue);
			// With a primary pie or doughnut and a shared axis, the X range is narrowed to fit
			// inside the value range.
			if (chart.SourceChart.PieOrDoughnutIsPrimary && axis2.IsUseSameAxis)
			{
				if (num3 < num)
				{
					num3 = num;
				}
				if (num4 > num2)
				{
					num4 = num2;
				}
			}
			_ = aSeries.HasDropLines;
			_ = aSeries.DropLinesInternal;
			_ = aSeries.HighLowLinesInternal;
			_ = aSeries.UpBarsInternal;
			_ = aSeries.DownBarsInternal;
			ArrayList arrayList = new ArrayList();
			// num5 is the X span mapped onto the width. For combined scatter it grows by 1 between
			// categories, becomes the scale count or label count for the special combos (the
			// latter also limits the loop to the series' point count), and gains 0.5 for
			// IsAddUnit.
			double num5 = num4 - num3;
			int num6 = maxPointsCount;
			if (axis2.IsCombineScatter && !axis2.IsBarCombineScatter)
			{
				if (axis2.AxisBetweenCategories)
				{
					num5 = num4 - num3 + 1.0;
				}
				if (axis2.SpecialCombineSeriesType == ComboSeriesTypeChart.Column_ScatterConnectedByLinesWithoutDataMarker)
				{
					num5 = axis2.Scales.Count;
				}
				else if (chart.NSeriesInternal.ComboSeriesType == ComboSeriesTypeChart.ColumnStacked_Line_Scatter_ScatterConnectedByCurvesWithDataMarker)
				{
					num5 = chart.NSeriesInternal.CategoryLabelsInternal.Count;
					num6 = aSeries.PointsInternal.Count;
				}
				if (axis2.IsAddUnit && !axis2.AxisBetweenCategories)
				{
					num5 += 0.5;
				}
			}
			// Pixels per X unit: a width of 400 over a span of 8 gives 50.
			double num7 = (double)rect.Width / num5;
			ArrayList arrayList2 = new ArrayList();
			IntArrayList intArrayList = new IntArrayList();
			ArrayList arrayList3 = new ArrayList();
			IntArrayList intArrayList2 = new IntArrayList();
			ChartPointCollectionRender2007 pointsInternal = aSeries.PointsInternal;
			for (int i = 0; i < num6; i++)
			{
				ChartPointRender2007 internalChartPoint = pointsInternal.getInternalChartPoint(i);
				// A missing or unplotted point keeps its index slot in the marker list. Under
				// Interpolated it is left out of the line list so the line continues across it.
				if (internalChartPoint == null || internalChartPoint.NotPlotted || internalChartPoint.XNotPlotted)
				{
					arrayList2.Add(null);
					intArrayList.Add(i);
					if (aSeries.Chart.PlotEmptyCellsType != PlotEmptyCellsType.Interpolated)
					{
						arrayList3.Add(null);
						intArrayList2.Add(i);
					}
					continue;
				}
				double xValue = internalChartPoint.XValue;
				ErrorBarRender2007 xErrorBarInternal = aSeries.XErrorBarInternal;
				if (axis2.CategoryType == CategoryTypeChart.TimeScale)
				{
					xValue = AxisHelperChart2007.FormatDateTime(axis2.BaseUnitScale, (int)xValue, chart.IsDate1904);
				}
				// Example: X=3, minimum 0 and 50 px per unit give 150, which becomes 175 with the
				// half-unit shift between categories.
				double num8 = (float)num7 * (xValue - num3);
				int num9 = 0;
				// The label position moves 5 px left when X is under 1% of the span for this chart
				// type, e.g. X=0.05 with span 10 is 0.5%.
				if (num5 != 0.0 && xValue != 0.0 && aSeries.Type == ChartTypeChart.ScatterConnectedByLinesWithoutDataMarker && xValue / num5 * 100.0 < 1.0)
				{
					num9 = -5;
				}
				if (axis2.AxisBetweenCategories)
				{
					// In this secondary combo with minimum 0, the offset uses the truncated
					// whole-unit distance and no half-unit shift.
					if (axisGroup == AxisGroupTypeChart.SecondaryAxis && axis2.SpecialCombineSeriesType == ComboSeriesTypeChart.Column_ScatterConnectedByLinesWithoutDataMarker && axis2.MinValue == 0.0)
					{
						num8 = (float)num7 * (int)(xValue - num3);
					}
					else
					{
						num8 += (float)num7 / 2f;
					}
				}
				// Reversed plot order measures the offset from the right edge.
				num8 = (axis2.IsPlotOrderReversed ? ((float)rect.X + (float)rect.Width - num8) : ((float)rect.X + num8));
				_ = xErrorBarInternal.DisplayType;
				double num10 = categoryAxisY;
				double yValue = internalChartPoint.YValue;
				// Vertical pixel offset from the crossing value, limited to ±10 plot heights.
				// Example: Y=30, cross 0, range 0–60, height 300 gives 150.
				double num11 = (yValue - categoryAxisCrossAt) / (num2 - num) * (double)rect.Height;
				num11 = Math.Max(-rect.Height * 10, Math.Min(num11, rect.Height * 10));
				// The origin's Y is moved to the point's height only inside the X-error-bar block,
				// and the Y error bar reuses that origin.
				PointF tPointF = new PointF((float)num8, categoryAxisY);
				double val = 0.0;
				double val2 = 0.0;
				float tMinusHeight = 0f;
				float tPlusHeight = 0f;
				if (xErrorBarInternal != null)
				{
					// X error amounts: Custom per index, Percent of XValue, FixedValue as is.
					// Other types leave both at 0.
					switch (xErrorBarInternal.Type)
					{
					case ErrorBarTypeChart.Custom:
					{
						double num12 = ((xErrorBarInternal.MinusValue.Count > i) ? xErrorBarInternal.ConvertObjectToDouble(xErrorBarInternal.MinusValue[i]) : 0.0);
						val = num12;
						num12 = ((xErrorBarInternal.PlusValue.Count > i) ? xErrorBarInternal.ConvertObjectToDouble(xErrorBarInternal.PlusValue[i]) : 0.0);
						val2 = num12;
						break;
					}
					case ErrorBarTypeChart.Percent:
						val = xErrorBarInternal.Amount * internalChartPoint.XValue / 100.0;
						val2 = val;
						break;
					case ErrorBarTypeChart.FixedValue:
						val = xErrorBarInternal.Amount;
						val2 = val;
						break;
					}
					// Amounts become pixels through the X span. For plus-only bars the usable
					// width is reduced by one unit.
					double num13 = rect.Width;
					if (xErrorBarInternal.DisplayType == ErrorBarDisplayTypeChart.Plus)
					{
						num13 -= num7;
					}
					tMinusHeight = (float)(val / (num4 - num3) * num13);
					tPlusHeight = (float)(val2 / (num4 - num3) * num13);
					if (!axis.IsPlotOrderReversed)
					{
						tPointF.Y -= (float)num11;
					}
					else
					{
						tPointF.Y += (float)num11;
					}
				}
				xErrorBarInternal.AddErrorBarInfo(tPointF, tMinusHeight, tPlusHeight);
				ErrorBarRender2007 yErrorBarInternal = aSeries.YErrorBarInternal;
				val = 0.0;
				val2 = 0.0;
				tMinusHeight = 0f;
				tPlusHeight = 0f;
				if (yErrorBarInternal != null && yErrorBarInternal.DisplayType != ErrorBarDisplayTypeChart.None && !internalChartPoint.IsYValueError)
				{
					// On a linear axis the amounts are distances and scale directly. On a log axis
					// they are end positions, so each length is the scaled gap between the point
					// and that end.
					UtilChart2007.GetErrorBarAmount(axis, yErrorBarInternal, yValue, i, aSeries.PointsInternal, maxPointsCount, ref val, ref val2);
					if (!axis.IsLogarithmic)
					{
						tMinusHeight = (float)val / (float)(num2 - num) * (float)rect.Height;
						tPlusHeight = (float)val2 / (float)(num2 - num) * (float)rect.Height;
					}
					else
					{
						float num14 = (float)yValue / (float)(num2 - num) * rect.Height;
						tMinusHeight = num14 - (float)val / (float)(num2 - num) * rect.Height;
						tPlusHeight = (float)val2 / (float)(num2 - num) * rect.Height - num14;
					}
				}
				yErrorBarInternal.AddErrorBarInfo(tPointF, tMinusHeight, tPlusHeight);
				// In error-bar-only mode nothing is added to the point lists or labels.
				if (onlySetErrorBar)
				{
					continue;
				}
				if (!axis.IsPlotOrderReversed)
				{
					num10 -= num11;
				}
				else
				{
					num10 += num11;
				}
				bool flag = true;
				// In this combo a zero Y suppresses the label, and every point of the combo is
				// kept out of the line list.
				if (chart.NSeriesInternal.ComboSeriesType == ComboSeriesTypeChart.ColumnStacked_Line_Scatter_ScatterConnectedByCurvesWithDataMarker && internalChartPoint.YValue == 0.0)
				{
					flag = false;
				}
				PointF item = new PointF((float)num8, (float)num10);
				arrayList2.Add(item);
				intArrayList.Add(i);
				if (chart.NSeriesInternal.ComboSeriesType != ComboSeriesTypeChart.ColumnStacked_Line_Scatter_ScatterConnectedByCurvesWithDataMarker)
				{
					arrayList3.Add(item);
					intArrayList2.Add(i);
				}
				DataLabelsRender2007 dataLabelsInternal = internalChartPoint.DataLabelsInternal;
				int decimalCount = 0;
				// Decimal counts for the rounding used in the log-axis range tests, from
				// GetDecuple of the original double.
				if (internalChartPoint.XValueOriginal is double)
				{
					decimalCount = (axis2.IsLogarithmic ? UtilDrawing.GetDecuple((double)internalChartPoint.XValueOriginal) : 0);
				}
				int decimalCount2 = 0;
				if (internalChartPoint.YValueOriginal is double)
				{
					decimalCount2 = (axis.IsLogarithmic ? UtilDrawing.GetDecuple((double)internalChartPoint.YValueOriginal) : 0);
				}
				bool flag2 = true;
				bool flag3 = true;
				// flag2 marks X outside the axis range, with a half-unit margin for combined
				// scatter; flag3 does the same for Y.
				if (axis2.IsCombineScatter)
				{
					if ((axis2.IsLogarithmic && UtilDrawing.MathRound(axis2.GetPowerValue(internalChartPoint.XValue), decimalCount) <= UtilDrawing.MathRound(axis2.GetPowerValue(num4 + 0.5), decimalCount) && UtilDrawing.MathRound(axis2.GetPowerValue(internalChartPoint.XValue), decimalCount) >= UtilDrawing.MathRound(axis2.GetPowerValue(num3 - 0.5), decimalCount)) || (!axis2.IsLogarithmic && internalChartPoint.XValue <= num4 + 0.5 && internalChartPoint.XValue >= num3 - 0.5))
					{
						flag2 = false;
					}
				}
				else if ((axis2.IsLogarithmic && UtilDrawing.MathRound(axis2.GetPowerValue(internalChartPoint.XValue), decimalCount) <= UtilDrawing.MathRound(axis2.GetPowerValue(num4), decimalCount) && UtilDrawing.MathRound(axis2.GetPowerValue(internalChartPoint.XValue), decimalCount) >= UtilDrawing.MathRound(axis2.GetPowerValue(num3), decimalCount)) || (!axis2.IsLogarithmic && internalChartPoint.XValue <= num4 && internalChartPoint.XValue >= num3))
				{
					flag2 = false;
				}
				if ((axis.IsLogarithmic && UtilDrawing.MathRound(axis.GetPowerValue(internalChartPoint.YValue), decimalCount2) <= UtilDrawing.MathRound(axis.GetPowerValue(num2), decimalCount2) && UtilDrawing.MathRound(axis.GetPowerValue(internalChartPoint.YValue), decimalCount2) >= UtilDrawing.MathRound(axis.GetPowerValue(num), decimalCount2)) || (!axis.IsLogarithmic && internalChartPoint.YValue <= num2 && internalChartPoint.YValue >= num))
				{
					flag3 = false;
				}
				// A label request is queued when labels are shown and the point is in range or
				// ShowDLblsOverMax is set.
				if (dataLabelsInternal.IsShown && (chart.ShowDLblsOverMax || (!flag2 && !flag3)) && flag)
				{
					ArrayList arrayList4 = arrayList;
					object[] obj = new object[4]
					{
						aSeries.Index,
						i,
						item,
						null
					};
					if (num9 != 0)
					{
						obj[2] = new PointF(item.X + (float)num9, item.Y);
					}
					obj[3] = axis2;
					arrayList4.Add(obj);
				}
			}
			if (onlySetErrorBar)
			{
				return null;
			}
			// Lines are drawn before markers so markers paint on top.
			ColumnHelperChart2007.RenderLineByPointList(g, aSeries, arrayList3, intArrayList2, rect);
			RenderMarkerByPointList(g, aSeries, arrayList2, rect);
			return arrayList;
		}

		/// <summary>
		/// List index equals point index. Null entries, points with an X error or Y #N/A, and
		/// interpolated points are skipped. The plot area is enlarged by 1 px on each side so
		/// markers on the border still draw.
		/// </summary>
		internal static void RenderMarkerByPointList(AbstractGraphics g, SeriesRender2007 aSeries, IList list, Rectangle plotArea)
		{
			plotArea = new Rectangle(plotArea.X, plotArea.Y, plotArea.Width, plotArea.Height);
			plotArea.Inflate(1, 1);
			for (int i = 0; i < list.Count; i++)
			{
				object obj = list[i];
				if (obj == null)
				{
					continue;
				}
				ChartPointRender2007 internalChartPoint = aSeries.PointsInternal.getInternalChartPoint(i);
				if (internalChartPoint != null && (internalChartPoint.IsXValueError || internalChartPoint.YValueIsErrorNA || internalChartPoint.Interpolated))
				{
					continue;
				}
				PointF pointF = (PointF)obj;
				if (!(pointF.X < (float)plotArea.X) && !(pointF.Y < (float)plotArea.Y) && !(pointF.X > (float)plotArea.Right) && !(pointF.Y > (float)plotArea.Bottom))
				{
					MarkerRender2007 markerInternal = internalChartPoint.MarkerInternal;
					if (markerInternal.IsVisible)
					{
						markerInternal.Paint(pointF.X, pointF.Y);
					}
				}
			}
		}
	}
}
