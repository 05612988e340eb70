/*
 * Copies the results of a chart layout pass back onto an Aspose.Cells Chart: plot area, legend and
 * title placement, axis scale values, axis title and display-unit positions as ratios of the
 * chart, and the automatic fills, borders, markers, point values and data-label bounds of each
 * series. LayoutChart and LayoutChartSimple choose a path from chart.cbxh(). The modern path
 * builds a ChartTitle model with LayoutEngineContext.aiju, the classic path builds a ChartContext2
 * with aijw, and each Apply overload reads one of those two model shapes. Every layout method
 * disposes the model's Mode() object and then the engine in nested finally blocks, so both are
 * released on early return or exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

internal sealed class ChartLayoutApplier
{
    /// <summary>
    /// Set by LayoutChart on every call together with secondOption; no other method shown here
    /// reads either flag.
    /// </summary>
    private bool firstOption;
    private bool secondOption;
    /// <summary>
    /// Read by LayoutModern and by the modern series pass through UpdateAllPoints. LayoutChart sets
    /// it, LayoutChartSimple does not, so the LayoutChartSimple path sees whatever an earlier
    /// LayoutChart call on this instance stored.
    /// </summary>
    private ChartCalculateOptions calculateOptions;

    public ChartLayoutApplier()
    {
    }

    /// <summary>
    /// Stores the three settings in fields first, because the layout methods and the series pass
    /// read calculateOptions from the field, not from a parameter. A chart that reports Modern or
    /// Classic from cbxh() goes straight to that path; any other value is settled by
    /// chart.cbwl().cjet().cisy(), where true selects the modern path and false the classic one.
    /// </summary>
    internal void LayoutChart(Chart chart, bool first, bool second, ChartCalculateOptions options)
    {
        this.firstOption = first;
        this.secondOption = second;
        this.calculateOptions = options;
        if (chart.cbxh() == ChartKind3.Modern)
        {
            this.LayoutModern(chart, second);
            return;
        }
        else if (chart.cbxh() == ChartKind3.Classic)
        {
            this.LayoutClassic(chart, second);
            return;
        }
        else if (chart.cbwl().cjet().cisy())
        {
            this.LayoutModern(chart, second);
            return;
        }
        else
        {
            this.LayoutClassic(chart, second);
            return;
        }
    }

    /// <summary>
    /// Classic path: builds a ChartContext2 for the chart and copies its bounds, axis data, walls,
    /// title and series formats onto the chart model. The order is axis titles, axis scale data,
    /// walls, chart title, series formats, then axis formats last. A null context returns at once,
    /// and the finally blocks still dispose the engine.
    /// </summary>
    private void LayoutClassic(Chart chart, bool second)
    {
        LayoutEngineContext engine = new LayoutEngineContext(null);
        IDisposable disposable = (IDisposable)engine;
        try
        {
            ChartContext2 context;
            Aspose.Cells.Charts.Title title;
            context = null;

            try
            {
                context = engine.aijw(chart);
                if (context == null)
                    return;
                RectangleF plotBounds = context.blds();
                RectangleF innerBounds = context.bldk().GetNormalizedBounds();
                // The plot area is recomputed only when ccbd() or ccba() is false or the stored
                // inner width ratio is zero; otherwise the existing plot-area placement is kept
                // untouched.
                if (!chart.PlotArea.ccbd() || !chart.PlotArea.ccba() || chart.PlotArea.InnerWidthRatioToChart + chart.PlotArea.InnerWidthRatioToChart == 0.0d)
                {
                    // For special chart types the outer plot area takes the inner bounds, so outer
                    // and inner rectangles match; for other types the outer rectangle comes from
                    // blds(). The inner ratios are set from the inner bounds in both cases.
                    if (!context.IsSpecialType())
                        chart.PlotArea.ccaj(plotBounds.X, plotBounds.Y, plotBounds.Width, plotBounds.Height);
                    else
                        chart.PlotArea.ccaj(innerBounds.X, innerBounds.Y, innerBounds.Width, innerBounds.Height);
                    chart.PlotArea.InnerXRatioToChart = innerBounds.X;
                    chart.PlotArea.InnerYRatioToChart = innerBounds.Y;
                    chart.PlotArea.InnerWidthRatioToChart = innerBounds.Width;
                    chart.PlotArea.InnerHeightRatioToChart = innerBounds.Height;
                }

                RectangleF legendBounds = context.bldi().bxwu().GetNormalizedBounds();
                chart.Legend.ccaj(legendBounds.X, legendBounds.Y, legendBounds.Width, legendBounds.Height);
                this.ApplyAxisTitles(chart, context);
                this.ApplyValueAxisData(chart.ValueAxis, (AxisLayoutData)context.bldl());
                this.ApplyCategoryAxisData(chart.CategoryAxis, context.GetTitle(), context.IsEnabledFlag());
                this.ApplyValueAxisData(chart.SecondValueAxis, (AxisLayoutData)context.bldm());
                this.ApplyCategoryAxisData(chart.SecondCategoryAxis, context.GetSubtitle(), context.IsEnabledFlag());
                this.ApplyWalls(chart, context);
                // cbwq() returns the title only when one exists, so a chart without a title skips
                // this block instead of creating one through chart.Title.
                title = chart.cbwq();
                if (title != null)
                {
                    // Automatic title text is replaced by the layout's legend text only when that
                    // text is non-empty, so an empty layout result keeps the current text.
                    if (title.IsAutoText && context.GetLegend().owt() != string.Empty)
                        title.ccem(context.GetLegend().owt());
                    // Bounds are written only for a title that has text after the previous step.
                    // ccak receives the scaled bounds and ccaj the normalized bounds. The classic
                    // path also sets XRatioToChart and YRatioToChart from the normalized bounds,
                    // while the modern path does not.
                    if (!string.IsNullOrEmpty(title.ccej()))
                    {
                        RectangleF scaledBounds = context.bldo().bcom().GetScaledBounds();
                        title.ccak(scaledBounds.X, scaledBounds.Y, scaledBounds.Width, scaledBounds.Height);
                        RectangleF normalizedBounds = context.bldo().bcom().GetNormalizedBounds();
                        title.ccaj(normalizedBounds.X, normalizedBounds.Y, normalizedBounds.Width, normalizedBounds.Height);
                        title.XRatioToChart = normalizedBounds.X;
                        title.YRatioToChart = normalizedBounds.Y;
                        title.ccbb(context.bldo().bcom().aoec.Width);
                        title.ccbc(context.bldo().bcom().aoec.Height);
                    }
                }

                this.ApplySeriesFormats(chart.NSeries, context.bldj(), context);
                this.ApplyAxisFormat(chart.CategoryAxis, context.bldd());
                this.ApplyAxisFormat(chart.SecondCategoryAxis, context.blde());
                this.ApplyAxisFormat(chart.ValueAxis, context.bldl());
                this.ApplyAxisFormat(chart.SecondValueAxis, context.bldm());
                return;
            }
            finally
            {
                // Mode() is checked for null before disposal because the context may hold no such
                // object; this runs even after the early return on a null context is skipped,
                // since context is then null.
                if (context != null)
                if (context.Mode() != null)
                    context.Mode().Dispose();
            }
        }
        finally
        {
            disposable.Dispose();
        }
    }

    /// <summary>
    /// Runs the title placement for the four axes in a fixed pairing: primary and secondary
    /// category axes take bldd() and blde(), and primary and secondary value axes take bldl() and
    /// bldm(). ApplyAxisFormat later uses the same pairing.
    /// </summary>
    private void ApplyAxisTitles(Chart chart, ChartContext2 context)
    {
        this.ApplyAxisTitleLayout(chart.CategoryAxis, context.bldd());
        this.ApplyAxisTitleLayout(chart.SecondCategoryAxis, context.blde());
        this.ApplyAxisTitleLayout(chart.ValueAxis, context.bldl());
        this.ApplyAxisTitleLayout(chart.SecondValueAxis, context.bldm());
    }

    /// <summary>
    /// Classic overload: sets the axis state code, fills in automatic title text, then converts the
    /// title rectangle into fractions of the container with ToRatio before passing it to ccak. The
    /// normalized bounds go to ccaj and to the X and Y ratios.
    /// </summary>
    private void ApplyAxisTitleLayout(Axis axis, SheetComponentSet data)
    {
        axis.cbrf(ChartEnumMapper.StateToCode(data.bskh()));
        Aspose.Cells.Charts.Title title = axis.cbrq();
        if (title != null)
        {
            if (title.IsAutoText && data.bsjz().owt() != string.Empty)
                title.ccem(data.bsjz().owt());
            if (!string.IsNullOrEmpty(title.ccej()))
            {
                // Rectangle is a struct, so aodv is already a copy; the new Rectangle built from
                // its fields holds the same values and is what ToRatio receives.
                Rectangle bounds = data.GetCharts().bcom().aodv;
                Rectangle titleBounds = new Rectangle(bounds.X, bounds.Y, bounds.Width, bounds.Height);
                RectangleF ratio = this.ToRatio(titleBounds, (ChartElement)data.GetContainer());
                title.ccak(ratio.X, ratio.Y, ratio.Width, ratio.Height);
                RectangleF normalized = data.GetCharts().bcom().GetNormalizedBounds();
                title.ccaj(normalized.X, normalized.Y, normalized.Width, normalized.Height);
                title.XRatioToChart = normalized.X;
                title.YRatioToChart = normalized.Y;
                title.ccbb(data.GetCharts().bcom().aoec.Width);
                title.ccbc(data.GetCharts().bcom().aoec.Height);
            }
        }

        // The display-unit label is placed only when both the chart axis and the layout data
        // report a unit other than None; if either is None the label keeps its current position.
        // Only the width is passed to ccbb here, with no ccbc call.
        if (axis.DisplayUnit != DisplayUnitType.None && data.GetPivots().bwjn() != DisplayUnitType.None)
        {
            Rectangle unitSource = data.GetPivots().lcj().aodv;
            Rectangle unitBounds = new Rectangle(unitSource.X, unitSource.Y, unitSource.Width, unitSource.Height);
            RectangleF unitRatio = this.ToRatio(unitBounds, (ChartElement)data.GetContainer());
            axis.DisplayUnitLabel.ccak(unitRatio.X, unitRatio.Y, unitRatio.Width, unitRatio.Height);
            RectangleF unitNormalized = data.GetPivots().lcj().GetNormalizedBounds();
            axis.DisplayUnitLabel.ccaj(unitNormalized.X, unitNormalized.Y, unitNormalized.Width, unitNormalized.Height);
            axis.DisplayUnitLabel.ccbb(data.GetPivots().lcj().aoec.Width);
        }
    }

    /// <summary>
    /// Modern path: asks the engine for a ChartTitle model, honouring UpdateAllPoints, then applies
    /// plot area, legend, axis data, walls, title, axis titles and finally all automatic formats
    /// through ApplyFormats. A null model returns at once; the finally blocks still release the
    /// engine.
    /// </summary>
    private void LayoutModern(Chart chart, bool second)
    {
        LayoutEngineContext engine = new LayoutEngineContext(null);
        IDisposable disposable = (IDisposable)engine;
        try
        {
            Aspose.Cells.Charts.Title title;
            Aspose.Cells.Charts.Legend legend;
            ChartTitle model;
            model = null;

            try
            {
                model = engine.aiju(chart, this.calculateOptions.UpdateAllPoints);
                if (model == null)
                    return;
                // Non-special chart types take the model's relative bounds as the outer plot area;
                // special types use the secondary plot area's scaled bounds for both the outer
                // rectangle and the cckv inner rectangle.
                RectangleF relativeBounds = model.GetRelativeBounds();
                RectangleF plotBounds = model.GetSecondaryPlotArea().GetScaledBounds();
                if (!model.IsSpecialType())
                    chart.PlotArea.ccaj(relativeBounds.X, relativeBounds.Y, relativeBounds.Width, relativeBounds.Height);
                else
                    chart.PlotArea.ccaj(plotBounds.X, plotBounds.Y, plotBounds.Width, plotBounds.Height);
                chart.PlotArea.cckv(plotBounds.X, plotBounds.Y, plotBounds.Width, plotBounds.Height);
                RectangleF legendBounds = model.GetOverlay().GetContext().GetScaledBounds();
                // cbws() returns the legend only when one exists, so a chart without a legend gets
                // no bounds here, and ApplyFormats makes the same check before formatting legend
                // entries.
                legend = chart.cbws();
                if (legend != null)
                    legend.ccaj(legendBounds.X, legendBounds.Y, legendBounds.Width, legendBounds.Height);
                this.ApplyValueAxisData(chart.ValueAxis, (AxisLayoutData)model.GetTitleAxis());
                this.ApplyCategoryAxisData(chart.CategoryAxis, model.GetTitle(), model.IsEnabledFlag());
                this.ApplyValueAxisData(chart.SecondValueAxis, (AxisLayoutData)model.GetValueAxis());
                this.ApplyCategoryAxisData(chart.SecondCategoryAxis, model.GetSubtitle(), model.IsEnabledFlag());

                this.ApplyWalls(chart, model);
                title = chart.cbwq();
                if (title != null)
                {
                    if (title.IsAutoText && model.GetLegend().owt() != string.Empty)
                        title.ccem(model.GetLegend().owt());
                    // Unlike the classic path, the title's ccak gets the base scaled bounds and
                    // ccaj the scaled bounds, and no X or Y ratio properties are set.
                    if (!string.IsNullOrEmpty(title.ccej()))
                    {
                        RectangleF baseBounds = model.GetTitleElement().ajlp().GetBaseScaledBounds();
                        title.ccak(baseBounds.X, baseBounds.Y, baseBounds.Width, baseBounds.Height);
                        RectangleF scaledBounds = model.GetTitleElement().ajlp().GetScaledBounds();
                        title.ccaj(scaledBounds.X, scaledBounds.Y, scaledBounds.Width, scaledBounds.Height);
                        title.ccbb(model.GetTitleElement().ajlp().aoec.Width);
                        title.ccbc(model.GetTitleElement().ajlp().aoec.Height);
                    }
                }

                // Title placement for the axes runs here after the axis scale data, whereas the
                // classic path runs it before; the pairing of axes with GetPrimaryAxis,
                // GetSecondaryAxis, GetTitleAxis and GetValueAxis matches ApplyFormats.
                this.ApplyAxisTitleLayout(chart.CategoryAxis, model.GetPrimaryAxis());
                this.ApplyAxisTitleLayout(chart.SecondCategoryAxis, model.GetSecondaryAxis());
                this.ApplyAxisTitleLayout(chart.ValueAxis, model.GetTitleAxis());
                this.ApplyAxisTitleLayout(chart.SecondValueAxis, model.GetValueAxis());
                this.ApplyFormats(chart, model);
                return;
            }
            finally
            {
                if (model != null)
                if (model.Mode() != null)
                    model.Mode().Dispose();
            }
        }
        finally
        {
            disposable.Dispose();
        }
    }

    /// <summary>
    /// Modern overload of the axis title placement. It follows the classic steps, except that
    /// ratios are taken against scale.GetBaseObject() and the display-unit label receives both
    /// width and height through ccbb and ccbc.
    /// </summary>
    private void ApplyAxisTitleLayout(Axis axis, ChartAxisScale scale)
    {
        axis.cbrf(ChartEnumMapper.StateToCode(scale.bskh()));
        Aspose.Cells.Charts.Title title = axis.cbrq();
        if (title != null)
        {
            if (title.IsAutoText && scale.bsjz().owt() != string.Empty)
                title.ccem(scale.bsjz().owt());
            if (!string.IsNullOrEmpty(title.ccej()))
            {
                // Pixel bounds from the label format are turned into fractions of the base object;
                // for example a rectangle at (50, 20) sized 100 by 40 on a 500 by 400 element
                // becomes (0.1, 0.05, 0.2, 0.1).
                Rectangle bounds = scale.GetLabelFormat().ajlp().aodv;
                Rectangle titleBounds = new Rectangle(bounds.X, bounds.Y, bounds.Width, bounds.Height);
                RectangleF ratio = this.ToRatio(titleBounds, (ChartElement)scale.GetBaseObject());
                title.ccak(ratio.X, ratio.Y, ratio.Width, ratio.Height);
                RectangleF scaled = scale.GetLabelFormat().ajlp().GetScaledBounds();
                title.ccaj(scaled.X, scaled.Y, scaled.Width, scaled.Height);
                title.ccbb(scale.GetLabelFormat().ajlp().aoec.Width);
                title.ccbc(scale.GetLabelFormat().ajlp().aoec.Height);
            }
        }

        if (axis.DisplayUnit != DisplayUnitType.None && scale.GetGridFormat().bwjn() != DisplayUnitType.None)
        {
            Rectangle unitSource = scale.GetGridFormat().azyo().aodv;
            Rectangle unitBounds = new Rectangle(unitSource.X, unitSource.Y, unitSource.Width, unitSource.Height);
            RectangleF unitRatio = this.ToRatio(unitBounds, (ChartElement)scale.GetBaseObject());
            axis.DisplayUnitLabel.ccak(unitRatio.X, unitRatio.Y, unitRatio.Width, unitRatio.Height);
            RectangleF unitScaled = scale.GetGridFormat().azyo().GetScaledBounds();
            axis.DisplayUnitLabel.ccaj(unitScaled.X, unitScaled.Y, unitScaled.Width, unitScaled.Height);
            axis.DisplayUnitLabel.ccbb(scale.GetGridFormat().azyo().aoec.Width);
            axis.DisplayUnitLabel.ccbc(scale.GetGridFormat().azyo().aoec.Height);
        }
    }

    /// <summary>
    /// Copies scale values from layout data onto a category axis through the overloaded cbrf, cbrg
    /// and cbrh setters. Category axes take plain values only; every other axis kind also gets time
    /// units converted by ToTimeUnit. The enabled flag is not read.
    /// </summary>
    private void ApplyCategoryAxisData(Axis axis, AxisLayoutData data, bool enabled)
    {
        // The bslc() value is applied only when tick label spacing is automatic and the axis
        // either scales automatically or the layout reports a date axis, so user-set spacing
        // survives.
        if (axis.CategoryType == CategoryType.AutomaticScale || data.bskl() == AxisKind.Date)
        {
            if (axis.IsAutoTickLabelSpacing)
                axis.cbrf(data.bslc());
        }

        axis.cbrf(data.bsku());
        // Both branches pass bskw() the same way; the difference is that non-category kinds also
        // set the two time units from bskv() and bskk().
        if (data.bskl() == AxisKind.Category)
        {
            axis.cbrg((object)data.bskw());
        }
        else
        {
            axis.cbrg((object)data.bskw());
            axis.cbrg(this.ToTimeUnit(data.bskv()));
            axis.cbrf(this.ToTimeUnit(data.bskk()));
        }

        axis.cbrg(data.bsky());
        if (data.bskl() == AxisKind.Category)
        {
            axis.cbrf((object)data.bsla());
        }
        else
        {
            axis.cbrf((object)data.bsla());
            axis.cbrh(this.ToTimeUnit(data.bskz()));
        }

        axis.cbrf(data.bsjy());
    }

    /// <summary>
    /// Visibility is always copied from bskr(); each remaining scale value is copied only when the
    /// axis's matching flag (cbrk, cbrj, cbrl or cbpm) is set, so values with the flag cleared are
    /// left as they are. bsjy() is always applied last.
    /// </summary>
    private void ApplyValueAxisData(Axis axis, AxisLayoutData data)
    {
        axis.IsVisible = data.bskr();
        if (axis.cbrk())
            axis.cbrf(data.bsku());
        if (axis.cbrj())
            axis.cbrg((object)data.bskw());
        if (axis.cbrl())
            axis.cbrg(data.bsky());
        if (axis.cbpm)
            axis.cbrf((object)data.bsla());
        axis.cbrf(data.bsjy());
    }

    /// <summary>
    /// Direct lookup by position: the node at the given index is returned only if its aqfe() equals
    /// that index. For index 3 in a list of five, a node reporting 3 is returned and one reporting
    /// 4 gives null. No search follows a mismatch, and an empty list or an out-of-range index gives
    /// null.
    /// </summary>
    private ChartSeriesNode FindSeriesNode(FormatConditionList nodes, int index)
    {
        if (nodes.Count == 0)
            return null;
        if (index >= 0 && index < nodes.Count)
        {
            ChartSeriesNode node = nodes.GetConditionAt(index);
            if (node.aqfe() == index)
                return node;
        }

        return null;
    }

    /// <summary>
    /// Linear scan returning the first series whose ccmm() equals id, or null when none matches or
    /// the collection is empty.
    /// </summary>
    internal static Aspose.Cells.Charts.Series FindSeriesById(Aspose.Cells.Charts.SeriesCollection collection, int id)
    {
        if (collection.Count == 0)
            return null;
        foreach (Aspose.Cells.Charts.Series series in collection)
        {
            if (series.ccmm() == id)
                return series;
        }

        return null;
    }

    /// <summary>
    /// Divides each edge by the element's width or height in float arithmetic, giving fractions of
    /// the element. Because the division is in floats, an element of zero width or height yields
    /// infinity or NaN rather than an exception.
    /// </summary>
    private RectangleF ToRatio(Rectangle bounds, ChartElement element)
    {
        System.Drawing.RectangleF ratio = System.Drawing.RectangleF.Empty;
        ratio.X = (float)bounds.X / (float)element.Width;
        ratio.Y = (float)bounds.Y / (float)element.Height;
        ratio.Width = (float)bounds.Width / (float)element.Width;
        ratio.Height = (float)bounds.Height / (float)element.Height;
        return ratio;
    }

    /// <summary>
    /// Walls are set only for special chart types. The second argument is alqu() minus half of
    /// alqx(); for example alqu() of 100 and alqx() of 40 passes 80. alqp is then applied through a
    /// second cctn overload.
    /// </summary>
    private void ApplyWalls(Chart chart, ChartTitle model)
    {
        if (model.IsSpecialType())
        {
            Aspose.Cells.Charts.Walls walls = chart.Walls;
            AxisDimensions dimensions = model.GetHeaderText();
            walls.cctn(dimensions.alqy(), dimensions.alqu() - dimensions.alqx() / 2f, dimensions.alqv(), dimensions.alqx(), dimensions.alqw());
            walls.cctn(dimensions.alqp);
        }
    }

    /// <summary>
    /// Same walls update as the modern overload, reading the dimensions from the classic context's
    /// bldp().
    /// </summary>
    private void ApplyWalls(Chart chart, ChartContext2 context)
    {
        if (context.IsSpecialType())
        {
            Aspose.Cells.Charts.Walls walls = chart.Walls;
            DefaultShapeFormat dimensions = context.bldp();
            walls.cctn(dimensions.alqy(), dimensions.alqu() - dimensions.alqx() / 2f, dimensions.alqv(), dimensions.alqx(), dimensions.alqw());
            walls.cctn(dimensions.alqp);
        }
    }

    /// <summary>
    /// Only Months and Years map to their own TimeUnit; Days and every other scale value fall back
    /// to Days.
    /// </summary>
    private TimeUnit ToTimeUnit(AxisScale scale)
    {
        switch (scale)
        {
            case AxisScale.Months:
                return TimeUnit.Months;
            case AxisScale.Years:
                return TimeUnit.Years;
            default:
                return TimeUnit.Days;
        }
    }

    /// <summary>
    /// Modern charts are laid out and formatted; every other cbxh() value goes to LayoutDefault.
    /// Unlike LayoutChart, this method does not consult cbwl().cjet().cisy() and does not update
    /// the stored options.
    /// </summary>
    internal void LayoutChartSimple(Chart chart)
    {
        if (chart.cbxh() == ChartKind3.Modern)
        {
            this.LayoutAndFormat(chart);
            return;
        }

        this.LayoutDefault(chart);
    }

    /// <summary>
    /// Formats-first variant of the modern path: it sets aijr on the engine before building the
    /// model, always passes false where LayoutModern passes UpdateAllPoints, and applies all
    /// formats before touching the plot area.
    /// </summary>
    private void LayoutAndFormat(Chart chart)
    {
        LayoutEngineContext engine = new LayoutEngineContext(null);
        IDisposable disposable = (IDisposable)engine;
        try
        {
            engine.aijr = true;
            ChartTitle model;
            model = null;

            try
            {
                model = engine.aiju(chart, false);
                if (model == null)
                    return;
                this.ApplyFormats(chart, model);
                // The plot area is written only when the secondary plot area's aofb() is false and
                // the model reports auto sizing; otherwise the chart's existing plot-area
                // placement is kept.
                if (!model.GetSecondaryPlotArea().aofb() && model.IsAutoSizedFlag())
                {
                    RectangleF bounds = new RectangleF(model.GetRelativeBounds().X, model.GetRelativeBounds().Y, model.GetRelativeBounds().Width, model.GetRelativeBounds().Height);
                    chart.PlotArea.ccaj(bounds.X, bounds.Y, bounds.Width, bounds.Height);
                    bounds = model.GetSecondaryPlotArea().GetScaledBounds();
                    chart.PlotArea.cckv(bounds.X, bounds.Y, bounds.Width, bounds.Height);
                }

                return;
            }
            finally
            {
                if (model != null)
                if (model.Mode() != null)
                    model.Mode().Dispose();
            }
        }
        finally
        {
            disposable.Dispose();
        }
    }

    /// <summary>
    /// Applies automatic fills and borders from a modern model to the chart area, plot area,
    /// legend, title, the four axes and every series. For 3D chart types it also handles walls and
    /// floor. A null model makes the call do nothing.
    /// </summary>
    private void ApplyFormats(Chart chart, ChartTitle model)
    {
        if (model != null)
        {
            bool is3D = ChartTypeHelper.Is3DChart(chart.Type);
            this.ApplyFrameFormat((Aspose.Cells.Charts.ChartFrame)chart.ChartArea, model.GetPlotArea(), chart);
            this.ApplyFrameFormat((Aspose.Cells.Charts.ChartFrame)chart.PlotArea, model.GetSecondaryPlotArea(), chart);
            if (chart.cbws() != null)
            {
                this.ApplyFrameFormat((Aspose.Cells.Charts.ChartFrame)chart.Legend, model.GetOverlay().GetContext(), chart);
                this.ApplyLegendEntries(chart.Legend, model.GetOverlay());
            }

            if (chart.cbwq() != null)
            {
                this.ApplyFrameFormat((Aspose.Cells.Charts.ChartFrame)chart.Title, model.GetTitleElement().ajlp(), chart);
            }

            this.ApplyAxisFormat(chart.CategoryAxis, model.GetPrimaryAxis());
            this.ApplyAxisFormat(chart.SecondCategoryAxis, model.GetSecondaryAxis());
            this.ApplyAxisFormat(chart.ValueAxis, model.GetTitleAxis());
            this.ApplyAxisFormat(chart.SecondValueAxis, model.GetValueAxis());
            this.ApplySeriesFormats(chart.NSeries, model.GetCanvas(), model);
            if (is3D)
            {
                // In 3D charts an automatic plot-area fill is switched to None, so it shows no
                // fill rather than one picked from the layout.
                if (chart.PlotArea.Area.Formatting == FormattingType.Automatic)
                    chart.PlotArea.Area.Formatting = FormattingType.None;
                // Walls and floor take the model's area and line formats only when those formats
                // are marked Auto; other option values leave the current formatting.
                if (model.GetFooterText().abmo().acpu() == ChartLayoutOption.Auto)
                {
                    this.ApplyAreaFormat((Aspose.Cells.Drawing.Area)chart.Walls, model.GetFooterText().abmo());
                }

                if (model.GetFooterText().abmn().bgxn() == ChartLayoutOption.Auto)
                {
                    this.ApplyLineFormat(chart.Walls.Border, (LineStyle)model.GetFooterText().abmn(), chart);
                }

                if (model.GetLegendElement().cajz().acpu() == ChartLayoutOption.Auto)
                {
                    this.ApplyAreaFormat((Aspose.Cells.Drawing.Area)chart.Floor, model.GetLegendElement().cajz());
                }

                if (model.GetLegendElement().cajy().bgxn() == ChartLayoutOption.Auto)
                {
                    this.ApplyLineFormat(chart.Floor.Border, (LineStyle)model.GetLegendElement().cajy(), chart);
                }
            }
        }
    }

    /// <summary>
    /// Copies the element's fill and border onto the frame, but only the parts whose layout option
    /// is Auto.
    /// </summary>
    private void ApplyFrameFormat(Aspose.Cells.Charts.ChartFrame frame, ChartLabelElement element, Aspose.Cells.Charts.Chart chart)
    {
        if (element.GetRenderer().acpu() == ChartLayoutOption.Auto)
        {
            this.ApplyAreaFormat(frame.Area, element.GetRenderer());
        }

        if (element.GetLayout().bgxn() == ChartLayoutOption.Auto)
        {
            this.ApplyLineFormat(frame.Border, (LineStyle)element.GetLayout(), chart);
        }
    }

    /// <summary>
    /// Fills of kind Gradient, Texture, Picture, Pattern or Background, and an empty color, all set
    /// Formatting to None instead of copying a color; only a solid non-empty color reaches cdhr.
    /// Brushes whose option is not Auto leave the area untouched.
    /// </summary>
    private void ApplyAreaFormat(Aspose.Cells.Drawing.Area area, BrushFactory3 brush)
    {
        if (brush.acpu() == ChartLayoutOption.Auto)
        {
            switch (brush.bxdw())
            {
                case ElementKind2.Gradient:
                case ElementKind2.Texture:
                case ElementKind2.Picture:
                case ElementKind2.Pattern:
                case ElementKind2.Background:
                    area.Formatting = Aspose.Cells.Charts.FormattingType.None;
                    return;
            }

            if (brush.acpt().IsEmpty)
            {
                area.Formatting = Aspose.Cells.Charts.FormattingType.None;
                return;
            }

            area.cdhr(brush.acpt());
        }
    }

    /// <summary>
    /// Changes a line only while its formatting is Automatic. An empty color sets the formatting to
    /// None; otherwise the color is applied and, when cdtq() is false and the weight is non-zero,
    /// the weight is converted with 72 over the DPI, so a weight of 2 at 96 DPI becomes 1.5.
    /// </summary>
    private void ApplyLineFormat(Aspose.Cells.Drawing.Line line, LineStyle style, Aspose.Cells.Charts.Chart chart)
    {
        if (line.FormattingType == Aspose.Cells.Charts.ChartLineFormattingType.Automatic)
        {
            if (style.bgxp().IsEmpty)
            {
                line.cdth(ChartLineFormattingType.None);
                return;
            }
            else
            {
                line.cdth(style.bgxp());
                if (!line.cdtq() && style.bgxh().aeqd() != 0.0d)
                    line.cdtj(style.bgxh().aeqd() * 72d / UnitConverter3.GetDpi());
                return;
            }
        }
    }

    /// <summary>
    /// The marker type is mapped from the drawer's code only while the style is Automatic; fill and
    /// border are copied only when their layout option is Auto, and the border uses the chart
    /// returned by ccjx().
    /// </summary>
    private void ApplyMarkerFormat(Aspose.Cells.Charts.Marker marker, MarkerDrawer drawer)
    {
        if (marker.MarkerStyle == Aspose.Cells.Charts.ChartMarkerType.Automatic)
        {
            marker.ccjt(ChartEnumMapper.CodeToMarkerType(drawer.bpin()));
        }

        if (drawer.GetPrimaryPen().acpu() == ChartLayoutOption.Auto)
        {
            this.ApplyAreaFormat(marker.Area, drawer.GetPrimaryPen());
        }

        if (drawer.GetSecondaryPen().bgxn() == ChartLayoutOption.Auto)
        {
            this.ApplyLineFormat(marker.Border, (LineStyle)drawer.GetSecondaryPen(), marker.ccjx());
        }
    }

    /// <summary>
    /// The whole axis is skipped when bskr(), the value ApplyValueAxisData copies into IsVisible,
    /// is false. Title and display-unit frames that stay Automatic after copying are set to None,
    /// so they show no fill. Axis line and gridlines take their formats only when marked Auto, and
    /// cbrf receives the scale data last.
    /// </summary>
    private void ApplyAxisFormat(Aspose.Cells.Charts.Axis axis, ChartAxisScale scale)
    {
        if (scale.bskr())
        {
            if (axis.cbrq() != null)
            {
                this.ApplyFrameFormat((Aspose.Cells.Charts.ChartFrame)axis.Title, scale.GetLabelFormat().ajlp(), axis.cbrf());
                if (axis.Title.Area.Formatting == FormattingType.Automatic)
                    axis.Title.Area.Formatting = Aspose.Cells.Charts.FormattingType.None;
            }

            if (axis.cbrp() != null)
            {
                this.ApplyFrameFormat((Aspose.Cells.Charts.ChartFrame)axis.DisplayUnitLabel, scale.GetGridFormat().azyo(), axis.cbrf());
                if (axis.DisplayUnitLabel.Area.Formatting == FormattingType.Automatic)
                    axis.DisplayUnitLabel.Area.Formatting = Aspose.Cells.Charts.FormattingType.None;
            }

            if (scale.GetFormatOne().bgxn() == ChartLayoutOption.Auto)
            {
                this.ApplyLineFormat(axis.AxisLine, (LineStyle)scale.GetFormatOne(), axis.cbrf());
            }

            if (scale.GetFormatThree().bgxn() == ChartLayoutOption.Auto)
            {
                this.ApplyLineFormat(axis.MajorGridLines, (LineStyle)scale.GetFormatThree(), axis.cbrf());
            }

            if (scale.GetFormatFour().bgxn() == ChartLayoutOption.Auto)
            {
                this.ApplyLineFormat(axis.MinorGridLines, (LineStyle)scale.GetFormatFour(), axis.cbrf());
            }

            axis.cbrf((AxisLayoutData)scale);
        }
    }

    /// <summary>
    /// Creates the legend's list on first use and clears it before refilling, so entries from an
    /// earlier layout never remain; the list then holds each entry's bvik() value in the layout's
    /// order.
    /// </summary>
    private void ApplyLegendEntries(Aspose.Cells.Charts.Legend legend, TextCellLayout layout)
    {
        if (legend.ccii == null)
        {
            legend.ccii = new System.Collections.ArrayList();
        }

        legend.ccii.Clear();
        for (int index = 0; index < layout.GetValueFonts().Count; index++)
        {
            LegendEntry2 entry = (LegendEntry2)layout.GetValueFonts()[index];
            legend.ccii.Add(entry.bvik());
        }
    }

    /// <summary>
    /// Modern series pass. Each chart series is matched to a layout node by ccmm(); unmatched
    /// series are skipped. Formats are applied only when colors do not vary by point, then point
    /// values and data-label bounds are copied, then trendline formats and labels.
    /// </summary>
    private void ApplySeriesFormats(Aspose.Cells.Charts.SeriesCollection collection, FormatConditionList nodes, ChartTitle model)
    {
        ChartElement3 element;
        {
            for (int seriesIndex = 0; seriesIndex < collection.Count; seriesIndex++)
            {
                Series series = collection[seriesIndex];
                ChartSeriesNode node = this.FindSeriesNode(nodes, series.ccmm());
                if (node != null)
                {
                    series.cclm = node.GetSeriesName();
                    if (!collection.IsColorVaried)
                    {
                        // Line charts never take an area fill from the node, and Sunburst and
                        // Treemap series skip the border and marker steps entirely.
                        if (node.GetDataLabels().acpu() == ChartLayoutOption.Auto && node.GetChartType() != ChartType2.Line)
                            this.ApplyAreaFormat(series.Area, node.GetDataLabels());
                        if (node.GetChartType() != ChartType2.Sunburst && node.GetChartType() != ChartType2.Treemap)
                        {
                            if (node.aqev().bgxn() == ChartLayoutOption.Auto)
                            {
                                this.ApplyLineFormat(series.Border, node.aqev(), collection.ccoh());
                            }

                            if (series.ccnj() == null || series.Marker.MarkerStyle == ChartMarkerType.Automatic)
                                this.ApplyMarkerFormat(series.Marker, node.GetErrorBars());
                        }
                    }

                    {
                        Rectangle innerBounds;
                        Rectangle trendBounds;
                        // Point data is copied only when UpdateAllPoints is set or the series
                        // already holds point entries in ccdo; otherwise the whole point loop is
                        // skipped.
                        if (this.calculateOptions.UpdateAllPoints || series.Points.ccdo != null && series.Points.ccdo.Count > 0)
                        {
                            // The loop runs one step past the node's point count. That extra index
                            // is used only by PieBar and PiePie charts, where it takes
                            // node.GetChart() as its element; other chart types skip it with
                            // continue.
                            for (int pointIndex = 0; pointIndex <= node.aqfl().Count; pointIndex++)
                            {
                                if (collection.ccoh().Type != Aspose.Cells.Charts.ChartType.PieBar && collection.ccoh().Type != Aspose.Cells.Charts.ChartType.PiePie && pointIndex == node.aqfl().Count)
                                {
                                    continue;
                                }

                                element = node.GetSeriesCollection().opb(pointIndex);
                                if (pointIndex == node.aqfl().Count)
                                {
                                    element = node.GetChart();
                                }

                                // Without UpdateAllPoints, only indexes for which ccdr() returns
                                // true are written, so points not selected there keep their
                                // previous values.
                                if (this.calculateOptions.UpdateAllPoints || series.Points.ccdr(pointIndex))
                                {
                                    ChartPoint point = series.Points[pointIndex];
                                    if (point != null && element != null)
                                    {
                                        point.XValue = element.GetValue();
                                        point.ccdd(ChartEnumMapper.CodeToCellValue(element.GetBorderStyle()));
                                        point.YValue = element.GetTag();
                                        point.ccdc(ChartEnumMapper.CodeToCellValue(element.GetFillMode()));
                                        point.ccdc(element.GetBounds().X, element.GetBounds().Y);
                                        point.ccdd(element.GetBounds().Width, element.GetBounds().Height);
                                        point.ccde(element.GetOffsetX(), element.GetOffsetY());
                                        point.ccdc(element.GetOffsetZ());
                                        point.ccdc(element.PointsOrNull());
                                        point.ccdd(element.LabelsOrNull());
                                        point.ccde(element.OverlaysOrNull());
                                        // Point formats are applied when the point has its own
                                        // area, border or marker object, and also for pie,
                                        // sunburst and waterfall series even without them.
                                        if (point.ccdj() != null || point.ccdi() != null || point.ccdk() != null || ChartTypeHelper.IsPieOrSunburst(series.Type) || series.Type == Aspose.Cells.Charts.ChartType.Waterfall)
                                        {
                                            if (element.GetLineFormat().acpu() == ChartLayoutOption.Auto)
                                            {
                                                this.ApplyAreaFormat(point.Area, element.GetLineFormat());
                                            }

                                            if (element.GetFillFormat().bgxn() == ChartLayoutOption.Auto)
                                            {
                                                this.ApplyLineFormat(point.Border, (LineStyle)element.GetFillFormat(), collection.ccoh());
                                            }

                                            if (point.ccdk() == null || point.Marker.MarkerStyle == ChartMarkerType.Automatic)
                                                this.ApplyMarkerFormat(point.Marker, element.GetTextFormat());
                                        }

                                        // Label bounds are padded by bmix: Y moves up by bmix and
                                        // height grows by twice bmix, and when bvma() is true X
                                        // and width get the same treatment. The padded rectangle
                                        // goes to ccak and the unpadded aoec rectangle to ccaj,
                                        // both as fractions of the model.
                                        if (element.GetLabel2().bvni())
                                        {
                                            Rectangle labelBounds = new Rectangle(element.GetLabel2().bepg().aodv.X, element.GetLabel2().bepg().aodv.Y, element.GetLabel2().bepg().aodv.Width, element.GetLabel2().bepg().aodv.Height);
                                            if (element.GetLabel2().bvma())
                                            {
                                                labelBounds.X = labelBounds.X - DataLabelRenderer.bmix;
                                                labelBounds.Width = labelBounds.Width + 2 * DataLabelRenderer.bmix;
                                            }

                                            labelBounds.Y = labelBounds.Y - DataLabelRenderer.bmix;
                                            labelBounds.Height = labelBounds.Height + 2 * DataLabelRenderer.bmix;
                                            RectangleF labelRatio = this.ToRatio(labelBounds, model);
                                            point.DataLabels.ccak(labelRatio.X, labelRatio.Y, labelRatio.Width, labelRatio.Height);
                                            innerBounds = element.GetLabel2().bepg().aoec;
                                            RectangleF innerRatio = this.ToRatio(innerBounds, model);
                                            point.DataLabels.ccaj(innerRatio.X, innerRatio.Y, innerRatio.Width, innerRatio.Height);
                                            point.DataLabels.ccbb(element.GetLabel2().bepg().aoec.Width);
                                            point.DataLabels.ccbc(element.GetLabel2().bepg().aoec.Height);
                                        }
                                    }
                                }
                            }
                        }

                        // Pairs trendlines with layout containers by position and stops at the
                        // shorter of the two lists, so extra trendlines or containers are ignored.
                        for (int trendIndex = 0; trendIndex < series.TrendLines.Count && trendIndex < node.GetDataPoints().Count; trendIndex++)
                        {
                            Aspose.Cells.Charts.Trendline trendline = series.TrendLines[trendIndex];
                            DrawingContainer container = node.GetDataPoints().bbwe(trendIndex);
                            if (container != null)
                            {
                                if (container.GetFieldSet().bgxn() == ChartLayoutOption.Auto)
                                {
                                    this.ApplyLineFormat(trendline, (LineStyle)container.GetFieldSet(), collection.ccoh());
                                }

                                if (container.GetGroup().bvni())
                                {
                                    // Automatic label text is replaced only by non-empty layout
                                    // text; when it is replaced, any existing ccei() entries are
                                    // cleared so only the new text remains.
                                    if (trendline.DataLabels.IsAutoText && container.zfe().bvlx() != string.Empty)
                                    {
                                        trendline.DataLabels.ccem(container.zfe().bvlx());
                                        if (trendline.DataLabels.ccei() != null && trendline.DataLabels.ccei().Count > 0)
                                            trendline.DataLabels.ccei().Clear();
                                    }

                                    trendBounds = new Rectangle(container.GetGroup().bepg().aodv.X, container.GetGroup().bepg().aodv.Y, container.GetGroup().bepg().aodv.Width, container.GetGroup().bepg().aodv.Height);
                                    trendBounds.Y = trendBounds.Y - DataLabelRenderer.bmix;
                                    trendBounds.Height = trendBounds.Height + 2 * DataLabelRenderer.bmix;
                                    RectangleF trendRatio = this.ToRatio(trendBounds, model);
                                    trendline.DataLabels.ccak(trendRatio.X, trendRatio.Y, trendRatio.Width, trendRatio.Height);
                                    innerBounds = container.GetGroup().bepg().aoec;
                                    RectangleF innerRatio = this.ToRatio(innerBounds, model);
                                    trendline.DataLabels.ccaj(innerRatio.X, innerRatio.Y, innerRatio.Width, innerRatio.Height);
                                    trendline.DataLabels.ccbb(container.GetGroup().bepg().aoec.Width);
                                    trendline.DataLabels.ccbc(container.GetGroup().bepg().aoec.Height);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    private void LayoutDefault(Aspose.Cells.Charts.Chart chart)
    {
    }

    /// <summary>
    /// Classic frame overload: area and border are copied when the frame has no own format object
    /// or its format is still Automatic; explicit user formats are left alone.
    /// </summary>
    private void ApplyFrameFormat(Aspose.Cells.Charts.ChartFrame frame, DiagramElement element, Aspose.Cells.Charts.Chart chart)
    {
        if (frame.ccas() == null || frame.Area.Formatting == FormattingType.Automatic)
            this.ApplyAreaFormat(frame.Area, element.GetGeometry());
        if (frame.ccar() == null || frame.Border.FormattingType == Aspose.Cells.Charts.ChartLineFormattingType.Automatic)
            this.ApplyLineFormat(frame.Border, element.GetRenderer(), chart);
    }

    /// <summary>
    /// For an automatic area a non-empty default color becomes the foreground color. An empty color
    /// leaves the area unchanged and calls acpr(None) on the defaults object instead.
    /// </summary>
    private void ApplyAreaFormat(Aspose.Cells.Drawing.Area area, AreaDefaults defaults)
    {
        if (area.Formatting == FormattingType.Automatic)
        {
            if (defaults.acpt().IsEmpty)
            {
                defaults.acpr(ChartLayoutOption.None);
            }
            else
            {
                area.ForegroundColor = defaults.acpt();
            }
        }
    }

    /// <summary>
    /// Same rules as the other line overload, reading color and weight from an ElementRenderer.
    /// </summary>
    private void ApplyLineFormat(Aspose.Cells.Drawing.Line line, ElementRenderer renderer, Aspose.Cells.Charts.Chart chart)
    {
        if (line.FormattingType == Aspose.Cells.Charts.ChartLineFormattingType.Automatic)
        {
            if (renderer.bgxp().IsEmpty)
            {
                line.cdth(ChartLineFormattingType.None);
                return;
            }
            else
            {
                line.cdth(renderer.bgxp());
                if (!line.cdtq() && renderer.bgxh().aeqd() != 0.0d)
                    line.cdtj(renderer.bgxh().aeqd() * 72d / UnitConverter3.GetDpi());
                return;
            }
        }
    }

    /// <summary>
    /// Classic marker overload: the style is mapped only while Automatic, and fill and border are
    /// applied when the marker has no own format object or it is still automatic.
    /// </summary>
    private void ApplyMarkerFormat(Aspose.Cells.Charts.Marker marker, RenderContext3 context)
    {
        if (marker.MarkerStyle == Aspose.Cells.Charts.ChartMarkerType.Automatic)
        {
            marker.ccjt(ChartEnumMapper.CodeToMarkerType(context.bpin()));
        }

        if (marker.ccju() == null || marker.Area.Formatting == FormattingType.Automatic)
            this.ApplyAreaFormat(marker.Area, context.GetLayout());
        if (marker.ccjv() == null || marker.Border.FormattingType == Aspose.Cells.Charts.ChartLineFormattingType.Automatic)
            this.ApplyLineFormat(marker.Border, context.GetStyleCache(), marker.ccjx());
    }

    /// <summary>
    /// Classic series pass. Series are matched with FindSeries, and formats use the
    /// own-object-or-automatic test instead of Auto options. Every point is written regardless of
    /// UpdateAllPoints, and each trendline's line format is always offered to ApplyLineFormat,
    /// which still changes only automatic lines.
    /// </summary>
    private void ApplySeriesFormats(Aspose.Cells.Charts.SeriesCollection collection, SeriesCollection2 seriesList, ChartContext2 context)
    {
        {
            for (int seriesIndex = 0; seriesIndex < collection.Count; seriesIndex++)
            {
                Series series = collection[seriesIndex];
                ChartSeries source = this.FindSeries(seriesList, series.ccmm());
                if (source != null)
                {
                    series.cclm = source.GetSeriesName();
                    if (!collection.IsColorVaried)
                    {
                        if (series.ccmq() == null || series.Area.Formatting == FormattingType.Automatic)
                            this.ApplyAreaFormat(series.Area, source.azbc());
                        if (series.ccmr() == null || series.Border.FormattingType == Aspose.Cells.Charts.ChartLineFormattingType.Automatic)
                            this.ApplyLineFormat(series.Border, source.aqev(), collection.ccoh());
                        if (series.ccnj() == null || series.Marker.MarkerStyle == ChartMarkerType.Automatic)
                            this.ApplyMarkerFormat(series.Marker, source.azbd());
                    }

                    {
                        // As in the modern pass, the step past the last point is kept only for
                        // PieBar and PiePie, where the builder comes from azay() instead of the
                        // point list.
                        for (int pointIndex = 0; pointIndex <= source.azbe().Count; pointIndex++)
                        {
                            if (collection.ccoh().Type != Aspose.Cells.Charts.ChartType.PieBar && collection.ccoh().Type != Aspose.Cells.Charts.ChartType.PiePie && pointIndex == source.aqfl().Count)
                            {
                                continue;
                            }

                            ChartBuilder builder = source.azbe().bynd(pointIndex);
                            if (pointIndex == source.aqfl().Count)
                            {
                                builder = source.azay();
                            }

                            ChartPoint point = series.Points[pointIndex];
                            if (point != null && builder != null)
                            {
                                point.XValue = builder.GetValue();
                                point.YValue = builder.GetTag();
                                point.ccdc(builder.GetBounds().X, builder.GetBounds().Y);
                                point.ccdd(builder.GetBounds().Width, builder.GetBounds().Height);
                                point.ccde(builder.GetOffsetX(), builder.GetOffsetY());
                                point.ccdc(builder.GetOffsetZ());
                                point.ccdc((System.Collections.IList)builder.Entries);
                                point.ccdd((System.Collections.IList)builder.Series);
                                point.ccde((System.Collections.IList)builder.Overlays);
                                // Point-level formats are applied only when the point already has
                                // its own area, border or marker object; points without any of
                                // them inherit the series formatting.
                                if (point.ccdj() != null || point.ccdi() != null || point.ccdk() != null)
                                {
                                    if (point.ccdj() == null || point.Area.Formatting == FormattingType.Automatic)
                                        this.ApplyAreaFormat(point.Area, builder.GetFormat());
                                    if (point.ccdi() == null || point.Border.FormattingType == Aspose.Cells.Charts.ChartLineFormattingType.Automatic)
                                        this.ApplyLineFormat(point.Border, builder.GetLayout(), collection.ccoh());
                                    if (point.ccdk() == null || point.Marker.MarkerStyle == ChartMarkerType.Automatic)
                                        this.ApplyMarkerFormat(point.Marker, builder.GetAxis());
                                }

                                if (builder.GetLabelSet().bvni())
                                {
                                    Rectangle labelBounds = new Rectangle(builder.GetLabelSet().scj().aodv.X, builder.GetLabelSet().scj().aodv.Y, builder.GetLabelSet().scj().aodv.Width, builder.GetLabelSet().scj().aodv.Height);
                                    if (builder.GetLabelSet().bvma())
                                    {
                                        labelBounds.X = labelBounds.X - DataLabelRenderer.bmix;
                                        labelBounds.Width = labelBounds.Width + 2 * DataLabelRenderer.bmix;
                                    }

                                    labelBounds.Y = labelBounds.Y - DataLabelRenderer.bmix;
                                    labelBounds.Height = labelBounds.Height + 2 * DataLabelRenderer.bmix;
                                    RectangleF labelRatio = this.ToRatio(labelBounds, context);
                                    point.DataLabels.ccak(labelRatio.X, labelRatio.Y, labelRatio.Width, labelRatio.Height);
                                    Rectangle innerBounds = builder.GetLabelSet().scj().aoec;
                                    RectangleF innerRatio = this.ToRatio(innerBounds, context);
                                    point.DataLabels.ccaj(innerRatio.X, innerRatio.Y, innerRatio.Width, innerRatio.Height);
                                    point.DataLabels.ccbb(builder.GetLabelSet().scj().aoec.Width);
                                    point.DataLabels.ccbc(builder.GetLabelSet().scj().aoec.Height);
                                }
                            }
                        }
                    }

                    {
                        for (int trendIndex = 0; trendIndex < series.TrendLines.Count && trendIndex < source.azbf().Count; trendIndex++)
                        {
                            Aspose.Cells.Charts.Trendline trendline = series.TrendLines[trendIndex];
                            SeriesChartPart part = source.azbf().nkr(trendIndex);
                            if (part != null)
                            {
                                this.ApplyLineFormat(trendline, part.GetChart(), collection.ccoh());
                                if (part.GetAnchor().bvni())
                                {
                                    if (trendline.DataLabels.IsAutoText && part.zfe().bvlx() != string.Empty)
                                    {
                                        trendline.DataLabels.ccem(part.zfe().bvlx());
                                        if (trendline.DataLabels.ccei() != null && trendline.DataLabels.ccei().Count > 0)
                                            trendline.DataLabels.ccei().Clear();
                                    }

                                    Rectangle trendBounds = new Rectangle(part.GetAnchor().scj().aodv.X, part.GetAnchor().scj().aodv.Y, part.GetAnchor().scj().aodv.Width, part.GetAnchor().scj().aodv.Height);
                                    trendBounds.Y = trendBounds.Y - DataLabelRenderer.bmix;
                                    trendBounds.Height = trendBounds.Height + 2 * DataLabelRenderer.bmix;
                                    RectangleF trendRatio = this.ToRatio(trendBounds, context);
                                    trendline.DataLabels.ccak(trendRatio.X, trendRatio.Y, trendRatio.Width, trendRatio.Height);
                                    Rectangle innerBounds = part.GetAnchor().scj().aoec;
                                    RectangleF innerRatio = this.ToRatio(innerBounds, context);
                                    trendline.DataLabels.ccaj(innerRatio.X, innerRatio.Y, innerRatio.Width, innerRatio.Height);
                                    trendline.DataLabels.ccbb(part.GetAnchor().scj().aoec.Width);
                                    trendline.DataLabels.ccbc(part.GetAnchor().scj().aoec.Height);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fast path assumes the series at position index has that id; on a mismatch it falls back to a
    /// binary search over the whole list. An index at or above Count returns null without
    /// searching.
    /// </summary>
    private ChartSeries FindSeries(SeriesCollection2 seriesList, int index)
    {
        if (index < seriesList.Count)
        {
            ChartSeries candidate = seriesList.bzoj(index);
            if (candidate.aqfe() == index)
                return candidate;
            else
            {
                return this.BinarySearchSeries(seriesList, index, 0, seriesList.Count - 1);
            }
        }

        return null;
    }

    /// <summary>
    /// Recursive search that relies on GetIndex() values rising along the list. Spans of one or two
    /// items are compared directly; larger spans check the last item, then the middle, and recurse
    /// on the half that can still hold the index, dropping the ends already checked.
    /// </summary>
    private ChartSeries BinarySearchSeries(SeriesCollection2 seriesList, int index, int low, int high)
    {
        int span = high - low;
        switch (span)
        {
            case 0:
                {
                    ChartSeries only = seriesList.bzoj(low);
                    if (index == only.GetIndex())
                        return only;
                    else
                    {
                        return null;
                    }
                }

            case 1:
                {
                    ChartSeries lower = seriesList.bzoj(low);
                    ChartSeries upper = seriesList.bzoj(high);
                    if (index == lower.GetIndex())
                        return lower;
                    if (index == upper.GetIndex())
                        return upper;
                    return null;
                }

            default:
                {
                    ChartSeries first = seriesList.bzoj(low);
                    ChartSeries last = seriesList.bzoj(high);
                    if (index > last.GetIndex())
                        return null;
                    else if (index == last.GetIndex())
                        return last;
                    else if (index > first.GetIndex() && index < last.GetIndex())
                    {
                        // Example with indexes [0, 2, 5, 7, 9] searching 7: the middle item at
                        // position 2 holds 5, so the search recurses on positions 3 to 3, finds 7
                        // and returns it; searching 6 the same way ends with null.
                        int middle = (high + low) / 2;
                        ChartSeries pivot = seriesList.bzoj(middle);
                        if (index > pivot.GetIndex())
                        {
                            if (high - middle == 1)
                                return null;
                            else
                            {
                                return this.BinarySearchSeries(seriesList, index, middle + 1, high - 1);
                            }
                        }
                        else if (index == pivot.GetIndex())
                            return pivot;
                        else if (middle - low == 1)
                            return null;
                        else
                        {
                            return this.BinarySearchSeries(seriesList, index, low + 1, middle - 1);
                        }
                    }
                    else if (index == first.GetIndex())
                        return first;
                    else
                    {
                        return null;
                    }
                }
        }
    }

    /// <summary>
    /// Classic overload: when bskr() is true the axis receives the layout data through cbrf;
    /// otherwise the axis is left unchanged.
    /// </summary>
    private void ApplyAxisFormat(Aspose.Cells.Charts.Axis axis, SheetComponentSet data)
    {
        if (data.bskr())
        {
            axis.cbrf((AxisLayoutData)data);
        }
    }
}
