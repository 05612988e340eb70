/*
 * Fits and draws 3D pie charts for the 2003-style renderer. AdjustRect and FixPlotAreaFor3dPie
 * reshape the plot rectangle to the tilted pie's proportions and write the side depth into
 * chart.SliceRelativeHeight, which each PieChart3DChart2003 built here reads. Render gathers
 * colors, absolute values and label texts from the first series, lets AdjustPlotByDataLabels
 * shrink the plot area for its labels, then draws the frame, the pie and the texts. Label fitting
 * runs in two passes: CaculateDataLabels stores each label rectangle in DataLabels.TempRect, and
 * CalculateOffset reads those back to measure the overhang.
 */
using System;
using System.Collections;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
	internal struct Pie3DHelperChart2003
	{
		/// <summary>
		/// 计算饼图的绘图区
		/// </summary>
		internal static void AdjustRect(ChartRender2003 chart, ref Rectangle rect)
		{
			if (rect.Width > 0 && rect.Height > 0)
			{
				if (chart.Type == ChartTypeChart.Pie3D
					|| chart.Type == ChartTypeChart.Pie3DExploded)
				{
					// Only non-empty rectangles of 3D pies change. The margin grows with the
					// smaller chart side: size 300 gives 6 + (300 - 70) * 14 / 230 = 20. With an
					// automatic plot size, the margin comes off every side here, and
					// FixPlotAreaFor3dPie may take it off again.
					int size = chart.Width;
					if (chart.Height < size)
						size = chart.Height;
					int offset = 6;
					offset += UtilDrawing.ToCeilingInt((size - 70) * 14f / 230f);
					if (chart.PlotAreaInternal.IsSizeAuto)
					{
						rect.X += offset;
						rect.Y += offset;
						rect.Width  -= 2 * offset;
						rect.Height -= 2 * offset;
					}
					FixPlotAreaFor3dPie(ref rect, chart, offset);

				}

			}
		}

		internal static void FixPlotAreaFor3dPie(ref Rectangle rect, ChartRender2003 chart, int offset)
		{
			// The rectangle must satisfy height = width * (sin(elevation) + pieRaidus *
			// HeightPercent / 100 * cos(elevation)). With elevation 30 and HeightPercent 100 that
			// factor is about 0.626, so a 400-wide area needs about 250 of height. If that fits,
			// the rectangle shrinks by offset and its height is cut and centred vertically.
			// Otherwise the width is cut to height / factor and centred horizontally, without the
			// offset.
			double pieRaidus = 0.1428571492433548 / Math.Cos(10 * Math.PI / 180);
			double angle = chart.Elevation * Math.PI / 180;
			double height = rect.Width * (Math.Sin(angle) + pieRaidus * chart.HeightPercent / 100 * Math.Cos(angle));
			double width = rect.Height / (Math.Sin(angle) + pieRaidus * chart.HeightPercent / 100 * Math.Cos(angle));

			if (height <= rect.Height)
			{
				rect.X += offset;
				rect.Y += offset;
				rect.Width -= 2 * offset;
				rect.Height -= 2 * offset;
				height = rect.Width * (Math.Sin(angle) + pieRaidus * chart.HeightPercent / 100 * Math.Cos(angle));
				rect.Y = UtilDrawing.ToGeneralInt(rect.Y + (rect.Height / 2.0f) - height / 2);
				rect.Height = UtilDrawing.ToGeneralInt(height);
			}
			else
			{
				rect.X = UtilDrawing.ToGeneralInt(rect.X + (rect.Width / 2.0f) - width / 2);
				rect.Width = UtilDrawing.ToGeneralInt(width);
			}

			// Uses the final rectangle, so in the example above SliceRelativeHeight is about 400 *
			// 0.126 / 250 ≈ 0.2.
			double depth = rect.Width * pieRaidus * chart.HeightPercent / 100 * Math.Cos(angle);
			double pieHeight = depth / rect.Height;
			chart.SliceRelativeHeight = (float)pieHeight;
		}

		internal static void Render(AbstractGraphics g, ChartRender2003 chart)
		{
			// Only the first series in display order is drawn. The point fills come from the
			// palette by point index when colors vary, and from the series fill otherwise.
			SeriesRender2003 category = (SeriesRender2003)chart.NSeriesInternal.GetSeriesByOrder()[0];
			ChartPointCollectionRender2003 points = category.PointsInternal;
			System.Drawing.Color[] colors = new System.Drawing.Color[points.Count];
			for (int i = 0; i < points.Count; i++)
			{
				ChartPointRender2003 point = points.getInternalChartPoint(i);
				if (category.IsColorVaried)
				{
					point.AreaInternal.SetAutomaticForegroundColor(
						chart.Palette(category.UseExcel4Palette).GetColor(i));
				}
				else
				{
					point.AreaInternal.SetAutomaticForegroundColor(category.AreaInternal.ForegroundColor);
				}
				colors[i] = point.AreaInternal.ForegroundColor;
			}

			// Slices use absolute Y values, so negative values draw like positive ones. A zero
			// total gives every label 0 percent.
			double[] values = new double[points.Count];
			for (int i = 0; i < points.Count; i++)
			{
				ChartPointRender2003 point = points.getInternalChartPoint(i);
				values[i] = Math.Abs(point.YValue);
			}
			string[] texts = new string[points.Count];
			double total = 0;
			for (int i = 0; i < points.Count; i++)
				total += Math.Abs(points[i].YValue);
			for (int i = 0; i < points.Count; i++)
			{
				ChartPointRender2003 point = points.getInternalChartPoint(i);
				double value = point.YValue;
				double percent = (total == 0) ? 0 : (Math.Abs(value) / total);
				texts[i] = GetDataLabels(category, i, percent);
			}

			Rectangle rect = chart.PlotAreaInternal.DefaultRect;
			if (chart.Type == ChartTypeChart.Pie3DExploded)
			{
				rect.Y += 5;
				rect.Height -= 10;
			}
			// This can rewrite SliceRelativeHeight, so the pie below must be built after it. The
			// frame is drawn first so the pie paints over it.
			rect = AdjustPlotByDataLabels(g, category, rect, values, colors, texts);

			chart.PlotAreaInternal.DefaultRect = new System.Drawing.Rectangle(
				rect.X, rect.Y, rect.Width, rect.Height);
			ChartFrameHelperChart2003.Render(g, chart.PlotAreaInternal);
			PieChart3DChart2003 pieChart = new PieChart3DChart2003((float)rect.X, (float)rect.Y,
				(float)rect.Width, (float)rect.Height, values, colors, chart.SliceRelativeHeight, texts, points);
			pieChart.Init(category);
			pieChart.Draw(g);
			pieChart.PlaceTexts(g, category);
		}

		/// <summary>
		/// Joins the enabled parts in the order series name, category, value, percentage. A
		/// separator is added only after non-empty text. When percentages are shown, category and
		/// value use an empty format, and Format (or "0%" if empty) applies only to the percentage.
		/// With LinkedSource, category and value use their source formats and culture flags
		/// instead.
		/// </summary>
		private static string GetDataLabels(SeriesRender2003 aSeries, int chartPointIndex, double percent)
		{
			ChartRender2003 chart = aSeries.Chart;
			ChartPointRender2003 chartPoint = aSeries.PointsInternal.getInternalChartPoint(chartPointIndex);
			ArrayList categoryLabelsList = chart.NSeriesInternal.CategoryLabelsInternal;
			AxisRender2003 categoryAxis = chart.CategoryAxisInternal;
			DataLabelsRender2003 dataLabels = chartPoint.DataLabelsInternal;
			bool isCulture = dataLabels.IsCulture;
			bool linkedSource = dataLabels.LinkedSource;
			string format = dataLabels.IsPercentageShown ? "" : dataLabels.Format;
			string valueFormat = dataLabels.Format == "" ? "0%" : dataLabels.Format;

			string seriesName = aSeries.Name;
			string scaleStr = (chartPointIndex < categoryAxis.Scales.Count) ?
				 (DataLabelsHelperChart2003.FormatScale(chart.FormatRelInfo, categoryAxis.Scales[chartPointIndex], format, isCulture, chart.IsDate1904)) : "";

			if (linkedSource)
			{
				string sourceFormat = (chartPointIndex >= 0 && chartPointIndex < categoryLabelsList.Count) ?
					((CategoryLabelRender2003)categoryLabelsList[chartPointIndex]).SourceFormat : "";
				bool cellValueIsCulture = (chartPointIndex >= 0 && chartPointIndex < categoryLabelsList.Count) ?
					((CategoryLabelRender2003)categoryLabelsList[chartPointIndex]).IsCulture : false;
				scaleStr = (chartPointIndex >= 0 && chartPointIndex < categoryAxis.Scales.Count) ? (DataLabelsHelperChart2003.FormatScale(chart.FormatRelInfo, categoryAxis.Scales[chartPointIndex], sourceFormat, cellValueIsCulture, chart.IsDate1904)) : "";
			}
			string valueStr = DataLabelsHelperChart2003.FormatScale(chart.FormatRelInfo, chartPoint.YValue, format, isCulture, chart.IsDate1904);
			if (linkedSource)
			{
				valueStr = DataLabelsHelperChart2003.FormatScale(chart.FormatRelInfo, chartPoint.YValue, chartPoint.YFormat, chartPoint.YValueIsCulture, chart.IsDate1904);
			}
			string percentStr = DataLabelsHelperChart2003.FormatScale(chart.FormatRelInfo, percent, valueFormat, isCulture, chart.IsDate1904);
			string separator = dataLabels.SeparatorValue;
			Font font = dataLabels.ChartFrameInternal.Font;
			int rotation = dataLabels.Rotation;
			TextAlignmentTypeChart horiAlign = dataLabels.TextHorizontalAlignment;
			TextAlignmentTypeChart vertAlign = dataLabels.TextVerticalAlignment;

			string text = "";
			if (dataLabels.IsSeriesNameShown)
				text += seriesName;

			if (dataLabels.IsCategoryNameShown)
			{
				if (text != "")
					text += separator;
				text += scaleStr;
			}

			if (dataLabels.IsValueShown)
			{
				if (text != "")
					text += separator;
				text += valueStr;
			}

			if (dataLabels.IsPercentageShown)
			{
				if (text != "")
					text += separator;
				text += percentStr;
			}

			return text;
		}

		internal static Rectangle AdjustPlotByDataLabels(AbstractGraphics graphics,
			SeriesRender2003 aSeries, Rectangle plotArea, double[] values,
			System.Drawing.Color[] colors, string[] texts)
		{
			ChartRender2003 chart = aSeries.Chart;
			ChartPointCollectionRender2003 points = aSeries.PointsInternal;

			PieChart3DChart2003 pieChart = new PieChart3DChart2003((float)plotArea.X, (float)plotArea.Y,
					(float)plotArea.Width, (float)plotArea.Height, values, colors,
					chart.SliceRelativeHeight, texts, points);
			pieChart.Init(aSeries);
			Rectangle adjustRect = new Rectangle();
			adjustRect = plotArea;
			// Must run before CalculateOffset, which reads the TempRect values stored here.
			ArrayList positions = CaculateDataLabels(graphics, pieChart);

			// The area shrinks only with automatic X placement. The largest overhang on each axis,
			// capped at 30%, is removed from both sides: a 150 overhang on a 400-wide area is
			// capped at 120, leaving X + 120 and width 160. FixPlotAreaFor3dPie with zero offset
			// then refits the shape and updates SliceRelativeHeight.
			if (aSeries.Chart.PlotAreaInternal.IsXAuto)
			{
				SizeF size = CalculateOffset(plotArea, aSeries);
				if (size.Width > plotArea.Width * 0.3f)
				{
					size.Width = plotArea.Width * 0.3f;
				}
				if (size.Height > plotArea.Height * 0.3f)
				{
					size.Height = plotArea.Height * 0.3f;
				}
				adjustRect.X = plotArea.X + (int)size.Width;
				adjustRect.Width = plotArea.Width - 2 * (int)size.Width;
				adjustRect.Y = plotArea.Y + (int)size.Height;
				adjustRect.Height = plotArea.Height - 2 * (int)size.Height;
				FixPlotAreaFor3dPie(ref adjustRect, chart, 0);
			}
			return adjustRect;
		}

		/// <summary>
		/// Label width is limited to 17.5% of the chart width for bordered labels and 20%
		/// otherwise. Slices that are null or have empty text are skipped and keep their previous
		/// TempRect.
		/// </summary>
		private static ArrayList CaculateDataLabels(AbstractGraphics graphics, PieChart3DChart2003 pieChart)
		{
			StringFormat strFormat = new StringFormat();
			strFormat.Alignment = StringAlignment.Center;
			strFormat.LineAlignment = StringAlignment.Center;
			ChartRender2003 chart = pieChart.ChartPoints.Chart;
			double total = 0;

			foreach (double d in pieChart.Values)
				total += d;
			ArrayList posizions = new ArrayList();

			foreach (PieSliceChart2003 pieSlice in pieChart.Slices)
			{
				if (pieSlice == null || pieSlice.Text.Length < 1)
					continue;

				ChartPointRender2003 chartPoint = pieSlice.ChartPoint;
				SeriesRender2003 aSeries = chartPoint.ChartPoints.ASeries;
				DataLabelsRender2003 dataLabels = chartPoint.DataLabelsInternal;
				double percent;
				if (total == 0)
				{
					percent = 0d;
				}
				else
				{
					percent = Math.Abs(chartPoint.YValue) / total;
				}
				float maxwidth;
				if (chart.PlotAreaInternal.IsXAuto)
				{
					if (dataLabels.ChartFrameInternal.BorderInternal.IsVisible)
					{
						maxwidth = chart.Width * 0.175f;
					}
					else
					{
						maxwidth = chart.Width * 0.2f;
					}
				}
				else
				{
					if (dataLabels.ChartFrameInternal.BorderInternal.IsVisible)
					{
						maxwidth = chart.Width * 0.175f;
					}
					else
					{
						maxwidth = chart.Width * 0.2f;
					}

				}

				float maxheight = chart.Height;
				SizeF size = PieHelperChart2003.GetDataLabelsSize(graphics,
					chart.NSeriesInternal, aSeries.Index, chartPoint.Index, percent, maxwidth, maxheight, 0);

				RectangleF layout = RectangleF.Empty;
				float rotation;
				PointF pos;

				// Rotation is in degrees. Center centres the label on GetTextPosition(0.25).
				// InsideEnd pulls the label back by width * cos on the right half (below 90 or
				// above 270), and by height * sin between 0 and 180.
				switch (dataLabels.LabelPosition)
				{
					case LabelPositionTypeChart.Center:
						pos = pieSlice.GetTextPosition(0.25f, out rotation);
						pos.X -= size.Width / 2f;
						pos.Y -= size.Height / 2f;
						break;
					case LabelPositionTypeChart.InsideEnd:
						pos = pieSlice.GetTextPosition(0.5f, out rotation);
						double r = rotation * Math.PI / 180;
						if (rotation > 270 || rotation < 90)
						{
							pos.X = pos.X - (float)(size.Width * Math.Cos(r));
						}
						if (rotation > 0 && rotation < 180)
						{
							pos.Y = pos.Y - (float)(size.Height * Math.Sin(r));
						}
						break;
					// Horizontally, the label slides from left-aligned to right-aligned between
					// 67.5 and 112.5, and back between 247.5 and 292.5; for example, 90 shifts it
					// by width / 2. Vertically, rotations 0 to 180 drop it by the slice height,
					// 225 to 315 lift it by its full height, and the ranges between blend. For
					// example, 200 lifts it by 65 / 90 of its height.
					default:
						pos = pieSlice.GetTextPosition(0.5f, out rotation);
						if (rotation > 67.5 && rotation < 112.5)
						{
							pos.X = (float)(pos.X - (rotation - 67.5) * size.Width / 45);
						}
						else if (rotation >= 112.5 && rotation <= 247.5)
						{
							pos.X = pos.X - size.Width;
						}
						else if (rotation > 247.5 && rotation < 292.5)
						{
							pos.X = (float)(pos.X - size.Width + (rotation - 247.5) * size.Width / 45);
						}
						if (rotation >= 0 && rotation <= 180)
						{
							pos.Y = pos.Y + pieSlice.SliceHeight;
						}
						else if (rotation < 225 && rotation > 180)
						{
							pos.Y = (float)(pos.Y - (rotation - 135) * size.Height / 90);
						}
						else if (rotation >= 225 && rotation <= 315)
						{
							pos.Y = pos.Y - size.Height;
						}
						else if (rotation > 315 && rotation <= 360)
						{
							pos.Y = (float)(pos.Y - size.Height + (rotation - 315) * size.Height / 90);
						}
						break;
				}
				layout = new RectangleF(pos, size);
				dataLabels.TempRect = new RectangleF(layout.X, layout.Y, layout.Width, layout.Height);
				posizions.Add(layout);
			}
			strFormat.Dispose();
			return posizions;
		}

		/// <summary>
		/// Counts only Center, OutsideEnd and Custom labels and returns the largest overhang per
		/// axis, or zero if none overhang.
		/// </summary>
		private static SizeF CalculateOffset(RectangleF plotArea, SeriesRender2003 aSeries)
		{
			SizeF offset = new SizeF(0, 0);
			for (int i = 0; i < aSeries.PointsInternal.Count; i++)
			{
				ChartPointRender2003 point = aSeries.PointsInternal.getInternalChartPoint(i);
				DataLabelsRender2003 dl = point.DataLabelsInternal;
				if (dl.LabelPosition == LabelPositionTypeChart.Center
					|| dl.LabelPosition == LabelPositionTypeChart.OutsideEnd
					|| dl.LabelPosition == LabelPositionTypeChart.Custom)
					GetOverstep(plotArea, dl.TempRect, ref offset);
			}
			return offset;
		}

		private static SizeF CalculateOffset(Rectangle plotArea, SeriesRender2003 aSeries)
		{
			RectangleF chartRect = new Rectangle(plotArea.X, plotArea.Y,
						plotArea.Width, plotArea.Height);
			return CalculateOffset(chartRect, aSeries);
		}

		/// <summary>
		/// Left and right overhangs share Width, and top and bottom share Height, because the
		/// caller trims both sides equally. Only a larger value replaces the stored one. For
		/// example, a label from 10 to 60 against a plot from 30 to 200 gives 20.
		/// </summary>
		private static void GetOverstep(RectangleF plotArea, RectangleF rectLabel, ref SizeF offset)
		{
			if (rectLabel.IsEmpty)
				return;
			if (rectLabel.Left < plotArea.Left)
			{
				float d = plotArea.Left - rectLabel.Left;
				if (d > offset.Width)
				{
					offset.Width = d;
				}
			}
			if (rectLabel.Right > plotArea.Right)
			{
				float d = rectLabel.Right - plotArea.Right;
				if (d > offset.Width)
				{
					offset.Width = d;
				}
			}

			if (rectLabel.Top < plotArea.Top)
			{
				float d = plotArea.Top - rectLabel.Top;
				if (d > offset.Height)
				{
					offset.Height = d;
				}
			}
			if (rectLabel.Bottom > plotArea.Bottom)
			{
				float d = rectLabel.Bottom - plotArea.Bottom;
				if (d > offset.Height)
				{
					offset.Height = d;
				}
			}
		}
	}
}
