/*
 * Lays out a 2003-style chart before it is drawn, and marks it calculated only when at least one
 * series has points. Series are split into a primary and a secondary group by axis group, and the
 * first series of each group drives the decisions. Those decisions cover orientation, whether the
 * two category axes are merged, and pie, radar, scatter or bubble handling. A single working
 * rectangle starts as the chart minus margins. The title, legend, axis titles, data table, axis
 * labels and labels spilling past the axis ends each narrow it in turn. In inner mode with a
 * manual plot area, the chart's bounding box grows instead. Scales are computed before the labels
 * that depend on them are measured, and recomputed once the final size is known. The axis start
 * and end points are set last.
 */
namespace Aspose.Cells.Rendering
{
    using System;
    using System.Data.Common;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Runtime.Versioning;

    internal partial class Chart2DHelperChart2003
    {
        /// <summary>
        /// Works entirely by mutating the chart, its axes, legend, title, data table and plot area.
        /// When there are no series, or no series has a single point, it returns without touching
        /// anything, so IsCalculated stays as it was.
        /// </summary>
        internal static void Calculate(ChartRender2003 chart)
        {
            // The graphics object is used only to measure text (legend, axis labels, tick labels,
            // the data table) while sizes are decided here.
            AbstractGraphics ag = chart.Graphics;
            // An alias for chart.NSeriesInternal that holds every series of both axis groups. It
            // is used where the merged-axis case needs all series at once.
            SeriesCollectionRender2003 nSeries = chart.NSeriesInternal;
            // GetMaxPointsCount gives the largest point count among the series. Zero therefore
            // means every series is empty, and there is nothing to lay out.
            if ((chart.NSeriesInternal.Count != 0) && (GetMaxPointsCount(chart.NSeriesInternal.ListSeries) != 0))
            {
                // CheckChart reports a problem as a non-empty string. In that case every series
                // has PlotOnSecondAxis cleared before the series are grouped below.
                string hasError = CheckChart(chart);
                if (hasError != "")
                {
                    foreach (SeriesRender2003 nserie2 in nSeries)
                    {
                        nserie2.PlotOnSecondAxis = false;
                    }
                }
                // Two collections bound to the same chart. Series whose AxisGroup is PrimaryAxis
                // go into nSeries1, and series in any other axis group go into nSeries2. Both keep
                // the original order.
                SeriesCollectionRender2003 nSeries1 = new SeriesCollectionRender2003(chart);
                SeriesCollectionRender2003 nSeries2 = new SeriesCollectionRender2003(chart);
                foreach (SeriesRender2003 nserie2 in nSeries)
                {
                    if (nserie2.AxisGroup == AxisGroupTypeChart.PrimaryAxis)
                    {
                        nSeries1.Add(nserie2);
                    }
                    else
                    {
                        nSeries2.Add(nserie2);
                    }
                }

                // The first primary series stands for the whole primary group. Its ResembleType
                // decides orientation, pie or doughnut legends, radar suppression of axis labels,
                // and scatter or bubble display units.
                SeriesRender2003 xSeries = nSeries1.GetInternalSeries(0);
                // A placeholder Column series with no data. With no secondary series, the checks
                // on ySeries (orientation, radar, ResembleType) still have a column-like value to
                // read. Every secondary-axis layout step below is also guarded by nSeries2.Count.
                SeriesRender2003 ySeries = new SeriesRender2003(chart, null, ChartTypeChart.Column);
                if (nSeries2.Count > 0)
                {
                    // When a secondary group exists, its first series replaces the placeholder and
                    // stands for that group.
                    ySeries = nSeries2[0];
                }
                SetParameters(chart, nSeries1, nSeries2);
                // isXReverse is true when the primary group uses bar-like orientation. The end of
                // this method then lays the category axis vertically and the value axis
                // horizontally. isYReverse does the same for the secondary group. Most
                // width/height choices below swap on these two flags.
                bool isXReverse = IsDisplayAxisSameAsBar(xSeries.ResembleType);
                bool isYReverse = IsDisplayAxisSameAsBar(ySeries.ResembleType);
                // The all-scatter flags of the two groups feed HasSameCategoryAxis, which decides
                // whether the secondary category axis can share the primary one.
                bool isXAllScatter = IsAllScatter(nSeries1);
                bool isYAllScatter = IsAllScatter(nSeries2);
                // When the axes may be shared and both groups have the same orientation, scatter
                // parameters are computed once over all series. They are copied to the secondary
                // category axis, and both axes are flagged IsUseSameAxis. If the orientations
                // differ, or sharing is not possible, each group is set against its own category
                // axis.
                if (HasSameCategoryAxis(chart.Category2AxisInternal, isXAllScatter, isYAllScatter))
                {
                    if (isXReverse == isYReverse)
                    {
                        SetParameterForScatter(nSeries, chart.CategoryAxisInternal);
                        chart.Category2AxisInternal.IsCombineScatter = chart.CategoryAxisInternal.IsCombineScatter;
                        chart.Category2AxisInternal.AxisBetweenCategories = chart.CategoryAxisInternal.AxisBetweenCategories;
                        chart.Category2AxisInternal.IsUseSameAxis = true;
                        chart.CategoryAxisInternal.IsUseSameAxis = true;
                    }
                    else
                    {
                        SetParameterForScatter(nSeries1, chart.CategoryAxisInternal);
                        SetParameterForScatter(nSeries2, chart.Category2AxisInternal);
                    }
                }
                else
                {
                    SetParameterForScatter(nSeries1, chart.CategoryAxisInternal);
                    SetParameterForScatter(nSeries2, chart.Category2AxisInternal);
                }
                // The public label collections are only checked for being non-empty. A non-empty
                // collection marks the internal series collection as having custom category labels
                // for that axis.
                if (chart.NSeries.CategoryLabels.Count > 0)
                {
                    chart.NSeriesInternal.HasCustomCategoryLabels = true;
                }
                if (chart.NSeries.Category2Labels.Count > 0)
                {
                    chart.NSeriesInternal.HasCustomCategory2Labels = true;
                }
                // Category labels may have several levels. The parent levels are kept in
                // Categories, and only the first level is used as the tick labels below. The
                // number of parent levels later multiplies the space reserved under the category
                // axis.
                chart.NSeriesInternal.Categories = GetParentCategoryLabelList(chart.NSeriesInternal.CategoryLabels);
                chart.NSeriesInternal.Categories2 = GetParentCategoryLabelList(chart.NSeriesInternal.Category2Labels);

                chart.NSeriesInternal.CategoryLabelsInternal = GetFirstLevelCategoryLabelList(chart.NSeriesInternal.CategoryLabels);
                chart.NSeriesInternal.Category2LabelsInternal = GetFirstLevelCategoryLabelList(chart.NSeriesInternal.Category2Labels);
                // With a merged category axis, the secondary axis copies the primary axis's
                // settings and tick labels. This must come after the label lists above are built
                // so the copied labels are the final first-level ones.
                if (chart.Category2AxisInternal.IsUseSameAxis)
                {
                    SetX2SameAsX1(chart.Category2Axis, chart.CategoryAxis);
                    SetLabel2SameAsLabel1(chart);
                }
                // Tick lengths depend on the font. They are fixed here because the label blank
                // computed later adds the major and minor tick lengths.
                SetTickLengthByFont(chart);

                // Each group is trimmed against its own category axis and first-level label list,
                // so this must follow the label-list assignments above. The log-scale step then
                // runs per group with that group's value axis and lead series.
                UtilChart2003.RemoveExcrescentSeriesPoints(chart.CategoryAxisInternal, chart.NSeriesInternal.CategoryLabelsInternal, nSeries1);
                UtilChart2003.RemoveExcrescentSeriesPoints(chart.Category2AxisInternal, chart.NSeriesInternal.Category2LabelsInternal, nSeries2);
                UtilChart2003.SetPointValueForLog(chart.CategoryAxisInternal, chart.ValueAxisInternal, nSeries1, xSeries);
                UtilChart2003.SetPointValueForLog(chart.Category2AxisInternal, chart.Value2AxisInternal, nSeries2, ySeries);

                // Sets where each axis is positioned from the two orientation flags. The legend
                // then learns whether it lists points rather than series, which decides the legend
                // branch below.
                SetAxisPositionType(chart, isXReverse, isYReverse);
                bool byPoints = LegendHelperChart2003.IsRenderLengendByPoint(chart);
                chart.LegendInternal.IsRenderLengendByPoint = byPoints;
                SetAutoPlotColor(chart);

                // The top margin grows by one pixel for every full 200 px of chart height beyond
                // 200, using integer division. For example, a height of 600 gives PlotBlank + 2,
                // while any height below 400 adds nothing.
                int plotBlank = PlotBlank + ((chart.Height - 200) / 200);
                // The working plot rectangle. It starts inset by PlotBlank on the left and
                // plotBlank at the top, and is 20 px narrower than the chart. Every later step
                // narrows it in place, often through ref parameters.
                Rectangle rect = new Rectangle(PlotBlank, plotBlank, chart.Width - 20, chart.Height - PlotBlank - plotBlank);
                chart.PieBlankRect = new Rectangle(0, 0, chart.Width - (plotBlank / 2), chart.Height - (plotBlank / 2));

                // A visible title is measured in a box of 80% of the rect's width and 50% of its
                // height, centred horizontally and placed at the top margin. The rect then moves
                // down by the title height plus a gap of 15 + (Height - 200) / 40. For a 400 px
                // chart with a 30 px title, the gap is 20 and rect.Y grows by 50. The pie
                // rectangle uses PlotBlank as its gap instead.
                if (chart.TitleInternal.IsVisible == true)
                {
                    SizeF tmpSize = new SizeF(rect.Width * 0.8f, rect.Height * 0.5f);
                    System.Drawing.Size titleSize = chart.TitleInternal.GetTitleSize(tmpSize);
                    chart.TitleInternal.ChartFrameInternal.DefaultRect.X = (chart.Width - titleSize.Width) / 2;
                    chart.TitleInternal.ChartFrameInternal.DefaultRect.Y = plotBlank;
                    chart.TitleInternal.ChartFrameInternal.DefaultRect.Size = titleSize;
                    int titleblank = 15 + ((chart.Height - 200) / 40);
                    rect.Y += titleSize.Height + titleblank;
                    rect.Height -= titleSize.Height + titleblank;
                    chart.PieBlankRect.Y += titleSize.Height + PlotBlank;
                    chart.PieBlankRect.Height -= titleSize.Height + PlotBlank;
                }


                // The point-based legend is used only without a secondary group, and only for a
                // pie or doughnut lead series or a legend already found to list points. Every
                // other chart gets the series-based legend.
                if (chart.IsLegendShown)
                {
                    if (nSeries2.Count == 0 && (((xSeries.ResembleType == ChartTypeChart.Pie) || (xSeries.ResembleType == ChartTypeChart.Doughnut)) || byPoints))
                    {
                        SeriesRender2003 customSeries = xSeries;
                        // For doughnuts, the legend follows the ring with the most points. Later
                        // series replace the candidate only with a strictly larger count, so on a
                        // tie the earlier series wins. Series with null point lists are skipped.
                        if (xSeries.Type == ChartTypeChart.Doughnut || xSeries.Type == ChartTypeChart.DoughnutExploded)
                        {
                            for (int i = 1; i < chart.NSeriesInternal.Count; i++)
                            {
                                if ((chart.NSeriesInternal[i].Points != null) && (customSeries.PointsInternal != null))
                                {
                                    if (chart.NSeriesInternal[i].Points.Count > customSeries.PointsInternal.Count)
                                    {
                                        customSeries = chart.NSeriesInternal.GetInternalSeries(i);
                                    }
                                }
                            }
                        }
                        // Evaluated as (doughnut lead AND not colour-varied AND more than one
                        // primary series) OR the chart mixes pie and doughnut. Either case falls
                        // back to listing all entries with the series-style legend layout, even
                        // though the per-point branch was entered.
                        if ((xSeries.ResembleType == ChartTypeChart.Doughnut) && (!xSeries.IsColorVaried && nSeries1.Count > 1) || HasPieAndDoughnut(chart))
                        {
                            SetDisplayEntries(chart);
                            LegendHelperChart2003.SetLegendPositionAndAdjustPlotTrend(ag, chart.LegendInternal, ref rect);
                        }
                        else
                        {
                            // Otherwise the entries and the legend size come from the chosen
                            // series' points. SetLegendPositionAndAdjustPlot places the legend and
                            // takes its room out of rect.
                            SetDisplayEntries(chart, customSeries);
                            LegendHelperChart2003.SetLegendPositionAndAdjustPlot(ag, chart.LegendInternal, customSeries, ref rect);
                        }
                    }
                    else
                    {
                        SetDisplayEntries(chart);
                        LegendHelperChart2003.SetLegendPositionAndAdjustPlotTrend(ag, chart.LegendInternal, ref rect);
                    }
                }

                // Each visible axis title is measured in a box shaped by its direction. An axis
                // drawn vertically gets 20% of the width and 90% of the height, and a horizontal
                // one gets 90% by 20%. The category axis is vertical when isXReverse is true, so
                // its box is the narrow one then.
                if (chart.CategoryAxisInternal.TitleInternal.IsVisible)
                {
                    SetAxisTitleRotation(chart.CategoryAxisInternal, isXReverse);
                    SizeF tmpSize;
                    tmpSize = new SizeF();
                    if (isXReverse)
                    {
                        tmpSize = new SizeF(rect.Width * 0.2f, rect.Height * 0.9f);
                    }
                    else
                    {
                        tmpSize = new SizeF(rect.Width * 0.9f, rect.Height * 0.2f);
                    }
                    System.Drawing.Size titleSize = chart.CategoryAxisInternal.TitleInternal.GetTitleSize(tmpSize);
                    // The two branches together clear IsTitleNear when exactly one of the two is
                    // true: the value axis crosses at maximum, or its plot order is reversed. Both
                    // or neither leave IsTitleNear as it already was, since it is never set to
                    // true here.
                    if ((chart.ValueAxisInternal.CrossType == CrossTypeChart.Maximum) && (!chart.ValueAxisInternal.IsPlotOrderReversed))
                    {
                        chart.CategoryAxisInternal.IsTitleNear = false;
                    }
                    else if ((chart.ValueAxisInternal.CrossType != CrossTypeChart.Maximum) && (chart.ValueAxisInternal.IsPlotOrderReversed))
                    {
                        chart.CategoryAxisInternal.IsTitleNear = false;
                    }

                    // Takes the title's measured size out of rect on the side chosen by
                    // IsTitleNear and the orientation. It must come after IsTitleNear is settled
                    // above.
                    AdjustRectByAxisTitle(chart.CategoryAxisInternal, ref rect, isXReverse, titleSize);
                }

                // The value axis runs across the category axis, so its box uses the narrow 20%
                // width when the primary group is not bar-like. IsTitleNear is decided from the
                // category axis's crossing and reversal, in the same exclusive-or way.
                if (chart.ValueAxisInternal.TitleInternal.IsVisible)
                {
                    SetAxisTitleRotation(chart.ValueAxisInternal, isXReverse);
                    SizeF tmpSize;
                    tmpSize = new SizeF();
                    if (!isXReverse)
                    {
                        tmpSize = new SizeF(rect.Width * 0.2f, rect.Height * 0.9f);
                    }
                    else
                    {
                        tmpSize = new SizeF(rect.Width * 0.9f, rect.Height * 0.2f);
                    }
                    System.Drawing.Size titleSize = chart.ValueAxisInternal.TitleInternal.GetTitleSize(tmpSize);
                    if ((chart.CategoryAxisInternal.CrossType == CrossTypeChart.Maximum) && (!chart.CategoryAxisInternal.IsPlotOrderReversed))
                    {
                        chart.ValueAxisInternal.IsTitleNear = false;
                    }
                    else if ((chart.CategoryAxisInternal.CrossType != CrossTypeChart.Maximum) && (chart.CategoryAxisInternal.IsPlotOrderReversed))
                    {
                        chart.ValueAxisInternal.IsTitleNear = false;
                    }

                    AdjustRectByAxisTitle(chart.ValueAxisInternal, ref rect, isXReverse, titleSize);
                }

                // Secondary axis titles are laid out only when secondary series exist. When the
                // two groups share orientation, the secondary category title goes on the side
                // opposite the primary category title. Otherwise it goes opposite the primary
                // value title, which then runs in the same direction.
                if (chart.Category2AxisInternal.TitleInternal.IsVisible && (nSeries2.Count > 0))
                {
                    SetAxisTitleRotation(chart.Category2AxisInternal, isYReverse);
                    SizeF tmpSize;
                    tmpSize = new SizeF();
                    if (isYReverse)
                    {
                        tmpSize = new SizeF(rect.Width * 0.2f, rect.Height * 0.9f);
                    }
                    else
                    {
                        tmpSize = new SizeF(rect.Width * 0.9f, rect.Height * 0.2f);
                    }
                    System.Drawing.Size titleSize = chart.Category2AxisInternal.TitleInternal.GetTitleSize(tmpSize);
                    if (isXReverse == isYReverse)
                    {
                        chart.Category2AxisInternal.IsTitleNear = !chart.CategoryAxisInternal.IsTitleNear;
                    }
                    else
                    {
                        chart.Category2AxisInternal.IsTitleNear = !chart.ValueAxisInternal.IsTitleNear;
                    }

                    AdjustRectByAxisTitle(chart.Category2AxisInternal, ref rect, isYReverse, titleSize);
                }

                // Mirrors the secondary category case. The title sits opposite the primary axis
                // that runs in the same direction: the value axis when orientations match,
                // otherwise the category axis.
                if (chart.Value2AxisInternal.TitleInternal.IsVisible && (nSeries2.Count > 0))
                {
                    SetAxisTitleRotation(chart.Value2AxisInternal, isYReverse);
                    SizeF tmpSize;
                    tmpSize = new SizeF();
                    if (!isYReverse)
                    {
                        tmpSize = new SizeF(rect.Width * 0.2f, rect.Height * 0.9f);
                    }
                    else
                    {
                        tmpSize = new SizeF(rect.Width * 0.9f, rect.Height * 0.2f);
                    }
                    System.Drawing.Size titleSize = chart.Value2AxisInternal.TitleInternal.GetTitleSize(tmpSize);
                    if (isXReverse == isYReverse)
                    {
                        chart.Value2AxisInternal.IsTitleNear = !chart.ValueAxisInternal.IsTitleNear;
                    }
                    else
                    {
                        chart.Value2AxisInternal.IsTitleNear = !chart.CategoryAxisInternal.IsTitleNear;
                    }

                    AdjustRectByAxisTitle(chart.Value2AxisInternal, ref rect, isYReverse, titleSize);
                }

                // A manually sized plot area overrides the computed rect. The bounding box comes
                // from the stored rectangle, and the fractional position and size are clipped to
                // the chart. For example, RectangleFraction.Y = -0.1 with HeightRatioToChart = 0.9
                // gives a height of 0.8 at Y 0. An X ratio of 0.3 with a width of 0.8 sums to 1.1,
                // so the width is capped to 0.7.
                if (!chart.PlotAreaInternal.IsSizeAuto)
                {
                    chart.SetBoundingBox(
                        true,
                        chart.PlotAreaInternal.Rectangle.X,
                        chart.PlotAreaInternal.Rectangle.Y,
                        chart.PlotAreaInternal.Rectangle.Width,
                        chart.PlotAreaInternal.Rectangle.Height);
                    chart.SourcePlotRect = chart.PlotAreaInternal.Rectangle;

                    if (chart.PlotAreaInternal.RectangleFraction.Y < 0f)
                    {
                        chart.PlotAreaInternal.HeightRatioToChart += chart.PlotAreaInternal.RectangleFraction.Y;
                        chart.PlotAreaInternal.YRatioToChart = 0d;
                    }
                    if (chart.PlotAreaInternal.RectangleFraction.X < 0f)
                    {
                        chart.PlotAreaInternal.WidthRatioToChart += chart.PlotAreaInternal.RectangleFraction.X;
                        chart.PlotAreaInternal.XRatioToChart = 0d;
                    }
                    if ((chart.PlotAreaInternal.WidthRatioToChart + chart.PlotAreaInternal.XRatioToChart) > 1d)
                    {
                        chart.PlotAreaInternal.WidthRatioToChart = 1d - chart.PlotAreaInternal.XRatioToChart;
                    }
                    if ((chart.PlotAreaInternal.HeightRatioToChart + chart.PlotAreaInternal.YRatioToChart) > 1d)
                    {
                        chart.PlotAreaInternal.HeightRatioToChart = 1d - chart.PlotAreaInternal.YRatioToChart;
                    }

                    // The pixel rectangle is taken from the ratios only after they have been
                    // clipped above.
                    rect.X = chart.PlotAreaInternal.GetPixelX();
                    rect.Y = chart.PlotAreaInternal.GetPixelY();
                    rect.Width = chart.PlotAreaInternal.GetPixelWidth();
                    rect.Height = chart.PlotAreaInternal.GetPixelHeight();
                    // With shapes present, the custom left offset and width from BlankHelper are
                    // applied only if the shifted X stays beyond PlotBlank.
                    if (chart.Shapes.Count > 0)
                    {
                        if (chart.BlankHelper != null)
                        {
                            if ((rect.X + chart.BlankHelper.plotBlank.CustLeft) > PlotBlank)
                            {
                                rect.X += chart.BlankHelper.plotBlank.CustLeft;
                                rect.Width += chart.BlankHelper.plotBlank.CustWidth;
                            }
                        }
                    }
                    // A 5 px inset, matching the auto branch, where the bounding box is rect grown
                    // by 5 px up and left. The rect is then clamped to keep 5 px inside the chart.
                    // For example, with a chart width of 500, X 100 and width 420, Right + 5 =
                    // 525, so the width becomes 495 - 100 = 395.
                    rect.X += 5;
                    rect.Y += 5;
                    if (ConsiderLegend(chart, rect))
                    {
                        rect.Height -= 5;
                    }
                    if ((rect.Right + 5) > chart.Width)
                    {
                        rect.Width = (chart.Width - 5) - rect.X;
                    }
                    if ((rect.Bottom + 5) > chart.Height)
                    {
                        rect.Height = (chart.Height - 5) - rect.Y;
                    }
                    // With a fixed plot area, the rect was not narrowed by the titles above, so
                    // each visible axis title is positioned around this rect. Secondary titles are
                    // handled only when secondary series exist.
                    if (chart.CategoryAxisInternal.TitleInternal.IsVisible)
                    {
                        SetAxisTitlePositionForPlotAreaNotIsAuto(chart.CategoryAxisInternal, rect, isXReverse);
                    }
                    if (chart.Category2AxisInternal.TitleInternal.IsVisible && (nSeries2.Count > 0))
                    {
                        SetAxisTitlePositionForPlotAreaNotIsAuto(chart.Category2AxisInternal, rect, isYReverse);
                    }
                    if (chart.ValueAxisInternal.TitleInternal.IsVisible)
                    {
                        SetAxisTitlePositionForPlotAreaNotIsAuto(chart.ValueAxisInternal, rect, isXReverse);
                    }
                    if (chart.Value2AxisInternal.TitleInternal.IsVisible && (nSeries2.Count > 0))
                    {
                        SetAxisTitlePositionForPlotAreaNotIsAuto(chart.Value2AxisInternal, rect, isYReverse);
                    }
                }
                else
                {
                    // In the auto case, the bounding box is the current rect grown 5 px to the
                    // left and top, with its size passed through ToGeneralInt.
                    chart.SetBoundingBox(
                        false,
                        rect.X - 5,
                        rect.Y - 5,
                        UtilDrawing.ToGeneralInt((float)rect.Width),
                        UtilDrawing.ToGeneralInt((float)rect.Height));
                }
                // A snapshot of the plot rect before the data table and axis labels take space.
                // The overflow checks below measure how much margin has already been given up
                // relative to it, and display-unit sizes are measured against it.
                Rectangle originalRect = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
                // Provisional plot-area rectangle. It is overwritten with the final rect after all
                // label and scale adjustments.
                chart.PlotAreaInternal.DefaultRect = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
                bool isTable = false;

                // For time-scale categories or bar chart types, the data table's actual rectangle
                // is placed directly under the narrowed plot rect here, and a gap is reserved
                // below it.
                bool isCategoryTime = IsTimeCategoryType(chart.CategoryAxisInternal) || (IsBarChart(chart.Type));

                // When neither group is bar-like and neither category axis is a time scale, the
                // table replaces the category axes' labels. Their tick marks are removed and
                // isTable is set, so no room is reserved for category labels later.
                if (chart.IsDataTableShown)
                {
                    SetEntriesInChartTable(chart);
                    if (!isXReverse && !isYReverse && (chart.CategoryAxis.CategoryType != CategoryTypeChart.TimeScale) && (chart.Category2Axis.CategoryType != CategoryTypeChart.TimeScale))
                    {
                        chart.CategoryAxisInternal.TickMarkLabelPosition = 0;
                        chart.CategoryAxis.MajorTickMark = TickMarkTypeChart.None;
                        chart.CategoryAxis.MinorTickMark = TickMarkTypeChart.None;

                        chart.Category2AxisInternal.TickMarkLabelPosition = 0;
                        chart.Category2Axis.MajorTickMark = TickMarkTypeChart.None;
                        chart.Category2Axis.MinorTickMark = TickMarkTypeChart.None;
                        isTable = true;
                    }

                    // The table needs a legend column on the left and category label rows below
                    // the plot. For example, a 60x40 legend with 20 px label rows gives
                    // tableHeight 60, so in the auto case rect.X += 60, Width -= 60 and Height -=
                    // 60.
                    Size legendSize = ChartDataTableHelperChart2003.GetLegendSizeInTable(ag, chart.ChartDataTableInternal);
                    chart.ChartDataTableInternal.LegendSize = legendSize;

                    int categoryLabelHeight = ChartDataTableHelperChart2003.GetCategoryLabelHeight(ag, chart.ChartDataTableInternal, rect);
                    chart.ChartDataTableInternal.CategoryLabelHeight = categoryLabelHeight;

                    int tableHeight = legendSize.Height + categoryLabelHeight;
                    // With an auto-sized plot area, the table's room is taken out of rect. An 8 px
                    // gap is then reserved under the placed table.
                    if (chart.PlotAreaInternal.IsSizeAuto)
                    {
                        rect.X += legendSize.Width;
                        rect.Width -= legendSize.Width;
                        rect.Height -= tableHeight;
                        if (isCategoryTime)
                        {
                            chart.ChartDataTableInternal.ActualRect.X = rect.X;
                            chart.ChartDataTableInternal.ActualRect.Y = rect.Bottom;
                            chart.ChartDataTableInternal.ActualRect.Width = rect.Width;
                            rect.Height -= 8;
                        }
                    }
                    else
                    {
                        // For a manual plot area in inner mode, the plot keeps its set size. The
                        // bounding box grows left by the legend width and down by tableHeight - 2
                        // to hold the table instead.
                        if (chart.IsInnerMode)
                        {
                            chart.BoundingBox_X -= legendSize.Width;
                            chart.BoundingBox_Width += legendSize.Width;
                            chart.BoundingBox_Height += tableHeight - 2;
                            if (isCategoryTime)
                            {
                                chart.ChartDataTableInternal.ActualRect.Y = rect.Bottom + DataTableBlank;
                            }
                        }
                        else
                        {
                            // For a manual plot area outside inner mode, rect shrinks as in the
                            // auto case, but by tableHeight - 2 and with a DataTableBlank gap for
                            // time or bar categories.
                            rect.X += legendSize.Width;
                            rect.Width -= legendSize.Width;
                            rect.Height -= tableHeight - 2;
                            if (isCategoryTime)
                            {
                                chart.ChartDataTableInternal.ActualRect.X = rect.X;
                                chart.ChartDataTableInternal.ActualRect.Y = rect.Bottom;
                                chart.ChartDataTableInternal.ActualRect.Width = rect.Width;
                                rect.Height -= DataTableBlank;
                            }
                        }
                    }
                }

                // The tick label count of each category axis is the largest point count in its
                // group. It is zero for the secondary group when that group is empty.
                int xTickLabelCount = GetMaxPointsCount(nSeries1.ListSeries);
                int yTickLabelCount = GetMaxPointsCount(nSeries2.ListSeries);
                bool isSameMinMax = false;
                double maxValue, minValue;

                // When both groups share one value axis, the data range spans both groups and is
                // stored on the chart together with the chosen axis. Otherwise only the primary
                // group's range is taken.
                if (IsUsingSameValueAxis(chart, nSeries1.ListSeries, nSeries2.ListSeries))
                {
                    AxisRender2003 sameValueAxis = GetSameValueAxis(chart);
                    isSameMinMax = GetSameMinMaxValues(nSeries1.ListSeries, nSeries2.ListSeries, out minValue, out maxValue, sameValueAxis);
                    chart.SameMinValue = minValue;
                    chart.SameMaxValue = maxValue;
                    chart.IsSameValueAxis = true;
                    chart.SameValueAxis = sameValueAxis;
                }
                else
                {
                    isSameMinMax = GetMinMaxValues(nSeries1.ListSeries, out minValue, out maxValue, chart.ValueAxisInternal);
                    // A bar-like primary group with an all-scatter secondary category axis shares
                    // the primary value scale. The secondary X range is merged into the primary
                    // range, so 0..50 and 10..80 give 0..80. The combined flag stays true only if
                    // both calls returned true.
                    if (isXReverse && chart.Category2AxisInternal.IsAllScatter)
                    {
                        double xMax, xMin;
                        bool isXSame = false;
                        isXSame = GetMinMaxXValues(nSeries2.ListSeries, out xMin, out xMax, chart.Category2AxisInternal);
                        if (xMin < minValue)
                        {
                            minValue = xMin;
                        }
                        if (xMax > maxValue)
                        {
                            maxValue = xMax;
                        }
                        if (isSameMinMax && !isXSame)
                        {
                            isSameMinMax = false;
                        }
                        chart.Category2AxisInternal.IsSameAsBarValueAxis = true;
                    }
                }

                // The data range before any scale rounding, kept for the bar-chart step adjustment
                // near the end.
                double isXMaximum = maxValue;
                double isXMinimum = minValue;


                // The value axis's auto flags are saved before the first scale computation. They
                // are restored before scales are recomputed for the final rect, so the second pass
                // starts from the same settings.
                bool isValueAutoMajorUnit = chart.ValueAxisInternal.IsAutoMajorUnit;
                bool isValueAutoMinorUint = chart.ValueAxisInternal.IsAutoMinorUnit;
                bool isValueAutoMaximum = chart.ValueAxisInternal.IsAutoMaximum;
                bool isValueAutoMinimum = chart.ValueAxisInternal.IsAutoMinimum;

                // With a shared value axis, scales are computed on whichever axis was chosen,
                // using that group's lead series and orientation.
                if (chart.IsSameValueAxis)
                {
                    if (chart.SameValueAxis == chart.ValueAxisInternal)
                    {
                        GetYScales(ag, chart.ValueAxisInternal, maxValue, minValue, isSameMinMax, chart.ValueAxisInternal.Scales, xSeries.ResembleType, rect, isXReverse, nSeries1.GetInternalSeries(0));
                    }
                    else
                    {
                        GetYScales(ag, chart.Value2AxisInternal, maxValue, minValue, isSameMinMax, chart.Value2AxisInternal.Scales, ySeries.ResembleType, rect, isYReverse, nSeries2.GetInternalSeries(0));
                    }

                    // When both lead series are radar, each value axis gets its own scales from
                    // its own group's range, and both keep their original settings through
                    // SetOriginalValueAxis.
                    if (xSeries.IsRardarSeries && ySeries.IsRardarSeries)
                    {
                        double xma, xmi;
                        bool isSameX = GetMinMaxValues(nSeries1.ListSeries, out xmi, out xma, chart.ValueAxisInternal);
                        GetYScales(ag, chart.ValueAxisInternal, xma, xmi, isSameX, chart.ValueAxisInternal.Scales, xSeries.ResembleType, rect, isXReverse, nSeries1.GetInternalSeries(0));
                        isSameX = GetMinMaxValues(nSeries2.ListSeries, out xmi, out xma, chart.Value2AxisInternal);
                        GetYScales(ag, chart.Value2AxisInternal, xma, xmi, isSameX, chart.Value2AxisInternal.Scales, ySeries.ResembleType, rect, isYReverse, nSeries2.GetInternalSeries(0));
                        SetOriginalValueAxis(chart.ValueAxisInternal);
                        SetOriginalValueAxis(chart.Value2AxisInternal);
                    }

                    // The value axis that is not visible is set to match the shared one.
                    AxisRender2003 notVisibleValue = GetNotVisibleValueAxis(chart);
                    SetValueAxisAsSame(notVisibleValue, chart.SameValueAxis);
                }
                else
                {
                    // Pie and doughnut leads get no value scales at all.
                    if ((xSeries.ResembleType != ChartTypeChart.Pie) && (xSeries.ResembleType != ChartTypeChart.Doughnut))
                    {
                        GetYScales(ag, chart.ValueAxisInternal, maxValue, minValue, isSameMinMax, chart.ValueAxisInternal.Scales, xSeries.ResembleType, rect, isXReverse, nSeries1.GetInternalSeries(0));
                    }
                }

                // The category axis's auto flags are saved for the scatter recomputation near the
                // end.
                bool isXAutoMajorUnit = chart.CategoryAxisInternal.IsAutoMajorUnit;
                bool isXAutoMinorUnit = chart.CategoryAxisInternal.IsAutoMinorUnit;
                bool isXAutoMaximum = chart.CategoryAxisInternal.IsAutoMaximum;
                bool isXAutoMinimum = chart.CategoryAxisInternal.IsAutoMinimum;

                // A merged category axis is scaled over every series. Otherwise only the primary
                // group is used.
                if (chart.CategoryAxisInternal.IsUseSameAxis)
                {
                    GetXScales(ag, chart.CategoryAxisInternal, chart.CategoryAxisInternal.Scales, rect, xSeries.ResembleType, nSeries, isXReverse);
                }
                else
                {
                    GetXScales(ag, chart.CategoryAxisInternal, chart.CategoryAxisInternal.Scales, rect, xSeries.ResembleType, nSeries1, isXReverse);
                }
                // Keeps the first measured value-label size so a later recomputation can shrink or
                // grow rect by the difference. It stays empty when this block is skipped.
                Size size = Size.Empty;
                // Value axis labels and the display-unit caption are measured after the scales
                // exist, then their room is taken out of rect. Radar leads and a collapsed rect
                // skip this. The display-unit box swaps width and height with orientation, like
                // the axis titles.
                if (!UtilDrawing.IsEmptySize(rect) && (chart.ValueAxisInternal.IsVisible && (!xSeries.IsRardarSeries)))
                {
                    SetTickLabelPosition(chart.ValueAxisInternal, chart.CategoryAxisInternal, nSeries1, chart);
                    Size valueAxisLabelSize = AxisHelperChart2003.GetValueAxisLabelSize(ag, chart.ValueAxisInternal, xSeries, isXReverse);
                    size = valueAxisLabelSize;
                    SetAxisDisplayUnitRotation(chart.ValueAxisInternal, isXReverse);
                    SizeF tmpSize;
                    tmpSize = new SizeF();
                    if (!isXReverse)
                    {
                        tmpSize = new SizeF(rect.Width * 0.2f, rect.Height * 0.9f);
                    }
                    else
                    {
                        tmpSize = new SizeF(rect.Width * 0.9f, rect.Height * 0.2f);
                    }
                    Size unitSize = chart.ValueAxisInternal.DisplayUnitInternal.GetDisplayUnitSize(tmpSize, originalRect);
                    AdjustRectByValueAxis(chart, ag, chart.ValueAxisInternal, valueAxisLabelSize, unitSize, ref rect, isXReverse);
                }

                // Room for category labels is reserved only when a data table does not already
                // carry them, and never for radar leads.
                if (!UtilDrawing.IsEmptySize(rect) && (!isTable && ((chart.CategoryAxisInternal.IsVisible && (!xSeries.IsRardarSeries)))))
                {
                    SetTickLabelPosition(chart.CategoryAxisInternal, chart.ValueAxisInternal, nSeries1, chart);
                    bool isMore = false;
                    // When rect is 15 px or less, or no taller than one label line, isMore is set.
                    // Labels are then measured against a rect two font heights taller, and rect is
                    // not narrowed by them. With a 12 px font and a rect height of 14, the
                    // measuring height is 38.
                    if (rect.Height <= 15 || !(rect.Height > chart.CategoryAxisInternal.TickLabels.Font.Height))
                    {
                        isMore = true;
                    }
                    Rectangle tmpRect = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
                    if (isMore)
                    {
                        tmpRect.Height += 2 * chart.CategoryAxisInternal.TickLabels.Font.Height;
                    }
                    Size categoryAxisLabelSize = AxisHelperChart2003.GetCategoryAxisLabelSize(ag, chart.CategoryAxisInternal, tmpRect, xTickLabelCount, isXReverse, xSeries);
                    // The gap between axis and labels is the label offset plus the major and minor
                    // tick lengths, rounded by adding 0.5 before truncating. For example, 2.6 + 5
                    // + 0 gives 8.
                    int labelBlank = (int)(chart.CategoryAxisInternal.TickLabelsInternal.OffsetPixel + chart.CategoryAxisInternal.MajorTickLength + chart.CategoryAxisInternal.MinorTickLength + 0.5);

                    if (chart.NSeriesInternal.Categories != null)
                    {
                        // Each parent category level adds another full gap. With a gap of 8 and
                        // two parent levels, the total is 8 + 16 = 24.
                        labelBlank += labelBlank * chart.NSeriesInternal.Categories.Length;
                    }
                    // Scatter and bubble category axes are numeric and can show a display-unit
                    // caption. Its height is added to the gap.
                    if ((xSeries.ResembleType == ChartTypeChart.Scatter) || (xSeries.ResembleType == ChartTypeChart.Bubble))
                    {
                        SetAxisDisplayUnitRotation(chart.CategoryAxisInternal, isXReverse);
                        SizeF tmpSize;
                        tmpSize = new SizeF();
                        if (isXReverse)
                        {
                            tmpSize = new SizeF(rect.Width * 0.2f, rect.Height * 0.9f);
                        }
                        else
                        {
                            tmpSize = new SizeF(rect.Width * 0.9f, rect.Height * 0.2f);
                        }
                        Size unitSize = chart.CategoryAxisInternal.DisplayUnitInternal.GetDisplayUnitSize(tmpSize, originalRect);
                        labelBlank += unitSize.Height;
                    }
                    if (!isMore)
                    {
                        AdjustRectByCategoryAxis(chart, ag, chart.CategoryAxisInternal, categoryAxisLabelSize, labelBlank, ref rect, isXReverse);
                    }
                }

                // Secondary axes are laid out only when secondary series exist. The secondary
                // value axis gets its own scales unless it shares the primary one.
                if (nSeries2.Count > 0)
                {
                    if (!chart.IsSameValueAxis)
                    {
                        double minValue2, maxValue2;
                        bool isSameMinMax2 = GetMinMaxValues(nSeries2.ListSeries, out minValue2, out maxValue2, chart.Value2AxisInternal);
                        GetYScales(ag, chart.Value2AxisInternal, maxValue2, minValue2, isSameMinMax2, chart.Value2AxisInternal.Scales, ySeries.ResembleType, rect, isYReverse, nSeries2.GetInternalSeries(0));
                    }

                    // A merged secondary category axis copies the primary's scales, range, units
                    // and category type, plus its time units for time scales. When it was flagged
                    // to share the bar value axis above, it copies the primary value axis instead.
                    // Otherwise it is scaled from its own group.
                    if (chart.CategoryAxisInternal.IsUseSameAxis)
                    {
                        chart.Category2AxisInternal.Scales = chart.CategoryAxisInternal.Scales;
                        chart.Category2AxisInternal.MaxValue = chart.CategoryAxisInternal.MaxValue;
                        chart.Category2AxisInternal.MinValue = chart.CategoryAxisInternal.MinValue;
                        chart.Category2AxisInternal.MajorUnit = chart.CategoryAxisInternal.MajorUnit;
                        chart.Category2AxisInternal.MinorUnit = chart.CategoryAxisInternal.MinorUnit;
                        chart.Category2AxisInternal.CategoryType = chart.CategoryAxisInternal.CategoryType;
                        if (chart.CategoryAxisInternal.CategoryType == CategoryTypeChart.TimeScale)
                        {
                            chart.Category2AxisInternal.BaseUnitScale = chart.CategoryAxisInternal.BaseUnitScale;
                            chart.Category2AxisInternal.MajorUnitScale = chart.CategoryAxisInternal.MajorUnitScale;
                            chart.Category2AxisInternal.MinorUnitScale = chart.CategoryAxisInternal.MinorUnitScale;
                        }
                    }
                    else if (chart.Category2AxisInternal.IsSameAsBarValueAxis)
                    {
                        chart.Category2AxisInternal.Scales = chart.ValueAxisInternal.Scales;
                        chart.Category2AxisInternal.MaxValue = chart.ValueAxisInternal.MaxValue;
                        chart.Category2AxisInternal.MinValue = chart.ValueAxisInternal.MinValue;
                        chart.Category2AxisInternal.MajorUnit = chart.ValueAxisInternal.MajorUnit;
                        chart.Category2AxisInternal.MinorUnit = chart.ValueAxisInternal.MinorUnit;
                    }
                    else
                    {
                        GetXScales(ag, chart.Category2AxisInternal, chart.Category2AxisInternal.Scales, rect, ySeries.ResembleType, nSeries2, isYReverse);
                    }
                    if (!UtilDrawing.IsEmptySize(rect) && (chart.Value2AxisInternal.IsVisible && (!ySeries.IsRardarSeries)))
                    {
                        SetTickLabelPosition(chart.Value2AxisInternal, chart.Category2AxisInternal, nSeries2, chart);
                        Size value2AxisLabelSize = AxisHelperChart2003.GetValueAxisLabelSize(ag, chart.Value2AxisInternal, ySeries, isYReverse);
                        SetAxisDisplayUnitRotation(chart.Value2AxisInternal, isYReverse);
                        SizeF tmpSize;
                        tmpSize = new SizeF();
                        if (!isYReverse)
                        {
                            tmpSize = new SizeF(rect.Width * 0.2f, rect.Height * 0.9f);
                        }
                        else
                        {
                            tmpSize = new SizeF(rect.Width * 0.9f, rect.Height * 0.2f);
                        }
                        Size unitSize = chart.Value2AxisInternal.DisplayUnitInternal.GetDisplayUnitSize(tmpSize, originalRect);
                        // When the secondary value axis has the same label position as the primary
                        // axis running in the same direction, its position is reset to the enum's
                        // zero value before measuring. The primary value axis runs in that
                        // direction when orientations match, otherwise the primary category axis.
                        if (isXReverse == isYReverse)
                        {
                            if (!(chart.Value2AxisInternal.TickMarkLabelPosition == TickLabelPositionTypeChart.None) && (chart.Value2AxisInternal.TickMarkLabelPosition == chart.ValueAxisInternal.TickMarkLabelPosition))
                            {
                                chart.Value2AxisInternal.TickMarkLabelPosition = 0;
                            }
                        }
                        else
                        {
                            if (!(chart.Value2AxisInternal.TickMarkLabelPosition == TickLabelPositionTypeChart.None) && (chart.Value2AxisInternal.TickMarkLabelPosition == chart.CategoryAxisInternal.TickMarkLabelPosition))
                            {
                                chart.Value2AxisInternal.TickMarkLabelPosition = 0;
                            }
                        }

                        AdjustRectByValueAxis(chart, ag, chart.Value2AxisInternal, value2AxisLabelSize, unitSize, ref rect, isYReverse);
                    }
                    // The secondary category axis follows the same rules as the primary: skipped
                    // with a data table or a radar lead, with a tick gap plus a display-unit
                    // height for scatter or bubble. Its label position is reset the same way when
                    // it matches the parallel primary axis.
                    if (!isTable && (!UtilDrawing.IsEmptySize(rect) && (chart.Category2AxisInternal.IsVisible && (!ySeries.IsRardarSeries))))
                    {
                        SetTickLabelPosition(chart.Category2AxisInternal, chart.Value2AxisInternal, nSeries2, chart);
                        Size category2AxisLabelSize = AxisHelperChart2003.GetCategoryAxisLabelSize(ag, chart.Category2AxisInternal, rect, yTickLabelCount, isYReverse, ySeries);
                        int labelBlank = (int)(chart.Category2AxisInternal.TickLabelsInternal.OffsetPixel + chart.Category2AxisInternal.MajorTickLength + chart.Category2AxisInternal.MinorTickLength + 0.5);
                        if ((ySeries.ResembleType == ChartTypeChart.Scatter) || (ySeries.ResembleType == ChartTypeChart.Bubble))
                        {
                            SetAxisDisplayUnitRotation(chart.Category2AxisInternal, isYReverse);
                            SizeF tmpSize;
                            tmpSize = new SizeF();
                            if (isYReverse)
                            {
                                tmpSize = new SizeF(rect.Width * 0.2f, rect.Height * 0.9f);
                            }
                            else
                            {
                                tmpSize = new SizeF(rect.Width * 0.9f, rect.Height * 0.2f);
                            }
                            Size unitSize = chart.Category2AxisInternal.DisplayUnitInternal.GetDisplayUnitSize(tmpSize, originalRect);
                            labelBlank += unitSize.Height;
                        }
                        if (isXReverse == isYReverse)
                        {
                            if (!(chart.Category2AxisInternal.TickMarkLabelPosition == TickLabelPositionTypeChart.None) && (chart.Category2AxisInternal.TickMarkLabelPosition == chart.CategoryAxisInternal.TickMarkLabelPosition))
                            {
                                chart.Category2AxisInternal.TickMarkLabelPosition = 0;
                            }
                        }
                        else
                        {
                            if (!(chart.Category2AxisInternal.TickMarkLabelPosition == TickLabelPositionTypeChart.None) && (chart.Category2AxisInternal.TickMarkLabelPosition == chart.ValueAxisInternal.TickMarkLabelPosition))
                            {
                                chart.Category2AxisInternal.TickMarkLabelPosition = 0;
                            }
                        }

                        AdjustRectByCategoryAxis(chart, ag, chart.Category2AxisInternal, category2AxisLabelSize, labelBlank, ref rect, isYReverse);
                    }
                }

                // With an auto plot area, or outside inner mode, labels that stick out past the
                // axis ends are absorbed by shrinking rect. For a manual plot area in inner mode,
                // the bounding box grows instead, so the plot keeps its set size.
                bool noNeedCheck = false;
                if (chart.PlotAreaInternal.IsSizeAuto || (!chart.IsInnerMode))
                {
                    noNeedCheck = true;
                }
                // The first and last value labels can extend past the axis ends. Unless rect is
                // too short for labels, rect gives up whatever margin is still missing relative to
                // originalRect. For example, an overflow of 8 at the top with only 3 px already
                // given up moves rect.Y down 5 and cuts the height by 5.
                if (!(UtilDrawing.IsEmptySize(rect)) && (chart.ValueAxisInternal.IsVisible && (!xSeries.IsRardarSeries)))
                {
                    if (chart.ValueAxisInternal.TickLabelPosition != TickLabelPositionTypeChart.None)
                    {
                        bool isMore = false;
                        if (rect.Height <= 15 || !(rect.Height > chart.ValueAxisInternal.TickLabels.Font.Height))
                        {
                            isMore = true;
                        }
                        if (!isMore)
                        {
                            AxisHelperChart2003.SetValueAxisLabelOutOfRange(ag, chart.ValueAxisInternal, xSeries, isXReverse);
                            float leftOrBottom = chart.ValueAxisInternal.TickMarkLabelOutOfRangeLeftOrBottom;
                            float rightorTop = chart.ValueAxisInternal.TickMarkLabelOutOfRangeRightOrTop;

                            // A non-bar value axis is vertical, so its overflow is at the top and
                            // bottom. In a bar layout it is horizontal and the checks move to the
                            // left and right.
                            if (!isXReverse)
                            {
                                if (noNeedCheck)
                                {
                                    if ((rect.Y - originalRect.Y) < rightorTop)
                                    {
                                        int bb = (int)(rightorTop - (rect.Y - originalRect.Y));
                                        rect.Y += bb;
                                        rect.Height -= bb;
                                    }
                                    if ((originalRect.Bottom - rect.Bottom) < leftOrBottom)
                                    {
                                        int bb = (int)(leftOrBottom - (originalRect.Bottom - rect.Bottom));
                                        rect.Height -= bb;
                                    }
                                }
                                else
                                {
                                    // Here the margin is measured from the bounding box rather
                                    // than originalRect. The box is extended upward and downward
                                    // by whatever is missing.
                                    if ((rect.Y - chart.BoundingBox_Y) < rightorTop)
                                    {
                                        int bb = (int)(rightorTop - (rect.Y - chart.BoundingBox_Y));
                                        chart.BoundingBox_Y -= bb;
                                        chart.BoundingBox_Height += bb;
                                    }
                                    if (((chart.BoundingBox_Y + chart.BoundingBox_Height) - rect.Bottom) < leftOrBottom)
                                    {
                                        int bb = (int)(leftOrBottom - ((chart.BoundingBox_Y + chart.BoundingBox_Height) - rect.Bottom));
                                        chart.BoundingBox_Height += bb;
                                    }
                                }
                            }
                            else
                            {
                                if (noNeedCheck)
                                {
                                    if ((rect.X - originalRect.X) < leftOrBottom)
                                    {
                                        int bb = (int)(leftOrBottom - (rect.X - originalRect.X));
                                        rect.X += bb;
                                        rect.Width -= bb;
                                    }
                                    if ((originalRect.Right - rect.Right) < rightorTop)
                                    {
                                        int bb = (int)(rightorTop - (originalRect.Right - rect.Right));
                                        rect.Width -= bb;
                                    }
                                }
                                else
                                {
                                    if ((rect.X - chart.BoundingBox_X) < leftOrBottom)
                                    {
                                        int bb = (int)(leftOrBottom - (rect.X - chart.BoundingBox_X));
                                        chart.BoundingBox_X -= bb;
                                        chart.BoundingBox_Width += bb;
                                    }
                                    if (((chart.BoundingBox_X + chart.BoundingBox_Width) - rect.Right) < rightorTop)
                                    {
                                        int bb = (int)(rightorTop - ((chart.BoundingBox_X + chart.BoundingBox_Width) - rect.Right));
                                        chart.BoundingBox_Width += bb;
                                    }
                                }
                            }
                        }
                    }
                }


                // Category labels overflow in the opposite direction to value labels. It is
                // vertical for bar-like layouts and horizontal otherwise, and is checked only when
                // some overflow was measured.
                if (!(UtilDrawing.IsEmptySize(rect)) && ((chart.CategoryAxisInternal.IsVisible && (chart.CategoryAxisInternal.TickLabelPosition != TickLabelPositionTypeChart.None)) && ((!xSeries.IsRardarSeries) && ((chart.CategoryAxisInternal.TickMarkLabelOutOfRangeLeftOrBottom > 0f) || (chart.CategoryAxisInternal.TickMarkLabelOutOfRangeRightOrTop > 0f)))))
                {
                    float leftOrBottom = chart.CategoryAxisInternal.TickMarkLabelOutOfRangeLeftOrBottom;
                    float rightorTop = chart.CategoryAxisInternal.TickMarkLabelOutOfRangeRightOrTop;
                    if (isXReverse)
                    {
                        if (noNeedCheck)
                        {
                            if ((rect.Y - originalRect.Y) < rightorTop)
                            {
                                int bb = (int)(rightorTop - (rect.Y - originalRect.Y));
                                rect.Y += bb;
                                rect.Height -= bb;
                            }
                            if ((originalRect.Bottom - rect.Bottom) < leftOrBottom)
                            {
                                int bb = (int)(leftOrBottom - (originalRect.Bottom - rect.Bottom));
                                rect.Height -= bb;
                            }
                        }
                        else
                        {
                            if ((rect.Y - chart.BoundingBox_Y) < rightorTop)
                            {
                                int bb = (int)(rightorTop - (rect.Y - chart.BoundingBox_Y));
                                chart.BoundingBox_Y -= bb;
                                chart.BoundingBox_Height += bb;
                            }
                            if (((chart.BoundingBox_Y + chart.BoundingBox_Height) - rect.Bottom) < leftOrBottom)
                            {
                                int bb = (int)(leftOrBottom - ((chart.BoundingBox_Y + chart.BoundingBox_Height) - rect.Bottom));
                                chart.BoundingBox_Height += bb;
                            }
                        }
                    }
                    else
                    {
                        if (noNeedCheck)
                        {
                            if ((rect.X - originalRect.X) < leftOrBottom)
                            {
                                int bb = (int)(leftOrBottom - (rect.X - originalRect.X));
                                rect.X += bb;
                                rect.Width -= bb;
                            }
                            if ((originalRect.Right - rect.Right) < rightorTop)
                            {
                                int bb = (int)(rightorTop - (originalRect.Right - rect.Right));
                                rect.Width -= bb;
                            }
                        }
                        else
                        {
                            if ((rect.X - chart.BoundingBox_X) < leftOrBottom)
                            {
                                int bb = (int)(leftOrBottom - (rect.X - chart.BoundingBox_X));
                                chart.BoundingBox_X -= bb;
                                chart.BoundingBox_Width += bb;
                            }
                            if (((chart.BoundingBox_X + chart.BoundingBox_Width) - rect.Right) < rightorTop)
                            {
                                int bb = (int)(rightorTop - ((chart.BoundingBox_X + chart.BoundingBox_Width) - rect.Right));
                                chart.BoundingBox_Width += bb;
                            }
                        }
                    }
                }

                // Secondary axes have no measured overflow here. Half a tick label's height or
                // width is taken as the amount each end may stick out, and it is taken from rect
                // only.
                if (nSeries2.Count > 0)
                {
                    if (!(UtilDrawing.IsEmptySize(rect)) && ((chart.Value2AxisInternal.IsVisible && (chart.Value2AxisInternal.TickLabelPosition != TickLabelPositionTypeChart.None)) && (!ySeries.IsRardarSeries)))
                    {
                        if (!isYReverse)
                        {
                            float qq = chart.Value2AxisInternal.TickMarkLabelHeight / 2f;
                            if ((rect.Y - originalRect.Y) < qq)
                            {
                                int bb = (int)(qq - (rect.Y - originalRect.Y));
                                rect.Y += bb;
                                rect.Height -= bb;
                            }
                            if ((originalRect.Bottom - rect.Bottom) < qq)
                            {
                                int bb = (int)(qq - (originalRect.Bottom - rect.Bottom));
                                rect.Height -= bb;
                            }
                        }
                        else
                        {
                            float qq = chart.Value2AxisInternal.TickMarkLabelWidth / 2f;
                            if ((rect.X - originalRect.X) < qq)
                            {
                                int bb = (int)(qq - (rect.X - originalRect.X));
                                rect.X += bb;
                                rect.Width -= bb;
                            }
                            if ((originalRect.Right - rect.Right) < qq)
                            {
                                int bb = (int)(qq - (originalRect.Right - rect.Right));
                                rect.Width -= bb;
                            }
                        }
                    }
                    if (!(UtilDrawing.IsEmptySize(rect)) && ((chart.Category2AxisInternal.IsVisible && (chart.Category2AxisInternal.TickLabelPosition != TickLabelPositionTypeChart.None)) && ((!ySeries.IsRardarSeries) && ((chart.Category2AxisInternal.TickMarkLabelOutOfRangeLeftOrBottom > 0) || (chart.Category2AxisInternal.TickMarkLabelOutOfRangeRightOrTop > 0)))))
                    {
                        if (isYReverse)
                        {
                            float qq = chart.Category2AxisInternal.TickMarkLabelHeight / 2f;
                            if ((rect.Y - originalRect.Y) < qq)
                            {
                                int bb = (int)(qq - (rect.Y - originalRect.Y));
                                rect.Y += bb;
                                rect.Height -= bb;
                            }
                            if ((originalRect.Bottom - rect.Bottom) < qq)
                            {
                                int bb = (int)(qq - (originalRect.Bottom - rect.Bottom));
                                rect.Height -= bb;
                            }
                        }
                        else
                        {
                            float qq = chart.Category2AxisInternal.TickMarkLabelWidth / 2f;
                            if ((rect.X - originalRect.X) < qq)
                            {
                                int bb = (int)(qq - (rect.X - originalRect.X));
                                rect.X += bb;
                                rect.Width -= bb;
                            }
                            if ((originalRect.Right - rect.Right) < qq)
                            {
                                int bb = (int)(qq - (originalRect.Right - rect.Right));
                                rect.Width -= bb;
                            }
                        }
                    }
                }

                //PlotArea
                chart.OriginalPlotRect = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);
                if (!UtilDrawing.IsEmptySize(rect))
                {
                    // Pies, doughnuts and radars reshape the rect. For an auto plot area, the
                    // bounding box is then rebuilt from the reshaped rect with the usual 5 px
                    // margin.
                    AdjustRectForPieAndRadar(ag, chart, xSeries, ySeries, ref rect);
                    if (chart.PlotArea.IsSizeAuto && ((chart.IsPie() || chart.IsDoughnut()) || chart.IsRadar()))
                    {
                        chart.SetBoundingBox(false, rect.X - 5, rect.Y - 5, UtilDrawing.ToGeneralInt((float)rect.Width), UtilDrawing.ToGeneralInt((float)rect.Height));
                    }
                }
                // The legend position is adjusted to the plot rect as it now stands.
                LegendHelperChart2003.SetAdjustLegendPosition(chart.LegendInternal, rect);
                // If the value labels now need more length than the axis has, the scales are
                // rebuilt for the final rect. This applies only with an auto major unit and more
                // than 3 scales, or 2 when the rect is short. If the scale count changes, rect is
                // corrected by the change in label size. For example, a label width of 40 becoming
                // 30 gives an offset of -10.
                if (!UtilDrawing.IsEmptySize(rect) && (chart.ValueAxisInternal.IsVisible && (!xSeries.IsRardarSeries)))
                {
                    int originalScales = chart.ValueAxisInternal.Scales.Count;
                    int needSize = GetTickLabelsLength(ag, chart.ValueAxisInternal, isXReverse, xSeries, rect);
                    int realSize = 0;
                    if (isXReverse)
                    {
                        realSize = rect.Width;
                    }
                    else
                    {
                        realSize = rect.Height;
                    }
                    bool isMore = false;
                    if (rect.Height <= 15 || !(rect.Height > chart.ValueAxisInternal.TickLabels.Font.Height))
                    {
                        isMore = true;
                    }
                    int minScale = 3;
                    if (isMore)
                    {
                        minScale = 2;
                    }
                    if (isValueAutoMajorUnit && ((chart.ValueAxisInternal.Scales.Count > minScale) && ((needSize > realSize) && (realSize != 0))))
                    {
                        chart.ValueAxisInternal.Scales.Clear();
                        chart.ValueAxisInternal.IsAutoMajorUnit = isValueAutoMajorUnit;
                        chart.ValueAxisInternal.IsAutoMinorUnit = isValueAutoMinorUint;
                        chart.ValueAxisInternal.IsAutoMaximum = isValueAutoMaximum;
                        chart.ValueAxisInternal.IsAutoMinimum = isValueAutoMinimum;
                        GetYScales(ag, chart.ValueAxisInternal, maxValue, minValue, isSameMinMax, chart.ValueAxisInternal.Scales, xSeries.ResembleType, rect, isXReverse, nSeries1.GetInternalSeries(0));
                        if (chart.ValueAxisInternal.Scales.Count != originalScales)
                        {
                            Size tmpSize = AxisHelperChart2003.GetValueAxisLabelSize(ag, chart.ValueAxisInternal, xSeries, isXReverse);
                            Size offSize = new Size(tmpSize.Width - size.Width, tmpSize.Height - size.Height);
                            AdjustRectByValueAxisAgain(chart, ag, chart.ValueAxisInternal, offSize, ref rect, isXReverse);
                        }
                    }
                }

                // The final plot-area rectangle. The axis titles are positioned against it next.
                chart.PlotAreaInternal.DefaultRect = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
                if (chart.CategoryAxisInternal.TitleInternal.IsVisible)
                {
                    SetAxisTitlePosition(chart.CategoryAxisInternal, isXReverse);
                }
                if (chart.ValueAxisInternal.TitleInternal.IsVisible)
                {
                    SetAxisTitlePosition(chart.ValueAxisInternal, isXReverse);
                }
                if (chart.Category2AxisInternal.TitleInternal.IsVisible && (nSeries2.Count > 0))
                {
                    SetAxisTitlePosition(chart.Category2AxisInternal, isYReverse);
                }
                if (chart.Value2AxisInternal.TitleInternal.IsVisible && (nSeries2.Count > 0))
                {
                    SetAxisTitlePosition(chart.Value2AxisInternal, isYReverse);
                }

                // Auto-sized scatter plots get the same treatment for their numeric category axis.
                // The scales are rebuilt from the saved auto flags when the labels need more room
                // than the axis offers.
                if (chart.PlotAreaInternal.IsSizeAuto && (chart.CategoryAxisInternal.IsVisible && (xSeries.ResembleType == ChartTypeChart.Scatter)))
                {
                    int needSize = GetTickLabelsLength(ag, chart.CategoryAxisInternal, true, xSeries, rect);
                    int realSize = 0;
                    if (isXReverse)
                    {
                        realSize = rect.Width;
                    }
                    else
                    {
                        realSize = rect.Height;
                    }

                    if (isXAutoMajorUnit && ((chart.CategoryAxisInternal.Scales.Count > 3) && ((needSize > realSize) && (realSize != 0))))
                    {
                        chart.CategoryAxisInternal.Scales.Clear();
                        chart.CategoryAxisInternal.IsAutoMajorUnit = isXAutoMajorUnit;
                        chart.CategoryAxisInternal.IsAutoMinorUnit = isXAutoMinorUnit;
                        chart.CategoryAxisInternal.IsAutoMaximum = isXAutoMaximum;
                        chart.CategoryAxisInternal.IsAutoMinimum = isXAutoMinimum;
                        GetXScales(ag, chart.CategoryAxisInternal, chart.CategoryAxisInternal.Scales, rect, xSeries.ResembleType, nSeries1, isXReverse);
                    }
                }

                // Bar-like layouts with an auto, non-logarithmic value axis adjust the step to the
                // horizontal width, using the data range and auto flags saved earlier.
                if ((!UtilDrawing.IsEmptySize(rect) && isXReverse) && (isValueAutoMajorUnit && !chart.ValueAxisInternal.IsLogarithmic))
                {
                    AdjustValueAxisStepForBarChart(chart.ValueAxisInternal, isXMaximum, isXMinimum, chart.Type, rect.Width, isXReverse, nSeries.GetInternalSeries(0), isValueAutoMaximum, isValueAutoMinimum, isValueAutoMajorUnit);
                }
                // Bubble charts adjust both axes' scales. All eight saved auto flags are passed so
                // the adjustment can tell which limits the user fixed.
                if ((!UtilDrawing.IsEmptySize(rect)) && (IsBubble(chart.Type)))
                {
                    BubbleHelperChart2003.AdjustScales(ag, nSeries, rect, nSeries.GetMaxPointsCount(), isXAutoMajorUnit, isXAutoMinorUnit, isXAutoMaximum, isXAutoMinimum, isValueAutoMajorUnit, isValueAutoMinorUint, isValueAutoMaximum, isValueAutoMinimum);
                }

                // From here on the plot area's actual rectangle, not the working rect, defines
                // where the axes lie.
                chart.PlotAreaInternal.SetActualRect();
                rect = chart.PlotAreaInternal.ActualRect;

                // The category axis lies where the value axis crosses it: at an X for vertical
                // category axes, at a Y otherwise. The value axis lies where the category axis
                // crosses it.
                float valueAxisCrossXCoord = GetCoordinateOfCategoryAxis(
                    chart.ValueAxisInternal,
                    rect.X,
                    rect.Width,
                    isXReverse);
                float valueAxisCrossYCoord = GetCoordinateOfCategoryAxis(
                    chart.ValueAxisInternal,
                    rect.Y,
                    rect.Height,
                    isXReverse);
                float category2AxisCrossYCoord = GetCoordinateOfValueAxis(
                    chart.CategoryAxisInternal,
                    rect.Y,
                    rect.Height,
                    isXReverse,
                    nSeries1);
                float category2AxisCrossXCoord = 0F;
                // Scatter and bubble leads have a numeric category axis. Its crossing point is
                // found like a value axis crossing, with the orientation flag flipped.
                if ((xSeries.ResembleType == ChartTypeChart.Bubble) || (xSeries.ResembleType == ChartTypeChart.Scatter))
                {
                    category2AxisCrossXCoord = GetCoordinateOfCategoryAxis(
                        chart.CategoryAxisInternal,
                        rect.X,
                        rect.Width,
                        !isXReverse);
                }
                else
                {
                    category2AxisCrossXCoord = GetCoordinateOfValueAxis(
                        chart.CategoryAxisInternal,
                        rect.X,
                        rect.Width,
                        isXReverse,
                        nSeries1);
                }
                // A vertical category axis runs bottom to top unless its plot order is reversed. A
                // horizontal one runs left to right unless reversed.
                if (isXReverse)
                {
                    PointF a = new PointF(valueAxisCrossXCoord, rect.Y);
                    PointF b = new PointF(valueAxisCrossXCoord, rect.Bottom);
                    if (chart.CategoryAxisInternal.IsPlotOrderReversed)
                    {
                        chart.CategoryAxisInternal.StartPoint = a;
                        chart.CategoryAxisInternal.EndPoint = b;
                    }
                    else
                    {
                        chart.CategoryAxisInternal.StartPoint = b;
                        chart.CategoryAxisInternal.EndPoint = a;
                    }
                }
                else
                {
                    PointF a = new PointF(rect.X, valueAxisCrossYCoord);
                    PointF b = new PointF(rect.Right, valueAxisCrossYCoord);
                    if (!chart.CategoryAxisInternal.IsPlotOrderReversed)
                    {
                        chart.CategoryAxisInternal.StartPoint = a;
                        chart.CategoryAxisInternal.EndPoint = b;
                    }
                    else
                    {
                        chart.CategoryAxisInternal.StartPoint = b;
                        chart.CategoryAxisInternal.EndPoint = a;
                    }
                }

                // The secondary category axis uses the same crossing coordinates as the primary
                // one. When it overlaps the primary axis, SetOverlapAxisToHide deals with it
                // below.
                if (isYReverse)
                {
                    PointF a = new PointF(valueAxisCrossXCoord, rect.Y);
                    PointF b = new PointF(valueAxisCrossXCoord, rect.Bottom);
                    if (chart.Category2AxisInternal.IsPlotOrderReversed)
                    {
                        chart.Category2AxisInternal.StartPoint = a;
                        chart.Category2AxisInternal.EndPoint = b;
                    }
                    else
                    {
                        chart.Category2AxisInternal.StartPoint = b;
                        chart.Category2AxisInternal.EndPoint = a;
                    }
                }
                else
                {
                    PointF a = new PointF(rect.X, valueAxisCrossYCoord);
                    PointF b = new PointF(rect.Right, valueAxisCrossYCoord);
                    if (!chart.Category2AxisInternal.IsPlotOrderReversed)
                    {
                        chart.Category2AxisInternal.StartPoint = a;
                        chart.Category2AxisInternal.EndPoint = b;
                    }
                    else
                    {
                        chart.Category2AxisInternal.StartPoint = b;
                        chart.Category2AxisInternal.EndPoint = a;
                    }
                }

                // A horizontal value axis in a bar layout runs left to right unless reversed. A
                // vertical one runs bottom to top unless reversed, on the X where the category
                // axis crosses.
                if (isXReverse)
                {
                    PointF a = new PointF(rect.X, category2AxisCrossYCoord);
                    PointF b = new PointF(rect.Right, category2AxisCrossYCoord);
                    if (!chart.ValueAxisInternal.IsPlotOrderReversed)
                    {
                        chart.ValueAxisInternal.StartPoint = a;
                        chart.ValueAxisInternal.EndPoint = b;
                    }
                    else
                    {
                        chart.ValueAxisInternal.StartPoint = b;
                        chart.ValueAxisInternal.EndPoint = a;
                    }
                }
                else
                {
                    PointF a = new PointF(category2AxisCrossXCoord, rect.Y);
                    PointF b = new PointF(category2AxisCrossXCoord, rect.Bottom);
                    if (chart.ValueAxisInternal.IsPlotOrderReversed)
                    {
                        chart.ValueAxisInternal.StartPoint = a;
                        chart.ValueAxisInternal.EndPoint = b;
                    }
                    else
                    {
                        chart.ValueAxisInternal.StartPoint = b;
                        chart.ValueAxisInternal.EndPoint = a;
                    }
                }
                // The secondary value axis is placed on the same crossing line as the primary
                // value axis, oriented by the secondary group's flag.
                if (isYReverse)
                {
                    PointF a = new PointF(rect.X, category2AxisCrossYCoord);
                    PointF b = new PointF(rect.Right, category2AxisCrossYCoord);
                    if (!chart.Value2AxisInternal.IsPlotOrderReversed)
                    {
                        chart.Value2AxisInternal.StartPoint = a;
                        chart.Value2AxisInternal.EndPoint = b;
                    }
                    else
                    {
                        chart.Value2AxisInternal.StartPoint = b;
                        chart.Value2AxisInternal.EndPoint = a;
                    }
                }
                else
                {
                    PointF a = new PointF(category2AxisCrossXCoord, rect.Y);
                    PointF b = new PointF(category2AxisCrossXCoord, rect.Bottom);
                    if (chart.Value2AxisInternal.IsPlotOrderReversed)
                    {
                        chart.Value2AxisInternal.StartPoint = a;
                        chart.Value2AxisInternal.EndPoint = b;
                    }
                    else
                    {
                        chart.Value2AxisInternal.StartPoint = b;
                        chart.Value2AxisInternal.EndPoint = a;
                    }
                }
                // Title placement types are set once all axis end points exist. Overlapping axes
                // are checked only when secondary series exist, and the chart is then marked
                // calculated.
                SetAxisTitlePosType(chart);
                if (nSeries2.Count > 0)
                {
                    SetOverlapAxisToHide(chart, isXReverse, isYReverse);
                }
                chart.IsCalculated = true;
            }
        }
    }
}
