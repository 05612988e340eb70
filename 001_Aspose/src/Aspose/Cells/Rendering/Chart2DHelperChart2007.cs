/*
 * Lays out a 2D chart before it is drawn. Series are split into primary and secondary axis groups,
 * and the code decides whether the two category axes merge into one. The plot rectangle is then
 * carved out of the chart area by taking away space for the title, legend, axis titles, data table
 * and tick labels. Scales are computed between these steps, because label sizes depend on the
 * scales and the plot size feeds back into scale spacing. Some scale passes are therefore rerun
 * after the rectangle shrinks. Last, each visible axis gets start and end points inside the final
 * plot rectangle, and the chart is flagged as calculated.
 */
using System;
using Aspose.Cells.Drawing;
using Aspose.Cells.Charts;
using System.Drawing;

namespace Aspose.Cells.Rendering
{
	internal partial struct Chart2DHelperChart2007
	{
		
		/// <summary>
		/// Calculates the object by chart.
		/// </summary>
		/// <param name="chart">The chart.</param>
		internal static void Calculate(ChartRender2007 chart)
		{
			// The graphics object is the measuring surface for the legend, axis-label and
			// data-table size calls below. It is passed down, not drawn on here.
			AbstractGraphics graphics = chart.Graphics;

			// nseries and chart.NSeriesInternal are the same collection. Both names are used
			// below: nseries mostly where all series feed a shared axis, the property where
			// series-level flags are set.
			SeriesCollectionRender2007 nseries = chart.NSeriesInternal;
			// With no series, or a maximum point count of zero across all series, the method does
			// nothing at all. IsCalculated is not set on this path either, so the chart keeps
			// whatever calculated state it already had.
			if(chart.NSeriesInternal.Count == 0 || GetMaxPointsCount(chart.NSeriesInternal.ListSeries) == 0)
			{
			}
			else
			{
				// CheckChart inspects the chart as a whole. Any result other than the empty string
				// forces a single-axis layout for the whole chart.
				string secRenderInfo = CheckChart(chart);
				if(secRenderInfo != "")
				{
					// Every series is taken off the secondary axis here, before the grouping loop
					// below reads AxisGroup.
					foreach(SeriesRender2007 sr in nseries)
					{
						sr.PlotOnSecondAxis = false; 
					}
				}

				SeriesCollectionRender2007 primarySeries = new SeriesCollectionRender2007(chart);
				SeriesCollectionRender2007 secondarySeries = new SeriesCollectionRender2007(chart); 

				// Each series goes into exactly one group. Any AxisGroup other than PrimaryAxis
				// counts as secondary, and both groups keep the order of nseries.
				foreach(SeriesRender2007 series in nseries)
				{
					if(series.AxisGroup == AxisGroupTypeChart.PrimaryAxis)
					{
						primarySeries.Add(series); 
					}
					else
					{
						secondarySeries.Add(series); 
					}					
				}

				// Only the primary group is stored on the chart. The secondary group stays a local
				// and is passed explicitly to every helper that needs it.
				chart.primarySeries = primarySeries; 

				// The first primary series stands in for the whole primary group whenever a
				// chart-type decision is made below, for example pie legend handling, radar
				// exclusions and scatter label handling.
				SeriesRender2007 primarySeriesResembleToRender = primarySeries.GetInternalSeries(0); 
				SeriesRender2007 secondarySeriesResembleToRender = new SeriesRender2007(chart, null, ChartTypeChart.Column); 
				if(secondarySeries.Count > 0)
				{
					secondarySeriesResembleToRender = secondarySeries.GetInternalSeries(0);
				}

				SetParameters(chart, primarySeries, secondarySeries); 

				
				// "Display axis same as bar" is the orientation switch used throughout the method.
				// When true, the category axis is laid out vertically and the value axis
				// horizontally, which is why the width and height budgets swap in each branch
				// below.
				bool isPrimaryDisplayAxisSameAsBar = IsDisplayAxisSameAsBar(primarySeriesResembleToRender.ResembleType); 
				bool isSecondaryDisplayAxisSameAsBar = IsDisplayAxisSameAsBar(secondarySeriesResembleToRender.ResembleType); 
				bool isPrimaryAllScatter = IsAllScatter(primarySeries); 
				bool isSecondaryAllScatter = IsAllScatter(secondarySeries); 
				// The two category axes are merged only when HasSameCategoryAxis agrees and both
				// groups share one orientation. Otherwise each group's scatter settings go to its
				// own category axis.
				if(HasSameCategoryAxis(chart.Category2AxisInternal, isPrimaryAllScatter, isSecondaryAllScatter, secondarySeriesResembleToRender))
				{
					if(isPrimaryDisplayAxisSameAsBar == isSecondaryDisplayAxisSameAsBar)
					{
						// In the merged case, scatter parameters are worked out once over all
						// series against the primary category axis. The secondary axis then copies
						// the results.
						SetParameterForScatter(nseries, chart.CategoryAxisInternal);
							
						chart.Category2AxisInternal.IsCombineScatter = chart.CategoryAxisInternal.IsCombineScatter; 
						chart.Category2AxisInternal.SpecialCombineSeriesType = chart.CategoryAxisInternal.SpecialCombineSeriesType; 

						// This test must run before the next assignment overwrites Category2's
						// AxisBetweenCategories. If primary is not between categories but
						// secondary is, both axes get IsAddUnit before the secondary setting is
						// replaced by the primary one.
						if(!chart.CategoryAxisInternal.AxisBetweenCategories && chart.Category2AxisInternal.AxisBetweenCategories)
						{
							chart.CategoryAxisInternal.IsAddUnit = true; 
							chart.Category2AxisInternal.IsAddUnit = true; 
						}
							
						chart.Category2AxisInternal.AxisBetweenCategories = chart.CategoryAxisInternal.AxisBetweenCategories; 

						// IsUseSameAxis is the flag read later to decide whether category scales
						// are built from all series, and whether Category2 copies its scale, units
						// and labels from the primary category axis.
						chart.Category2AxisInternal.IsUseSameAxis = true; 
						chart.CategoryAxisInternal.IsUseSameAxis = true;  
					}
					else
					{
						SetParameterForScatter(primarySeries, chart.CategoryAxisInternal);
						SetParameterForScatter(secondarySeries, chart.Category2AxisInternal);
					}				
				}
				else
				{					
					SetParameterForScatter(primarySeries, chart.CategoryAxisInternal);
					SetParameterForScatter(secondarySeries, chart.Category2AxisInternal);
				}

				// The custom-label flags are raised whenever the public series collection carries
				// any category labels, so that later label code knows the labels came from the
				// chart rather than being generated.
				if(chart.NSeries.CategoryLabels.Count > 0)
				{
					chart.NSeriesInternal.HasCustomCategoryLabels = true; 
				}
				if(chart.NSeries.Category2Labels.Count > 0)
				{
					chart.NSeriesInternal.HasCustomCategory2Labels = true; 
				}

				// Multi-level category labels are split in two: the parent levels go to Categories
				// and Categories2, and the first (innermost) level becomes the label list the axes
				// render. The level count of Categories is used later to size the category axis.
				chart.NSeriesInternal.Categories = GetParentCategoryLabelList(chart.NSeriesInternal.CategoryLabels); 
				chart.NSeriesInternal.Categories2 = GetParentCategoryLabelList(chart.NSeriesInternal.Category2Labels);

				chart.NSeriesInternal.CategoryLabelsInternal = GetFirstLevelCategoryLabelList(chart.NSeriesInternal.CategoryLabels);
				chart.NSeriesInternal.Category2LabelsInternal = GetFirstLevelCategoryLabelList(chart.NSeriesInternal.Category2Labels);
				
				// With one shared category axis, Category2 takes both the axis settings and the
				// labels of the primary category axis. This has to happen before tick lengths are
				// set and before points are trimmed against the label lists.
				if(chart.Category2AxisInternal.IsUseSameAxis)
				{
					SetX2SameAsX1(chart.Category2Axis, chart.CategoryAxis); 
					SetLabel2SameAsLabel1(chart); 
				}
				SetTickLengthByFont(chart); 

				// Series points beyond what each category axis and its label list allow are
				// dropped group by group, so that the min/max passes below only see points that
				// will be plotted.
				UtilChart2007.RemoveExcrescentSeriesPoints(chart.CategoryAxisInternal, chart.NSeriesInternal.CategoryLabelsInternal, primarySeries);
				UtilChart2007.RemoveExcrescentSeriesPoints(chart.Category2AxisInternal, chart.NSeriesInternal.Category2LabelsInternal, secondarySeries);
                
				// Point values are adjusted for logarithmic axes per group, before any min/max
				// search, so that the value ranges below are built from the adjusted values.
				ChartUtil.SetPointValueForLog(chart.CategoryAxisInternal, chart.ValueAxisInternal, primarySeries, primarySeriesResembleToRender); 
				ChartUtil.SetPointValueForLog(chart.Category2AxisInternal, chart.Value2AxisInternal, secondarySeries, secondarySeriesResembleToRender);
				
				SetAxisPositionType(chart, isPrimaryDisplayAxisSameAsBar, isSecondaryDisplayAxisSameAsBar);
			

	
				// Whether the legend lists points instead of series is decided once and stored on
				// the legend. The pie and doughnut legend branch below also reads it.
				bool isRenderLengendByPoint = LegendHelperChart2007.IsRenderLengendByPoint(chart);
				
				chart.LegendInternal.IsRenderLengendByPoint = isRenderLengendByPoint;
                
				// Colors are assigned and the blank margins refreshed before the first plot
				// rectangle is built, because that rectangle is made from the plot-blank margins.
				SetAutoPlotColor(chart);
				chart.BlankHelper.plotBlank.RefreshBlankValues(chart.ValueAxisInternal);

				// The starting plot rectangle is the chart position less the four blank margins.
				// For a position of (10, 10, 400, 300) with all margins 5, it is (15, 15, 390,
				// 290). Each later section shrinks or moves this rectangle.
				Rectangle plotRect = new Rectangle(chart.BlankHelper.plotBlank.Left + chart.Position.X
					, chart.BlankHelper.plotBlank.Top + chart.Position.Y
					, chart.Position.Width - chart.BlankHelper.plotBlank.Left - chart.BlankHelper.plotBlank.Right, chart.Position.Height - chart.BlankHelper.plotBlank.Top  - chart.BlankHelper.plotBlank.Bottom); 

				// The pie rectangle starts at the origin, 4 pixels smaller in each dimension than
				// the chart. The title section below may push its top down.
				chart.PieBlankRect = new Rectangle(0, 0, chart.Position.Width - 4, chart.Position.Height - 4);
				
				#region //Set Chart title position and rect
				if(chart.TitleInternal.IsVisible)
				{
					// The title may use 81% of the chart width, or 85% when its font is larger
					// than 20, and half the chart height. The title frame measures itself within
					// that box.
					float ratio = 0.81f; 
					if(chart.TitleInternal.ChartFrameInternal.Font.Size > 20)
					{
						ratio = 0.85f; 
					}
					SizeF maxSize = new SizeF(chart.Width*ratio, chart.Height*0.5f); 
					Size titleSize = chart.TitleInternal.GetTitleSize(maxSize);

					// The title is centered horizontally across the chart width and placed 8
					// pixels below the chart top. For a chart 400 wide and a title 100 wide, X is
					// 150.
					chart.TitleInternal.ChartFrameInternal.DefaultRect.X = (chart.Width - titleSize.Width)/2; 
					chart.TitleInternal.ChartFrameInternal.DefaultRect.Y = chart.Position.Y + 8;
					chart.TitleInternal.ChartFrameInternal.DefaultRect.Size = titleSize; 

					// An overlay title leaves the plot area untouched. Otherwise the plot moves
					// down by the title height plus 8, while the pie rectangle moves by the title
					// height plus PlotBlank.
					if(!chart.Title.OverLay)
					{
						plotRect.Y += titleSize.Height + 8; 
						plotRect.Height -= titleSize.Height + 8;
						chart.PieBlankRect.Y += titleSize.Height + Chart2DHelperChart2007.PlotBlank; 
						chart.PieBlankRect.Height -= titleSize.Height + Chart2DHelperChart2007.PlotBlank;
					}
				}
				#endregion
				
				#region //Set legend position and plotRect
				if(chart.IsLegendShown)
				{
					// The point-based legend path is used only when nothing is on the secondary
					// axis and the primary group is a pie or doughnut, or the legend lists points.
					// Every other chart takes the series-based legend path in the else branch.
					if(secondarySeries.Count == 0 &&
						(primarySeriesResembleToRender.ResembleType == ChartTypeChart.Pie || primarySeriesResembleToRender.ResembleType == ChartTypeChart.Doughnut ||
						isRenderLengendByPoint))
					{
						SeriesRender2007 tempSeries = primarySeriesResembleToRender; 
						// For doughnuts, the series with the most points is chosen to feed the
						// legend, scanning from index 1. If series 0 has 3 points and series 2 has
						// 5, tempSeries becomes series 2. A series with null points is skipped.
						if(primarySeriesResembleToRender.Type == ChartTypeChart.Doughnut ||
							primarySeriesResembleToRender.Type == ChartTypeChart.DoughnutExploded)
						{
							for(int temp = 1; temp < chart.NSeriesInternal.Count; temp++)
							{
								if(chart.NSeriesInternal[temp].Points != null && tempSeries.PointsInternal != null)
								{
									if(chart.NSeriesInternal[temp].Points.Count > tempSeries.PointsInternal.Count)
									{
										tempSeries = chart.NSeriesInternal.GetInternalSeries(temp); 
									}
								}
							}
						}
						// When CheckDoughnutChartLegendShow holds, the legend is built the same
						// way as for multi-series charts. Otherwise the entries come from
						// tempSeries' points. Both paths shrink plotRect through the ref argument
						// to make room for the legend.
						if(CheckDoughnutChartLegendShow(primarySeriesResembleToRender, tempSeries, primarySeries, chart))
						{
							SetDisplayEntries(chart, isPrimaryDisplayAxisSameAsBar, isSecondaryDisplayAxisSameAsBar);	
							LegendHelperChart2007.SetLegendPositionAndAdjustPlotTrend(graphics, chart.LegendInternal, ref plotRect); 
						}
						else
						{						
							SetDisplayEntries(chart, tempSeries); 
							LegendHelperChart2007.SetLegendPositionAndAdjustPlot(graphics, chart.LegendInternal, tempSeries, ref plotRect);
						}
					}
					else
					{
						SetDisplayEntries(chart, isPrimaryDisplayAxisSameAsBar, isSecondaryDisplayAxisSameAsBar);	
						LegendHelperChart2007.SetLegendPositionAndAdjustPlotTrend(graphics, chart.LegendInternal, ref plotRect); 
					}
				}
				#endregion

				// rect is a snapshot of the plot area after the title and legend. The tick-label
				// overflow checks near the end measure how much slack plotRect has inside it. For
				// a custom plot area it is replaced below by the custom rectangle.
				Rectangle rect = plotRect; 
				
				#region //Adjust region size from axis title
				// Axis titles are handled in a fixed order: category, secondary value, value,
				// secondary category. Each call to AdjustRectByAxisTitle takes the measured title
				// size out of plotRect, so the later titles see a smaller rectangle.
				if(chart.CategoryAxisInternal.TitleInternal.IsVisible)
				{
					SetAxisTitleRotation(chart.CategoryAxisInternal, isPrimaryDisplayAxisSameAsBar);
					SizeF maxSize = new SizeF();
					// A vertical category axis (bar orientation) may have a title up to 20% of the
					// chart width and 80% of its height. A horizontal one gets the transposed
					// budget.
					if(isPrimaryDisplayAxisSameAsBar)
					{
						maxSize = new SizeF(chart.Width*0.2f, chart.Height*0.8f); 
					}
					else
					{
						maxSize = new SizeF(chart.Width*0.8f, chart.Height*0.2f); 
					}

					Size titleSize = chart.CategoryAxisInternal.TitleInternal.GetTitleSize(maxSize);
					// IsTitleNear is set to false when exactly one of two things holds: the value
					// axis crosses at its maximum, or its plot order is reversed. If both hold or
					// neither does, the flag keeps its current value.
					if(chart.ValueAxisInternal.CrossType == CrossTypeChart.Maximum && !chart.ValueAxisInternal.IsPlotOrderReversed)
					{
						chart.CategoryAxisInternal.IsTitleNear = false;
					}
					else if(chart.ValueAxisInternal.CrossType != CrossTypeChart.Maximum && chart.ValueAxisInternal.IsPlotOrderReversed)
					{
						chart.CategoryAxisInternal.IsTitleNear = false;
					}
					AdjustRectByAxisTitle(chart.CategoryAxisInternal, ref plotRect, 
						isPrimaryDisplayAxisSameAsBar, titleSize);
				}

				// Secondary axis titles are laid out only when secondary series exist. A visible
				// title with no series on that axis takes no room.
				if(chart.Value2AxisInternal.TitleInternal.IsVisible && secondarySeries.Count > 0)
				{
					SetAxisTitleRotation(chart.Value2AxisInternal, isSecondaryDisplayAxisSameAsBar);
					SizeF maxSize = new SizeF();
					// The size budget here follows the primary orientation flag, while the
					// rotation on the line above follows the secondary flag.
					if(isPrimaryDisplayAxisSameAsBar)
					{
						maxSize = new SizeF(chart.Width*0.8f, chart.Height*0.2f); 
					}
					else
					{
						maxSize = new SizeF(chart.Width*0.2f, chart.Height*0.8f); 
					}

					Size titleSize = chart.Value2AxisInternal.TitleInternal.GetTitleSize(maxSize);
					// The secondary value title goes on the side opposite the primary axis that
					// runs parallel to it. That is the value axis when both groups share an
					// orientation, and the category axis otherwise. ValueAxis.IsTitleNear has not
					// yet been updated at this point, because the value-axis title section comes
					// after this one.
					if(isPrimaryDisplayAxisSameAsBar == isSecondaryDisplayAxisSameAsBar)
					{
						chart.Value2AxisInternal.IsTitleNear = !chart.ValueAxisInternal.IsTitleNear;
					}
					else
					{
						chart.Value2AxisInternal.IsTitleNear = !chart.CategoryAxisInternal.IsTitleNear;
					}
					AdjustRectByAxisTitle(chart.Value2AxisInternal, ref plotRect, 
						isSecondaryDisplayAxisSameAsBar, titleSize);
				}

				if(chart.ValueAxisInternal.TitleInternal.IsVisible)
				{
					SetAxisTitleRotation(chart.ValueAxisInternal, isPrimaryDisplayAxisSameAsBar);
					SizeF maxSize = new SizeF();
					if(isPrimaryDisplayAxisSameAsBar)
					{
						maxSize = new SizeF(chart.Width*0.8f, chart.Height*0.2f); 
					}
					else
					{
						maxSize = new SizeF(chart.Width*0.2f, chart.Height*0.8f); 
						// A value-axis title rotated to exactly ±90 degrees gets 1.5 times the
						// width budget, which is 30% of the chart width instead of 20%.
						if(Math.Abs(chart.ValueAxisInternal.TitleInternal.Rotation) == 90)
						{
							maxSize.Width *= 1.5f; 
						}
					}
					Size titleSize = chart.ValueAxisInternal.TitleInternal.GetTitleSize(maxSize);
					// This uses the same exactly-one-of rule as the category title above, this
					// time reading the category axis's crossing and plot order.
					if(chart.CategoryAxisInternal.CrossType == CrossTypeChart.Maximum && !chart.CategoryAxisInternal.IsPlotOrderReversed)
					{
						chart.ValueAxisInternal.IsTitleNear = false;
					}
					else if(chart.CategoryAxisInternal.CrossType != CrossTypeChart.Maximum && chart.CategoryAxisInternal.IsPlotOrderReversed)
					{
						chart.ValueAxisInternal.IsTitleNear = false;
					}
					AdjustRectByAxisTitle(chart.ValueAxisInternal, ref plotRect, 
						isPrimaryDisplayAxisSameAsBar, titleSize);
				}

				if(chart.Category2AxisInternal.TitleInternal.IsVisible && secondarySeries.Count > 0)
				{
					SetAxisTitleRotation(chart.Category2AxisInternal, isSecondaryDisplayAxisSameAsBar);
					SizeF maxSize = new SizeF();
					if(isPrimaryDisplayAxisSameAsBar)
					{
						maxSize = new SizeF(chart.Width*0.2f, chart.Height*0.8f); 
					}
					else
					{
						maxSize = new SizeF(chart.Width*0.8f, chart.Height*0.2f); 
					}
					Size titleSize = chart.Category2AxisInternal.TitleInternal.GetTitleSize(maxSize);
					// The secondary category title takes the opposite side of its parallel primary
					// axis. That is the category axis with matching orientation, otherwise the
					// value axis, whose IsTitleNear is final by now.
					if(isPrimaryDisplayAxisSameAsBar == isSecondaryDisplayAxisSameAsBar)
					{
						chart.Category2AxisInternal.IsTitleNear = !chart.CategoryAxisInternal.IsTitleNear;
					}
					else
					{
						chart.Category2AxisInternal.IsTitleNear = !chart.ValueAxisInternal.IsTitleNear;
					}
					AdjustRectByAxisTitle(chart.Category2AxisInternal, ref plotRect, 
						isSecondaryDisplayAxisSameAsBar, titleSize);
				}
				#endregion

				// The legend is repositioned against the plot rectangle as it stands after all
				// axis titles have been taken out.
				LegendHelperChart2007.SetAdjustLegendPosition(chart.LegendInternal, plotRect); 
			
				// defaultPlotRect and primaryRect are the rectangles the value scales are fitted
				// to, for the primary and secondary value axes. adjustRect is the unscaled chart
				// size, which the category label sizing uses as its outer limit.
				Rectangle defaultPlotRect = new Rectangle(plotRect.X, plotRect.Y, plotRect.Width, plotRect.Height); 
				Rectangle primaryRect = new Rectangle(plotRect.X, plotRect.Y, plotRect.Width, plotRect.Height);
				Rectangle adjustRect = new Rectangle(0, 0, chart.OriginalWidth, chart.OriginalHeight); 

				#region //Test the custom plot area
				// For a manual plot area, negative fractions are clipped to zero and the lost part
				// is taken from the size. With a Y fraction of -0.05 and a height ratio of 0.9,
				// the result is Y 0 and height 0.85.
				if(!chart.PlotAreaInternal.IsSizeAuto)
				{
                                      if (chart.PlotAreaInternal.RectangleFraction.Y < 0) 
                                      {
                                          chart.PlotAreaInternal.HeightRatioToChart += chart.PlotAreaInternal.RectangleFraction.Y; 
                                          chart.PlotAreaInternal.YRatioToChart = 0; 
                                      }

                                      if (chart.PlotAreaInternal.RectangleFraction.X < 0) 
                                      {
                                          chart.PlotAreaInternal.WidthRatioToChart += chart.PlotAreaInternal.RectangleFraction.X; 
                                          chart.PlotAreaInternal.XRatioToChart = 0; 
                                      }

                                      //Now check ratio + fraction > 1
                                      if (chart.PlotAreaInternal.WidthRatioToChart + chart.PlotAreaInternal.XRatioToChart > 1) 
                                      {
                                          chart.PlotAreaInternal.WidthRatioToChart = 1 - chart.PlotAreaInternal.XRatioToChart; 
                                      }

                                      if (chart.PlotAreaInternal.HeightRatioToChart + chart.PlotAreaInternal.YRatioToChart > 1) 
                                      {
                                          chart.PlotAreaInternal.HeightRatioToChart = 1- chart.PlotAreaInternal.YRatioToChart; 
                                      }

					// The ratios are turned into pixels, and any part still past the right or
					// bottom chart edge is cut off. A plot starting at X 350 with width 100 on a
					// chart 400 wide ends up with width 50.
					plotRect.X = chart.PlotAreaInternal.GetPixelX(); 
					plotRect.Y = chart.PlotAreaInternal.GetPixelY();
					plotRect.Width = chart.PlotAreaInternal.GetPixelWidth();
					plotRect.Height = chart.PlotAreaInternal.GetPixelHeight();

                                      if (plotRect.Right > chart.Width) 
                                      {
                                          plotRect.Width = chart.Width - plotRect.X; 
                                      }

                                      if (plotRect.Bottom > chart.Height) 
                                      {
                                          plotRect.Height = chart.Height - plotRect.Y; 
                                      }

					//Store the original plot area
					rect = UtilDrawing.DeepClone(plotRect); 
				}
                // The bounding box starts equal to the plot rectangle. In inner mode the
                // data-table and tick-overflow steps below grow this box instead of shrinking the
                // plot.
                chart.SetBoundingBox(plotRect.X,
                plotRect.Y,
                plotRect.Width,
                plotRect.Height);

				chart.PlotAreaInternal.DefaultRect = new Rectangle(plotRect.X, plotRect.Y, plotRect.Width, plotRect.Height);
				
				#endregion

				// originalPlotRect stays fixed from here on. Every display-unit label below is
				// measured against it, so those labels do not depend on later shrinking of the
				// plot.
				Rectangle originalPlotRect = new Rectangle(plotRect.X, plotRect.Y, plotRect.Width, plotRect.Height); 
				
				// For column charts with a bottom legend, the value-scale rectangles lose
				// DataTableBlank of height. Column charts without a bottom legend keep their
				// pre-custom sizes. All other types take the current plot size, which differs from
				// before only when a manual plot area was applied.
				if(primarySeriesResembleToRender.ResembleType == ChartTypeChart.Column)
				{
					if(chart.IsLegendShown && chart.Legend.LegendPosition == LegendPositionTypeChart.Bottom)
					{
						defaultPlotRect.Height -= Chart2DHelperChart2007.DataTableBlank; 
						primaryRect.Height = defaultPlotRect.Height;
					}
				}
				else
				{
					defaultPlotRect.Size = plotRect.Size; 
					primaryRect.Size = plotRect.Size; 
				}

				#region //Consider the data table
				bool addMoreRow = false; 
				// Time-scale category axes and bar charts are treated alike for the data table.
				// The table is laid out as a separate band under the plot, and its actual
				// rectangle is set here.
				bool istimedescale = IsTimeCategoryType(chart.CategoryAxisInternal) || IsBarChart(chart.Type); 
				int dataTableRectHeight = 0; 
				if(!UtilDrawing.IsEmptySize(plotRect) && chart.IsDataTableShown)
				{
					SetEntriesInChartTable(chart); 
					// When no axis is bar-oriented and the axis is not time-scaled, the table's
					// rows take over from the category labels. Category tick labels and marks are
					// hidden on both category axes, and addMoreRow later skips category label
					// sizing.
					if(!isPrimaryDisplayAxisSameAsBar && !isSecondaryDisplayAxisSameAsBar && !istimedescale)
					{
						chart.CategoryAxisInternal.TickMarkLabelPosition = TickLabelPositionTypeChart.None; 
						chart.CategoryAxis.MajorTickMark = TickMarkTypeChart.None; 
						chart.CategoryAxis.MinorTickMark = TickMarkTypeChart.None; 
						chart.Category2AxisInternal.TickMarkLabelPosition = TickLabelPositionTypeChart.None; 
						chart.Category2Axis.MajorTickMark = TickMarkTypeChart.None; 
						chart.Category2Axis.MinorTickMark = TickMarkTypeChart.None; 
						addMoreRow = true; 
					}
					Size legendSizeInTable = ChartDataTableHelperChart2007.GetLegendSizeInTable(graphics, chart.ChartDataTableInternal); 
					chart.ChartDataTableInternal.LegendSize = legendSizeInTable;
					int labelHeightInTable = ChartDataTableHelperChart2007.GetCategoryLabelHeight(graphics, chart.ChartDataTableInternal, plotRect); 
					chart.ChartDataTableInternal.CategoryLabelHeight = labelHeightInTable; 
					// The table band is the height of the legend column plus the category label
					// row. Its width is taken from the left of the plot.
					dataTableRectHeight = legendSizeInTable.Height + labelHeightInTable; 
					// With an automatic plot, the plot moves right by the legend column width and
					// loses the table height less 2, but never drops below 20 pixels. A height of
					// 200 with a table of 62 gives 140. A table of 300 gives 20.
					if(chart.PlotAreaInternal.IsSizeAuto)
					{
						plotRect.X += legendSizeInTable.Width; 
						plotRect.Width -= legendSizeInTable.Width; 
						if(dataTableRectHeight - 2 < plotRect.Height - 20)
						{							
							plotRect.Height -= dataTableRectHeight - 2; 
						}
						else
						{
							plotRect.Height = 20; 
						}

						// The table band is placed directly under the shrunk plot. The plot is
						// then trimmed by DataTableBlank to leave a gap above the table.
						if(istimedescale)
						{
							chart.ChartDataTableInternal.ActualRect.X = plotRect.X; 
							chart.ChartDataTableInternal.ActualRect.Y = plotRect.Bottom; 
							chart.ChartDataTableInternal.ActualRect.Width = plotRect.Width; 						
							plotRect.Height -= Chart2DHelperChart2007.DataTableBlank; 
						}
					}
					else
					{
						if(chart.IsInnerMode)
						{
							// With a manual plot in inner mode, the plot keeps its size. Instead
							// the bounding box grows left by the legend column width and down by
							// the table height less 2.
							chart.BoundingBox_X -= legendSizeInTable.Width; 
							chart.BoundingBox_Width += legendSizeInTable.Width; 							
							chart.BoundingBox_Height += dataTableRectHeight - 2; 

							if(istimedescale)
							{
								// If the table band would run past the chart bottom (chart height
								// less PlotBlank, table height and DataTableBlank), the plot and
								// the bounding box both lose the overlap. The custom plot area is
								// then flagged as invalid.
								if(chart.Height - Chart2DHelperChart2007.PlotBlank - dataTableRectHeight - Chart2DHelperChart2007.DataTableBlank 
									< plotRect.Bottom)
								{
									int adjustHeight = plotRect.Bottom - (chart.Height - Chart2DHelperChart2007.PlotBlank - 
										dataTableRectHeight - Chart2DHelperChart2007.DataTableBlank); 
									plotRect.Height -= adjustHeight; 
									chart.BoundingBox_Height -= adjustHeight; 
									chart.IsCustomizedPlotAreaInvalid = true; 
								}
								chart.ChartDataTableInternal.ActualRect.Y = plotRect.Bottom + Chart2DHelperChart2007.DataTableBlank; 
							}
							else
							{
								if(chart.ValueAxisInternal.TitleInternal.IsVisible)
								{
									// Without a time scale, a visible value-axis title that the
									// table's legend column would reach is cleared by moving the
									// plot right by that title's width less 4.
									if(legendSizeInTable.Width >= plotRect.X)
									{
										plotRect.X += chart.ValueAxisInternal.TitleInternal.ChartFrameInternal.DefaultRect.Size.Width - 4; 
									}
								}
							}
						}
						else
						{
							plotRect.X += legendSizeInTable.Width; 
							plotRect.Width -= legendSizeInTable.Width; 
							plotRect.Height -= dataTableRectHeight - 2; 
						
							if(istimedescale)
							{
								chart.ChartDataTableInternal.ActualRect.X = plotRect.X; 
								chart.ChartDataTableInternal.ActualRect.Y = plotRect.Bottom; 
								chart.ChartDataTableInternal.ActualRect.Width = plotRect.Width; 							
								plotRect.Height -= Chart2DHelperChart2007.DataTableBlank; 
							}
						}
					}
				}
                #endregion

                #region //process the case legend size > plot hight
                // If the plot has lost more than PlotBlank of height against defaultPlotRect, the
                // value-scale rectangle shrinks too, but by at most a reserve: 25 above 75 pixels
                // of height, 18 above 50, and 15 otherwise. With a default height of 300 and a
                // shortfall of 40, the height drops by 25 to 275.
                if (defaultPlotRect.Height - Chart2DHelperChart2007.PlotBlank > plotRect.Height)
                {
                    int adjustHeight = defaultPlotRect.Height - plotRect.Height - Chart2DHelperChart2007.PlotBlank;
                    int reserveAdjustHeight = 15;
                    
                    if (defaultPlotRect.Height > 75)
                        reserveAdjustHeight = 25;
                    else if (defaultPlotRect.Height > 50)
                        reserveAdjustHeight = 18;
                    
                    defaultPlotRect.Height -= System.Math.Min(adjustHeight, reserveAdjustHeight);
                }
                #endregion

                // The category axis's auto flags are taken before any scale pass, so the category
                // scale can be rebuilt from the same settings near the end. isMinOnTop holds
                // IsAutoMaximum and isMaxOnTop holds IsAutoMinimum, and they are restored in that
                // same pairing.
                bool isAutoCategoryMajorUnit = chart.CategoryAxisInternal.IsAutoMajorUnit;
				bool isAutoCategoryMinorUnit = chart.CategoryAxisInternal.IsAutoMinorUnit;
				bool isMinOnTop = chart.CategoryAxisInternal.IsAutoMaximum; 
				bool isMaxOnTop = chart.CategoryAxisInternal.IsAutoMinimum; 	

                bool isSameValueAxis = IsUsingSameValueAxis(chart, primarySeries.ListSeries, secondarySeries.ListSeries);
				// A bubble primary group is also treated as sharing one value axis when the
				// category axis combines scatter, the secondary value axis is hidden and secondary
				// series exist.
				isSameValueAxis = isSameValueAxis || (chart.CategoryAxisInternal.IsCombineScatter && !chart.Value2AxisInternal.IsVisible && 
					secondarySeries.Count > 0 && primarySeriesResembleToRender.Type == ChartTypeChart.Bubble) ; 
				
                #region trendline preparation
                double predictForward = 0;
				double predictInversion = 0;
				bool hasForecast = false; 
				// Forecast trendlines are searched over all series when the value axis is shared,
				// and over the primary group otherwise. predictForward and predictInversion come
				// back as the forecast extents.
				if(isSameValueAxis)
				{
					hasForecast = TrendlineHelperChart2007.HasForecastTrendline(nseries, out predictForward, out predictInversion); 
				}
				else
				{
					hasForecast = TrendlineHelperChart2007.HasForecastTrendline(primarySeries, out predictForward, out predictInversion); 
				}
				if(hasForecast)
				{
					//first get scales because for time base trend we need information of scales
					if(chart.CategoryAxisInternal.IsUseSameAxis)
					{
						// These category scales are built only to feed the trendline setup. The
						// category scale section further down builds them again from the same
						// inputs.
						GetXScales(graphics, chart.CategoryAxisInternal, chart.CategoryAxisInternal.Scales, plotRect, primarySeriesResembleToRender.ResembleType, nseries, isPrimaryDisplayAxisSameAsBar); 
						if(isMinOnTop || isMaxOnTop)
						{
							ChangeScalesByErrorBar(chart.CategoryAxisInternal, nseries, isMinOnTop, isMaxOnTop);
						}

					}
					else
					{
						GetXScales(graphics, chart.CategoryAxisInternal, chart.CategoryAxisInternal.Scales, plotRect, primarySeriesResembleToRender.ResembleType, primarySeries, isPrimaryDisplayAxisSameAsBar); 
						if(isMinOnTop || isMaxOnTop)
						{
							ChangeScalesByErrorBar(chart.CategoryAxisInternal, primarySeries, isMinOnTop, isMaxOnTop);
						}
					}
					if(isSameValueAxis)
					{
						TrendlineHelperChart2007.Init(chart, nseries);
					}
					else
					{
						TrendlineHelperChart2007.Init(chart, primarySeries);
					}
				}

				#endregion   
				#region Get store data from series
				int maxCountofPoints = GetMaxPointsCount(primarySeries.ListSeries); 
				//if the chart has only secondary series maxCountofPoints will be 0,
				//hence record the secondary count here for later usage
				int secondaryMaxPointCount = GetMaxPointsCount(secondarySeries.ListSeries); 
				#endregion
				
				bool isSucceed = false; 
				double hteMinValue;
				double hteMaxValue;
				double hruleMinValue;
				double hruleMaxValue;
				#region get MinY MaxY
				// With a shared value axis, one min/max is taken over both groups and widened by
				// any forecast. It is stored on the chart, so the secondary passes below reuse it
				// instead of searching again.
				if(isSameValueAxis)
				{
					AxisRender2007 sameAxis = GetSameValueAxis(chart); 
					isSucceed = GetSameMinMaxValues(primarySeries.ListSeries, secondarySeries.ListSeries, out hteMinValue, out hteMaxValue, sameAxis); 
					if(hasForecast)
					{
						double min = hteMinValue; 
						double max = hteMaxValue;  
						TrendlineHelperChart2007.GetMinMaxValueForTrendline(chart.NSeriesInternal, predictInversion, predictForward, ref min, ref max); 
						hteMinValue = min; 
						hteMaxValue= max;
					}
					chart.SameMinValue = hteMinValue; 
					chart.SameMaxValue = hteMaxValue; 
					chart.IsSameValueAxis = true; 
					chart.SameValueAxis = sameAxis; 
				}
				else
				{
					isSucceed= GetMinMaxValues(primarySeries.ListSeries, out hteMinValue, out hteMaxValue, chart.ValueAxisInternal); 
					if(hasForecast)
					{
						double min = hteMinValue; 
						double max = hteMaxValue; 
						TrendlineHelperChart2007.GetMinMaxValueForTrendline(primarySeries, predictInversion, predictForward, ref min, ref max); 
						hteMinValue = min; 
						hteMaxValue = max; 
					}
					// For a bar-oriented primary group whose secondary category axis is all
					// scatter, the scatter X range is merged into the primary value range. Values
					// 0 to 50 with scatter X values 10 to 80 give 0 to 80. A failed X search turns
					// the overall result into a failure.
					if(isPrimaryDisplayAxisSameAsBar && chart.Category2AxisInternal.IsAllScatter)
					{
						bool isDoubleMinMaxSuccess = false; 
						double min = new double();
						double max = new double(); 
						isDoubleMinMaxSuccess = GetMinMaxXValues(secondarySeries.ListSeries, out min, out max, chart.Category2AxisInternal);
						if(min < hteMinValue)
						{
							hteMinValue = min; 
						}

						if(max > hteMaxValue)
						{
							hteMaxValue = max; 
						}
						if(isSucceed && !isDoubleMinMaxSuccess)
						{
							isSucceed = false; 
						}
						// A hidden all-scatter secondary category axis is marked to mirror the bar
						// value axis. The secondary scale section below then copies the value
						// axis's scale instead of building its own.
						if(!chart.Category2AxisInternal.IsVisible)
						{
							chart.Category2AxisInternal.IsSameAsBarValueAxis = true; 
						}
					}
				}
				bool isChangeMaxToAuto = isSucceed;
				// The pre-scale range is kept for the bar step adjustment at the end, after
				// GetYScales may have widened the axis range.
				double maxForGrowthCheck = hteMaxValue;
				double minForGrowthCheck = hteMinValue;				

                // The value axis's auto flags are taken before the first GetYScales call, for the
                // same reason as the category flags: the value scale may be rebuilt up to twice
                // more below, and each rebuild restores these flags first.
                bool isValueAutoMajorUnit = chart.ValueAxisInternal.IsAutoMajorUnit;
                bool isValueAutoMinorUnit = chart.ValueAxisInternal.IsAutoMinorUnit;
                bool isValueMinOnTop = chart.ValueAxisInternal.IsAutoMaximum;
                bool isValueMaxOnTop = chart.ValueAxisInternal.IsAutoMinimum;
                if (chart.IsSameValueAxis)
                {
                    // The shared range is scaled on whichever axis GetSameValueAxis returned,
                    // which is checked by reference. The primary axis is fitted to defaultPlotRect
                    // and the secondary one to primaryRect.
                    if ((object)chart.SameValueAxis == (object)chart.ValueAxisInternal)
                    {
                        GetYScales(graphics, chart.ValueAxisInternal, hteMaxValue, hteMinValue, isSucceed,
                            chart.ValueAxisInternal.Scales, primarySeries, defaultPlotRect, isPrimaryDisplayAxisSameAsBar);
                    }
                    else
                    {
                        GetYScales(graphics, chart.Value2AxisInternal, hteMaxValue, hteMinValue, isSucceed,
                            chart.Value2AxisInternal.Scales, secondarySeries, primaryRect, isSecondaryDisplayAxisSameAsBar);
                    }

                    // When both groups are radar, each axis gets its own scale from its own
                    // group's range. SetOriginalValueAxis then runs on both axes.
                    if (primarySeriesResembleToRender.IsRardarSeries && secondarySeriesResembleToRender.IsRardarSeries)
                    {
                        bool isroleSucceed = GetMinMaxValues(primarySeries.ListSeries, out hruleMinValue, out hruleMaxValue, chart.ValueAxisInternal);
                        GetYScales(graphics, chart.ValueAxisInternal, hruleMaxValue, hruleMinValue, isroleSucceed,
                            chart.ValueAxisInternal.Scales, primarySeries, plotRect, isPrimaryDisplayAxisSameAsBar);

                        isroleSucceed = GetMinMaxValues(secondarySeries.ListSeries, out hruleMinValue, out hruleMaxValue, chart.Value2AxisInternal);
                        GetYScales(graphics, chart.Value2AxisInternal, hruleMaxValue, hruleMinValue, isroleSucceed,
                            chart.Value2AxisInternal.Scales, secondarySeries, plotRect, isSecondaryDisplayAxisSameAsBar);
                        SetOriginalValueAxis(chart.ValueAxisInternal);
                        SetOriginalValueAxis(chart.Value2AxisInternal);
                    }
                    // The value axis not chosen as the shared one is set to mirror the shared
                    // axis, so both report the same scale.
                    AxisRender2007 notVisiableAxis = GetNotVisibleValueAxis(chart);
                    SetValueAxisAsSame(notVisiableAxis, (AxisRender2007)chart.SameValueAxis);

                    // Error bars may widen a scale only on the ends that were automatic. With a
                    // shared axis, all series take part.
                    if (isValueMinOnTop || isValueMaxOnTop)
                    {
                        ChangeScalesByErrorBar(chart.ValueAxisInternal, nseries, isValueMinOnTop, isValueMaxOnTop);
                    }
                }
                else
                {
                    GetYScales(graphics, chart.ValueAxisInternal, hteMaxValue, hteMinValue, isSucceed,
                        chart.ValueAxisInternal.Scales, primarySeries, defaultPlotRect, isPrimaryDisplayAxisSameAsBar);
                    
                    if (isValueMinOnTop || isValueMaxOnTop)
                    {
                        ChangeScalesByErrorBar(chart.ValueAxisInternal, primarySeries, isValueMinOnTop, isValueMaxOnTop);
                    }                    
                }                   
                #endregion
				
				#region get catergory scale
                // The category scale is built from all series when the axis is shared, and from
                // the primary group only otherwise.
                if (chart.CategoryAxisInternal.IsUseSameAxis)
				{
					
					GetXScales(graphics, chart.CategoryAxisInternal, chart.CategoryAxisInternal.Scales, plotRect, primarySeriesResembleToRender.ResembleType, nseries, isPrimaryDisplayAxisSameAsBar);
					if(isMinOnTop || isMaxOnTop)
					{
						ChangeScalesByErrorBar(chart.CategoryAxisInternal, nseries, isMinOnTop, isMaxOnTop);
					}

				}
				else
				{
					GetXScales(graphics, chart.CategoryAxisInternal, chart.CategoryAxisInternal.Scales, plotRect, primarySeriesResembleToRender.ResembleType, primarySeries, isPrimaryDisplayAxisSameAsBar); 
					if(isMinOnTop || isMaxOnTop)
					{
						ChangeScalesByErrorBar(chart.CategoryAxisInternal, primarySeries, isMinOnTop, isMaxOnTop);
					}
				}

				// Bubble scales get a first adjustment here (true), before labels are measured. A
				// second pass (false) runs near the end on the final plot rectangle.
				if(IsBubble(chart.Type))
				{
					//Adjust Scales For Bubble Chart
					BubbleHelperChart2007.AdjustScales(true, graphics, nseries, plotRect, nseries.GetMaxPointsCount(), isAutoCategoryMajorUnit, isAutoCategoryMinorUnit, 
						isMinOnTop, isMaxOnTop, isValueAutoMajorUnit, isValueAutoMinorUnit, isValueMinOnTop, isValueMaxOnTop);				
				}
				#endregion
				//y轴
			
				#region Get label rectangle of axis and adjust plot rectangle size
				if(!UtilDrawing.IsEmptySize(plotRect) 
					&& primarySeriesResembleToRender.ResembleType != ChartTypeChart.Radar
					&& primarySeriesResembleToRender.ResembleType != ChartTypeChart.RadarFilled)
				{
					// Value axis labels are measured and taken out of the plot unless the plot is
					// empty or the primary group is a radar. Both orientations measure the
					// display-unit label against originalPlotRect.
					SetTickLabelPosition(chart.ValueAxisInternal, chart.CategoryAxisInternal, primarySeries,chart); 
					Size valueAxisLabelSize = AxisHelperChart2007.GetValueAxisLabelSize(graphics, chart.ValueAxisInternal, primarySeriesResembleToRender, isPrimaryDisplayAxisSameAsBar); 
					SetAxisDisplayUnitRotation(chart.ValueAxisInternal, isPrimaryDisplayAxisSameAsBar);
					SizeF displayUnitBoundingSize ;
					if(!isPrimaryDisplayAxisSameAsBar)
					{
						displayUnitBoundingSize = new SizeF(originalPlotRect.Width, originalPlotRect.Height); 
					}
					else
					{
						displayUnitBoundingSize = new SizeF(originalPlotRect.Width, originalPlotRect.Height); 
						
					}
					Size displayUnitLabelSize = chart.ValueAxisInternal.DisplayUnitInternal.GetDisplayUnitSize(displayUnitBoundingSize); 

					AdjustRectByValueAxis(chart, graphics, chart.ValueAxisInternal, 
						valueAxisLabelSize, displayUnitLabelSize, ref plotRect, isPrimaryDisplayAxisSameAsBar);  
				}
				// A waterfall's value axis crosses at its own minimum. This runs after the value
				// scale is known.
				if (chart.Type == ChartTypeChart.Waterfall)
                {
					chart.ValueAxis.CrossAt = chart.ValueAxis.MinValue;
				}

				//x轴
				bool isDoChange = false;
				// isChangeCateAuto decides below whether the category label size is taken out of
				// plotRect at all.
				bool isChangeCateAuto = GetCategoryAdjustFlag(primarySeriesResembleToRender.ResembleType, chart);
				// Category axis sizing is skipped when the plot is empty, when the data table
				// supplies the labels (addMoreRow), when the axis is hidden, and for radar.
				if(!UtilDrawing.IsEmptySize(plotRect) 
					&& !addMoreRow
					&& chart.CategoryAxisInternal.IsVisible
					&& primarySeriesResembleToRender.ResembleType != ChartTypeChart.Radar
					&& primarySeriesResembleToRender.ResembleType != ChartTypeChart.RadarFilled)
				{				

					SetTickLabelPosition(chart.CategoryAxisInternal, chart.ValueAxisInternal, primarySeries, chart);
					SeriesRender2007 firstValidSerie = GetValidFirstSeries(primarySeries); 
					// With secondary series, the secondary value scale and labels are handled
					// inside this block, before the category label size is measured. isDoChange
					// records this so the fallback after the block does not repeat the work. The
					// forecast values are reset because they held the primary search.
					if(secondarySeries.Count > 0)
					{
						isDoChange = true; 						
						predictForward = 0; 
						predictInversion = 0;
						hasForecast = false; 
						if(isSameValueAxis)
						{
							hasForecast = TrendlineHelperChart2007.HasForecastTrendline(nseries, out predictForward, out predictInversion); 
						}
						else
						{
							hasForecast = TrendlineHelperChart2007.HasForecastTrendline(secondarySeries, out predictForward, out predictInversion); 
						}
						if(hasForecast)
						{
							// Category2 scales are built for the secondary trendline only when
							// that axis is neither merged with the primary category axis nor
							// mirroring the bar value axis.
							if(!chart.CategoryAxisInternal.IsUseSameAxis && !chart.Category2AxisInternal.IsSameAsBarValueAxis)
							{							
								bool isAutoCategory2Maximum = chart.Category2AxisInternal.IsAutoMaximum;
								bool isAutoCategory2Minimum = chart.Category2AxisInternal.IsAutoMinimum;
								GetXScales(graphics, chart.Category2AxisInternal, chart.Category2AxisInternal.Scales, plotRect, secondarySeriesResembleToRender.ResembleType, secondarySeries, isSecondaryDisplayAxisSameAsBar);
								if(isAutoCategory2Maximum || isAutoCategory2Minimum)
								{
									ChangeScalesByErrorBar(chart.Category2AxisInternal, secondarySeries, isAutoCategory2Maximum, isAutoCategory2Minimum);
								}
								TrendlineHelperChart2007.Init(chart, secondarySeries);
							}
						}
                        bool isallauto = chart.Value2AxisInternal.IsAutoMaximum; 
                        bool isallauto1 = chart.Value2AxisInternal.IsAutoMinimum; 

                        // With a shared value axis, the secondary range is the stored shared
                        // min/max and no new scale is built, because the shared scale was computed
                        // above.
                        if (chart.IsSameValueAxis)
                        {
                            hruleMinValue = chart.SameMinValue;
                            hruleMaxValue = chart.SameMaxValue;
                        }
                        else
                        {                            
                            bool isSecondarySucceed = GetMinMaxValues(secondarySeries.ListSeries, out hruleMinValue, out hruleMaxValue, chart.Value2AxisInternal);
                            if(hasForecast)
                            {
                                double min = hruleMinValue; 
                                double max = hruleMaxValue; 
                                TrendlineHelperChart2007.GetMinMaxValueForTrendline(secondarySeries, predictInversion, predictForward, ref min, ref max); 
                                hruleMinValue = min; 
                                hruleMaxValue = max; 
                            }
                            GetYScales(graphics, chart.Value2AxisInternal, hruleMaxValue, hruleMinValue, isSecondarySucceed,
                                chart.Value2AxisInternal.Scales, secondarySeries, primaryRect, isSecondaryDisplayAxisSameAsBar);
                        }

                        if (isallauto || isallauto1)
                        {
                            ChangeScalesByErrorBar(chart.Value2AxisInternal, secondarySeries, isallauto, isallauto1);
                        }

						if(!UtilDrawing.IsEmptySize(plotRect) &&
							chart.Value2AxisInternal.IsVisible &&
							secondarySeriesResembleToRender.ResembleType != ChartTypeChart.Radar
							&& secondarySeriesResembleToRender.ResembleType != ChartTypeChart.RadarFilled)
						{							
							SetTickLabelPosition(chart.Value2AxisInternal, chart.Category2AxisInternal, secondarySeries, chart);	
							Size valueAxisLabelSize = AxisHelperChart2007.GetValueAxisLabelSize(graphics, chart.Value2AxisInternal, secondarySeriesResembleToRender, isSecondaryDisplayAxisSameAsBar); 
							SetAxisDisplayUnitRotation(chart.Value2AxisInternal, isSecondaryDisplayAxisSameAsBar);
							SizeF displayUnitBoundingSize ;
							if(!isSecondaryDisplayAxisSameAsBar)
							{
								displayUnitBoundingSize = new SizeF(originalPlotRect.Width, originalPlotRect.Height); 
							}
							else
							{
								displayUnitBoundingSize = new SizeF(originalPlotRect.Width, originalPlotRect.Height); 
								
							}
							Size displayUnitLabelSize = chart.Value2AxisInternal.DisplayUnitInternal.GetDisplayUnitSize(displayUnitBoundingSize); 
							
							// If both groups share an orientation and the secondary value labels
							// would sit at the same position as the primary ones, the secondary
							// labels are hidden. Near, High and Low are kept as set. With mixed
							// orientations, the test is made against the category axis instead.
							if(isPrimaryDisplayAxisSameAsBar == isSecondaryDisplayAxisSameAsBar)
							{
								if(chart.Value2AxisInternal.TickMarkLabelPosition != TickLabelPositionTypeChart.Near 
									&& chart.Value2AxisInternal.TickMarkLabelPosition != TickLabelPositionTypeChart.High
									&& chart.Value2AxisInternal.TickMarkLabelPosition != TickLabelPositionTypeChart.Low
									&& chart.Value2AxisInternal.TickMarkLabelPosition == chart.ValueAxisInternal.TickMarkLabelPosition)
								{       
									chart.Value2AxisInternal.TickMarkLabelPosition = TickLabelPositionTypeChart.None;
								}
							}
							else
							{
								if(chart.Value2AxisInternal.TickMarkLabelPosition != TickLabelPositionTypeChart.Near 
									&& chart.Value2AxisInternal.TickMarkLabelPosition == chart.CategoryAxisInternal.TickMarkLabelPosition)
									chart.Value2AxisInternal.TickMarkLabelPosition = TickLabelPositionTypeChart.None;
							}

							AdjustRectByValueAxis(chart, graphics, chart.Value2AxisInternal, 
								valueAxisLabelSize, displayUnitLabelSize, ref plotRect, isSecondaryDisplayAxisSameAsBar);  
						}
					}		
			
					Size cateAxisLabelSize = AxisHelperChart2007.GetCategoryAxisLabelSize(
						graphics, chart.CategoryAxisInternal, plotRect, adjustRect, maxCountofPoints, isPrimaryDisplayAxisSameAsBar, firstValidSerie); 
					//consider the numcount
					int numCount = (int)(chart.CategoryAxisInternal.TickLabelsInternal.LabelsInstance + 0.5); 
					if(numCount < 0)
						numCount = 0;
                    if (chart.NSeriesInternal.Categories != null)
                        numCount +=  numCount * chart.NSeriesInternal.Categories.Length;                    
                    
					// For scatter and bubble, the numeric category axis can carry a display-unit
					// label. Its height is added to numCount before the axis is sized.
					if(primarySeriesResembleToRender.ResembleType == ChartTypeChart.Scatter
						|| primarySeriesResembleToRender.ResembleType == ChartTypeChart.Bubble)
					{
						SetAxisDisplayUnitRotation(chart.CategoryAxisInternal, isPrimaryDisplayAxisSameAsBar); 
						SizeF displayUnitBoundingSize ;
						if(isPrimaryDisplayAxisSameAsBar)
						{
							displayUnitBoundingSize = new SizeF(originalPlotRect.Width, originalPlotRect.Height); 
						}
						else
						{
							displayUnitBoundingSize = new SizeF(originalPlotRect.Width, originalPlotRect.Height); 							
						}
						
						Size displayUnitLabelSize = chart.CategoryAxisInternal.DisplayUnitInternal.GetDisplayUnitSize(displayUnitBoundingSize); 
						numCount += displayUnitLabelSize.Height; 
					}

					// preSize lets the plot's shrink be replayed on defaultPlotRect. Inflate
					// applies the change to both sides, so a 30-pixel height loss shrinks
					// defaultPlotRect by 60. The Max calls then keep defaultPlotRect at least as
					// large as plotRect.
					Size preSize = plotRect.Size; 

					if(isChangeCateAuto)
					{
						AdjustRectByCategoryAxis(chart, graphics, chart.CategoryAxisInternal, cateAxisLabelSize, numCount, 
							ref plotRect, isPrimaryDisplayAxisSameAsBar, istimedescale); 
						defaultPlotRect.Inflate(plotRect.Width - preSize.Width, plotRect.Height - preSize.Height); 

						defaultPlotRect.Height = System.Math.Max(defaultPlotRect.Height, plotRect.Height);
						defaultPlotRect.Width = System.Math.Max(defaultPlotRect.Width, plotRect.Width); 
					}
					#region adjust CategoryAxis twice for bug 456204
					if(chart.PlotAreaInternal.IsSizeAuto 
						&& chart.ValueAxisInternal.IsVisible
						&& primarySeriesResembleToRender.ResembleType != ChartTypeChart.Radar
						&& primarySeriesResembleToRender.ResembleType != ChartTypeChart.RadarFilled)
					{
						// When the value labels laid end to end along the axis are longer than the
						// axis, and there are more than 3 scales with an automatic major unit, the
						// value scale is rebuilt. The flags are restored first and the range
						// inputs are the same as before.
						int tickLabelLength = GetTickLabelsLength(graphics, chart.ValueAxisInternal, isPrimaryDisplayAxisSameAsBar, primarySeriesResembleToRender, defaultPlotRect);
						int guessRectLenghth = 0;
						if (isPrimaryDisplayAxisSameAsBar)
							guessRectLenghth = defaultPlotRect.Width; 							
						else
							guessRectLenghth = defaultPlotRect.Height; 							

						if(isValueAutoMajorUnit && chart.ValueAxisInternal.Scales.Count > 3 && tickLabelLength > guessRectLenghth && guessRectLenghth != 0)
						{
                                
							//the range need be calculate twice, because axis label size may be changed!
                            double maxvalue = chart.ValueAxisInternal.MaxValue; 

							chart.ValueAxisInternal.Scales.Clear();
							chart.ValueAxisInternal.IsAutoMajorUnit = isValueAutoMajorUnit;
							chart.ValueAxisInternal.IsAutoMinorUnit = isValueAutoMinorUnit;
							chart.ValueAxisInternal.IsAutoMaximum = isValueMinOnTop;
							chart.ValueAxisInternal.IsAutoMinimum = isValueMaxOnTop;
							GetYScales(graphics, chart.ValueAxisInternal, hteMaxValue, hteMinValue, isSucceed,
								chart.ValueAxisInternal.Scales, primarySeries, defaultPlotRect, isPrimaryDisplayAxisSameAsBar);
								
							// If the rebuilt scale reaches a higher maximum, the value labels are
							// measured again. The measured size is not stored here.
							if(chart.ValueAxisInternal.MaxValue > maxvalue)
							{
								AxisHelperChart2007.GetValueAxisLabelSize(graphics, chart.ValueAxisInternal, primarySeriesResembleToRender, isPrimaryDisplayAxisSameAsBar);
							}
						}
					}	
					#endregion
				}

				// Everything below in this block handles the secondary axes. When isDoChange is
				// false, the secondary value scale was never built inside the category block, so
				// it is built here with the same steps.
				if(secondarySeries.Count > 0)
				{
					if(!isDoChange)
					{
						predictForward = 0; 
						predictInversion = 0;
						hasForecast = false; 
						if(isSameValueAxis)
						{
							hasForecast = TrendlineHelperChart2007.HasForecastTrendline(nseries, out predictForward, out predictInversion); 
						}
						else
						{
							hasForecast = TrendlineHelperChart2007.HasForecastTrendline(secondarySeries, out predictForward, out predictInversion); 
						}
						if(hasForecast)
						{
							if(!chart.CategoryAxisInternal.IsUseSameAxis && !chart.Category2AxisInternal.IsSameAsBarValueAxis)
							{							
								bool isAutoCategory2Maximum = chart.Category2AxisInternal.IsAutoMaximum;
								bool isAutoCategory2Minimum = chart.Category2AxisInternal.IsAutoMinimum;
								GetXScales(graphics, chart.Category2AxisInternal, chart.Category2AxisInternal.Scales, plotRect, secondarySeriesResembleToRender.ResembleType, secondarySeries, isSecondaryDisplayAxisSameAsBar);
								if(isAutoCategory2Maximum || isAutoCategory2Minimum)
								{
									ChangeScalesByErrorBar(chart.Category2AxisInternal, secondarySeries, isAutoCategory2Maximum, isAutoCategory2Minimum);
								}
								TrendlineHelperChart2007.Init(chart, secondarySeries);
							}
						}
						bool isValue2AutoMaximum = chart.Value2AxisInternal.IsAutoMaximum; 
						bool isValue2AutoMinimum = chart.Value2AxisInternal.IsAutoMinimum; 

						if (chart.IsSameValueAxis)
						{
							hruleMinValue = chart.SameMinValue;
							hruleMaxValue = chart.SameMaxValue;
						}
						else
						{                            
							bool isSecondarySucceed = GetMinMaxValues(secondarySeries.ListSeries, out hruleMinValue, out hruleMaxValue, chart.Value2AxisInternal);
							if(hasForecast)
							{
								double min = hruleMinValue; 
								double max = hruleMaxValue; 
								TrendlineHelperChart2007.GetMinMaxValueForTrendline(secondarySeries, predictInversion, predictForward, ref min, ref max); 
								hruleMinValue = min; 
								hruleMaxValue = max; 
							}
							// Unlike the in-block version, this fallback fits the secondary value
							// scale to defaultPlotRect rather than primaryRect.
							GetYScales(graphics, chart.Value2AxisInternal, hruleMaxValue, hruleMinValue, isSecondarySucceed,
								chart.Value2AxisInternal.Scales, secondarySeries, defaultPlotRect, isSecondaryDisplayAxisSameAsBar);
						}

						if (isValue2AutoMaximum || isValue2AutoMinimum)
						{
							ChangeScalesByErrorBar(chart.Value2AxisInternal, secondarySeries, isValue2AutoMaximum, isValue2AutoMinimum);
						}
					}

					bool isCategory2AutoMaximum = chart.Category2AxisInternal.IsAutoMaximum;
					bool isCategory2AutoMinimum = chart.Category2AxisInternal.IsAutoMinimum;
					// A merged category axis gives its scale, range and units to Category2, unless
					// a pie or doughnut is primary. A bar-oriented chart with a scatter secondary
					// takes the primary value axis instead, since the scatter X values lie along
					// that axis.
					if(chart.CategoryAxisInternal.IsUseSameAxis && !chart.SourceChart.PieOrDoughnutIsPrimary)
					{
						if(secondarySeriesResembleToRender.ResembleType == ChartTypeChart.Scatter && isPrimaryDisplayAxisSameAsBar)
						{
							chart.Category2AxisInternal.Scales = chart.ValueAxisInternal.Scales;
							chart.Category2AxisInternal.MaxValue = chart.ValueAxisInternal.MaxValue;
							chart.Category2AxisInternal.MinValue = chart.ValueAxisInternal.MinValue;
							chart.Category2AxisInternal.MajorUnit = chart.ValueAxisInternal.MajorUnit;
							chart.Category2AxisInternal.MinorUnit = chart.ValueAxisInternal.MinorUnit;
							chart.Category2AxisInternal.AxisBetweenCategories = false;
							chart.Category2AxisInternal.IsBarCombineScatter = true;
							chart.Category2AxisInternal.CategoryType = chart.CategoryAxisInternal.CategoryType;
						}
						else
						{
							chart.Category2AxisInternal.Scales = chart.CategoryAxisInternal.Scales;
							chart.Category2AxisInternal.MaxValue = chart.CategoryAxisInternal.MaxValue;
							chart.Category2AxisInternal.MinValue = chart.CategoryAxisInternal.MinValue;
							// For a column combined with a line-connected scatter, a primary
							// minimum of 1 becomes 0 on Category2.
							if(chart.CategoryAxisInternal.SpecialCombineSeriesType == ComboSeriesTypeChart.Column_ScatterConnectedByLinesWithoutDataMarker
								&& chart.CategoryAxisInternal.IsCombineScatter
								&& chart.CategoryAxisInternal.MinValue == 1)
							{
								chart.Category2AxisInternal.MinValue = 0;
							}
							chart.Category2AxisInternal.MajorUnit = chart.CategoryAxisInternal.MajorUnit;
							chart.Category2AxisInternal.MinorUnit = chart.CategoryAxisInternal.MinorUnit;
							chart.Category2AxisInternal.CategoryType = chart.CategoryAxisInternal.CategoryType;
							// Time-scale base, major and minor units are copied only when the
							// primary axis is a time scale. Otherwise Category2 keeps its own.
							if(chart.CategoryAxisInternal.CategoryType == CategoryTypeChart.TimeScale)
							{
								chart.Category2AxisInternal.BaseUnitScale = chart.CategoryAxisInternal.BaseUnitScale;
								chart.Category2AxisInternal.MajorUnitScale = chart.CategoryAxisInternal.MajorUnitScale;
								chart.Category2AxisInternal.MinorUnitScale = chart.CategoryAxisInternal.MinorUnitScale;
							}
						}
					}
					else if(chart.Category2AxisInternal.IsSameAsBarValueAxis)
					{
						chart.Category2AxisInternal.Scales = chart.ValueAxisInternal.Scales;
						chart.Category2AxisInternal.MaxValue = chart.ValueAxisInternal.MaxValue;
						chart.Category2AxisInternal.MinValue = chart.ValueAxisInternal.MinValue;
						chart.Category2AxisInternal.MajorUnit = chart.ValueAxisInternal.MajorUnit;
						chart.Category2AxisInternal.MinorUnit = chart.ValueAxisInternal.MinorUnit;
					}
					else
					{
						GetXScales(graphics, chart.Category2AxisInternal, chart.Category2AxisInternal.Scales, plotRect, secondarySeriesResembleToRender.ResembleType, secondarySeries, isSecondaryDisplayAxisSameAsBar);
					}

					// Error bars run on Category2 whichever way its scale was obtained. The auto
					// flags were taken before the copy or build.
					if(isCategory2AutoMaximum || isCategory2AutoMinimum)
					{
						ChangeScalesByErrorBar(chart.Category2AxisInternal, secondarySeries, isCategory2AutoMaximum, isCategory2AutoMinimum);
					}

					// The secondary value labels are sized here only if the category block above
					// did not already do it (isDoChange). This version hides duplicate labels only
					// when the parallel primary axis is visible.
					if(!isDoChange
						&& !UtilDrawing.IsEmptySize(plotRect)
						&& chart.Value2AxisInternal.IsVisible
						&& secondarySeriesResembleToRender.ResembleType != ChartTypeChart.Radar
						&& secondarySeriesResembleToRender.ResembleType != ChartTypeChart.RadarFilled)
					{
						SetTickLabelPosition(chart.Value2AxisInternal, chart.Category2AxisInternal, secondarySeries, chart);
						Size valueAxisLabelSize = AxisHelperChart2007.GetValueAxisLabelSize(graphics, chart.Value2AxisInternal, secondarySeriesResembleToRender, isSecondaryDisplayAxisSameAsBar);
						SetAxisDisplayUnitRotation(chart.Value2AxisInternal, isSecondaryDisplayAxisSameAsBar);
						SizeF displayUnitBoundingSize = new SizeF(originalPlotRect.Width, originalPlotRect.Height);
						Size displayUnitLabelSize = chart.Value2AxisInternal.DisplayUnitInternal.GetDisplayUnitSize(displayUnitBoundingSize);

						if(isPrimaryDisplayAxisSameAsBar == isSecondaryDisplayAxisSameAsBar)
						{
							if(chart.Value2AxisInternal.TickMarkLabelPosition != TickLabelPositionTypeChart.Near
								&& chart.ValueAxisInternal.IsVisible
								&& chart.Value2AxisInternal.TickMarkLabelPosition == chart.ValueAxisInternal.TickMarkLabelPosition)
							{
								chart.Value2AxisInternal.TickMarkLabelPosition = TickLabelPositionTypeChart.None;
							}
						}
						else
						{
							if(chart.Value2AxisInternal.TickMarkLabelPosition != TickLabelPositionTypeChart.Near
								&& chart.CategoryAxisInternal.IsVisible
								&& chart.Value2AxisInternal.TickMarkLabelPosition == chart.CategoryAxisInternal.TickMarkLabelPosition)
								chart.Value2AxisInternal.TickMarkLabelPosition = TickLabelPositionTypeChart.None;
						}

						AdjustRectByValueAxis(chart, graphics, chart.Value2AxisInternal, 
							valueAxisLabelSize, displayUnitLabelSize, ref plotRect, isSecondaryDisplayAxisSameAsBar);
					}

					// Secondary category labels are sized under the same exclusions as the primary
					// ones. With matching orientations, duplicates of the primary category labels
					// are hidden. With mixed orientations, a collision with the value axis labels
					// is recorded as OneSideAxis instead of being hidden.
					if(!UtilDrawing.IsEmptySize(plotRect)
						&& !addMoreRow
						&& chart.Category2AxisInternal.IsVisible
						&& secondarySeriesResembleToRender.ResembleType != ChartTypeChart.Radar
						&& secondarySeriesResembleToRender.ResembleType != ChartTypeChart.RadarFilled)
					{
						SetTickLabelPosition(chart.Category2AxisInternal, chart.Value2AxisInternal, secondarySeries, chart);
						Size cate2AxisLabelSize = AxisHelperChart2007.GetCategoryAxisLabelSize(
							graphics, chart.Category2AxisInternal, plotRect, adjustRect, secondaryMaxPointCount, isSecondaryDisplayAxisSameAsBar, secondarySeriesResembleToRender);
						int num2Count = (int)(chart.Category2AxisInternal.TickLabelsInternal.LabelsInstance + 0.5);
						if(secondarySeriesResembleToRender.ResembleType == ChartTypeChart.Scatter
							|| secondarySeriesResembleToRender.ResembleType == ChartTypeChart.Bubble)
						{
							SetAxisDisplayUnitRotation(chart.Category2AxisInternal, isSecondaryDisplayAxisSameAsBar);
							SizeF displayUnitBoundingSize = new SizeF(originalPlotRect.Width, originalPlotRect.Height);
							Size displayUnitLabelSize = chart.Category2AxisInternal.DisplayUnitInternal.GetDisplayUnitSize(displayUnitBoundingSize);
							num2Count += displayUnitLabelSize.Height;
						}

						if(isPrimaryDisplayAxisSameAsBar == isSecondaryDisplayAxisSameAsBar)
						{
							if(chart.Category2AxisInternal.TickMarkLabelPosition != TickLabelPositionTypeChart.Near
								&& chart.Category2AxisInternal.TickMarkLabelPosition == chart.CategoryAxisInternal.TickMarkLabelPosition)
								chart.Category2AxisInternal.TickMarkLabelPosition = TickLabelPositionTypeChart.None;
						}
						else
						{
							if(chart.Category2AxisInternal.TickMarkLabelPosition != TickLabelPositionTypeChart.Near
								&& chart.Category2AxisInternal.TickMarkLabelPosition != TickLabelPositionTypeChart.None
								&& chart.Category2AxisInternal.TickMarkLabelPosition == chart.ValueAxisInternal.TickMarkLabelPosition)
							{
								chart.Category2AxisInternal.OneSideAxis = chart.ValueAxisInternal;
							}
						}

						AdjustRectByCategoryAxis(chart, graphics, chart.Category2AxisInternal, cate2AxisLabelSize, num2Count,
							ref plotRect, isSecondaryDisplayAxisSameAsBar, istimedescale);
					}
				}
				else if(chart.Type == ChartTypeChart.ParetoLine)
				{
					double min = new double(); 
					double max = new double(); 
					if(chart.Value2AxisInternal.IsAutoMinimum)
					{
						min = 0; 
					}
					else
					{
						min = chart.Value2AxisInternal.MinValue;
					}

					if(chart.Value2AxisInternal.IsAutoMaximum)
					{
						max = 0; 
					}
					else
					{
						max = chart.Value2AxisInternal.MaxValue; 
					}

					GetYScales(graphics, chart.Value2AxisInternal, max, min, false,
						chart.Value2AxisInternal.Scales, ChartTypeChart.ParetoLine, plotRect, false,primarySeries); 

					if(!isDoChange && !UtilDrawing.IsEmptySize(plotRect) &&
						chart.Value2AxisInternal.IsVisible)
					{							
						// Pareto secondary value labels are fixed to High. Orientation is treated
						// as not bar-like throughout this branch.
						chart.Value2AxisInternal.TickMarkLabelPosition = TickLabelPositionTypeChart.High; 
						Size valueAxisLabelSize = AxisHelperChart2007.GetValueAxisLabelSize(graphics, chart.Value2AxisInternal, primarySeriesResembleToRender, false); 
						SetAxisDisplayUnitRotation(chart.Value2AxisInternal, false);
						SizeF displayUnitBoundingSize ;
						displayUnitBoundingSize = new SizeF(originalPlotRect.Width, originalPlotRect.Height); 
						
						
						Size displayUnitLabelSize = chart.Value2AxisInternal.DisplayUnitInternal.GetDisplayUnitSize(displayUnitBoundingSize); 
							
						if(!isPrimaryDisplayAxisSameAsBar)
						{
							if(chart.Value2AxisInternal.TickMarkLabelPosition != TickLabelPositionTypeChart.Near 
								&& chart.ValueAxisInternal.IsVisible
								&& chart.Value2AxisInternal.TickMarkLabelPosition == chart.ValueAxisInternal.TickMarkLabelPosition)
							{   
								chart.Value2AxisInternal.TickMarkLabelPosition = TickLabelPositionTypeChart.None;
							}
						}
						else
						{
							if(chart.Value2AxisInternal.TickMarkLabelPosition != TickLabelPositionTypeChart.Near 
								&& chart.CategoryAxisInternal.IsVisible
								&& chart.Value2AxisInternal.TickMarkLabelPosition == chart.CategoryAxisInternal.TickMarkLabelPosition)
								chart.Value2AxisInternal.TickMarkLabelPosition = TickLabelPositionTypeChart.None;
						}
				
						AdjustRectByValueAxis(chart, graphics, chart.Value2AxisInternal, 
							valueAxisLabelSize, displayUnitLabelSize, ref plotRect, false);  									
					}
				}
			
				#endregion
				bool calculateForBoundingBox = false; 
                

				// If the plot is automatic or not in inner mode, label overflow is absorbed by
				// shrinking plotRect inside rect. For a manual plot in inner mode, the bounding
				// box grows around the plot instead.
				if(chart.PlotAreaInternal.IsSizeAuto || !chart.IsInnerMode)
				{
					calculateForBoundingBox = true; 
				}
            
				#region //Check if tick label will beyond plot rect
				if(!UtilDrawing.IsEmptySize(plotRect)
					&& chart.ValueAxisInternal.IsVisible)
				{
					if(chart.ValueAxisInternal.TickLabelPosition != TickLabelPositionTypeChart.None
						&& primarySeriesResembleToRender.ResembleType != ChartTypeChart.Radar
						&& primarySeriesResembleToRender.ResembleType != ChartTypeChart.RadarFilled)
					{
						// SetValueAxisLabelOutOfRange measures how far the first and last value
						// labels extend past the axis ends. The results are read back from the
						// axis on the next lines.
						AxisHelperChart2007.SetValueAxisLabelOutOfRange(graphics, chart.ValueAxisInternal, primarySeriesResembleToRender, isPrimaryDisplayAxisSameAsBar); 
						
						#region fixed bug for tick label out of range
						float outRangLeftOrTop = chart.ValueAxisInternal.TickMarkLabelOutOfRangeLeftOrBottom;
						float outRangRightOrBottom = chart.ValueAxisInternal.TickMarkLabelOutOfRangeRightOrTop; 
						if(!isPrimaryDisplayAxisSameAsBar)
						{
							//From up
							if(calculateForBoundingBox)
							{
								// The top overflow is compared with the slack between plotRect and
								// rect. With rect.Y 20, plotRect.Y 25 and an overflow of 8, the
								// plot moves down 3 and loses 3 of height. The bottom uses the
								// same rule with the other overflow value.
								if(plotRect.Y - rect.Y < outRangRightOrBottom)
								{
									int adjustHeight = (int)(outRangRightOrBottom - (plotRect.Y - rect.Y)); 
									plotRect.Y += adjustHeight; 
									plotRect.Height -= adjustHeight; 
								}
								if(rect.Bottom - plotRect.Bottom < outRangLeftOrTop)
								{
									int adjustHeight = (int)(outRangLeftOrTop - (rect.Bottom - plotRect.Bottom)); 
									plotRect.Height -= adjustHeight; 
								}
							}
							else
							{
								// In bounding-box mode the plot stays put. With a box top at 20, a
								// plot top at 25 and an overflow of 8, the box moves up 3 and
								// grows by 3.
								if(plotRect.Y - chart.BoundingBox_Y < outRangRightOrBottom)
								{
									int adjustHeight = (int)(outRangRightOrBottom - (plotRect.Y - chart.BoundingBox_Y)); 
									chart.BoundingBox_Y -= adjustHeight; 
									chart.BoundingBox_Height += adjustHeight; 
								}
								if(chart.BoundingBox_Y + chart.BoundingBox_Height - plotRect.Bottom < outRangLeftOrTop)
								{
									int adjustHeight = (int)(outRangLeftOrTop - (chart.BoundingBox_Y + chart.BoundingBox_Height - plotRect.Bottom)); 
									chart.BoundingBox_Height += adjustHeight; 
								}
							}							
						}
						else
						{
							//	From left
							if(calculateForBoundingBox)
							{
								if(plotRect.X - rect.X < outRangLeftOrTop)
								{
									int adjustWidth = (int)(outRangLeftOrTop - (plotRect.X - rect.X)); 
									plotRect.X += adjustWidth; 
									plotRect.Width -= adjustWidth; 
								}
								if(rect.Right - plotRect.Right < outRangRightOrBottom)
								{
									int adjustWidth = (int)(outRangRightOrBottom - (rect.Right - plotRect.Right)); 
									plotRect.Width -= adjustWidth; 
								}
							}
							else
							{
								if(plotRect.X - chart.BoundingBox_X < outRangLeftOrTop)
								{
									int adjustWidth = (int)(outRangLeftOrTop - (plotRect.X - chart.BoundingBox_X)); 
									chart.BoundingBox_X -= adjustWidth ; 
									chart.BoundingBox_Width += adjustWidth; 
								}
								if(chart.BoundingBox_X + chart.BoundingBox_Width - plotRect.Right < outRangRightOrBottom)
								{
									int adjustWidth = (int)(outRangRightOrBottom - (chart.BoundingBox_X + chart.BoundingBox_Width - plotRect.Right)); 
									chart.BoundingBox_Width += adjustWidth ; 
								}
							}							
						}
						#endregion						
					}
				}

				// The category axis gets the same overflow treatment with the orientation test
				// flipped. Its vertical case is the bar orientation. It runs only when some
				// overflow was recorded.
				if(!UtilDrawing.IsEmptySize(plotRect)
					&& chart.CategoryAxisInternal.IsVisible
					&& chart.CategoryAxisInternal.TickLabelPosition != TickLabelPositionTypeChart.None
					&& primarySeriesResembleToRender.ResembleType != ChartTypeChart.Radar
					&& primarySeriesResembleToRender.ResembleType != ChartTypeChart.RadarFilled
					&& (chart.CategoryAxisInternal.TickMarkLabelOutOfRangeLeftOrBottom > 0 ||
					chart.CategoryAxisInternal.TickMarkLabelOutOfRangeRightOrTop > 0))
				{
					float out32 = chart.CategoryAxisInternal.TickMarkLabelOutOfRangeLeftOrBottom;
					float out321 = chart.CategoryAxisInternal.TickMarkLabelOutOfRangeRightOrTop; 
					if(isPrimaryDisplayAxisSameAsBar)
					{
						//From up
						if(calculateForBoundingBox)
						{
							if(plotRect.Y - rect.Y < out321)
							{
								int adjustHeight = (int)(out321 - (plotRect.Y - rect.Y)); 
								plotRect.Y += adjustHeight; 
								plotRect.Height -= adjustHeight; 
							}
							if(rect.Bottom - plotRect.Bottom < out32)
							{
								int adjustHeight = (int)(out32 - (rect.Bottom - plotRect.Bottom)); 
								plotRect.Height -= adjustHeight; 
							}
						}
						else
						{
							if(plotRect.Y - chart.BoundingBox_Y < out321)
							{
								int adjustHeight = (int)(out321 - (plotRect.Y - chart.BoundingBox_Y)); 
								chart.BoundingBox_Y -= adjustHeight; 
								chart.BoundingBox_Height += adjustHeight; 
							}
							if(chart.BoundingBox_Y + chart.BoundingBox_Height - plotRect.Bottom < out32)
							{
								int adjustHeight = (int)(out32 - (chart.BoundingBox_Y + chart.BoundingBox_Height - plotRect.Bottom)); 
								chart.BoundingBox_Height += adjustHeight; 
							}
						}							
					}
					else
					{
						//	From left
						if(calculateForBoundingBox)
						{
							if(plotRect.X - rect.X < out32)
							{
								int adjustWidth = (int)(out32 - (plotRect.X - rect.X)); 
								plotRect.X += adjustWidth; 
								plotRect.Width -= adjustWidth; 
							}
							if(rect.Right - plotRect.Right < out321)
							{
								int adjustWidth = (int)(out321 - (rect.Right - plotRect.Right)); 
								plotRect.Width -= adjustWidth; 
							}
						}
						else
						{
							if(plotRect.X - chart.BoundingBox_X < out32)
							{
								int adjustWidth = (int)(out32 - (plotRect.X - chart.BoundingBox_X)); 
								chart.BoundingBox_X -= adjustWidth ; 
								chart.BoundingBox_Width += adjustWidth; 
							}
							if(chart.BoundingBox_X + chart.BoundingBox_Width - plotRect.Right < out321)
							{
								int adjustWidth = (int)(out321 - (chart.BoundingBox_X + chart.BoundingBox_Width - plotRect.Right)); 
								chart.BoundingBox_Width += adjustWidth ; 
							}
						}											
					}					

				}


				if(secondarySeries.Count > 0)
				{
					//This time the plotRect may be changed duo to the ValueAxis or CategoryAxis!!!
					if(!UtilDrawing.IsEmptySize(plotRect) 
						&& chart.PlotAreaInternal.IsSizeAuto 
						&& chart.Value2AxisInternal.IsVisible 
						&& chart.Value2AxisInternal.TickLabelPosition != TickLabelPositionTypeChart.None
						&& secondarySeriesResembleToRender.ResembleType != ChartTypeChart.Radar
						&& secondarySeriesResembleToRender.ResembleType != ChartTypeChart.RadarFilled)
					{						
						if(!isSecondaryDisplayAxisSameAsBar)
						{
							// The secondary value axis allows half a label height of overflow
							// (half a width when bar-oriented) at each end. This applies only to
							// automatic plots, so it is always measured against rect.
							float outOfRang = chart.Value2AxisInternal.TickMarkLabelHeight/2; 

							if(plotRect.Y - rect.Y < outOfRang)
							{
								int adjustHeight = (int)(outOfRang - (plotRect.Y - rect.Y)); 
								plotRect.Y += adjustHeight; 
								plotRect.Height -= adjustHeight; 
							}
							if(rect.Bottom - plotRect.Bottom < outOfRang)
							{
								int adjustHeight = (int)(outOfRang - (rect.Bottom - plotRect.Bottom)); 
								plotRect.Height -= adjustHeight; 
							}				
						}
						else
						{
							float outOfRang = chart.Value2AxisInternal.TickMarkLabelWidth/2; 

							if(plotRect.X - rect.X < outOfRang)
							{
								int adjustWidth = (int)(outOfRang - (plotRect.X - rect.X)); 
								plotRect.X += adjustWidth; 
								plotRect.Width -= adjustWidth; 
							}
							if(rect.Right - plotRect.Right < outOfRang)
							{
								int adjustWidth = (int)(outOfRang - (rect.Right - plotRect.Right)); 
								plotRect.Width -= adjustWidth; 
							}
						}						
					}
					
					#region //mecahnism to process the tick label out of range for Category2Axis.
					if(!UtilDrawing.IsEmptySize(plotRect) 
						&& chart.PlotAreaInternal.IsSizeAuto 
						&& chart.Category2AxisInternal.IsVisible 
						&& chart.Category2AxisInternal.TickLabelPosition !=TickLabelPositionTypeChart.None
						&& secondarySeriesResembleToRender.ResembleType != ChartTypeChart.Radar
						&& secondarySeriesResembleToRender.ResembleType != ChartTypeChart.RadarFilled
						&& (chart.Category2AxisInternal.TickMarkLabelOutOfRangeLeftOrBottom > 0 || 
						chart.Category2AxisInternal.TickMarkLabelOutOfRangeRightOrTop > 0))
					{
						if(isSecondaryDisplayAxisSameAsBar)
						{
							// Category2 uses the same half-label rule, with the orientation test
							// flipped to match a category axis.
							float outOfRang = chart.Category2AxisInternal.TickMarkLabelHeight/2; 

							if(plotRect.Y - rect.Y < outOfRang)
							{
								int adjustHeight = (int)(outOfRang - (plotRect.Y - rect.Y)); 
								plotRect.Y += adjustHeight; 
								plotRect.Height -= adjustHeight; 
							}
							if(rect.Bottom - plotRect.Bottom < outOfRang)
							{
								int adjustHeight = (int)(outOfRang - (rect.Bottom - plotRect.Bottom)); 
								plotRect.Height -= adjustHeight; 
							}				
						}
						else
						{
							float outOfRang = chart.Category2AxisInternal.TickMarkLabelWidth/2; 

							if(plotRect.X - rect.X < outOfRang)
							{
								int adjustWidth = (int)(outOfRang - (plotRect.X - rect.X)); 
								plotRect.X += adjustWidth; 
								plotRect.Width -= adjustWidth; 
							}
							if(rect.Right - plotRect.Right < outOfRang)
							{
								int adjustWidth = (int)(outOfRang - (rect.Right - plotRect.Right)); 
								plotRect.Width -= adjustWidth; 
							}
						}
					}
					#endregion
				}
				#endregion
				
				if(!UtilDrawing.IsEmptySize(plotRect))
				{
					//Process inavlid series!
					AdjuctInvalidPlotArea(chart, ref plotRect); 
					// OriginalPlotRect is recorded after invalid series are handled, but before
					// the pie and radar adjustment, which may shrink plotRect further for those
					// types.
					chart.OriginalPlotRect = new RectangleF(plotRect.X, plotRect.Y, plotRect.Width, plotRect.Height); 
					AdjustRectForPieAndRadar(graphics, chart, primarySeriesResembleToRender, secondarySeriesResembleToRender, ref plotRect);
				}
				else
				{
					chart.OriginalPlotRect = new RectangleF(plotRect.X, plotRect.Y, plotRect.Width, plotRect.Height); 
				}

				chart.PlotAreaInternal.DefaultRect = new Rectangle(plotRect.X, plotRect.Y, plotRect.Width, plotRect.Height);

				Rectangle boundingBoxRect = new Rectangle(chart.BoundingBox_X, chart.BoundingBox_Y,
					chart.BoundingBox_Width, chart.BoundingBox_Height);
				// In inner mode, a time-scale or bar data table's band is taken back off the
				// bounding box, less 8 pixels.
				if(chart.IsInnerMode && chart.IsDataTableShown 
					&& istimedescale && dataTableRectHeight != 0)
				{
					boundingBoxRect.Height -= (dataTableRectHeight - 8); 
				}
				

				//Test the chart title and axis will beyond the chart object's boarder!
				if(!UtilDrawing.IsEmptySize(plotRect) &&
					!chart.PlotAreaInternal.IsSizeAuto)
				{
					// For a manual plot area, each visible axis title is positioned against the
					// bounding box, so titles land outside the box rather than being cut out of
					// the plot.
					if(chart.CategoryAxisInternal.TitleInternal.IsVisible)
					{
						SetAxisTitlePositionForPlotAreaNotIsAuto(chart.CategoryAxisInternal, 
							boundingBoxRect, isPrimaryDisplayAxisSameAsBar); 
					}

					if(chart.Category2AxisInternal.TitleInternal.IsVisible && secondarySeries.Count > 0)
					{

						SetAxisTitlePositionForPlotAreaNotIsAuto(chart.Category2AxisInternal, 
							boundingBoxRect, isSecondaryDisplayAxisSameAsBar); 
					}

					if(chart.ValueAxisInternal.TitleInternal.IsVisible)
					{
						SetAxisTitlePositionForPlotAreaNotIsAuto(chart.ValueAxisInternal, boundingBoxRect, 
							isPrimaryDisplayAxisSameAsBar); 
					}

					if(chart.Value2AxisInternal.TitleInternal.IsVisible && secondarySeries.Count > 0)
					{
						SetAxisTitlePositionForPlotAreaNotIsAuto(chart.Value2AxisInternal, boundingBoxRect, 
							isSecondaryDisplayAxisSameAsBar); 
					}
				}
				// The actual plot rectangle is worked out from the default rectangle set just
				// above. Every axis title is then positioned against it.
				chart.PlotAreaInternal.SetActualRect();
				
				Rectangle testAreaBoundingBoxRect = chart.PlotAreaInternal.ActualRect
					; 
				
				if(!UtilDrawing.IsEmptySize(plotRect) && chart.CategoryAxisInternal.TitleInternal.IsVisible)
				{
					SetAxisTitlePosition(chart.CategoryAxisInternal, 
						isPrimaryDisplayAxisSameAsBar, testAreaBoundingBoxRect); 
				}


				if(!UtilDrawing.IsEmptySize(plotRect) && chart.ValueAxisInternal.TitleInternal.IsVisible)
				{
					SetAxisTitlePosition(chart.ValueAxisInternal, isPrimaryDisplayAxisSameAsBar, testAreaBoundingBoxRect); 
				}

				if(!UtilDrawing.IsEmptySize(plotRect) && 
					chart.Category2AxisInternal.TitleInternal.IsVisible && secondarySeries.Count > 0)
				{
					SetAxisTitlePosition(chart.Category2AxisInternal, 
						isSecondaryDisplayAxisSameAsBar, testAreaBoundingBoxRect); 
				}

				if(!UtilDrawing.IsEmptySize(plotRect) && 
					chart.Value2AxisInternal.TitleInternal.IsVisible && secondarySeries.Count > 0)
				{					
					SetAxisTitlePosition(chart.Value2AxisInternal, isSecondaryDisplayAxisSameAsBar, testAreaBoundingBoxRect); 
				}
								


                // This is a final check of the value scale against the finished plot. It runs for
                // automatic plots, or when the plot no longer matches defaultPlotRect (Rectangle
                // inequality compares position and size). The rebuild repeats the earlier one,
                // flags first.
                if (!UtilDrawing.IsEmptySize(plotRect) && (chart.PlotAreaInternal.IsSizeAuto || plotRect != defaultPlotRect) &&
                    chart.ValueAxisInternal.IsVisible
                    && primarySeriesResembleToRender.ResembleType != ChartTypeChart.Radar
                    && primarySeriesResembleToRender.ResembleType != ChartTypeChart.RadarFilled)
                {
                    int tickLabelLength = GetTickLabelsLength(graphics, chart.ValueAxisInternal, isPrimaryDisplayAxisSameAsBar, primarySeriesResembleToRender, plotRect);
                    int guessRectLenghth = 0;
                    if (isPrimaryDisplayAxisSameAsBar)
                        guessRectLenghth = plotRect.Width;
                    else
                        guessRectLenghth = plotRect.Height;

                    if (isValueAutoMajorUnit && chart.ValueAxisInternal.Scales.Count > 3 && tickLabelLength > guessRectLenghth && guessRectLenghth != 0)
                    {
                        //the range need be calculate twice, because axis label size may be changed!
                        double maxvalue = chart.ValueAxisInternal.MaxValue;

                        chart.ValueAxisInternal.Scales.Clear();
                        chart.ValueAxisInternal.IsAutoMajorUnit = isValueAutoMajorUnit;
                        chart.ValueAxisInternal.IsAutoMinorUnit = isValueAutoMinorUnit;
                        chart.ValueAxisInternal.IsAutoMaximum = isValueMinOnTop;
                        chart.ValueAxisInternal.IsAutoMinimum = isValueMaxOnTop;
                        GetYScales(graphics, chart.ValueAxisInternal, hteMaxValue, hteMinValue, isSucceed,
                            chart.ValueAxisInternal.Scales, primarySeries, defaultPlotRect, isPrimaryDisplayAxisSameAsBar);

                        if (chart.ValueAxisInternal.MaxValue > maxvalue)
                        {
                            AxisHelperChart2007.GetValueAxisLabelSize(graphics, chart.ValueAxisInternal, primarySeriesResembleToRender, isPrimaryDisplayAxisSameAsBar);
                        }         
                    }
                }
                // Scatter charts get the same check on their numeric category axis, always
                // measured horizontally against the plot width. The rebuild restores the category
                // flags taken before the first scale pass.
                if (chart.PlotAreaInternal.IsSizeAuto
                   && chart.CategoryAxisInternal.IsVisible
                   && primarySeriesResembleToRender.ResembleType == ChartTypeChart.Scatter)
                {
                    int tickLabelLength = GetTickLabelsLength(graphics, chart.CategoryAxisInternal, true, primarySeriesResembleToRender, plotRect);
                    int guessRectLenghth = plotRect.Width;

                    if (isAutoCategoryMajorUnit && chart.CategoryAxisInternal.Scales.Count > 3 && tickLabelLength > guessRectLenghth && guessRectLenghth != 0)
                    {
                        chart.CategoryAxisInternal.Scales.Clear();
                        chart.CategoryAxisInternal.IsAutoMajorUnit = isAutoCategoryMajorUnit;
                        chart.CategoryAxisInternal.IsAutoMinorUnit = isAutoCategoryMinorUnit;
                        chart.CategoryAxisInternal.IsAutoMaximum = isMinOnTop;
                        chart.CategoryAxisInternal.IsAutoMinimum = isMaxOnTop;

                        GetXScales(graphics, chart.CategoryAxisInternal, chart.CategoryAxisInternal.Scales, plotRect, primarySeriesResembleToRender.ResembleType, primarySeries, isPrimaryDisplayAxisSameAsBar);
                    }
                }

                // For bar orientation with an automatic, non-logarithmic value axis, the step is
                // adjusted to the plot width using the pre-scale range. The labels are then
                // measured again.
                if (isPrimaryDisplayAxisSameAsBar 
                    && isValueAutoMajorUnit
                    && !chart.ValueAxisInternal.IsLogarithmic)
                {
                    AdjustValueAxisStepForBarChart(chart.ValueAxisInternal, maxForGrowthCheck, minForGrowthCheck, chart.Type, plotRect.Width, isPrimaryDisplayAxisSameAsBar, nseries.GetInternalSeries(0), isValueMinOnTop, isValueMaxOnTop, isValueAutoMajorUnit); 
                    AxisHelperChart2007.GetValueAxisLabelSize(graphics, chart.ValueAxisInternal, primarySeriesResembleToRender, isPrimaryDisplayAxisSameAsBar);
                }

				if(IsBubble(chart.Type))
				{
					//Adjust Scales For Bubble Chart
					BubbleHelperChart2007.AdjustScales(false, graphics, nseries, plotRect, nseries.GetMaxPointsCount(), isAutoCategoryMajorUnit, isAutoCategoryMinorUnit, 
						isMinOnTop, isMaxOnTop, isValueAutoMajorUnit, isValueAutoMinorUnit, isValueMinOnTop, isValueMaxOnTop);				
				}

				// From here plotRect is the plot area's actual rectangle. Every axis start and end
				// point below lies on it.
				chart.PlotAreaInternal.SetActualRect();
				plotRect = chart.PlotAreaInternal.ActualRect;


				#region //Set catergory axis scale start and end point.
				if(chart.CategoryAxisInternal.IsVisible)
				{
					// A bar-oriented category axis is vertical, at the X where the value axis
					// crosses. Without reversal it runs bottom to top, and reversal makes it start
					// at the top.
					if(isPrimaryDisplayAxisSameAsBar)
					{
                        //将CategoryAxis的坐标轴上点坐标赋值给CategoryAxis
						float valuePosition = GetCoordinateOfCategoryAxis(chart.ValueAxisInternal, plotRect.X, plotRect.Width, isPrimaryDisplayAxisSameAsBar, nseries); 
						PointF first = new PointF(valuePosition, plotRect.Y); 
						PointF second = new PointF(valuePosition, plotRect.Bottom); 
						if(chart.CategoryAxisInternal.IsPlotOrderReversed)
						{
							chart.CategoryAxisInternal.StartPoint = first; 
							chart.CategoryAxisInternal.EndPoint = second; 
						}
						else
						{
							chart.CategoryAxisInternal.StartPoint = second; 
							chart.CategoryAxisInternal.EndPoint = first; 
						}
					}
					else
					{
                        //GetCoordinateOfCategoryAxis返回横轴的Y坐标中心点
						float valuePosition = GetCoordinateOfCategoryAxis(chart.ValueAxisInternal, plotRect.Y, plotRect.Height, isPrimaryDisplayAxisSameAsBar, nseries); 
						PointF first = new PointF(plotRect.X, valuePosition); 
						PointF second = new PointF(plotRect.Right, valuePosition); 

						// A horizontal category axis runs left to right at the crossing Y, or
						// right to left when reversed.
						if(!chart.CategoryAxisInternal.IsPlotOrderReversed)
						{
							chart.CategoryAxisInternal.StartPoint = first; 
							chart.CategoryAxisInternal.EndPoint = second; 
						}
						else
						{
							chart.CategoryAxisInternal.StartPoint = second; 
							chart.CategoryAxisInternal.EndPoint = first; 
						}
					}
				}
				#endregion

				#region //hrule, need do this?
				if(chart.Category2Axis.IsVisible)
				{
					if(isSecondaryDisplayAxisSameAsBar)
					{
						float valuePosition = GetCoordinateOfCategoryAxis(chart.Value2AxisInternal, plotRect.X, plotRect.Width, isSecondaryDisplayAxisSameAsBar, nseries); 
						PointF first = new PointF(valuePosition, plotRect.Y); 
						PointF second = new PointF(valuePosition, plotRect.Bottom); 
						if(chart.Category2AxisInternal.IsPlotOrderReversed)
						{
							chart.Category2AxisInternal.StartPoint = first; 
							chart.Category2AxisInternal.EndPoint = second; 
						}
						else
						{
							chart.Category2AxisInternal.StartPoint = second; 
							chart.Category2AxisInternal.EndPoint = first; 
						}
					}
					else
					{
						// No series are passed when a horizontal secondary crossing is located,
						// unlike the vertical case, which passes all series.
						float valuePosition = GetCoordinateOfCategoryAxis(chart.Value2AxisInternal, plotRect.Y, plotRect.Height, isSecondaryDisplayAxisSameAsBar, null); 
						PointF first = new PointF(plotRect.X, valuePosition); 
						PointF second = new PointF(plotRect.Right, valuePosition); 

						if(!chart.Category2AxisInternal.IsPlotOrderReversed)
						{
							chart.Category2AxisInternal.StartPoint = first; 
							chart.Category2AxisInternal.EndPoint = second; 
						}
						else
						{
							chart.Category2AxisInternal.StartPoint = second; 
							chart.Category2AxisInternal.EndPoint = first; 
						}
					}
				}
				#endregion

				#region //Set Value axis scale start and end point
				if(chart.ValueAxis.IsVisible)
				{
					if(isPrimaryDisplayAxisSameAsBar)
					{
						// A bar-oriented value axis is horizontal, at the Y where the category
						// axis crosses, and runs left to right unless reversed.
						float valuePosition = GetCoordinateOfValueAxis(chart.CategoryAxisInternal, plotRect.Y, plotRect.Height, isPrimaryDisplayAxisSameAsBar, primarySeries); 
						PointF first = new PointF(plotRect.X, valuePosition); 
						PointF second = new PointF(plotRect.Right, valuePosition); 
						if(!chart.ValueAxisInternal.IsPlotOrderReversed)
						{
							chart.ValueAxisInternal.StartPoint = first; 
							chart.ValueAxisInternal.EndPoint = second; 
						}
						else
						{
							chart.ValueAxisInternal.StartPoint = second; 
							chart.ValueAxisInternal.EndPoint = first; 
						}
					}
					else
					{
						float valuePosition = 0f; 
						// For bubble and scatter, the category axis is numeric. The vertical value
						// axis's X position is therefore looked up as a category-axis crossing,
						// with the orientation flag inverted.
						if (primarySeriesResembleToRender.ResembleType == ChartTypeChart.Bubble || primarySeriesResembleToRender.ResembleType == ChartTypeChart.Scatter)
						{
							valuePosition = GetCoordinateOfCategoryAxis(chart.CategoryAxisInternal, plotRect.X, plotRect.Width, !isPrimaryDisplayAxisSameAsBar, nseries); 
						}
						else
						{
							valuePosition = GetCoordinateOfValueAxis(chart.CategoryAxisInternal, plotRect.X, plotRect.Width, isPrimaryDisplayAxisSameAsBar, primarySeries); 
						}
						PointF first = new PointF(valuePosition, plotRect.Y); 
						PointF second = new PointF(valuePosition, plotRect.Bottom); 

						// A vertical value axis starts at the bottom and ends at the top, and
						// reversal swaps the two ends.
						if(chart.ValueAxisInternal.IsPlotOrderReversed)
						{
							chart.ValueAxisInternal.StartPoint = first; 
							chart.ValueAxisInternal.EndPoint = second; 
						}
						else
						{
							chart.ValueAxisInternal.StartPoint = second; 
							chart.ValueAxisInternal.EndPoint = first; 
						}
					}
				}

				if(chart.Value2AxisInternal.IsVisible)
				{
					// The secondary value axis repeats the primary rules with the secondary group
					// and Category2 as its crossing axis. Its scatter and bubble lookup uses all
					// series.
					if(isSecondaryDisplayAxisSameAsBar)
					{
                        float valuePosition = GetCoordinateOfValueAxis(chart.Category2AxisInternal, plotRect.Y, plotRect.Height,
                            isSecondaryDisplayAxisSameAsBar, secondarySeries);
						PointF first = new PointF(plotRect.X, valuePosition); 
						PointF second = new PointF(plotRect.Right, valuePosition); 
						if(!chart.Value2AxisInternal.IsPlotOrderReversed)
						{
							chart.Value2AxisInternal.StartPoint = first; 
							chart.Value2AxisInternal.EndPoint = second; 
						}
						else
						{
							chart.Value2AxisInternal.StartPoint = second; 
							chart.Value2AxisInternal.EndPoint = first; 
						}
					}
					else
					{
						float valuePosition = 0f; 
						if (secondarySeriesResembleToRender.ResembleType == ChartTypeChart.Bubble || secondarySeriesResembleToRender.ResembleType == ChartTypeChart.Scatter)
						{
							valuePosition = GetCoordinateOfCategoryAxis(chart.Category2AxisInternal, plotRect.X, plotRect.Width, !isSecondaryDisplayAxisSameAsBar, nseries); 
						}
						else
						{
							valuePosition = GetCoordinateOfValueAxis(chart.Category2AxisInternal, plotRect.X, plotRect.Width, isSecondaryDisplayAxisSameAsBar, secondarySeries); 
						}
						PointF first = new PointF(valuePosition, plotRect.Y); 
						PointF second = new PointF(valuePosition, plotRect.Bottom); 

						if(chart.Value2AxisInternal.IsPlotOrderReversed)
						{
							chart.Value2AxisInternal.StartPoint = first; 
							chart.Value2AxisInternal.EndPoint = second; 
						}
						else
						{
							chart.Value2AxisInternal.StartPoint = second; 
							chart.Value2AxisInternal.EndPoint = first; 
						}
					}
				}
				#endregion

				// Title placement types and tick-label item data are set last, once every axis has
				// its final scale and position.
				SetAxisTitlePosType(chart); 
				SetTickLabelsItemsInfo(chart); 

				// The flag is set only on this path. The no-data case at the top leaves it
				// unchanged.
				chart.IsCalculated = true; 
			}
		}
	}
}
