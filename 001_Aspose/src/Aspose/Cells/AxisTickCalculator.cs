/*
 * Renders a chart's plot area in layered passes on the RenderContext returned by chart.Mode().
 * Series are split into two axis groups by their aqgv value. Point counts, scales and axis
 * positions are worked out once per group. Then come gridlines, series geometry, axis ticks, error
 * bars, line and scatter overlays, per-point formats, queued labels, axis labels, axis titles,
 * legend and title, in that order. Shapes returned by the first series pass are held in ArrayLists
 * and painted only near the end, so their labels sit above every shape. ValidateLayout separately
 * checks and regroups the series list and may append a helper series.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

namespace Aspose.Cells
{
	internal partial struct AxisTickCalculator
	{
		internal static void PaintChart(ChartTitle chart, bool renderFlag)
		{
			// This call runs before the empty-chart check, so it happens even when nothing else is
			// drawn.
			ElementPainter.atay(chart, chart.GetCanvas());
			RenderContext clipSetting = chart.Mode();
			ArrayList boxPlotItems = new ArrayList();
			ArrayList textItems = new ArrayList();
			ArrayList pieSlices = new ArrayList();
			ArrayList pieLeaders = new ArrayList();
			FormatConditionList canvas = chart.GetCanvas();
			// Returns early when the series list is empty or GetMaxPointCount over it gives 0,
			// leaving only the call above done.
			if (chart.GetCanvas().Count == 0 || GetMaxPointCount(chart.GetCanvas().GetInnerList()) == 0)
			{
				return;
			}
			FormatConditionList primaryGroup = new FormatConditionList(chart);
			FormatConditionList secondaryGroup = new FormatConditionList(chart);
			// Series whose aqgv is 1 form the primary group and every other value goes to the
			// secondary group; both keep the canvas order.
			foreach (ChartSeriesNode item in canvas)
			{
				if (item.aqgv() == (AxisGroup)1)
				{
					primaryGroup.AddCondition(item);
				}
				else
				{
					secondaryGroup.AddCondition(item);
				}
			}
			ChartSeriesNode primarySeries = primaryGroup.GetConditionAt(0);
			// The secondary representative defaults to a new series of kind 14, so the kind checks
			// on secondarySeries below still work when no series is in group 2.
			ChartSeriesNode secondarySeries = new ChartSeriesNode(chart, null, (ChartType2)14);
			if (secondaryGroup.Count > 0)
			{
				secondarySeries = secondaryGroup.GetConditionAt(0);
			}
			bool primaryCollapsible = IsCollapsibleKind(primarySeries.aqgw());
			bool secondaryCollapsible = IsCollapsibleKind(secondarySeries.aqgw());
			int primaryPointCount = GetMaxPointCount(primaryGroup.GetInnerList());
			int secondaryPointCount = GetMaxPointCount(secondaryGroup.GetInnerList());
			// Under these axis flags a shorter secondary group is stretched to the primary point
			// count, so both groups share one category span; for example, primary 12 and secondary
			// 5 both become 12.
			if (secondaryGroup.Count > 0 && secondaryPointCount < primaryPointCount && !chart.GetSecondaryAxis().bskr() && chart.GetValueAxis().bskr() && chart.GetSecondaryAxis().bsib)
			{
				secondaryPointCount = primaryPointCount;
			}
			// The flag is read before aeci runs. When it is true, every series loop that tests it
			// stops at once. Error bars, per-point formats and the per-series label pass do not
			// test it and still run.
			bool skipSeries = chart.GetSecondaryPlotArea().aofg();
			chart.GetSecondaryPlotArea().aeci();
			// Every position below is derived from this content rectangle, taken after aeci has
			// run.
			Rectangle content = chart.GetSecondaryPlotArea().aoec;
			// Category positions run along X and Width, value positions along Y and Height, each
			// using the collapsible flag of its own group.
			float primaryCategoryPos = ComputeAxisPositionFromInts(chart.GetTitleAxis(), content.X, content.Width, primaryCollapsible, canvas);
			double primaryScale = chart.GetTitleAxis().bskm();
			float secondaryCategoryPos = ComputeAxisPositionFromInts(chart.GetValueAxis(), content.X, content.Width, secondaryCollapsible, canvas);
			double secondaryScale = chart.GetValueAxis().bskm();
			float primaryValuePos = ComputeAxisPositionFromInts(chart.GetTitleAxis(), content.Y, content.Height, primaryCollapsible, canvas);
			float secondaryValuePos = ComputeAxisPositionFromInts(chart.GetValueAxis(), content.Y, content.Height, secondaryCollapsible, canvas);
			// Bar positions come from the primary and secondary axes along the vertical span, and
			// are used later for ticks and labels on collapsible groups.
			float primaryBarPos = ComputeBarPositionFromInts(chart.GetPrimaryAxis(), content.Y, content.Height, primaryCollapsible, primaryGroup);
			float secondaryBarPos = ComputeBarPositionFromInts(chart.GetSecondaryAxis(), content.Y, content.Height, secondaryCollapsible, secondaryGroup);
			// These offsets place the title and value axes' vertical ticks and labels on
			// non-collapsible groups; both start at 0.
			float primaryOffset = 0f;
			float secondaryOffset = 0f;
			// Kind 74 pins the primary category position to the left edge and leaves primaryOffset
			// at 0. Kinds 12 and 60 take the axis-position formula with the collapsible flag
			// inverted. Every other kind uses the bar-position formula along X.
			if (primarySeries.aqgw() == (ChartType2)74)
			{
				primaryCategoryPos = content.X;
			}
			else if (primarySeries.aqgw() == (ChartType2)12 || primarySeries.aqgw() == (ChartType2)60)
			{
				primaryOffset = ComputeAxisPositionFromInts(chart.GetPrimaryAxis(), content.X, content.Width, !primaryCollapsible, canvas);
			}
			else
			{
				primaryOffset = ComputeBarPositionFromInts(chart.GetPrimaryAxis(), content.X, content.Width, primaryCollapsible, primaryGroup);
			}
			// The secondary offset follows the same rule as the primary, except that it has no
			// special case for kind 74.
			if (secondarySeries.aqgw() == (ChartType2)12 || secondarySeries.aqgw() == (ChartType2)60)
			{
				secondaryOffset = ComputeAxisPositionFromInts(chart.GetSecondaryAxis(), content.X, content.Width, !secondaryCollapsible, canvas);
			}
			else
			{
				secondaryOffset = ComputeBarPositionFromInts(chart.GetSecondaryAxis(), content.X, content.Width, secondaryCollapsible, secondaryGroup);
			}
			// Kinds 57 and 59 get a radial grid sized by the point count instead of straight
			// gridlines on the two axes.
			if (primarySeries.aqgw() == (ChartType2)57 || primarySeries.aqgw() == (ChartType2)59)
			{
				AxisPainter.DrawRadialGrid(clipSetting, chart.GetTitleAxis(), content, primaryPointCount);
			}
			else
			{
				AxisPainter.DrawGridLines(clipSetting, chart.GetPrimaryAxis(), content, primaryCollapsible, primarySeries);
				AxisPainter.DrawGridLines(clipSetting, chart.GetTitleAxis(), content, primaryCollapsible, primarySeries);
			}
			if (secondarySeries.aqgw() == (ChartType2)57 || secondarySeries.aqgw() == (ChartType2)59)
			{
				AxisPainter.DrawRadialGrid(clipSetting, chart.GetValueAxis(), content, secondaryPointCount);
			}
			else
			{
				AxisPainter.DrawGridLines(clipSetting, chart.GetSecondaryAxis(), content, secondaryCollapsible, secondarySeries);
				AxisPainter.DrawGridLines(clipSetting, chart.GetValueAxis(), content, secondaryCollapsible, secondarySeries);
			}
			// These working values are reassigned from the series' group at the start of each pass
			// below.
			int pointCount = 0;
			float categoryPos = 0f;
			float valuePos = 0f;
			double scale = 0.0;
			IList seriesList = canvas.GetSortedUnique();
			ArrayList stackedItems = new ArrayList();
			ArrayList lineItems = new ArrayList();
			ArrayList barItems = new ArrayList();
			ArrayList deferredSeries = new ArrayList();
			bool pieDrawn = false;
			bool ringDrawn = false;
			bool pieDrawnAlt = false;
			bool ringDrawnAlt = false;
			// Each pair is passed to aqer as a set of kinds to test membership against.
			ChartType2[] stackedKinds = new ChartType2[2]
			{
				(ChartType2)37,
				(ChartType2)40
			};
			ChartType2[] clusteredKinds = new ChartType2[2]
			{
				(ChartType2)38,
				(ChartType2)41
			};
			ChartType2[] percentKinds = new ChartType2[2]
			{
				(ChartType2)39,
				(ChartType2)42
			};
			ChartType2[] scatterKinds = new ChartType2[2]
			{
				(ChartType2)12,
				(ChartType2)13
			};
			ChartType2[] bandKinds = new ChartType2[2]
			{
				(ChartType2)75,
				(ChartType2)79
			};
			ChartSeriesNode series;
			// First series pass. Each series goes through a chain of kind tests, and the first
			// match wins. Returned geometry goes into stackedItems, barItems, lineItems, textItems
			// or boxPlotItems. Kinds handled with a trailing true argument have their return
			// discarded here and are called again with false in a later pass.
			for (int index = 0; index < seriesList.Count; index++)
			{
				series = seriesList[index] as ChartSeriesNode;
				if (skipSeries)
				{
					break;
				}
				if (series.aqgv() == (AxisGroup)1)
				{
					pointCount = primaryPointCount;
					categoryPos = primaryCategoryPos;
					scale = primaryScale;
					valuePos = primaryValuePos;
				}
				else
				{
					pointCount = secondaryPointCount;
					categoryPos = secondaryCategoryPos;
					scale = secondaryScale;
					valuePos = secondaryValuePos;
				}
				// When IsDirty is set, scale and positions follow whether the title axis is the
				// same object as ExtraLabel, not the series' group. pointCount still follows the
				// group.
				if (chart.IsDirty)
				{
					if (chart.GetTitleAxis() == chart.ExtraLabel)
					{
						categoryPos = primaryCategoryPos;
						scale = primaryScale;
						valuePos = primaryValuePos;
					}
					else
					{
						categoryPos = secondaryCategoryPos;
						scale = secondaryScale;
						valuePos = secondaryValuePos;
					}
				}
				// An aqfo value of 0 goes through the kind chain and 1 goes to DrawPieChart. Any
				// other value draws nothing in this pass.
				if (series.aqfo() == (ChartFormatSettings)0)
				{
					if (series.aqff((ChartType2)14))
					{
						ArrayList columns = ChartGeometry.ComputeStackedColumns(clipSetting, series, content, valuePos, scale, pointCount);
						stackedItems.AddRange(columns);
					}
					else if (series.aqff((ChartType2)15))
					{
						ArrayList bars = ChartGeometry.LayoutStackedBars(clipSetting, series, content, pointCount);
						stackedItems.AddRange(bars);
					}
					else if (series.aqff((ChartType2)16))
					{
						ArrayList bars = ChartGeometry.LayoutStackedBars2(clipSetting, series, content, pointCount);
						stackedItems.AddRange(bars);
					}
					else if (series.aqff((ChartType2)6))
					{
						ArrayList geometry = SeriesRenderer.CollectBarGeometry(clipSetting, chart, series, content, categoryPos, scale, pointCount);
						barItems.AddRange(geometry);
					}
					else if (series.aqff((ChartType2)7))
					{
						ArrayList bars = SeriesRenderer.CollectClusteredBars(clipSetting, chart, series, content, pointCount);
						barItems.AddRange(bars);
					}
					else if (series.aqff((ChartType2)8))
					{
						ArrayList bars = SeriesRenderer.CollectPercentBars(clipSetting, chart, series, content, pointCount);
						barItems.AddRange(bars);
					}
					else if (series.aqff((ChartType2)74))
					{
						ArrayList slices = PiePainter.amcd(clipSetting, chart, series, content, categoryPos, scale, pointCount);
						barItems.AddRange(slices);
					}
					else if (series.aqff((ChartType2)0))
					{
						ArrayList points = SeriesPainter.LayoutSeriesPoints(clipSetting, chart, series, content, valuePos, scale, pointCount);
						lineItems.AddRange(points);
					}
					else if (series.aqff((ChartType2)1))
					{
						ArrayList points = SeriesPainter.LayoutClusteredSeriesPoints(clipSetting, chart, series, content, valuePos, pointCount);
						lineItems.AddRange(points);
					}
					else if (series.aqff((ChartType2)2))
					{
						ArrayList points = SeriesPainter.LayoutPercentSeriesPoints(clipSetting, chart, series, content, valuePos, pointCount);
						lineItems.AddRange(points);
					}
					else
					{
						// Kind 44 renders as long as at least one of the two flags is unset, and
						// aqfk picks which flag gets set. Once both are set, further kind-44
						// series drop through to the remaining kind tests.
						if (series.aqfa((ChartType2)44) && (!pieDrawn || !pieDrawnAlt))
						{
							PieChartRenderer.RenderPieSeries(clipSetting, content, series, pieSlices, pieLeaders);
							if (!series.aqfk())
							{
								pieDrawn = true;
							}
							else
							{
								pieDrawnAlt = true;
							}
						}
						else
						{
							// Ring handling uses its own pair of flags on the same rule, and both
							// pie and ring slices share the pieSlices and pieLeaders queues.
							if (series.aqfa((ChartType2)35) && (!ringDrawn || !ringDrawnAlt))
							{
								PieChartRenderer.RenderPieSeries(clipSetting, content, series, pieSlices, pieLeaders);
								if (!series.aqfk())
								{
									ringDrawn = true;
								}
								else
								{
									ringDrawnAlt = true;
								}
								continue;
							}
							if (series.aqfa((ChartType2)59))
							{
								ArrayList texts = TextPainter.abzq(clipSetting, series, content, pointCount);
								textItems.AddRange(texts);
							}
							else if (series.aqer(stackedKinds))
							{
								ChartGeometry.bpmx(clipSetting, series, content, valuePos, scale, pointCount, true);
							}
							else if (series.aqer(clusteredKinds))
							{
								ChartGeometry.LayoutLineSeries(clipSetting, series, content, valuePos, pointCount, true);
							}
							else if (series.aqer(percentKinds))
							{
								ChartGeometry.bpmy(clipSetting, series, content, valuePos, pointCount, true);
							}
							else if (series.aqfa((ChartType2)60))
							{
								LinePlotter.PlotSeriesPoints(clipSetting, series, content, valuePos, scale, pointCount, true);
							}
							else if (series.aqer(scatterKinds))
							{
								ChartRenderHelper.LayoutPoints(clipSetting, series, content, valuePos, scale, pointCount, true);
							}
							else if (series.aqff((ChartType2)78))
							{
								ArrayList layout = ChartGeometry.CreateBarLayout(clipSetting, series, content, valuePos, scale, pointCount);
								stackedItems.AddRange(layout);
							}
							else if (series.aqff((ChartType2)77))
							{
								ChartGeometry.LayoutDataLabels(clipSetting, series, content);
							}
							else if (series.aqff((ChartType2)76))
							{
								PieChartRenderer.DrawPieLabels(clipSetting, content, series);
							}
							else if (series.aqer(bandKinds))
							{
								ArrayList bandPoints = ChartGeometry.CreateLinePoints(clipSetting, series, content, valuePos, scale, pointCount);
								stackedItems.AddRange(bandPoints);
							}
							else if (series.aqff((ChartType2)73))
							{
								ArrayList boxPoints = null;
								// A non-null label on the first aqfl entry selects the grouped
								// box-plot layout. Otherwise the ungrouped layout gets the whole
								// sorted list. Either way the series needs at least one aqfl
								// entry.
								boxPoints = ((series.aqfl()[0].GetLabel() != null) ? BoxPlotHelper.ComputeGroupedBoxPlotPoints(clipSetting, series, content, valuePos, scale, pointCount) : BoxPlotHelper.ComputeBoxPlotPoints(clipSetting, seriesList, series, content, valuePos, scale, pointCount));
								boxPlotItems.AddRange(boxPoints);
							}
						}
					}
				}
				else if (series.aqfo() == (ChartFormatSettings)1)
				{
					// This branch passes the same shared pie queues, so its slices are flushed
					// together with those from the kind chain.
					PieChartRenderer.DrawPieChart(clipSetting, series, content, pieSlices, pieLeaders);
				}
			}
			// Primary axis ticks are drawn after the series geometry, so they sit above it. They
			// are skipped when aqhi is set, the axis fails bskr, or the kind is radial (57 or 59).
			if (!primarySeries.aqhi() && chart.GetPrimaryAxis().bskr() && primarySeries.aqgw() != (ChartType2)57 && primarySeries.aqgw() != (ChartType2)59)
			{
				if (primaryCollapsible)
				{
					AxisPainter.DrawVerticalTicks(clipSetting, chart.GetPrimaryAxis(), chart.GetTitleAxis().bskq(), primaryCategoryPos, content, primaryPointCount);
				}
				else
				{
					// For kinds 60 and 12, value gridlines are used when bslj matches the table
					// string, or when it is empty and bshz is false. They are drawn against the
					// first series with an unlocked point.
					if ((primarySeries.aqgw() == (ChartType2)60 || primarySeries.aqgw() == (ChartType2)12) && (chart.GetPrimaryAxis().bslj() == StringTable.xjd(-301138627) || (chart.GetPrimaryAxis().bslj() == string.Empty && !chart.GetPrimaryAxis().bshz)))
					{
						ChartSeriesNode visibleSeries = FindFirstVisibleItem(primaryGroup);
						AxisPainter.DrawValueGridLines(clipSetting, chart.GetPrimaryAxis(), chart.GetTitleAxis().bskq(), primaryValuePos, content, visibleSeries);
					}
					else
					{
						AxisPainter.DrawLinearTicks(clipSetting, chart.GetPrimaryAxis(), chart.GetTitleAxis().bskq(), primaryValuePos, content, primaryPointCount);
					}
				}
			}
			// The secondary axis uses the same choice as the primary, but kinds 60 and 12 go to
			// value gridlines without the bslj test.
			if (!secondarySeries.aqhi() && chart.GetSecondaryAxis().bskr() && secondarySeries.aqgw() != (ChartType2)57 && secondarySeries.aqgw() != (ChartType2)59)
			{
				if (secondaryCollapsible)
				{
					AxisPainter.DrawVerticalTicks(clipSetting, chart.GetSecondaryAxis(), chart.GetValueAxis().bskq(), secondaryCategoryPos, content, secondaryPointCount);
				}
				else if (secondarySeries.aqgw() == (ChartType2)60 || secondarySeries.aqgw() == (ChartType2)12)
				{
					ChartSeriesNode visibleSeries = FindFirstVisibleItem(secondaryGroup);
					AxisPainter.DrawValueGridLines(clipSetting, chart.GetSecondaryAxis(), chart.GetValueAxis().bskq(), secondaryValuePos, content, visibleSeries);
				}
				else
				{
					AxisPainter.DrawLinearTicks(clipSetting, chart.GetSecondaryAxis(), chart.GetValueAxis().bskq(), secondaryValuePos, content, secondaryPointCount);
				}
			}
			// Both the title and value axis ticks test the primary series against kind 74, so a
			// primary series of that kind suppresses both.
			if (chart.GetTitleAxis().bskr() && primarySeries.aqgw() != (ChartType2)74)
			{
				if (primaryCollapsible)
				{
					AxisPainter.DrawHorizontalTicks(clipSetting, chart.GetTitleAxis(), chart.GetPrimaryAxis().bskq(), primaryBarPos, content, primarySeries);
				}
				else if (primarySeries.aqgw() != (ChartType2)57 && primarySeries.aqgw() != (ChartType2)59)
				{
					AxisPainter.DrawVerticalTicks(clipSetting, chart.GetTitleAxis(), chart.GetPrimaryAxis().bskq(), primaryOffset, content, primarySeries);
				}
			}
			if (chart.GetValueAxis().bskr() && primarySeries.aqgw() != (ChartType2)74)
			{
				if (secondaryCollapsible)
				{
					AxisPainter.DrawHorizontalTicks(clipSetting, chart.GetValueAxis(), chart.GetSecondaryAxis().bskq(), secondaryBarPos, content, secondarySeries);
				}
				else if (secondarySeries.aqgw() != (ChartType2)57 && secondarySeries.aqgw() != (ChartType2)59)
				{
					AxisPainter.DrawVerticalTicks(clipSetting, chart.GetValueAxis(), chart.GetSecondaryAxis().bskq(), secondaryOffset, content, secondarySeries);
				}
			}
			// Only series whose aqhk is false get error bars here, underneath the line and scatter
			// geometry. The rest get theirs at the next error-bar loop, on top. The fill and line
			// formats are each drawn.
			for (int index = 0; index < seriesList.Count; index++)
			{
				ChartSeriesNode errorSeries = seriesList[index] as ChartSeriesNode;
				if (!errorSeries.aqhk())
				{
					ErrorBarDrawer.DrawErrorBars(clipSetting, errorSeries.GetFillFormat(), errorSeries.aqgw(), content);
					ErrorBarDrawer.DrawErrorBars(clipSetting, errorSeries.GetLineFormat(), errorSeries.aqgw(), content);
				}
			}
			// Second pass: stacked, clustered and percent line kinds are laid out again with
			// false, and their returned geometry is queued. Kind 57 queues text items.
			for (int index = 0; index < seriesList.Count; index++)
			{
				series = seriesList[index] as ChartSeriesNode;
				if (skipSeries)
				{
					break;
				}
				if (series.aqgv() == (AxisGroup)1)
				{
					pointCount = primaryPointCount;
					scale = primaryScale;
					valuePos = primaryValuePos;
				}
				else
				{
					pointCount = secondaryPointCount;
					scale = secondaryScale;
					valuePos = secondaryValuePos;
				}
				if (chart.IsDirty)
				{
					if (chart.GetTitleAxis() == chart.ExtraLabel)
					{
						scale = primaryScale;
						valuePos = primaryValuePos;
					}
					else
					{
						scale = secondaryScale;
						valuePos = secondaryValuePos;
					}
				}
				if (series.aqer(stackedKinds))
				{
					ArrayList collection = ChartGeometry.bpmx(clipSetting, series, content, valuePos, scale, pointCount, false);
					lineItems.AddRange(collection);
				}
				else if (series.aqer(clusteredKinds))
				{
					ArrayList collection = ChartGeometry.LayoutLineSeries(clipSetting, series, content, valuePos, pointCount, false);
					lineItems.AddRange(collection);
				}
				else if (series.aqer(percentKinds))
				{
					ArrayList collection = ChartGeometry.bpmy(clipSetting, series, content, valuePos, pointCount, false);
					lineItems.AddRange(collection);
				}
				else if (series.aqfa((ChartType2)57))
				{
					ArrayList collection = TextPainter.abzq(clipSetting, series, content, pointCount);
					textItems.AddRange(collection);
				}
			}
			// Series carrying ExtraItems have those positions updated before the scatter and line
			// kinds are laid out.
			for (int index = 0; index < seriesList.Count; index++)
			{
				series = seriesList[index] as ChartSeriesNode;
				if (skipSeries)
				{
					break;
				}
				if (series.ExtraItems != null)
				{
					LinePlotter.UpdatePointPositions(clipSetting, series, series.ExtraItems, content);
				}
			}
			for (int index = 0; index < seriesList.Count; index++)
			{
				ChartSeriesNode errorSeries = seriesList[index] as ChartSeriesNode;
				if (errorSeries.aqhk())
				{
					ErrorBarDrawer.DrawErrorBars(clipSetting, errorSeries.GetFillFormat(), errorSeries.aqgw(), content);
					ErrorBarDrawer.DrawErrorBars(clipSetting, errorSeries.GetLineFormat(), errorSeries.aqgw(), content);
				}
			}
			// Third pass, for kind 60 and scatter kinds. A series named like the table string is
			// skipped. Series with a custom marker label are held back so their geometry is queued
			// after all the others.
			for (int index = 0; index < seriesList.Count; index++)
			{
				series = seriesList[index] as ChartSeriesNode;
				if (skipSeries)
				{
					break;
				}
				if (series.GetSeriesName().Equals(StringTable.xjd(-301372023)))
				{
					continue;
				}
				if (HasCustomLabel(series))
				{
					deferredSeries.Add(series);
					continue;
				}
				if (series.aqgv() == (AxisGroup)1)
				{
					pointCount = primaryPointCount;
					scale = primaryScale;
					valuePos = primaryValuePos;
				}
				else
				{
					pointCount = secondaryPointCount;
					scale = secondaryScale;
					valuePos = secondaryValuePos;
				}
				if (chart.IsDirty)
				{
					if (chart.GetTitleAxis() == chart.ExtraLabel)
					{
						scale = primaryScale;
						valuePos = primaryValuePos;
					}
					else
					{
						scale = secondaryScale;
						valuePos = secondaryValuePos;
					}
				}
				if (series.aqfa((ChartType2)60))
				{
					ArrayList collection = LinePlotter.PlotSeriesPoints(clipSetting, series, content, valuePos, scale, pointCount, false);
					lineItems.AddRange(collection);
				}
				else if (series.aqer(scatterKinds))
				{
					ArrayList collection = ChartRenderHelper.LayoutPoints(clipSetting, series, content, valuePos, scale, pointCount, false);
					lineItems.AddRange(collection);
				}
			}
			// Deferred series get the same axis choice and layout as the third pass, then the list
			// is cleared.
			if (deferredSeries.Count > 0)
			{
				for (int index = 0; index < deferredSeries.Count; index++)
				{
					ChartSeriesNode deferred = deferredSeries[index] as ChartSeriesNode;
					if (skipSeries)
					{
						break;
					}
					if (deferred.aqgv() == (AxisGroup)1)
					{
						pointCount = primaryPointCount;
						scale = primaryScale;
						valuePos = primaryValuePos;
					}
					else
					{
						pointCount = secondaryPointCount;
						scale = secondaryScale;
						valuePos = secondaryValuePos;
					}
					if (chart.IsDirty)
					{
						if (chart.GetTitleAxis() == chart.ExtraLabel)
						{
							scale = primaryScale;
							valuePos = primaryValuePos;
						}
						else
						{
							scale = secondaryScale;
							valuePos = secondaryValuePos;
						}
					}
					if (deferred.aqfa((ChartType2)60))
					{
						ArrayList collection = LinePlotter.PlotSeriesPoints(clipSetting, deferred, content, valuePos, scale, pointCount, false);
						lineItems.AddRange(collection);
					}
					else if (deferred.aqer(scatterKinds))
					{
						ArrayList collection = ChartRenderHelper.LayoutPoints(clipSetting, deferred, content, valuePos, scale, pointCount, false);
						lineItems.AddRange(collection);
					}
				}
				deferredSeries.Clear();
			}
			// Per-point formats are applied to every series with data points, with no skipSeries
			// check and no IsDirty override. Kinds 6, 7 and 8 use the category position with ataz,
			// and the rest use the value position with atay.
			for (int index = 0; index < seriesList.Count; index++)
			{
				ChartSeriesNode pointSeries = seriesList[index] as ChartSeriesNode;
				if (pointSeries.aqgv() == (AxisGroup)1)
				{
					categoryPos = primaryCategoryPos;
					scale = primaryScale;
					valuePos = primaryValuePos;
				}
				else
				{
					categoryPos = secondaryCategoryPos;
					scale = secondaryScale;
					valuePos = secondaryValuePos;
				}
				if (pointSeries.GetDataPoints().Count > 0)
				{
					if (pointSeries.aqgw() == (ChartType2)6 || pointSeries.aqgw() == (ChartType2)7 || pointSeries.aqgw() == (ChartType2)8)
					{
						ElementPainter.ataz(clipSetting, pointSeries, content, categoryPos, scale);
					}
					else
					{
						ElementPainter.atay(clipSetting, pointSeries, content, valuePos, scale);
					}
				}
			}
			// The queued geometry is painted in this fixed order, so later groups draw over
			// earlier ones. renderFlag reaches only the first four calls.
			ChartGeometry.DrawSeriesLabels(clipSetting, chart, stackedItems, renderFlag);
			ChartGeometry.bpmy(clipSetting, chart, lineItems, renderFlag);
			SeriesRenderer.DrawBarLabels(clipSetting, chart, content, barItems, renderFlag);
			TextPainter.abzq(clipSetting, chart, textItems, renderFlag);
			PieChartRenderer.RedrawSliceQueue(clipSetting, chart, pieSlices);
			BoxPlotHelper.DrawDataLabels(clipSetting, chart, boxPlotItems);
			PieChartRenderer.RenderSliceQueue(clipSetting, chart, pieLeaders);
			if (chart.Style != null && chart.Style.abgb.PivotOptions.DropZoneData)
			{
				chart.Style.abgo();
			}
			if (chart.GetTitleElement().oxb())
			{
				chart.GetTitleElement().ajlq();
			}
			// Antialiased text is turned on only when acqb is true and the current hint differs.
			// The graphics state is saved first so it can be restored after the axis labels.
			GraphicsState savedState = null;
			bool hintingChanged = false;
			if (chart.GetPlotArea().aebr().acqb() && chart.Mode().TextHint() != TextRenderingHint.AntiAlias)
			{
				savedState = chart.Mode().Save();
				hintingChanged = true;
				chart.Mode().ApplyTextHinting(TextRenderingHint.AntiAlias, false);
			}
			// When aqhi is set, the whole primary group's labels go through bjtj instead of the
			// per-axis label choice below.
			if (primarySeries.aqhi())
			{
				AxisPainter.bjtj(clipSetting, primaryGroup, chart.GetPrimaryAxis(), content);
			}
			else if (chart.GetPrimaryAxis().bskr() && primarySeries.aqgw() != (ChartType2)57 && primarySeries.aqgw() != (ChartType2)59)
			{
				if (primaryCollapsible)
				{
					AxisPainter.DrawTickLabels(clipSetting, chart.GetPrimaryAxis(), chart.GetTitleAxis().bskq(), primaryCategoryPos, content, primaryPointCount);
				}
				else
				{
					// The condition is the same one used for the primary ticks, so labels and
					// ticks stay on the same layout.
					if ((primarySeries.aqgw() == (ChartType2)60 || primarySeries.aqgw() == (ChartType2)12) && (chart.GetPrimaryAxis().bslj() == StringTable.xjd(-301138627) || (chart.GetPrimaryAxis().bslj() == string.Empty && !chart.GetPrimaryAxis().bshz)))
					{
						ChartSeriesNode visibleSeries = FindFirstVisibleItem(primaryGroup);
						AxisPainter.DrawValueLabels2(clipSetting, chart.GetPrimaryAxis(), chart.GetTitleAxis().bskq(), primaryValuePos, content, visibleSeries);
					}
					else if (IsLeftClosedInterval(primarySeries))
					{
						AxisPainter.DrawCategoryLabels(clipSetting, chart.GetPrimaryAxis(), chart.GetTitleAxis().bskq(), primaryValuePos, content, primaryPointCount, primaryCollapsible);
					}
					else
					{
						AxisPainter.DrawAxisLabels(clipSetting, chart.GetPrimaryAxis(), chart.GetTitleAxis().bskq(), primaryValuePos, content, primaryPointCount, primaryCollapsible);
					}
				}
			}
			if (secondarySeries.aqhi())
			{
				AxisPainter.bjtj(clipSetting, secondaryGroup, chart.GetSecondaryAxis(), content);
			}
			else if (chart.GetSecondaryAxis().bskr() && secondarySeries.aqgw() != (ChartType2)57 && secondarySeries.aqgw() != (ChartType2)59)
			{
				if (secondaryCollapsible)
				{
					AxisPainter.DrawTickLabels(clipSetting, chart.GetSecondaryAxis(), chart.GetValueAxis().bskq(), secondaryCategoryPos, content, secondaryPointCount);
				}
				else if (secondarySeries.aqgw() == (ChartType2)60 || secondarySeries.aqgw() == (ChartType2)12)
				{
					ChartSeriesNode visibleSeries = FindFirstVisibleItem(secondaryGroup);
					AxisPainter.DrawValueLabels2(clipSetting, chart.GetSecondaryAxis(), chart.GetValueAxis().bskq(), secondaryValuePos, content, visibleSeries);
				}
				else
				{
					AxisPainter.DrawAxisLabels(clipSetting, chart.GetSecondaryAxis(), chart.GetValueAxis().bskq(), secondaryValuePos, content, secondaryPointCount, secondaryCollapsible);
				}
			}
			// Holds the title axis label width, read from bidl after its labels are drawn. The
			// title axis call itself always receives 0.
			int labelWidth = 0;
			if (chart.GetTitleAxis().bskr() && primarySeries.aqgw() != (ChartType2)74)
			{
				if (primaryCollapsible)
				{
					AxisPainter.DrawValueLabels(clipSetting, chart.GetTitleAxis(), chart.GetPrimaryAxis().bskq(), primaryBarPos, content, primarySeries);
				}
				else if (primarySeries.aqgw() == (ChartType2)57 || primarySeries.aqgw() == (ChartType2)59)
				{
					AxisPainter.bjtk(clipSetting, primaryGroup, chart.GetTitleAxis(), content);
				}
				else
				{
					AxisPainter.DrawDataLabels(clipSetting, chart.GetTitleAxis(), chart.GetPrimaryAxis().bskq(), primaryOffset, content, primarySeries, labelWidth);
					labelWidth = chart.GetTitleAxis().bidl.Width;
				}
			}
			if (chart.GetValueAxis().bskr() && primarySeries.aqgw() != (ChartType2)74)
			{
				if (secondaryCollapsible)
				{
					AxisPainter.DrawValueLabels(clipSetting, chart.GetValueAxis(), chart.GetSecondaryAxis().bskq(), secondaryBarPos, content, secondarySeries);
				}
				else if (secondarySeries.aqgw() == (ChartType2)57 || secondarySeries.aqgw() == (ChartType2)59)
				{
					AxisPainter.bjtk(clipSetting, secondaryGroup, chart.GetValueAxis(), content);
				}
				else if (chart.GetValueAxis().bskd() == (AxisRef)2 && chart.GetTitleAxis().bskd() == (AxisRef)2)
				{
					AxisPainter.DrawDataLabels(clipSetting, chart.GetValueAxis(), chart.GetSecondaryAxis().bskq(), secondaryOffset, content, secondarySeries, labelWidth);
				}
				else
				{
					AxisPainter.DrawDataLabels(clipSetting, chart.GetValueAxis(), chart.GetSecondaryAxis().bskq(), secondaryOffset, content, secondarySeries, 0);
				}
			}
			// Restores the state only when this method changed the hint, and then clears both
			// values for the next hinting window.
			if (chart.GetPlotArea().aebr().acqb() && hintingChanged)
			{
				chart.Mode().RestoreState(savedState);
			}
			savedState = null;
			hintingChanged = false;
			// A second antialias window covers the per-series label pass below, and it requires
			// acqb on both plot areas.
			if (chart.GetPlotArea().aebr().acqb() && chart.GetSecondaryPlotArea().aebr().acqb() && chart.Mode().TextHint() != TextRenderingHint.AntiAlias)
			{
				savedState = chart.Mode().Save();
				hintingChanged = true;
				chart.Mode().ApplyTextHinting(TextRenderingHint.AntiAlias, false);
			}
			// Series labels are drawn after all axis labels, for every series, with no skipSeries
			// check.
			for (int index = 0; index < seriesList.Count; index++)
			{
				ChartSeriesNode labelSeries = seriesList[index] as ChartSeriesNode;
				ElementPainter.atay(clipSetting, labelSeries);
			}
			if (chart.GetPlotArea().aebr().acqb() && chart.GetSecondaryPlotArea().aebr().acqb() && hintingChanged)
			{
				chart.Mode().RestoreState(savedState);
			}
			// Axis titles are drawn last among the axis parts; secondary and value titles only
			// when the secondary group has series.
			if (chart.GetPrimaryAxis().bidv().oxb())
			{
				chart.GetPrimaryAxis().bidv().ajlq();
			}
			if (chart.GetTitleAxis().bidv().oxb())
			{
				chart.GetTitleAxis().bidv().ajlq();
			}
			if (chart.GetSecondaryAxis().bidv().oxb() && secondaryGroup.Count > 0)
			{
				chart.GetSecondaryAxis().bidv().ajlq();
			}
			if (chart.GetValueAxis().bidv().oxb() && secondaryGroup.Count > 0)
			{
				chart.GetValueAxis().bidv().ajlq();
			}
			if (chart.IsLegendVisible())
			{
				// With a date scale or a compact kind, the legend rectangle keeps its Y and only
				// takes the X and Width of the plot content. Otherwise its Y is also moved to the
				// content bottom.
				if (CanUseDateScale(chart.GetPrimaryAxis()) || IsCompactKind(chart.GetChartKind()))
				{
					chart.GetLabelCollection().ytg.X = chart.GetSecondaryPlotArea().aoec.X;
					chart.GetLabelCollection().ytg.Width = chart.GetSecondaryPlotArea().aoec.Width;
				}
				else
				{
					chart.GetLabelCollection().ytg.X = chart.GetSecondaryPlotArea().aoec.X;
					chart.GetLabelCollection().ytg.Y = chart.GetSecondaryPlotArea().aoec.Bottom;
					chart.GetLabelCollection().ytg.Width = chart.GetSecondaryPlotArea().aoec.Width;
				}
				TitleMeasurer.aspg(clipSetting, chart.GetLabelCollection(), chart.GetLabelCollection().ytg.X, chart.GetLabelCollection().ytg.Y, chart.GetLabelCollection().ytg.Width, primaryCollapsible, secondaryCollapsible);
			}
			bool overlayFlag = chart.GetOverlay().bosb;
			if (chart.HasTitleFlag())
			{
				savedState = null;
				hintingChanged = false;
				if (chart.GetPlotArea().aebr().acqb() && chart.GetOverlay().mzb().aebr().acqb() && chart.Mode().TextHint() != TextRenderingHint.AntiAlias)
				{
					savedState = chart.Mode().Save();
					hintingChanged = true;
					chart.Mode().ApplyTextHinting(TextRenderingHint.AntiAlias, false);
				}
				// Uses a non-short-circuit OR. The special legend path applies only with no
				// secondary group and either a primary kind of 44 or 35 or the overlay flag set.
				if (secondaryGroup.Count == 0 && ((primarySeries.aqgw() == (ChartType2)44 || primarySeries.aqgw() == (ChartType2)35) | overlayFlag))
				{
					ChartSeriesNode legendSeries = primarySeries;
					// For kinds 35 and 36, the canvas entry (from index 1 on) is taken when its
					// aqfl count exceeds the current pick's series collection count. A later
					// qualifying entry replaces an earlier one.
					if (primarySeries.GetChartType() == (ChartType2)35 || primarySeries.GetChartType() == (ChartType2)36)
					{
						for (int index = 1; index < chart.GetCanvas().Count; index++)
						{
							if (chart.GetCanvas()[index].aqfl() != null && legendSeries.GetSeriesCollection() != null && chart.GetCanvas()[index].aqfl().Count > legendSeries.GetSeriesCollection().Count)
							{
								legendSeries = chart.GetCanvas().GetConditionAt(index);
							}
						}
					}
					// Kind 44 overrides the search above with the first entry of the primary
					// group's sorted unique list.
					if (primarySeries.aqgw() == (ChartType2)44)
					{
						legendSeries = primaryGroup.GetSortedUnique()[0] as ChartSeriesNode;
					}
					// UsePrimaryLegend decides between the primary-series legend layout and the
					// one built from the chosen legend series.
					if (UsePrimaryLegend(primarySeries, legendSeries, primaryGroup, chart))
					{
						LegendLayout.awnw(clipSetting, chart.GetOverlay(), primaryCollapsible, primarySeries, true);
					}
					else
					{
						LegendLayout.awnw(clipSetting, chart.GetOverlay(), legendSeries);
					}
				}
				else
				{
					LegendLayout.awnw(clipSetting, chart.GetOverlay(), primaryCollapsible, primarySeries, false);
				}
				if (chart.GetPlotArea().aebr().acqb() && chart.GetOverlay().mzb().aebr().acqb() && hintingChanged)
				{
					chart.Mode().RestoreState(savedState);
				}
			}
			if (chart.Style != null && chart.Style.abgb.PivotOptions.DropZoneCategories)
			{
				chart.Style.abgq();
			}
		}

		/// <summary>
		/// True only for kind 63 when some element's text format passes bpio and its marker has
		/// shape 11, acqc set on its primary pen, and a non-null qku at the end of the pen's
		/// acqd().wfa() chain.
		/// </summary>
		private static bool HasCustomLabel(ChartSeriesNode series)
		{
			if (series.GetChartType() != (ChartType2)63)
			{
				return false;
			}
			for (int i = 0; i < series.GetSeriesCollection().Count; i++)
			{
				ChartElement3 element = series.GetSeriesCollection().opb(i);
				if (!element.GetTextFormat().bpio())
				{
					continue;
				}
				MarkerDrawer marker = element.GetTextFormat();
				if (marker.bpin() == (MarkerShape)11 && marker.GetPrimaryPen().acqc() && marker.GetPrimaryPen().acqd().wfa() != null && marker.GetPrimaryPen().acqd().wfa().qku() != null)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Removes series whose aqfl entries are all locked, which includes series with no entries.
		/// Each group always keeps at least one series and the list keeps at least one. For
		/// example, with three fully locked group-1 series, two are removed and the third stays
		/// because primaryCount has dropped to 1.
		/// </summary>
		private static void RemoveRedundantItems(FormatConditionList list)
		{
			int primaryCount = 0;
			int secondaryCount = 0;
			foreach (ChartSeriesNode item in list)
			{
				if (item.aqgv() == (AxisGroup)1)
				{
					primaryCount++;
					continue;
				}
				secondaryCount++;
			}
			int index = 0;
			while (index < list.Count)
			{
				ChartSeriesNode series = list.GetConditionAt(index);
				int pointIndex;
				// This empty-bodied loop only advances pointIndex past locked entries. pointIndex
				// equals Count exactly when no entry is unlocked.
				for (pointIndex = 0; pointIndex < series.aqfl().Count && series.aqfl()[pointIndex].GetLocked(); pointIndex++)
				{
				}
				if (pointIndex == series.aqfl().Count && list.Count > 1)
				{
					if (series.aqgv() == (AxisGroup)1 && primaryCount > 1)
					{
						list.RemoveAt(index);
						// Stepping the index back makes the following increment re-examine the
						// slot the next series has shifted into.
						index--;
						primaryCount--;
					}
					else if (series.aqgv() != (AxisGroup)1 && secondaryCount > 1)
					{
						list.RemoveAt(index);
						index--;
						secondaryCount--;
					}
				}
				index++;
			}
		}

		/// <summary>
		/// Returns the first series with at least one unlocked aqfl entry, falling back to the
		/// series at index 0 when every entry is locked.
		/// </summary>
		private static ChartSeriesNode FindFirstVisibleItem(FormatConditionList list)
		{
			for (int i = 0; i < list.Count; i++)
			{
				ChartSeriesNode series = list.GetConditionAt(i);
				for (int j = 0; j < series.aqfl().Count; j++)
				{
					if (!series.aqfl()[j].GetLocked())
					{
						return series;
					}
				}
			}
			return list.GetConditionAt(0);
		}

		/// <summary>
		/// Starts at index 1, so the first canvas series is ignored. Returns true only when both a
		/// kind-44 and a kind-35 series, tested with aqfa, appear after it.
		/// </summary>
		private static bool HasBothSeriesKinds(ChartTitle chart)
		{
			bool hasPie = false;
			bool hasRing = false;
			for (int i = 1; i < chart.GetCanvas().Count; i++)
			{
				if (chart.GetCanvas().GetConditionAt(i).aqfa((ChartType2)44))
				{
					hasPie = true;
				}
				if (chart.GetCanvas().GetConditionAt(i).aqfa((ChartType2)35))
				{
					hasRing = true;
				}
			}
			return hasPie & hasRing;
		}

		/// <summary>
		/// Returns the table string when no series is in group 1, and an empty string otherwise.
		/// Along the way it may move series between groups and append a helper series to the
		/// canvas.
		/// </summary>
		internal static string ValidateLayout(ChartTitle chart)
		{
			FormatConditionList canvas = chart.GetCanvas();
			FormatConditionList primaryGroup = new FormatConditionList(chart);
			FormatConditionList secondaryGroup = new FormatConditionList(chart);
			foreach (ChartSeriesNode item in canvas)
			{
				if (item.aqgv() == (AxisGroup)1)
				{
					primaryGroup.AddCondition(item);
				}
				else
				{
					secondaryGroup.AddCondition(item);
				}
			}
			if (primaryGroup.Count == 0)
			{
				return StringTable.xjd(-301182966);
			}
			// Runs only after the primary-group check, so the canvas is left as it was when the
			// method returns that error string.
			NormalizeRowKinds(canvas);
			new ChartSeriesNode(chart, null, (ChartType2)14);
			if (secondaryGroup.Count > 0)
			{
				secondaryGroup.GetConditionAt(0);
			}
			else
			{
				primaryGroup.GetConditionAt(0);
				bool hasPieKind = false;
				bool hasOtherKind = false;
				for (int i = 0; i < primaryGroup.Count; i++)
				{
					ChartSeriesNode series = primaryGroup.GetConditionAt(i);
					if (series.aqgw() == (ChartType2)44 || series.aqgw() == (ChartType2)35)
					{
						hasPieKind = true;
					}
					else
					{
						hasOtherKind = true;
					}
				}
				// When group 1 mixes kinds 44 or 35 with any other kind, the 44 and 35 series are
				// set to group 2 through aqer. Adding them to secondaryGroup here also stops the
				// helper series below from being created.
				if (hasPieKind && hasOtherKind)
				{
					for (int j = 0; j < primaryGroup.Count; j++)
					{
						ChartSeriesNode series = primaryGroup.GetConditionAt(j);
						if (series.aqgw() == (ChartType2)44 || series.aqgw() == (ChartType2)35)
						{
							series.aqer((AxisGroup)2);
							secondaryGroup.AddCondition(series);
						}
					}
				}
			}
			// A helper series of kind 37 is appended only when there is still no secondary group,
			// the chart is none of the special, stacked or line types, and the value axis passes
			// bskr.
			if (secondaryGroup.Count == 0 && !chart.IsSpecialType() && !chart.IsStackedType() && !chart.IsLineType() && chart.GetValueAxis().bskr())
			{
				ChartSeriesNode helperSeries = new ChartSeriesNode(chart, chart.GetCanvas(), (ChartType2)37);
				helperSeries.aqes(true);
				helperSeries.aqes(1.0);
				helperSeries.aqev().aohy((ChartLayoutOption)0);
				// Each index setter gets the canvas count before the add, which is the position
				// the helper series will occupy once added. The overlay entry at that same
				// position is flagged through bvid.
				helperSeries.aqgn(chart.GetCanvas().Count);
				helperSeries.aqgj(chart.GetCanvas().Count);
				helperSeries.aqff(chart.GetCanvas().Count);
				chart.GetOverlay().mzd().abeq(chart.GetCanvas().Count).bvid(true);
				chart.GetCanvas().AddCondition(helperSeries);
			}
			return string.Empty;
		}
	}
}
