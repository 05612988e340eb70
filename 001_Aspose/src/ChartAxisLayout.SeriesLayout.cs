/*
 * Lays out and draws the series, grids, labels, axes, axis titles, data table and legend of a
 * two-dimensional chart, and prepares axis visibility and per-series render types beforehand.
 * LayoutSeries is the main path. It arranges the chart if needed and splits the series into
 * primary and secondary axis groups. It computes axis origins inside the plot's inner bounds,
 * draws the grids, and sends each series in draw order to a type-specific layout routine that
 * returns label items. Error bars, trendlines, labels, axes, axis titles, the data table and the
 * legend follow in a fixed order. ResetEmptySeriesLabels maps source chart types to a smaller set
 * of render types through NormalizeItemKinds. The remaining helpers adjust axis state from the
 * render types present, and text drawing is wrapped in save and restore calls on the render
 * context's text hint.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

internal sealed partial class ChartAxisLayout
{
  /// <summary>
  /// Painter's order matters here: anything drawn later covers what came before. Grids go first,
  /// then series bodies, error bars, trendlines, labels, the title, axes, trendline equations, axis
  /// titles, the data table and the legend. The method returns early, drawing nothing beyond
  /// trendline calculation, when there are no series, no points, or no primary series.
  /// </summary>
  internal static void LayoutSeries(ChartContext2 context)
  {
    // Arrangement has to happen before the plot area, axes or series are read below.
    if (!context.IsArranged)
      ChartAxisLayout.ArrangeChart(context);
    // Trendlines are calculated before the empty-data check, so they are computed even when the
    // method returns without drawing.
    TrendlineRenderer.CalculateTrendlines(context);
    RenderContext graphics = context.GetRenderContext();
    SeriesCollection2 allSeries = context.GetSeries();
    // CountMaxPoints gives the largest point count across the lists; zero means no series has
    // points to lay out.
    if (context.GetSeries().Count == 0 || ChartAxisLayout.CountMaxPoints(allSeries.GetPointLists()) == 0)
      return;
    // Any series whose group is not Primary is treated as secondary.
    SeriesCollection2 primarySeries = new SeriesCollection2(context);
    SeriesCollection2 secondarySeries = new SeriesCollection2(context);
    foreach (ChartSeries series in allSeries)
    {
      if (series.GetAxisGroup() == AxisGroup.Primary)
        primarySeries.Add(series);
      else
        secondarySeries.Add(series);
    }
    // When every series is on the secondary group, nothing is drawn at all.
    if (primarySeries.Count == 0)
      return;
    ChartSeries primaryFirst = primarySeries.GetItem(0);
    // A placeholder Column series with no data, so secondaryFirst always refers to an object even
    // when the secondary group is empty; its render type then drives the secondary orientation and
    // grid choices.
    ChartSeries secondaryFirst = new ChartSeries(context, null, ChartType2.Column);
    if (secondarySeries.Count > 0)
      secondaryFirst = secondarySeries.GetItem(0);
    bool primaryHorizontal = ChartAxisLayout.IsHorizontalChartType(primaryFirst.GetRenderType());
    bool secondaryHorizontal = ChartAxisLayout.IsHorizontalChartType(secondaryFirst.GetRenderType());
    int primaryPointCount = ChartAxisLayout.CountMaxPoints(primarySeries.GetPointLists());
    int secondaryPointCount = ChartAxisLayout.CountMaxPoints(secondarySeries.GetPointLists());
    // Read before the plot area is laid out below; when true, the series layout loop is skipped,
    // but grids, axes, titles and the legend are still drawn.
    bool plotEmpty = context.GetPlotArea().IsEmpty();
    // Only the Pie and PieExploded source types reset the plot layout; other pie variants such as
    // Pie3D go through LayoutPlotArea like axis charts.
    if (primaryFirst.GetSourceType() == ChartType2.Pie || primaryFirst.GetSourceType() == ChartType2.PieExploded)
      context.GetPlotArea().ResetLayout();
    else
      ChartDrawing.LayoutPlotArea(graphics, context.GetPlotArea());
    // Rectangle is a value type, so plot is a snapshot of the inner bounds taken after layout;
    // later code rereads InnerBounds when it needs the live value.
    Rectangle plot = context.GetPlotArea().InnerBounds;
    // Each value axis gets an origin along the plot's X range and along its Y range. Bar-type
    // series and their trendlines use the X origin, while the other series types use the Y origin.
    float primaryValueX = ChartAxisLayout.GetAxisOrigin(context.GetPrimaryValueAxis(), plot.X, plot.Width, primaryHorizontal);
    double primaryCross = context.GetPrimaryValueAxis().GetCrossValue();
    float secondaryValueX = ChartAxisLayout.GetAxisOrigin(context.GetSecondaryValueAxis(), plot.X, plot.Width, secondaryHorizontal);
    double secondaryCross = context.GetSecondaryValueAxis().GetCrossValue();
    float primaryValueY = ChartAxisLayout.GetAxisOrigin(context.GetPrimaryValueAxis(), plot.Y, plot.Height, primaryHorizontal);
    float secondaryValueY = ChartAxisLayout.GetAxisOrigin(context.GetSecondaryValueAxis(), plot.Y, plot.Height, secondaryHorizontal);
    // Category origins depend on the group's series as well as the axis, so the secondary origin
    // is computed from the possibly empty secondary collection.
    float primaryCategoryY = ChartAxisLayout.GetCategoryOrigin(context.GetPrimaryCategoryAxis(), plot.Y, plot.Height, primaryHorizontal, primarySeries);
    float secondaryCategoryY = ChartAxisLayout.GetCategoryOrigin(context.GetSecondaryCategoryAxis(), plot.Y, plot.Height, secondaryHorizontal, secondarySeries);
    float primaryCategoryX = 0.0f;
    float secondaryCategoryX = 0.0f;
    // For bubble and scatter charts the category axis is positioned with GetAxisOrigin, like a
    // value axis, with the orientation flag inverted, instead of from category slots.
    if (primaryFirst.GetRenderType() == ChartType2.Bubble || primaryFirst.GetRenderType() == ChartType2.Scatter)
    {
      primaryCategoryX = ChartAxisLayout.GetAxisOrigin(context.GetPrimaryCategoryAxis(), plot.X, plot.Width, !primaryHorizontal);
    }
    else
    {
      primaryCategoryX = ChartAxisLayout.GetCategoryOrigin(context.GetPrimaryCategoryAxis(), plot.X, plot.Width, primaryHorizontal, primarySeries);
    }
    if (secondaryFirst.GetRenderType() == ChartType2.Bubble || secondaryFirst.GetRenderType() == ChartType2.Scatter)
      secondaryCategoryX = ChartAxisLayout.GetAxisOrigin(context.GetSecondaryCategoryAxis(), plot.X, plot.Width, !secondaryHorizontal);
    else
      secondaryCategoryX = ChartAxisLayout.GetCategoryOrigin(context.GetSecondaryCategoryAxis(), plot.X, plot.Width, secondaryHorizontal, secondarySeries);
    // A radial first series gets a polar grid sized by the group's point count; any other type
    // gets category and value grid lines.
    if (primaryFirst.IsRadial())
      AxisRenderer.DrawPolarGrid(graphics, context.GetPrimaryValueAxis(), plot, primaryPointCount);
    else
    {
      AxisRenderer.DrawGridLines(graphics, context.GetPrimaryCategoryAxis(), plot, primaryHorizontal, primaryFirst);
      AxisRenderer.DrawGridLines(graphics, context.GetPrimaryValueAxis(), plot, primaryHorizontal, primaryFirst);
    }
    // With an empty secondary group, this branch runs against the placeholder Column series.
    if (secondaryFirst.IsRadial())
      AxisRenderer.DrawPolarGrid(graphics, context.GetSecondaryValueAxis(), plot, secondaryPointCount);
    else
    {
      AxisRenderer.DrawGridLines(graphics, context.GetSecondaryCategoryAxis(), plot, secondaryHorizontal, secondaryFirst);
      AxisRenderer.DrawGridLines(graphics, context.GetSecondaryValueAxis(), plot, secondaryHorizontal, secondaryFirst);
    }
    // Data labels, point labels and trendline label anchors all receive the plot's inner size, so
    // their layout can resolve positions against it when they are drawn later. The point loop runs
    // to the series' value count and fetches a point object for each value index.
    for (int index = 0; index < allSeries.Count; ++index)
    {
      ChartLabel seriesLabel = (ChartLabel) allSeries.GetItem(index).GetDataLabels();
      seriesLabel.GetLayout().SetPlotWidth(context.GetPlotArea().InnerBounds.Width);
      seriesLabel.GetLayout().SetPlotHeight(context.GetPlotArea().InnerBounds.Height);
      for (int pointIndex = 0; pointIndex < allSeries[index].GetValues().Count; ++pointIndex)
      {
        ChartLabel pointLabel = allSeries.GetItem(index).GetPoints().GetPoint(pointIndex).GetDataLabel();
        pointLabel.GetLayout().SetPlotWidth(context.GetPlotArea().InnerBounds.Width);
        pointLabel.GetLayout().SetPlotHeight(context.GetPlotArea().InnerBounds.Height);
      }
      for (int trendlineIndex = 0; trendlineIndex < allSeries.GetItem(index).GetTrendlines().Count; ++trendlineIndex)
      {
        SeriesChartPart trendline = allSeries.GetItem(index).GetTrendlines().GetTrendline(trendlineIndex);
        trendline.GetAnchor().GetLayout().SetPlotWidth(context.GetPlotArea().InnerBounds.Width);
        trendline.GetAnchor().GetLayout().SetPlotHeight(context.GetPlotArea().InnerBounds.Height);
      }
    }
    // Per-series working values are overwritten at the top of each iteration from the series' axis
    // group.
    int pointCount = 0;
    float valueX = 0.0f;
    float valueY = 0.0f;
    double crossValue = 0.0;
    // Series are laid out in draw order, which governs which series paint over which.
    IList drawOrder = allSeries.GetDrawOrder();
    // Label items collected in these four lists are drawn only after all series, error bars and
    // trendlines, so no later series covers a label.
    ArrayList columnItems = new ArrayList();
    ArrayList lineItems = new ArrayList();
    ArrayList barItems = new ArrayList();
    ArrayList radialItems = new ArrayList();
    // Only the first Pie-kind and the first Doughnut-kind series in draw order reach the pie
    // renderer; later ones fall through to the remaining checks in the chain.
    bool pieDrawn = false;
    bool doughnutDrawn = false;
    // Type groups matched by IsAnyRenderType, so marker variants share the layout routine of their
    // plain type.
    ChartType2[] lineTypes = new ChartType2[2]
    {
      ChartType2.Line,
      ChartType2.LineWithMarkers
    };
    ChartType2[] stackedLineTypes = new ChartType2[2]
    {
      ChartType2.LineStacked,
      ChartType2.LineStackedWithMarkers
    };
    ChartType2[] percentLineTypes = new ChartType2[2]
    {
      ChartType2.LinePercentStacked,
      ChartType2.LinePercentStackedWithMarkers
    };
    ChartType2[] bubbleTypes = new ChartType2[2]
    {
      ChartType2.Bubble,
      ChartType2.Bubble3D
    };
    // When the plot was empty before layout, the whole loop is skipped.
    for (int index = 0; index < drawOrder.Count && !plotEmpty; ++index)
    {
      ChartSeries series = (ChartSeries) drawOrder[index];
      if (series.GetAxisGroup() == AxisGroup.Primary)
      {
        pointCount = primaryPointCount;
        valueX = primaryValueX;
        crossValue = primaryCross;
        valueY = primaryValueY;
      }
      else
      {
        pointCount = secondaryPointCount;
        valueX = secondaryValueX;
        crossValue = secondaryCross;
        valueY = secondaryValueY;
      }
      // A shared value axis replaces the group's value origin and cross value with those of
      // whichever axis is shared, but the point count still comes from the series' own group.
      if (context.UseSharedValueAxis)
      {
        if (context.GetPrimaryValueAxis() == context.SharedValueAxis)
        {
          valueX = primaryValueX;
          crossValue = primaryCross;
          valueY = primaryValueY;
        }
        else
        {
          valueX = secondaryValueX;
          crossValue = secondaryCross;
          valueY = secondaryValueY;
        }
      }
      // The checks run top to bottom and the first match wins. Exact render-type checks come
      // first, IsKindOf covers the scatter, pie and doughnut families, and radar and bubble types
      // come last. Pie and doughnut add no label items here.
      if (series.IsRenderType(ChartType2.Column))
      {
        ArrayList clusteredColumns = ArcRenderer.LayoutClusteredColumns(graphics, series, plot, valueY, crossValue, pointCount);
        columnItems.AddRange((ICollection) clusteredColumns);
      }
      else if (series.IsRenderType(ChartType2.ColumnStacked))
      {
        ArrayList stackedColumns = ArcRenderer.LayoutBars(graphics, series, plot, pointCount);
        columnItems.AddRange((ICollection) stackedColumns);
      }
      else if (series.IsRenderType(ChartType2.ColumnPercentStacked))
      {
        ArrayList percentColumns = ArcRenderer.LayoutPercentColumns(graphics, series, plot, pointCount);
        columnItems.AddRange((ICollection) percentColumns);
      }
      else if (series.IsAnyRenderType(lineTypes))
      {
        ArrayList lines = ArcRenderer.LayoutColumns(graphics, series, plot, valueY, crossValue, pointCount);
        lineItems.AddRange((ICollection) lines);
      }
      else if (series.IsAnyRenderType(stackedLineTypes))
      {
        ArrayList stackedLines = ArcRenderer.LayoutStackedLines(graphics, series, plot, valueY, pointCount);
        lineItems.AddRange((ICollection) stackedLines);
      }
      else if (series.IsAnyRenderType(percentLineTypes))
      {
        ArrayList percentLines = ArcRenderer.LayoutPercentLines(graphics, series, plot, valueY, pointCount);
        lineItems.AddRange((ICollection) percentLines);
      }
      else if (series.IsRenderType(ChartType2.Bar))
      {
        // Bars run their value axis horizontally, so they take the X value origin instead of the Y
        // one.
        ArrayList arrayList = ChartSeriesRenderer.LayoutClusteredBars(graphics, context, series, plot, valueX, crossValue, pointCount);
        barItems.AddRange((ICollection) arrayList);
      }
      else if (series.IsRenderType(ChartType2.BarStacked))
      {
        ArrayList arrayList = ChartSeriesRenderer.LayoutBarsBySeries(graphics, context, series, plot, pointCount);
        barItems.AddRange((ICollection) arrayList);
      }
      else if (series.IsRenderType(ChartType2.BarPercentStacked))
      {
        ArrayList arrayList = ChartSeriesRenderer.LayoutPercentBars(graphics, context, series, plot, pointCount);
        barItems.AddRange((ICollection) arrayList);
      }
      else if (series.IsKindOf(ChartType2.Scatter))
      {
        // Scatter points go into the line label list, alongside line, area and bubble items.
        ArrayList arrayList = ChartPointLayout.LayoutPoints(graphics, series, plot, valueY, crossValue, pointCount);
        lineItems.AddRange((ICollection) arrayList);
      }
      else if (series.IsRenderType(ChartType2.Area))
      {
        ArrayList arrayList = LinePainter.LayoutAreas(graphics, context, series, plot, valueY, crossValue, pointCount);
        lineItems.AddRange((ICollection) arrayList);
      }
      else if (series.IsRenderType(ChartType2.AreaStacked))
      {
        ArrayList arrayList = LinePainter.LayoutStackedAreas(graphics, context, series, plot, valueY, pointCount);
        lineItems.AddRange((ICollection) arrayList);
      }
      else if (series.IsRenderType(ChartType2.AreaPercentStacked))
      {
        ArrayList arrayList = LinePainter.LayoutPercentAreas(graphics, context, series, plot, valueY, pointCount);
        lineItems.AddRange((ICollection) arrayList);
      }
      else if (series.IsKindOf(ChartType2.Pie) && !pieDrawn)
      {
        PieChartRenderer2.RenderSeriesElement(graphics, plot, series);
        pieDrawn = true;
      }
      else if (series.IsKindOf(ChartType2.Doughnut) && !doughnutDrawn)
      {
        PieChartRenderer2.RenderSeriesElement(graphics, plot, series);
        doughnutDrawn = true;
      }
      else if (series.IsRadial())
      {
        ArrayList arrayList = RadarRenderer.LayoutRadarSeries(graphics, series, plot, pointCount);
        radialItems.AddRange((ICollection) arrayList);
      }
      else if (series.IsAnyRenderType(bubbleTypes))
      {
        ArrayList arrayList = BubblePainter.LayoutBubbles(graphics, series, plot, valueY, crossValue, pointCount);
        lineItems.AddRange((ICollection) arrayList);
      }
    }
    // Error bars are drawn after every series body, X bars before Y bars for each series.
    for (int index = 0; index < drawOrder.Count; ++index)
    {
      ChartSeries series = (ChartSeries) drawOrder[index];
      ErrorBarRenderer.DrawErrorBars(graphics, series.GetXErrorBars(), series.GetRenderType(), plot);
      ErrorBarRenderer.DrawErrorBars(graphics, series.GetYErrorBars(), series.GetRenderType(), plot);
    }
    // The group origins are recomputed here without the shared value axis override applied in the
    // layout loop.
    for (int index = 0; index < drawOrder.Count; ++index)
    {
      ChartSeries series = (ChartSeries) drawOrder[index];
      if (series.GetAxisGroup() == AxisGroup.Primary)
      {
        pointCount = primaryPointCount;
        valueX = primaryValueX;
        crossValue = primaryCross;
        valueY = primaryValueY;
      }
      else
      {
        pointCount = secondaryPointCount;
        valueX = secondaryValueX;
        crossValue = secondaryCross;
        valueY = secondaryValueY;
      }
      if (series.GetTrendlines().Count > 0)
      {
        // All three bar render types take the X value origin and the vertical trendline routine;
        // every other type uses the Y origin.
        if (series.GetRenderType() == ChartType2.Bar || series.GetRenderType() == ChartType2.BarStacked || series.GetRenderType() == ChartType2.BarPercentStacked)
          TrendlineRenderer.DrawVerticalTrendlines(graphics, series, plot, valueX, crossValue);
        else
          TrendlineRenderer.DrawSeriesTrendlines(graphics, series, plot, valueY, crossValue);
      }
    }
    // Each label list goes to the renderer matching the layout routines that produced it.
    ArcRenderer.DrawColumnLabels(graphics, context, columnItems);
    ArcRenderer.DrawDataLabels(graphics, context, lineItems);
    ChartSeriesRenderer.DrawBarLabels(graphics, context, plot, barItems);
    RadarRenderer.DrawRadarLabels(graphics, context, radialItems);
    if (context.GetTitle().IsVisible())
      context.GetTitle().Render();
    GraphicsState savedState = null;
    bool stateSaved = false;
    // Text is switched to antialiased hinting only when the chart area's text format asks for it
    // and the context is not already using it. The saved state is restored after the axes are
    // drawn.
    if (context.GetChartArea().GetTextFormat().IsAntiAliased() && context.GetRenderContext().TextHint() != TextRenderingHint.AntiAlias)
    {
      savedState = context.GetRenderContext().Save();
      stateSaved = true;
      context.GetRenderContext().ApplyTextHinting(TextRenderingHint.AntiAlias, false);
    }
    // A radial primary series draws its radial labels even when the category axis is hidden.
    // Otherwise a horizontal group draws a vertical category axis at the X value origin.
    // Category-aligned series without mixed scatter use DrawValueAxis2, and everything else uses
    // DrawCategoryAxis.
    if (primaryFirst.IsRadial())
      AxisRenderer.DrawRadialLabels(graphics, primarySeries, context.GetPrimaryCategoryAxis(), plot);
    else if (context.GetPrimaryCategoryAxis().IsVisible())
    {
      if (primaryHorizontal)
        AxisRenderer.DrawVerticalCategoryAxis(graphics, context.GetPrimaryCategoryAxis(), context.GetPrimaryValueAxis().IsReversed(), primaryValueX, plot, primaryPointCount);
      else if (primaryFirst.IsCategoryAligned() && !context.GetPrimaryCategoryAxis().HasMixedScatter)
        AxisRenderer.DrawValueAxis2(graphics, context.GetPrimaryCategoryAxis(), context.GetPrimaryValueAxis().IsReversed(), primaryValueY, plot, primaryFirst);
      else
        AxisRenderer.DrawCategoryAxis(graphics, context.GetPrimaryCategoryAxis(), context.GetPrimaryValueAxis().IsReversed(), primaryValueY, plot, primaryPointCount, primaryHorizontal);
    }
    if (secondaryFirst.IsRadial())
      AxisRenderer.DrawRadialLabels(graphics, secondarySeries, context.GetSecondaryCategoryAxis(), plot);
    else if (context.GetSecondaryCategoryAxis().IsVisible())
    {
      // Unlike the primary branch, the secondary branch does not consult HasMixedScatter before
      // choosing DrawValueAxis2.
      if (secondaryHorizontal)
        AxisRenderer.DrawVerticalCategoryAxis(graphics, context.GetSecondaryCategoryAxis(), context.GetSecondaryValueAxis().IsReversed(), secondaryValueX, plot, secondaryPointCount);
      else if (secondaryFirst.IsCategoryAligned())
        AxisRenderer.DrawValueAxis2(graphics, context.GetSecondaryCategoryAxis(), context.GetSecondaryValueAxis().IsReversed(), secondaryValueY, plot, secondaryFirst);
      else
        AxisRenderer.DrawCategoryAxis(graphics, context.GetSecondaryCategoryAxis(), context.GetSecondaryValueAxis().IsReversed(), secondaryValueY, plot, secondaryPointCount, secondaryHorizontal);
    }
    // In a horizontal group the value axis is drawn at the category Y origin. A radial group gets
    // a radial grid, and any other group gets axis labels at the category X origin.
    if (context.GetPrimaryValueAxis().IsVisible())
    {
      if (primaryHorizontal)
        AxisRenderer.DrawValueAxis(graphics, context.GetPrimaryValueAxis(), context.GetPrimaryCategoryAxis().IsReversed(), primaryCategoryY, plot, primaryFirst);
      else if (primaryFirst.IsRadial())
        AxisRenderer.DrawRadialGrid(graphics, primarySeries, context.GetPrimaryValueAxis(), plot);
      else
        AxisRenderer.DrawAxisLabels(graphics, context.GetPrimaryValueAxis(), context.GetPrimaryCategoryAxis().IsReversed(), primaryCategoryX, plot, primaryFirst);
    }
    if (context.GetSecondaryValueAxis().IsVisible())
    {
      if (secondaryHorizontal)
        AxisRenderer.DrawValueAxis(graphics, context.GetSecondaryValueAxis(), context.GetSecondaryCategoryAxis().IsReversed(), secondaryCategoryY, plot, secondaryFirst);
      else if (secondaryFirst.IsRadial())
        AxisRenderer.DrawRadialGrid(graphics, secondarySeries, context.GetSecondaryValueAxis(), plot);
      else
        AxisRenderer.DrawAxisLabels(graphics, context.GetSecondaryValueAxis(), context.GetSecondaryCategoryAxis().IsReversed(), secondaryCategoryX, plot, secondaryFirst);
    }
    // Restores only when the state was actually saved above, so an already antialiased context is
    // left untouched.
    if (context.GetChartArea().GetTextFormat().IsAntiAliased() && stateSaved)
      context.GetRenderContext().RestoreState(savedState);
    // Trendline equations are drawn after the axes, so axis text does not cover them.
    for (int index = 0; index < drawOrder.Count; ++index)
    {
      ChartSeries series = (ChartSeries) drawOrder[index];
      TrendlineRenderer.DrawTrendlineEquations(graphics, series);
    }
    // Each axis title gets the plot's inner size before it renders.
    if (context.GetPrimaryCategoryAxis().GetCharts().IsVisible())
    {
      context.GetPrimaryCategoryAxis().GetCharts().GetLayout().SetPlotHeight(context.GetPlotArea().InnerBounds.Height);
      context.GetPrimaryCategoryAxis().GetCharts().GetLayout().SetPlotWidth(context.GetPlotArea().InnerBounds.Width);
      context.GetPrimaryCategoryAxis().GetCharts().Render();
    }
    if (context.GetPrimaryValueAxis().GetCharts().IsVisible())
    {
      context.GetPrimaryValueAxis().GetCharts().GetLayout().SetPlotHeight(context.GetPlotArea().InnerBounds.Height);
      context.GetPrimaryValueAxis().GetCharts().GetLayout().SetPlotWidth(context.GetPlotArea().InnerBounds.Width);
      context.GetPrimaryValueAxis().GetCharts().Render();
    }
    // Secondary axis titles render only when the secondary group has series, even if they are
    // marked visible.
    if (context.GetSecondaryCategoryAxis().GetCharts().IsVisible() && secondarySeries.Count > 0)
    {
      context.GetSecondaryCategoryAxis().GetCharts().GetLayout().SetPlotHeight(context.GetPlotArea().InnerBounds.Height);
      context.GetSecondaryCategoryAxis().GetCharts().GetLayout().SetPlotWidth(context.GetPlotArea().InnerBounds.Width);
      context.GetSecondaryCategoryAxis().GetCharts().Render();
    }
    if (context.GetSecondaryValueAxis().GetCharts().IsVisible() && secondarySeries.Count > 0)
    {
      context.GetSecondaryValueAxis().GetCharts().GetLayout().SetPlotHeight(context.GetPlotArea().InnerBounds.Height);
      context.GetSecondaryValueAxis().GetCharts().GetLayout().SetPlotWidth(context.GetPlotArea().InnerBounds.Width);
      context.GetSecondaryValueAxis().GetCharts().Render();
    }
    // The data table uses its own antialias save and restore, independent of the one used for the
    // axes.
    if (context.HasDataTable())
    {
      savedState = null;
      stateSaved = false;
      if (context.GetChartArea().GetTextFormat().IsAntiAliased() && context.GetRenderContext().TextHint() != TextRenderingHint.AntiAlias)
      {
        savedState = context.GetRenderContext().Save();
        stateSaved = true;
        context.GetRenderContext().ApplyTextHinting(TextRenderingHint.AntiAlias, false);
      }
      // For a category axis or a date chart type, only the table's X and width are aligned to the
      // plot, and its Y is left as is. Otherwise its top is also moved to the plot's bottom edge.
      if (ChartAxisLayout.ShouldUseCategoryAxis(context.GetPrimaryCategoryAxis()) || ChartAxisLayout.IsDateChartType(context.GetChartType()))
      {
        context.GetDataTable().Bounds.X = context.GetPlotArea().InnerBounds.X;
        context.GetDataTable().Bounds.Width = context.GetPlotArea().InnerBounds.Width;
      }
      else
      {
        context.GetDataTable().Bounds.X = context.GetPlotArea().InnerBounds.X;
        context.GetDataTable().Bounds.Y = context.GetPlotArea().InnerBounds.Bottom;
        context.GetDataTable().Bounds.Width = context.GetPlotArea().InnerBounds.Width;
      }
      GridPainter.DrawGrid(graphics, context.GetDataTable(), context.GetDataTable().Bounds.X, context.GetDataTable().Bounds.Y, context.GetDataTable().Bounds.Width, primaryHorizontal, secondaryHorizontal);
      if (context.GetChartArea().GetTextFormat().IsAntiAliased() && stateSaved)
        context.GetRenderContext().RestoreState(savedState);
    }
    // Read before the HasLegend check; it selects the single-series legend path below.
    bool showSeriesNames = context.GetLegend().ShowSeriesNames;
    if (!context.HasLegend())
      return;
    GraphicsState legendState = null;
    bool legendStateSaved = false;
    // Legend text needs antialiasing enabled on both the chart area format and the legend format
    // before the hint is switched.
    if (context.GetChartArea().GetTextFormat().IsAntiAliased() && context.GetLegend().GetSeries().GetTextFormat().IsAntiAliased() && context.GetRenderContext().TextHint() != TextRenderingHint.AntiAlias)
    {
      legendState = context.GetRenderContext().Save();
      legendStateSaved = true;
      context.GetRenderContext().ApplyTextHinting(TextRenderingHint.AntiAlias, false);
    }
    // The single-series legend path requires an empty secondary group and either a pie or doughnut
    // primary series or the show-series-names option.
    if (secondarySeries.Count == 0 && (primaryFirst.GetRenderType() == ChartType2.Pie || primaryFirst.GetRenderType() == ChartType2.Doughnut || showSeriesNames))
    {
      ChartSeries legendSeries = primaryFirst;
      // For doughnut source types, the series with the most values becomes the legend source,
      // scanning from index 1. For example, with point counts of 3, 5 and 4, series 1 replaces
      // series 0 (5 > 3), and series 2 is then compared against 5 and kept out.
      if (primaryFirst.GetSourceType() == ChartType2.Doughnut || primaryFirst.GetSourceType() == ChartType2.DoughnutExploded)
      {
        for (int index = 1; index < context.GetSeries().Count; ++index)
        {
          if (context.GetSeries()[index].GetValues() != null && legendSeries.GetPoints() != null && context.GetSeries()[index].GetValues().Count > legendSeries.GetPoints().Count)
            legendSeries = context.GetSeries().GetItem(index);
        }
      }
      // The && clause binds tighter than ||. The full legend is drawn when a doughnut without
      // varied colors shares the primary group with other series, or when pie and doughnut series
      // are mixed.
      if (primaryFirst.GetRenderType() == ChartType2.Doughnut && !primaryFirst.HasVaryColors() && primarySeries.Count > 1 || ChartAxisLayout.HasSeriesOnBothSides(context))
        SeriesPainter2.DrawLegend(graphics, context.GetLegend(), primaryHorizontal, secondaryHorizontal, primaryFirst);
      else
        SeriesPainter2.DrawSeriesLegend(graphics, context.GetLegend(), legendSeries);
    }
    else
      SeriesPainter2.DrawLegend(graphics, context.GetLegend(), primaryHorizontal, secondaryHorizontal, primaryFirst);
    // The state can only have been saved when both formats are antialiased, so returning here
    // skips nothing that needs restoring.
    if (!context.GetChartArea().GetTextFormat().IsAntiAliased() || !context.GetLegend().GetSeries().GetTextFormat().IsAntiAliased())
      return;
    if (legendStateSaved)
      context.GetRenderContext().RestoreState(legendState);
  }

  /// <summary>
  /// Hides a secondary axis that would be drawn in the same position as a primary axis. With the
  /// same orientation, category is matched against category and value against value, unless a date
  /// axis is involved. With crossed orientations, a secondary axis is matched against the primary
  /// axis of the other kind.
  /// </summary>
  private static void AdjustAxisLabels(ChartContext2 context, bool primaryHorizontal, bool secondaryHorizontal)
  {
    if (context.GetSecondaryCategoryAxis().IsVisible())
    {
      AxisRef position = context.GetSecondaryCategoryAxis().GetPosition();
      // The date check looks at the value axes when deciding about the category axis; the
      // value-axis case below checks the category axes instead.
      if (context.GetPrimaryCategoryAxis().IsVisible() && primaryHorizontal == secondaryHorizontal && context.GetPrimaryCategoryAxis().GetPosition() == position && context.GetPrimaryValueAxis().GetAxisType() != AxisKind3.Date && context.GetSecondaryValueAxis().GetAxisType() != AxisKind3.Date)
        context.GetSecondaryCategoryAxis().SetVisible(false);
      else if (context.GetPrimaryValueAxis().IsVisible() && primaryHorizontal != secondaryHorizontal && context.GetPrimaryValueAxis().GetPosition() == position)
        context.GetSecondaryCategoryAxis().SetVisible(false);
    }
    if (!context.GetSecondaryValueAxis().IsVisible())
      return;
    AxisRef valuePosition = context.GetSecondaryValueAxis().GetPosition();
    if (context.GetPrimaryValueAxis().IsVisible() && primaryHorizontal == secondaryHorizontal && context.GetPrimaryValueAxis().GetPosition() == valuePosition && context.GetPrimaryCategoryAxis().GetAxisType() != AxisKind3.Date && context.GetSecondaryCategoryAxis().GetAxisType() != AxisKind3.Date)
      context.GetSecondaryValueAxis().SetVisible(false);
    else
    {
      // Reached only when the same-orientation case did not apply; hides the secondary value axis
      // only when the orientations differ and the primary category axis is visible at the same
      // position.
      if (!context.GetPrimaryCategoryAxis().IsVisible() || primaryHorizontal == secondaryHorizontal || context.GetPrimaryCategoryAxis().GetPosition() != valuePosition)
        return;
      context.GetSecondaryValueAxis().SetVisible(false);
    }
  }

  /// <summary>
  /// Returns true only when a non-overlay bottom legend straddles a horizontal line placed a
  /// quarter of the legend's size below the plot, and also spans the plot's horizontal center. For
  /// example, with plot Left 100 and Width 200, the center is 200, so a legend running from 150 to
  /// 260 qualifies. Pie-family charts and charts with no legend always return false.
  /// </summary>
  private static bool IsLabelClearOfPlot(ChartContext2 context, Rectangle plot)
  {
    MarkerLayout legend = context.GetLegend();
    if (context.GetChartType() == ChartType2.Pie || context.GetChartType() == ChartType2.BarOfPie || context.GetChartType() == ChartType2.PieOfPie || context.GetChartType() == ChartType2.Doughnut || context.GetChartType() == ChartType2.DoughnutExploded || context.GetChartType() == ChartType2.PieExploded || !context.HasLegend())
      return false;
    return !legend.GetSeries().IsOverlay()
      && legend.GetPosition() == LegendPosition.Bottom
      && legend.GetSeries().Bounds.Top < plot.Bottom + legend.ComputeQuarterSize()
      && legend.GetSeries().Bounds.Bottom >= plot.Bottom + legend.ComputeQuarterSize()
      && legend.GetSeries().Bounds.Left <= plot.Left + plot.Width / 2
      && legend.GetSeries().Bounds.Right >= plot.Left + plot.Width / 2;
  }

  /// <summary>
  /// The scan starts at index 1, so the first series never counts. The result is true only when the
  /// rest contain both a Pie-kind and a Doughnut-kind series; with two or fewer series, at most one
  /// of the flags can be set.
  /// </summary>
  private static bool HasSeriesOnBothSides(ChartContext2 context)
  {
    int index = 1;
    bool hasPie = false;
    bool hasDoughnut = false;
    for (; index < context.GetSeries().Count; ++index)
    {
      if (context.GetSeries().GetItem(index).IsKindOf(ChartType2.Pie))
        hasPie = true;
      if (context.GetSeries().GetItem(index).IsKindOf(ChartType2.Doughnut))
        hasDoughnut = true;
    }
    return hasPie && hasDoughnut;
  }

  /// <summary>
  /// Returns an empty string on every path. With no primary series it returns before normalizing
  /// render types. With no secondary series, both secondary axes are hidden and their title texts
  /// cleared.
  /// </summary>
  internal static string ResetEmptySeriesLabels(ChartContext2 context)
  {
    SeriesCollection2 allSeries = context.GetSeries();
    SeriesCollection2 primarySeries = new SeriesCollection2(context);
    SeriesCollection2 secondarySeries = new SeriesCollection2(context);
    foreach (ChartSeries series in allSeries)
    {
      if (series.GetAxisGroup() == AxisGroup.Primary)
        primarySeries.Add(series);
      else
        secondarySeries.Add(series);
    }
    if (primarySeries.Count == 0)
      return "";
    // Normalizes render types for every series, not only the primary ones.
    ChartAxisLayout.NormalizeItemKinds(allSeries);
    ChartSeries defaultSeries = new ChartSeries(context, null, ChartType2.Column);
    if (secondarySeries.Count > 0)
    {
      ChartSeries firstSecondary = secondarySeries.GetItem(0);
    }
    else
    {
      context.GetSecondaryCategoryAxis().SetVisible(false);
      context.GetSecondaryCategoryAxis().GetCharts().SetText("");
      context.GetSecondaryValueAxis().SetVisible(false);
      context.GetSecondaryValueAxis().GetCharts().SetText("");
    }
    return "";
  }

  /// <summary>
  /// Each series' render type is first reset to its source type, then collapsed to a family type.
  /// For example, LineStackedWithMarkers and AreaStacked both become ColumnStacked, Bubble3D
  /// becomes Bubble, and ScatterSmooth becomes Scatter. Source types not listed keep the render
  /// type set by the first call.
  /// </summary>
  private static void NormalizeItemKinds(SeriesCollection2 seriesCollection)
  {
    foreach (ChartSeries series in seriesCollection)
    {
      series.SetRenderType(series.GetSourceType());
      switch (series.GetSourceType())
      {
        case ChartType2.Area:
        case ChartType2.Column:
        case ChartType2.Line:
        case ChartType2.LineWithMarkers:
          series.SetRenderType(ChartType2.Column);
          continue;
        case ChartType2.AreaStacked:
        case ChartType2.ColumnStacked:
        case ChartType2.LineStacked:
        case ChartType2.LineStackedWithMarkers:
          series.SetRenderType(ChartType2.ColumnStacked);
          continue;
        case ChartType2.AreaPercentStacked:
        case ChartType2.ColumnPercentStacked:
        case ChartType2.LinePercentStacked:
        case ChartType2.LinePercentStackedWithMarkers:
          series.SetRenderType(ChartType2.ColumnPercentStacked);
          continue;
        case ChartType2.Bar:
          series.SetRenderType(ChartType2.Bar);
          continue;
        case ChartType2.BarStacked:
          series.SetRenderType(ChartType2.BarStacked);
          continue;
        case ChartType2.BarPercentStacked:
          series.SetRenderType(ChartType2.BarPercentStacked);
          continue;
        case ChartType2.Bubble:
        case ChartType2.Bubble3D:
          series.SetRenderType(ChartType2.Bubble);
          continue;
        case ChartType2.Column3DStacked:
          series.SetRenderType(ChartType2.Column3DStacked);
          continue;
        case ChartType2.Doughnut:
        case ChartType2.DoughnutExploded:
        case ChartType2.Doughnut3D:
          series.SetRenderType(ChartType2.Doughnut);
          continue;
        case ChartType2.Pie:
        case ChartType2.Pie3D:
        case ChartType2.PieOfPie:
        case ChartType2.PieExploded:
        case ChartType2.BarOfPie:
          series.SetRenderType(ChartType2.Pie);
          continue;
        case ChartType2.Radar:
        case ChartType2.RadarWithMarkers:
          series.SetRenderType(ChartType2.Radar);
          continue;
        case ChartType2.RadarFilled:
          series.SetRenderType(ChartType2.RadarFilled);
          continue;
        case ChartType2.Scatter:
        case ChartType2.ScatterLines:
        case ChartType2.ScatterLinesNoMarkers:
        case ChartType2.ScatterSmooth:
        case ChartType2.ScatterSmoothNoMarkers:
          series.SetRenderType(ChartType2.Scatter);
          continue;
        case ChartType2.Bar3DStacked:
          series.SetRenderType(ChartType2.Bar3DStacked);
          continue;
        case ChartType2.Column3DPercentStacked:
          series.SetRenderType(ChartType2.Column3DPercentStacked);
          continue;
        case ChartType2.Bar3DPercentStacked:
          series.SetRenderType(ChartType2.Bar3DPercentStacked);
          continue;
        default:
          continue;
      }
    }
  }

  /// <summary>
  /// Y error bars are centered for every type except scatter and bubble. Pie and doughnut series
  /// turn off axes, hide their group's axes, clear the axis titles and drop font and border layout
  /// options, and default vary-colors becomes true. Radar series force category axes and clear
  /// their titles. Bubble series stop category axes from placing points between categories.
  /// </summary>
  private static void ApplyItemStyles(ChartContext2 context, SeriesCollection2 primarySeries, SeriesCollection2 secondarySeries)
  {
    foreach (ChartSeries series in context.GetSeries())
    {
      if (series.GetRenderType() != ChartType2.Scatter && series.GetRenderType() != ChartType2.Bubble)
        series.GetYErrorBars().SetAlignment(Alignment.Center);
      switch (series.GetRenderType())
      {
        case ChartType2.Doughnut:
        case ChartType2.Pie:
          if (series.IsVaryColorsDefault())
            series.SetVaryColors(true);
          context.SetHasAxes(false);
          if (series.GetAxisGroup() == AxisGroup.Primary)
          {
            context.GetPrimaryCategoryAxis().SetVisible(false);
            context.GetPrimaryCategoryAxis().GetCharts().SetText("");
            context.GetPrimaryValueAxis().SetVisible(false);
            context.GetPrimaryValueAxis().GetCharts().SetText("");
            ((LineStyle) context.GetPrimaryCategoryAxis().GetFonts()).SetLayoutOption(ChartLayoutOption.None);
            ((LineStyle) context.GetPrimaryCategoryAxis().GetBorders()).SetLayoutOption(ChartLayoutOption.None);
            ((LineStyle) context.GetPrimaryValueAxis().GetFonts()).SetLayoutOption(ChartLayoutOption.None);
            ((LineStyle) context.GetPrimaryValueAxis().GetBorders()).SetLayoutOption(ChartLayoutOption.None);
            continue;
          }
          context.GetSecondaryCategoryAxis().SetVisible(false);
          context.GetSecondaryCategoryAxis().GetCharts().SetText("");
          context.GetSecondaryValueAxis().SetVisible(false);
          context.GetSecondaryValueAxis().GetCharts().SetText("");
          ((LineStyle) context.GetSecondaryCategoryAxis().GetFonts()).SetLayoutOption(ChartLayoutOption.None);
          ((LineStyle) context.GetSecondaryCategoryAxis().GetBorders()).SetLayoutOption(ChartLayoutOption.None);
          ((LineStyle) context.GetSecondaryValueAxis().GetFonts()).SetLayoutOption(ChartLayoutOption.None);
          ((LineStyle) context.GetSecondaryValueAxis().GetBorders()).SetLayoutOption(ChartLayoutOption.None);
          continue;
        case ChartType2.Radar:
        case ChartType2.RadarFilled:
          context.SetHasAxes(false);
          if (series.GetAxisGroup() == AxisGroup.Primary)
          {
            context.GetPrimaryCategoryAxis().SetKind(AxisKind.Category);
            context.GetPrimaryCategoryAxis().GetCharts().SetText("");
            context.GetPrimaryValueAxis().GetCharts().SetText("");
            ((LineStyle) context.GetPrimaryCategoryAxis().GetFonts()).SetLayoutOption(ChartLayoutOption.None);
            ((LineStyle) context.GetPrimaryCategoryAxis().GetBorders()).SetLayoutOption(ChartLayoutOption.None);
            continue;
          }
          context.GetSecondaryCategoryAxis().SetKind(AxisKind.Category);
          context.GetSecondaryCategoryAxis().GetCharts().SetText("");
          context.GetSecondaryValueAxis().GetCharts().SetText("");
          ((LineStyle) context.GetSecondaryCategoryAxis().GetFonts()).SetLayoutOption(ChartLayoutOption.None);
          ((LineStyle) context.GetSecondaryCategoryAxis().GetBorders()).SetLayoutOption(ChartLayoutOption.None);
          continue;
        case ChartType2.Bubble:
          if (series.GetAxisGroup() == AxisGroup.Primary)
          {
            context.GetPrimaryCategoryAxis().SetBetweenCategories(false);
            continue;
          }
          context.GetSecondaryCategoryAxis().SetBetweenCategories(false);
          continue;
        default:
          continue;
      }
    }
  }

  /// <summary>
  /// True only for a hidden axis whose container is visible, unless the primary group is horizontal
  /// while the secondary is not.
  /// </summary>
  private static bool CanStackLabels(SheetComponentSet axis, bool primaryHorizontal, bool secondaryHorizontal)
  {
    if (axis.IsVisible())
      return false;
    if (!ChartAxisLayout.IsContainerVisible(axis.GetContainer()))
      return false;
    if (primaryHorizontal && !secondaryHorizontal)
      return false;
    return true;
  }

  /// <summary>
  /// Does nothing when no series has the Scatter render type, including for an empty collection.
  /// Mixed scatter and other types set HasMixedScatter, which keeps the primary category axis off
  /// the DrawValueAxis2 path. Scatter-only collections place points on the categories and set
  /// IsScatterOnly.
  /// </summary>
  private static void FlagStackedItems(SeriesCollection2 seriesCollection, SheetComponentSet axis)
  {
    bool hasScatter = false;
    bool hasOther = false;
    foreach (object obj in seriesCollection)
    {
      if (((ChartSeries) obj).GetRenderType() == ChartType2.Scatter)
        hasScatter = true;
      else
        hasOther = true;
    }
    if (!hasScatter)
      return;
    if (hasOther)
    {
      axis.HasMixedScatter = true;
    }
    else
    {
      axis.SetBetweenCategories(false);
      axis.IsScatterOnly = true;
    }
  }

  /// <summary>
  /// True only when at least one series has the Scatter render type and none has any other type; an
  /// empty collection gives false.
  /// </summary>
  private static bool HasOnlyMarkerItems(SeriesCollection2 seriesCollection)
  {
    bool hasScatter = false;
    bool hasOther = false;
    foreach (object obj in seriesCollection)
    {
      if (((ChartSeries) obj).GetRenderType() == ChartType2.Scatter)
        hasScatter = true;
      else
        hasOther = true;
    }
    return hasScatter && !hasOther;
  }
}
