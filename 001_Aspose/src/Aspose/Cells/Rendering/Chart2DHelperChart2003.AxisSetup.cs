/*
 * Prepares a chart for drawing by changing axis settings to suit each series type, filling in
 * automatic palette colors and marker styles for series and their points, sizing tick marks from
 * the tick-label font, and placing axis titles around the plot rectangle. The title and rotation
 * helpers share one orientation rule. The incoming bar-layout flag is inverted for Y and Y2 axes.
 * After that, true means the title sits beside the plot, is rotated 90 degrees and takes width
 * from the rectangle, while false means it sits above or below and takes height.
 * AdjustRectByAxisTitle or SetAxisTitlePositionForPlotAreaNotIsAuto sets one coordinate of the
 * title frame, and SetAxisTitlePosition then centers the other coordinate on the plot area. The
 * coordinate helpers turn a value axis's crossing point into a position along a pixel span and
 * write the clamped crossing back to the axis.
 */
using System;
using System.Drawing;
namespace Aspose.Cells.Rendering
{
	internal partial class Chart2DHelperChart2003
	{
		/// <summary>
		/// Walks every series once and changes chart-wide state according to its ResembleType. Pie
		/// and doughnut series hide the data table and the axes of their axis group. Radar series
		/// force category scale and clear titles and category gridlines. Bubble series stop the
		/// category axis from sitting between categories. A later series can only add to what an
		/// earlier one changed; nothing is turned back on here.
		/// </summary>
		private static void SetParameters(ChartRender2003 chart, SeriesCollectionRender2003 primarySeries, SeriesCollectionRender2003 secondSeries)
		{
			SeriesCollectionRender2003 nSeriesInternal = chart.NSeriesInternal;
			foreach (SeriesRender2003 item in nSeriesInternal)
			{
				// Only scatter and bubble series keep X error bars; for every other type the X
				// error bar display is set to None.
				if (item.ResembleType != ChartTypeChart.Scatter && item.ResembleType != ChartTypeChart.Bubble)
				{
					item.XErrorBarInternal.DisplayType = ErrorBarDisplayTypeChart.None;
				}
				switch (item.ResembleType)
				{
				case ChartTypeChart.Doughnut:
				case ChartTypeChart.Pie:
					// Varied colors are switched on only when the series marks them as automatic;
					// an explicit choice is left as it is.
					if (item.IsColorVariedAuto)
					{
						item.IsColorVaried = true;
					}
					chart.IsDataTableShown = false;
					// Any axis group other than PrimaryAxis falls through to the secondary axis
					// pair, so the primary axes stay untouched for those series.
					if (item.AxisGroup == AxisGroupTypeChart.PrimaryAxis)
					{
						chart.CategoryAxisInternal.IsVisible = false;
						chart.CategoryAxisInternal.TitleInternal.Text = "";
						chart.ValueAxisInternal.IsVisible = false;
						chart.ValueAxisInternal.TitleInternal.Text = "";
						chart.CategoryAxisInternal.MajorGridLinesInternal.Formatting = FormattingTypeChart.None;
						chart.CategoryAxisInternal.MinorGridLinesInternal.Formatting = FormattingTypeChart.None;
						chart.ValueAxisInternal.MajorGridLinesInternal.Formatting = FormattingTypeChart.None;
						chart.ValueAxisInternal.MinorGridLinesInternal.Formatting = FormattingTypeChart.None;
					}
					else
					{
						chart.Category2AxisInternal.IsVisible = false;
						chart.Category2AxisInternal.TitleInternal.Text = "";
						chart.Value2AxisInternal.IsVisible = false;
						chart.Value2AxisInternal.TitleInternal.Text = "";
						chart.Category2AxisInternal.MajorGridLinesInternal.Formatting = FormattingTypeChart.None;
						chart.Category2AxisInternal.MinorGridLinesInternal.Formatting = FormattingTypeChart.None;
						chart.Value2AxisInternal.MajorGridLinesInternal.Formatting = FormattingTypeChart.None;
						chart.Value2AxisInternal.MinorGridLinesInternal.Formatting = FormattingTypeChart.None;
					}
					break;
				case ChartTypeChart.RadarFilled:
				case ChartTypeChart.Radar:
					chart.IsDataTableShown = false;
					// Radar charts keep their value gridlines, and only the category gridlines are
					// removed.
					if (item.AxisGroup == AxisGroupTypeChart.PrimaryAxis)
					{
						chart.CategoryAxisInternal.CategoryType = CategoryTypeChart.CategoryScale;
						chart.CategoryAxisInternal.TitleInternal.Text = "";
						chart.ValueAxisInternal.TitleInternal.Text = "";
						chart.CategoryAxisInternal.MajorGridLinesInternal.Formatting = FormattingTypeChart.None;
						chart.CategoryAxisInternal.MinorGridLinesInternal.Formatting = FormattingTypeChart.None;
					}
					else
					{
						chart.Category2AxisInternal.CategoryType = CategoryTypeChart.CategoryScale;
						chart.Category2AxisInternal.TitleInternal.Text = "";
						chart.Value2AxisInternal.TitleInternal.Text = "";
						chart.Category2AxisInternal.MajorGridLinesInternal.Formatting = FormattingTypeChart.None;
						chart.Category2AxisInternal.MinorGridLinesInternal.Formatting = FormattingTypeChart.None;
					}
					break;
				case ChartTypeChart.Bubble:
					if (item.AxisGroup == AxisGroupTypeChart.PrimaryAxis)
					{
						chart.CategoryAxisInternal.AxisBetweenCategories = false;
					}
					else
					{
						chart.Category2AxisInternal.AxisBetweenCategories = false;
					}
					break;
				}
			}
		}

		/// <summary>
		/// Returns true only when the secondary category axis is hidden, the chart has secondary
		/// series, and it is not the case that the primary group is scatter while the secondary
		/// group is not. For example, a hidden secondary axis with scatter on both groups gives
		/// true, while scatter on the primary group and columns on the secondary group gives false.
		/// </summary>
		private static bool HasSameCategoryAxis(AxisRender2003 category2Axis, bool primaryIsScatter, bool secondaryIsScatter)
		{
			if (category2Axis.IsVisible)
			{
				return false;
			}
			if (!IsHasSecondSeries(category2Axis.Chart))
			{
				return false;
			}
			if (primaryIsScatter && !secondaryIsScatter)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Marks the axis by the mix of series in the collection, comparing only against the plain
		/// Scatter type. A mix of scatter and other series sets IsCombineScatter. Scatter series
		/// alone set IsAllScatter and turn off AxisBetweenCategories. An empty collection, or one
		/// with no scatter series, leaves the axis unchanged.
		/// </summary>
		private static void SetParameterForScatter(SeriesCollectionRender2003 nSeries, AxisRender2003 axis)
		{
			bool flag = false;
			bool flag2 = false;
			foreach (SeriesRender2003 nSery in nSeries)
			{
				if (nSery.ResembleType == ChartTypeChart.Scatter)
				{
					flag = true;
				}
				else
				{
					flag2 = true;
				}
			}
			if (flag)
			{
				if (flag2)
				{
					axis.IsCombineScatter = true;
				}
				else
				{
					axis.AxisBetweenCategories = false;
					axis.IsAllScatter = true;
				}
			}
		}

		/// <summary>
		/// True only when at least one series is Scatter and none is anything else; an empty
		/// collection returns false.
		/// </summary>
		private static bool IsAllScatter(SeriesCollectionRender2003 nSeries)
		{
			bool flag = false;
			bool flag2 = false;
			foreach (SeriesRender2003 nSery in nSeries)
			{
				if (nSery.ResembleType == ChartTypeChart.Scatter)
				{
					flag = true;
				}
				else
				{
					flag2 = true;
				}
			}
			if (flag && !flag2)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Assigns automatic colors series by series, then point by point. The fill color comes
		/// from the palette at the series index. The line and marker color comes from the same
		/// index, shifted by 8 unless UseExcel4Palette is set. Only automatic targets are written
		/// through the SetAutomatic methods, and marker styles still marked Automatic are replaced
		/// by a concrete style.
		/// </summary>
		internal static void SetAutoPlotColor(ChartRender2003 chart)
		{
			SeriesCollectionRender2003 nSeriesInternal = chart.NSeriesInternal;
			for (int i = 0; i < nSeriesInternal.Count; i++)
			{
				SeriesRender2003 internalSeries = nSeriesInternal.GetInternalSeries(i);
				int seriesIndex = internalSeries.SeriesIndex;
				ChartTypeChart type = internalSeries.Type;
				bool isDrawMarkerInPlot = internalSeries.IsDrawMarkerInPlot;
				// Example: seriesIndex 2 on the regular palette uses palette entry 2 for the fill
				// and entry 10 for lines and markers. With UseExcel4Palette, both colors use entry
				// 2.
				Color color = chart.Palette(internalSeries.UseExcel4Palette).GetColor(seriesIndex);
				int num = seriesIndex;
				if (!internalSeries.UseExcel4Palette)
				{
					num += 8;
				}
				Color color2 = chart.Palette(internalSeries.UseExcel4Palette).GetColor(num);
				Color backgroundColor = color2;
				internalSeries.AreaInternal.SetAutomaticForegroundColor(color);
				if (internalSeries.UseExcel4Palette)
				{
					// A line is recolored when its formatting is Automatic, or when its color is
					// automatic and its Formatting value is not zero. The recoloring also depends
					// on the chart type listed below; other types keep their line color.
					if (internalSeries.LineInternal.Formatting == FormattingTypeChart.Automatic || (internalSeries.LineInternal.IsColorAuto && internalSeries.LineInternal.Formatting != 0))
					{
						switch (type)
						{
						case ChartTypeChart.Line:
						case ChartTypeChart.LineStacked:
						case ChartTypeChart.Line100PercentStacked:
						case ChartTypeChart.ScatterConnectedByCurvesWithoutDataMarker:
						case ChartTypeChart.ScatterConnectedByLinesWithoutDataMarker:
						case ChartTypeChart.Radar:
							internalSeries.LineInternal.SetAutomaticLineColor(color2);
							break;
						}
					}
					// Markers on this palette get a black border and the line color as fill when
					// they are shown. The style is then set to Square whatever it was before,
					// including None.
					if (isDrawMarkerInPlot)
					{
						if (!(internalSeries.MarkerInternal.MarkerStyle == ChartMarkerTypeChart.None))
						{
							internalSeries.MarkerInternal.BorderInternal.SetAutomaticLineColor(Color.Black);
							internalSeries.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(backgroundColor);
						}
						internalSeries.MarkerInternal.MarkerStyle = ChartMarkerTypeChart.Square;
					}
				}
				else
				{
					if (internalSeries.LineInternal.Formatting == FormattingTypeChart.Automatic || (internalSeries.LineInternal.IsColorAuto && internalSeries.LineInternal.Formatting != 0))
					{
						switch (type)
						{
						case ChartTypeChart.Line:
						case ChartTypeChart.Line100PercentStacked:
						case ChartTypeChart.Line100PercentStackedWithDataMarkers:
						case ChartTypeChart.LineStacked:
						case ChartTypeChart.LineStackedWithDataMarkers:
						case ChartTypeChart.LineWithDataMarkers:
						case ChartTypeChart.Scatter:
						case ChartTypeChart.ScatterConnectedByCurvesWithDataMarker:
						case ChartTypeChart.ScatterConnectedByCurvesWithoutDataMarker:
						case ChartTypeChart.ScatterConnectedByLinesWithDataMarker:
						case ChartTypeChart.ScatterConnectedByLinesWithoutDataMarker:
						case ChartTypeChart.Radar:
						case ChartTypeChart.RadarWithDataMarkers:
							internalSeries.LineInternal.SetAutomaticLineColor(color2);
							break;
						}
					}
					if (isDrawMarkerInPlot)
					{
						// An automatic marker takes the line color for its border. Its fill is
						// left empty for series indexes whose remainder by 9 is 3, 4, 6, 7 or 8.
						// For example, index 12 gives remainder 3 and a hollow marker, while index
						// 10 gives remainder 1 and a filled marker.
						if (internalSeries.MarkerInternal.MarkerStyle == ChartMarkerTypeChart.Automatic)
						{
							internalSeries.MarkerInternal.BorderInternal.SetAutomaticLineColor(backgroundColor);
							if (seriesIndex % 9 == 3 || seriesIndex % 9 == 4 || seriesIndex % 9 == 6 || seriesIndex % 9 == 7 || seriesIndex % 9 == 8)
							{
								internalSeries.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(Color.Empty);
							}
							else
							{
								internalSeries.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(backgroundColor);
							}
						}
						else if (!(internalSeries.MarkerInternal.MarkerStyle == ChartMarkerTypeChart.None))
						{
							internalSeries.MarkerInternal.BorderInternal.SetAutomaticLineColor(backgroundColor);
							// Explicit marker styles are filled with the line color, except
							// SquareX, SquareStar, SquarePlus, Dot and Dash, which get an empty
							// fill.
							if (internalSeries.MarkerInternal.MarkerStyle != ChartMarkerTypeChart.SquareX && internalSeries.MarkerInternal.MarkerStyle != ChartMarkerTypeChart.SquareStar && internalSeries.MarkerInternal.MarkerStyle != ChartMarkerTypeChart.SquarePlus && internalSeries.MarkerInternal.MarkerStyle != ChartMarkerTypeChart.Dot && internalSeries.MarkerInternal.MarkerStyle != ChartMarkerTypeChart.Dash)
							{
								internalSeries.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(backgroundColor);
							}
							else
							{
								internalSeries.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(Color.Empty);
							}
						}
						// This replacement must come after the color branch above, because that
						// branch tests for Automatic to choose the hollow pattern.
						if (internalSeries.MarkerInternal.MarkerStyle == ChartMarkerTypeChart.Automatic)
						{
							internalSeries.MarkerInternal.MarkerStyle = LegendHelperChart2003.GetMarkerTypeOfSepecifiedSeriecs(internalSeries, seriesIndex);
						}
					}
				}
				bool flag = false;
				// Collects the pie and doughnut family, including exploded, 3D and pie-of-pie
				// variants, so that varied colors can apply per point for these types.
				if (internalSeries.Type == ChartTypeChart.Pie || internalSeries.Type == ChartTypeChart.Pie3D || internalSeries.Type == ChartTypeChart.Pie3DExploded || internalSeries.Type == ChartTypeChart.PieBar || internalSeries.Type == ChartTypeChart.PieExploded || internalSeries.Type == ChartTypeChart.PiePie || internalSeries.Type == ChartTypeChart.Doughnut || internalSeries.Type == ChartTypeChart.DoughnutExploded)
				{
					flag = true;
				}
				ChartPointCollectionRender2003 pointsInternal = internalSeries.PointsInternal;
				int j = 0;
				// Null entries in the point collection are skipped. The index is advanced before
				// continue so the loop still moves forward.
				while (j < pointsInternal.Count)
				{
					ChartPointRender2003 internalChartPoint = pointsInternal.getInternalChartPoint(j);
					int num2 = j;
					if (internalChartPoint == null)
					{
						j++;
						continue;
					}
					// Each point gets its own palette color when the series is in the pie family
					// with IsColorVaried, or when it is any other type with IsColorVaried and is
					// the only series in the chart. Otherwise every point inherits the series
					// colors.
					if ((flag && internalSeries.IsColorVaried) || (!flag && internalSeries.IsColorVaried && nSeriesInternal.Count == 1))
					{
						// Here the point index takes the place of the series index. For example,
						// point 3 on the regular palette fills with entry 3 and draws lines with
						// entry 11.
						Color color3 = chart.Palette(internalSeries.UseExcel4Palette).GetColor(num2);
						int num3 = num2;
						if (!internalSeries.UseExcel4Palette)
						{
							num3 += 8;
						}
						Color color4 = chart.Palette(internalSeries.UseExcel4Palette).GetColor(num3);
						Color backgroundColor2 = color4;
						internalChartPoint.AreaInternal.SetAutomaticForegroundColor(color3);
						if (internalSeries.UseExcel4Palette)
						{
							if (internalChartPoint.BorderInternal.Formatting == FormattingTypeChart.Automatic || (internalChartPoint.BorderInternal.IsColorAuto && internalChartPoint.BorderInternal.Formatting != 0))
							{
								switch (type)
								{
								case ChartTypeChart.Line:
								case ChartTypeChart.LineStacked:
								case ChartTypeChart.Line100PercentStacked:
								case ChartTypeChart.ScatterConnectedByCurvesWithoutDataMarker:
								case ChartTypeChart.ScatterConnectedByLinesWithoutDataMarker:
								case ChartTypeChart.Radar:
									internalChartPoint.BorderInternal.SetAutomaticLineColor(color4);
									break;
								}
							}
							if (isDrawMarkerInPlot)
							{
								if (!(internalChartPoint.MarkerInternal.MarkerStyle == ChartMarkerTypeChart.None))
								{
									internalChartPoint.MarkerInternal.BorderInternal.SetAutomaticLineColor(Color.Black);
									internalChartPoint.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(backgroundColor2);
								}
								internalChartPoint.MarkerInternal.MarkerStyle = ChartMarkerTypeChart.Square;
							}
						}
						else
						{
							// The type list for point borders also includes RadarFilled, which the
							// series-level line list above does not include.
							if (internalChartPoint.BorderInternal.Formatting == FormattingTypeChart.Automatic || (internalChartPoint.BorderInternal.IsColorAuto && internalChartPoint.BorderInternal.Formatting != 0))
							{
								switch (type)
								{
								case ChartTypeChart.Line:
								case ChartTypeChart.Line100PercentStacked:
								case ChartTypeChart.Line100PercentStackedWithDataMarkers:
								case ChartTypeChart.LineStacked:
								case ChartTypeChart.LineStackedWithDataMarkers:
								case ChartTypeChart.LineWithDataMarkers:
								case ChartTypeChart.Scatter:
								case ChartTypeChart.ScatterConnectedByCurvesWithDataMarker:
								case ChartTypeChart.ScatterConnectedByCurvesWithoutDataMarker:
								case ChartTypeChart.ScatterConnectedByLinesWithDataMarker:
								case ChartTypeChart.ScatterConnectedByLinesWithoutDataMarker:
								case ChartTypeChart.Radar:
								case ChartTypeChart.RadarFilled:
								case ChartTypeChart.RadarWithDataMarkers:
									internalChartPoint.BorderInternal.SetAutomaticLineColor(color4);
									break;
								}
							}
							if (isDrawMarkerInPlot)
							{
								if (internalChartPoint.MarkerInternal.MarkerStyle == ChartMarkerTypeChart.Automatic)
								{
									internalChartPoint.MarkerInternal.BorderInternal.SetAutomaticLineColor(backgroundColor2);
									// In this varied branch, the hollow-marker pattern uses the
									// point index rather than the series index.
									if (num2 % 9 == 3 || num2 % 9 == 4 || num2 % 9 == 6 || num2 % 9 == 7 || num2 % 9 == 8)
									{
										internalChartPoint.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(Color.Empty);
									}
									else
									{
										internalChartPoint.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(backgroundColor2);
									}
								}
								else if (!(internalChartPoint.MarkerInternal.MarkerStyle == ChartMarkerTypeChart.None))
								{
									internalChartPoint.MarkerInternal.BorderInternal.SetAutomaticLineColor(backgroundColor);
									if (internalChartPoint.MarkerInternal.MarkerStyle != ChartMarkerTypeChart.SquareX && internalChartPoint.MarkerInternal.MarkerStyle != ChartMarkerTypeChart.SquareStar && internalChartPoint.MarkerInternal.MarkerStyle != ChartMarkerTypeChart.SquarePlus && internalChartPoint.MarkerInternal.MarkerStyle != ChartMarkerTypeChart.Dot && internalChartPoint.MarkerInternal.MarkerStyle != ChartMarkerTypeChart.Dash)
									{
										internalChartPoint.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(backgroundColor);
									}
									else
									{
										internalChartPoint.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(Color.Empty);
									}
								}
								if (internalChartPoint.MarkerInternal.MarkerStyle == ChartMarkerTypeChart.Automatic)
								{
									internalChartPoint.MarkerInternal.MarkerStyle = LegendHelperChart2003.GetMarkerTypeOfSepecifiedSeriecs(internalSeries, num2);
								}
							}
						}
					}
					else
					{
						// Points without varied colors reuse the series fill color and line color
						// computed before the point loop.
						internalChartPoint.AreaInternal.SetAutomaticForegroundColor(color);
						if (internalSeries.UseExcel4Palette)
						{
							if (internalChartPoint.BorderInternal.Formatting == FormattingTypeChart.Automatic || (internalChartPoint.BorderInternal.IsColorAuto && internalChartPoint.BorderInternal.Formatting != 0))
							{
								switch (type)
								{
								case ChartTypeChart.Line:
								case ChartTypeChart.LineStacked:
								case ChartTypeChart.Line100PercentStacked:
								case ChartTypeChart.ScatterConnectedByCurvesWithoutDataMarker:
								case ChartTypeChart.ScatterConnectedByLinesWithoutDataMarker:
								case ChartTypeChart.Radar:
									internalChartPoint.BorderInternal.SetAutomaticLineColor(color2);
									break;
								}
							}
							if (isDrawMarkerInPlot)
							{
								if (!(internalChartPoint.MarkerInternal.MarkerStyle == ChartMarkerTypeChart.None))
								{
									internalChartPoint.MarkerInternal.BorderInternal.SetAutomaticLineColor(Color.Black);
									internalChartPoint.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(backgroundColor);
								}
								internalChartPoint.MarkerInternal.MarkerStyle = ChartMarkerTypeChart.Square;
							}
						}
						else
						{
							if (internalChartPoint.BorderInternal.Formatting == FormattingTypeChart.Automatic || (internalChartPoint.BorderInternal.IsColorAuto && internalChartPoint.BorderInternal.Formatting != 0))
							{
								switch (type)
								{
								case ChartTypeChart.Line:
								case ChartTypeChart.Line100PercentStacked:
								case ChartTypeChart.Line100PercentStackedWithDataMarkers:
								case ChartTypeChart.LineStacked:
								case ChartTypeChart.LineStackedWithDataMarkers:
								case ChartTypeChart.LineWithDataMarkers:
								case ChartTypeChart.Scatter:
								case ChartTypeChart.ScatterConnectedByCurvesWithDataMarker:
								case ChartTypeChart.ScatterConnectedByCurvesWithoutDataMarker:
								case ChartTypeChart.ScatterConnectedByLinesWithDataMarker:
								case ChartTypeChart.ScatterConnectedByLinesWithoutDataMarker:
								case ChartTypeChart.Radar:
								case ChartTypeChart.RadarFilled:
								case ChartTypeChart.RadarWithDataMarkers:
									internalChartPoint.BorderInternal.SetAutomaticLineColor(color2);
									break;
								}
							}
							if (isDrawMarkerInPlot)
							{
								if (internalChartPoint.MarkerInternal.MarkerStyle == ChartMarkerTypeChart.Automatic)
								{
									internalChartPoint.MarkerInternal.BorderInternal.SetAutomaticLineColor(backgroundColor);
									// In this branch the hollow pattern follows the series index,
									// so every point of a series shares the same filled or hollow
									// choice.
									if (seriesIndex % 9 == 3 || seriesIndex % 9 == 4 || seriesIndex % 9 == 6 || seriesIndex % 9 == 7 || seriesIndex % 9 == 8)
									{
										internalChartPoint.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(Color.Empty);
									}
									else
									{
										internalChartPoint.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(backgroundColor);
									}
								}
								else if (!(internalChartPoint.MarkerInternal.MarkerStyle == ChartMarkerTypeChart.None))
								{
									internalChartPoint.MarkerInternal.BorderInternal.SetAutomaticLineColor(backgroundColor);
									if (internalChartPoint.MarkerInternal.MarkerStyle != ChartMarkerTypeChart.SquareX && internalChartPoint.MarkerInternal.MarkerStyle != ChartMarkerTypeChart.SquareStar && internalChartPoint.MarkerInternal.MarkerStyle != ChartMarkerTypeChart.SquarePlus && internalChartPoint.MarkerInternal.MarkerStyle != ChartMarkerTypeChart.Dot && internalChartPoint.MarkerInternal.MarkerStyle != ChartMarkerTypeChart.Dash)
									{
										internalChartPoint.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(backgroundColor);
									}
									else
									{
										internalChartPoint.MarkerInternal.AreaInternal.SetAutomaticForegroundColor(Color.Empty);
									}
								}
								if (internalChartPoint.MarkerInternal.MarkerStyle == ChartMarkerTypeChart.Automatic)
								{
									internalChartPoint.MarkerInternal.MarkerStyle = LegendHelperChart2003.GetMarkerTypeOfSepecifiedSeriecs(internalSeries, seriesIndex);
								}
							}
							// When a point's area has a picture fill and its marker has none, the
							// marker becomes a Picture marker. It takes a texture fill that reuses
							// the point's image data. This is done only in this branch, for the
							// regular palette without varied colors.
							if (internalChartPoint.Area.FillFormat.TextureFill.ImageData != null && internalChartPoint.MarkerInternal.Area.FillFormat.TextureFill.ImageData == null)
							{
								internalChartPoint.MarkerInternal.MarkerStyle = ChartMarkerTypeChart.Picture;
								internalChartPoint.MarkerInternal.AreaInternal.Formatting = FormattingTypeChart.PictureOrTexture;
								internalChartPoint.MarkerInternal.AreaInternal.FillFormatInternal.TextureFillInernal.ImageData = internalChartPoint.Area.FillFormat.TextureFill.ImageData;
							}
						}
					}
					j++;
				}
			}
		}

		/// <summary>
		/// Applies the font-based tick sizing to each of the five axes: category, value, both
		/// secondary axes and the series axis.
		/// </summary>
		internal static void SetTickLengthByFont(ChartRender2003 c)
		{
			SetTickLengthByFont(c.CategoryAxisInternal);
			SetTickLengthByFont(c.ValueAxisInternal);
			SetTickLengthByFont(c.Category2AxisInternal);
			SetTickLengthByFont(c.Value2AxisInternal);
			SetTickLengthByFont(c.SeriesAxisInternal);
		}

		/// <summary>
		/// The major tick length is ((int)size - 1) / 3 + 1 with integer division, and (int)size /
		/// 2 + 1 below 6 points. The minor tick length is about 70% of the major length rounded,
		/// kept strictly shorter than the major tick and at least 1. Examples: size 10 gives major
		/// 4 and minor 3. Size 4 gives major 3 and minor 2. Size 1 gives major 1; the minor length
		/// rounds to 1, drops to 0 for being equal and is raised back to 1.
		/// </summary>
		private static void SetTickLengthByFont(AxisRender2003 axis)
		{
			TickLabelsRender2003 tickLabelsInternal = axis.TickLabelsInternal;
			axis.MajorTickLength = ((int)tickLabelsInternal.Font.Size - 1) / 3 + 1;
			if (tickLabelsInternal.Font.Size < 6f)
			{
				axis.MajorTickLength = (int)tickLabelsInternal.Font.Size / 2 + 1;
			}
			axis.MinorTickLength = (int)((float)axis.MajorTickLength * 0.7f + 0.5f);
			if (axis.MinorTickLength == axis.MajorTickLength)
			{
				axis.MinorTickLength = axis.MajorTickLength - 1;
			}
			if (axis.MinorTickLength < 1)
			{
				axis.MinorTickLength = 1;
			}
		}

		/// <summary>
		/// True only for the horizontal bar family in the list: plain, 3D, conical, cylindrical and
		/// pyramid bars, each clustered, stacked or 100% stacked. Every other type, columns
		/// included, returns false.
		/// </summary>
		internal static bool IsDisplayAxisSameAsBar(ChartTypeChart chartType)
		{
			switch (chartType)
			{
			case ChartTypeChart.Bar:
			case ChartTypeChart.BarStacked:
			case ChartTypeChart.Bar100PercentStacked:
			case ChartTypeChart.Bar3DClustered:
			case ChartTypeChart.Bar3DStacked:
			case ChartTypeChart.Bar3D100PercentStacked:
			case ChartTypeChart.ConicalBar:
			case ChartTypeChart.ConicalBarStacked:
			case ChartTypeChart.ConicalBar100PercentStacked:
			case ChartTypeChart.CylindricalBar:
			case ChartTypeChart.CylindricalBarStacked:
			case ChartTypeChart.CylindricalBar100PercentStacked:
			case ChartTypeChart.PyramidBar:
			case ChartTypeChart.PyramidBarStacked:
			case ChartTypeChart.PyramidBar100PercentStacked:
				return true;
			default:
				return false;
			}
		}

		/// <summary>
		/// After the flip for Y axes, a true flag rotates the title to 90 degrees. This happens
		/// only if the title still uses automatic rotation, so an explicit rotation is kept.
		/// </summary>
		private static void SetAxisTitleRotation(AxisRender2003 axis, bool isDisplayAxisSameAsBar)
		{
			ChartRender2003 chart = axis.Chart;
			if (axis.AxisType == AxisTypeChart.Y || axis.AxisType == AxisTypeChart.Y2)
			{
				isDisplayAxisSameAsBar = !isDisplayAxisSameAsBar;
			}
			if (isDisplayAxisSameAsBar && axis.TitleInternal.IsAutoRotation)
			{
				axis.TitleInternal.Rotation = 90;
			}
		}

		/// <summary>
		/// Uses the same rule as the title rotation, but applies it to the display-unit label.
		/// </summary>
		private static void SetAxisDisplayUnitRotation(AxisRender2003 axis, bool isDisplayAxisSameAsBar)
		{
			ChartRender2003 chart = axis.Chart;
			if (axis.AxisType == AxisTypeChart.Y || axis.AxisType == AxisTypeChart.Y2)
			{
				isDisplayAxisSameAsBar = !isDisplayAxisSameAsBar;
			}
			if (isDisplayAxisSameAsBar && axis.DisplayUnitInternal.IsAutoRotation)
			{
				axis.DisplayUnitInternal.Rotation = 90;
			}
		}

		/// <summary>
		/// Carves the title's space out of rect and records where the title goes. Beside the plot,
		/// a near title is placed at the left edge and the rectangle shifts right. A far title is
		/// placed at the right edge. Above or below, a near title takes the bottom strip and a far
		/// title takes the top strip. Example: with rect X=10 and Width=300 and a title 20 wide, a
		/// near title is placed at X=10, leaving rect X=30 and Width=280. A far title is placed at
		/// X=290.
		/// </summary>
		private static void AdjustRectByAxisTitle(AxisRender2003 axis, ref Rectangle rect, bool isDisplayAxisSameAsBar, Size titleSizeIn)
		{
			Size size = new Size(titleSizeIn.Width, titleSizeIn.Height);
			ChartRender2003 chart = axis.Chart;
			if (axis.AxisType == AxisTypeChart.Y || axis.AxisType == AxisTypeChart.Y2)
			{
				isDisplayAxisSameAsBar = !isDisplayAxisSameAsBar;
			}
			if (isDisplayAxisSameAsBar)
			{
				if (axis.IsTitleNear)
				{
					axis.TitleInternal.ChartFrameInternal.DefaultRect.X = rect.X;
					rect.X += size.Width;
					rect.Width -= size.Width;
				}
				else
				{
					axis.TitleInternal.ChartFrameInternal.DefaultRect.X = rect.Right - size.Width;
					rect.Width -= size.Width;
				}
			}
			else if (axis.IsTitleNear)
			{
				axis.TitleInternal.ChartFrameInternal.DefaultRect.Y = rect.Bottom - size.Height;
				rect.Height -= size.Height;
			}
			else
			{
				axis.TitleInternal.ChartFrameInternal.DefaultRect.Y = rect.Y;
				rect.Y += size.Height;
				rect.Height -= size.Height;
			}
			// Only one coordinate was set above. The other is filled in later by
			// SetAxisTitlePosition, which reads this size to center the title.
			axis.TitleInternal.ChartFrameInternal.DefaultRect.Size = size;
		}

		/// <summary>
		/// Used when the plot rectangle is fixed. The title is placed outside the rectangle with a
		/// 4-pixel gap. If there is not enough room and the frame's X or Y is automatic, it is
		/// pushed inside the chart bounds instead, 8 pixels from the left or top edge, or 4 pixels
		/// from the right or bottom edge.
		/// </summary>
		private static void SetAxisTitlePositionForPlotAreaNotIsAuto(AxisRender2003 axis, Rectangle rect, bool isDisplayAxisSameAsBar)
		{
			Size size = new Size(axis.TitleInternal.ChartFrameInternal.DefaultRect.Size.Width, axis.TitleInternal.ChartFrameInternal.DefaultRect.Size.Height);
			ChartRender2003 chart = axis.Chart;
			if (axis.AxisType == AxisTypeChart.Y || axis.AxisType == AxisTypeChart.Y2)
			{
				isDisplayAxisSameAsBar = !isDisplayAxisSameAsBar;
			}
			if (isDisplayAxisSameAsBar)
			{
				if (axis.IsTitleNear)
				{
					// Example: with rect.X=20 and a title 30 wide, 20 < 38, so an automatic title
					// goes to X=8. With rect.X=60, the title goes to 60 - 30 - 4 = 26.
					if (rect.X < size.Width + 8 && axis.TitleInternal.ChartFrameInternal.IsXAuto)
					{
						axis.TitleInternal.ChartFrameInternal.DefaultRect.X = 8;
					}
					else
					{
						axis.TitleInternal.ChartFrameInternal.DefaultRect.X = rect.X - size.Width - 4;
					}
				}
				else if (chart.Width - rect.Right < size.Width + 4 && axis.TitleInternal.ChartFrameInternal.IsXAuto)
				{
					axis.TitleInternal.ChartFrameInternal.DefaultRect.X = chart.Width - size.Width - 4;
				}
				else
				{
					axis.TitleInternal.ChartFrameInternal.DefaultRect.X = rect.Right + 4;
				}
			}
			else if (axis.IsTitleNear)
			{
				// The room below the plot is compared with the title height plus 8. When there is
				// too little room, the title is placed 4 pixels above the chart's bottom edge.
				if (chart.Height - rect.Bottom < size.Height + 8 && axis.TitleInternal.ChartFrameInternal.IsYAuto)
				{
					axis.TitleInternal.ChartFrameInternal.DefaultRect.Y = chart.Height - size.Height - 4;
				}
				else
				{
					axis.TitleInternal.ChartFrameInternal.DefaultRect.Y = rect.Bottom + 4;
				}
			}
			else if (rect.Y < size.Height + 8 && axis.TitleInternal.ChartFrameInternal.IsYAuto)
			{
				axis.TitleInternal.ChartFrameInternal.DefaultRect.Y = 8;
			}
			else
			{
				axis.TitleInternal.ChartFrameInternal.DefaultRect.Y = rect.Y - size.Height - 4;
			}
		}

		/// <summary>
		/// Centers the title along the plot area, using the plot area's rectangle and the title
		/// size already stored in its frame. Side titles are centered vertically, and top or bottom
		/// titles horizontally.
		/// </summary>
		private static void SetAxisTitlePosition(AxisRender2003 axis, bool isDisplayAxisSameAsBar)
		{
			ChartRender2003 chart = axis.Chart;
			if (axis.AxisType == AxisTypeChart.Y || axis.AxisType == AxisTypeChart.Y2)
			{
				isDisplayAxisSameAsBar = !isDisplayAxisSameAsBar;
			}
			if (isDisplayAxisSameAsBar)
			{
				axis.TitleInternal.ChartFrameInternal.DefaultRect.Y = chart.PlotAreaInternal.DefaultRect.Y + (chart.PlotAreaInternal.DefaultRect.Height - axis.TitleInternal.ChartFrameInternal.DefaultRect.Height) / 2;
			}
			else
			{
				axis.TitleInternal.ChartFrameInternal.DefaultRect.X = chart.PlotAreaInternal.DefaultRect.X + (chart.PlotAreaInternal.DefaultRect.Width - axis.TitleInternal.ChartFrameInternal.DefaultRect.Width) / 2;
			}
		}

		/// <summary>
		/// Converts the integer span to floats and calls the float overload.
		/// </summary>
		internal static float GetCoordinateOfCategoryAxis(AxisRender2003 valueAxis, int jumping_off, int length, bool isDisplayAxisSameAsBar)
		{
			return GetCoordinateOfCategoryAxis(valueAxis, (float)jumping_off, (float)length, isDisplayAxisSameAsBar);
		}

		/// <summary>
		/// Finds where the category axis crosses the value axis, as a coordinate between
		/// jumping_off and jumping_off + length. Logarithmic axes are handled in log space, and the
		/// final crossing is written back to CrossAt in linear form.
		/// </summary>
		internal static float GetCoordinateOfCategoryAxis(AxisRender2003 valueAxis, float jumping_off, float length, bool isDisplayAxisSameAsBar)
		{
			float result = 0f;
			bool flag;
			// The position is measured from the minimum end for bar-like layouts that are not
			// reversed, and for other layouts that are reversed. In the other two cases it is
			// measured from the maximum end.
			if (isDisplayAxisSameAsBar)
			{
				if (valueAxis.IsPlotOrderReversed)
				{
					flag = false;
				}
				else
				{
					flag = true;
				}
			}
			else if (valueAxis.IsPlotOrderReversed)
			{
				flag = true;
			}
			else
			{
				flag = false;
			}
			double num = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.CrossAt) : valueAxis.CrossAt;
			double num2 = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MaxValue) : valueAxis.MaxValue;
			double num3 = valueAxis.IsLogarithmic ? UtilDrawing.GetLogValue(valueAxis.MinValue) : valueAxis.MinValue;
			// A Maximum or Minimum cross type snaps to that end. Any other cross type clamps
			// CrossAt into the range from minimum to maximum.
			if (valueAxis.CrossType == CrossTypeChart.Maximum)
			{
				num = num2;
			}
			else if (valueAxis.CrossType == CrossTypeChart.Minimum)
			{
				num = num3;
			}
			else
			{
				if (num > num2)
				{
					num = num2;
				}
				if (num < num3)
				{
					num = num3;
				}
			}
			valueAxis.CrossAt = (valueAxis.IsLogarithmic ? UtilDrawing.GetPowerValue(num) : num);
			// Example: min 0, max 100, crossing 25, jumping_off 50 and length 200. Measured from
			// the maximum end this gives 50 + 75/100 × 200 = 200. Measured from the minimum end it
			// gives 50 + 25/100 × 200 = 100.
			if (!flag)
			{
				result = (float)((double)jumping_off + (num2 - num) / (num2 - num3) * (double)length);
			}
			else
			{
				result = (float)((double)jumping_off + (num - num3) / (num2 - num3) * (double)length);
			}
			return result;
		}

		/// <summary>
		/// Converts the integer span to floats and calls the overload that takes floats and the
		/// series collection.
		/// </summary>
		internal static float GetCoordinateOfValueAxis(AxisRender2003 categoryAxis, int jumping_off, int length, bool isDisplayAxisSameAsBar, SeriesCollectionRender2003 nSeries)
		{
			return GetCoordinateOfValueAxis(categoryAxis, (float)jumping_off, (float)length, isDisplayAxisSameAsBar, nSeries);
		}
	}
}
