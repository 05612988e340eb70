/*
 * Lays out one chart with up to two axis groups. It splits the series into primary and secondary
 * groups and decides whether the two groups share axes. It then builds the plot rectangle by
 * starting from the chart bounds and cutting away space for pivot drop-zone bands, the title, the
 * legend, axis titles, the label collection and tick-label overhang. Axis ranges are computed
 * either once over both groups or per group, and tick lists are built through DrawSeries and
 * BuildAxisLabels; they are rebuilt when labels turn out longer than the space left. plotArea is
 * passed by ref through many helpers, and the axis objects collect flags (bsib, bsid, bshn, bshk)
 * that later steps read, so the order of the steps matters.
 */
using System.Drawing;

internal partial struct AxisTickCalculator {
    /// <summary>
    /// Runs the whole pass in place and returns nothing; results land on chart, its axes, its
    /// overlay and its secondary plot element. Grouping and shared-axis flags must be set before
    /// ranges are computed, and ranges before the tick-label sizes that are used to shrink
    /// plotArea.
    /// </summary>
    internal static void LayoutChart(ChartTitle chart) {
        RenderContext context = chart.Mode();
        FormatConditionList allSeries = chart.GetCanvas();
        // GetMaxPointCount returns the largest point count over the series, so 0 means every
        // series is empty; in that case, as with no series at all, the method returns before
        // changing anything.
        if (chart.GetCanvas().Count == 0 || GetMaxPointCount(chart.GetCanvas().GetInnerList()) == 0) {
            return;
        }
        // A non-empty message from ValidateLayout marks the series list as sorted and calls
        // aqes(false) on every series. allSeries is the same list object returned by
        // chart.GetCanvas(), so this runs before the split and affects both groups.
        if (ValidateLayout(chart) != string.Empty) {
            allSeries.isSorted = true;
            foreach (object item in allSeries) {
                ((ChartSeriesNode)item).aqes(false);
            }
        }

        // Each series goes into exactly one of the two new lists: aqgv() equal to
        // AxisGroup.Primary goes to primarySeries, and anything else goes to secondarySeries.
        // Order within each list follows allSeries.
        FormatConditionList primarySeries = new FormatConditionList(chart);
        FormatConditionList secondarySeries = new FormatConditionList(chart);
        foreach (ChartSeriesNode series in allSeries) {
            if (series.aqgv() == AxisGroup.Primary) {
                primarySeries.AddCondition(series);
            } else {
                secondarySeries.AddCondition(series);
            }
        }

        // The primary group is stored on the chart here, before any of the range or label helpers
        // below run.
        chart.bugn = primarySeries;

        // The first series of each group stands for its group in later type checks: aqgw() values
        // such as Kind12, Kind57, Kind59 and Kind60 on these two nodes choose between code paths
        // further down.
        ChartSeriesNode firstPrimary = primarySeries.GetConditionAt(0);
        // firstSecondary starts as a fresh Kind14 node so that calls such as aqgw() and aqhi() on
        // it never see null when the secondary group is empty. It is replaced by the real first
        // secondary series when one exists.
        ChartSeriesNode firstSecondary = new ChartSeriesNode(chart, null, ChartType2.Kind14);
        if (secondarySeries.Count > 0) {
            firstSecondary = secondarySeries.GetConditionAt(0);
        }
        ApplyRowStates(chart, primarySeries, secondarySeries);
        // Orientation for each group comes from its first series only. Later, a true
        // primaryCollapsible makes the primary axis line vertical and the title axis line
        // horizontal (see the endpoint code at the end), and it picks which plot dimension the
        // overhang steps adjust.
        bool primaryCollapsible = IsCollapsibleKind(firstPrimary.aqgw());
        bool secondaryCollapsible = IsCollapsibleKind(firstSecondary.aqgw());

        bool primaryHeaderOnly = HasOnlyHeaderRows(primarySeries);
        bool secondaryHeaderOnly = HasOnlyHeaderRows(secondarySeries);
        // Shared-axis branch. It requires CanApplyStyle and the same orientation in both groups.
        // Section flags then come from the primary axis for all series. The secondary axis copies
        // bshz and bsia, and both axes get bsib = true. Later, bsib makes the primary labels use
        // allSeries and makes the secondary axis copy the primary tick settings. Otherwise each
        // group gets flags from its own axis.
        if (CanApplyStyle(chart.GetSecondaryAxis(), primaryHeaderOnly, secondaryHeaderOnly, firstSecondary) && primaryCollapsible == secondaryCollapsible) {
            ApplySectionFlags(allSeries, chart.GetPrimaryAxis());
            chart.GetSecondaryAxis().bshz = chart.GetPrimaryAxis().bshz;
            chart.GetSecondaryAxis().bsia = chart.GetPrimaryAxis().bsia;
            // When only the secondary axis reports bski, both axes get bidk set. Afterwards the
            // secondary axis's bskc takes the primary's bski value, so the two agree on that
            // setting.
            if (!chart.GetPrimaryAxis().bski() && chart.GetSecondaryAxis().bski()) {
                chart.GetPrimaryAxis().bidk = true;
                chart.GetSecondaryAxis().bidk = true;
            }
            chart.GetSecondaryAxis().bskc(chart.GetPrimaryAxis().bski());
            chart.GetSecondaryAxis().bsib = true;
            chart.GetPrimaryAxis().bsib = true;
        } else {
            ApplySectionFlags(primarySeries, chart.GetPrimaryAxis());
            ApplySectionFlags(secondarySeries, chart.GetSecondaryAxis());
        }
        // The canvas flags isDirty and isLocked are set only when the points collection has
        // primary or secondary items respectively; neither is cleared here.
        if (chart.GetPoints().GetPrimaryItems().Count > 0) {
            chart.GetCanvas().isDirty = true;
        }
        if (chart.GetPoints().GetSecondaryItems().Count > 0) {
            chart.GetCanvas().isLocked = true;
        }
        // For each item list, RemoveRedundantItems runs first and NormalizeRowKinds second. Each
        // result is written back through bqam (primary) or bqan (secondary), so normalisation
        // reads the already-reduced list.
        chart.GetCanvas().bqam(RemoveRedundantItems(chart.GetCanvas().GetPrimaryItems()));
        chart.GetCanvas().bqan(RemoveRedundantItems(chart.GetCanvas().GetSecondaryItems()));
        chart.GetCanvas().bqam(NormalizeRowKinds(chart.GetCanvas().GetPrimaryItems()));
        chart.GetCanvas().bqan(NormalizeRowKinds(chart.GetCanvas().GetSecondaryItems()));

        // Only for shared axes: the title settings are copied onto the subtitle and label groups
        // are rotated.
        if (chart.GetSecondaryAxis().bsib) {
            CopyAxisSettings(chart.GetSubtitle(), chart.GetTitle());
            RotateLabelGroups(chart);
        }

        // Tick adjustment comes first. Then each axis drops points outside its range: ordered
        // items go with the primary group and reversed items with the secondary group. Log scaling
        // is applied per group using that group's first series.
        AdjustAxisTicks(chart);
        ErrorBarDrawer.RemoveOutOfRangePoints(chart.GetPrimaryAxis(), chart.GetCanvas().GetOrderedItems(), primarySeries);
        ErrorBarDrawer.RemoveOutOfRangePoints(chart.GetSecondaryAxis(), chart.GetCanvas().GetReverseItems(), secondarySeries);
        GeometryHelpers.ApplyLogScale(chart.GetPrimaryAxis(), chart.GetTitleAxis(), primarySeries, firstPrimary);
        GeometryHelpers.ApplyLogScale(chart.GetSecondaryAxis(), chart.GetValueAxis(), secondarySeries, firstSecondary);
        awmd(chart, primaryCollapsible, secondaryCollapsible);
        // legendFlag is stored on the overlay as bosb and reused at the title-flag step, where it
        // can send even non-Kind44/Kind35 charts down the single-legend-series path.
        bool legendFlag = LegendLayout.awnx(chart);
        chart.GetOverlay().bosb = legendFlag;
        ApplyColorScheme(chart);

        // bmiv must receive the title axis before the four margins are read. plotArea is the chart
        // bounds inset by bmih (left), bmif (top), bmii (right) and bmig (bottom). Example: bounds
        // (0,0,400,300) with margins 10,5,10,5 gives (10,5,380,290).
        chart.Workbook.bxvn.bmiv(chart.GetTitleAxis());
        Rectangle bounds = chart.GetBounds2();
        Rectangle plotArea = new Rectangle(
            chart.Workbook.bxvn.bmih + bounds.X,
            chart.Workbook.bxvn.bmif + bounds.Y,
            bounds.Width - chart.Workbook.bxvn.bmih - chart.Workbook.bxvn.bmii,
            bounds.Height - chart.Workbook.bxvn.bmif - chart.Workbook.bxvn.bmig);
        // ClipBounds starts at the origin, 4 px smaller than the bounds in each dimension; the
        // title step below may push its top edge down.
        chart.ClipBounds = new Rectangle(0, 0, bounds.Width - 4, bounds.Height - 4);

        // Drop zones are considered only when the target chart reports cbvz, PivotOptions is
        // non-null and DropZonesVisible is set. hasPivotLayout additionally requires the new
        // PivotTableLayout to have found a pivot table, so later steps never read
        // chart.Style.pivotTable while it is null.
        Aspose.Cells.Charts.PivotOptions pivotOptions = chart.GetTargetChart().PivotOptions;
        bool hasPivotLayout = false;
        if (chart.GetTargetChart().cbvz() && pivotOptions != null && pivotOptions.DropZonesVisible) {
            chart.Style = new PivotTableLayout(chart);
            if (chart.Style.pivotTable != null) {
                hasPivotLayout = true;
            }
        }
        // dataZoneHeight stays 0 unless a data band is reserved. It is also added to the title's Y
        // so the title sits below the band.
        int dataZoneHeight = 0;
        if (hasPivotLayout && pivotOptions.DropZoneData) {
            // Only the first data field with a non-empty DisplayName reserves the band, because of
            // the break. The band is layoutSize.Height + 2 tall at the top of plotArea, and
            // plotArea moves down by that amount. Example: layoutSize.Height 16 gives an 18 px
            // band, plotArea.Y + 18 and Height - 18.
            foreach (Aspose.Cells.Pivot.PivotField dataField in chart.Style.pivotTable.DataFields) {
                if (!string.IsNullOrEmpty(dataField.DisplayName)) {
                    dataZoneHeight = chart.Style.layoutSize.Height + 2;
                    chart.Style.abgg = new Rectangle(plotArea.X, plotArea.Y, plotArea.Width, dataZoneHeight);
                    plotArea.Y += dataZoneHeight;
                    plotArea.Height -= dataZoneHeight;
                    chart.Style.abgh = dataZoneHeight;
                    break;
                }
            }
        }

        // The title may use 81% of the chart width, or 85% when its font is larger than 20, and at
        // most half the chart height. It is centred horizontally and placed 8 px below the bounds
        // top plus the data band. Example: chart width 500 and title width 300 give X = 100.
        if (chart.GetTitleElement().oxb()) {
            float widthRatio = 0.81f;
            if (chart.GetTitleElement().ajlp().Font().Size > 20f) {
                widthRatio = 0.85f;
            }
            Size titleSize = chart.GetTitleElement().ajlp(new SizeF(chart.Width * widthRatio, chart.Height * 0.5f));
            chart.GetTitleElement().ajlp().aodv.X = (chart.Width - titleSize.Width) / 2;
            chart.GetTitleElement().ajlp().aodv.Y = chart.GetBounds2().Y + 8 + dataZoneHeight;
            chart.GetTitleElement().ajlp().aodv.Size = titleSize;
            // The title takes space from the plot only when GetLegend().oxd() is false. plotArea
            // loses the title height plus 8 and the clip bounds lose it plus 10. Example: a 20 px
            // title moves plotArea.Y by 28 and ClipBounds.Y by 30.
            if (!chart.GetLegend().oxd()) {
                plotArea.Y += titleSize.Height + 8;
                plotArea.Height -= titleSize.Height + 8;
                chart.ClipBounds.Y += titleSize.Height + 10;
                chart.ClipBounds.Height -= titleSize.Height + 10;
            }
        }

        // Only the first row field with a non-empty name is used, and every exit from the loop
        // breaks, so at most one category band is made. Radial kinds reserve nothing.
        if (hasPivotLayout && pivotOptions.DropZoneCategories) {
            foreach (Aspose.Cells.Pivot.PivotField rowField in chart.Style.pivotTable.RowFields) {
                string fieldName = PivotTableLayout.GetFieldName(rowField);
                if (string.IsNullOrEmpty(fieldName)) {
                    continue;
                }
                int padding = 4;
                int zoneHeight = chart.Style.layoutSize.Height + padding;
                if (PivotTableLayout.IsRadialChartKind(chart.GetChartKind())) {
                    break;
                }
                // Compact kinds put the field name at the left edge of plotArea, centred
                // vertically around GetOffsetX() + Height/2. plotArea narrows by the measured name
                // width, and its height is unchanged.
                if (IsCompactKind(chart.GetChartKind())) {
                    Size nameSize = TextLayout.MeasureString(context, fieldName, chart.Style.abge);
                    chart.Style.abgl = new Rectangle(plotArea.X, chart.GetOffsetX() + chart.Height / 2 - nameSize.Height / 2, nameSize.Width, nameSize.Height);
                    plotArea.X += nameSize.Width;
                    plotArea.Width -= nameSize.Width;
                    break;
                }
                // Other kinds get a band of layoutSize.Height + 4 at the bottom. The band starts 4
                // px below the new plot bottom. Example: zoneHeight 20 with plotArea.Bottom 300
                // shrinks the plot to end at 280 and places the band at Y 284. rowFieldsOffset
                // keeps the height.
                chart.Style.abgl = new Rectangle(plotArea.X, plotArea.Bottom - zoneHeight + padding, plotArea.Width, zoneHeight);
                plotArea.Height -= zoneHeight;
                chart.Style.rowFieldsOffset = zoneHeight;
                break;
            }
        }

        if (chart.HasTitleFlag()) {
            // Single-series legend path: this applies when there is no secondary series and the
            // first primary is Kind44 or Kind35, or legendFlag is set. For Kind35/Kind36 (by
            // GetChartType) the loop scans from index 1 and keeps a later series whenever its aqfl
            // count is larger than the current pick's GetSeriesCollection count.
            if (secondarySeries.Count == 0 && (firstPrimary.aqgw() == ChartType2.Kind44 || firstPrimary.aqgw() == ChartType2.Kind35 || legendFlag)) {
                ChartSeriesNode legendSeries = firstPrimary;
                if (firstPrimary.GetChartType() == ChartType2.Kind35 || firstPrimary.GetChartType() == ChartType2.Kind36) {
                    for (int index = 1; index < chart.GetCanvas().Count; index++) {
                        if (chart.GetCanvas()[index].aqfl() != null && legendSeries.GetSeriesCollection() != null && chart.GetCanvas()[index].aqfl().Count > legendSeries.GetSeriesCollection().Count) {
                            legendSeries = chart.GetCanvas().GetConditionAt(index);
                        }
                    }
                }
                // When this awmd overload returns true, the general legend layout runs (awmh plus
                // the plain awnw). Otherwise the legend is laid out for legendSeries alone. Both
                // awnw overloads shrink plotArea through ref.
                if (awmd(firstPrimary, legendSeries, primarySeries, chart)) {
                    awmh(chart, primaryCollapsible, secondaryCollapsible);
                    LegendLayout.awnw(context, chart.GetOverlay(), ref plotArea);
                } else {
                    awmd(chart, legendSeries);
                    LegendLayout.awnw(context, chart.GetOverlay(), legendSeries, ref plotArea);
                }
            } else {
                awmh(chart, primaryCollapsible, secondaryCollapsible);
                LegendLayout.awnw(context, chart.GetOverlay(), ref plotArea);
            }
        }

        // outerArea keeps the rectangle after the title, zone and legend cuts but before axis
        // titles. The overhang steps near the end treat it as the limit that labels may reach. The
        // manual-layout branch below replaces it.
        Rectangle outerArea = plotArea;

        // Axis titles are measured against a box of 20% of the chart in one dimension and 80% in
        // the other. The orientation flag decides which dimension is narrow, and
        // PlaceLabelAndShrinkArea then reserves the measured size from plotArea. The order is
        // primary, value, title, secondary, and each reservation sees the area left by the ones
        // before it.
        if (chart.GetPrimaryAxis().GetLabelFormat().oxb()) {
            ApplyLabelRotation(chart.GetPrimaryAxis(), primaryCollapsible);
            SizeF available = primaryCollapsible
                ? new SizeF(chart.Width * 0.2f, chart.Height * 0.8f)
                : new SizeF(chart.Width * 0.8f, chart.Height * 0.2f);
            Size labelSize = chart.GetPrimaryAxis().GetLabelFormat().ajlp(available);
            // The primary axis loses bshm exactly when (title axis bskn == Kind1) differs from the
            // title axis bskq. When the two agree, bshm is left unchanged.
            if (chart.GetTitleAxis().bskn() == AxisKind3.Kind1 && !chart.GetTitleAxis().bskq()) {
                chart.GetPrimaryAxis().bshm = false;
            } else if (chart.GetTitleAxis().bskn() != AxisKind3.Kind1 && chart.GetTitleAxis().bskq()) {
                chart.GetPrimaryAxis().bshm = false;
            }
            PlaceLabelAndShrinkArea(chart.GetPrimaryAxis(), ref plotArea, primaryCollapsible, labelSize);
        }
        if (chart.GetValueAxis().GetLabelFormat().oxb() && secondarySeries.Count > 0) {
            ApplyLabelRotation(chart.GetValueAxis(), secondaryCollapsible);
            // The value-axis box uses primaryCollapsible to pick its shape, in the opposite
            // arrangement to the primary-axis box.
            SizeF available = primaryCollapsible
                ? new SizeF(chart.Width * 0.8f, chart.Height * 0.2f)
                : new SizeF(chart.Width * 0.2f, chart.Height * 0.8f);
            Size labelSize = chart.GetValueAxis().GetLabelFormat().ajlp(available);
            // The value axis gets the negation of the title axis's bshm when both groups share
            // orientation, and otherwise the negation of the primary axis's bshm.
            if (primaryCollapsible == secondaryCollapsible) {
                chart.GetValueAxis().bshm = !chart.GetTitleAxis().bshm;
            } else {
                chart.GetValueAxis().bshm = !chart.GetPrimaryAxis().bshm;
            }
            PlaceLabelAndShrinkArea(chart.GetValueAxis(), ref plotArea, secondaryCollapsible, labelSize);
        }
        if (chart.GetTitleAxis().GetLabelFormat().oxb()) {
            ApplyLabelRotation(chart.GetTitleAxis(), primaryCollapsible);
            SizeF available;
            if (primaryCollapsible) {
                available = new SizeF(chart.Width * 0.8f, chart.Height * 0.2f);
            } else {
                available = new SizeF(chart.Width * 0.2f, chart.Height * 0.8f);
                // For a non-collapsible title axis whose label rotation magnitude (owr) is exactly
                // 90, the width allowance grows by half. Example: a 500 px chart gives 100 px,
                // which becomes 150.
                if (System.Math.Abs(chart.GetTitleAxis().GetLabelFormat().owr()) == 90) {
                    available.Width *= 1.5f;
                }
            }
            Size labelSize = chart.GetTitleAxis().GetLabelFormat().ajlp(available);
            // Mirrors the primary-axis rule: the title axis loses bshm when (primary axis bskn ==
            // Kind1) differs from the primary axis bskq.
            if (chart.GetPrimaryAxis().bskn() == AxisKind3.Kind1 && !chart.GetPrimaryAxis().bskq()) {
                chart.GetTitleAxis().bshm = false;
            } else if (chart.GetPrimaryAxis().bskn() != AxisKind3.Kind1 && chart.GetPrimaryAxis().bskq()) {
                chart.GetTitleAxis().bshm = false;
            }
            PlaceLabelAndShrinkArea(chart.GetTitleAxis(), ref plotArea, primaryCollapsible, labelSize);
        }
        if (chart.GetSecondaryAxis().GetLabelFormat().oxb() && secondarySeries.Count > 0) {
            ApplyLabelRotation(chart.GetSecondaryAxis(), secondaryCollapsible);
            SizeF available = primaryCollapsible
                ? new SizeF(chart.Width * 0.2f, chart.Height * 0.8f)
                : new SizeF(chart.Width * 0.8f, chart.Height * 0.2f);
            Size labelSize = chart.GetSecondaryAxis().GetLabelFormat().ajlp(available);
            // The secondary axis takes the negation of the primary axis's bshm for matching
            // orientations, and otherwise the negation of the title axis's bshm.
            if (primaryCollapsible == secondaryCollapsible) {
                chart.GetSecondaryAxis().bshm = !chart.GetPrimaryAxis().bshm;
            } else {
                chart.GetSecondaryAxis().bshm = !chart.GetTitleAxis().bshm;
            }
            PlaceLabelAndShrinkArea(chart.GetSecondaryAxis(), ref plotArea, secondaryCollapsible, labelSize);
        }
        // The overlay receives plotArea after all axis-title cuts. primaryArea and secondaryArea
        // start as copies of it, and fullArea is the chart's effective size anchored at the
        // origin.
        LegendLayout.awnw(chart.GetOverlay(), plotArea);
        Rectangle primaryArea = plotArea;
        Rectangle secondaryArea = plotArea;
        Rectangle fullArea = new Rectangle(0, 0, chart.EffectiveWidth, chart.EffectiveHeight);

        // Manual layout of the secondary plot element (aofb false). A negative aoex().Y is folded
        // into aoev through aebv and then reset with aoeo(0); X is handled the same way with
        // aebt/aoem. The position is then pulled back so that position plus size does not exceed
        // 1. Example: aoeu 0.3 with aoes 0.8 gives 1.1, so aoeu becomes 0.2.
        if (!chart.GetSecondaryPlotArea().aofb()) {
            if (chart.GetSecondaryPlotArea().aoex().Y < 0f) {
                ChartLabelElement plotElement = chart.GetSecondaryPlotArea();
                plotElement.aebv(plotElement.aoev() + chart.GetSecondaryPlotArea().aoex().Y);
                chart.GetSecondaryPlotArea().aoeo(0d);
            }
            if (chart.GetSecondaryPlotArea().aoex().X < 0f) {
                ChartLabelElement plotElement = chart.GetSecondaryPlotArea();
                plotElement.aebt(plotElement.aoeu() + chart.GetSecondaryPlotArea().aoex().X);
                chart.GetSecondaryPlotArea().aoem(0d);
            }
            if (chart.GetSecondaryPlotArea().aoeu() + chart.GetSecondaryPlotArea().aoes() > 1d) {
                chart.GetSecondaryPlotArea().aebt(1d - chart.GetSecondaryPlotArea().aoes());
            }
            if (chart.GetSecondaryPlotArea().aoev() + chart.GetSecondaryPlotArea().aoet() > 1d) {
                chart.GetSecondaryPlotArea().aebv(1d - chart.GetSecondaryPlotArea().aoet());
            }
            // plotArea is replaced by the element's pixel rectangle and trimmed so it ends within
            // chart.Width and chart.Height. outerArea follows it, so later overhang is measured
            // against this rectangle.
            plotArea.X = chart.GetSecondaryPlotArea().aofj();
            plotArea.Y = chart.GetSecondaryPlotArea().aofk();
            plotArea.Width = chart.GetSecondaryPlotArea().aofh();
            plotArea.Height = chart.GetSecondaryPlotArea().aofi();
            if (plotArea.Right > chart.Width) {
                plotArea.Width = chart.Width - plotArea.X;
            }
            if (plotArea.Bottom > chart.Height) {
                plotArea.Height = chart.Height - plotArea.Y;
            }
            outerArea = DrawingUtils.CloneRectangle(plotArea);
        }
        // The rectangle is recorded on the chart and on the secondary plot element before any tick
        // work, so helpers called below can read it.
        chart.SetRelativeBounds(plotArea.X, plotArea.Y, plotArea.Width, plotArea.Height);
        chart.GetSecondaryPlotArea().aodv = new Rectangle(plotArea.X, plotArea.Y, plotArea.Width, plotArea.Height);

        // initialSize is frozen here; every later grid-format measurement (azyo) uses it, so those
        // sizes do not change as plotArea keeps shrinking.
        Rectangle initialPlotArea = plotArea;
        SizeF initialSize = new SizeF(initialPlotArea.Width, initialPlotArea.Height);

        // For a Kind14 first primary with the title flag and fill boso() equal to 0, both group
        // areas lose 14 px of height. Otherwise they take plotArea's current size but keep the
        // position copied earlier, which can differ after the manual-layout branch.
        if (firstPrimary.aqgw() == ChartType2.Kind14) {
            if (chart.HasTitleFlag() && (int)chart.GetFill().boso() == 0) {
                primaryArea.Height -= 14;
                secondaryArea.Height = primaryArea.Height;
            }
        } else {
            primaryArea.Size = plotArea.Size;
            secondaryArea.Size = plotArea.Size;
        }

        bool axesHidden = false;
        // useDateLayout reserves a 14 px strip under the plot for the label collection in the
        // branches below. It also changes the clip height near the end.
        bool useDateLayout = CanUseDateScale(chart.GetPrimaryAxis()) || IsCompactKind(chart.GetChartKind());
        int legendHeight = 0;
        // Label-collection step, run only for a non-empty plot with IsLegendVisible. When neither
        // group is collapsible and the date layout is off, both category axes get bshn 0, the
        // title and subtitle tick marks are set to None, and axesHidden later skips the primary
        // and secondary category-label shifts.
        if (!DrawingUtils.IsEmptyRectangle(plotArea) && chart.IsLegendVisible()) {
            awmk(chart);
            if (!primaryCollapsible && !secondaryCollapsible && !useDateLayout) {
                chart.GetPrimaryAxis().bshn = 0;
                chart.GetTitle().bsjs(TickMarkType2.None);
                chart.GetTitle().bskc(TickMarkType2.None);
                chart.GetSecondaryAxis().bshn = 0;
                chart.GetSubtitle().bsjs(TickMarkType2.None);
                chart.GetSubtitle().bskc(TickMarkType2.None);
                axesHidden = true;
            }
            // The collection's size is measured first, then an extra height relative to plotArea.
            // legendHeight is their sum and drives every cut that follows.
            Size legendSize = TitleMeasurer.aspg(context, chart.GetLabelCollection());
            chart.GetLabelCollection().ytp(legendSize);
            int legendExtra = TitleMeasurer.aspg(context, chart.GetLabelCollection(), plotArea);
            chart.GetLabelCollection().ytp(legendExtra);
            legendHeight = legendSize.Height + legendExtra;
            // Auto plot area: plotArea moves right by the collection width and loses legendHeight
            // - 2 in height, but the height does not drop below 20. Example: height 100 with
            // legendHeight 90 gives 88 < 80 false, so the height becomes 20. With legendHeight 50
            // it becomes 52.
            if (chart.GetSecondaryPlotArea().aofb()) {
                plotArea.X += legendSize.Width;
                plotArea.Width -= legendSize.Width;
                if (legendHeight - 2 < plotArea.Height - 20) {
                    plotArea.Height -= legendHeight - 2;
                } else {
                    plotArea.Height = 20;
                }
                if (useDateLayout) {
                    chart.GetLabelCollection().ytg.X = plotArea.X;
                    chart.GetLabelCollection().ytg.Y = plotArea.Bottom;
                    chart.GetLabelCollection().ytg.Width = plotArea.Width;
                    plotArea.Height -= 14;
                }
            } else if (chart.IsAutoSizedFlag()) {
                chart.RowIndex -= legendSize.Width;
                chart.RowSpan += legendSize.Width;
                chart.ColumnSpan += legendHeight - 2;
                if (useDateLayout) {
                    // The date layout caps the plot bottom at Height - 10 - legendHeight - 14.
                    // Example: Height 300 and legendHeight 40 give 236; a bottom of 250 cuts 14
                    // from the plot height and ColumnSpan and sets bugm. The collection sits 14 px
                    // below the plot.
                    int bottomLimit = chart.Height - 10 - legendHeight - 14;
                    if (bottomLimit < plotArea.Bottom) {
                        int overflow = plotArea.Bottom - bottomLimit;
                        plotArea.Height -= overflow;
                        chart.ColumnSpan -= overflow;
                        chart.bugm = true;
                    }
                    chart.GetLabelCollection().ytg.Y = plotArea.Bottom + 14;
                } else if (chart.GetTitleAxis().GetLabelFormat().oxb() && legendSize.Width >= plotArea.X) {
                    plotArea.X += chart.GetTitleAxis().GetLabelFormat().ajlp().aodv.Size.Width - 4;
                }
            } else {
                // Remaining case: the same shift and height cut as the auto-plot branch, but
                // without the 20 px floor.
                plotArea.X += legendSize.Width;
                plotArea.Width -= legendSize.Width;
                plotArea.Height -= legendHeight - 2;
                if (useDateLayout) {
                    chart.GetLabelCollection().ytg.X = plotArea.X;
                    chart.GetLabelCollection().ytg.Y = plotArea.Bottom;
                    chart.GetLabelCollection().ytg.Width = plotArea.Width;
                    plotArea.Height -= 14;
                }
            }
        }
        // When primaryArea is more than 10 px taller than plotArea, it shrinks by the excess
        // beyond 10, capped at 15, 18 (height > 50) or 25 (height > 75). Example: 100 against 60
        // gives an excess of 30, capped at 25, so the height becomes 75.
        if (primaryArea.Height - 10 > plotArea.Height) {
            int excess = primaryArea.Height - plotArea.Height - 10;
            int maxShrink = 15;
            if (primaryArea.Height > 75) {
                maxShrink = 25;
            } else if (primaryArea.Height > 50) {
                maxShrink = 18;
            }
            primaryArea.Height -= System.Math.Min(excess, maxShrink);
        }

        // The auto flags are captured before any tick building, because the retry steps below
        // restore them with bska, bskb, bsjy and bsjz after clearing a tick list.
        bool primaryAutoMajor = chart.GetPrimaryAxis().bslh();
        bool primaryAutoMinor = chart.GetPrimaryAxis().bsli();
        bool primaryAutoMax = chart.GetPrimaryAxis().bslf();
        bool primaryAutoMin = chart.GetPrimaryAxis().bslg();
        // One range covers both groups when AreCompatibleSeries agrees. It also does when the
        // primary axis has bshz, the value axis lacks bskr, a secondary group exists and the first
        // primary is Kind12.
        bool useCombinedRange = AreCompatibleSeries(chart, primarySeries.GetInnerList(), secondarySeries.GetInnerList());
        useCombinedRange = useCombinedRange || chart.GetPrimaryAxis().bshz && !chart.GetValueAxis().bskr() && secondarySeries.Count > 0 && firstPrimary.GetChartType() == ChartType2.Kind12;
        double adjustMin = 0d;
        double adjustMax = 0d;
        // The out overload of atay reports whether an adjustment range exists for the chosen
        // series. When it does, primary labels are built early, and the adjustment is later folded
        // into the computed min and max through the ref overload.
        bool hasAdjustment = ElementPainter.atay(useCombinedRange ? allSeries : primarySeries, out adjustMin, out adjustMax);
        if (hasAdjustment) {
            FormatConditionList labelSeries = chart.GetPrimaryAxis().bsib ? allSeries : primarySeries;
            BuildAxisLabels(context, chart.GetPrimaryAxis(), chart.GetPrimaryAxis().bshk, plotArea, firstPrimary.aqgw(), labelSeries, primaryCollapsible);
            if (primaryAutoMax || primaryAutoMin) {
                awmd(chart.GetPrimaryAxis(), labelSeries, primaryAutoMax, primaryAutoMin);
            }
            ElementPainter.atay(chart, useCombinedRange ? allSeries : primarySeries);
        }

        int primaryPointCount = GetMaxPointCount(primarySeries.GetInnerList());
        int secondaryPointCount = GetMaxPointCount(secondarySeries.GetInnerList());
        bool rangeFlag;
        double minValue;
        double maxValue;
        // Combined mode: one range comes from both groups against the axis returned by
        // GetPrimaryAxis(chart). ScaleX/ScaleY keep min/max, ExtraLabel keeps that axis, and
        // IsDirty marks the mode. IsDirty is read again when ticks are drawn and when the
        // secondary value axis decides whether to compute its own range.
        if (useCombinedRange) {
            ChartAxisScale rangeAxis = GetPrimaryAxis(chart);
            rangeFlag = ComputeCombinedRange(primarySeries.GetInnerList(), secondarySeries.GetInnerList(), out minValue, out maxValue, rangeAxis);
            if (hasAdjustment) {
                ElementPainter.atay(chart.GetCanvas(), adjustMin, adjustMax, ref minValue, ref maxValue);
            }
            chart.ScaleX = minValue;
            chart.ScaleY = maxValue;
            chart.IsDirty = true;
            chart.ExtraLabel = rangeAxis;
        } else {
            // Separate mode: the range comes from the primary group on the title axis.
            rangeFlag = ComputeAxisRange(primarySeries.GetInnerList(), out minValue, out maxValue, chart.GetTitleAxis());
            if (hasAdjustment) {
                ElementPainter.atay(primarySeries, adjustMin, adjustMax, ref minValue, ref maxValue);
            }
            // With primaryCollapsible and the secondary axis bsic, the secondary group's stacked
            // range widens the primary one. Example: primary [0,50] with stacked [-10,40] gives
            // [-10,50]. rangeFlag stays true only if both flags are true. Unless the secondary
            // axis reports bskr, bsid is set, which later makes the secondary axis copy the title
            // axis's ticks.
            if (primaryCollapsible && chart.GetSecondaryAxis().bsic) {
                double stackedMin;
                double stackedMax;
                bool stackedFlag = ComputeStackedRange(secondarySeries.GetInnerList(), out stackedMin, out stackedMax, chart.GetSecondaryAxis());
                if (stackedMin < minValue) {
                    minValue = stackedMin;
                }
                if (stackedMax > maxValue) {
                    maxValue = stackedMax;
                }
                if (rangeFlag && !stackedFlag) {
                    rangeFlag = false;
                }
                if (!chart.GetSecondaryAxis().bskr()) {
                    chart.GetSecondaryAxis().bsid = true;
                }
            }
        }
        // These copies of the range are what ApplyAxisScaling receives near the end.
        double originalMax = maxValue;
        double originalMin = minValue;
        bool valueAutoMajor = chart.GetTitleAxis().bslh();
        bool valueAutoMinor = chart.GetTitleAxis().bsli();
        bool valueAutoMax = chart.GetTitleAxis().bslf();
        bool valueAutoMin = chart.GetTitleAxis().bslg();
        // Combined mode draws ticks only for the axis that ExtraLabel refers to, compared by
        // reference: the title axis with the primary group, otherwise the value axis with the
        // secondary group, each over its own group area.
        if (chart.IsDirty) {
            if ((object)chart.ExtraLabel == (object)chart.GetTitleAxis()) {
                DrawSeries(context, chart.GetTitleAxis(), maxValue, minValue, rangeFlag, chart.GetTitleAxis().bshk, primarySeries, primaryArea, primaryCollapsible);
            } else {
                DrawSeries(context, chart.GetValueAxis(), maxValue, minValue, rangeFlag, chart.GetValueAxis().bshk, secondarySeries, secondaryArea, secondaryCollapsible);
            }
            // When both first series report aqhi, each value axis gets its own range and ticks
            // over the full plotArea. Each pass receives the flag computed for its own series.
            if (firstPrimary.aqhi() && firstSecondary.aqhi()) {
                double seriesMin;
                double seriesMax;
                bool primaryFlag = ComputeAxisRange(primarySeries.GetInnerList(), out seriesMin, out seriesMax, chart.GetTitleAxis());
                DrawSeries(context, chart.GetTitleAxis(), seriesMax, seriesMin, primaryFlag, chart.GetTitleAxis().bshk, primarySeries, plotArea, primaryCollapsible);
                rangeFlag = ComputeAxisRange(secondarySeries.GetInnerList(), out seriesMin, out seriesMax, chart.GetValueAxis());
                DrawSeries(context, chart.GetValueAxis(), seriesMax, seriesMin, rangeFlag, chart.GetValueAxis().bshk, secondarySeries, plotArea, secondaryCollapsible);
                SaveAxisState(chart.GetTitleAxis());
                SaveAxisState(chart.GetValueAxis());
            }
            // CopyAxisSettings copies from the ExtraLabel axis to the axis returned by the static
            // GetSecondaryAxis(chart). Auto max/min fixes then run on the title axis over all
            // series.
            CopyAxisSettings(GetSecondaryAxis(chart), (ChartAxisScale)chart.ExtraLabel);
            if (valueAutoMax || valueAutoMin) {
                awmd(chart.GetTitleAxis(), allSeries, valueAutoMax, valueAutoMin);
            }
        } else {
            // Separate mode: title-axis ticks come from the primary range over primaryArea, and
            // auto max/min fixes use only primary series.
            DrawSeries(context, chart.GetTitleAxis(), maxValue, minValue, rangeFlag, chart.GetTitleAxis().bshk, primarySeries, primaryArea, primaryCollapsible);
            if (valueAutoMax || valueAutoMin) {
                awmd(chart.GetTitleAxis(), primarySeries, valueAutoMax, valueAutoMin);
            }
        }
        {
            // Primary-axis labels are built again now that value ticks exist. With shared axes
            // (bsib) they use all series.
            FormatConditionList labelSeries = chart.GetPrimaryAxis().bsib ? allSeries : primarySeries;
            BuildAxisLabels(context, chart.GetPrimaryAxis(), chart.GetPrimaryAxis().bshk, plotArea, firstPrimary.aqgw(), labelSeries, primaryCollapsible);
            if (primaryAutoMax || primaryAutoMin) {
                awmd(chart.GetPrimaryAxis(), labelSeries, primaryAutoMax, primaryAutoMin);
            }
        }
        // Pair kinds run LayoutAxisTicks twice: here with true before the plot shrinks for labels,
        // and again with false once the plot is final.
        if (IsPairKind(chart.GetChartKind())) {
            ChartRenderHelper.LayoutAxisTicks(true, context, allSeries, plotArea, allSeries.GetMaxFormulaCount(), primaryAutoMajor, primaryAutoMinor, primaryAutoMax, primaryAutoMin, valueAutoMajor, valueAutoMinor, valueAutoMax, valueAutoMin);
        }

        // Title-axis labels are measured and plotArea is shifted for them. Kind57 and Kind59 first
        // primaries and an empty plot skip this; the later overhang, retry and endpoint steps
        // exclude the same two kinds.
        if (!DrawingUtils.IsEmptyRectangle(plotArea) && firstPrimary.aqgw() != ChartType2.Kind57 && firstPrimary.aqgw() != ChartType2.Kind59) {
            ResolveLabelFitMode(chart.GetTitleAxis(), chart.GetPrimaryAxis(), primarySeries, chart);
            Size titleLabelSize = AxisPainter.bjtj(context, chart.GetTitleAxis(), firstPrimary, primaryCollapsible);
            ApplyTitleRotation(chart.GetTitleAxis(), primaryCollapsible);
            Size titleGridSize = chart.GetTitleAxis().GetGridFormat().azyo(initialSize);
            ShiftPlotAreaForLabels(chart, context, chart.GetTitleAxis(), titleLabelSize, titleGridSize, ref plotArea, primaryCollapsible);
        }

        if (chart.GetChartKind() == ChartType2.Kind78) {
            chart.GetCaption().bsjw(chart.GetCaption().bsla());
        }

        bool secondaryHandled = false;

        // shiftForLabels decides whether ApplyLabelOffsets may move plotArea for the primary axis
        // labels.
        bool shiftForLabels = awmd(firstPrimary.aqgw(), chart);
        // Primary category-axis step. When secondary series exist, the secondary value axis is
        // handled here first, and secondaryHandled makes the later secondary block skip its own
        // copy of this work.
        if (!DrawingUtils.IsEmptyRectangle(plotArea) && !axesHidden && chart.GetPrimaryAxis().bskr() && firstPrimary.aqgw() != ChartType2.Kind57 && firstPrimary.aqgw() != ChartType2.Kind59) {
            ResolveLabelFitMode(chart.GetPrimaryAxis(), chart.GetTitleAxis(), primarySeries, chart);
            ChartSeriesNode firstVisible = FindFirstVisibleItem(primarySeries);
            if (secondarySeries.Count > 0) {
                secondaryHandled = true;
                adjustMin = 0d;
                adjustMax = 0d;
                hasAdjustment = ElementPainter.atay(useCombinedRange ? allSeries : secondarySeries, out adjustMin, out adjustMax);
                // The secondary axis builds its own labels from the adjustment only when the axes
                // are not shared and bsid is not set.
                if (hasAdjustment && !chart.GetPrimaryAxis().bsib && !chart.GetSecondaryAxis().bsid) {
                    BuildAxisLabels(context, chart.GetSecondaryAxis(), chart.GetSecondaryAxis().bshk, plotArea, firstSecondary.aqgw(), secondarySeries, secondaryCollapsible);
                    if (primaryAutoMax || primaryAutoMin) {
                        awmd(chart.GetPrimaryAxis(), primarySeries, primaryAutoMax, primaryAutoMin);
                    }
                    ElementPainter.atay(chart, secondarySeries);
                }
                bool secondaryAutoMax = chart.GetValueAxis().bslf();
                bool secondaryAutoMin = chart.GetValueAxis().bslg();
                // Only in separate mode does the value axis get its own range and ticks, here over
                // secondaryArea.
                if (!chart.IsDirty) {
                    double secondaryMin;
                    double secondaryMax;
                    bool secondaryFlag = ComputeAxisRange(secondarySeries.GetInnerList(), out secondaryMin, out secondaryMax, chart.GetValueAxis());
                    if (hasAdjustment) {
                        ElementPainter.atay(secondarySeries, adjustMin, adjustMax, ref secondaryMin, ref secondaryMax);
                    }
                    DrawSeries(context, chart.GetValueAxis(), secondaryMax, secondaryMin, secondaryFlag, chart.GetValueAxis().bshk, secondarySeries, secondaryArea, secondaryCollapsible);
                }
                if (secondaryAutoMax || secondaryAutoMin) {
                    awmd(chart.GetValueAxis(), secondarySeries, secondaryAutoMax, secondaryAutoMin);
                }
                if (!DrawingUtils.IsEmptyRectangle(plotArea) && chart.GetValueAxis().bskr() && firstSecondary.aqgw() != ChartType2.Kind57 && firstSecondary.aqgw() != ChartType2.Kind59) {
                    ResolveLabelFitMode(chart.GetValueAxis(), chart.GetSecondaryAxis(), secondarySeries, chart);
                    Size valueLabelSize = AxisPainter.bjtj(context, chart.GetValueAxis(), firstSecondary, secondaryCollapsible);
                    ApplyTitleRotation(chart.GetValueAxis(), secondaryCollapsible);
                    Size valueGridSize = chart.GetValueAxis().GetGridFormat().azyo(initialSize);
                    // The value axis's bshn is reset to 0 when it matches the axis of the same
                    // orientation (the title axis when orientations agree, otherwise the primary
                    // axis). Value 3 is exempt in both cases, and 1 and 2 are also exempt in the
                    // first case. Example: both at 4 gives 0.
                    if (primaryCollapsible == secondaryCollapsible) {
                        if (chart.GetValueAxis().bshn != 3 && chart.GetValueAxis().bshn != 1 && chart.GetValueAxis().bshn != 2 && chart.GetValueAxis().bshn == chart.GetTitleAxis().bshn) {
                            chart.GetValueAxis().bshn = 0;
                        }
                    } else if (chart.GetValueAxis().bshn != 3 && chart.GetValueAxis().bshn == chart.GetPrimaryAxis().bshn) {
                        chart.GetValueAxis().bshn = 0;
                    }
                    ShiftPlotAreaForLabels(chart, context, chart.GetValueAxis(), valueLabelSize, valueGridSize, ref plotArea, secondaryCollapsible);
                }
            }
            Size primaryLabelSize = AxisPainter.MeasureAxis(context, chart.GetPrimaryAxis(), plotArea, fullArea, primaryPointCount, primaryCollapsible, firstVisible);
            // The label offset is byia rounded half up, floored at 0, and then multiplied by one
            // more than the number of grouped items. Example: byia 4.6 gives 5, and two groups
            // give 15. Kind60/Kind12 add the grid height.
            int labelOffset = (int)(chart.GetPrimaryAxis().GetTextFormat().byia() + 0.5);
            if (labelOffset < 0) {
                labelOffset = 0;
            }
            if (chart.GetCanvas().GetGroupedItems() != null) {
                labelOffset += labelOffset * chart.GetCanvas().GetGroupedItems().Length;
            }
            if (firstPrimary.aqgw() == ChartType2.Kind60 || firstPrimary.aqgw() == ChartType2.Kind12) {
                ApplyTitleRotation(chart.GetPrimaryAxis(), primaryCollapsible);
                Size gridSize = chart.GetPrimaryAxis().GetGridFormat().azyo(initialSize);
                labelOffset += gridSize.Height;
            }
            // Inflate moves each side of primaryArea by the change in plotArea size, so its width
            // changes by twice the shrink. The Max calls then keep it at least as large as
            // plotArea. Example: plotArea width 400 to 360 gives 320, which is raised to 360.
            Size sizeBefore = plotArea.Size;
            if (shiftForLabels) {
                ApplyLabelOffsets(chart, context, chart.GetPrimaryAxis(), primaryLabelSize, labelOffset, ref plotArea, primaryCollapsible, useDateLayout);
                primaryArea.Inflate(plotArea.Width - sizeBefore.Width, plotArea.Height - sizeBefore.Height);
                primaryArea.Height = System.Math.Max(primaryArea.Height, plotArea.Height);
                primaryArea.Width = System.Math.Max(primaryArea.Width, plotArea.Width);
            }
            // Retry for the title axis: under auto plot layout, when auto major is on, there are
            // more than 3 ticks and the labels are longer than the available length (width if
            // collapsible, else height, and non-zero), the tick list is cleared, the auto flags
            // are restored and DrawSeries runs again. A larger step (bskw) leads to a new
            // measurement.
            if (chart.GetSecondaryPlotArea().aofb() && chart.GetTitleAxis().bskr() && firstPrimary.aqgw() != ChartType2.Kind57 && firstPrimary.aqgw() != ChartType2.Kind59) {
                int labelLength = MeasureAxisLabelLength(context, chart.GetTitleAxis(), primaryCollapsible, firstPrimary, primaryArea);
                int available = primaryCollapsible ? primaryArea.Width : primaryArea.Height;
                if (valueAutoMajor && chart.GetTitleAxis().bshk.Count > 3 && labelLength > available && available != 0) {
                    double previousStep = chart.GetTitleAxis().bskw();
                    chart.GetTitleAxis().bshk.Clear();
                    chart.GetTitleAxis().bska(valueAutoMajor);
                    chart.GetTitleAxis().bskb(valueAutoMinor);
                    chart.GetTitleAxis().bsjy(valueAutoMax);
                    chart.GetTitleAxis().bsjz(valueAutoMin);
                    DrawSeries(context, chart.GetTitleAxis(), maxValue, minValue, rangeFlag, chart.GetTitleAxis().bshk, primarySeries, primaryArea, primaryCollapsible);
                    if (chart.GetTitleAxis().bskw() > previousStep) {
                        AxisPainter.bjtj(context, chart.GetTitleAxis(), firstPrimary, primaryCollapsible);
                    }
                }
            }
        }
        // Secondary-group step. Its first part repeats the value-axis range work from the primary
        // step, but only when that step did not run. Here the ticks use primaryArea.
        if (secondarySeries.Count > 0) {
            if (!secondaryHandled) {
                adjustMin = 0d;
                adjustMax = 0d;
                hasAdjustment = ElementPainter.atay(useCombinedRange ? allSeries : secondarySeries, out adjustMin, out adjustMax);
                if (hasAdjustment && !chart.GetPrimaryAxis().bsib && !chart.GetSecondaryAxis().bsid) {
                    BuildAxisLabels(context, chart.GetSecondaryAxis(), chart.GetSecondaryAxis().bshk, plotArea, firstSecondary.aqgw(), secondarySeries, secondaryCollapsible);
                    if (primaryAutoMax || primaryAutoMin) {
                        awmd(chart.GetPrimaryAxis(), primarySeries, primaryAutoMax, primaryAutoMin);
                    }
                    ElementPainter.atay(chart, secondarySeries);
                }
                bool secondaryAutoMax = chart.GetValueAxis().bslf();
                bool secondaryAutoMin = chart.GetValueAxis().bslg();
                if (!chart.IsDirty) {
                    double secondaryMin;
                    double secondaryMax;
                    bool secondaryFlag = ComputeAxisRange(secondarySeries.GetInnerList(), out secondaryMin, out secondaryMax, chart.GetValueAxis());
                    if (hasAdjustment) {
                        ElementPainter.atay(secondarySeries, adjustMin, adjustMax, ref secondaryMin, ref secondaryMax);
                    }
                    DrawSeries(context, chart.GetValueAxis(), secondaryMax, secondaryMin, secondaryFlag, chart.GetValueAxis().bshk, secondarySeries, primaryArea, secondaryCollapsible);
                }
                if (secondaryAutoMax || secondaryAutoMin) {
                    awmd(chart.GetValueAxis(), secondarySeries, secondaryAutoMax, secondaryAutoMin);
                }
            }
            bool categoryAutoMax = chart.GetSecondaryAxis().bslf();
            bool categoryAutoMin = chart.GetSecondaryAxis().bslg();
            // Shared axes, unless the target chart reports cbxj. The secondary axis takes bshk,
            // bskw, bsla, bsku and bsky from the title axis when the first secondary is Kind60 and
            // primaryCollapsible; otherwise it takes them from the primary axis.
            if (chart.GetPrimaryAxis().bsib && !chart.GetTargetChart().cbxj()) {
                if (firstSecondary.aqgw() == ChartType2.Kind60 && primaryCollapsible) {
                    chart.GetSecondaryAxis().bshk = chart.GetTitleAxis().bshk;
                    chart.GetSecondaryAxis().bsjv(chart.GetTitleAxis().bskw());
                    chart.GetSecondaryAxis().bsjz(chart.GetTitleAxis().bsla());
                    chart.GetSecondaryAxis().bsju(chart.GetTitleAxis().bsku());
                    chart.GetSecondaryAxis().bsjy(chart.GetTitleAxis().bsky());
                    chart.GetSecondaryAxis().bskc(false);
                    chart.GetSecondaryAxis().isSmoothed = true;
                    chart.GetSecondaryAxis().bsjs(chart.GetPrimaryAxis().bskl());
                } else {
                    chart.GetSecondaryAxis().bshk = chart.GetPrimaryAxis().bshk;
                    chart.GetSecondaryAxis().bsjv(chart.GetPrimaryAxis().bskw());
                    chart.GetSecondaryAxis().bsjz(chart.GetPrimaryAxis().bsla());
                    // With bsia Kind2, bshz set and a primary bsla of exactly 1, the secondary
                    // bsla becomes 0 instead.
                    if (chart.GetPrimaryAxis().bsia == AxisKind4.Kind2 && chart.GetPrimaryAxis().bshz && chart.GetPrimaryAxis().bsla() == 1d) {
                        chart.GetSecondaryAxis().bsjz(0d);
                    }
                    chart.GetSecondaryAxis().bsju(chart.GetPrimaryAxis().bsku());
                    chart.GetSecondaryAxis().bsjy(chart.GetPrimaryAxis().bsky());
                    chart.GetSecondaryAxis().bsjs(chart.GetPrimaryAxis().bskl());
                    // When the primary bskl is Kind2, bsjs is called again with bskk, and bskv and
                    // bskz are also copied.
                    if (chart.GetPrimaryAxis().bskl() == AxisKind.Kind2) {
                        chart.GetSecondaryAxis().bsjs(chart.GetPrimaryAxis().bskk());
                        chart.GetSecondaryAxis().bskc(chart.GetPrimaryAxis().bskv());
                        chart.GetSecondaryAxis().bsjt(chart.GetPrimaryAxis().bskz());
                    }
                }
            } else if (chart.GetSecondaryAxis().bsid) {
                chart.GetSecondaryAxis().bshk = chart.GetTitleAxis().bshk;
                chart.GetSecondaryAxis().bsjv(chart.GetTitleAxis().bskw());
                chart.GetSecondaryAxis().bsjz(chart.GetTitleAxis().bsla());
                chart.GetSecondaryAxis().bsju(chart.GetTitleAxis().bsku());
                chart.GetSecondaryAxis().bsjy(chart.GetTitleAxis().bsky());
            } else {
                BuildAxisLabels(context, chart.GetSecondaryAxis(), chart.GetSecondaryAxis().bshk, plotArea, firstSecondary.aqgw(), secondarySeries, secondaryCollapsible);
            }
            if (categoryAutoMax || categoryAutoMin) {
                awmd(chart.GetSecondaryAxis(), secondarySeries, categoryAutoMax, categoryAutoMin);
            }
            // The value-axis label shift runs here only if the primary step did not do it. bshn is
            // reset only when the compared axis also reports bskr.
            if (!secondaryHandled && !DrawingUtils.IsEmptyRectangle(plotArea) && chart.GetValueAxis().bskr() && firstSecondary.aqgw() != ChartType2.Kind57 && firstSecondary.aqgw() != ChartType2.Kind59) {
                ResolveLabelFitMode(chart.GetValueAxis(), chart.GetSecondaryAxis(), secondarySeries, chart);
                Size valueLabelSize = AxisPainter.bjtj(context, chart.GetValueAxis(), firstSecondary, secondaryCollapsible);
                ApplyTitleRotation(chart.GetValueAxis(), secondaryCollapsible);
                Size valueGridSize = chart.GetValueAxis().GetGridFormat().azyo(initialSize);
                if (primaryCollapsible == secondaryCollapsible) {
                    if (chart.GetValueAxis().bshn != 3 && chart.GetTitleAxis().bskr() && chart.GetValueAxis().bshn == chart.GetTitleAxis().bshn) {
                        chart.GetValueAxis().bshn = 0;
                    }
                } else if (chart.GetValueAxis().bshn != 3 && chart.GetPrimaryAxis().bskr() && chart.GetValueAxis().bshn == chart.GetPrimaryAxis().bshn) {
                    chart.GetValueAxis().bshn = 0;
                }
                ShiftPlotAreaForLabels(chart, context, chart.GetValueAxis(), valueLabelSize, valueGridSize, ref plotArea, secondaryCollapsible);
            }
            // Secondary category labels are handled like the primary ones. When orientations
            // differ and bshn matches a non-zero title-axis value, bidm is pointed at the title
            // axis instead of clearing bshn.
            if (!DrawingUtils.IsEmptyRectangle(plotArea) && !axesHidden && chart.GetSecondaryAxis().bskr() && firstSecondary.aqgw() != ChartType2.Kind57 && firstSecondary.aqgw() != ChartType2.Kind59) {
                ResolveLabelFitMode(chart.GetSecondaryAxis(), chart.GetValueAxis(), secondarySeries, chart);
                Size categoryLabelSize = AxisPainter.MeasureAxis(context, chart.GetSecondaryAxis(), plotArea, fullArea, secondaryPointCount, secondaryCollapsible, firstSecondary);
                int secondaryLabelOffset = (int)(chart.GetSecondaryAxis().GetTextFormat().byia() + 0.5);
                if (firstSecondary.aqgw() == ChartType2.Kind60 || firstSecondary.aqgw() == ChartType2.Kind12) {
                    ApplyTitleRotation(chart.GetPrimaryAxis(), secondaryCollapsible);
                    Size gridSize = chart.GetPrimaryAxis().GetGridFormat().azyo(initialSize);
                    secondaryLabelOffset += gridSize.Height;
                }
                if (primaryCollapsible == secondaryCollapsible) {
                    if (chart.GetSecondaryAxis().bshn != 3 && chart.GetSecondaryAxis().bshn == chart.GetPrimaryAxis().bshn) {
                        chart.GetSecondaryAxis().bshn = 0;
                    }
                } else if (chart.GetSecondaryAxis().bshn != 3 && chart.GetSecondaryAxis().bshn != 0 && chart.GetSecondaryAxis().bshn == chart.GetTitleAxis().bshn) {
                    chart.GetSecondaryAxis().bidm = chart.GetTitleAxis();
                }
                ApplyLabelOffsets(chart, context, chart.GetSecondaryAxis(), categoryLabelSize, secondaryLabelOffset, ref plotArea, secondaryCollapsible, useDateLayout);
            }
        } else if (chart.GetChartKind() == ChartType2.Kind75) {
            chart.GetValueAxis().bslf();
            chart.GetValueAxis().bslg();
            double valueMin = chart.GetValueAxis().bslg() ? 0d : chart.GetValueAxis().bsla();
            double valueMax = chart.GetValueAxis().bslf() ? 0d : chart.GetValueAxis().bskw();
            ComputeAxisLayout(context, chart.GetValueAxis(), valueMax, valueMin, false, chart.GetValueAxis().bshk, ChartType2.Kind75, plotArea, false, primarySeries);
            if (!secondaryHandled && !DrawingUtils.IsEmptyRectangle(plotArea) && chart.GetValueAxis().bskr()) {
                // bshn is forced to 2, so the reset below happens only when the compared axis also
                // has bshn 2 and reports bskr.
                chart.GetValueAxis().bshn = 2;
                Size valueLabelSize = AxisPainter.bjtj(context, chart.GetValueAxis(), firstPrimary, false);
                ApplyTitleRotation(chart.GetValueAxis(), false);
                Size valueGridSize = chart.GetValueAxis().GetGridFormat().azyo(initialSize);
                if (!primaryCollapsible) {
                    if (chart.GetValueAxis().bshn != 3 && chart.GetTitleAxis().bskr() && chart.GetValueAxis().bshn == chart.GetTitleAxis().bshn) {
                        chart.GetValueAxis().bshn = 0;
                    }
                } else if (chart.GetValueAxis().bshn != 3 && chart.GetPrimaryAxis().bskr() && chart.GetValueAxis().bshn == chart.GetPrimaryAxis().bshn) {
                    chart.GetValueAxis().bshn = 0;
                }
                ShiftPlotAreaForLabels(chart, context, chart.GetValueAxis(), valueLabelSize, valueGridSize, ref plotArea, false);
            }
        }

        // With auto plot layout or a chart that is not auto-sized, label overhang is absorbed by
        // shrinking plotArea inside outerArea. Otherwise the chart's Row/Column index and span
        // grow outward and the plot keeps its size.
        bool useLocalArea = chart.GetSecondaryPlotArea().aofb() || !chart.IsAutoSizedFlag();
        // bshs and bsht are the leading and trailing overhang filled in by ApplyLabelOffsets. For
        // a non-collapsible group the title axis runs vertically, so trailing is checked at the
        // top and leading at the bottom. Example: Y 30, outer Y 25, trailing 12 gives a 7 px
        // shift.
        if (!DrawingUtils.IsEmptyRectangle(plotArea) && chart.GetTitleAxis().bskr() && chart.GetTitleAxis().bslb() != LabelPosition.None && firstPrimary.aqgw() != ChartType2.Kind57 && firstPrimary.aqgw() != ChartType2.Kind59) {
            AxisPainter.ApplyLabelOffsets(context, chart.GetTitleAxis(), firstPrimary, primaryCollapsible);
            float leading = chart.GetTitleAxis().bshs;
            float trailing = chart.GetTitleAxis().bsht;
            if (!primaryCollapsible) {
                if (useLocalArea) {
                    if (plotArea.Y - outerArea.Y < trailing) {
                        int shift = (int)(trailing - (plotArea.Y - outerArea.Y));
                        plotArea.Y += shift;
                        plotArea.Height -= shift;
                    }
                    if (outerArea.Bottom - plotArea.Bottom < leading) {
                        plotArea.Height -= (int)(leading - (outerArea.Bottom - plotArea.Bottom));
                    }
                } else {
                    if (plotArea.Y - chart.ColumnIndex < trailing) {
                        int shift = (int)(trailing - (plotArea.Y - chart.ColumnIndex));
                        chart.ColumnIndex -= shift;
                        chart.ColumnSpan += shift;
                    }
                    if (chart.ColumnIndex + chart.ColumnSpan - plotArea.Bottom < leading) {
                        chart.ColumnSpan += (int)(leading - (chart.ColumnIndex + chart.ColumnSpan - plotArea.Bottom));
                    }
                }
            } else if (useLocalArea) {
                if (plotArea.X - outerArea.X < leading) {
                    int shift = (int)(leading - (plotArea.X - outerArea.X));
                    plotArea.X += shift;
                    plotArea.Width -= shift;
                }
                if (outerArea.Right - plotArea.Right < trailing) {
                    plotArea.Width -= (int)(trailing - (outerArea.Right - plotArea.Right));
                }
            } else {
                if (plotArea.X - chart.RowIndex < leading) {
                    int shift = (int)(leading - (plotArea.X - chart.RowIndex));
                    chart.RowIndex -= shift;
                    chart.RowSpan += shift;
                }
                if (chart.RowIndex + chart.RowSpan - plotArea.Right < trailing) {
                    chart.RowSpan += (int)(trailing - (chart.RowIndex + chart.RowSpan - plotArea.Right));
                }
            }
        }
        // Primary axis overhang uses the opposite orientation and runs only when some overhang is
        // positive. keepPlotArea, set in the special case below, skips the final clamp.
        bool keepPlotArea = false;
        if (!DrawingUtils.IsEmptyRectangle(plotArea) && chart.GetPrimaryAxis().bskr() && chart.GetPrimaryAxis().bslb() != LabelPosition.None && firstPrimary.aqgw() != ChartType2.Kind57 && firstPrimary.aqgw() != ChartType2.Kind59) {
            if (chart.GetPrimaryAxis().bshs > 0f || chart.GetPrimaryAxis().bsht > 0f) {
                float leading = chart.GetPrimaryAxis().bshs;
                float trailing = chart.GetPrimaryAxis().bsht;
                if (primaryCollapsible) {
                    if (useLocalArea) {
                        if (plotArea.Y - outerArea.Y < trailing) {
                            int shift = (int)(trailing - (plotArea.Y - outerArea.Y));
                            plotArea.Y += shift;
                            plotArea.Height -= shift;
                        }
                        if (outerArea.Bottom - plotArea.Bottom < leading) {
                            plotArea.Height -= (int)(leading - (outerArea.Bottom - plotArea.Bottom));
                        }
                    } else {
                        if (plotArea.Y - chart.ColumnIndex < trailing) {
                            int shift = (int)(trailing - (plotArea.Y - chart.ColumnIndex));
                            chart.ColumnIndex -= shift;
                            chart.ColumnSpan += shift;
                        }
                        if (chart.ColumnIndex + chart.ColumnSpan - plotArea.Bottom < leading) {
                            chart.ColumnSpan += (int)(leading - (chart.ColumnIndex + chart.ColumnSpan - plotArea.Bottom));
                        }
                    }
                } else if (useLocalArea) {
                    if (plotArea.X - outerArea.X < leading) {
                        int shift = (int)(leading - (plotArea.X - outerArea.X));
                        plotArea.X += shift;
                        plotArea.Width -= shift;
                    }
                    if (outerArea.Right - plotArea.Right < trailing) {
                        plotArea.Width -= (int)(trailing - (outerArea.Right - plotArea.Right));
                    }
                } else {
                    if (plotArea.X - chart.RowIndex < leading) {
                        // Growing left is allowed when RowIndex is positive or the settings are
                        // not Kind3. Otherwise, only for BitmapRenderer, a negative RowIndex is
                        // folded into plotArea.X, RowIndex becomes 0 and keepPlotArea is set.
                        if (chart.RowIndex > 0 || chart.GetPoints().GetSettings() != AxisKind4.Kind3) {
                            int shift = (int)(leading - (plotArea.X - chart.RowIndex));
                            chart.RowIndex -= shift;
                            chart.RowSpan += shift;
                        } else if (context is BitmapRenderer) {
                            if (chart.RowIndex < 0) {
                                plotArea.X += chart.RowIndex;
                                chart.RowIndex = 0;
                            }
                            keepPlotArea = true;
                        }
                    }
                    if (chart.RowIndex + chart.RowSpan - plotArea.Right < trailing) {
                        chart.RowSpan += (int)(trailing - (chart.RowIndex + chart.RowSpan - plotArea.Right));
                    }
                }
            }
        }
        // Secondary axes add overhang only under auto plot layout. They use half the label height
        // (bshp) or width (bsho) at both ends. Example: bshp 18 needs 9 px clear at each end.
        if (secondarySeries.Count > 0) {
            if (!DrawingUtils.IsEmptyRectangle(plotArea) && chart.GetSecondaryPlotArea().aofb() && chart.GetValueAxis().bskr() && chart.GetValueAxis().bslb() != LabelPosition.None && firstSecondary.aqgw() != ChartType2.Kind57 && firstSecondary.aqgw() != ChartType2.Kind59) {
                if (!secondaryCollapsible) {
                    float halfHeight = chart.GetValueAxis().bshp / 2f;
                    if (plotArea.Y - outerArea.Y < halfHeight) {
                        int shift = (int)(halfHeight - (plotArea.Y - outerArea.Y));
                        plotArea.Y += shift;
                        plotArea.Height -= shift;
                    }
                    if (outerArea.Bottom - plotArea.Bottom < halfHeight) {
                        plotArea.Height -= (int)(halfHeight - (outerArea.Bottom - plotArea.Bottom));
                    }
                } else {
                    float halfWidth = chart.GetValueAxis().bsho / 2f;
                    if (plotArea.X - outerArea.X < halfWidth) {
                        int shift = (int)(halfWidth - (plotArea.X - outerArea.X));
                        plotArea.X += shift;
                        plotArea.Width -= shift;
                    }
                    if (outerArea.Right - plotArea.Right < halfWidth) {
                        plotArea.Width -= (int)(halfWidth - (outerArea.Right - plotArea.Right));
                    }
                }
            }
            if (!DrawingUtils.IsEmptyRectangle(plotArea) && chart.GetSecondaryPlotArea().aofb() && chart.GetSecondaryAxis().bskr() && chart.GetSecondaryAxis().bslb() != LabelPosition.None && firstSecondary.aqgw() != ChartType2.Kind57 && firstSecondary.aqgw() != ChartType2.Kind59) {
                if (chart.GetSecondaryAxis().bshs > 0f || chart.GetSecondaryAxis().bsht > 0f) {
                    if (secondaryCollapsible) {
                        float halfHeight = chart.GetSecondaryAxis().bshp / 2f;
                        if (plotArea.Y - outerArea.Y < halfHeight) {
                            int shift = (int)(halfHeight - (plotArea.Y - outerArea.Y));
                            plotArea.Y += shift;
                            plotArea.Height -= shift;
                        }
                        if (outerArea.Bottom - plotArea.Bottom < halfHeight) {
                            plotArea.Height -= (int)(halfHeight - (outerArea.Bottom - plotArea.Bottom));
                        }
                    } else {
                        float halfWidth = chart.GetSecondaryAxis().bsho / 2f;
                        if (plotArea.X - outerArea.X < halfWidth) {
                            int shift = (int)(halfWidth - (plotArea.X - outerArea.X));
                            plotArea.X += shift;
                            plotArea.Width -= shift;
                        }
                        if (outerArea.Right - plotArea.Right < halfWidth) {
                            plotArea.Width -= (int)(halfWidth - (outerArea.Right - plotArea.Right));
                        }
                    }
                }
            }
        }
        // The plot is clamped to the chart unless keepPlotArea was set. Bounds are stored before
        // awmd, which may still move plotArea by ref before the element rectangle is written.
        if (!DrawingUtils.IsEmptyRectangle(plotArea)) {
            if (!keepPlotArea) {
                ClampPlotAreaToChart(chart, ref plotArea);
            }
            chart.SetBounds(new RectangleF(plotArea.X, plotArea.Y, plotArea.Width, plotArea.Height));
            awmd(context, chart, firstPrimary, firstSecondary, ref plotArea);
        } else {
            chart.SetBounds(new RectangleF(plotArea.X, plotArea.Y, plotArea.Width, plotArea.Height));
        }
        chart.GetSecondaryPlotArea().aodv = new Rectangle(plotArea.X, plotArea.Y, plotArea.Width, plotArea.Height);
        // clipArea comes from the chart's Row/Column fields. An auto-sized chart with a visible
        // collection, date layout and non-zero legendHeight loses legendHeight - 8 of height.
        Rectangle clipArea = new Rectangle(chart.RowIndex, chart.ColumnIndex, chart.RowSpan, chart.ColumnSpan);
        if (chart.IsAutoSizedFlag() && chart.IsLegendVisible() && useDateLayout && legendHeight != 0) {
            clipArea.Height -= legendHeight - 8;
        }
        // Manual layout positions the four axis-title labels inside clipArea. PositionLabel then
        // computes aoec, which every layout uses for centring.
        if (!DrawingUtils.IsEmptyRectangle(plotArea) && !chart.GetSecondaryPlotArea().aofb()) {
            if (chart.GetPrimaryAxis().GetLabelFormat().oxb()) {
                PositionLabelInArea(chart.GetPrimaryAxis(), clipArea, primaryCollapsible);
            }
            if (chart.GetSecondaryAxis().GetLabelFormat().oxb() && secondarySeries.Count > 0) {
                PositionLabelInArea(chart.GetSecondaryAxis(), clipArea, secondaryCollapsible);
            }
            if (chart.GetTitleAxis().GetLabelFormat().oxb()) {
                PositionLabelInArea(chart.GetTitleAxis(), clipArea, primaryCollapsible);
            }
            if (chart.GetValueAxis().GetLabelFormat().oxb() && secondarySeries.Count > 0) {
                PositionLabelInArea(chart.GetValueAxis(), clipArea, secondaryCollapsible);
            }
        }
        chart.GetSecondaryPlotArea().PositionLabel();
        Rectangle labelArea = chart.GetSecondaryPlotArea().aoec;
        if (!DrawingUtils.IsEmptyRectangle(plotArea) && chart.GetPrimaryAxis().GetLabelFormat().oxb()) {
            CenterLabelInRect(chart.GetPrimaryAxis(), primaryCollapsible, labelArea);
        }
        if (!DrawingUtils.IsEmptyRectangle(plotArea) && chart.GetTitleAxis().GetLabelFormat().oxb()) {
            CenterLabelInRect(chart.GetTitleAxis(), primaryCollapsible, labelArea);
        }
        if (!DrawingUtils.IsEmptyRectangle(plotArea) && chart.GetSecondaryAxis().GetLabelFormat().oxb() && secondarySeries.Count > 0) {
            CenterLabelInRect(chart.GetSecondaryAxis(), secondaryCollapsible, labelArea);
        }
        if (!DrawingUtils.IsEmptyRectangle(plotArea) && chart.GetValueAxis().GetLabelFormat().oxb() && secondarySeries.Count > 0) {
            CenterLabelInRect(chart.GetValueAxis(), secondaryCollapsible, labelArea);
        }
        // Final title-axis retry when plot layout is auto or plotArea no longer equals
        // primaryArea. Labels are measured against the final plotArea, while DrawSeries still
        // receives primaryArea.
        if (chart.GetSecondaryPlotArea().aofb() || plotArea != primaryArea) {
            if (chart.GetTitleAxis().bskr() && firstPrimary.aqgw() != ChartType2.Kind57 && firstPrimary.aqgw() != ChartType2.Kind59) {
                int labelLength = MeasureAxisLabelLength(context, chart.GetTitleAxis(), primaryCollapsible, firstPrimary, plotArea);
                int available = primaryCollapsible ? plotArea.Width : plotArea.Height;
                if (valueAutoMajor && chart.GetTitleAxis().bshk.Count > 3 && labelLength > available && available != 0) {
                    double previousStep = chart.GetTitleAxis().bskw();
                    chart.GetTitleAxis().bshk.Clear();
                    chart.GetTitleAxis().bska(valueAutoMajor);
                    chart.GetTitleAxis().bskb(valueAutoMinor);
                    chart.GetTitleAxis().bsjy(valueAutoMax);
                    chart.GetTitleAxis().bsjz(valueAutoMin);
                    DrawSeries(context, chart.GetTitleAxis(), maxValue, minValue, rangeFlag, chart.GetTitleAxis().bshk, primarySeries, primaryArea, primaryCollapsible);
                    if (chart.GetTitleAxis().bskw() > previousStep) {
                        AxisPainter.bjtj(context, chart.GetTitleAxis(), firstPrimary, primaryCollapsible);
                    }
                }
            }
        }
        // Kind60 primary axes under auto layout measure their labels horizontally against
        // plotArea.Width and rebuild through BuildAxisLabels when they are too long.
        if (chart.GetSecondaryPlotArea().aofb() && chart.GetPrimaryAxis().bskr() && firstPrimary.aqgw() == ChartType2.Kind60) {
            int labelLength = MeasureAxisLabelLength(context, chart.GetPrimaryAxis(), true, firstPrimary, plotArea);
            int available = plotArea.Width;
            if (primaryAutoMajor && chart.GetPrimaryAxis().bshk.Count > 3 && labelLength > available && available != 0) {
                chart.GetPrimaryAxis().bshk.Clear();
                chart.GetPrimaryAxis().bska(primaryAutoMajor);
                chart.GetPrimaryAxis().bskb(primaryAutoMinor);
                chart.GetPrimaryAxis().bsjy(primaryAutoMax);
                chart.GetPrimaryAxis().bsjz(primaryAutoMin);
                BuildAxisLabels(context, chart.GetPrimaryAxis(), chart.GetPrimaryAxis().bshk, plotArea, firstPrimary.aqgw(), primarySeries, primaryCollapsible);
            }
        }
        // For a collapsible primary group with auto major, unless the title axis reports bskp, the
        // title axis is rescaled to the final plot width using the saved range, and its labels are
        // measured again.
        if (primaryCollapsible && valueAutoMajor && !chart.GetTitleAxis().bskp()) {
            ApplyAxisScaling(chart.GetTitleAxis(), originalMax, originalMin, chart.GetChartKind(), plotArea.Width, primaryCollapsible, allSeries.GetConditionAt(0), valueAutoMax, valueAutoMin, valueAutoMajor);
            AxisPainter.bjtj(context, chart.GetTitleAxis(), firstPrimary, primaryCollapsible);
        }
        if (IsPairKind(chart.GetChartKind())) {
            ChartRenderHelper.LayoutAxisTicks(false, context, allSeries, plotArea, allSeries.GetMaxFormulaCount(), primaryAutoMajor, primaryAutoMinor, primaryAutoMax, primaryAutoMin, valueAutoMajor, valueAutoMinor, valueAutoMax, valueAutoMin);
        }
        // Axis endpoints use the rectangle from a second PositionLabel, not the clamped plotArea.
        chart.GetSecondaryPlotArea().PositionLabel();
        plotArea = chart.GetSecondaryPlotArea().aoec;

        // A collapsible primary axis is a vertical line at an x taken from the title axis within
        // plotArea's horizontal span; otherwise it is horizontal. bskq swaps which end goes to
        // bsjs and which to bskc.
        if (chart.GetPrimaryAxis().bskr()) {
            if (primaryCollapsible) {
                float position = ComputeAxisPositionFromInts(chart.GetTitleAxis(), plotArea.X, plotArea.Width, primaryCollapsible, allSeries);
                PointF top = new PointF(position, plotArea.Y);
                PointF bottom = new PointF(position, plotArea.Bottom);
                if (chart.GetPrimaryAxis().bskq()) {
                    chart.GetPrimaryAxis().bsjs(top);
                    chart.GetPrimaryAxis().bskc(bottom);
                } else {
                    chart.GetPrimaryAxis().bsjs(bottom);
                    chart.GetPrimaryAxis().bskc(top);
                }
            } else {
                float position = ComputeAxisPositionFromInts(chart.GetTitleAxis(), plotArea.Y, plotArea.Height, primaryCollapsible, allSeries);
                PointF left = new PointF(plotArea.X, position);
                PointF right = new PointF(plotArea.Right, position);
                if (!chart.GetPrimaryAxis().bskq()) {
                    chart.GetPrimaryAxis().bsjs(left);
                    chart.GetPrimaryAxis().bskc(right);
                } else {
                    chart.GetPrimaryAxis().bsjs(right);
                    chart.GetPrimaryAxis().bskc(left);
                }
            }
        }
        // This check reads the subtitle's bskr but places the secondary axis line, using the value
        // axis for the position; the horizontal case passes null series.
        if (chart.GetSubtitle().bskr()) {
            if (secondaryCollapsible) {
                float position = ComputeAxisPositionFromInts(chart.GetValueAxis(), plotArea.X, plotArea.Width, secondaryCollapsible, allSeries);
                PointF top = new PointF(position, plotArea.Y);
                PointF bottom = new PointF(position, plotArea.Bottom);
                if (chart.GetSecondaryAxis().bskq()) {
                    chart.GetSecondaryAxis().bsjs(top);
                    chart.GetSecondaryAxis().bskc(bottom);
                } else {
                    chart.GetSecondaryAxis().bsjs(bottom);
                    chart.GetSecondaryAxis().bskc(top);
                }
            } else {
                float position = ComputeAxisPositionFromInts(chart.GetValueAxis(), plotArea.Y, plotArea.Height, secondaryCollapsible, null);
                PointF left = new PointF(plotArea.X, position);
                PointF right = new PointF(plotArea.Right, position);
                if (!chart.GetSecondaryAxis().bskq()) {
                    chart.GetSecondaryAxis().bsjs(left);
                    chart.GetSecondaryAxis().bskc(right);
                } else {
                    chart.GetSecondaryAxis().bsjs(right);
                    chart.GetSecondaryAxis().bskc(left);
                }
            }
        }
        // This check reads the caption's bskr and places the title axis line, with the position
        // coming from the primary axis. For non-collapsible Kind12/Kind60 first series, the
        // axis-position helper runs with the orientation flag inverted.
        if (chart.GetCaption().bskr()) {
            if (primaryCollapsible) {
                float position = ComputeBarPositionFromInts(chart.GetPrimaryAxis(), plotArea.Y, plotArea.Height, primaryCollapsible, primarySeries);
                PointF left = new PointF(plotArea.X, position);
                PointF right = new PointF(plotArea.Right, position);
                if (!chart.GetTitleAxis().bskq()) {
                    chart.GetTitleAxis().bsjs(left);
                    chart.GetTitleAxis().bskc(right);
                } else {
                    chart.GetTitleAxis().bsjs(right);
                    chart.GetTitleAxis().bskc(left);
                }
            } else {
                float position;
                if (firstPrimary.aqgw() == ChartType2.Kind12 || firstPrimary.aqgw() == ChartType2.Kind60) {
                    position = ComputeAxisPositionFromInts(chart.GetPrimaryAxis(), plotArea.X, plotArea.Width, !primaryCollapsible, allSeries);
                } else {
                    position = ComputeBarPositionFromInts(chart.GetPrimaryAxis(), plotArea.X, plotArea.Width, primaryCollapsible, primarySeries);
                }
                PointF top = new PointF(position, plotArea.Y);
                PointF bottom = new PointF(position, plotArea.Bottom);
                if (chart.GetTitleAxis().bskq()) {
                    chart.GetTitleAxis().bsjs(top);
                    chart.GetTitleAxis().bskc(bottom);
                } else {
                    chart.GetTitleAxis().bsjs(bottom);
                    chart.GetTitleAxis().bskc(top);
                }
            }
        }
        // The value axis line mirrors the title-axis logic using the secondary axis and the
        // secondary series.
        if (chart.GetValueAxis().bskr()) {
            if (secondaryCollapsible) {
                float position = ComputeBarPositionFromInts(chart.GetSecondaryAxis(), plotArea.Y, plotArea.Height, secondaryCollapsible, secondarySeries);
                PointF left = new PointF(plotArea.X, position);
                PointF right = new PointF(plotArea.Right, position);
                if (!chart.GetValueAxis().bskq()) {
                    chart.GetValueAxis().bsjs(left);
                    chart.GetValueAxis().bskc(right);
                } else {
                    chart.GetValueAxis().bsjs(right);
                    chart.GetValueAxis().bskc(left);
                }
            } else {
                float position;
                if (firstSecondary.aqgw() == ChartType2.Kind12 || firstSecondary.aqgw() == ChartType2.Kind60) {
                    position = ComputeAxisPositionFromInts(chart.GetSecondaryAxis(), plotArea.X, plotArea.Width, !secondaryCollapsible, allSeries);
                } else {
                    position = ComputeBarPositionFromInts(chart.GetSecondaryAxis(), plotArea.X, plotArea.Width, secondaryCollapsible, secondarySeries);
                }
                PointF top = new PointF(position, plotArea.Y);
                PointF bottom = new PointF(position, plotArea.Bottom);
                if (chart.GetValueAxis().bskq()) {
                    chart.GetValueAxis().bsjs(top);
                    chart.GetValueAxis().bskc(bottom);
                } else {
                    chart.GetValueAxis().bsjs(bottom);
                    chart.GetValueAxis().bskc(top);
                }
            }
        }
        ApplyTextRotations(chart);
        awmq(chart);
        // IsScaled is set last, after text rotations and awmq, and only on paths that reach here;
        // the early return at the start leaves it unchanged.
        chart.IsScaled = true;
    }
}
