/*
 * Lays out a chart before drawing. It splits the series into a primary and a secondary axis group
 * by aqgv(). It then works out value ranges and measures the chart title, the axis titles, the
 * legend or data table and the axis labels, shrinking one working plot rectangle as each piece
 * claims room. The rectangle starts from the chart's Width and Height and is passed by ref to
 * helpers that reserve space. Its final form goes to the plot element bldk() and to SetBounds, and
 * axis line endpoints are set last from the rectangle read back after ApplyLayout. Later steps
 * read flags set by earlier ones (bsib, bsid, IsDirty with ScaleX, ScaleY and ExtraLabel), so the
 * order of steps matters.
 */
namespace Aspose.Cells.Rendering
{
  internal sealed partial class ChartAxisLayout
  {
    /// <summary>
    /// Works on c and its axes in place and returns nothing. Below, bldd and blde are called the
    /// category axes and bldl and bldm the value axes of the primary and secondary groups,
    /// following the range and label helpers each is handed. The method returns early, before any
    /// layout, when there are no series, no points or no primary-group series.
    /// </summary>
    internal static void ArrangeChart(ChartContext2 c)
    {
      RenderContext context = c.Mode();
      SeriesCollection2 allSeries = c.bldj();
      // CountMaxPoints over the full list gives the largest point count, so a list whose series
      // all have zero points stops here as well as an empty list.
      if (c.bldj().Count == 0 || ChartAxisLayout.CountMaxPoints(c.bldj().bqau()) == 0)
        return;
      // Any non-empty string from ResetEmptySeriesLabels switches aqes off on every series,
      // whichever group it later joins.
      if (ChartAxisLayout.ResetEmptySeriesLabels(c) != string.Empty)
      {
        foreach (ChartSeries series in allSeries)
          series.aqes(false);
      }
      SeriesCollection2 primarySeries = new SeriesCollection2(c);
      SeriesCollection2 secondarySeries = new SeriesCollection2(c);
      // A series whose aqgv() is group 1 goes to the primary list and any other value goes to the
      // secondary list, so each series lands in exactly one list.
      foreach (ChartSeries series in allSeries)
      {
        if (series.aqgv() == (AxisGroup) 1)
          primarySeries.bzoj(series);
        else
          secondarySeries.bzoj(series);
      }
      // The early return above guarantees only that the full list is non-empty, so a chart with
      // every series on the secondary group also returns here.
      if (primarySeries.Count == 0)
        return;
      ChartSeries primaryFirst = primarySeries.bzoj(0);
      // With no secondary series this stays a new chart-type-14 series built on null data. The
      // orientation, aqgw and aqhi checks below then always have an object to query for the
      // secondary group.
      ChartSeries secondaryFirst = new ChartSeries(c, (byte[]) null, (ChartType2) 14);
      if (secondarySeries.Count > 0)
        secondaryFirst = (ChartSeries) secondarySeries[0];
      ChartAxisLayout.ApplyItemStyles(c, primarySeries, secondarySeries);
      // Orientation is taken from the first series of each group only; later series in a group are
      // not checked.
      bool primaryHorizontal = ChartAxisLayout.IsHorizontalChartType(primaryFirst.aqgw());
      bool secondaryHorizontal = ChartAxisLayout.IsHorizontalChartType(secondaryFirst.aqgw());
      bool primaryMarkersOnly = ChartAxisLayout.HasOnlyMarkerItems(primarySeries);
      bool secondaryMarkersOnly = ChartAxisLayout.HasOnlyMarkerItems(secondarySeries);
      // The shared-category branch needs CanStackLabels to agree and both groups to have the same
      // orientation. All series are then flagged against the primary category axis, the secondary
      // category axis takes its bshz and bski values, and bsib is set on both. Later steps test
      // bsib to build category labels from all series and to copy them onto the secondary category
      // axis.
      if (ChartAxisLayout.CanStackLabels(c.blde(), primaryMarkersOnly, secondaryMarkersOnly) && primaryHorizontal == secondaryHorizontal)
      {
        ChartAxisLayout.FlagStackedItems(allSeries, c.bldd());
        c.blde().bshz = c.bldd().bshz;
        c.blde().bskc(c.bldd().bski());
        c.blde().bsib = true;
        c.bldd().bsib = true;
      }
      else
      {
        ChartAxisLayout.FlagStackedItems(primarySeries, c.bldd());
        ChartAxisLayout.FlagStackedItems(secondarySeries, c.blde());
      }
      // bqag and bqah are raised only when the matching GetPoints list has entries. Each list is
      // normalized first and then grouped by stacking, and each step replaces the list with its
      // result.
      if (c.GetPoints().bqam().Count > 0)
        c.bldj().bqag = true;
      if (c.GetPoints().bqan().Count > 0)
        c.bldj().bqah = true;
      c.bldj().bqam(ChartAxisLayout.NormalizeSeriesList(c.bldj().bqam()));
      c.bldj().bqan(ChartAxisLayout.NormalizeSeriesList(c.bldj().bqan()));
      c.bldj().bqam(ChartAxisLayout.GroupSeriesByStacking(c.bldj().bqam()));
      c.bldj().bqan(ChartAxisLayout.GroupSeriesByStacking(c.bldj().bqan()));
      // bsib on the secondary category axis is set only by the shared branch above, so this sync
      // runs only when both groups share category labels.
      if (c.blde().bsib)
      {
        ChartAxisLayout.CopyAxisSettings(c.GetSubtitle(), c.GetTitle());
        ChartAxisLayout.SyncSecondaryAxis(c);
      }
      ChartAxisLayout.PrepareAxes(c);
      // Each group uses its own category and value axis pair, and out-of-range points are removed
      // before log scaling is applied.
      ErrorBarRenderer.RemoveOutOfRangePoints(c.bldd(), c.bldj().bqao(), primarySeries);
      ErrorBarRenderer.RemoveOutOfRangePoints(c.blde(), c.bldj().bqap(), secondarySeries);
      ErrorBarRenderer.ApplyLogScale(c.bldd(), c.bldl(), primarySeries, primaryFirst);
      ErrorBarRenderer.ApplyLogScale(c.blde(), c.bldm(), secondarySeries, secondaryFirst);
      ChartAxisLayout.UpdateAllAxisModes(c, primaryHorizontal, secondaryHorizontal);
      // The result is kept on bldi().bosb and also decides below whether a single-group chart gets
      // per-point legend items.
      bool singleLabelled = SeriesPainter2.IsSingleLabelledSeries(c);
      c.bldi().bosb = singleLabelled;
      ChartAxisLayout.PrepareSeriesLayout(c);
      // Integer division scales the top margin with height. A height of 600 gives 10 + 400/200 =
      // 12, and a height of 300 gives 10 + 0 = 10. Heights between 0 and 399 all truncate to 10,
      // while a height of 0 gives 9.
      int margin = 10 + (((ChartElement) c).Height - 200) / 200;
      // Example with Width 800 and Height 600 (margin 12): the plot starts as (10, 12, 780, 578),
      // a 10-pixel inset on every side except the top margin.
      System.Drawing.Rectangle plotArea = new System.Drawing.Rectangle(10, margin, ((ChartElement) c).Width - 20, ((ChartElement) c).Height - 10 - margin);
      // With margin 12 the clip rectangle is (0, 0, 794, 594): it trims margin/2 from the right
      // and bottom only.
      c.ClipBounds = new System.Drawing.Rectangle(0, 0, ((ChartElement) c).Width - margin / 2, ((ChartElement) c).Height - margin / 2);
      if (c.bldo().oxb())
      {
        // The chart title is measured in a box 80% of the plot width and 50% of its height, then
        // centred horizontally at y = margin.
        System.Drawing.SizeF size = new System.Drawing.SizeF((float) plotArea.Width * 0.8f, (float) plotArea.Height * 0.5f);
        System.Drawing.Size titleSize = c.bldo().bcom(size);
        c.bldo().bcom().aodv.X = (((ChartElement) c).Width - titleSize.Width) / 2;
        c.bldo().bcom().aodv.Y = margin;
        c.bldo().bcom().aodv.Size = titleSize;
        // With Height 600 the gap is 15 + 400/40 = 25. A 30-pixel title then moves the plot down
        // 55 and removes 55 of height, while the clip rectangle moves and shrinks by only 40
        // (title height + 10).
        int titleGap = 15 + (((ChartElement) c).Height - 200) / 40;
        plotArea.Y += titleGap + titleSize.Height;
        plotArea.Height -= titleGap + titleSize.Height;
        c.ClipBounds.Y += titleSize.Height + 10;
        c.ClipBounds.Height -= titleSize.Height + 10;
      }
      if (c.HasTitleFlag())
      {
        // The per-point path is taken only when there is no secondary group and the first series
        // is type 44 or 35 or the chart is single-labelled; everything else gets data items.
        if (secondarySeries.Count == 0 && (primaryFirst.aqgw() == (ChartType2) 44 || primaryFirst.aqgw() == (ChartType2) 35 || singleLabelled))
        {
          ChartSeries legendSeries = primaryFirst;
          // For type 35 or 36 the loop scans series from index 1 and switches to any series whose
          // aqfl count exceeds the current choice's azbe count. If either list is null the current
          // choice is kept.
          if (primaryFirst.aqfp() == (ChartType2) 35 || primaryFirst.aqfp() == (ChartType2) 36)
          {
            for (int index = 1; index < c.bldj().Count; ++index)
            {
              if (c.bldj()[index].aqfl() != null && legendSeries.azbe() != null && c.bldj()[index].aqfl().Count > legendSeries.azbe().Count)
                legendSeries = c.bldj().bzoj(index);
            }
          }
          // A type-35 first series that is not aqfs and has company in its group, or series on
          // both sides, still falls back to data items and PositionTitle instead of per-point
          // items.
          if ((primaryFirst.aqgw() == (ChartType2) 35 && !primaryFirst.aqfs() && primarySeries.Count > 1) || ChartAxisLayout.HasSeriesOnBothSides(c))
          {
            ChartAxisLayout.BuildDataItems(c);
            SeriesPainter2.PositionTitle(context, c.bldi(), ref plotArea);
          }
          else
          {
            ChartAxisLayout.AddPointItems(c, legendSeries);
            SeriesPainter2.PositionLegend(context, c.bldi(), legendSeries, ref plotArea);
          }
        }
        else
        {
          ChartAxisLayout.BuildDataItems(c);
          SeriesPainter2.PositionTitle(context, c.bldi(), ref plotArea);
        }
      }
      // Axis titles are measured in a 20% by 90% box when the title runs along a vertical side and
      // a 90% by 20% box otherwise. The category axis uses primaryHorizontal directly, and the
      // value axis uses it inverted.
      if (c.bldd().GetCharts().oxb())
      {
        ChartAxisLayout.OrientAxisTitle(c.bldd(), primaryHorizontal);
        System.Drawing.SizeF size;
        if (primaryHorizontal)
          size = new System.Drawing.SizeF((float) plotArea.Width * 0.2f, (float) plotArea.Height * 0.9f);
        else
          size = new System.Drawing.SizeF((float) plotArea.Width * 0.9f, (float) plotArea.Height * 0.2f);
        System.Drawing.Size titleSize = c.bldd().GetCharts().bcom(size);
        // bshm on the category axis is cleared exactly when (bldl's bskn() is kind 1) differs from
        // bldl's bskq(); when both are true or both are false it keeps its value.
        if (c.bldl().bskn() == (AxisKind3) 1 && !c.bldl().bskq())
          c.bldd().bshm = false;
        else if (c.bldl().bskn() != (AxisKind3) 1 && c.bldl().bskq())
          c.bldd().bshm = false;
        ChartAxisLayout.ReserveAxisTitleSpace(c.bldd(), ref plotArea, primaryHorizontal, titleSize);
      }
      // Same reservation for the primary value axis title, with the box orientation swapped and
      // the bshm test reading the category axis instead.
      if (c.bldl().GetCharts().oxb())
      {
        ChartAxisLayout.OrientAxisTitle(c.bldl(), primaryHorizontal);
        System.Drawing.SizeF size;
        if (!primaryHorizontal)
          size = new System.Drawing.SizeF((float) plotArea.Width * 0.2f, (float) plotArea.Height * 0.9f);
        else
          size = new System.Drawing.SizeF((float) plotArea.Width * 0.9f, (float) plotArea.Height * 0.2f);
        System.Drawing.Size titleSize = c.bldl().GetCharts().bcom(size);
        if (c.bldd().bskn() == (AxisKind3) 1 && !c.bldd().bskq())
          c.bldl().bshm = false;
        else if (c.bldd().bskn() != (AxisKind3) 1 && c.bldd().bskq())
          c.bldl().bshm = false;
        ChartAxisLayout.ReserveAxisTitleSpace(c.bldl(), ref plotArea, primaryHorizontal, titleSize);
      }
      // Secondary titles are reserved only when secondary series exist. Their bshm is the opposite
      // of the primary axis lying on the same side: the same-role axis when orientations match,
      // otherwise the other one.
      if (c.blde().GetCharts().oxb() && secondarySeries.Count > 0)
      {
        ChartAxisLayout.OrientAxisTitle(c.blde(), secondaryHorizontal);
        System.Drawing.SizeF size;
        if (secondaryHorizontal)
          size = new System.Drawing.SizeF((float) plotArea.Width * 0.2f, (float) plotArea.Height * 0.9f);
        else
          size = new System.Drawing.SizeF((float) plotArea.Width * 0.9f, (float) plotArea.Height * 0.2f);
        System.Drawing.Size titleSize = c.blde().GetCharts().bcom(size);
        if (primaryHorizontal == secondaryHorizontal)
          c.blde().bshm = !c.bldd().bshm;
        else
          c.blde().bshm = !c.bldl().bshm;
        ChartAxisLayout.ReserveAxisTitleSpace(c.blde(), ref plotArea, secondaryHorizontal, titleSize);
      }
      if (c.bldm().GetCharts().oxb() && secondarySeries.Count > 0)
      {
        ChartAxisLayout.OrientAxisTitle(c.bldm(), secondaryHorizontal);
        System.Drawing.SizeF size;
        if (!secondaryHorizontal)
          size = new System.Drawing.SizeF((float) plotArea.Width * 0.2f, (float) plotArea.Height * 0.9f);
        else
          size = new System.Drawing.SizeF((float) plotArea.Width * 0.9f, (float) plotArea.Height * 0.2f);
        System.Drawing.Size titleSize = c.bldm().GetCharts().bcom(size);
        if (primaryHorizontal == secondaryHorizontal)
          c.bldm().bshm = !c.bldl().bshm;
        else
          c.bldm().bshm = !c.bldd().bshm;
        ChartAxisLayout.ReserveAxisTitleSpace(c.bldm(), ref plotArea, secondaryHorizontal, titleSize);
      }
      // When the plot element's aofb() is false, the plot rectangle comes from the element's own
      // ratios and offsets. It no longer comes from the space left after the titles and legend.
      if (!c.bldk().aofb())
      {
        c.bldc(true, c.bldk().aoer().X, c.bldk().aoer().Y, c.bldk().aoer().Width, c.bldk().aoer().Height);
        c.bldb = c.bldk().aoer();
        // A negative vertical offset is added to the Y ratio and the vertical gap is zeroed. For
        // example, a Y ratio of 0.10 with an offset of -0.04 becomes 0.06.
        if (c.bldk().aoex().Y < 0.0f)
        {
          DiagramElement plot = c.bldk();
          double yRatio = plot.YRatio();
          plot.SetYRatio(yRatio + c.bldk().aoex().Y);
          c.bldk().SetVerticalGapRatio(0.0);
        }
        if (c.bldk().aoex().X < 0.0f)
        {
          DiagramElement plot = c.bldk();
          double xRatio = plot.XRatio();
          plot.SetXRatio(xRatio + c.bldk().aoex().X);
          c.bldk().SetHorizontalGapRatio(0.0);
        }
        // Ratio plus gap is clamped to 1. For example, an X ratio of 0.8 with a gap of 0.3 becomes
        // 0.7, which keeps the rectangle inside the chart.
        if (c.bldk().XRatio() + c.bldk().HorizontalGapRatio() > 1.0)
          c.bldk().SetXRatio(1.0 - c.bldk().HorizontalGapRatio());
        if (c.bldk().YRatio() + c.bldk().VerticalGapRatio() > 1.0)
          c.bldk().SetYRatio(1.0 - c.bldk().VerticalGapRatio());
        plotArea.X = c.bldk().aofj();
        plotArea.Y = c.bldk().aofk();
        plotArea.Width = c.bldk().aofh();
        plotArea.Height = c.bldk().aofi();
        // The workbook offsets are applied only when there are bldq() entries, a workbook exists
        // and the shifted X would land beyond 10 pixels.
        if (c.bldq().Count > 0 && c.Workbook != null && plotArea.X + c.Workbook.bxvn.bmij > 10)
        {
          plotArea.X += c.Workbook.bxvn.bmij;
          plotArea.Width += c.Workbook.bxvn.bmik;
        }
        // A 5-pixel inset is applied, then the right and bottom edges are clamped to stay 5 pixels
        // inside the chart. With Width 800, X 100 and Width 700, the right edge 800 + 5 exceeds
        // 800, so Width becomes 800 - 5 - 100 = 695.
        plotArea.X += 5;
        plotArea.Y += 5;
        if (ChartAxisLayout.IsLabelClearOfPlot(c, plotArea))
          plotArea.Height -= 5;
        if (plotArea.Right + 5 > ((ChartElement) c).Width)
          plotArea.Width = ((ChartElement) c).Width - 5 - plotArea.X;
        if (plotArea.Bottom + 5 > ((ChartElement) c).Height)
          plotArea.Height = ((ChartElement) c).Height - 5 - plotArea.Y;
        // Axis titles are placed against this final rectangle. In the other branch they keep the
        // places reserved earlier.
        if (c.bldd().GetCharts().oxb())
          ChartAxisLayout.PositionAxisTitle(c.bldd(), plotArea, primaryHorizontal);
        if (c.blde().GetCharts().oxb() && secondarySeries.Count > 0)
          ChartAxisLayout.PositionAxisTitle(c.blde(), plotArea, secondaryHorizontal);
        if (c.bldl().GetCharts().oxb())
          ChartAxisLayout.PositionAxisTitle(c.bldl(), plotArea, primaryHorizontal);
        if (c.bldm().GetCharts().oxb() && secondarySeries.Count > 0)
          ChartAxisLayout.PositionAxisTitle(c.bldm(), plotArea, secondaryHorizontal);
      }
      else
      {
        // The computed plot is handed back with 5 pixels added on the top and left, matching the
        // inset used in the branch above.
        c.bldc(false, plotArea.X - 5, plotArea.Y - 5, DrawingUtils.RoundToInt((double) plotArea.Width), DrawingUtils.RoundToInt((double) plotArea.Height));
      }
      // outerArea snapshots the plot before the data table and axis labels shrink it. Later margin
      // checks and display-unit measuring compare against it.
      System.Drawing.Rectangle outerArea = new System.Drawing.Rectangle(plotArea.X, plotArea.Y, plotArea.Width, plotArea.Height);
      c.bldk().aodv = new System.Drawing.Rectangle(plotArea.X, plotArea.Y, plotArea.Width, plotArea.Height);
      bool hideCategoryAxes = false;
      bool alignTableToAxis = ChartAxisLayout.ShouldUseCategoryAxis(c.bldd()) || ChartAxisLayout.IsDateChartType(c.GetChartKind());
      if (c.IsLegendVisible())
      {
        ChartAxisLayout.AddSeriesItems(c);
        // When neither group is horizontal and neither category axis is kind 2, both category axes
        // get bshn 0 and tick mark type 2. hideCategoryAxes then makes the later category label
        // reservations skip.
        if (!primaryHorizontal && !secondaryHorizontal && c.GetTitle().bskl() != (AxisKind) 2 && c.GetSubtitle().bskl() != (AxisKind) 2)
        {
          c.bldd().bshn = 0;
          c.GetTitle().bsjs((TickMarkType2) 2);
          c.GetTitle().bskc((TickMarkType2) 2);
          c.blde().bshn = 0;
          c.GetSubtitle().bsjs((TickMarkType2) 2);
          c.GetSubtitle().bskc((TickMarkType2) 2);
          hideCategoryAxes = true;
        }
        // Example: a table of 40 by 30 with a grid height of 20 gives tableHeight 50. In the first
        // branch a plot of (10, 12, 780, 578) becomes (50, 12, 740, 528), and a further 8 pixels
        // are removed when the table aligns to the axis.
        System.Drawing.Size tableSize = GridPainter.MeasureGridSize(context, c.bldg());
        c.bldg().ytp(tableSize);
        int gridHeight = GridPainter.ComputeGridHeight(context, c.bldg(), plotArea);
        c.bldg().ytp(gridHeight);
        int tableHeight = tableSize.Height + gridHeight;
        if (c.bldk().aofb())
        {
          plotArea.X += tableSize.Width;
          plotArea.Width -= tableSize.Width;
          plotArea.Height -= tableHeight;
          if (alignTableToAxis)
          {
            c.bldg().ytg.X = plotArea.X;
            c.bldg().ytg.Y = plotArea.Bottom;
            c.bldg().ytg.Width = plotArea.Width;
            plotArea.Height -= 8;
          }
        }
        else if (c.IsAutoSizedFlag())
        {
          // Here the chart's own extent grows instead of the plot shrinking. RowIndex moves back
          // by the table width, RowSpan grows by the same amount, and ColumnSpan grows by
          // tableHeight - 2.
          c.RowIndex -= tableSize.Width;
          c.RowSpan += tableSize.Width;
          c.ColumnSpan += tableHeight - 2;
          if (alignTableToAxis)
            c.bldg().ytg.Y = plotArea.Bottom + 16;
        }
        else
        {
          plotArea.X += tableSize.Width;
          plotArea.Width -= tableSize.Width;
          plotArea.Height -= tableHeight - 2;
          if (alignTableToAxis)
          {
            c.bldg().ytg.X = plotArea.X;
            c.bldg().ytg.Y = plotArea.Bottom;
            c.bldg().ytg.Width = plotArea.Width;
            plotArea.Height -= 16;
          }
        }
      }
      int primaryPointCount = ChartAxisLayout.CountMaxPoints(primarySeries.bqau());
      int secondaryPointCount = ChartAxisLayout.CountMaxPoints(secondarySeries.bqau());
      bool rangeFound = false;
      double minValue;
      double maxValue;
      // When the groups are compatible they share one range: min goes to ScaleX, max to ScaleY,
      // IsDirty is set, and ExtraLabel records the value axis chosen by SelectPrimaryAxis. The
      // secondary block below relies on all of these.
      if (ChartAxisLayout.AreSeriesCompatible(c, primarySeries.bqau(), secondarySeries.bqau()))
      {
        SheetComponentSet sharedAxis = ChartAxisLayout.SelectPrimaryAxis(c);
        rangeFound = ChartAxisLayout.GetCombinedRange(primarySeries.bqau(), secondarySeries.bqau(), out minValue, out maxValue, sharedAxis);
        c.ScaleX = minValue;
        c.ScaleY = maxValue;
        c.IsDirty = true;
        c.ExtraLabel = sharedAxis;
      }
      else
      {
        rangeFound = ChartAxisLayout.GetSeriesValueRange(primarySeries.bqau(), out minValue, out maxValue, c.bldl());
        // A horizontal primary group with blde().bsic widens its range by the secondary cluster
        // range. For example, primary [0, 50] and secondary [-10, 40] give [-10, 50]. A missing
        // secondary range clears rangeFound, and bsid marks that the secondary category axis
        // copies the primary value axis.
        if (primaryHorizontal && c.blde().bsic)
        {
          double secondaryMin;
          double secondaryMax;
          bool secondaryFound = ChartAxisLayout.GetClusterRange(secondarySeries.bqau(), out secondaryMin, out secondaryMax, c.blde());
          if (secondaryMin < minValue)
            minValue = secondaryMin;
          if (secondaryMax > maxValue)
            maxValue = secondaryMax;
          if (rangeFound && !secondaryFound)
            rangeFound = false;
          c.blde().bsid = true;
        }
      }
      // The range and the value axis auto flags are captured before LayoutAxis can change them.
      // The overflow relayout restores the flags later, and ApplyAutoScale uses the original
      // range.
      double originalMax = maxValue;
      double originalMin = minValue;
      bool valueAutoMin = c.bldl().bslh();
      bool valueAutoMax = c.bldl().bsli();
      bool valueAutoMajor = c.bldl().bslf();
      bool valueAutoMinor = c.bldl().bslg();
      // With a shared range, only the axis recorded in ExtraLabel is laid out, using its group's
      // first series. Without one, the primary value axis is laid out here unless the first series
      // is type 44 or 35.
      if (c.IsDirty)
      {
        if ((object) c.ExtraLabel == (object) c.bldl())
          ChartAxisLayout.LayoutAxis(context, c.bldl(), maxValue, minValue, rangeFound, c.bldl().bshk, primaryFirst.aqgw(), plotArea, primaryHorizontal, primarySeries.bzoj(0));
        else
          ChartAxisLayout.LayoutAxis(context, c.bldm(), maxValue, minValue, rangeFound, c.bldm().bshk, secondaryFirst.aqgw(), plotArea, secondaryHorizontal, secondarySeries.bzoj(0));
        // When both first series are aqhi, each value axis is laid out again from its own group
        // range and its state is saved, so the shared range does not hold for them.
        if (primaryFirst.aqhi() && secondaryFirst.aqhi())
        {
          double axisMin;
          double axisMax;
          bool axisRangeFound = ChartAxisLayout.GetSeriesValueRange(primarySeries.bqau(), out axisMin, out axisMax, c.bldl());
          ChartAxisLayout.LayoutAxis(context, c.bldl(), axisMax, axisMin, axisRangeFound, c.bldl().bshk, primaryFirst.aqgw(), plotArea, primaryHorizontal, primarySeries.bzoj(0));
          axisRangeFound = ChartAxisLayout.GetSeriesValueRange(secondarySeries.bqau(), out axisMin, out axisMax, c.bldm());
          ChartAxisLayout.LayoutAxis(context, c.bldm(), axisMax, axisMin, axisRangeFound, c.bldm().bshk, secondaryFirst.aqgw(), plotArea, secondaryHorizontal, secondarySeries.bzoj(0));
          ChartAxisLayout.SaveAxisState(c.bldl());
          ChartAxisLayout.SaveAxisState(c.bldm());
        }
        ChartAxisLayout.CopyAxisSettings(ChartAxisLayout.SelectSecondaryAxis(c), (SheetComponentSet) c.ExtraLabel);
      }
      else if (primaryFirst.aqgw() != (ChartType2) 44 && primaryFirst.aqgw() != (ChartType2) 35)
        ChartAxisLayout.LayoutAxis(context, c.bldl(), maxValue, minValue, rangeFound, c.bldl().bshk, primaryFirst.aqgw(), plotArea, primaryHorizontal, primarySeries.bzoj(0));
      // The category axis auto flags are captured before label building, because the type-60
      // relayout further down restores them.
      bool categoryAutoMin = c.bldd().bslh();
      bool categoryAutoMax = c.bldd().bsli();
      bool categoryAutoMajor = c.bldd().bslf();
      bool categoryAutoMinor = c.bldd().bslg();
      new SeriesCollection2(c);
      // When the category axis is shared (bsib), its labels come from every series; otherwise they
      // come from the primary group only.
      if (c.bldd().bsib)
        ChartAxisLayout.BuildAxisLabels(context, c.bldd(), c.bldd().bshk, plotArea, primaryFirst.aqgw(), allSeries, primaryHorizontal);
      else
        ChartAxisLayout.BuildAxisLabels(context, c.bldd(), c.bldd().bshk, plotArea, primaryFirst.aqgw(), primarySeries, primaryHorizontal);
      // valueLabelSize stays Empty unless the value-axis block below runs. The overflow relayout
      // subtracts it to get the growth in label size.
      System.Drawing.Size valueLabelSize = System.Drawing.Size.Empty;
      if (!DrawingUtils.IsEmptyRectangle(plotArea) && c.bldl().bskr() && !primaryFirst.aqhi())
      {
        ChartAxisLayout.PrepareAxisLabels(c.bldl(), c.bldd(), primarySeries, c);
        System.Drawing.Size labelSize = AxisRenderer.MeasureLabels(context, c.bldl(), primaryFirst, primaryHorizontal);
        valueLabelSize = labelSize;
        ChartAxisLayout.OrientDisplayUnitLabel(c.bldl(), primaryHorizontal);
        System.Drawing.SizeF size;
        if (!primaryHorizontal)
          size = new System.Drawing.SizeF((float) plotArea.Width * 0.2f, (float) plotArea.Height * 0.9f);
        else
          size = new System.Drawing.SizeF((float) plotArea.Width * 0.9f, (float) plotArea.Height * 0.2f);
        // The display-unit label is measured against outerArea, not against the already reduced
        // plotArea.
        System.Drawing.Size unitSize = c.bldl().GetPivots().lcj(size, outerArea);
        ChartAxisLayout.ReserveValueAxisSpace(c, context, c.bldl(), labelSize, unitSize, ref plotArea, primaryHorizontal);
      }
      if (!DrawingUtils.IsEmptyRectangle(plotArea) && !hideCategoryAxes && c.bldd().bskr() && !primaryFirst.aqhi())
      {
        ChartAxisLayout.PrepareAxisLabels(c.bldd(), c.bldl(), primarySeries, c);
        bool tooSmall = false;
        // A plot 15 pixels high or less, or no taller than one major label, counts as too small.
        // Labels are then measured in an area two label-heights taller and no space is reserved.
        if (plotArea.Height <= 15 || plotArea.Height <= c.bldd().bsjy().adwp().Height)
          tooSmall = true;
        System.Drawing.Rectangle measureArea = new System.Drawing.Rectangle(plotArea.X, plotArea.Y, plotArea.Width, plotArea.Height);
        if (tooSmall)
          measureArea.Height += 2 * c.bldd().bsjy().adwp().Height;
        System.Drawing.Size labelSize = AxisRenderer.yas(context, c.bldd(), measureArea, primaryPointCount, primaryHorizontal, primaryFirst);
        // The extent is rounded by adding 0.5 before the int cast: 12.3 + 4 + 3.4 = 19.7 gives 20.
        // A non-null bqaq of length 2 then makes it 20 + 20 × 2 = 60.
        int categoryExtent = (int) ((double) c.bldd().GetSortState().bpcp() + (double) c.bldd().bsll() + (double) c.bldd().bslm() + 0.5);
        if (c.bldj().bqaq() != null)
          categoryExtent += categoryExtent * c.bldj().bqaq().Length;
        // For first series of type 60 or 12, the height of the category axis display-unit label is
        // added to the extent.
        if (primaryFirst.aqgw() == (ChartType2) 60 || primaryFirst.aqgw() == (ChartType2) 12)
        {
          ChartAxisLayout.OrientDisplayUnitLabel(c.bldd(), primaryHorizontal);
          System.Drawing.SizeF size;
          if (primaryHorizontal)
            size = new System.Drawing.SizeF((float) plotArea.Width * 0.2f, (float) plotArea.Height * 0.9f);
          else
            size = new System.Drawing.SizeF((float) plotArea.Width * 0.9f, (float) plotArea.Height * 0.2f);
          System.Drawing.Size unitSize = c.bldd().GetPivots().lcj(size, outerArea);
          categoryExtent += unitSize.Height;
        }
        if (!tooSmall)
          ChartAxisLayout.ReserveCategoryAxisSpace(c, context, c.bldd(), labelSize, categoryExtent, ref plotArea, primaryHorizontal);
      }
      if (secondarySeries.Count > 0)
      {
        double secondaryMin;
        double secondaryMax;
        // Under a shared range the secondary value axis was already laid out above, so only an
        // independent range leads to a layout here.
        if (c.IsDirty)
        {
          secondaryMin = c.ScaleX;
          secondaryMax = c.ScaleY;
        }
        else
        {
          bool secondaryFound = ChartAxisLayout.GetSeriesValueRange(secondarySeries.bqau(), out secondaryMin, out secondaryMax, c.bldm());
          ChartAxisLayout.LayoutAxis(context, c.bldm(), secondaryMax, secondaryMin, secondaryFound, c.bldm().bshk, secondaryFirst.aqgw(), plotArea, secondaryHorizontal, secondarySeries.bzoj(0));
        }
        // A shared category axis hands the secondary category axis the primary labels and
        // settings, plus three more values when its kind is 2. With bsid the copy comes from the
        // primary value axis; otherwise the secondary labels are built from the secondary group.
        if (c.bldd().bsib)
        {
          c.blde().bshk = c.bldd().bshk;
          c.blde().bsjv(c.bldd().bskw());
          c.blde().bsjz(c.bldd().bsla());
          c.blde().bsju(c.bldd().bsku());
          c.blde().bsjy(c.bldd().bsky());
          c.blde().bsjs(c.bldd().bskl());
          if (c.bldd().bskl() == (AxisKind) 2)
          {
            c.blde().bsjs(c.bldd().bskk());
            c.blde().bskc(c.bldd().bskv());
            c.blde().bsjt(c.bldd().bskz());
          }
        }
        else if (c.blde().bsid)
        {
          c.blde().bshk = c.bldl().bshk;
          c.blde().bsjv(c.bldl().bskw());
          c.blde().bsjz(c.bldl().bsla());
          c.blde().bsju(c.bldl().bsku());
          c.blde().bsjy(c.bldl().bsky());
        }
        else
          ChartAxisLayout.BuildAxisLabels(context, c.blde(), c.blde().bshk, plotArea, secondaryFirst.aqgw(), secondarySeries, secondaryHorizontal);
        if (!DrawingUtils.IsEmptyRectangle(plotArea) && c.bldm().bskr() && !secondaryFirst.aqhi())
        {
          ChartAxisLayout.PrepareAxisLabels(c.bldm(), c.blde(), secondarySeries, c);
          System.Drawing.Size labelSize = AxisRenderer.MeasureLabels(context, c.bldm(), secondaryFirst, secondaryHorizontal);
          ChartAxisLayout.OrientDisplayUnitLabel(c.bldm(), secondaryHorizontal);
          System.Drawing.SizeF size;
          if (!secondaryHorizontal)
            size = new System.Drawing.SizeF((float) plotArea.Width * 0.2f, (float) plotArea.Height * 0.9f);
          else
            size = new System.Drawing.SizeF((float) plotArea.Width * 0.9f, (float) plotArea.Height * 0.2f);
          System.Drawing.Size unitSize = c.bldm().GetPivots().lcj(size, outerArea);
          // When the secondary value axis has the same bshn as the primary axis on its side, it is
          // set to 0 unless that value is 3.
          if (primaryHorizontal == secondaryHorizontal)
          {
            if (c.bldm().bshn != 3 && c.bldm().bshn == c.bldl().bshn)
              c.bldm().bshn = 0;
          }
          else if (c.bldm().bshn != 3 && c.bldm().bshn == c.bldd().bshn)
            c.bldm().bshn = 0;
          ChartAxisLayout.ReserveValueAxisSpace(c, context, c.bldm(), labelSize, unitSize, ref plotArea, secondaryHorizontal);
        }
        if (!DrawingUtils.IsEmptyRectangle(plotArea) && !hideCategoryAxes && c.blde().bskr() && !secondaryFirst.aqhi())
        {
          ChartAxisLayout.PrepareAxisLabels(c.blde(), c.bldm(), secondarySeries, c);
          System.Drawing.Size labelSize = AxisRenderer.yas(context, c.blde(), plotArea, secondaryPointCount, secondaryHorizontal, secondaryFirst);
          int categoryExtent = (int) ((double) c.blde().GetSortState().bpcp() + (double) c.blde().bsll() + (double) c.blde().bslm() + 0.5);
          if (secondaryFirst.aqgw() == (ChartType2) 60 || secondaryFirst.aqgw() == (ChartType2) 12)
          {
            ChartAxisLayout.OrientDisplayUnitLabel(c.blde(), secondaryHorizontal);
            System.Drawing.SizeF size;
            if (secondaryHorizontal)
              size = new System.Drawing.SizeF((float) plotArea.Width * 0.2f, (float) plotArea.Height * 0.9f);
            else
              size = new System.Drawing.SizeF((float) plotArea.Width * 0.9f, (float) plotArea.Height * 0.2f);
            System.Drawing.Size unitSize = c.blde().GetPivots().lcj(size, outerArea);
            categoryExtent += unitSize.Height;
          }
          // Same bshn rule for the secondary category axis. The primary axis it is compared with
          // depends on whether both groups share an orientation.
          if (primaryHorizontal == secondaryHorizontal)
          {
            if (c.blde().bshn != 3 && c.blde().bshn == c.bldd().bshn)
              c.blde().bshn = 0;
          }
          else if (c.blde().bshn != 3 && c.blde().bshn == c.bldl().bshn)
            c.blde().bshn = 0;
          ChartAxisLayout.ReserveCategoryAxisSpace(c, context, c.blde(), labelSize, categoryExtent, ref plotArea, secondaryHorizontal);
        }
      }
      // When trimPlotArea is true, label overhang is taken out of plotArea. Otherwise the chart's
      // own Row or Column index and span grow outward and the plot keeps its size.
      bool trimPlotArea = false;
      if (c.bldk().aofb() || !c.IsAutoSizedFlag())
        trimPlotArea = true;
      // bshs and bsht are the overhang needed at the low and high ends; label position 3 skips
      // this. Example: outerArea.Y 12, plotArea.Y 20 and a high margin of 14 leave a gap of 8, so
      // the shift is 6, Y becomes 26 and the height loses 6. Shifts truncate, so 6.7 moves 6
      // pixels.
      if (!DrawingUtils.IsEmptyRectangle(plotArea) && c.bldl().bskr() && c.bldl().bslb() != (LabelPosition) 3 && !primaryFirst.aqhi())
      {
        bool tooSmall = false;
        if (plotArea.Height <= 15 || plotArea.Height <= c.bldl().bsjy().adwp().Height)
          tooSmall = true;
        if (!tooSmall)
        {
          AxisRenderer.DrawAxisLabels(context, c.bldl(), primaryFirst, primaryHorizontal);
          float lowMargin = c.bldl().bshs;
          float highMargin = c.bldl().bsht;
          if (!primaryHorizontal)
          {
            if (trimPlotArea)
            {
              if (plotArea.Y - outerArea.Y < highMargin)
              {
                int shift = (int) (highMargin - (plotArea.Y - outerArea.Y));
                plotArea.Y += shift;
                plotArea.Height -= shift;
              }
              if (outerArea.Bottom - plotArea.Bottom < lowMargin)
              {
                int shift = (int) (lowMargin - (outerArea.Bottom - plotArea.Bottom));
                plotArea.Height -= shift;
              }
            }
            else
            {
              // In this mode the vertical overhang moves ColumnIndex up and enlarges ColumnSpan,
              // and horizontal overhang uses RowIndex and RowSpan the same way.
              if (plotArea.Y - c.ColumnIndex < highMargin)
              {
                int shift = (int) (highMargin - (plotArea.Y - c.ColumnIndex));
                c.ColumnIndex -= shift;
                c.ColumnSpan += shift;
              }
              if (c.ColumnIndex + c.ColumnSpan - plotArea.Bottom < lowMargin)
              {
                int shift = (int) (lowMargin - (c.ColumnIndex + c.ColumnSpan - plotArea.Bottom));
                c.ColumnSpan += shift;
              }
            }
          }
          else if (trimPlotArea)
          {
            if (plotArea.X - outerArea.X < lowMargin)
            {
              int shift = (int) (lowMargin - (plotArea.X - outerArea.X));
              plotArea.X += shift;
              plotArea.Width -= shift;
            }
            if (outerArea.Right - plotArea.Right < highMargin)
            {
              int shift = (int) (highMargin - (outerArea.Right - plotArea.Right));
              plotArea.Width -= shift;
            }
          }
          else
          {
            if (plotArea.X - c.RowIndex < lowMargin)
            {
              int shift = (int) (lowMargin - (plotArea.X - c.RowIndex));
              c.RowIndex -= shift;
              c.RowSpan += shift;
            }
            if (c.RowIndex + c.RowSpan - plotArea.Right < highMargin)
            {
              int shift = (int) (highMargin - (c.RowIndex + c.RowSpan - plotArea.Right));
              c.RowSpan += shift;
            }
          }
        }
      }
      // The category axis gets the same treatment with the orientation test reversed: for a
      // horizontal primary group its overhang is vertical. It runs only when at least one margin
      // is positive.
      if (!DrawingUtils.IsEmptyRectangle(plotArea) && c.bldd().bskr() && c.bldd().bslb() != (LabelPosition) 3 && !primaryFirst.aqhi() && (c.bldd().bshs > 0.0f || c.bldd().bsht > 0.0f))
      {
        float lowMargin = c.bldd().bshs;
        float highMargin = c.bldd().bsht;
        if (primaryHorizontal)
        {
          if (trimPlotArea)
          {
            if (plotArea.Y - outerArea.Y < highMargin)
            {
              int shift = (int) (highMargin - (plotArea.Y - outerArea.Y));
              plotArea.Y += shift;
              plotArea.Height -= shift;
            }
            if (outerArea.Bottom - plotArea.Bottom < lowMargin)
            {
              int shift = (int) (lowMargin - (outerArea.Bottom - plotArea.Bottom));
              plotArea.Height -= shift;
            }
          }
          else
          {
            if (plotArea.Y - c.ColumnIndex < highMargin)
            {
              int shift = (int) (highMargin - (plotArea.Y - c.ColumnIndex));
              c.ColumnIndex -= shift;
              c.ColumnSpan += shift;
            }
            if (c.ColumnIndex + c.ColumnSpan - plotArea.Bottom < lowMargin)
            {
              int shift = (int) (lowMargin - (c.ColumnIndex + c.ColumnSpan - plotArea.Bottom));
              c.ColumnSpan += shift;
            }
          }
        }
        else if (trimPlotArea)
        {
          if (plotArea.X - outerArea.X < lowMargin)
          {
            int shift = (int) (lowMargin - (plotArea.X - outerArea.X));
            plotArea.X += shift;
            plotArea.Width -= shift;
          }
          if (outerArea.Right - plotArea.Right < highMargin)
          {
            int shift = (int) (highMargin - (outerArea.Right - plotArea.Right));
            plotArea.Width -= shift;
          }
        }
        else
        {
          if (plotArea.X - c.RowIndex < lowMargin)
          {
            int shift = (int) (lowMargin - (plotArea.X - c.RowIndex));
            c.RowIndex -= shift;
            c.RowSpan += shift;
          }
          if (c.RowIndex + c.RowSpan - plotArea.Right < highMargin)
          {
            int shift = (int) (highMargin - (c.RowIndex + c.RowSpan - plotArea.Right));
            c.RowSpan += shift;
          }
        }
      }
      // The secondary value axis only trims plotArea against outerArea, never growing the chart.
      // It uses half of bshp when vertical or half of bsho when horizontal; a bshp of 18 needs 9
      // pixels at each end.
      if (secondarySeries.Count > 0 && !DrawingUtils.IsEmptyRectangle(plotArea) && c.bldm().bskr() && c.bldm().bslb() != (LabelPosition) 3 && !secondaryFirst.aqhi())
      {
        if (!secondaryHorizontal)
        {
          float halfLabel = c.bldm().bshp / 2f;
          if (plotArea.Y - outerArea.Y < halfLabel)
          {
            int shift = (int) (halfLabel - (plotArea.Y - outerArea.Y));
            plotArea.Y += shift;
            plotArea.Height -= shift;
          }
          if (outerArea.Bottom - plotArea.Bottom < halfLabel)
          {
            int shift = (int) (halfLabel - (outerArea.Bottom - plotArea.Bottom));
            plotArea.Height -= shift;
          }
        }
        else
        {
          float halfLabel = c.bldm().bsho / 2f;
          if (plotArea.X - outerArea.X < halfLabel)
          {
            int shift = (int) (halfLabel - (plotArea.X - outerArea.X));
            plotArea.X += shift;
            plotArea.Width -= shift;
          }
          if (outerArea.Right - plotArea.Right < halfLabel)
          {
            int shift = (int) (halfLabel - (outerArea.Right - plotArea.Right));
            plotArea.Width -= shift;
          }
        }
      }
      // The secondary category axis uses the same half-size rule with orientation reversed and
      // needs a positive bshs or bsht.
      if (secondarySeries.Count > 0 && !DrawingUtils.IsEmptyRectangle(plotArea) && c.blde().bskr() && c.blde().bslb() != (LabelPosition) 3 && !secondaryFirst.aqhi() && (c.blde().bshs > 0.0f || c.blde().bsht > 0.0f))
      {
        if (secondaryHorizontal)
        {
          float halfLabel = c.blde().bshp / 2f;
          if (plotArea.Y - outerArea.Y < halfLabel)
          {
            int shift = (int) (halfLabel - (plotArea.Y - outerArea.Y));
            plotArea.Y += shift;
            plotArea.Height -= shift;
          }
          if (outerArea.Bottom - plotArea.Bottom < halfLabel)
          {
            int shift = (int) (halfLabel - (outerArea.Bottom - plotArea.Bottom));
            plotArea.Height -= shift;
          }
        }
        else
        {
          float halfLabel = c.blde().bsho / 2f;
          if (plotArea.X - outerArea.X < halfLabel)
          {
            int shift = (int) (halfLabel - (plotArea.X - outerArea.X));
            plotArea.X += shift;
            plotArea.Width -= shift;
          }
          if (outerArea.Right - plotArea.Right < halfLabel)
          {
            int shift = (int) (halfLabel - (outerArea.Right - plotArea.Right));
            plotArea.Width -= shift;
          }
        }
      }
      // Bounds are recorded before pie layout, which may still change plotArea through its ref
      // parameter.
      c.SetBounds(new System.Drawing.RectangleF((float) plotArea.X, (float) plotArea.Y, (float) plotArea.Width, (float) plotArea.Height));
      if (!DrawingUtils.IsEmptyRectangle(plotArea))
      {
        ChartAxisLayout.LayoutPieSeriesBounds(context, c, primaryFirst, secondaryFirst, ref plotArea);
        // The plot rectangle is reported again (with the 5-pixel top-left expansion) when the
        // default text format's aofb() holds and any of bldu, bldv or bldw is true.
        if (c.GetDefaultTextFormat().aofb() && (c.bldu() || c.bldv() || c.bldw()))
          c.bldc(false, plotArea.X - 5, plotArea.Y - 5, DrawingUtils.RoundToInt((double) plotArea.Width), DrawingUtils.RoundToInt((double) plotArea.Height));
      }
      SeriesPainter2.AlignToPlot(c.bldi(), plotArea);
      // Value labels that no longer fit are laid out again from the restored auto flags and the
      // original range. This happens only with an automatic minimum, more than 3 labels (2 when
      // the plot is too small), labels longer than a non-zero available length, and plot
      // dimensions that are not empty.
      if (!DrawingUtils.IsEmptyRectangle(plotArea) && c.bldl().bskr() && !primaryFirst.aqhi())
      {
        int labelCount = c.bldl().bshk.Count;
        int labelLength = ChartAxisLayout.MeasureLabelLength(context, c.bldl(), primaryHorizontal, primaryFirst, plotArea);
        int available = primaryHorizontal ? plotArea.Width : plotArea.Height;
        bool tooSmall = false;
        if (plotArea.Height <= 15 || plotArea.Height <= c.bldl().bsjy().adwp().Height)
          tooSmall = true;
        int minLabels = !tooSmall ? 3 : 2;
        if (valueAutoMin && c.bldl().bshk.Count > minLabels && labelLength > available && available != 0)
        {
          c.GetCaption().bskw();
          c.bldl().bshk.Clear();
          c.bldl().bska(valueAutoMin);
          c.bldl().bskb(valueAutoMax);
          c.bldl().bsjy(valueAutoMajor);
          c.bldl().bsjz(valueAutoMinor);
          ChartAxisLayout.LayoutAxis(context, c.bldl(), maxValue, minValue, rangeFound, c.bldl().bshk, primaryFirst.aqgw(), plotArea, primaryHorizontal, primarySeries.bzoj(0));
          // If the label count changed, only the difference in label size is reserved. For
          // example, labels 30 wide that become 24 wide give a growth of -6, which returns 6
          // pixels to the plot.
          if (c.bldl().bshk.Count != labelCount)
          {
            System.Drawing.Size newLabelSize = AxisRenderer.MeasureLabels(context, c.bldl(), primaryFirst, primaryHorizontal);
            System.Drawing.Size growth = new System.Drawing.Size(newLabelSize.Width - valueLabelSize.Width, newLabelSize.Height - valueLabelSize.Height);
            ChartAxisLayout.ExpandValueAxisSpace(c, context, c.bldl(), growth, ref plotArea, primaryHorizontal);
          }
        }
      }
      // The final rectangle goes to the plot element before axis titles are aligned to it.
      c.bldk().aodv = new System.Drawing.Rectangle(plotArea.X, plotArea.Y, plotArea.Width, plotArea.Height);
      if (c.bldd().GetCharts().oxb())
        ChartAxisLayout.AlignAxisTitle(c.bldd(), primaryHorizontal);
      if (c.bldl().GetCharts().oxb())
        ChartAxisLayout.AlignAxisTitle(c.bldl(), primaryHorizontal);
      if (c.blde().GetCharts().oxb() && secondarySeries.Count > 0)
        ChartAxisLayout.AlignAxisTitle(c.blde(), secondaryHorizontal);
      if (c.bldm().GetCharts().oxb() && secondarySeries.Count > 0)
        ChartAxisLayout.AlignAxisTitle(c.bldm(), secondaryHorizontal);
      // For a type-60 first series with aofb(), category labels are rebuilt from the restored
      // flags when they measure longer than the space. Length is measured as horizontal regardless
      // of orientation, and at least 4 labels must exist.
      if (c.bldk().aofb() && c.bldd().bskr() && primaryFirst.aqgw() == (ChartType2) 60)
      {
        int categoryLength = ChartAxisLayout.MeasureLabelLength(context, c.bldd(), true, primaryFirst, plotArea);
        int categoryAvailable = primaryHorizontal ? plotArea.Width : plotArea.Height;
        if (categoryAutoMin && c.bldd().bshk.Count > 3 && categoryLength > categoryAvailable && categoryAvailable != 0)
        {
          c.bldd().bshk.Clear();
          c.bldd().bska(categoryAutoMin);
          c.bldd().bskb(categoryAutoMax);
          c.bldd().bsjy(categoryAutoMajor);
          c.bldd().bsjz(categoryAutoMinor);
          ChartAxisLayout.BuildAxisLabels(context, c.bldd(), c.bldd().bshk, plotArea, primaryFirst.aqgw(), primarySeries, primaryHorizontal);
        }
      }
      // For a horizontal primary group with an automatic minimum and bskp() false, automatic
      // scaling is reapplied from the range captured before any layout, across the plot width.
      if (!DrawingUtils.IsEmptyRectangle(plotArea) & primaryHorizontal & valueAutoMin && !c.bldl().bskp())
        ChartAxisLayout.ApplyAutoScale(c.bldl(), originalMax, originalMin, c.GetChartKind(), (float) plotArea.Width, primaryHorizontal, allSeries.bzoj(0), valueAutoMajor, valueAutoMinor, valueAutoMin);
      // Scatter kinds then pass every captured auto flag of both primary axes to BubblePainter.
      if (!DrawingUtils.IsEmptyRectangle(plotArea) && ChartAxisLayout.IsScatterChartType(c.GetChartKind()))
        BubblePainter.qji(context, allSeries, plotArea, allSeries.bzoj(), categoryAutoMin, categoryAutoMax, categoryAutoMajor, categoryAutoMinor, valueAutoMin, valueAutoMax, valueAutoMajor, valueAutoMinor);
      // After ApplyLayout, plotArea is read back from aoec, and every crossing position and axis
      // endpoint below is based on that rectangle.
      c.bldk().ApplyLayout();
      plotArea = c.bldk().aoec;
      float crossX = ChartAxisLayout.GetAxisCrossPosition(c.bldl(), plotArea.X, plotArea.Width, primaryHorizontal);
      c.bldl().bskm();
      ChartAxisLayout.GetAxisCrossPosition(c.bldm(), plotArea.X, plotArea.Width, secondaryHorizontal);
      c.bldm().bskm();
      float crossY = ChartAxisLayout.GetAxisCrossPosition(c.bldl(), plotArea.Y, plotArea.Height, primaryHorizontal);
      ChartAxisLayout.GetAxisCrossPosition(c.bldm(), plotArea.Y, plotArea.Height, secondaryHorizontal);
      float categoryCrossY = ChartAxisLayout.GetCategoryCrossPosition(c.bldd(), plotArea.Y, plotArea.Height, primaryHorizontal, primarySeries);
      ChartAxisLayout.GetCategoryCrossPosition(c.blde(), plotArea.Y, plotArea.Height, secondaryHorizontal, secondarySeries);
      float categoryCrossX = 0.0f;
      // Types 12 and 60 take the category crossing from GetAxisCrossPosition with the orientation
      // flipped; other types use GetCategoryCrossPosition over the group's series.
      if (primaryFirst.aqgw() == (ChartType2) 12 || primaryFirst.aqgw() == (ChartType2) 60)
        categoryCrossX = ChartAxisLayout.GetAxisCrossPosition(c.bldd(), plotArea.X, plotArea.Width, !primaryHorizontal);
      else
        categoryCrossX = ChartAxisLayout.GetCategoryCrossPosition(c.bldd(), plotArea.X, plotArea.Width, primaryHorizontal, primarySeries);
      if (secondaryFirst.aqgw() == (ChartType2) 12 || secondaryFirst.aqgw() == (ChartType2) 60)
        ChartAxisLayout.GetAxisCrossPosition(c.blde(), plotArea.X, plotArea.Width, !secondaryHorizontal);
      else
        ChartAxisLayout.GetCategoryCrossPosition(c.blde(), plotArea.X, plotArea.Width, secondaryHorizontal, secondarySeries);
      // A horizontal primary group draws its category axis as a vertical line at crossX, otherwise
      // as a horizontal line at crossY. bskq() reverses start and end, giving top-first for
      // vertical lines and right-first for horizontal ones.
      if (primaryHorizontal)
      {
        System.Drawing.PointF start = new System.Drawing.PointF(crossX, (float) plotArea.Y);
        System.Drawing.PointF end = new System.Drawing.PointF(crossX, (float) plotArea.Bottom);
        if (c.bldd().bskq())
        {
          c.bldd().bsjs(start);
          c.bldd().bskc(end);
        }
        else
        {
          c.bldd().bsjs(end);
          c.bldd().bskc(start);
        }
      }
      else
      {
        System.Drawing.PointF start = new System.Drawing.PointF((float) plotArea.X, crossY);
        System.Drawing.PointF end = new System.Drawing.PointF((float) plotArea.Right, crossY);
        if (!c.bldd().bskq())
        {
          c.bldd().bsjs(start);
          c.bldd().bskc(end);
        }
        else
        {
          c.bldd().bsjs(end);
          c.bldd().bskc(start);
        }
      }
      // The secondary category axis follows the same endpoint rules and reuses the primary
      // crossing values.
      if (secondaryHorizontal)
      {
        System.Drawing.PointF start = new System.Drawing.PointF(crossX, (float) plotArea.Y);
        System.Drawing.PointF end = new System.Drawing.PointF(crossX, (float) plotArea.Bottom);
        if (c.blde().bskq())
        {
          c.blde().bsjs(start);
          c.blde().bskc(end);
        }
        else
        {
          c.blde().bsjs(end);
          c.blde().bskc(start);
        }
      }
      else
      {
        System.Drawing.PointF start = new System.Drawing.PointF((float) plotArea.X, crossY);
        System.Drawing.PointF end = new System.Drawing.PointF((float) plotArea.Right, crossY);
        if (!c.blde().bskq())
        {
          c.blde().bsjs(start);
          c.blde().bskc(end);
        }
        else
        {
          c.blde().bsjs(end);
          c.blde().bskc(start);
        }
      }
      // Value axes lie across the category axes, at categoryCrossY when horizontal or
      // categoryCrossX when vertical, with the same bskq() reversal rule as above.
      if (primaryHorizontal)
      {
        System.Drawing.PointF start = new System.Drawing.PointF((float) plotArea.X, categoryCrossY);
        System.Drawing.PointF end = new System.Drawing.PointF((float) plotArea.Right, categoryCrossY);
        if (!c.bldl().bskq())
        {
          c.bldl().bsjs(start);
          c.bldl().bskc(end);
        }
        else
        {
          c.bldl().bsjs(end);
          c.bldl().bskc(start);
        }
      }
      else
      {
        System.Drawing.PointF start = new System.Drawing.PointF(categoryCrossX, (float) plotArea.Y);
        System.Drawing.PointF end = new System.Drawing.PointF(categoryCrossX, (float) plotArea.Bottom);
        if (c.bldl().bskq())
        {
          c.bldl().bsjs(start);
          c.bldl().bskc(end);
        }
        else
        {
          c.bldl().bsjs(end);
          c.bldl().bskc(start);
        }
      }
      if (secondaryHorizontal)
      {
        System.Drawing.PointF start = new System.Drawing.PointF((float) plotArea.X, categoryCrossY);
        System.Drawing.PointF end = new System.Drawing.PointF((float) plotArea.Right, categoryCrossY);
        if (!c.bldm().bskq())
        {
          c.bldm().bsjs(start);
          c.bldm().bskc(end);
        }
        else
        {
          c.bldm().bsjs(end);
          c.bldm().bskc(start);
        }
      }
      else
      {
        System.Drawing.PointF start = new System.Drawing.PointF(categoryCrossX, (float) plotArea.Y);
        System.Drawing.PointF end = new System.Drawing.PointF(categoryCrossX, (float) plotArea.Bottom);
        if (c.bldm().bskq())
        {
          c.bldm().bsjs(start);
          c.bldm().bskc(end);
        }
        else
        {
          c.bldm().bsjs(end);
          c.bldm().bskc(start);
        }
      }
      // Ticks are reset for all axes. Secondary label adjustment runs only when a secondary group
      // exists, and IsScaled marks the layout as complete.
      ChartAxisLayout.ResetAllAxisTicks(c);
      if (secondarySeries.Count > 0)
        ChartAxisLayout.AdjustAxisLabels(c, primaryHorizontal, secondaryHorizontal);
      c.IsScaled = true;
    }
  }
}
