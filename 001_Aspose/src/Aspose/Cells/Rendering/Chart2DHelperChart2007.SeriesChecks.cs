/*
 * Prepares a chart's series for 2D rendering. CheckChart splits the series by axis group and
 * returns an error message if none are on the primary axis. It then sets each series' ResembleType
 * through ClassSeries, moves pie and doughnut series to the secondary axis when they share the
 * primary axis with other types, and may append a hidden placeholder series for a visible
 * secondary value axis. SetParameters reads ResembleType to hide axes for pie-like series, adjust
 * radar category axes and set scatter-combination flags through SetParameterForScatter. The other
 * helpers answer questions about the series or drop series that have nothing plotted.
 */
using System;
using System.Drawing;
using Aspose.Cells.Charts;

namespace Aspose.Cells.Rendering
{
	internal partial struct Chart2DHelperChart2007
	{
		/// <summary>
		/// Returns true only for a ScatterConnectedByLinesWithDataMarker series in which some
		/// visible marker uses Picture style with a texture image. It stops at the first match, and
		/// any other series type returns false without scanning its points.
		/// </summary>
		private static bool CheckPointMarker(SeriesRender2007 aSeries)
		{
			if(aSeries.Type != ChartTypeChart.ScatterConnectedByLinesWithDataMarker)
			{
				return false;
			}

			for(int pointIndex = 0;  pointIndex < aSeries.PointsInternal.Count; pointIndex ++)
			{
				ChartPointRender2007 point = aSeries.PointsInternal.getInternalChartPoint(pointIndex);
				if(true == point.MarkerInternal.IsVisible)
				{
					MarkerRender2007 marker = point.MarkerInternal;
					if(marker.MarkerStyle == ChartMarkerTypeChart.Picture)
					{
						// The && chain short-circuits, so TextureFill.ImageData is read only after
						// IsFillFormat and a non-null TextureFill are both confirmed.
						if(marker.AreaInternal.IsFillFormat && marker.AreaInternal.FillFormatInternal.TextureFill != null && marker.AreaInternal.FillFormatInternal.TextureFill.ImageData != null)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Removes series whose points are all NotPlotted, while keeping at least one series in
		/// each axis group. Example: primary series A has every point NotPlotted and primary series
		/// B has plotted points, so primaryCount is 2. A is removed, the count drops to 1, and no
		/// further primary series can be removed.
		/// </summary>
		private static void RemoveNotPlottedSeries(SeriesCollectionRender2007 nSeries)
		{
			int primarySeriesCount = 0;
			int secondarySeriesCount = 0;
			foreach(SeriesRender2007 tmpS in nSeries)
			{
				if(tmpS.AxisGroup == AxisGroupTypeChart.PrimaryAxis)
					primarySeriesCount++;
				else
					secondarySeriesCount++;
			}

			// nSeries.Count is reread on each pass because RemoveAt shrinks the collection.
			for(int i=0; i<nSeries.Count; i++)
			{
				SeriesRender2007 ser = nSeries.GetInternalSeries(i);				
				int j=0;
				for(;j<ser.Points.Count; j++)
				{
					if(!ser.Points[j].NotPlotted)
						break;
				}
				// A series with no points also reaches this branch, since j and Points.Count are
				// both 0. The Count>1 check leaves a single-series collection untouched.
				if(j == ser.Points.Count && nSeries.Count>1)
				{
					if(ser.AxisGroup == AxisGroupTypeChart.PrimaryAxis && primarySeriesCount>1)
					{
						nSeries.RemoveAt(i);
						// RemoveAt shifts the next series into slot i, so i steps back to examine
						// it on the next pass.
						i--;
						primarySeriesCount--;
					}
					else if(ser.AxisGroup != AxisGroupTypeChart.PrimaryAxis && secondarySeriesCount>1)
					{
						nSeries.RemoveAt(i);
						i--;
						secondarySeriesCount--;
					}
				}
			}
		}

		/// <summary>
		/// Returns the first series, in collection order, that has at least one plotted point. If
		/// none qualifies it falls back to index 0, so the collection must not be empty.
		/// </summary>
		private static SeriesRender2007 GetValidFirstSeries(SeriesCollectionRender2007 nSeries)
		{
			for(int i=0; i<nSeries.Count; i++)
			{
				SeriesRender2007 ser = nSeries.GetInternalSeries(i);
				for(int j=0; j<ser.Points.Count; j++)
				{
					if(!ser.Points[j].NotPlotted)
						return ser;
				}
			}
			return nSeries.GetInternalSeries(0);
		}

		/// <summary>
		/// True only when the series include both a pie match and a doughnut match. The loop checks
		/// every series without stopping early.
		/// </summary>
		private static bool HasPieAndDoughnut(ChartRender2007 chart)
		{
			bool hasPie = false;
			bool hasDoughnut = false;
			for(int i=0; i<chart.NSeriesInternal.Count; i++)
			{
				if(chart.NSeriesInternal.GetInternalSeries(i).IsSpecifedSeriesByResembleType(ChartTypeChart.Pie))
					hasPie = true;
				if(chart.NSeriesInternal.GetInternalSeries(i).IsSpecifedSeriesByResembleType(ChartTypeChart.Doughnut))
					hasDoughnut = true;
			}
			return (hasPie && hasDoughnut);
		}

		/// <summary>
		/// Returns an error message when the chart cannot be laid out, and an empty string
		/// otherwise. It also sets ResembleType on the chart's series and may move some of them to
		/// the secondary axis.
		/// </summary>
		internal static string CheckChart(ChartRender2007 chart)
		{
			SeriesCollectionRender2007  inSeries = chart.NSeriesInternal;
			SeriesCollectionRender2007 primarySeries = new SeriesCollectionRender2007(chart);
			SeriesCollectionRender2007 secondSeries = new SeriesCollectionRender2007(chart);
			SeriesRender2007 firstSecondarySeries;

			foreach(SeriesRender2007 series in inSeries)
			{
				// Every axis group other than PrimaryAxis counts as secondary here.
				if(series.AxisGroup == AxisGroupTypeChart.PrimaryAxis)
				{
					primarySeries.Add(series);
				}
				else
				{
					secondSeries.Add(series);
				}
			}

			if(primarySeries.Count == 0)
				return "Plot series are all on secondary axis. Must set one or more of Plot series on primary axis!";

			// The ResembleType tests below depend on ClassSeries having run first.
			ClassSeries(inSeries);
			firstSecondarySeries = new SeriesRender2007(chart, null, ChartTypeChart.Column);
			if(secondSeries.Count > 0)
			{
				firstSecondarySeries = secondSeries.GetInternalSeries(0);
			}
			else
			{
				SeriesRender2007 firstPrimarySeries = primarySeries.GetInternalSeries(0);
				bool hasPie = false;
				bool hasNot3DFormat = false;
				// hasNot3DFormat is set by any primary series whose ResembleType is neither Pie
				// nor Doughnut. If it is found together with a pie-like series, the pie and
				// doughnut series move to the secondary axis. Example: a column and a pie on the
				// primary axis leave secondSeries with the pie, so Count becomes 1 and the
				// placeholder block below is skipped.
				for(int i=0; i<primarySeries.Count; i++)
				{
					SeriesRender2007 tmpSeries = primarySeries.GetInternalSeries(i);
					if(tmpSeries.ResembleType == ChartTypeChart.Pie || tmpSeries.ResembleType == ChartTypeChart.Doughnut)
					{
						hasPie = true;
					}
					else
					{
						hasNot3DFormat = true;
					}
				}
				if(hasPie && hasNot3DFormat)
				{
					for(int i=0; i<primarySeries.Count; i++)
					{
						SeriesRender2007 tmpSeries = primarySeries.GetInternalSeries(i);
						if(tmpSeries.ResembleType == ChartTypeChart.Pie || tmpSeries.ResembleType == ChartTypeChart.Doughnut)
						{
							tmpSeries.AxisGroup = AxisGroupTypeChart.SecondaryAxis;
							secondSeries.Add(tmpSeries);
						}
					}
				}
			}
				
			// The placeholder is added only when there are no secondary series, the chart is not
			// 3D, not a 2016 chart and not a surface chart, and the secondary value axis is
			// visible. It is a one-point line series with no line formatting.
			if(secondSeries.Count == 0 && !chart.Is3DChart() && !chart.Is2016Chart && !chart.IsSurfaceChart && chart.Value2AxisInternal.IsVisible)
			{
				SeriesRender2007 ser = new SeriesRender2007(chart, chart.NSeriesInternal, ChartTypeChart.Line);
				ser.PlotOnSecondAxis = true;
				ser.AddPoints(1);
				ser.LineInternal.Formatting = FormattingTypeChart.None;
				// Count is read before the Add, so ID, DisplayOrder and SeriesIndex take the next
				// free index. With three existing series, all three become 3.
				ser.ID = chart.NSeriesInternal.Count;
				ser.DisplayOrder = chart.NSeriesInternal.Count;
				ser.SeriesIndex = chart.NSeriesInternal.Count;
				LegendEntryRender entry = chart.LegendInternal.LegendEntriesInternal.Add(chart.NSeriesInternal.Count);
				// The legend entry at the placeholder's index is marked deleted, so the
				// placeholder does not appear in the legend.
				entry.IsDeleted = true;
				chart.NSeriesInternal.Add(ser);
			}
			return "";
		}

		/// <summary>
		/// Sets ResembleType to a base type for each series, so that later checks can compare
		/// groups of types. Area, column and line map to Column, and their 100% stacked forms map
		/// to Column100PercentStacked.
		/// </summary>
		private static void ClassSeries(SeriesCollectionRender2007 nSeries)
		{
			foreach(SeriesRender2007 series in nSeries)
			{
				// ResembleType starts as a copy of Type, so any type without a case below keeps
				// its own type.
				series.ResembleType = series.Type;
				switch(series.Type)
				{
				case ChartTypeChart.Area:
				case ChartTypeChart.Column:
				case ChartTypeChart.Line:
				case ChartTypeChart.LineWithDataMarkers:
					series.ResembleType = ChartTypeChart.Column;
					break;
				case ChartTypeChart.Bar:
					series.ResembleType = ChartTypeChart.Bar;
					break;
				case ChartTypeChart.Pie:
				case ChartTypeChart.Pie3D:
			    case ChartTypeChart.PiePie:
				case ChartTypeChart.PieExploded:
				case ChartTypeChart.PieBar:
				case ChartTypeChart.Pie3DExploded:
					series.ResembleType = ChartTypeChart.Pie;
					break;
				case ChartTypeChart.Doughnut:
				case ChartTypeChart.DoughnutExploded:
					series.ResembleType = ChartTypeChart.Doughnut;
					break;
				case ChartTypeChart.LineStacked:
				case ChartTypeChart.LineStackedWithDataMarkers:
					series.ResembleType = ChartTypeChart.LineStacked;
					break;
				case ChartTypeChart.AreaStacked:
				case ChartTypeChart.ColumnStacked:
					series.ResembleType = ChartTypeChart.ColumnStacked;
					break;
				case ChartTypeChart.Area100PercentStacked:
				case ChartTypeChart.Column100PercentStacked:
				case ChartTypeChart.Line100PercentStacked:
				case ChartTypeChart.Line100PercentStackedWithDataMarkers:
					series.ResembleType = ChartTypeChart.Column100PercentStacked;
					break;
				case ChartTypeChart.BarStacked:
					series.ResembleType = ChartTypeChart.BarStacked;
					break;
				case ChartTypeChart.Bar100PercentStacked:
					series.ResembleType = ChartTypeChart.Bar100PercentStacked;
					break;
				case ChartTypeChart.Scatter:
				case ChartTypeChart.ScatterConnectedByCurvesWithDataMarker:
				case ChartTypeChart.ScatterConnectedByCurvesWithoutDataMarker:
				case ChartTypeChart.ScatterConnectedByLinesWithDataMarker:
				case ChartTypeChart.ScatterConnectedByLinesWithoutDataMarker:
					series.ResembleType = ChartTypeChart.Scatter;
					break;
				case ChartTypeChart.Radar:
				case ChartTypeChart.RadarWithDataMarkers:
					series.ResembleType = ChartTypeChart.Radar;
					break;
				case ChartTypeChart.RadarFilled:
					series.ResembleType = ChartTypeChart.RadarFilled;
					break;
				case ChartTypeChart.Bubble:
				case ChartTypeChart.Bubble3D:
					series.ResembleType = ChartTypeChart.Bubble;
					break;                  
				case ChartTypeChart.Column3DStacked:
					series.ResembleType = ChartTypeChart.Column3DStacked;
					break;
				case ChartTypeChart.Column3D100PercentStacked:
					series.ResembleType = ChartTypeChart.Column3D100PercentStacked;
					break;
				}
			}
		}
		
		/// <summary>
		/// Applies per-series settings that depend on ResembleType, which must already be set.
		/// Pie-like types hide the axes and gridlines of their own axis group, and radar types
		/// switch the category axis to CategoryScale. Both of these also turn off the data table.
		/// The scatter flags are then set; primarySeries and secondSeries are read only when the
		/// category axes are not shared.
		/// </summary>
		private static void SetParameters(ChartRender2007 chart, SeriesCollectionRender2007 primarySeries, SeriesCollectionRender2007 secondSeries)
		{
			SeriesCollectionRender2007  inSeries = chart.NSeriesInternal;

			foreach(SeriesRender2007 series in inSeries)
			{
				// X error bars are turned off for every series except scatter and bubble.
				if(series.ResembleType != ChartTypeChart.Scatter  && series.ResembleType != ChartTypeChart.Bubble)
				{
					series.XErrorBarInternal.DisplayType = ErrorBarDisplayTypeChart.None;
				}
				switch(series.ResembleType)
				{
				case ChartTypeChart.Doughnut:
				case ChartTypeChart.Pie:
				case ChartTypeChart.Sunburst:
				case ChartTypeChart.Treemap:
					// IsColorVaried is forced on only when it is automatic, so an explicit setting
					// is left alone.
					if(series.IsColorVariedAuto)
					{
						series.IsColorVaried = true;
					}
					chart.IsDataTableShown = false;
					if(series.AxisGroup == AxisGroupTypeChart.PrimaryAxis)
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
				case ChartTypeChart.Radar:
				case ChartTypeChart.RadarFilled:
					chart.IsDataTableShown = false;
					if(series.AxisGroup == AxisGroupTypeChart.PrimaryAxis)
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
				}
			}
			// With a shared category axis, all series are assessed against the primary category
			// axis, and the resulting flags are copied to the secondary category axis.
			if(chart.CategoryAxisInternal.IsUseSameAxis)
			{
				SetParameterForScatter( inSeries, chart.CategoryAxisInternal );

				chart.Category2AxisInternal.IsCombineScatter = chart.CategoryAxisInternal.IsCombineScatter;
				chart.Category2AxisInternal.AxisBetweenCategories = chart.CategoryAxisInternal.AxisBetweenCategories;
			}
			else
			{
				SetParameterForScatter(primarySeries, chart.CategoryAxisInternal);
				SetParameterForScatter(secondSeries, chart.Category2AxisInternal);
			}
		}

		/// <summary>
		/// True only if the secondary category axis is hidden, the chart has a second series, the
		/// primary group is not scatter paired with a non-scatter secondary group, and the first
		/// secondary series is not a pie. Each condition that fails returns false immediately.
		/// </summary>
		private static bool HasSameCategoryAxis(
		    AxisRender2007 category2Axis, 
		    bool primaryIsScatter, 
		    bool secondaryIsScatter,
		    SeriesRender2007 firstSecondarySeries)
		{

		    if (category2Axis.IsVisible) 
			{
			    return false;
			}

		    if (!Chart2DHelperChart2007.IsHasSecondSeries(category2Axis.Chart)) 
			{
				return false;
			}

		    if (primaryIsScatter && !secondaryIsScatter) 
			{
			    return false;
			}

		    if (firstSecondarySeries.IsPieSeries) 
			{
			    return false;
			}

			return true;
		}
		/// <summary>
		/// Sets scatter flags on the axis. A mix of scatter and non-scatter series sets
		/// IsCombineScatter, plus a special combo type when CheckComboSeriesTypes returns true for
		/// column and scatter-with-lines. Series that are all scatter turn off
		/// AxisBetweenCategories and set IsAllScatter. An empty collection, or one with no scatter
		/// series, leaves the axis unchanged.
		/// </summary>
		private static void SetParameterForScatter(SeriesCollectionRender2007 nSeries, AxisRender2007 axis)
		{
			bool hasScatter = false;
			bool hasNotScatter = false;
			foreach(SeriesRender2007 series in nSeries)
			{
				if(series.ResembleType == ChartTypeChart.Scatter)
				{
					hasScatter = true;
				}
				else
				{
					hasNotScatter = true;
				}
			}
			if(hasScatter)
			{
				if(hasNotScatter)
				{
					axis.IsCombineScatter = true;
					ChartTypeChart[] containTypes = new ChartTypeChart[2]{ChartTypeChart.Column , ChartTypeChart.ScatterConnectedByLinesWithoutDataMarker };
					bool ret = Chart2DHelperChart2007.CheckComboSeriesTypes(nSeries, containTypes);

					
					if(ret)
					{
						axis.SpecialCombineSeriesType = ComboSeriesTypeChart.Column_ScatterConnectedByLinesWithoutDataMarker;
					}
				}
				else
				{
					axis.AxisBetweenCategories = false;
					axis.IsAllScatter = true;
				}
			}
		}
		/// <summary>
		/// True only when there is at least one scatter series and no other kind, so an empty
		/// collection returns false.
		/// </summary>
		private static bool IsAllScatter(SeriesCollectionRender2007 nSeries)
		{
			bool hasScatter = false;
			bool hasNotScatter = false;
			foreach(SeriesRender2007 series in nSeries)
			{
				if(series.ResembleType == ChartTypeChart.Scatter)
				{
					hasScatter = true;
				}
				else
				{
					hasNotScatter = true;
				}
			}
			if(hasScatter && !hasNotScatter)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Overrides the width only for Automatic formatting, so lines with other formatting keep
		/// their width.
		/// </summary>
		private static void SetLineWidth(LineRender line, int width)
		{
			if(line.Formatting == FormattingTypeChart.Automatic)
			{
				LineStyleRender lineStyle = line.LineStyleInternal; 
				lineStyle.Width = width;
			}
		}

		/// <summary>
		/// Takes the theme series colors for the chart's style, one per series. Waterfall charts
		/// are forced to three colors.
		/// </summary>
		private static System.Drawing.Color[] GetSeriesFmtOvrsColors(ChartRender2007 c)
		{
			int count = c.NSeries.Count;
			if (c.Type == ChartTypeChart.Waterfall) count = 3;
						
			System.Drawing.Color[] colors = c.Themes.ThemeColors.GetSeriesColor(c.StyleIndex, count);

			// Format overrides with ids 0, 1 and 2 each replace the color at the same index when
			// they carry a color, resolved against the source workbook.
			if (c.SourceChart.FmtOvrs != null)
			{
				Aspose.Cells.Charts.ChartFmtOvr fmt = c.SourceChart.FmtOvrs.GetById(0);
				if (fmt != null && fmt.Color != null)
				{
					colors[0] = fmt.Color.GetDisplayColor(c.SourceChart.Worksheet.Workbook);
				}
				fmt = c.SourceChart.FmtOvrs.GetById(1);
				if (fmt != null && fmt.Color != null)
				{
					colors[1] = fmt.Color.GetDisplayColor(c.SourceChart.Worksheet.Workbook);
				}
				fmt = c.SourceChart.FmtOvrs.GetById(2);
				if (fmt != null && fmt.Color != null)
				{
					colors[2] = fmt.Color.GetDisplayColor(c.SourceChart.Worksheet.Workbook);
				}
			}
						
			return colors;
		}
	}
}
