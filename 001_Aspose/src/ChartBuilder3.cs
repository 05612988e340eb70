/*
 * Turns a parsed chart description tree into Aspose.Cells charts on one worksheet. BuildCharts
 * walks the root's children, loading named SeriesStyle entries into the styles table and handing
 * each chart element to ProcessChartNode, which may load a data table header before calling
 * BuildChart. BuildChart creates the chart through AddChart and dispatches title, legend and
 * plot-area elements; ApplyPlotArea then splits a range into category, name and value sources,
 * settles stock types, and creates one Series per series element for ApplySeries and the axis,
 * wall, floor and bar helpers to style. Styles are looked up by name at apply time, so the styles
 * element must come before the charts that use it, while the category source, the series name and
 * value lists, the header row and the local-table flag are fields shared across all these calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;

/// <summary>
/// Holds the state for building charts on one worksheet; every chart it creates goes to that
/// worksheet at the single placement given to the constructor.
/// </summary>
internal sealed class ChartBuilder3
{
  [FieldFlag] 
  private WorkbookContext2 context;
  /// <summary>
  /// Maps each style name read by ReadStyle to its SeriesStyle; every apply method casts the lookup
  /// result, and an unknown name yields null from the Hashtable indexer.
  /// </summary>
  private System.Collections.Hashtable styles;
  /// <summary>
  /// Resolution from UnitConverter3, used to turn length strings into inches, centimetres or
  /// points.
  /// </summary>
  private double dpi;
  [FieldFlag] 
  private Worksheet worksheet;
  [FieldFlag] 
  private ChartPlacement2 placement;
  /// <summary>
  /// Category source for the chart, set either by SplitSeriesSource from the first column of the
  /// plot-area range or by ApplyAxis from a categories element, and applied to all series at the
  /// end of ApplyPlotArea.
  /// </summary>
  private ChartSeriesSource categoryData;
  /// <summary>
  /// Per-column name sources appended by SplitSeriesSource when the range has a label row;
  /// ApplySeries reads entry N for series N.
  /// </summary>
  private List<ChartSeriesSource> seriesNames = new List<ChartSeriesSource>();
  /// <summary>
  /// Per-column value sources from SplitSeriesSource; ApplySeries reads entry N, or entry N+1 for
  /// bubble and scatter charts.
  /// </summary>
  private List<ChartSeriesSource> seriesValues = new List<ChartSeriesSource>();
  /// <summary>
  /// Receives XML token readers for certain children of the styles element in ReadStyles; it shares
  /// functionRegistry with the number format lookup in ApplyAxisStyle.
  /// </summary>
  private ChartDataBinder dataBinder;
  private FunctionRegistry functionRegistry;
  /// <summary>
  /// Set by CreateSource when the plot-area range mentions the local table marker; ApplySeries then
  /// turns table-derived names and values into literal lists, and ApplyAxis always replaces the
  /// category source.
  /// </summary>
  private bool usesLocalTable;
  private string tableName;
  /// <summary>
  /// Row of the loaded data table that holds the header; -1 means none, and ApplySeries falls back
  /// to it for series names only when it is not -1.
  /// </summary>
  private int headerRow;

  /// <summary>
  /// The function registry is created before the data binder because the binder is constructed with
  /// it; parser setup is left to BuildCharts.
  /// </summary>
  internal ChartBuilder3(WorkbookContext2 context, Worksheet worksheet, ChartPlacement2 placement)
  {
    this.context = context;
    this.dpi = UnitConverter3.GetDpi();
    this.styles = new System.Collections.Hashtable();
    this.worksheet = worksheet;
    this.placement = placement;
    this.headerRow = -1;
    this.functionRegistry = new FunctionRegistry();
    this.dataBinder = new ChartDataBinder(context, false, this.functionRegistry);
  }

  /// <summary>
  /// Both parsers, when present, are pointed at this worksheet and switched to data parse mode
  /// before any chart is processed, since SplitSeriesSource evaluates ranges with them.
  /// </summary>
  internal void BuildCharts(ChartSheetTree tree)
  {
    if (this.context.PrimaryParser != null)
    {
      this.context.PrimaryParser.SetActiveSheet(this.worksheet);
      this.context.PrimaryParser.SetDataParseMode();
    }
    if (this.context.LocalParser != null)
    {
      this.context.LocalParser.SetActiveSheet(this.worksheet);
      this.context.LocalParser.SetDataParseMode();
    }
    // Only direct element children of the root are examined, in document order, so a chart handled
    // before the styles element finds an empty styles table.
    foreach (Node node in tree.GetRoot().GetChildren())
    {
      if (node.NodeType == NodeKind2.Element)
      {
        string name = node.LocalName;
        if (name == StringTable.GetString(-301332479))
          this.ReadStyles((NamedValueNode) node);
        else if (name == StringTable.GetString(-301426270))
          this.ProcessChartNode((NamedValueNode) node);
      }
    }
  }

  /// <summary>
  /// Creates the chart on the sheet. When both anchors are zero the placement is treated as a
  /// free-floating rectangle; otherwise the anchored overload receives start anchor with top, end
  /// anchor with left, then height and width. All coordinates are truncated to int.
  /// </summary>
  private Aspose.Cells.Charts.Chart AddChart(Worksheet sheet, ChartPlacement2 chartPlacement, Aspose.Cells.Charts.ChartType chartType)
  {
    int index = 0;
    if (chartPlacement.StartAnchor == 0L && chartPlacement.EndAnchor == 0L)
      index = sheet.InternalCharts.AddFloatingChart(chartType, (int) chartPlacement.Left, (int) chartPlacement.Top, (int) chartPlacement.Width, (int) chartPlacement.Height);
    else
      index = sheet.InternalCharts.AddAnchoredChart(chartType, chartPlacement.StartAnchor, (int) chartPlacement.Top, chartPlacement.EndAnchor, (int) chartPlacement.Left, (int) chartPlacement.Height, (int) chartPlacement.Width);
    Aspose.Cells.Charts.Chart sheetChart = sheet.InternalCharts[index];
    // Floating charts also get their placement set explicitly to FreeFloating, using the same
    // truncated rectangle passed again as doubles.
    if (chartPlacement.StartAnchor == 0L && chartPlacement.EndAnchor == 0L)
      sheetChart.ChartObject.SetPlacement(PlacementType.FreeFloating, false, (double) (int) chartPlacement.Left, (double) (int) chartPlacement.Top, (double) (int) chartPlacement.Width, (double) (int) chartPlacement.Height);
    return sheetChart;
  }

  /// <summary>
  /// Looks for the first child element with one particular local name and stops there whatever its
  /// namespace: in one namespace it is a wrapper searched recursively, in another it is the chart
  /// body, and any other namespace ends the scan with nothing built.
  /// </summary>
  private void ProcessChartNode(NamedValueNode node)
  {
    foreach (Node child in node.GetChildren())
    {
      if (child.NodeType == NodeKind2.Element)
      {
        NamedValueNode element = (NamedValueNode) child;
        if (element.LocalName == StringTable.GetString(-301333261))
        {
          if (element.NamespaceUri == StringTable.GetString(-301333265))
          {
            this.ProcessChartNode(element);
            return;
          }
          if (element.NamespaceUri == StringTable.GetString(-301333261))
          {
            this.ReadTableHeader(element);
            // After the table header is loaded, both parsers are pointed at this worksheet and set
            // to data parse mode again before the chart's ranges are handled.
            if (this.context.PrimaryParser != null)
            {
              this.context.PrimaryParser.SetActiveSheet(this.worksheet);
              this.context.PrimaryParser.SetDataParseMode();
            }
            if (this.context.LocalParser != null)
            {
              this.context.LocalParser.SetActiveSheet(this.worksheet);
              this.context.LocalParser.SetDataParseMode();
            }
            this.BuildChart(element);
          }
          return;
        }
      }
    }
  }

  /// <summary>
  /// Copies legend attributes onto the chart legend, skipping empty values. x, y, width and height
  /// are converted from length strings to inches and then to the chart's 0-4000 scale by ToChartX
  /// or ToChartY.
  /// </summary>
  private void ApplyLegend(NamedValueNode node, Aspose.Cells.Charts.Chart chart)
  {
    foreach (TextAttribute attribute in node.Attributes())
    {
      string value = attribute.Text;
      if (string.IsNullOrEmpty(value))
        continue;
      string name = attribute.LocalName;
      if (name == "x")
        chart.Legend.SetX(ToChartX(chart, ConversionHelper.ToInches(this.dpi, value)));
      else if (name == "y")
        chart.Legend.SetY(ToChartY(chart, ConversionHelper.ToInches(this.dpi, value)));
      else if (name == StringTable.GetString(-301333286))
        chart.Legend.Position = ConversionHelper.ParseLegendPosition(value);
      else if (name == StringTable.GetString(-301208695))
        chart.Legend.SetWidth(ToChartX(chart, ConversionHelper.ToInches(this.dpi, value)));
      else if (name == StringTable.GetString(-301208699))
        chart.Legend.SetHeight(ToChartY(chart, ConversionHelper.ToInches(this.dpi, value)));
      else if (name == StringTable.GetString(-301333610))
      {
        // An unknown style name gives null here and the frame formatting is left unchanged.
        SeriesStyle style = (SeriesStyle) this.styles[value];
        if (style != null)
          this.ApplyFrameStyle(chart.Legend, style);
      }
      else if (name == StringTable.GetString(-301333300))
        EnumStringConverter.Parse(value);
    }
    // The legend is shown whenever a legend element is present, since BuildChart hid it
    // beforehand.
    chart.ShowLegend = true;
  }

  /// <summary>
  /// Looks for the table element among direct children. Its content is loaded into the context's
  /// data table and the loader's pending row number is kept as headerRow for the series-name
  /// fallback in ApplySeries.
  /// </summary>
  private void ReadTableHeader(NamedValueNode node)
  {
    foreach (Node child in node.GetChildren())
    {
      if (child.NodeType == NodeKind2.Element)
      {
        NamedValueNode element = (NamedValueNode) child;
        if (element.LocalName == StringTable.GetString(-301234788))
        {
          this.tableName = element.GetAttributeValueOrDefault(StringTable.GetString(-301357850), null);
          // A table element without the attribute read into tableName ends the whole scan, leaving
          // headerRow as it was.
          if (this.tableName == null)
            return;
          DataSourceLoader loader = new DataSourceLoader(this.context);
          XmlTokenReader reader = new XmlTokenReader(element.Name, false);
          loader.Load(reader, this.context.GetDataTable());
          // With several table elements the last one's row number wins.
          this.headerRow = loader.pendingRowNumber;
        }
      }
    }
  }

  /// <summary>
  /// Creates one chart from the chart body element. The type comes from the first attribute with
  /// the type-selecting name, defaulting to Column, because AddChart needs it up front; the
  /// remaining attributes set the size in centimetres and the chart-area fill.
  /// </summary>
  private void BuildChart(NamedValueNode node)
  {
    Aspose.Cells.Charts.ChartType sheetChartType = Aspose.Cells.Charts.ChartType.Column;
    foreach (TextAttribute attribute in node.Attributes())
    {
      if (attribute.LocalName == StringTable.GetString(-301241661))
      {
        sheetChartType = ConversionHelper.ParseChartType(attribute.Text);
        break;
      }
    }
    Aspose.Cells.Charts.Chart chart = this.AddChart(this.worksheet, this.placement, sheetChartType);
    chart.DocumentProperties = new ChartDocumentProperties();
    // Starts hidden; ApplyLegend shows it only if a legend element follows.
    chart.ShowLegend = false;
    foreach (TextAttribute attribute in node.Attributes())
    {
      string value = attribute.Text;
      string name = attribute.LocalName;
      if (name == StringTable.GetString(-301208699))
        chart.ChartObject.HeightCM = ConversionHelper.ToCentimeters(this.dpi, value);
      else if (name == StringTable.GetString(-301208695))
        chart.ChartObject.WidthCM = ConversionHelper.ToCentimeters(this.dpi, value);
      else if (name == StringTable.GetString(-301333610))
      {
        // Chart-area fill comes from the named style's fill colour, or white when the style has
        // none.
        SeriesStyle style = (SeriesStyle) this.styles[value];
        if (style.FillColor != null)
          chart.ChartArea.Area.ForegroundColor = ConversionHelper.ParseColor(style.FillColor);
        else
          chart.ChartArea.Area.ForegroundColor = System.Drawing.Color.White;
      }
    }
    // Child elements are dispatched by name to the title, subtitle, legend and plot-area handlers
    // in document order.
    foreach (Node child in node.GetChildren())
    {
      if (child.NodeType == NodeKind2.Element)
      {
        NamedValueNode element = (NamedValueNode) child;
        string name = element.LocalName;
        if (name == StringTable.GetString(-301426609))
          this.ApplyTitle(element, chart.Title);
        else if (name == StringTable.GetString(-301333495))
          this.ApplyTitle(element, chart.SubTitle);
        else if (name == StringTable.GetString(-301241528))
          this.ApplyLegend(element, chart);
        else if (name == StringTable.GetString(-301333382))
          this.ApplyPlotArea(element, chart);
      }
    }
  }

  /// <summary>
  /// Maps a length in inches to the chart's relative 0-4000 horizontal scale: 1.5 inches on a
  /// 6-inch-wide chart gives 1.5 / 6 * 4000 = 1000. The result is truncated toward zero.
  /// </summary>
  private static int ToChartX(Aspose.Cells.Charts.Chart chart, double inches)
  {
    return (int) (inches / chart.ChartObject.WidthInch * 4000.0);
  }

  /// <summary>
  /// Same mapping against the chart height: 1 inch on a 4-inch-high chart gives 1 / 4 * 4000 =
  /// 1000.
  /// </summary>
  private static int ToChartY(Aspose.Cells.Charts.Chart chart, double inches)
  {
    return (int) (inches / chart.ChartObject.HeightInch * 4000.0);
  }

  /// <summary>
  /// Applies the plot-area element, which carries most of the chart: geometry, the style that may
  /// switch the chart to 3D, the data range split into categories and series, stock-type selection,
  /// and the children for axes, walls, floor, series, bars and lines. All attributes are handled
  /// before any child, since series depend on the style and the split range.
  /// </summary>
  private void ApplyPlotArea(NamedValueNode node, Aspose.Cells.Charts.Chart chart)
  {
    // The plot-area border is switched off first; in the 2D case ApplyWall may later set its
    // colour.
    chart.PlotArea.Border.FormattingType = ChartLineFormattingType.None;
    SeriesStyle style = null;
    // Label mode starts from a fixed default and is overridden by its attribute; SplitSeriesSource
    // compares it against three modes and falls back to neither category column nor label row.
    string labelMode = StringTable.GetString(-301365065);
    ChartSeriesSource rangeSource = null;
    foreach (TextAttribute attribute in node.Attributes())
    {
      string value = attribute.Text;
      string name = attribute.LocalName;
      if (name == "x")
        chart.PlotArea.SetX(ToChartX(chart, ConversionHelper.ToInches(this.dpi, value)));
      else if (name == "y")
        chart.PlotArea.SetY(ToChartY(chart, ConversionHelper.ToInches(this.dpi, value)));
      else if (name == StringTable.GetString(-301333610))
        style = (SeriesStyle) this.styles[value];
      else if (name == StringTable.GetString(-301333398))
      {
        // The range is encoded without literal conversion but with markLocal, so a range
        // mentioning the local table marker sets usesLocalTable.
        if (!string.IsNullOrEmpty(value))
          rangeSource = this.CreateSource(chart, value, false, false, true);
      }
      else if (name == StringTable.GetString(-301333423))
        labelMode = value;
      else if (name == StringTable.GetString(-301208695))
        chart.PlotArea.SetWidth(ToChartX(chart, ConversionHelper.ToInches(this.dpi, value)));
      else if (name == StringTable.GetString(-301208699))
        chart.PlotArea.SetHeight(ToChartY(chart, ConversionHelper.ToInches(this.dpi, value)));
      else if (attribute.NamespaceUri == StringTable.GetString(-301333060))
      {
        // Attributes in one particular namespace are collected into ExtraAttributes; once that
        // table exists, ApplyWall and ApplyFloor style walls and floor as they do for 3D charts.
        if (chart.DocumentProperties.ExtraAttributes == null)
          chart.DocumentProperties.ExtraAttributes = new System.Collections.Hashtable();
        chart.DocumentProperties.ExtraAttributes.Add(attribute.LocalName, value);
      }
    }
    if (style != null)
    {
      // A 3D style converts the base type: Area, Line and Pie get their 3D forms, and Column
      // becomes Bar3DClustered when the style is vertical, Column3D otherwise. Other types keep
      // their type but still record the 3D flag below.
      if (style.IsThreeDimensional())
      {
        switch (chart.Type)
        {
          case Aspose.Cells.Charts.ChartType.Area:
            chart.Type = Aspose.Cells.Charts.ChartType.Area3D;
            break;
          case Aspose.Cells.Charts.ChartType.Line:
            chart.Type = Aspose.Cells.Charts.ChartType.Line3D;
            break;
          case Aspose.Cells.Charts.ChartType.Column:
            if (style.IsVertical())
              chart.Type = Aspose.Cells.Charts.ChartType.Bar3DClustered;
            else
              chart.Type = Aspose.Cells.Charts.ChartType.Column3D;
            break;
          case Aspose.Cells.Charts.ChartType.Pie:
            chart.Type = Aspose.Cells.Charts.ChartType.Pie3D;
            break;
        }
      }
      chart.RightAngleAxes = style.HasRightAngleAxes();
      chart.DocumentProperties.Is3D = style.IsThreeDimensional();
      chart.DocumentProperties.IsDeep = style.IsDeep();
      // Pie, sunburst and doughnut charts take the first slice angle and hole size from the plot
      // style.
      if (ChartTypeHelper.IsPieOrSunburst(chart.Type) || ChartTypeHelper.IsDoughnut(chart.Type))
      {
        if (style.GetAngleOffset() != null)
        {
          // The stored offset becomes an angle measured from 90 and is raised by 360 once if
          // negative: an offset of 120 gives 90 - 120 = -30, then 330.
          int angle = 90 - ConversionHelper.ParseInt(style.GetAngleOffset());
          if (angle < 0)
            angle += 360;
          chart.FirstSliceAngle = (short) angle;
        }
        if (style.HoleSize != null)
        {
          // The final character of the hole size is dropped before parsing, so only what precedes
          // it counts as the integer size; it goes to the first series group.
          int holeSize = ConversionHelper.ParseInt(style.HoleSize.Substring(0, style.HoleSize.Length - 1));
          chart.SeriesGroups[0].SetHoleSize(holeSize);
        }
      }
    }
    // Series indexes start at -1 so the first series element gets index 0 through the
    // pre-increment below.
    int seriesIndex = -1;
    // Splitting fills categoryData, seriesNames and seriesValues before any series element is
    // read, because ApplySeries picks its sources from those lists by index.
    if (rangeSource != null)
      this.SplitSeriesSource(rangeSource, labelMode);
    // For stock charts the variant depends on the number of series elements and on whether the
    // first one's type attribute contains a marker substring: up to 3 series gives HighLowClose or
    // VolumeHighLowClose, exactly 4 gives OpenHighLowClose or VolumeHighLowClose, and 5 or more
    // gives OpenHighLowClose or VolumeOpenHighLowClose.
    if (chart.Type == Aspose.Cells.Charts.ChartType.StockHighLowClose)
    {
      int seriesCount = 0;
      bool hasVolume = false;
      foreach (Node child in node.GetChildren())
      {
        // Children are counted by local name alone, without checking the node type.
        if (child.LocalName == StringTable.GetString(-301333079))
        {
          if (seriesCount == 0)
          {
            string className = ((NamedValueNode) child).GetAttributeValueOrDefault(StringTable.GetString(-301241661), null);
            if (!string.IsNullOrEmpty(className) && className.IndexOf(StringTable.GetString(-301417154)) != -1)
              hasVolume = true;
          }
          ++seriesCount;
        }
      }
      Aspose.Cells.Charts.ChartType stockType = Aspose.Cells.Charts.ChartType.StockHighLowClose;
      if (seriesCount <= 3)
        stockType = hasVolume ? Aspose.Cells.Charts.ChartType.StockVolumeHighLowClose : Aspose.Cells.Charts.ChartType.StockHighLowClose;
      else if (seriesCount == 4)
        stockType = hasVolume ? Aspose.Cells.Charts.ChartType.StockVolumeHighLowClose : Aspose.Cells.Charts.ChartType.StockOpenHighLowClose;
      else
        stockType = hasVolume ? Aspose.Cells.Charts.ChartType.StockVolumeOpenHighLowClose : Aspose.Cells.Charts.ChartType.StockOpenHighLowClose;
      // Series groups are rebuilt after the type change so ApplySeries can attach series to the
      // new stock groups.
      chart.ApplyChartType(stockType);
      chart.RebuildSeriesGroups();
    }
    // Second pass over the children in document order. Up bars, down bars and high-low lines
    // always target the last series group that exists when they are reached.
    foreach (Node child in node.GetChildren())
    {
      if (child.NodeType == NodeKind2.Element)
      {
        NamedValueNode element = (NamedValueNode) child;
        string name = element.LocalName;
        if (name == StringTable.GetString(-301333028))
          this.AddCustomProperty(element, chart);
        else if (name == StringTable.GetString(-301333048))
          this.ApplyFloor(element, chart);
        else if (name == StringTable.GetString(-301333052))
          this.ApplyAxis(element, chart);
        else if (name == StringTable.GetString(-301333199))
          this.ApplyWall(element, chart);
        else if (name == StringTable.GetString(-301333079))
        {
          // Each series element creates and registers a new Series before it is styled, so inside
          // ApplySeries NSeries.Count already includes it.
          Aspose.Cells.Charts.Series series = new Aspose.Cells.Charts.Series(chart.NSeries, ++seriesIndex);
          chart.NSeries.AddSeries(series);
          this.ApplySeries(element, chart, series, seriesIndex, style);
        }
        else if (name == StringTable.GetString(-301333108))
          this.ApplyDropBars(element, chart.SeriesGroups[chart.SeriesGroups.Count - 1].GetUpBars());
        else if (name == StringTable.GetString(-301333004))
          this.ApplyDropBars(element, chart.SeriesGroups[chart.SeriesGroups.Count - 1].GetDownBars());
        else if (name == StringTable.GetString(-301333202))
          this.ApplyLineStyle(element, chart.SeriesGroups[chart.SeriesGroups.Count - 1].GetHighLowLines());
      }
    }
    // Category data is applied once after all children, since a categories element inside an axis
    // can replace it; bubble and scatter charts never receive it here.
    if (this.categoryData != null && !ChartTypeHelper.IsBubbleOrScatter(chart.Type))
      chart.NSeries.SetCategoryData(this.categoryData);
    // Cells that are hidden are plotted as well.
    chart.PlotVisibleCellsOnly = false;
  }

  /// <summary>
  /// Builds one CustomProperty2 from up to four known attributes, leaving the others unset, and
  /// appends it to the chart's property list, which is created on first use. Every custom-property
  /// element adds an entry, duplicates included.
  /// </summary>
  private void AddCustomProperty(NamedValueNode node, Aspose.Cells.Charts.Chart chart)
  {
    CustomProperty2 property = new CustomProperty2();
    foreach (TextAttribute attribute in node.Attributes())
    {
      string value = attribute.Text;
      string name = attribute.LocalName;
      if (name == StringTable.GetString(-301333225))
        property.Field1 = value;
      else if (name == StringTable.GetString(-301333125))
        property.Field2 = value;
      else if (name == StringTable.GetString(-301333141))
        property.Field3 = value;
      else if (name == StringTable.GetString(-301333147))
        property.Field4 = value;
    }
    if (chart.DocumentProperties.CustomProperties == null)
      chart.DocumentProperties.CustomProperties = new List<CustomProperty2>();
    chart.DocumentProperties.CustomProperties.Add(property);
  }

  /// <summary>
  /// Styles up or down bars from a named style; no style attribute means no change. The border
  /// follows the stroke colour, and the area is filled only when a fill colour exists and the fill
  /// style is not the value that switches fill off.
  /// </summary>
  private void ApplyDropBars(NamedValueNode node, Aspose.Cells.Charts.DropBars dropBars)
  {
    string styleName = node.GetAttributeValueOrDefault(StringTable.GetString(-301333610), null);
    if (string.IsNullOrEmpty(styleName))
      return;
    SeriesStyle style = (SeriesStyle) this.styles[styleName];
    if (style.StrokeColor != null)
      dropBars.Border.SetColor(ConversionHelper.ParseColor(style.StrokeColor));
    if (style.FillColor == null || !(style.GetFillStyle() != StringTable.GetString(-301365065)))
      return;
    dropBars.Area.ForegroundColor = ConversionHelper.ParseColor(style.FillColor);
  }

  /// <summary>
  /// Styles a line such as the high-low lines: the stroke colour or black, the style's width or 1
  /// point when the width is zero or less, and the style's dash style.
  /// </summary>
  private void ApplyLineStyle(NamedValueNode node, Aspose.Cells.Drawing.Line line)
  {
    string styleName = node.GetAttributeValueOrDefault(StringTable.GetString(-301333610), null);
    if (string.IsNullOrEmpty(styleName))
      return;
    SeriesStyle style = (SeriesStyle) this.styles[styleName];
    if (style.StrokeColor != null)
      line.SetColor(ConversionHelper.ParseColor(style.StrokeColor));
    else
      line.SetColor(System.Drawing.Color.Black);
    if (style.GetLineWidth() > 0.0)
      line.WeightPt = style.GetLineWidth();
    else
      line.WeightPt = 1.0;
    line.SetDashStyle(style.GetDashStyle());
  }

  /// <summary>
  /// Styles walls for 3D charts, or for charts whose plot area collected extra attributes; for
  /// other charts the same style goes to the plot area instead.
  /// </summary>
  private void ApplyWall(NamedValueNode node, Aspose.Cells.Charts.Chart chart)
  {
    string styleName = node.GetAttributeValueOrDefault(StringTable.GetString(-301333610), null);
    if (string.IsNullOrEmpty(styleName))
      return;
    SeriesStyle style = (SeriesStyle) this.styles[styleName];
    if (chart.Is3D || chart.DocumentProperties.ExtraAttributes != null)
    {
      // The fill-off value clears the wall fill entirely; otherwise the fill colour, or white, is
      // used.
      if (style.GetFillStyle() == StringTable.GetString(-301365065))
        chart.GetWalls().FillFormat.FillType = Aspose.Cells.Drawing.FillType.None;
      else if (style.FillColor != null)
        chart.GetWalls().ForegroundColor = ConversionHelper.ParseColor(style.FillColor);
      else
        chart.GetWalls().ForegroundColor = System.Drawing.Color.White;
      // A stroke-off value hides the wall border and ends the method; without a stroke colour the
      // border stays as it is.
      if (style.GetStrokeStyle() == StringTable.GetString(-301365065))
      {
        chart.GetWalls().Border.IsVisible = false;
        return;
      }
      if (style.StrokeColor == null)
        return;
      chart.GetWalls().Border.SetColor(ConversionHelper.ParseColor(style.StrokeColor));
    }
    else
    {
      // In the 2D branch the plot-area fill falls back to white when fill is switched off or no
      // colour is given.
      if (style.FillColor != null && style.GetFillStyle() != StringTable.GetString(-301365065))
        chart.PlotArea.Area.ForegroundColor = ConversionHelper.ParseColor(style.FillColor);
      else
        chart.PlotArea.Area.ForegroundColor = System.Drawing.Color.White;
      if (style.StrokeColor == null)
        return;
      chart.PlotArea.Border.SetColor(ConversionHelper.ParseColor(style.StrokeColor));
    }
  }

  /// <summary>
  /// Styles the floor only for 3D charts or charts with extra plot-area attributes; other charts
  /// ignore floor elements. Fill and border follow the same rules as the walls.
  /// </summary>
  private void ApplyFloor(NamedValueNode node, Aspose.Cells.Charts.Chart chart)
  {
    string styleName = node.GetAttributeValueOrDefault(StringTable.GetString(-301333610), null);
    if (string.IsNullOrEmpty(styleName))
      return;
    SeriesStyle style = (SeriesStyle) this.styles[styleName];
    if (!chart.Is3D && chart.DocumentProperties.ExtraAttributes == null)
      return;
    if (style.GetFillStyle() == StringTable.GetString(-301365065))
      chart.GetFloor().FillFormat.FillType = Aspose.Cells.Drawing.FillType.None;
    else if (style.FillColor != null)
      chart.GetFloor().ForegroundColor = ConversionHelper.ParseColor(style.FillColor);
    else
      chart.GetFloor().ForegroundColor = System.Drawing.Color.White;
    if (style.GetStrokeStyle() == StringTable.GetString(-301365065))
    {
      chart.GetFloor().Border.IsVisible = false;
      return;
    }
    if (style.StrokeColor == null)
      return;
    chart.GetFloor().Border.SetColor(ConversionHelper.ParseColor(style.StrokeColor));
  }

  /// <summary>
  /// Applies a named style to one axis. When stroke is off the axis line is only hidden and the
  /// colour, dash and font steps are skipped. Each entry of the style's generic Properties table is
  /// matched against known keys; scale values are set at once, while tick flags, gap width, overlap
  /// and minor divisor are collected and applied after the loop.
  /// </summary>
  private void ApplyAxisStyle(Aspose.Cells.Charts.Axis axis, SeriesStyle style, bool applyGroupSpacing, bool isPrimary)
  {
    if (style == null)
      return;
    Aspose.Cells.Charts.Chart parentChart = axis.GetChart();
    axis.TextOverlap = style.TextOverlap;
    if (style.GetStrokeStyle() == StringTable.GetString(-301365065))
    {
      axis.AxisLine.IsVisible = false;
    }
    else
    {
      if (style.StrokeColor != null)
        axis.AxisLine.SetColor(ConversionHelper.ParseColor(style.StrokeColor));
      axis.AxisLine.SetDashStyle(style.GetDashStyle());
      if (style.FontData != null)
        axis.TickLabels.Font.CopyFrom(style.GetFont(), null);
    }
    // Defaults: gap width 150, no overlap, no minor divisor, major ticks outside only and no minor
    // ticks.
    int gapWidth = 150;
    int overlap = 0;
    int minorDivisor = 0;
    bool majorInner = false;
    bool majorOuter = true;
    bool minorInner = false;
    bool minorOuter = false;
    foreach (string key in style.Properties.Keys)
    {
      string value = (string) style.Properties[key];
      if (key == StringTable.GetString(-301333162))
        axis.TickLabels.RotationAngle = ConversionHelper.NormalizeRotation(value);
      else if (key == StringTable.GetString(-301327687))
        axis.MajorUnit = ConversionHelper.ParseDouble(value);
      else if (key == StringTable.GetString(-301327734))
        overlap = ConversionHelper.ParseInt(value);
      else if (key == StringTable.GetString(-301327740))
        axis.MinValue = ConversionHelper.ParseDouble(value);
      else if (key == StringTable.GetString(-301327626))
        axis.MaxValue = ConversionHelper.ParseDouble(value);
      else if (key == StringTable.GetString(-301208570))
        axis.IsVisible = ConversionHelper.IsTrueString(value);
      else if (key == StringTable.GetString(-301327821))
        majorInner = ConversionHelper.IsTrueString(value);
      else if (key == StringTable.GetString(-301327842))
        majorOuter = ConversionHelper.IsTrueString(value);
      else if (key == StringTable.GetString(-301327751))
        minorInner = ConversionHelper.IsTrueString(value);
      else if (key == StringTable.GetString(-301327772))
        minorOuter = ConversionHelper.IsTrueString(value);
      else if (key == StringTable.GetString(-301327664))
        minorDivisor = ConversionHelper.ParseInt(value);
      else if (key == StringTable.GetString(-301327459))
        axis.TickLabels.IsDisplayed = ConversionHelper.IsTrueString(value);
      else if (key == StringTable.GetString(-301327487))
      {
        if (value != StringTable.GetString(-301292287) && value == StringTable.GetString(-301266941))
          axis.CrossAt = 0.0;
      }
      else if (key == StringTable.GetString(-301327700))
        axis.TickLabelPosition = ConversionHelper.ParseTickLabelPosition(value);
      else if (key == StringTable.GetString(-301327648))
        gapWidth = ConversionHelper.ParseInt(value);
      else if (key == StringTable.GetString(-301327801))
        axis.IsLogarithmic = ConversionHelper.IsTrueString(value);
      else if (key == StringTable.GetString(-301327435))
        axis.IsPlotOrderReversed = ConversionHelper.IsTrueString(value);
      else if (key == StringTable.GetString(-301327371))
      {
        // A false value for this key together with a data style name resolves that name through
        // the function registry against the workbook; the first element of the result, when it is
        // a string, becomes the tick label number format.
        if (!ConversionHelper.IsTrueString(value) && style.DataStyleName != null)
        {
          object[] format = this.functionRegistry.Resolve(style.DataStyleName, this.worksheet.GetWorkbook());
          if (format != null)
            axis.TickLabels.NumberFormatCode = format[0] as string;
        }
      }
    }
    // When the minor unit was not set explicitly it is derived from the major unit: major unit 10
    // with a divisor of 4 gives 2.5. A divisor of 0 or less leaves it unchanged.
    if (!axis.IsMinorUnitExplicit() && axis.MajorUnit != 0.0 && minorDivisor > 0)
      axis.MinorUnit = axis.MajorUnit / minorDivisor;
    // When both units are explicit and the major unit is smaller, the two are swapped: major 1 and
    // minor 5 become major 5 and minor 1.
    if (!axis.IsAutomaticMinorUnit && !axis.IsAutomaticMajorUnit && axis.MajorUnit < axis.MinorUnit)
    {
      double majorUnit = axis.MajorUnit;
      axis.MajorUnit = axis.MinorUnit;
      axis.MinorUnit = majorUnit;
    }
    // Gap width and overlap reach the series groups only for value axes and only when one of them
    // differs from its default; the primary axis updates groups not on the secondary axis, the
    // secondary axis only those on it.
    if (applyGroupSpacing && (gapWidth != 150 || overlap != 0))
    {
      foreach (SeriesGroup3 group in parentChart.SeriesGroups)
      {
        if (isPrimary == !group.IsOnSecondaryAxis())
        {
          group.SetOverlap(overlap);
          group.SetGapWidth(gapWidth);
        }
      }
    }
    // Tick marks are set last from the collected inside and outside flags.
    axis.MajorTickMark = GetTickMarkType(majorOuter, majorInner);
    axis.MinorTickMark = GetTickMarkType(minorOuter, minorInner);
  }

  /// <summary>
  /// Combines two flags into a tick mark type: both give Cross, outside only gives Outside, inside
  /// only gives Inside, neither gives None.
  /// </summary>
  internal static Aspose.Cells.Charts.TickMarkType GetTickMarkType(bool outside, bool inside)
  {
    return outside ? (inside ? Aspose.Cells.Charts.TickMarkType.Cross : Aspose.Cells.Charts.TickMarkType.Outside) : (inside ? Aspose.Cells.Charts.TickMarkType.Inside : Aspose.Cells.Charts.TickMarkType.None);
  }

  /// <summary>
  /// Handles one axis element: picks the axis named by its attribute (primary category, primary
  /// value, secondary category, secondary value or series axis), styles it, then reads its title,
  /// grid-line and categories children. A missing or unrecognised name returns without touching the
  /// chart.
  /// </summary>
  private void ApplyAxis(NamedValueNode node, Aspose.Cells.Charts.Chart chart)
  {
    string axisName = null;
    SeriesStyle style = null;
    foreach (TextAttribute attribute in node.Attributes())
    {
      string value = attribute.Text;
      string name = attribute.LocalName;
      if (name == StringTable.GetString(-301357850))
        axisName = value;
      else if (name == StringTable.GetString(-301333610))
        style = (SeriesStyle) this.styles[value];
    }
    Aspose.Cells.Charts.Axis axis = null;
    if (axisName == StringTable.GetString(-301327419))
    {
      axis = chart.CategoryAxis;
      this.ApplyAxisStyle(chart.CategoryAxis, style, false, true);
    }
    else if (axisName == StringTable.GetString(-301327563))
    {
      axis = chart.ValueAxis;
      this.ApplyAxisStyle(chart.ValueAxis, style, true, true);
    }
    else if (axisName == StringTable.GetString(-301327579))
    {
      // This branch uses the secondary category axis and passes isPrimary false, so it only
      // becomes visible and gets the style; there is no group spacing for it.
      axis = chart.SecondCategoryAxis;
      axis.IsVisible = true;
      this.ApplyAxisStyle(axis, style, false, false);
    }
    else if (axisName == StringTable.GetString(-301327605))
    {
      // The secondary value axis is made visible and styled with group spacing applied to groups
      // on the secondary axis.
      axis = chart.SecondValueAxis;
      axis.IsVisible = true;
      this.ApplyAxisStyle(axis, style, true, false);
    }
    else if (axisName == StringTable.GetString(-301327495))
    {
      // The series axis is made visible and styled as a primary axis, without group spacing.
      axis = chart.SeriesAxis;
      axis.IsVisible = true;
      this.ApplyAxisStyle(axis, style, false, true);
    }
    if (axis == null)
      return;
    // Tracks whether a major-grid element was seen; if none was, the major grid lines are switched
    // off at the end.
    bool hasMajorGrid = false;
    foreach (Node child in node.GetChildren())
    {
      if (child.NodeType == NodeKind2.Element)
      {
        NamedValueNode element = (NamedValueNode) child;
        string name = element.LocalName;
        if (name == StringTable.GetString(-301426609))
          this.ApplyTitle(element, axis.Title);
        else if (name == StringTable.GetString(-301318565))
        {
          // Grid elements without the class attribute are skipped; the class chooses major or
          // minor lines.
          string gridClass = element.GetAttributeValueOrDefault(StringTable.GetString(-301241661), null);
          if (gridClass == null)
            continue;
          if (gridClass == StringTable.GetString(-301377713))
          {
            this.ApplyGridLines(element, axis.MajorGridLines);
            hasMajorGrid = true;
          }
          else if (gridClass == StringTable.GetString(-301378373))
            this.ApplyGridLines(element, axis.MinorGridLines);
        }
        else if (name == StringTable.GetString(-301327511))
        {
          // A categories child replaces categoryData, except that when a category source already
          // exists and the chart does not use the local table, a range containing the local table
          // marker is ignored and the earlier source is kept.
          string range = element.GetAttributeValueOrDefault(StringTable.GetString(-301333398), null);
          if (this.categoryData != null && !this.usesLocalTable)
          {
            if (range.IndexOf(StringTable.GetString(-301320294)) == -1)
              this.categoryData = this.CreateSource(chart, range, true, false, false);
          }
          else
            this.categoryData = this.CreateSource(chart, range, true, false, false);
        }
      }
    }
    if (hasMajorGrid)
      return;
    axis.MajorGridLines.FormattingType = Aspose.Cells.Charts.ChartLineFormattingType.None;
  }

  /// <summary>
  /// Styles grid lines. No style attribute, or an unknown style name, gives solid lines; a style
  /// without a stroke colour leaves the line unchanged; otherwise only the colour is set.
  /// </summary>
  private void ApplyGridLines(NamedValueNode node, Aspose.Cells.Drawing.Line line)
  {
    SeriesStyle style = null;
    foreach (TextAttribute attribute in node.Attributes())
    {
      string value = attribute.Text;
      if (attribute.LocalName == StringTable.GetString(-301333610))
        style = (SeriesStyle) this.styles[value];
    }
    if (style != null)
    {
      if (style.StrokeColor == null)
        return;
      line.SetColor(ConversionHelper.ParseColor(style.StrokeColor));
    }
    else
      line.FormattingType = ChartLineFormattingType.Solid;
  }

  /// <summary>
  /// Returns the longest line of newline-separated text, keeping the first when lengths tie; text
  /// without a newline comes back unchanged. For "ab\nabcd\nxy" the result is "abcd".
  /// </summary>
  private static string GetLongestLine(string text)
  {
    string[] strArray = text.Split(new char[1]{ '\n' });
    if (strArray.Length > 1)
    {
      string str = strArray[0] == null ? string.Empty : strArray[0];
      for (int index = 1; index < strArray.Length; ++index)
      {
        if (strArray[index] != null && strArray[index].Length > str.Length)
          str = strArray[index];
      }
      return str;
    }
    return text;
  }

  /// <summary>
  /// Applies a title element: x is set immediately, y is held until the text is known, a named
  /// style supplies font and rotation, and a child text element supplies the text.
  /// </summary>
  private void ApplyTitle(NamedValueNode node, Aspose.Cells.Charts.Title title)
  {
    SeriesStyle style = null;
    double y = -1.0;
    string styleName = null;
    foreach (TextAttribute attribute in node.Attributes())
    {
      string value = attribute.Text;
      string name = attribute.LocalName;
      if (name == StringTable.GetString(-301208323))
        title.SetX(ToChartX(title.GetChart(), ConversionHelper.ToInches(this.dpi, value)));
      else if (name == StringTable.GetString(-301255337))
        y = ConversionHelper.ToInches(this.dpi, value);
      else if (name == StringTable.GetString(-301333610))
        styleName = value;
    }
    style = styleName == null ? null : (SeriesStyle) this.styles[styleName];
    if (style != null)
    {
      if (style.FontData != null)
      {
        title.Font.CopyFrom(style.GetFont(), null);
        // The font's scale setting is copied separately after CopyFrom.
        title.Font.SetScaleSetting(style.GetFont().GetScaleSetting());
      }
      foreach (string key in style.Properties.Keys)
      {
        string value = (string) style.Properties[key];
        if (key == StringTable.GetString(-301333162))
          title.RotationAngle = ConversionHelper.NormalizeRotation(value);
      }
    }
    foreach (Node child in node.GetChildren())
    {
      if (child.NodeType == NodeKind2.Element)
      {
        NamedValueNode element = (NamedValueNode) child;
        if (element.LocalName == StringTable.GetString(-301225878))
          title.SetText(element.GetKey());
      }
    }
    // Vertical positioning happens only for a positive y.
    if (!(y > 0.0))
      return;
    // Value-axis titles on plain charts are shifted by their text width: the longest line is
    // measured in points and divided by 72 to give inches, halved if it exceeds y, and subtracted
    // from y. With y = 2 and width 1.2 the title goes to 0.8; with width 3 it is halved to 1.5 and
    // goes to 0.5.
    if (title.ParentAxis != null && title.ParentAxis.GetAxisType() == Aspose.Cells.Charts.AxisType.Value && ChartTypeHelper.IsPlainChart(title.GetChart().Type))
    {
      double textWidth = CellsHelper.MeasureText(GetLongestLine(title.GetText()), title.Font, 1.0).Width / 72f;
      if (textWidth > y)
        textWidth /= 2.0;
      double offset = y - textWidth;
      title.SetY(ToChartY(title.GetChart(), offset));
      title.ParentAxis.GetChart();
      return;
    }
    title.SetY(ToChartY(title.GetChart(), y));
  }

  /// <summary>
  /// Configures one series: picks name and value sources from the split range or from its own
  /// attributes, attaches it to a series group, resolves its chart type, applies plot-style angle
  /// and hole size, sets the name, applies the series style, and then handles per-series categories
  /// and data points.
  /// </summary>
  private void ApplySeries(NamedValueNode node, Aspose.Cells.Charts.Chart chart, Aspose.Cells.Charts.Series series, int index, SeriesStyle plotStyle)
  {
    SeriesStyle style = null;
    ChartSeriesSource nameSource = null;
    ChartSeriesSource valuesSource = null;
    bool nameFromTable = true;
    bool valuesFromTable = true;
    string label = null;
    if (plotStyle == null)
      plotStyle = new SeriesStyle();
    if (index < this.seriesNames.Count)
      nameSource = this.seriesNames[index];
    Aspose.Cells.Charts.ChartType chartType = chart.Type;
    string className = null;
    bool isSecondary = false;
    // Bubble and scatter series skip one entry of seriesValues, so series 0 takes the second value
    // source and series N the entry at N+1.
    if (ChartTypeHelper.IsBubbleOrScatter(chartType))
    {
      if (ChartTypeHelper.IsScatter(chartType))
        className = StringTable.GetString(-301327528);
      if (index + 1 < this.seriesValues.Count)
        valuesSource = this.seriesValues[index + 1];
    }
    else if (index < this.seriesValues.Count)
      valuesSource = this.seriesValues[index];
    foreach (TextAttribute attribute in node.Attributes())
    {
      string value = attribute.Text;
      string name = attribute.LocalName;
      if (name == StringTable.GetString(-301333610))
        style = (SeriesStyle) this.styles[value];
      else if (name == StringTable.GetString(-301327540))
      {
        if (value != null)
        {
          // A range given on the series overrides the split source and is marked as not from the
          // table, so the later local-table conversion skips it; CreateSource has already
          // converted any local-table range here.
          valuesSource = this.CreateSource(chart, value, true, true, false);
          valuesFromTable = false;
        }
      }
      else if (name == StringTable.GetString(-301328212) || name == StringTable.GetString(-301328245))
      {
        if (value != null)
        {
          nameSource = this.CreateSource(chart, value, true, false, false);
          nameFromTable = false;
        }
      }
      else if (name == StringTable.GetString(-301241661))
        className = value;
      else if (name == StringTable.GetString(-301328140))
        isSecondary = value == StringTable.GetString(-301327605);
      else if (name == StringTable.GetString(-301328168))
        label = value;
    }
    // The series joins an existing group with the chart's type on the matching axis; if several
    // match, the last one wins.
    Aspose.Cells.Charts.ChartType seriesType = chart.Type;
    for (int i = 0; i < chart.GetSeriesGroupCollection().Count; ++i)
    {
      if (chart.GetSeriesGroupCollection()[i].GetChartType() == seriesType && isSecondary == chart.GetSeriesGroupCollection()[i].IsOnSecondaryAxis())
        series.SetSeriesGroup(chart.GetSeriesGroupCollection()[i]);
    }
    // Exploded doughnut series keep the chart type, creating a group only when none matched.
    if (chartType == Aspose.Cells.Charts.ChartType.DoughnutExploded)
    {
      if (series.GetSeriesGroup() == null)
      {
        SeriesGroup3 group = new SeriesGroup3(chart.GetSeriesGroupCollection(), seriesType, isSecondary);
        chart.GetSeriesGroupCollection().AddGroup(group);
        series.SetSeriesGroup(group);
      }
      series.Type = seriesType;
    }
    else if (chartType >= Aspose.Cells.Charts.ChartType.StockHighLowClose && chartType <= Aspose.Cells.Charts.ChartType.StockVolumeOpenHighLowClose)
    {
      // Stock series: the first goes to group 0 and later ones to group 1 when it exists.
      // Line-typed series in stock charts lose their border.
      if (chart.NSeries.Count == 1)
        series.SetSeriesGroup(chart.SeriesGroups[0]);
      else
        series.SetSeriesGroup(chart.SeriesGroups.Count > 1 ? chart.SeriesGroups[1] : chart.SeriesGroups[0]);
      if (series.Type == Aspose.Cells.Charts.ChartType.Line)
        series.Border.IsVisible = false;
    }
    else
    {
      if (series.GetSeriesGroup() == null)
      {
        SeriesGroup3 group = new SeriesGroup3(chart.GetSeriesGroupCollection(), seriesType, isSecondary);
        chart.GetSeriesGroupCollection().AddGroup(group);
        series.SetSeriesGroup(group);
      }
      // A missing plotStyle was replaced by an empty style above, so it is safe to use here and below.
      seriesType = this.ResolveChartType(chart, className, plotStyle, style, plotStyle.IsThreeDimensional());
      series.Type = seriesType;
    }
    // Pie and doughnut series take the plot style's hole size; doughnuts without one get 25.
    if (ChartTypeHelper.IsPieOrSunburst(series.Type) || ChartTypeHelper.IsDoughnut(series.Type))
    {
      if (plotStyle.HoleSize != null)
      {
        int holeSize = ConversionHelper.ParseInt(plotStyle.HoleSize.Substring(0, plotStyle.HoleSize.Length - 1));
        series.GetSeriesGroup().SetHoleSize(holeSize);
      }
      else if (ChartTypeHelper.IsDoughnut(series.Type))
        series.GetSeriesGroup().SetHoleSize(25);
    }
    // Same angle rule as in ApplyPlotArea: offset 45 gives 90 - 45 = 45, and offset 200 gives
    // -110, raised to 250.
    if (plotStyle.GetAngleOffset() != null)
    {
      int angle = 90 - ConversionHelper.ParseInt(plotStyle.GetAngleOffset());
      if (angle < 0)
        angle += 360;
      series.FirstSliceAngle = (short) angle;
    }
    if (valuesSource != null)
      series.SetValuesSource(valuesSource);
    // Name precedence: a split-range name is replaced by the label attribute when one exists; a
    // name range on the series itself is used as formula tokens; without any source the label is
    // used; failing that, the header row of the loaded table in column NSeries.Count, which is
    // index + 1 because the series was added before this call.
    if (nameSource != null)
    {
      if (nameFromTable && !string.IsNullOrEmpty(label))
        series.SetNameSource(null, label);
      else
        series.SetNameSource(nameSource.FormulaTokens, null);
    }
    else if (!string.IsNullOrEmpty(label))
      series.SetNameSource(null, label);
    else if (this.headerRow != -1 && this.context.GetDataTable() != null)
      series.SetNameSource(null, this.context.GetDataTable().Worksheet.Cells[this.headerRow, chart.NSeries.Count].StringValue);
    // With the local table, sources taken from the split range are turned into literal lists.
    if (this.usesLocalTable)
    {
      if (nameFromTable && nameSource != null && nameSource.FormulaTokens != null)
        this.ConvertToLiterals(chart, nameSource, false);
      if (valuesFromTable && valuesSource != null && valuesSource.FormulaTokens != null)
        this.ConvertToLiterals(chart, valuesSource, false);
    }
    // A name source reduced to exactly one literal also sets the series name text.
    if (nameSource != null && nameSource.FormulaTokens == null && nameSource.GetLiterals() != null && nameSource.GetLiterals().Count == 1)
      series.Name = nameSource.GetLiterals()[0].ToString();
    if (style != null)
    {
      // Stroke-off hides the border but still records its colour.
      if (style.GetStrokeStyle() == StringTable.GetString(-301365065))
      {
        if (style.StrokeColor != null)
          series.Border.SetColor(ConversionHelper.ParseColor(style.StrokeColor));
        series.Border.IsVisible = false;
      }
      else
      {
        if (style.StrokeColor != null)
          series.Border.SetColor(ConversionHelper.ParseColor(style.StrokeColor));
        if (style.GetDashStyle() != Aspose.Cells.Drawing.MsoLineDashStyle.Solid)
          series.Border.SetDashStyle(style.GetDashStyle());
        if (style.GetLineWidth() > 0.0)
          series.Border.SetWeight(style.GetLineWidth());
      }
      // Markers are styled only for line, scatter and radar series; marker foreground follows the
      // stroke colour and background the fill colour.
      if (ChartTypeHelper.IsLineOrScatter(series.Type) || series.Type == Aspose.Cells.Charts.ChartType.Radar)
      {
        if (style.StrokeColor != null)
          series.Marker.ForegroundColor = ConversionHelper.ParseColor(style.StrokeColor);
        if (style.FillColor != null)
          series.Marker.BackgroundColor = ConversionHelper.ParseColor(style.FillColor);
        if (style.GetMarkerType() != Aspose.Cells.Charts.ChartMarkerType.None)
        {
          // Scatter types without markers keep none unless the style asks to show symbols.
          if ((series.Type == Aspose.Cells.Charts.ChartType.ScatterConnectedByCurvesWithoutDataMarker || series.Type == Aspose.Cells.Charts.ChartType.ScatterConnectedByLinesWithoutDataMarker) && !style.ShowSymbols)
            series.Marker.MarkerStyle = Aspose.Cells.Charts.ChartMarkerType.None;
          else
          {
            series.Marker.MarkerStyle = style.GetMarkerType();
            // Marker size is converted from centimetres to pixels only for explicit marker types
            // with a symbol size of at least 2.
            if (style.GetMarkerType() != Aspose.Cells.Charts.ChartMarkerType.Automatic && style.GetSymbolSize() >= 2.0)
              series.Marker.MarkerSize = (int) ConversionHelper.CentimetersToPixels(this.context.Workbook.Worksheets, style.GetSymbolSize());
          }
        }
        else
          series.Marker.MarkerStyle = Aspose.Cells.Charts.ChartMarkerType.None;
        // Opacity 0 counts as unset; otherwise transparency is its complement, so opacity 0.4
        // gives 0.6.
        if (style.GetOpacity() != 0.0)
          series.Marker.Area.Transparency = 1.0 - style.GetOpacity();
      }
      if (style.GetFillStyle() == StringTable.GetString(-301365065))
        series.Area.Formatting = Aspose.Cells.Charts.FormattingType.None;
      else if (style.FillColor != null)
        series.Area.ForegroundColor = ConversionHelper.ParseColor(style.FillColor);
      // BestFit is treated as no explicit label position.
      if (style.GetLabelPosition() != Aspose.Cells.Charts.LabelPositionType.BestFit)
        series.DataLabels.Position = style.GetLabelPosition();
      series.DataLabels.SeparatorValue = style.GetLabelSeparator();
      if (style.ShowsLabelSymbol())
        series.DataLabels.ShowLegendKey = true;
      if (style.ShowsLabelText())
        series.DataLabels.ShowSeriesName = true;
      // A percentage request is tracked so that, when ShowPercentage reads back false after being
      // set, the request is still recorded in PercentageRequested.
      bool percentageRequested = false;
      string labelNumber = style.GetDataLabelNumber();
      if (labelNumber == StringTable.GetString(-301328179))
      {
        series.DataLabels.ShowValue = true;
        series.DataLabels.ShowPercentage = true;
        percentageRequested = true;
      }
      else if (labelNumber == StringTable.GetString(-301358120))
        series.DataLabels.ShowValue = true;
      else if (labelNumber == StringTable.GetString(-301334420))
      {
        series.DataLabels.ShowPercentage = true;
        percentageRequested = true;
      }
      if (percentageRequested && !series.DataLabels.ShowPercentage)
        series.DataLabels.PercentageRequested = true;
    }
    // pointIndex counts data points across children: a data-points element advances it by its
    // repeat count, and any other element except the categories element advances it by one.
    int pointIndex = 0;
    foreach (Node child in node.GetChildren())
    {
      if (child.NodeType == NodeKind2.Element)
      {
        NamedValueNode element = (NamedValueNode) child;
        string name = element.LocalName;
        if (name == StringTable.GetString(-301328342))
        {
          string range = element.GetAttributeValueOrDefault(StringTable.GetString(-301333398), null);
          if (string.IsNullOrEmpty(range))
            continue;
          ChartSeriesSource categorySource = this.CreateSource(chart, range, true, true, false);
          if (categorySource == null)
            continue;
          series.SetCategorySource(categorySource);
        }
        else if (name == StringTable.GetString(-301328347))
          pointIndex = this.ApplyDataPoints(element, chart, series, pointIndex);
        else
          pointIndex++;
      }
    }
  }

  /// <summary>
  /// Applies a style to a frame such as the legend. With stroke off the border is hidden, its
  /// colour still recorded; otherwise it gets the stroke colour, or black when none is given and
  /// the border kind is automatic. Fill off removes the area formatting.
  /// </summary>
  private void ApplyFrameStyle(Aspose.Cells.Charts.ChartFrame frame, SeriesStyle style)
  {
    if (style == null)
      return;
    if (style.FontData != null)
      frame.Font.CopyFrom(style.GetFont(), null);
    if (style.GetStrokeStyle() == StringTable.GetString(-301365065))
    {
      if (style.StrokeColor != null)
        frame.Border.SetColor(ConversionHelper.ParseColor(style.StrokeColor));
      frame.Border.IsVisible = false;
    }
    else
    {
      if (style.StrokeColor != null)
        frame.Border.SetColor(ConversionHelper.ParseColor(style.StrokeColor));
      else if (frame.GetBorderKind() == BorderKind.Automatic)
        frame.Border.SetColor(System.Drawing.Color.Black);
      if (style.GetDashStyle() != Aspose.Cells.Drawing.MsoLineDashStyle.Solid)
        frame.Border.SetDashStyle(style.GetDashStyle());
      if (style.GetLineWidth() > 0.0)
        frame.Border.SetWeight(style.GetLineWidth());
    }
    if (style.GetFillStyle() == StringTable.GetString(-301365065))
    {
      frame.Area.Formatting = Aspose.Cells.Charts.FormattingType.None;
      return;
    }
    if (style.FillColor != null)
      frame.Area.ForegroundColor = ConversionHelper.ParseColor(style.FillColor);
  }

  /// <summary>
  /// Encodes a range formula into a ChartSeriesSource. Occurrences of the local table marker are
  /// replaced by the context's local table name; markLocal records this in usesLocalTable, and
  /// convertLocal turns such sources into literal lists at once. Returns null when encoding fails,
  /// and callers treat null as no source.
  /// </summary>
  private ChartSeriesSource CreateSource(Aspose.Cells.Charts.Chart chart, string formula, bool convertLocal, bool asNumbers, bool markLocal)
  {
    bool isLocal = formula.IndexOf(StringTable.GetString(-301320294)) != -1;
    if (isLocal)
    {
      formula = formula.Replace(StringTable.GetString(-301320294), this.context.LocalTableName);
      if (markLocal)
        this.usesLocalTable = true;
    }
    ChartSeriesSource source = new ChartSeriesSource(chart);
    byte[] tokens = ConversionHelper.EncodeFormula(formula, this.context, this.worksheet, source);
    if (tokens == null)
      return null;
    source.FormulaTokens = tokens;
    // The non-short-circuit & evaluates both flags but gives the same result as &&.
    if (isLocal & convertLocal)
      this.ConvertToLiterals(chart, source, asNumbers);
    return source;
  }

  /// <summary>
  /// Replaces a source's formula with the values it currently yields. Bubble and scatter charts
  /// always read numbers. Each ChartDataValue's raw value goes into the literal list, and the
  /// formula tokens are cleared so the source holds literals only.
  /// </summary>
  private void ConvertToLiterals(Aspose.Cells.Charts.Chart chart, ChartSeriesSource source, bool asNumbers)
  {
    if (!asNumbers && (ChartTypeHelper.IsBubble(chart.Type) || ChartTypeHelper.IsScatter(chart.Type)))
      asNumbers = true;
    bool changed = false;
    ArrayList values = source.GetValues(asNumbers, false, ref changed, !asNumbers);
    ArrayList literals = new ArrayList();
    for (int index = 0; index < values.Count; ++index)
    {
      Aspose.Cells.Charts.ChartDataValue dataValue = (Aspose.Cells.Charts.ChartDataValue) values[index];
      literals.Add(dataValue.RawValue);
    }
    source.SetLiterals(literals);
    source.FormulaTokens = null;
  }

  /// <summary>
  /// Styles repeat consecutive points starting at pointIndex and returns the next index; repeat
  /// defaults to 1. Without a style the points are only skipped: starting at 3 with repeat 4
  /// returns 7.
  /// </summary>
  private int ApplyDataPoints(NamedValueNode node, Aspose.Cells.Charts.Chart chart, Aspose.Cells.Charts.Series series, int pointIndex)
  {
    SeriesStyle style = null;
    int repeat = 1;
    foreach (TextAttribute attribute in node.Attributes())
    {
      string value = attribute.Text;
      string name = attribute.LocalName;
      if (name == StringTable.GetString(-301325207))
        repeat = ConversionHelper.ParseInt(value);
      else if (name == StringTable.GetString(-301333610))
        style = (SeriesStyle) this.styles[value];
    }
    if (style == null)
      return pointIndex + repeat;
    for (int index = 0; index < repeat; ++index)
    {
      Aspose.Cells.Charts.ChartPoint point = series.Points[pointIndex];
      // Marker styling applies only to plain Scatter and the three Line types, checked against the
      // chart type rather than the series type; other charts get the point fill colour.
      if (chart.Type == Aspose.Cells.Charts.ChartType.Scatter || chart.Type == Aspose.Cells.Charts.ChartType.Line || chart.Type == Aspose.Cells.Charts.ChartType.LineStacked || chart.Type == Aspose.Cells.Charts.ChartType.Line100PercentStacked)
      {
        if (style.StrokeColor != null)
          point.Marker.ForegroundColor = ConversionHelper.ParseColor(style.StrokeColor);
        if (style.FillColor != null)
          point.Marker.BackgroundColor = ConversionHelper.ParseColor(style.FillColor);
        if (style.GetMarkerType() != Aspose.Cells.Charts.ChartMarkerType.None)
          point.Marker.MarkerStyle = style.GetMarkerType();
        if (style.GetSymbolSize() != 0.0)
          point.Marker.MarkerSize = (int) ConversionHelper.CentimetersToPixels(this.context.Workbook.Worksheets, style.GetSymbolSize());
        if (style.GetOpacity() != 0.0)
          point.Marker.Area.Transparency = 1.0 - style.GetOpacity();
      }
      else if (style.FillColor != null)
        point.Area.ForegroundColor = ConversionHelper.ParseColor(style.FillColor);
      // Explosion is parsed with NumberFormatter.ParsePercent whenever it is set.
      if (!string.IsNullOrEmpty(style.GetExplosion()))
        point.Explosion = NumberFormatter.ParsePercent(style.GetExplosion());
      if (style.GetStrokeStyle() == StringTable.GetString(-301365065))
        point.Border.IsVisible = false;
      ++pointIndex;
    }
    return pointIndex;
  }

  /// <summary>
  /// Reads a styles element. The table is cleared first, so a later styles element replaces all
  /// earlier styles. Six element kinds go to the data binder through a fresh reader built from the
  /// element's label and advanced once before Bind; the style element kind is read by ReadStyle.
  /// </summary>
  private void ReadStyles(NamedValueNode node)
  {
    this.styles.Clear();
    foreach (Node child in node.GetChildren())
    {
      if (child.NodeType == NodeKind2.Element)
      {
        NamedValueNode element = (NamedValueNode) child;
        string name = element.LocalName;
        if (name == StringTable.GetString(-301328364) || name == StringTable.GetString(-301328261) || name == StringTable.GetString(-301328278) || name == StringTable.GetString(-301328295) || name == StringTable.GetString(-301328306) || name == StringTable.GetString(-301327951))
        {
          XmlTokenReader reader = new XmlTokenReader(element.GetLabel(), false);
          this.dataBinder.Reader = reader;
          reader.Read();
          this.dataBinder.Bind();
        }
        else if (name == StringTable.GetString(-301208447))
          this.ReadStyle(element);
      }
    }
  }

  /// <summary>
  /// Creates one SeriesStyle keyed by the name attribute, with an optional data style name used for
  /// number formats. It is stored before its children fill it, since the table holds the same
  /// object. Hashtable.Add throws when the key is null, as when the name attribute is absent, or
  /// when the name is already present.
  /// </summary>
  private void ReadStyle(NamedValueNode node)
  {
    string key = null;
    SeriesStyle style = new SeriesStyle();
    if (node.HasAttributes())
    {
      foreach (TextAttribute attribute in node.Attributes())
      {
        string name = attribute.LocalName;
        if (name == StringTable.GetString(-301357850))
          key = attribute.Text;
        else if (name == StringTable.GetString(-301334252))
          style.DataStyleName = attribute.Text;
      }
    }
    this.styles.Add(key, style);
    foreach (Node child in node.GetChildren())
    {
      if (child.NodeType == NodeKind2.Element)
      {
        NamedValueNode element = (NamedValueNode) child;
        string name = element.LocalName;
        if (name == StringTable.GetString(-301327974))
          this.ReadGraphicProperties(element, style);
        else if (name == StringTable.GetString(-301330879))
          this.ReadTextProperties(element, style);
        else if (name == StringTable.GetString(-301327999))
          this.ReadChartProperties(element, style);
      }
    }
  }

  /// <summary>
  /// Text properties fill the style's font after the style is given the workbook's worksheets. Size
  /// is parsed to points using UnitConverter3's resolution; bold, italic and strikeout compare the
  /// lowercased value with fixed strings.
  /// </summary>
  private void ReadTextProperties(NamedValueNode node, SeriesStyle style)
  {
    style.SetWorksheets(this.context.Workbook.Worksheets);
    foreach (TextAttribute attribute in node.Attributes())
    {
      string value = attribute.Text;
      string name = attribute.LocalName;
      if (name == StringTable.GetString(-301256632))
        style.GetFont().DoubleSize = ConversionHelper.ParseLengthToPoints((double) UnitConverter3.GetDpi(), value);
      else if (name == StringTable.GetString(-301351487))
        style.GetFont().Color = ConversionHelper.ParseColor(value);
      else if (name == StringTable.GetString(-301256206))
        style.GetFont().Name = value;
      else if (name == StringTable.GetString(-301256168))
        style.GetFont().IsBold = value.ToLower() == StringTable.GetString(-301265937);
      else if (name == StringTable.GetString(-301256134))
        style.GetFont().IsItalic = value.ToLower() == StringTable.GetString(-301255798);
      else if (name == StringTable.GetString(-301330533))
        style.GetFont().IsStrikeout = value.ToLower() == StringTable.GetString(-301364864);
    }
  }

  /// <summary>
  /// Graphic properties keep stroke and fill colours as raw strings, which are parsed only when
  /// applied.
  /// </summary>
  private void ReadGraphicProperties(NamedValueNode node, SeriesStyle style)
  {
    foreach (TextAttribute attribute in node.Attributes())
    {
      string value = attribute.Text;
      string name = attribute.LocalName;
      if (name == StringTable.GetString(-301327921))
        style.StrokeColor = value;
      else if (name == StringTable.GetString(-301286179))
        style.SetLineWidth(ConversionHelper.ParseLengthToPoints(this.dpi, value));
      else if (name == StringTable.GetString(-301252996))
        style.SetFillStyle(value);
      else if (name == StringTable.GetString(-301327894))
        style.FillColor = value;
      else if (name == StringTable.GetString(-301286145))
        style.SetStrokeStyle(value);
      else if (name == StringTable.GetString(-301327911))
        style.SetDashStyle(ConversionHelper.ParseDashStyle(value));
      else if (name == StringTable.GetString(-301321658))
      {
        // Opacity is accepted only with one particular suffix, which is removed before parsing;
        // the number is divided by 100, so 40 becomes 0.4. Values without it are ignored.
        if (value.EndsWith(StringTable.GetString(-301423968)))
          style.SetOpacity(ConversionHelper.ParseDouble(value.Substring(0, value.Length - 1)) / 100.0);
      }
    }
  }

  /// <summary>
  /// Chart properties set typed fields on the style, skipping empty values. Unrecognised
  /// attributes, except one name, go into the generic Properties table, which ApplyAxisStyle and
  /// ApplyTitle later scan for axis and rotation keys.
  /// </summary>
  private void ReadChartProperties(NamedValueNode node, SeriesStyle style)
  {
    foreach (TextAttribute attribute in node.Attributes())
    {
      string value = attribute.Text;
      if (string.IsNullOrEmpty(value))
        continue;
      string name = attribute.LocalName;
      if (name == StringTable.GetString(-301364538))
        style.SetVertical(ConversionHelper.IsTrueString(value));
      else if (name == StringTable.GetString(-301328096))
        style.SetStacked(ConversionHelper.IsTrueString(value));
      else if (name == StringTable.GetString(-301334420))
        style.SetPercentage(ConversionHelper.IsTrueString(value));
      else if (name == StringTable.GetString(-301328016))
        style.SetDeep(ConversionHelper.IsTrueString(value));
      else if (name == StringTable.GetString(-301328110))
        style.SetExplosion(value);
      else if (name == StringTable.GetString(-301328019))
        style.HoleSize = value;
      else if (name == StringTable.GetString(-301328035))
      {
        // Only two values are handled for this attribute, mapping to None or Automatic; any other
        // value leaves the marker type as it was.
        if (value == StringTable.GetString(-301365065))
          style.SetMarkerType(Aspose.Cells.Charts.ChartMarkerType.None);
        else if (value == StringTable.GetString(-301326784))
          style.SetMarkerType(Aspose.Cells.Charts.ChartMarkerType.Automatic);
      }
      else if (name == StringTable.GetString(-301328061))
        style.SetMarkerType(ConversionHelper.ParseChartMarkerType(value));
      else if (name == StringTable.GetString(-301326671))
        style.SetSymbolSize(ConversionHelper.ToCentimeters(this.dpi, value));
      else if (name == StringTable.GetString(-301326682))
        style.SetAngleOffset(value);
      else if (name == StringTable.GetString(-301326617))
        style.SetThreeDimensional(ConversionHelper.IsTrueString(value));
      else if (name == StringTable.GetString(-301326641))
        style.SetRightAngleAxes(ConversionHelper.IsTrueString(value));
      else if (name == StringTable.GetString(-301328127))
        style.SetBar3DShape(ConversionHelper.ParseBar3DShape(value));
      else if (name == StringTable.GetString(-301326841))
        style.SetLabelPosition(ConversionHelper.ParseLabelPosition(value));
      else if (name == StringTable.GetString(-301326793))
        style.SetDataLabelNumber(value);
      else if (name == StringTable.GetString(-301326742))
        style.SetDataLabelText(ConversionHelper.IsTrueString(value));
      else if (name == StringTable.GetString(-301326817))
        style.SetDataLabelSymbol(ConversionHelper.IsTrueString(value));
      else if (name == StringTable.GetString(-301326709))
        style.TextOverlap = ConversionHelper.IsTrueString(value);
      else if (name == StringTable.GetString(-301326756))
        style.AutoPosition = ConversionHelper.IsTrueString(value);
      else if (name != StringTable.GetString(-301326600))
        style.Properties.Add(attribute.LocalName, attribute.Text);
    }
    // A separator child sets the label separator from its text when non-empty; every child is
    // checked, so the last non-empty one wins.
    foreach (Node child in node.GetChildren())
    {
      if (child.LocalName == StringTable.GetString(-301326427))
      {
        string separator = child.GetKey();
        if (!string.IsNullOrEmpty(separator))
          style.SetLabelSeparator(separator);
      }
    }
  }

  /// <summary>
  /// Maps a series class name, compared in lower case, to a chart type. An empty or missing class
  /// keeps the chart's type, and an unknown one yields Column. For area, bar and column, percentage
  /// is checked after stacked and wins; the line family checks percentage, then stacked, then 3D.
  /// </summary>
  private Aspose.Cells.Charts.ChartType ResolveChartType(Aspose.Cells.Charts.Chart chart, string className, SeriesStyle plotStyle, SeriesStyle seriesStyle, bool is3D)
  {
    if (className == null || className == string.Empty)
      return chart.Type;
    Aspose.Cells.Charts.ChartType chartType = chart.Type;
    string name = className.ToLower();
    if (name == StringTable.GetString(-301326449))
    {
      if (is3D)
      {
        chartType = Aspose.Cells.Charts.ChartType.Area3D;
        if (plotStyle.IsStacked())
          chartType = Aspose.Cells.Charts.ChartType.Area3DStacked;
        if (plotStyle.IsPercentage())
          chartType = Aspose.Cells.Charts.ChartType.Area3D100PercentStacked;
      }
      else
      {
        chartType = Aspose.Cells.Charts.ChartType.Area;
        if (plotStyle.IsStacked())
          chartType = Aspose.Cells.Charts.ChartType.AreaStacked;
        if (plotStyle.IsPercentage())
          chartType = Aspose.Cells.Charts.ChartType.Area100PercentStacked;
      }
    }
    else if (name == StringTable.GetString(-301326338))
    {
      if (plotStyle.IsPercentage())
        chartType = Aspose.Cells.Charts.ChartType.Line100PercentStacked;
      else if (plotStyle.IsStacked())
        chartType = Aspose.Cells.Charts.ChartType.LineStacked;
      else if (is3D)
        chartType = Aspose.Cells.Charts.ChartType.Line3D;
      else
        chartType = Aspose.Cells.Charts.ChartType.Line;
    }
    else if (name == StringTable.GetString(-301326372))
    {
      if (is3D)
        chartType = this.ResolveBar3DType(plotStyle, seriesStyle, chart.Type);
      else if (plotStyle.IsVertical())
      {
        chartType = Aspose.Cells.Charts.ChartType.Bar;
        if (plotStyle.IsStacked())
          chartType = Aspose.Cells.Charts.ChartType.BarStacked;
        if (plotStyle.IsPercentage())
          chartType = Aspose.Cells.Charts.ChartType.Bar100PercentStacked;
      }
      else
      {
        chartType = Aspose.Cells.Charts.ChartType.Column;
        if (plotStyle.IsStacked())
          chartType = Aspose.Cells.Charts.ChartType.ColumnStacked;
        if (plotStyle.IsPercentage())
          chartType = Aspose.Cells.Charts.ChartType.Column100PercentStacked;
      }
    }
    else if (name == StringTable.GetString(-301326388))
    {
      // In a Doughnut chart this class stays a doughnut; an explosion on the series style selects
      // the exploded variant in each branch.
      if (chart.Type == Aspose.Cells.Charts.ChartType.Doughnut)
      {
        chartType = Aspose.Cells.Charts.ChartType.Doughnut;
        if (!string.IsNullOrEmpty(seriesStyle.GetExplosion()))
          chartType = Aspose.Cells.Charts.ChartType.DoughnutExploded;
      }
      else if (is3D)
      {
        chartType = Aspose.Cells.Charts.ChartType.Pie3D;
        if (!string.IsNullOrEmpty(seriesStyle.GetExplosion()))
          chartType = Aspose.Cells.Charts.ChartType.Pie3DExploded;
      }
      else
      {
        chartType = Aspose.Cells.Charts.ChartType.Pie;
        if (!string.IsNullOrEmpty(seriesStyle.GetExplosion()))
          chartType = Aspose.Cells.Charts.ChartType.PieExploded;
      }
    }
    else if (name == StringTable.GetString(-301326355))
    {
      chartType = Aspose.Cells.Charts.ChartType.Doughnut;
      if (!string.IsNullOrEmpty(seriesStyle.GetExplosion()))
        chartType = Aspose.Cells.Charts.ChartType.DoughnutExploded;
    }
    else if (name == StringTable.GetString(-301327528))
    {
      // Scatter: when symbols are off or the marker type is None, a visible stroke gives curves
      // without markers; with symbols, a visible stroke gives lines with markers. Without a
      // visible stroke the type stays plain Scatter either way.
      chartType = Aspose.Cells.Charts.ChartType.Scatter;
      if (!seriesStyle.ShowSymbols || seriesStyle.GetMarkerType() == Aspose.Cells.Charts.ChartMarkerType.None)
      {
        if (seriesStyle.GetStrokeStyle() != StringTable.GetString(-301365065))
          chartType = Aspose.Cells.Charts.ChartType.ScatterConnectedByCurvesWithoutDataMarker;
      }
      else if (seriesStyle.GetStrokeStyle() != StringTable.GetString(-301365065))
        chartType = Aspose.Cells.Charts.ChartType.ScatterConnectedByLinesWithDataMarker;
      else
        chartType = Aspose.Cells.Charts.ChartType.Scatter;
    }
    else if (name == StringTable.GetString(-301326554))
      chartType = Aspose.Cells.Charts.ChartType.Radar;
    else if (name == StringTable.GetString(-301326470))
      chartType = Aspose.Cells.Charts.ChartType.RadarFilled;
    else if (name == StringTable.GetString(-301326572))
      chartType = Aspose.Cells.Charts.ChartType.StockHighLowClose;
    else if (name == StringTable.GetString(-301326543))
      chartType = is3D ? Aspose.Cells.Charts.ChartType.Bubble3D : Aspose.Cells.Charts.ChartType.Bubble;
    else
      chartType = Aspose.Cells.Charts.ChartType.Column;
    return chartType;
  }

  /// <summary>
  /// Picks a 3D bar or column type from the series style's shape and orientation, reading stacking
  /// from the series style rather than the plot style. Later checks override earlier ones, so
  /// percentage beats stacked, which beats deep. A shape not listed returns defaultType.
  /// </summary>
  private Aspose.Cells.Charts.ChartType ResolveBar3DType(SeriesStyle plotStyle, SeriesStyle seriesStyle, Aspose.Cells.Charts.ChartType defaultType)
  {
    Aspose.Cells.Charts.ChartType chartType = defaultType;
    switch (seriesStyle.GetBar3DShape())
    {
      case Bar3DShapeType.Box:
        if (seriesStyle.IsVertical())
        {
          chartType = Aspose.Cells.Charts.ChartType.Bar3DClustered;
          if (seriesStyle.IsStacked())
            chartType = Aspose.Cells.Charts.ChartType.Bar3DStacked;
          if (seriesStyle.IsPercentage())
            chartType = Aspose.Cells.Charts.ChartType.Bar3D100PercentStacked;
        }
        else
        {
          chartType = Aspose.Cells.Charts.ChartType.Column3DClustered;
          if (seriesStyle.IsDeep())
            chartType = Aspose.Cells.Charts.ChartType.Column3D;
          if (seriesStyle.IsStacked())
            chartType = Aspose.Cells.Charts.ChartType.Column3DStacked;
          if (seriesStyle.IsPercentage())
            chartType = Aspose.Cells.Charts.ChartType.Column3D100PercentStacked;
        }
        break;
      case Bar3DShapeType.ConeToPoint:
        if (seriesStyle.IsVertical())
        {
          chartType = Aspose.Cells.Charts.ChartType.ConicalBar;
          if (seriesStyle.IsStacked())
            chartType = Aspose.Cells.Charts.ChartType.ConicalBarStacked;
          if (seriesStyle.IsPercentage())
            chartType = Aspose.Cells.Charts.ChartType.ConicalBar100PercentStacked;
        }
        else
        {
          chartType = Aspose.Cells.Charts.ChartType.Cone;
          if (seriesStyle.IsDeep())
            chartType = Aspose.Cells.Charts.ChartType.ConicalColumn3D;
          if (seriesStyle.IsStacked())
            chartType = Aspose.Cells.Charts.ChartType.ConeStacked;
          if (seriesStyle.IsPercentage())
            chartType = Aspose.Cells.Charts.ChartType.Cone100PercentStacked;
        }
        break;
      case Bar3DShapeType.Cylinder:
        if (seriesStyle.IsVertical())
        {
          chartType = Aspose.Cells.Charts.ChartType.CylindricalBar;
          if (seriesStyle.IsStacked())
            chartType = Aspose.Cells.Charts.ChartType.CylindricalBarStacked;
          if (seriesStyle.IsPercentage())
            chartType = Aspose.Cells.Charts.ChartType.CylindricalBar100PercentStacked;
        }
        else
        {
          chartType = Aspose.Cells.Charts.ChartType.Cylinder;
          if (seriesStyle.IsDeep())
            chartType = Aspose.Cells.Charts.ChartType.CylindricalColumn3D;
          if (seriesStyle.IsStacked())
            chartType = Aspose.Cells.Charts.ChartType.CylinderStacked;
          if (seriesStyle.IsPercentage())
            chartType = Aspose.Cells.Charts.ChartType.Cylinder100PercentStacked;
        }
        break;
      case Bar3DShapeType.PyramidToPoint:
        if (seriesStyle.IsVertical())
        {
          chartType = Aspose.Cells.Charts.ChartType.PyramidBar;
          if (seriesStyle.IsStacked())
            chartType = Aspose.Cells.Charts.ChartType.PyramidBarStacked;
          if (seriesStyle.IsPercentage())
            chartType = Aspose.Cells.Charts.ChartType.PyramidBar100PercentStacked;
        }
        else
        {
          chartType = Aspose.Cells.Charts.ChartType.Pyramid;
          if (seriesStyle.IsDeep())
            chartType = Aspose.Cells.Charts.ChartType.PyramidColumn3D;
          if (seriesStyle.IsStacked())
            chartType = Aspose.Cells.Charts.ChartType.PyramidStacked;
          if (seriesStyle.IsPercentage())
            chartType = Aspose.Cells.Charts.ChartType.Pyramid100PercentStacked;
        }
        break;
    }
    return chartType;
  }

  /// <summary>
  /// Converts an address with dot-separated sheet names into a bang-separated one and removes a
  /// fixed substring. For the end part, if its dot sits at a different position than in the start,
  /// only its first character is dropped; otherwise only the text after its last dot is kept. If
  /// neither part contains the removed substring, "Sheet1.A1:Sheet1.B5" becomes "Sheet1!A1:B5".
  /// </summary>
  private string ConvertRangeAddress(string address)
  {
    string[] strArray = address.Split(new char[1]{ ':' });
    string source = strArray[0];
    System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(source.Replace('.', '!').Replace(StringTable.GetString(-301351161), string.Empty));
    if (strArray.Length >= 2)
    {
      string str = strArray[1];
      str = source.IndexOf('.') != str.IndexOf('.') ? str.Substring(1) : str.Substring(str.LastIndexOf('.') + 1);
      stringBuilder.Append(':');
      stringBuilder.Append(str.Replace(StringTable.GetString(-301351161), string.Empty));
    }
    return stringBuilder.ToString();
  }

  /// <summary>
  /// Returns the text after the last dot, the whole text when there is no dot, and null for null.
  /// </summary>
  private string GetLastSegment(string text)
  {
    if (text == null)
      return null;
    return text.Substring(text.LastIndexOf('.') + 1);
  }

  /// <summary>
  /// Evaluates the plot-area range with the local parser, or the primary one if there is none, and
  /// splits it column by column. With a category column, the first column of the first reference
  /// becomes categoryData, starting below the label row if there is one; every other column yields
  /// a value source, plus a name source from its top cell when there is a label row.
  /// </summary>
  private void SplitSeriesSource(ChartSeriesSource source, string labelMode)
  {
    FormulaParser3 parser = this.context.LocalParser ?? this.context.PrimaryParser;
    new FormulaRecordReader().WriteBytes(source.FormulaTokens, 0, -1);
    FormulaValue2[] values = new FormulaValue2[1]
    {
      FormulaParser.Evaluate((EvalContext2) parser, source.FormulaTokens, 0, -1, false)
    };
    // A result of priority 16 is flattened into its separate references, each then split in turn.
    if (values[0].GetPriority() == 16)
      values = ValueConverter2.FlattenUnion((ReferenceOperator) values[0]);
    bool hasCategoryColumn;
    bool hasLabelRow;
    // The label mode sets the two flags; any mode that matches none of the three means neither.
    if (labelMode.Equals(StringTable.GetString(-301330729)))
    {
      hasCategoryColumn = true;
      hasLabelRow = true;
    }
    else if (labelMode.Equals(StringTable.GetString(-301261820)))
    {
      hasCategoryColumn = true;
      hasLabelRow = false;
    }
    else if (labelMode.Equals(StringTable.GetString(-301261382)))
    {
      hasCategoryColumn = false;
      hasLabelRow = true;
    }
    else
    {
      hasCategoryColumn = false;
      hasLabelRow = false;
    }
    foreach (FormulaValue2 value in values)
    {
      if (value.IsCellReference())
      {
        CellRange area = ((ReferenceExpression) value).GetArea();
        int firstRow = area.GetFirstRow();
        int lastRow = area.GetLastRow();
        int endColumn = area.GetLastColumn() + 1;
        // With both flags and area A1:C5, A2:A5 becomes the category range, B1 and C1 become
        // names, and B2:B5 and C2:C5 become values. Because categoryData is set only while null,
        // every later column and reference becomes a series.
        for (int column = area.GetFirstColumn(); column < endColumn; ++column)
        {
          if (hasCategoryColumn && this.categoryData == null)
          {
            CellRange categoryRange;
            if (hasLabelRow)
              categoryRange = area.CreateSubArea(firstRow + 1, column, lastRow, column);
            else
              categoryRange = area.CreateSubArea(firstRow, column, lastRow, column);
            this.categoryData = new ChartSeriesSource(source.OwnerChart);
            this.categoryData.FormulaTokens = parser.ParseTokensToBytes(CellRefFactory.CreateFromReference(categoryRange), null, false);
          }
          else
          {
            int startRow = firstRow;
            ChartSeriesSource columnSource;
            if (hasLabelRow)
            {
              columnSource = new ChartSeriesSource(source.OwnerChart);
              columnSource.FormulaTokens = parser.ParseTokensToBytes(CellRefFactory.CreateFromReference(area.CreateSubArea(firstRow, column, firstRow, column)), null, false);
              this.seriesNames.Add(columnSource);
              ++startRow;
            }
            columnSource = new ChartSeriesSource(source.OwnerChart);
            columnSource.FormulaTokens = parser.ParseTokensToBytes(CellRefFactory.CreateFromReference(area.CreateSubArea(startRow, column, lastRow, column)), null, false);
            this.seriesValues.Add(columnSource);
          }
        }
      }
    }
  }

  /// <summary>
  /// Prefixes the range address built from the given row and column bounds.
  /// </summary>
  private string BuildAddress(string prefix, int firstRow, int firstColumn, int lastRow, int lastColumn)
  {
    return prefix + CellAreaOps.ToRangeAddress(firstRow, firstColumn, lastRow, lastColumn);
  }
}
