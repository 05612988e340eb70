/*
 * Static helpers for 2007-style chart rendering. They draw error bars clipped to the plot
 * rectangle, work out error-bar amounts in axis units (including logarithmic axes), drop
 * time-scale category labels and their points when they fall outside a fixed axis bound, resolve
 * chart-style font colours for 2016 charts, compute the eight corners of a 3D chart's wall box,
 * and paint strike-through lines by hand under drawn text. The error-bar methods are used in
 * sequence. A caller such as the scatter helper gets amounts from GetErrorBarAmount, turns them
 * into pixel lengths and stores them with AddErrorBarInfo. RenderErrorBar later reads the stored
 * origin points and minus/plus lengths from ErrorBarInfos and paints them.
 */
using System;
using System.Collections;
using System.Drawing;
using Aspose.Cells.Charts;
using Aspose.Cells.Collections;
using Aspose.Cells.Internal;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal.Rendering;
using Aspose.Cells.Rendering.Style;

namespace Aspose.Cells.Rendering
{
	internal struct UtilChart2007
	{
		/// <summary>
		/// Each stored entry becomes a stem from its origin toward the plus and/or minus end, plus
		/// an optional perpendicular cap at each end. Nothing is drawn when the plot rectangle is
		/// empty or errorBar is null.
		/// </summary>
		internal static void RenderErrorBar(AbstractGraphics g, ErrorBarRender2007 errorBar, ChartTypeChart chartType, Rectangle plotRect)
		{
			if (UtilDrawing.IsEmptySize(plotRect))
			{
				return;
			}
			if (errorBar == null)
			{
				return;
			}
			_ = errorBar.GetAxis();
			for (int i = 0; i < errorBar.ErrorBarInfos.Count; i++)
			{
				ErrorBarInfoRender errorBarInfoRender = (ErrorBarInfoRender)errorBar.ErrorBarInfos[i];
				PointF tPointF = errorBarInfoRender.originPoint;
				float minusHeight = errorBarInfoRender.minusHeight;
				float plusHeight = errorBarInfoRender.plusHeight;
				// Entries with a NaN length or an empty origin point are skipped, and a display
				// type of None suppresses every entry.
				if (!float.IsNaN(minusHeight) && !float.IsNaN(plusHeight) && !tPointF.IsEmpty && errorBar.DisplayType != ErrorBarDisplayTypeChart.None)
				{
					int halfMarkerTTopLength = GetHalfMarkerTTopLength(errorBar);
					bool isYDirection = errorBar.YDirection;
					// When this chart-type check holds, the bar is drawn horizontally even if the
					// error bar reports YDirection.
					if (Chart2DHelperChart2007.IsDisplayAxisSameAsBar(chartType))
					{
						isYDirection = false;
					}
					float x = tPointF.X;
					float y = tPointF.Y;
					// Vertical bar: the origin must lie horizontally inside the plot or the entry
					// is skipped, and the stem's start Y is clamped into [Top, Bottom].
					if (isYDirection)
					{
						if (!(x >= (float)plotRect.Left) || !(x <= (float)plotRect.Right))
						{
							continue;
						}
						if (y < (float)plotRect.Top)
						{
							y = plotRect.Top;
						}
						if (y > (float)plotRect.Bottom)
						{
							y = plotRect.Bottom;
						}
						if (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both || errorBar.DisplayType == ErrorBarDisplayTypeChart.Plus)
						{
							float tCutX = tPointF.X;
							// Screen Y grows downward, so the plus end is above the origin.
							// Example: origin Y=100, plusHeight=30, Top=80 gives 70, which is
							// clamped to 80.
							float tCutY = tPointF.Y - plusHeight;
							if (tCutY < (float)plotRect.Top)
							{
								tCutY = plotRect.Top;
							}
							if (tCutY > (float)plotRect.Bottom)
							{
								tCutY = plotRect.Bottom;
							}
							// A zero length draws no stem, but the cap test below still runs.
							if (plusHeight != 0f)
							{
								((LineRender2007)errorBar.BorderInternal).Paint(x, y, tCutX, tCutY);
							}
							// The cap uses the unclamped end, so a bar cut off by the plot edge
							// gets no cap. The cap spans 2 × halfMarkerTTopLength centred on the
							// stem.
							if (errorBar.ShowMarkerTTop && tPointF.Y - plusHeight >= (float)plotRect.Top && tPointF.Y - plusHeight <= (float)plotRect.Bottom)
							{
								((LineRender2007)errorBar.BorderInternal).Paint(tPointF.X - (float)halfMarkerTTopLength, tPointF.Y - plusHeight, tPointF.X + (float)halfMarkerTTopLength, tPointF.Y - plusHeight);
							}
						}
						if (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both || errorBar.DisplayType == ErrorBarDisplayTypeChart.Minus)
						{
							float tCutX2 = tPointF.X;
							// The minus end lies below the origin and is clamped the same way.
							float tCutY2 = tPointF.Y + minusHeight;
							if (tCutY2 < (float)plotRect.Top)
							{
								tCutY2 = plotRect.Top;
							}
							if (tCutY2 > (float)plotRect.Bottom)
							{
								tCutY2 = plotRect.Bottom;
							}
							if (minusHeight != 0f)
							{
								((LineRender2007)errorBar.BorderInternal).Paint(x, y, tCutX2, tCutY2);
							}
							if (errorBar.ShowMarkerTTop && tPointF.Y + minusHeight >= (float)plotRect.Top && tPointF.Y + minusHeight <= (float)plotRect.Bottom)
							{
								((LineRender2007)errorBar.BorderInternal).Paint(tPointF.X - (float)halfMarkerTTopLength, tPointF.Y + minusHeight, tPointF.X + (float)halfMarkerTTopLength, tPointF.Y + minusHeight);
							}
						}
						// The vertical case is finished here, so the horizontal code below is
						// skipped.
						continue;
					}
					// Horizontal bar: X is clamped into [Left, Right], and an origin outside the
					// plot vertically is skipped.
					if (x < (float)plotRect.Left)
					{
						x = plotRect.Left;
					}
					if (x > (float)plotRect.Right)
					{
						x = plotRect.Right;
					}
					if (!(y >= (float)plotRect.Top) || !(y <= (float)plotRect.Bottom))
					{
						continue;
					}
					if (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both || errorBar.DisplayType == ErrorBarDisplayTypeChart.Plus)
					{
						// The plus end lies to the right of the origin. The minus end (below) lies
						// to the left; both are clamped to the plot's horizontal range.
						float tCutX3 = tPointF.X + plusHeight;
						float tCutY3 = tPointF.Y;
						if (tCutX3 < (float)plotRect.Left)
						{
							tCutX3 = plotRect.Left;
						}
						if (tCutX3 > (float)plotRect.Right)
						{
							tCutX3 = plotRect.Right;
						}
						if (plusHeight != 0f)
						{
							((LineRender2007)errorBar.BorderInternal).Paint(x, y, tCutX3, tCutY3);
						}
						// Horizontal bars get vertical caps, again only when the unclamped end is
						// inside the plot.
						if (errorBar.ShowMarkerTTop && tPointF.X + plusHeight >= (float)plotRect.Left && tPointF.X + plusHeight <= (float)plotRect.Right)
						{
							((LineRender2007)errorBar.BorderInternal).Paint(tPointF.X + plusHeight, tPointF.Y - (float)halfMarkerTTopLength, tPointF.X + plusHeight, tPointF.Y + (float)halfMarkerTTopLength);
						}
					}
					if (errorBar.DisplayType == ErrorBarDisplayTypeChart.Both || errorBar.DisplayType == ErrorBarDisplayTypeChart.Minus)
					{
						float tCutX4 = tPointF.X - minusHeight;
						float tCutY4 = tPointF.Y;
						if (tCutX4 < (float)plotRect.Left)
						{
							tCutX4 = plotRect.Left;
						}
						if (tCutX4 > (float)plotRect.Right)
						{
							tCutX4 = plotRect.Right;
						}
						if (minusHeight != 0f)
						{
							((LineRender2007)errorBar.BorderInternal).Paint(x, y, tCutX4, tCutY4);
						}
						if (errorBar.ShowMarkerTTop && tPointF.X - minusHeight >= (float)plotRect.Left && tPointF.X - minusHeight <= (float)plotRect.Right)
						{
							((LineRender2007)errorBar.BorderInternal).Paint(tPointF.X - minusHeight, tPointF.Y - (float)halfMarkerTTopLength, tPointF.X - minusHeight, tPointF.Y + (float)halfMarkerTTopLength);
						}
					}
				}
			}
		}

		/// <summary>
		/// On a linear axis the outputs are distances in value units: Custom takes the j-th
		/// MinusValue/PlusValue entry (0 when the list is shorter), StError is symmetric, Percent
		/// is Amount% of val (Amount 10, val 50 gives 5), and FixedValue is Amount. Any other type
		/// leaves both refs unchanged.
		/// </summary>
		internal static void GetErrorBarAmount(AxisRender2007 axis, ErrorBarRender2007 errorBar, double val, int j, ChartPointCollectionRender2007 points, int maxPointsCount, ref double minusAmount, ref double plusAmount)
		{
			if (!axis.IsLogarithmic)
			{
				switch (errorBar.Type)
				{
				case ErrorBarTypeChart.Custom:
				{
					minusAmount = ((errorBar.MinusValue.Count > j) ? errorBar.ConvertObjectToDouble(errorBar.MinusValue[j]) : 0.0);
					plusAmount = ((errorBar.PlusValue.Count > j) ? errorBar.ConvertObjectToDouble(errorBar.PlusValue[j]) : 0.0);
					break;
				}
				case ErrorBarTypeChart.StError:
					minusAmount = errorBar.GetStdErrorAmount(points, maxPointsCount);
					plusAmount = minusAmount;
					break;
				case ErrorBarTypeChart.Percent:
					minusAmount = errorBar.Amount * val / 100.0;
					plusAmount = minusAmount;
					break;
				case ErrorBarTypeChart.FixedValue:
					minusAmount = errorBar.Amount;
					plusAmount = minusAmount;
					break;
				default:
					break;
				}
				return;
			}
			// On a logarithmic axis, val is passed through GetPowerValueAnyCase, the offset is
			// applied there, and each end is mapped back with GetLogValueAnyCase. The outputs are
			// then end positions on the axis, not distances, and callers must subtract
			// accordingly.
			double num = axis.GetPowerValueAnyCase(val);
			switch (errorBar.Type)
			{
			case ErrorBarTypeChart.FixedValue:
				minusAmount = axis.GetLogValueAnyCase(num - errorBar.Amount);
				plusAmount = axis.GetLogValueAnyCase(num + errorBar.Amount);
				break;
			case ErrorBarTypeChart.Percent:
			{
				double num4 = errorBar.Amount * num / 100.0;
				minusAmount = axis.GetLogValueAnyCase(num - num4);
				plusAmount = axis.GetLogValueAnyCase(num + num4);
				break;
			}
			case ErrorBarTypeChart.Custom:
			{
				double num3 = ((errorBar.MinusValue.Count > j) ? errorBar.ConvertObjectToDouble(errorBar.MinusValue[j]) : 0.0);
				minusAmount = axis.GetLogValueAnyCase(num - num3);
				num3 = ((errorBar.PlusValue.Count > j) ? errorBar.ConvertObjectToDouble(errorBar.PlusValue[j]) : 0.0);
				plusAmount = axis.GetLogValueAnyCase(num + num3);
				break;
			}
			case ErrorBarTypeChart.StError:
			{
				double num2 = errorBar.GetStdErrorAmount(points, maxPointsCount);
				minusAmount = axis.GetLogValueAnyCase(num - num2);
				plusAmount = axis.GetLogValueAnyCase(num + num2);
				break;
			}
			}
			// An infinite result collapses that end onto val, giving zero length on that side.
			if (double.IsInfinity(minusAmount))
			{
				minusAmount = val;
			}
			if (double.IsInfinity(plusAmount))
			{
				plusAmount = val;
			}
		}

		/// <summary>
		/// Cap half-length from line width: width ≤ 2 gives 3, width ≤ 4 gives truncated width+1
		/// (3.5 gives 4), and larger widths give the truncated width (6.7 gives 6).
		/// </summary>
		private static int GetHalfMarkerTTopLength(ErrorBarRender2007 errorBar)
		{
			if (errorBar.BorderInternal.Width <= 2.0)
			{
				return 3;
			}
			if (errorBar.BorderInternal.Width <= 4.0)
			{
				return (int)(errorBar.BorderInternal.Width + 1.0);
			}
			return (int)errorBar.BorderInternal.Width;
		}

		/// <summary>
		/// Runs only for a time-scale axis that passes IsTimeCategoryType, has at least one fixed
		/// bound, and has non-empty labels and series. Each label outside a fixed bound is removed
		/// together with the point at the same index in each series.
		/// </summary>
		internal static void RemoveExcrescentSeriesPoints(AxisRender2007 axis, ArrayList categoryLabels, SeriesCollectionRender2007 series)
		{
			if (axis.CategoryType != CategoryTypeChart.TimeScale)
			{
				return;
			}
			if (categoryLabels.Count <= 0)
			{
				return;
			}
			if (series.Count <= 0)
			{
				return;
			}
			if (axis.IsAutoMaximum && axis.IsAutoMinimum)
			{
				return;
			}
			if (!Chart2DHelperChart2007.IsTimeCategoryType(axis))
			{
				return;
			}
			for (int i = 0; i < categoryLabels.Count; i++)
			{
				Chart2DHelperChart2007.ConvertObjectToInt(((CategoryLabelRender2007)categoryLabels[i]).LabelValue, axis.Chart.IsDate1904, out var x);
				// The maximum test allows a 30-unit margin. With MaxValue 1000, a label value of
				// 1025 is kept and 1031 is removed.
				if (!axis.IsAutoMaximum && (double)x - 30.0 > axis.MaxValue)
				{
					RemovePoint(series, i);
					categoryLabels.RemoveAt(i);
					// Stepping back makes the loop revisit the index that the next label has
					// shifted into.
					i--;
				}
				if (!axis.IsAutoMinimum && (double)x < axis.MinValue)
				{
					RemovePoint(series, i);
					categoryLabels.RemoveAt(i);
					i--;
				}
			}
		}

		[JavaThrows(true)]
		private static void RemovePoint(SeriesCollectionRender2007 series, int index)
		{
			for (int i = 0; i < series.Count; i++)
			{
				SeriesRender2007 internalSeries = series.GetInternalSeries(i);
				if (!internalSeries.IsXValueSeries)
				{
					ChartPointCollectionRender2007 pointsInternal = internalSeries.PointsInternal;
					if (pointsInternal.Count - 1 > index)
					{
						pointsInternal.RemoveAt(index);
					}
				}
			}
		}

		/// <summary>
		/// Applies only to 2016 charts. The frame's parent type selects the chart-style entry, and
		/// that entry's font reference colour is resolved against the workbook and chart. Returns
		/// Color.Empty when the entry has no drawing style or the parent type is not listed.
		/// </summary>
		internal static Color GetChartStyleFontColor(ChartRender2007 chart, ChartFrameRender2007 chartFrame)
		{
			if (chart.Is2016Chart)
			{
				Chart sourceChart = chart.SourceChart;
				Workbook workbook = chart.SourceChart.Worksheet.Workbook;
				switch (chartFrame.AreaParentType)
				{
				case AreaParentTypeChart.ChartTitle:
				{
					Aspose.Cells.Drawing.DrawingShapeStyle internalDrawingShapeStyle8 = chart.SourceChart.ChartStyle.Title.GetInternalDrawingShapeStyle();
					if (internalDrawingShapeStyle8 == null)
					{
						return Color.Empty;
					}
					return internalDrawingShapeStyle8.FontRef.InternalColor.GetDisplayColor(workbook, sourceChart);
				}
				case AreaParentTypeChart.AxisTitle:
				{
					Aspose.Cells.Drawing.DrawingShapeStyle internalDrawingShapeStyle6 = chart.SourceChart.ChartStyle.AxisTitle.GetInternalDrawingShapeStyle();
					if (internalDrawingShapeStyle6 == null)
					{
						return Color.Empty;
					}
					return internalDrawingShapeStyle6.FontRef.InternalColor.GetDisplayColor(workbook, sourceChart);
				}
				case AreaParentTypeChart.DataLabel:
				{
					Aspose.Cells.Drawing.DrawingShapeStyle internalDrawingShapeStyle7 = chart.SourceChart.ChartStyle.DataLabel.GetInternalDrawingShapeStyle();
					if (internalDrawingShapeStyle7 == null)
					{
						return Color.Empty;
					}
					return internalDrawingShapeStyle7.FontRef.InternalColor.GetDisplayColor(workbook, sourceChart);
				}
				case AreaParentTypeChart.Legend:
				{
					Aspose.Cells.Drawing.DrawingShapeStyle internalDrawingShapeStyle2 = chart.SourceChart.ChartStyle.Legend.GetInternalDrawingShapeStyle();
					if (internalDrawingShapeStyle2 == null)
					{
						return Color.Empty;
					}
					return internalDrawingShapeStyle2.FontRef.InternalColor.GetDisplayColor(workbook, sourceChart);
				}
				case AreaParentTypeChart.DataTable:
				{
					Aspose.Cells.Drawing.DrawingShapeStyle internalDrawingShapeStyle5 = chart.SourceChart.ChartStyle.DataTable.GetInternalDrawingShapeStyle();
					if (internalDrawingShapeStyle5 == null)
					{
						return Color.Empty;
					}
					return internalDrawingShapeStyle5.FontRef.InternalColor.GetDisplayColor(workbook, sourceChart);
				}
				case AreaParentTypeChart.TrendlineDataLabel:
				{
					Aspose.Cells.Drawing.DrawingShapeStyle internalDrawingShapeStyle = chart.SourceChart.ChartStyle.TrendlineLabel.GetInternalDrawingShapeStyle();
					if (internalDrawingShapeStyle == null)
					{
						return Color.Empty;
					}
					return internalDrawingShapeStyle.FontRef.InternalColor.GetDisplayColor(workbook, sourceChart);
				}
				}
			}
			return Color.Empty;
		}

		/// <summary>
		/// Same colour resolution for a style the caller has already picked; a null style gives
		/// Color.Empty.
		/// </summary>
		internal static Color GetChartStyleFontColor(ChartRender2007 chart, Aspose.Cells.Drawing.DrawingShapeStyle style)
		{
			if (style == null)
			{
				return Color.Empty;
			}
			Chart sourceChart = chart.SourceChart;
			Workbook workbook = chart.SourceChart.Worksheet.Workbook;
			return style.FontRef.InternalColor.GetDisplayColor(workbook, sourceChart);
		}

		/// <summary>
		/// Corners 0–3 form the bottom face and 4–7 repeat it raised by the wall height. Depth is
		/// projected sideways by sin(Rotation mod 180) and upward by sin(Elevation). Example: depth
		/// 100 and rotation 30 give a sideways offset of 50.
		/// </summary>
		internal static PointF[] Get8PiontsOf3DChart(ChartRender2007 chart)
		{
			float num = chart.WallsInternal.Depth * (float)Math.Sin(chart.Rotation % 180 * Math.PI / 180.0);
			float num2 = chart.WallsInternal.Depth * (float)Math.Sin(chart.Elevation * Math.PI / 180.0);
			PointF[] array = new PointF[8];
			UtilDrawing.InitPointFArray(array);
			float xCenter = chart.WallsInternal.xCenter;
			float y = chart.WallsInternal.Y;
			PointF pointF = new PointF(xCenter, y);
			// Below 180° the back corners shift right, otherwise left. In both branches the whole
			// footprint of width Width+num stays centred on xCenter.
			if (chart.Rotation < 180)
			{
				array[0].X = pointF.X - (chart.WallsInternal.Width + num) / 2f;
				array[1].X = array[0].X + chart.WallsInternal.Width;
				array[2].X = array[1].X + num;
				array[3].X = array[0].X + num;
			}
			else
			{
				array[0].X = pointF.X - (chart.WallsInternal.Width - num) / 2f;
				array[1].X = array[0].X + chart.WallsInternal.Width;
				array[2].X = array[1].X - num;
				array[3].X = array[0].X - num;
			}
			// The depth offset is split evenly, so front and back faces sit num2/2 below and above
			// the wall Y.
			array[0].Y = pointF.Y + num2 / 2f;
			array[1].Y = array[0].Y;
			array[2].Y = array[1].Y - num2;
			array[3].Y = array[2].Y;
			array[4].X = array[0].X;
			array[5].X = array[1].X;
			array[6].X = array[2].X;
			array[7].X = array[3].X;
			array[4].Y = array[0].Y - (float)chart.WallsInternal.Height;
			array[5].Y = array[1].Y - (float)chart.WallsInternal.Height;
			array[6].Y = array[2].Y - (float)chart.WallsInternal.Height;
			array[7].Y = array[3].Y - (float)chart.WallsInternal.Height;
			return array;
		}

		/// <summary>
		/// The text is drawn with a copy of the font whose style has the Strikeout value
		/// subtracted, so only the lines drawn here cross it. The text is measured with the
		/// original font to place those lines.
		/// </summary>
		internal static void DrawStrikeThroughString(AbstractGraphics g, string text, Font font, Brush brush, RectangleF textRect, StringFormat sf, FontEffectChart fontEffect, bool _isCallByPdf)
		{
			FontStyle fontStyle = font.Style;
			fontStyle -= (int)FontStyle.Strikeout;
			Font font2 = new Font(font.FontFamily, font.Size, fontStyle, font.Unit, font.GdiCharSet);
			g.DrawString(text, font2, brush, textRect.Location, sf);
			font2.Dispose();
			SizeF sizeF = UtilDrawing.MeasureString(g, false, text, font);
			// Line thickness is one twentieth of the text height, so a height of 20 gives 1. The
			// line sits at 0.48 of the height, or 0.72 when drawing for PDF.
			float tLineWidth = sizeF.Height / 20f;
			float tX1 = textRect.X;
			float num = 0.48f;
			if (_isCallByPdf)
			{
				num = 0.72f;
			}
			float tY = textRect.Y + sizeF.Height * num;
			if (sf != null)
			{
				// The line start and height follow the StringFormat alignment, because the text
				// was measured rather than laid out in the rectangle.
				if (sf.Alignment == StringAlignment.Center)
				{
					tX1 += (textRect.Width - sizeF.Width) / 2f;
				}
				else if (sf.Alignment == StringAlignment.Far)
				{
					tX1 += textRect.Width - sizeF.Width;
				}
				if (sf.LineAlignment == StringAlignment.Center)
				{
					tY += (textRect.Height - sizeF.Height) / 2f;
				}
				else if (sf.LineAlignment == StringAlignment.Far)
				{
					tY += textRect.Height - sizeF.Height;
				}
				else if (sf.LineAlignment == StringAlignment.Near)
				{
					// For near-aligned, non-blank text above 11.9 points (10.9 for PDF), the line
					// moves up by height × factor × 0.35. Height 20 with factor 0.48 moves it 3.36
					// up.
					float num2 = 11.9f;
					if (_isCallByPdf)
					{
						num2 = 10.9f;
					}
					if ((double)font.Size > (double)num2 && !string.IsNullOrEmpty(text.Trim()))
					{
						tY -= sizeF.Height * (num * 0.35f);
					}
				}
			}
			GarmenixPen strikePen = new GarmenixPen(brush, tLineWidth);
			if (fontEffect.IsDoubleStrikethrough)
			{
				if (_isCallByPdf)
				{
					g.DrawLine(strikePen, tX1, tY, tX1 + sizeF.Width, tY);
					g.DrawLine(strikePen, tX1, tY + 2f * tLineWidth, tX1 + sizeF.Width, tY + 2f * tLineWidth);
				}
				else
				{
					g.DrawLine(strikePen, tX1, tY, tX1 + sizeF.Width, tY);
					g.DrawLine(strikePen, tX1, tY + 3f * tLineWidth, tX1 + sizeF.Width, tY + 3f * tLineWidth);
				}
			}
			else if (fontEffect.IsStrikethrough)
			{
				g.DrawLine(strikePen, tX1, tY + tLineWidth, tX1 + sizeF.Width, tY + tLineWidth);
			}
			strikePen.Dispose();
		}
	}
}
