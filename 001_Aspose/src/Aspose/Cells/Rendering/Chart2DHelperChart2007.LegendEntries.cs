/*
 * Builds the legend's display entries for a rendered chart and supplies helpers for point counts,
 * combo type checks and axis value ranges. Waterfall charts get three added entries for increase,
 * decrease and total. Other charts get one entry per series, then one per trendline, and
 * SetDisplayEntriesPropertiesAgain then reorders them. Charts drawn per point get one entry per
 * point or per treemap branch. Throughout, LegendEntriesInternal holds the legend's entries looked
 * up by index, which give the deleted flag and font, while new entries go into
 * DisPlayLegendEntries. GetMinMaxValues splits series into up to three type groups, merges each
 * group's range and then applies the axis's fixed bounds.
 */
using System;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Charts.Extensions.Painting;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Rendering.Collections;
using Aspose.Cells.Rendering.Painting;
using Aspose.Cells.Renderers;


namespace Aspose.Cells.Rendering
{
    internal partial struct Chart2DHelperChart2007
    {
        /// <summary>
        /// Fills legend.DisPlayLegendEntries for charts with one entry per series. The two axis
        /// flags are used only by SetDisplayEntriesPropertiesAgain, so the waterfall branch neither
        /// reorders nor uses them.
        /// </summary>
        internal static void SetDisplayEntries(ChartRender2007 chart, bool primaryAxisIsDisplayAxisSameAsBar,
            bool secondAxisIsDisplayAxisSameAsBar)
        {
            // Series in the order GetSeriesByOrder returns; every positional lookup below,
            // including the mirrored ones, indexes into this list.
            ArrayList seriesRenders = chart.NSeriesInternal.GetSeriesByOrder();
            LegendRender2007 legend = chart.LegendInternal;
            LegendEntrieCollectionRender2007 legendEntries = legend.LegendEntriesInternal;
            // legendEntries is read by index for the deleted flag and font, while disLegendEntries
            // is the list this method appends to.
            LegendEntrieCollectionRender2007 disLegendEntries = legend.DisPlayLegendEntries;
            if (chart.Type == ChartTypeChart.Waterfall)
            {
                //set "Increase ","Decrease","Total"
                SeriesRender2007 firstSeires = chart.NSeriesInternal.GetInternalSeries(0);
                // Indexed 0, 1 and 2 for increase, decrease and total, so the array needs at least
                // three colors.
                System.Drawing.Color[] colors = GetSeriesFmtOvrsColors(chart);
                //"Increase "
                SeriesRender2007 newSeries1 = new SeriesRender2007(chart, chart.NSeriesInternal,
                    ChartTypeChart.Waterfall);
                newSeries1.Name = chart.SourceChart.Worksheet.Workbook.Settings.GlobalizationSettings.ChartSettings
                    .GetLegendIncreaseName();
                // Each added series copies the first series' fill and line, and only the automatic
                // color is changed afterwards, so the three entries differ only in color.
                newSeries1.AreaInternal.Copy(firstSeires.AreaInternal);
                newSeries1.AreaInternal.SetAutomaticForegroundColor(colors[0]);
                newSeries1.LineInternal.Copy(firstSeires.LineInternal);
                newSeries1.LineInternal.SetAutomaticLineColor(colors[0]);
                // Each of the three entries is built with index 0 and added in the fixed order
                // increase, decrease, total. LegendEntriesInternal is never consulted, so no
                // deleted flag or stored font applies here.
                LegendEntryRender2007 entry = new LegendEntryRender2007(chart, legend, 0);
                entry.Name = newSeries1.Name;
                entry.Type = LegendEntryTypeChart.Series;
                entry.ASeries = newSeries1;
                legend.DisPlayLegendEntries.Add(entry);
                //"Decrease"
                SeriesRender2007 newSeries2 = new SeriesRender2007(chart, chart.NSeriesInternal,
                    ChartTypeChart.Waterfall);
                newSeries2.Name = chart.SourceChart.Worksheet.Workbook.Settings.GlobalizationSettings.ChartSettings
                    .GetLegendDecreaseName();
                newSeries2.AreaInternal.Copy(firstSeires.AreaInternal);
                newSeries2.AreaInternal.SetAutomaticForegroundColor(colors[1]);
                newSeries2.LineInternal.Copy(firstSeires.LineInternal);
                newSeries2.LineInternal.SetAutomaticLineColor(colors[1]);
                entry = new LegendEntryRender2007(chart, legend, 0);
                entry.Name = newSeries2.Name;
                entry.Type = LegendEntryTypeChart.Series;
                entry.ASeries = newSeries2;
                legend.DisPlayLegendEntries.Add(entry);
                //"Total"
                SeriesRender2007 newSeries3 = new SeriesRender2007(chart, chart.NSeriesInternal,
                    ChartTypeChart.Waterfall);
                newSeries3.Name = chart.SourceChart.Worksheet.Workbook.Settings.GlobalizationSettings.ChartSettings
                    .GetLegendTotalName();
                newSeries3.AreaInternal.Copy(firstSeires.AreaInternal);
                newSeries3.AreaInternal.SetAutomaticForegroundColor(colors[2]);
                newSeries3.LineInternal.Copy(firstSeires.LineInternal);
                newSeries3.LineInternal.SetAutomaticLineColor(colors[2]);
                entry = new LegendEntryRender2007(chart, legend, 0);
                entry.Name = newSeries3.Name;
                entry.Type = LegendEntryTypeChart.Series;
                entry.ASeries = newSeries3;
                legend.DisPlayLegendEntries.Add(entry);
            }
            else
            {
                // firstSeries turns false when the first series in order is on the secondary axis,
                // which later puts secondary trendlines first. beginAddEntry and plotOnSecondAxis
                // record the first pie-like series and its axis, which limit later additions.
                bool firstSeries = true;
                bool beginAddEntry = false;
                bool plotOnSecondAxis = true;
                for (int i = 0; i < seriesRenders.Count; i++)
                {
                    SeriesRender2007 series = (SeriesRender2007)seriesRenders[i];
                    if (i == 0)
                    {
                        if (series.PlotOnSecondAxis)
                        {
                            firstSeries = false;
                        }
                    }
                    int displayOrderIndex = series.DisplayOrder;
                    // Bar charts look entries up by series Index rather than DisplayOrder.
                    if (chart.Type == ChartTypeChart.Bar)
                    {
                        displayOrderIndex = series.Index;
                    }

                    int index = displayOrderIndex;
                    if (chart.Type == ChartTypeChart.ColumnStacked &&
                        legend.LegendPosition == LegendPositionTypeChart.Right)
                    {
                        // A stacked column chart with a right-hand legend looks entries up from
                        // the mirrored position. With 3 series, display order 0 reads entry index
                        // 2. The new entry itself still carries displayOrderIndex.
                        index = seriesRenders.Count - displayOrderIndex - 1;
                    }

                    LegendEntryRender disLegendEntry = legendEntries.GetEntryByIndex(index);
                    // for the StackedArea legend entries order is different with the series order displaying.
                    bool bStackIdx = chart.Type == ChartTypeChart.AreaStacked;
                    if (bStackIdx)
                    {
                        // Stacked area charts take the series from the mirrored position and
                        // insert its entry at the front. With 4 series, display order 1 uses
                        // seriesRenders[2].
                        series = (SeriesRender2007)seriesRenders[seriesRenders.Count - displayOrderIndex - 1];
                    }

                    // A fresh entry with the legend frame's font is built when no entry exists at
                    // this index. A ColumnStacked_Line combo always comes here even for deleted
                    // entries; those are dropped later in SetDisplayEntriesPropertiesAgain.
                    if (disLegendEntry == null ||
                        (chart.NSeries.ComboSeriesType == ComboSeriesTypeChart.ColumnStacked_Line))
                    {
                        LegendEntryRender2007 entry = new LegendEntryRender2007(chart, legend, displayOrderIndex);
                        Series oriSeries = chart.SourceChart.NSeries[series.Index];

                        // With one series, one point and one category, the legend shows the
                        // formatted category label instead of the series name.
                        if (chart.NSeriesInternal.Count == 1 && oriSeries.GetInternalPoints() != null &&
                            oriSeries.GetInternalPoints().Count == 1 &&
                            chart.NSeriesInternal.CategoryLabelsInternal.Count == 1)
                        {
                            CategoryLabelRender2007 labelRender =
                                (CategoryLabelRender2007)chart.NSeriesInternal.CategoryLabelsInternal[0];

                            entry.Name = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo,
                                labelRender.LabelValue, labelRender.SourceFormat, labelRender.IsCulture,
                                chart.IsDate1904);
                        }
                        else
                        {
                            if (chart.Type == ChartTypeChart.BoxWhisker)
                            {
                                // Box and whisker series get SeriesIndex set to Index before the
                                // name is taken.
                                series.SeriesIndex = series.Index;
                            }

                            entry.Name = series.Name;
                        }

                        if (series.IsRichText)
                        {
                            entry.RichCharactersList = series.RichCharactersList;
                        }

                        entry.Type = LegendEntryTypeChart.Series;
                        entry.ASeries = series;

                        FontEffectChart.CopyFontEffect(legend.ChartFrameInternal.FontEffect, entry.FontEffect);

                        // Until a pie-like series is met, every entry is added. After that, an
                        // entry is added only when its axis differs from the axis recorded for
                        // that pie series.
                        if (!beginAddEntry)
                        {
                            if (bStackIdx)
                                disLegendEntries.Insert(0, entry);
                            else
                                disLegendEntries.Add(entry);
                        }
                        else
                        {
                            if (plotOnSecondAxis != series.PlotOnSecondAxis)
                            {
                                if (bStackIdx)
                                    disLegendEntries.Insert(0, entry);
                                else
                                    disLegendEntries.Add(entry);
                            }
                        }

                        // The check runs after the add, so the first pie-like series still gets
                        // its entry before the filtering starts.
                        if (!beginAddEntry && series.IsSpecifedSeriesByResembleType(ChartTypeChart.Pie))
                        {
                            beginAddEntry = true;
                            plotOnSecondAxis = series.PlotOnSecondAxis;
                        }
                    }
                    else if (!disLegendEntry.IsDeleted)
                    {
                        // Built only when an entry exists at this index and is not deleted.
                        // Deleted entries produce nothing, and the stored font, cell font, color
                        // and effect are copied onto the new entry.
                        LegendEntryRender2007 entry = new LegendEntryRender2007(chart, legend, displayOrderIndex);
                        // Unlike the branch above, this checks only that there is one category and
                        // one series, not the point count.
                        if (chart.NSeriesInternal.CategoryLabelsInternal.Count == 1 && seriesRenders.Count == 1)
                        {
                            CategoryLabelRender2007 labelRender =
                                (CategoryLabelRender2007)chart.NSeriesInternal.CategoryLabelsInternal[0];

                            entry.Name = DataLabelsHelperChart2007.FormatScale(chart.FormatRelInfo,
                                labelRender.LabelValue, labelRender.SourceFormat, labelRender.IsCulture,
                                chart.IsDate1904);
                        }
                        else
                        {
                            entry.Name = series.Name;
                        }

                        if (series.IsRichText)
                        {
                            entry.RichCharactersList = series.RichCharactersList;
                        }

                        entry.Type = LegendEntryTypeChart.Series;
                        entry.ASeries = series;

                        entry.Font = disLegendEntry.Font;
                        entry.CellFont = disLegendEntry.CellFont;
                        entry.FontColor = disLegendEntry.FontColor;
                        FontEffectChart.CopyFontEffect(disLegendEntry.FontEffect, entry.FontEffect);

                        // In this branch, once a pie-like series has been met, no further entries
                        // are added regardless of axis, and plotOnSecondAxis is not updated.
                        if (!beginAddEntry)
                        {
                            if (bStackIdx)
                                disLegendEntries.Insert(0, entry);
                            else
                                disLegendEntries.Add(entry);
                        }

                        if (series.IsSpecifedSeriesByResembleType(ChartTypeChart.Pie))
                        {
                            beginAddEntry = true;
                        }
                    }
                }

                // Trendlines follow the axis of the first series: primary trendlines come first
                // unless that series is on the secondary axis.
                ArrayList trendlineRenders = new ArrayList();
                if (firstSeries)
                {
                    trendlineRenders.AddRange(chart.NSeriesInternal.GetPrimaryTrendlines());
                    trendlineRenders.AddRange(chart.NSeriesInternal.GetSecondaryTrendlines());
                }
                else
                {
                    trendlineRenders.AddRange(chart.NSeriesInternal.GetSecondaryTrendlines());
                    trendlineRenders.AddRange(chart.NSeriesInternal.GetPrimaryTrendlines());
                }

                // The search for each trendline's slot starts at the last series entry, or at 0
                // when the list is empty.
                int startIndex = disLegendEntries.Count > 0 ? disLegendEntries.Count - 1 : 0;
                for (int i = 0; i < trendlineRenders.Count; i++)
                {
                    TrendlineRender2007 trendline = (TrendlineRender2007)trendlineRenders[i];

                    // Trendline entries are indexed after all series. With 3 series, the trendline
                    // with ID 1 looks up index 4.
                    int index = seriesRenders.Count + trendline.ID;
                    LegendEntryRender disLegendEntry = legendEntries.GetEntryByIndex(index);
                    if (disLegendEntry == null)
                    {
                        LegendEntryRender2007 entry = new LegendEntryRender2007(chart, legend, index);
                        entry.Name = trendline.Name;
                        if (trendline.IsRichText)
                        {
                            entry.RichCharactersList = trendline.RichCharactersList;
                        }

                        entry.Type = LegendEntryTypeChart.Trendline;
                        entry.ASeries = trendline.TrendlinesInternal.ASeriesInternal;
                        entry.TrendlineInternal = trendline;

                        FontEffectChart.CopyFontEffect(legend.ChartFrameInternal.FontEffect, entry.FontEffect);
                        AddEntry(entry, disLegendEntries, startIndex);
                    }
                    else if (!disLegendEntry.IsDeleted)
                    {
                        LegendEntryRender2007 entry = new LegendEntryRender2007(chart, legend, index);
                        entry.Name = trendline.Name;
                        if (trendline.IsRichText)
                        {
                            entry.RichCharactersList = trendline.RichCharactersList;
                        }

                        entry.Type = LegendEntryTypeChart.Trendline;
                        entry.ASeries = trendline.TrendlinesInternal.ASeriesInternal;
                        entry.TrendlineInternal = trendline;

                        // Unlike the series branch, CellFont is not copied for trendline entries.
                        entry.Font = disLegendEntry.Font;
                        entry.FontColor = disLegendEntry.FontColor;
                        FontEffectChart.CopyFontEffect(disLegendEntry.FontEffect, entry.FontEffect);
                        AddEntry(entry, disLegendEntries, startIndex);
                    }
                }

                //set display order
                SetDisplayEntriesPropertiesAgain(chart, primaryAxisIsDisplayAxisSameAsBar, secondAxisIsDisplayAxisSameAsBar);
            }
        }

        /// <summary>
        /// Inserts entry before the first entry at or after startIndex whose ID is larger,
        /// otherwise appends it. With IDs [0,1,2,4] and startIndex 3, an entry with ID 3 goes to
        /// position 3, before 4. Entries before startIndex are never compared.
        /// </summary>
        private static void AddEntry(LegendEntryRender2007 entry, LegendEntrieCollectionRender2007 entries,
            int startIndex)
        {
            if (entries.Count == 0)
            {
                entries.Add(entry);
            }
            else
            {
                bool added = false;
                for (int i = startIndex; i < entries.Count; i++)
                {
                    if (entries[i].ID > entry.ID)
                    {
                        entries.Insert(i, entry);
                        added = true;
                        break;
                    }
                }

                if (!added)
                {
                    entries.Add(entry);
                }
            }
        }

        /// <summary>
        ///  set series entries diplay names for the series.
        /// </summary>
        internal static void SetDisplayEntries(ChartRender2007 chart, SeriesRender2007 sereis)
        {
            // Builds one entry per point, or per treemap branch, for a single series; the series
            // name is not used as the entry name.
            LegendRender2007 legend = chart.LegendInternal;
            LegendEntrieCollectionRender2007 legendEntries = legend.LegendEntriesInternal;
            LegendEntrieCollectionRender2007 disLegendEntries = legend.DisPlayLegendEntries;
            ArrayList categoryLabels;
            // Category labels come from the axis group the series is plotted on.
            if (sereis.AxisGroup == AxisGroupTypeChart.PrimaryAxis)
            {
                categoryLabels = chart.NSeriesInternal.CategoryLabelsInternal;
            }
            else
            {
                categoryLabels = chart.NSeriesInternal.Category2LabelsInternal;
            }

            // A treemap or sunburst series with multi-level category labels gets one entry per
            // branch built by Treemap.Init, named from that branch's category.
            if ((sereis.IsSpecifedSeries(ChartTypeChart.Treemap) || sereis.IsSpecifedSeries(ChartTypeChart.Sunburst))
                && chart.SourceChart.CategoryAxis.HasMultiLevelLabels && categoryLabels.Count > 0)
            {
                Treemap treemap = new Treemap();
                treemap.Init(categoryLabels, sereis.Points);
                for (int i = 0; i < treemap.BranchList.Count; i++)
                {
                    TreemapBranch branch = (TreemapBranch)treemap.BranchList[i];
                    CreateEntry(chart, sereis, legend, i, branch.Category);
                }
            }
            else
            {
                for (int i = 0; i < sereis.PointsInternal.Count; i++)
                {
                    CategoryLabelRender2007 categoryLabel = null;
                    // When there are fewer labels than points, the remaining points get a null
                    // category and keep their numeric default name.
                    if (categoryLabels.Count > i)
                    {
                        categoryLabel = (CategoryLabelRender2007)categoryLabels[i];
                    }

                    CreateEntry(chart, sereis, legend, i, categoryLabel);
                }
            }
        }

        private static void CreateEntry(ChartRender2007 chart, SeriesRender2007 sereis, LegendRender2007 legend,
            int index, CategoryLabelRender category)
        {
            // The default name is the 1-based position, for example index 2 gives "3", or "Branch
            // 3" for a treemap series. A non-null category replaces it with text that includes its
            // parents.
            int num = index + 1;
            string name = PalFormatter.IntToStr(num);
            if (sereis.Type == ChartTypeChart.Treemap)
            {
                name = "Branch " + name;
            }

            int parentCount = 0;
            if (category != null)
            {
                name = LegendHelperChart2007.GetLegendTextWithParent(chart, category, chart.IsDate1904,
                    ref parentCount);
            }

            // Entries are looked up by point or branch position. A deleted entry gets no display
            // entry.
            LegendEntryRender disLegendEntry = legend.LegendEntriesInternal.GetEntryByIndex(index);

            if (disLegendEntry == null)
            {
                LegendEntryRender2007 entry = new LegendEntryRender2007(chart, legend, index);
                entry.Name = name;
                // parentCount is stored only on entries without a stored entry; the other branch
                // leaves it at its default.
                entry.parentCount = parentCount;

                if (sereis.IsRichText)
                {
                    entry.RichCharactersList = sereis.RichCharactersList;
                }

                entry.Type = LegendEntryTypeChart.Series;
                entry.ASeries = sereis;

                FontEffectChart.CopyFontEffect(legend.ChartFrameInternal.FontEffect, entry.FontEffect);
                legend.DisPlayLegendEntries.Add(entry);
            }
            else if (!disLegendEntry.IsDeleted)
            {
                LegendEntryRender2007 entry = new LegendEntryRender2007(chart, legend, index);
                entry.Name = name;
                if (sereis.IsRichText)
                {
                    entry.RichCharactersList = sereis.RichCharactersList;
                }

                entry.Type = LegendEntryTypeChart.Series;
                entry.ASeries = sereis;

                entry.Font = disLegendEntry.Font;
                entry.FontColor = disLegendEntry.FontColor;
                FontEffectChart.CopyFontEffect(disLegendEntry.FontEffect, entry.FontEffect);
                legend.DisPlayLegendEntries.Add(entry);
            }
        }

        /// <summary>
        /// Replaces the display list with its display-ordered form and applies the stored font of
        /// the entry at each new position. For a ColumnStacked_Line combo it also drops entries
        /// whose stored entry is deleted, which the series loop did not do.
        /// </summary>
        private static void SetDisplayEntriesPropertiesAgain(ChartRender2007 chart,
            bool primaryAxisIsDisplayAxisSameAsBar, bool secondAxisIsDisplayAxisSameAsBar)
        {
            LegendRender2007 legend = chart.LegendInternal;
            LegendEntrieCollectionRender2007 disLegendEntries = legend.DisPlayLegendEntries;
            LegendEntrieCollectionRender2007 legendEntries = legend.LegendEntriesInternal;

            // The ordered list is taken before the clear, and the loop below relies on it still
            // holding the entries after the collection is emptied.
            ArrayList orderNumberedLegends = disLegendEntries.GetDispalyOrderEntries(legend.IsVerticalInternal,
                primaryAxisIsDisplayAxisSameAsBar, secondAxisIsDisplayAxisSameAsBar, legendEntries);
            disLegendEntries.Clear();
            for (int i = 0; i < orderNumberedLegends.Count; i++)
            {
                LegendEntryRender disLegend = (LegendEntryRender)orderNumberedLegends[i];
                // Fonts are matched by position in the new order, i, not by the entry's own ID.
                LegendEntryRender srcLegend = legendEntries.GetEntryByIndex(i);
                if (srcLegend != null && !srcLegend.IsDeleted)
                {
                    disLegend.Font = srcLegend.Font;
                    disLegend.FontColor = srcLegend.FontColor;
                    FontEffectChart.CopyFontEffect(srcLegend.FontEffect, disLegend.FontEffect);
                }

                if (!(chart.NSeries.ComboSeriesType == ComboSeriesTypeChart.ColumnStacked_Line))
                {
                    disLegendEntries.Add(disLegend);
                }
                else
                {
                    if (srcLegend == null)
                    {
                        disLegendEntries.Add(disLegend);
                    }
                    else
                    {
                        if (!srcLegend.IsDeleted)
                        {
                            disLegendEntries.Add(disLegend);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the largest PointsInternal count among the series, or 0 for an empty list. Every
        /// element must be a SeriesRender2007.
        /// </summary>
        internal static int GetMaxPointsCount(IList list)
        {
            int maxPointsCount = 0;
            for (int i = 0; i < list.Count; i++)
            {
                SeriesRender2007 series = (SeriesRender2007)list[i];
                int pointsCount = series.PointsInternal.Count;
                if (pointsCount > maxPointsCount)
                {
                    maxPointsCount = pointsCount;
                }
            }

            return maxPointsCount;
        }

        /// <summary>
        /// True only when each requested type matches the exact Type of at least one series. Extra
        /// series types do not matter, and an empty chartTypes gives true. For example, types
        /// {Column, Line} with series Column, Column give false.
        /// </summary>
        internal static bool CheckComboSeriesTypes(SeriesCollectionRender2007 nSeries, ChartTypeChart[] chartTypes)
        {
            bool comboTypeAdapt = true;
            bool[] adaptValues = new bool[chartTypes.Length];
            for (int i = 0; i < adaptValues.Length; i++)
            {
                adaptValues[i] = false;
            }

            for (int i = 0; i < nSeries.Count; i++)
            {
                SeriesRender2007 series = (SeriesRender2007)nSeries[i];
                ChartTypeChart type = series.Type;
                for (int j = 0; j < chartTypes.Length; j++)
                {
                    if (chartTypes[j] == type)
                    {
                        adaptValues[j] = true;
                        break;
                    }
                }
            }

            for (int i = 0; i < adaptValues.Length; i++)
            {
                if (!adaptValues[i])
                {
                    comboTypeAdapt = false;
                    break;
                }
            }

            return comboTypeAdapt;
        }

        /// <summary>
        /// Merges the ranges of the groups from SeperateSeries, then applies the axis's fixed
        /// bounds. The result comes from YValueIsNull on the original list, not from whether any
        /// group had values.
        /// </summary>
        internal static bool GetMinMaxValues(IList list, out double minValue, out double maxValue, AxisRender2007 axis)
        {
            IList allSeries = SeperateSeries(list);
            minValue = 0;
            maxValue = 0;
            int nullCount = 0;
            for (int j = 0; j < allSeries.Count; j++)
            {
                double min = 0, max = 0;
                bool haveValue = GetOneListMinMaxValue((ArrayList)allSeries[j], out min, out max, axis, allSeries.Count);
                // haveValue matters only while no group has produced values. nullCount counts the
                // leading valueless groups, and the first group with values seeds minValue and
                // maxValue.
                if (j == nullCount && !haveValue)
                {
                    nullCount++;
                }
                else
                {
                    if (j == nullCount)
                    {
                        minValue = min;
                        maxValue = max;
                    }
                    else
                    {
                        // Once the range is seeded, each later group widens it whether or not that
                        // group reported values.
                        if (min < minValue)
                        {
                            minValue = min;
                        }

                        if (max > maxValue)
                        {
                            maxValue = max;
                        }
                    }
                }
            }

            // Applies only when no group had values and exactly one bound is automatic; both
            // automatic or both fixed fall to the else branch.
            if (nullCount == allSeries.Count && axis.IsAutoMinimum != axis.IsAutoMaximum)
            {
                if (!axis.IsAutoMinimum && axis.IsAutoMaximum && !axis.IsLogarithmic)
                {
                    // A fixed minimum on a linear axis is taken as is, and the method returns
                    // early. That skips the zero adjustment below and leaves maxValue at 0.
                    minValue = axis.MinValue;
                    return YValueIsNull(list);
                }
                else
                {
                    // Otherwise the range becomes 0 to 1 and the fixed bound is reset: minimum 1
                    // on a log axis, otherwise 0; maximum LogBase on a log axis, otherwise 1.
                    minValue = 0;
                    maxValue = 1;
                    if (!axis.IsAutoMinimum)
                    {
                        axis.MinValue = axis.IsLogarithmic ? 1 : 0;
                    }

                    if (!axis.IsAutoMaximum)
                    {
                        axis.MaxValue = axis.IsLogarithmic ? axis.LogBase : 1;
                    }
                }
            }
            else
            {
                if (!axis.IsAutoMinimum)
                {
                    // Fixed bounds override the computed range. On log axes they pass through
                    // GetLogValue so both ends are in the same log space.
                    minValue = axis.IsLogarithmic ? axis.GetLogValue(axis.MinValue) : axis.MinValue;
                }

                if (!axis.IsAutoMaximum)
                {
                    maxValue = axis.IsLogarithmic ? axis.GetLogValue(axis.MaxValue) : axis.MaxValue;
                }
            }

            // When _OdsKeep is set, the range is stretched to include zero. For example 5..20
            // becomes 0..20, and -8..-2 becomes -8..0.
            if (axis.Chart.SourceChart._OdsKeep != null)
            {
                if (minValue > 0)
                {
                    minValue = 0;
                }

                if (maxValue < 0)
                {
                    maxValue = 0;
                }
            }

            return YValueIsNull(list);
        }

        /// <summary>
        /// Splits the series into up to three groups, keeping their order. The first group holds
        /// series for which IsSpecifedSeries matches the type of list[0], the second those matching
        /// the first leftover series' type, and the third everything else. Types Column, Line,
        /// Column, Area, Scatter give [Column, Column], [Line], [Area, Scatter]. list must hold at
        /// least one series.
        /// </summary>
        private static IList SeperateSeries(IList list)
        {
            SeriesRender2007 series = (SeriesRender2007)list[0];
            ArrayList result = new ArrayList();
            ArrayList speSeries = new ArrayList();
            ArrayList otherSeries = new ArrayList();
            foreach (SeriesRender2007 ss in list)
            {
                if (ss.IsSpecifedSeries(series.Type))
                {
                    speSeries.Add(ss);
                }
                else
                {
                    otherSeries.Add(ss);
                }
            }

            if (speSeries.Count > 0)
            {
                result.Add(speSeries);
            }

            ArrayList speSeries1 = new ArrayList();
            if (otherSeries.Count > 0)
            {
                series = (SeriesRender2007)otherSeries[0];
                // otherSeries is cleared and refilled while the leftovers are scanned, so they are
                // copied into l3 first.
                ArrayList l3 = new ArrayList();
                l3.AddRange(otherSeries);
                otherSeries.Clear();
                foreach (SeriesRender2007 ss in l3)
                {
                    if (ss.IsSpecifedSeries(series.Type))
                    {
                        speSeries1.Add(ss);
                    }
                    else
                    {
                        otherSeries.Add(ss);
                    }
                }
            }

            if (speSeries1.Count > 0)
            {
                result.Add(speSeries1);
            }

            if (otherSeries.Count > 0)
            {
                result.Add(otherSeries);
            }

            return result;
        }
    }
}
