/*
 * Builds an Aspose.Cells Chart from a chart XML element read through an XmlTokenReader, walking
 * the tree top-down in document order. ReadChart sends each top-level child to a reader method.
 * Most of these fill chart objects directly: title, legend, axes, plot area, page setup and
 * default font. The data section is different: it records references that series later resolve by
 * id through ApplyData. Several fields are scratch state shared between methods: richText and
 * textProperties hold the last text blocks read, numberFormat and sourceLinked carry the last
 * number-format attributes, and isAutoValue and scalingValue carry the last parsed scaling value.
 * Every loop steps into an element, stops at each child start and consumes that child fully before
 * moving on, and FinishChart runs once at the end to settle chart type and plot-area formatting.
 */
using System;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Charts;

/// <summary>
/// Each instance serves one chart. Its dataReferences list only grows and is never reset, so
/// references read by one ReadChart call stay visible to later lookups on the same instance.
/// </summary>
internal sealed class ChartDeserializer
{
    [FieldFlag]
    private SheetContext3 sheetContext;
    [FieldFlag]
    private WorkbookLoadContext loadContext;
    [FieldFlag]
    private WorksheetCollection worksheets;
    [FieldFlag]
    private Chart chart;
    [FieldFlag]
    private Hashtable partMap;
    /// <summary>
    /// Data references collected from the data section, each keyed by its id attribute. ApplyData
    /// looks them up at the moment a series names one, so only references already read at that
    /// point can be found.
    /// </summary>
    private SeriesReferenceList dataReferences = new SeriesReferenceList();
    /// <summary>
    /// Value handed back by ReadChart once FinishChart has run.
    /// </summary>
    internal string resultText;
    /// <summary>
    /// Last rich-text block read for a title or display unit label. ReadTitle, ReadLegend and
    /// ReadDisplayUnitLabel reset it to null on entry, so one element's text cannot be reapplied to
    /// the next.
    /// </summary>
    private TextBinding richText;
    /// <summary>
    /// Last text-properties block read. It follows the same reset rule as richText, and in
    /// ReadTitle it supplies the font that rich text is applied with.
    /// </summary>
    private TextBinding textProperties;
    /// <summary>
    /// Format code captured by ReadNumberFormat. Callers copy it out right after the call, because
    /// the next number-format element overwrites it.
    /// </summary>
    private string numberFormat;
    /// <summary>
    /// Raw linked flag captured together with numberFormat. It is null when the attribute is
    /// absent, and callers then leave the existing linked setting unchanged.
    /// </summary>
    private string sourceLinked;
    /// <summary>
    /// Set by ParseScalingValue when the attribute holds its special marker value; callers then
    /// skip assigning scalingValue.
    /// </summary>
    private bool isAutoValue;
    /// <summary>
    /// Numeric result of the last ParseScalingValue call. It is only meaningful when isAutoValue is
    /// false; otherwise it still holds whatever an earlier call left there.
    /// </summary>
    private double scalingValue;

    /// <summary>
    /// Captures the load context, the sheet context, the target chart and the part map. The sheet
    /// context is used by page setup and shape reading, and the part map is passed on to each
    /// ChartFormatReader. The worksheet collection comes from the source workbook, so all later
    /// font and text calls share it.
    /// </summary>
    internal ChartDeserializer(WorkbookLoadContext context, SheetContext3 sheet, Chart targetChart, Hashtable parts)
    {
        loadContext = context;
        sheetContext = sheet;
        chart = targetChart;
        worksheets = loadContext.SourceWorkbook.Worksheets;
        partMap = parts;
    }

    /// <summary>
    /// Entry point: reads the whole chart element the reader is positioned on and returns
    /// resultText. An empty root element returns null straight away, so FinishChart does not run
    /// and the chart is left untouched.
    /// </summary>
    internal string ReadChart(XmlTokenReader reader)
    {
        // Skips leading non-content nodes so the empty check below looks at the root element
        // itself.
        PrepareReader(reader);
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return null;
        }
        reader.Read();
        // AdvanceToStart stops at each child start and returns false once the root's children are
        // exhausted. Each branch must therefore consume its child completely, or the loop would
        // see the same node again.
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            // Data section. Its references can only be found by series read after it, because
            // ApplyData resolves ids at the moment a series asks for them.
            if (name == StringTable.GetString(-301141641))
            {
                this.ReadChartData(reader);
            }
            else if (name == StringTable.GetString(-301333261))
            {
                this.ReadChartElement(reader);
            }
            else if (name == StringTable.GetString(-301141657))
            {
                this.ReadPrintSettings(reader);
            }
            else if (name == StringTable.GetString(-301139687))
            {
                this.ReadShapeProperties(reader, chart.ChartArea.ShapeProperties);
            }
            else if (name == StringTable.GetString(-301139690))
            {
                // Chart-wide text properties. When they carry no font data, the element has
                // already been consumed and nothing else changes.
                TextBinding binding = ChartPartLoader.ReadTextProperties(reader, chart);
                if (binding.FontData == null)
                {
                    continue;
                }
                // The default font name depends on the workbook's region setting. A null result
                // leaves the new font's own name in place.
                string fontName = chart.GetChartDefaults().Fonts.GetDefaultFontName(chart.GetWorksheets().GetWorkbook().Settings.Region, false);
                // Font data that has paragraph settings gets a TextOptions object, otherwise a
                // plain Font; both are bound to the chart's worksheets.
                Font font = (binding.FontData.ParagraphSettings == null ? new Font(chart.GetWorksheets(), (object)null, false) : new Aspose.Cells.Drawing.Texts.TextOptions(chart.GetWorksheets(), null));
                if (fontName != null)
                {
                    font.NameInternal = fontName;
                }
                // The font is given size 10 before SetFont hands it to the parsed font data.
                font.SetSizeInternal(10.0);
                binding.FontData.SetFont(font);
                // The font is registered in the worksheets' font list so the chart area can refer
                // to it by index. The same font data then becomes the chart's default text font.
                chart.ChartArea.SetFontIndex(EnumStringConverter.FindOrAddFontIndex(font, chart.GetWorksheets()));
                chart.TextSettings.DefaultTextFont = binding.FontData;
            }
            else if (name == StringTable.GetString(-301141685))
            {
                // Item list: ReadChartItems builds a new list for the chart from this element's
                // children.
                ReadChartItems(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        // Runs after all children, so it sees every series and the final plot-area and chart-area
        // formatting.
        this.FinishChart();
        return this.resultText;
    }

    /// <summary>
    /// Final pass: the chart type follows the first series, and a plot area with no frame fill
    /// inherits the chart area's formatting.
    /// </summary>
    private void FinishChart()
    {
        if (this.chart.NSeries.Count > 0)
        {
            // With no series, the chart keeps whatever type was set while reading, for example by
            // ReadSeries.
            this.chart.SetChartTypeInternal(this.chart.NSeries[0].Type);
        }
        if (((this.chart.PlotArea.GetFrameFormat() == null) || (this.chart.PlotArea.GetFrameFormat().GetFill() == null)))
        {
            System.Drawing.Color borderColor = this.chart.PlotArea.Border.Color;
            this.chart.PlotArea.CopyFrom(this.chart.ChartArea, null);
            this.chart.PlotArea.Border.Color = borderColor;
        }
    }

    /// <summary>
    /// Reads page-related children into chart.PageSetup by delegating each known child to
    /// ChartSheetReader; only the page-setup child also needs the sheet context. Unknown children
    /// and an empty element are skipped.
    /// </summary>
    private void ReadPrintSettings(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.GetString(-301123250))
                {
                    ChartSheetReader.ReadHeaderFooter(reader, this.chart.PageSetup);
                }
                else if (name == StringTable.GetString(-301122675))
                {
                    ChartSheetReader.ReadPageMargins(reader, this.chart.PageSetup);
                }
                else if (name == StringTable.GetString(-301122573))
                {
                    ChartSheetReader.ReadPageSetup(reader, this.chart.PageSetup, this.sheetContext);
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
    }

    /// <summary>
    /// Walks the data section and hands each matching child to ReadData. The return value is not
    /// needed here, because ReadData adds each reference to dataReferences itself.
    /// </summary>
    private void ReadChartData(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                if (reader.GetQualifiedName() == StringTable.GetString(-301356396))
                {
                    this.ReadData(reader);
                    continue;
                }
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Creates a reference keyed by the id attribute, which defaults to 0 when absent. The
    /// reference is registered before its children are read, so even an empty element yields a
    /// findable id with no dimensions; in that case the method returns null rather than the
    /// reference.
    /// </summary>
    private SeriesReference ReadData(XmlTokenReader reader)
    {
        SeriesReference reference = new SeriesReference();
        reference.Id = reader.GetAttributeInt(StringTable.GetString(-301379500), null, 0);
        this.dataReferences.Add(reference);
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return null;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            // Two kinds of dimension element are accepted, and AddDimension decides where each
            // lands. ApplyData later reads slots 0, 1 and 2 of the reference.
            if (name == StringTable.GetString(-301129228) || name == StringTable.GetString(-301129241))
            {
                ChartBuilder2 dimension = new ChartBuilder2();
                this.ReadDimension(reader, dimension);
                reference.AddDimension(dimension);
                continue;
            }
            reader.SkipElementContent();
        }
        return reference;
    }

    /// <summary>
    /// Fills one dimension. Its context name comes from an attribute, a formula child supplies both
    /// an attribute value and its element text, and a level child's point texts become the default
    /// series values.
    /// </summary>
    private void ReadDimension(XmlTokenReader reader, ChartBuilder2 dimension)
    {
        dimension.contextName = reader.GetAttributeValue(StringTable.GetString(-301357884), null);
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.GetString(-301285976))
            {
                dimension.valueFormula = reader.GetAttributeValue(StringTable.GetString(-301254704), null);
                // ReadElementText consumes the formula element, so no separate skip is needed in
                // this branch.
                dimension.referenceFormula = reader.ReadElementText();
            }
            else if (name == StringTable.GetString(-301158741))
            {
                // Each level child gets a fresh list, so a later level child replaces the values
                // of an earlier one.
                dimension.defaultSeries = new ArrayList();
                this.ReadLevel(reader, dimension.defaultSeries);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Appends the text of each matching point child to values in document order. For example,
    /// children with texts A, B and C yield a three-item list in that order, whatever their index
    /// attributes say.
    /// </summary>
    private void ReadLevel(XmlTokenReader reader, ArrayList values)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                if (reader.GetQualifiedName() == StringTable.GetString(-301412079))
                {
                    reader.GetAttributeInt(StringTable.GetString(-301083618), null, 0);
                    string text = reader.ReadElementText();
                    values.Add(text);
                    continue;
                }
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads the title, plot area and legend children of the chart element; other children are
    /// skipped.
    /// </summary>
    private void ReadChartElement(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            reader.Read();
            // Stays true unless a legend child is met. A non-empty chart element without one ends
            // with ShowLegend false, while an empty chart element leaves ShowLegend unchanged.
            bool noLegend = true;
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.GetString(-301426609))
                {
                    this.ReadTitle(reader, chart.Title, true);
                }
                else if (name == StringTable.GetString(-301138172))
                {
                    ReadPlotArea(reader);
                }
                else if (name == StringTable.GetString(-301241528))
                {
                    noLegend = false;
                    ReadLegend(reader);
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
            if (noLegend)
            {
                chart.ShowLegend = false;
            }
        }
    }

    /// <summary>
    /// Shared by the chart title (isChartTitle true) and axis titles. Attributes set overlay,
    /// alignment and position, children supply rich text, text properties and shape properties, and
    /// the combination decides between explicit, empty and automatic text.
    /// </summary>
    private void ReadTitle(XmlTokenReader reader, Aspose.Cells.Charts.Title title, bool isChartTitle)
    {
        // Reading a title element at all marks the title as not deleted.
        title.SetDeleted(false);
        // Clears the shared scratch fields so text from an earlier title, legend or unit label is
        // not applied here.
        richText = (textProperties = null);
        string position = null;
        string alignment = null;
        bool hasText = false;
        if (reader.HasAttributes())
        {
            // Attributes are only collected during this scan. Alignment is applied before position
            // because the position mapping below reads AlignCode.
            while (reader.MoveToNextAttribute())
            {
                string attribute = reader.GetQualifiedName();
                if (attribute == StringTable.GetString(-301084436))
                {
                    title.OverLay = reader.ReadValueBool(false);
                }
                else if (attribute == StringTable.GetString(-301129266))
                {
                    position = reader.GetValue();
                }
                else if (attribute == StringTable.GetString(-301254737))
                {
                    alignment = reader.GetValue();
                }
            }
            // Returns the reader to the element itself, so IsEmptyElement and Read below act on
            // the element and not on its last attribute.
            reader.ResetToRoot();
        }
        if (alignment != null)
        {
            title.AlignCode = AlignmentCode.Parse(alignment);
        }
        if (position != null)
        {
            // Unknown position values fall back to Right. Worked case: the value mapped to Right,
            // with no alignment parsed (AlignCode 0), becomes Corner; the same value with a
            // non-zero alignment code stays Right.
            LegendPositionType positionType = LegendPositionType.Right;
            if (position == StringTable.GetString(-301432565))
            {
                positionType = LegendPositionType.Left;
            }
            else if (position == StringTable.GetString(-301371552))
            {
                positionType = LegendPositionType.Top;
            }
            else if (position == StringTable.GetString(-301432573))
            {
                positionType = LegendPositionType.Right;
                if (title.AlignCode == 0)
                {
                    positionType = LegendPositionType.Corner;
                }
            }
            else if (position == StringTable.GetString(-301371544))
            {
                positionType = LegendPositionType.Bottom;
            }
            title.PositionType = positionType;
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            // An empty title element has no text of its own, so the title is marked as auto text.
            title.SetAutoText(true);
        }
        else
        {
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.GetString(-301159909))
                {
                    richText = ChartPartLoader.ReadRichText(reader, chart, loadContext);
                    hasText = true;
                }
                else if (name == StringTable.GetString(-301139690))
                {
                    textProperties = ChartPartLoader.ReadTextProperties(reader, chart);
                }
                else if (name == StringTable.GetString(-301139687))
                {
                    this.ReadShapeProperties(reader, title.ShapeProperties);
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
            // Text properties are applied first; rich text that was read is then applied with the
            // text properties' font.
            if (textProperties != null)
            {
                textProperties.ApplyTo(title, worksheets, isChartTitle);
            }
            if (hasText)
            {
                if (richText != null)
                {
                    richText.ApplyTo((textProperties != null ? textProperties.FontData : null), title, worksheets, isChartTitle);
                }
                // Rich text was present but produced neither text nor a linked source. The title
                // then gets an empty string instead of being left without text.
                if ((title.GetTextInternal() == null) && (title.GetLinkedSource() == null))
                {
                    title.SetTextInternal(string.Empty);
                    return;
                }
            }
            else if (textProperties == null)
            {
                // No rich text and no text properties: the title shows automatic text. With text
                // properties only, IsAutoText is left as it was.
                title.IsAutoText = true;
            }
        }
    }

    /// <summary>
    /// Reads a shape-properties element into the given collection through a fresh
    /// ChartFormatReader. That reader shares this loader's sheet context, chart and part map, and
    /// fills the collection's FormatData.
    /// </summary>
    private void ReadShapeProperties(XmlTokenReader reader, Aspose.Cells.Drawing.ShapePropertyCollection properties)
    {
        ChartFormatReader formatReader = new ChartFormatReader(properties, this.sheetContext, this.chart, this.partMap, false);
        formatReader.ReadFill(reader, properties.FormatData);
    }

    /// <summary>
    /// Dispatches plot-area children: region elements hold the series, axis elements build axes,
    /// and shape properties go to chart.PlotArea.
    /// </summary>
    private void ReadPlotArea(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.GetString(-301141691))
                {
                    ReadPlotAreaRegion(reader);
                }
                else if (name == StringTable.GetString(-301333052))
                {
                    ReadAxis(reader);
                }
                else if (name == StringTable.GetString(-301139687))
                {
                    this.ReadShapeProperties(reader, chart.PlotArea.ShapeProperties);
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
    }

    /// <summary>
    /// Creates one series group per non-empty region element, starting as Column. ReadSeries then
    /// changes the group's type from each series' layout id and decides whether to add it to the
    /// chart's group collection. An empty region creates no group.
    /// </summary>
    private void ReadPlotAreaRegion(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            SeriesGroup3 group = new SeriesGroup3(chart.GetChartGroupCollection());
            group.SetChartType(Aspose.Cells.Charts.ChartType.Column);
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.GetString(-301333079))
                {
                    this.ReadSeries(reader, group);
                }
                else if (name == StringTable.GetString(-301140312))
                {
                    ReadPlotSurface(reader);
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
    }

    /// <summary>
    /// Only shape properties are taken from this child. They are written into the same
    /// chart.PlotArea.ShapeProperties that the plot area's own shape-properties child uses.
    /// </summary>
    private void ReadPlotSurface(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                if (reader.GetQualifiedName() == StringTable.GetString(-301139687))
                {
                    this.ReadShapeProperties(reader, chart.PlotArea.ShapeProperties);
                    continue;
                }
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Maps a layout id string to a chart type by exact match; null or any unrecognized id yields
    /// Waterfall.
    /// </summary>
    private static ChartType ParseLayoutId(string layoutId)
    {
        if (layoutId != null)
        {
            if (layoutId == StringTable.GetString(-301128022))
            {
                return ChartType.BoxWhisker;
            }
            if (layoutId == StringTable.GetString(-301129352))
            {
                return ChartType.ParetoLine;
            }
            if (layoutId == StringTable.GetString(-301127991))
            {
                return ChartType.Map;
            }
            if (layoutId == StringTable.GetString(-301127975))
            {
                return ChartType.Waterfall;
            }
            if (layoutId == StringTable.GetString(-301128039))
            {
                return ChartType.Histogram;
            }
            if (layoutId == StringTable.GetString(-301128061))
            {
                return ChartType.Funnel;
            }
            if (layoutId == StringTable.GetString(-301127938))
            {
                return ChartType.Sunburst;
            }
            if (layoutId == StringTable.GetString(-301127953))
            {
                return ChartType.Treemap;
            }
        }
        return ChartType.Waterfall;
    }

    /// <summary>
    /// Builds one series from a series element. Attributes choose its group and type, hidden state,
    /// format index and an optional owner index, and children add text, shape properties, points,
    /// data, labels, layout properties and value colors. A series without an owner index is added
    /// to chart.NSeries. A series with one is not added; when it is a Pareto line with a valid
    /// owner, it only passes its format index to that owner.
    /// </summary>
    private void ReadSeries(XmlTokenReader reader, SeriesGroup3 group)
    {
        Series series = new Series(chart.NSeries, 0);
        // -1 means no owner attribute was seen.
        int ownerIndex = -1;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string attribute = reader.GetQualifiedName();
                if (attribute == StringTable.GetString(-301129457))
                {
                    ChartType type = ParseLayoutId(reader.GetValue());
                    // All series in one region share this group, so a matching type leaves it
                    // alone. Once the group is ParetoLine its type is kept, but the group
                    // collection is still checked below.
                    if (type != group.GetChartType())
                    {
                        if (group.GetChartType() != ChartType.ParetoLine)
                        {
                            group.SetChartType(type);
                            chart.SetChartTypeInternal(type);
                        }
                        // Histogram and ParetoLine groups are added only when no chart group
                        // already has that type, which avoids two groups of one such type. Any
                        // other differing type adds the group unconditionally.
                        if (type == ChartType.ParetoLine || type == ChartType.Histogram)
                        {
                            bool exists = false;
                            for (int index = 0; index < chart.ChartGroups.Count; index++)
                            {
                                if (chart.ChartGroups[index].GetChartType() == type)
                                {
                                    exists = true;
                                    break;
                                }
                            }
                            if (!exists)
                            {
                                chart.GetChartGroupCollection().Add(group);
                            }
                        }
                        else
                        {
                            chart.GetChartGroupCollection().Add(group);
                        }
                    }
                    // The group is attached to the series whether or not its type changed.
                    series.SetGroup(group);
                }
                else if (attribute == StringTable.GetString(-301208464))
                {
                    series.Hidden = reader.ReadValueBool(false);
                }
                else if (attribute == StringTable.GetString(-301129399))
                {
                    series.FormatIndex = reader.ReadValueInt(0);
                }
                else if (attribute == StringTable.GetString(-301129361))
                {
                    ownerIndex = reader.ReadValueInt(0);
                }
            }
            // Returns to the element so the empty check and child reading below act on the series
            // element.
            reader.ResetToRoot();
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.GetString(-301159909))
            {
                ChartPartLoader.ReadRichText(reader, chart, loadContext).ApplyTo(series, loadContext);
            }
            else if (name == StringTable.GetString(-301139687))
            {
                // A Pareto line's shape properties belong to its owner series, found by ownerIndex
                // in chart.NSeries. If the owner index is out of range, they go to this series
                // instead.
                if (series.Type == ChartType.ParetoLine && ownerIndex >= 0 && chart.NSeries.Count > ownerIndex)
                {
                    Series owner = chart.NSeries[ownerIndex];
                    this.ReadShapeProperties(reader, owner.GetParetoLineShapeProperties());
                    continue;
                }
                this.ReadShapeProperties(reader, series.ShapeProperties);
            }
            else if (name == StringTable.GetString(-301140322))
            {
                this.ReadDataPoint(reader, series);
            }
            else if (name == StringTable.GetString(-301140343))
            {
                // Data child: its value attribute names an id in dataReferences, which ApplyData
                // resolves immediately.
                int dataId = EnumStringConverter.ParseIntValue(ReadAttribute(reader, StringTable.GetString(-301377566)));
                this.ApplyData(series, dataId);
            }
            else if (name == StringTable.GetString(-301140233))
            {
                this.ReadDataLabels(reader, series.DataLabels, series);
            }
            else if (name == StringTable.GetString(-301140250))
            {
                this.ReadLayoutProperties(reader, series);
            }
            else if (name == StringTable.GetString(-301140265))
            {
                this.ReadValueColors(reader, series);
            }
            else if (name == StringTable.GetString(-301140283))
            {
                this.ReadValueColorPositions(reader, series);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        // No owner attribute: the series joins chart.NSeries only after all its children are read.
        if (ownerIndex < 0)
        {
            chart.NSeries.AddSeriesInternal(series);
            return;
        }
        // Example: a Pareto line series with owner index 0, while NSeries holds one series, marks
        // series 0 as having a Pareto line and copies this series' format index to it.
        if (series.Type == ChartType.ParetoLine && ownerIndex >= 0 && chart.NSeries.Count > ownerIndex)
        {
            Series owner = chart.NSeries[ownerIndex];
            owner.SetHasParetoLine(true);
            owner.ParetoFormatIndex = series.FormatIndex;
        }
    }

    /// <summary>
    /// Adds a point with the index attribute (0 when absent) to the series before reading children,
    /// so the point exists even for an empty element. Only its shape properties are read.
    /// </summary>
    private void ReadDataPoint(XmlTokenReader reader, Series series)
    {
        ChartPoint chartPoint = new ChartPoint(series, 0);
        int pointIndex = reader.GetAttributeInt(StringTable.GetString(-301083618), null, 0);
        chartPoint.PointIndex = pointIndex;
        series.Points.AddPointInternal(chartPoint);
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                if (reader.GetQualifiedName() == StringTable.GetString(-301139687))
                {
                    this.ReadShapeProperties(reader, chartPoint.ShapeProperties);
                    continue;
                }
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Resolves a data id from dataReferences. Slot 0 is applied as value data, slot 1 as category
    /// data and slot 2 as extra data, each built against this chart and load context. Empty slots
    /// leave the series' existing data in place.
    /// </summary>
    private void ApplyData(Series series, int dataId)
    {
        SeriesReference reference = this.dataReferences.FindById(dataId);
        if (reference[0] != null)
        {
            series.ApplyValueData(reference[0].BuildChart(this.chart, this.loadContext));
        }
        if (reference[1] != null)
        {
            series.ApplyCategoryData(reference[1].BuildChart(this.chart, this.loadContext));
        }
        if (reference[2] != null)
        {
            series.ApplyExtraData(reference[2].BuildChart(this.chart, this.loadContext));
        }
    }

    /// <summary>
    /// Reads labels for a series or, when the element has a non-empty index attribute, for the
    /// point at that index, creating it on demand. Nested per-point label elements are not read in
    /// place. Each is captured as an XML string and replayed after the outer loop through a new
    /// reader, recursing into this method with the labels object currently in use.
    /// </summary>
    private void ReadDataLabels(XmlTokenReader reader, DataLabels labels, Series series)
    {
        ContextState indexNode = reader.GetAttributeNode(StringTable.GetString(-301083618), null);
        if (indexNode != null && !indexNode.IsEmpty())
        {
            int pointIndex = indexNode.ParseValue(0);
            labels = series.Points.GetOrCreate(pointIndex).DataLabels;
        }
        string position = reader.GetAttributeValue(StringTable.GetString(-301129266), null);
        if (position != null)
        {
            // A position attribute is applied before any children are read; without one, the
            // position stays as it was.
            labels.SetPositionInternal(EnumStringConverter.ParseLabelPosition(position));
        }
        if (reader.IsEmptyElement())
        {
            // Empty elements get defaults by series type: Sunburst shows category names, while
            // Histogram, Funnel and Waterfall show values. Other types keep their current
            // settings.
            if (series.Type == ChartType.Sunburst)
            {
                labels.ShowCategoryName = true;
            }
            else if (((series.Type == ChartType.Histogram || series.Type == ChartType.Funnel) || series.Type == ChartType.Waterfall))
            {
                labels.ShowValue = true;
            }
            reader.SkipElementContent();
        }
        else
        {
            ArrayList labelXmls = new ArrayList();
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.GetString(-301139687))
                {
                    this.ReadShapeProperties(reader, labels.ShapeProperties);
                }
                else if (name == StringTable.GetString(-301139690))
                {
                    ChartPartLoader.ReadTextProperties(reader, chart).ApplyTo(labels, worksheets);
                }
                else if (name == StringTable.GetString(-301141030))
                {
                    // Whitespace mode is switched on only for reading the separator text and
                    // switched back right after. A null result leaves the current separator
                    // unchanged.
                    reader.SetTextMode(ReaderFlag.PreserveSpace);
                    string separator = reader.ReadElementText();
                    if (separator != null)
                    {
                        labels.SeparatorValue = separator;
                    }
                    reader.SetTextMode(ReaderFlag.None);
                }
                else if (name == StringTable.GetString(-301140445))
                {
                    // ToXmlString captures the nested element so it can be parsed after the outer
                    // loop ends.
                    string labelXml = reader.ToXmlString();
                    labelXmls.Add(labelXml);
                }
                else if (name == StringTable.GetString(-301333567))
                {
                    this.ReadLabelVisibility(reader, labels);
                }
                else if (name == StringTable.GetString(-301160757))
                {
                    // labels.NumberFormat receives numberFormat even when the format attribute is
                    // missing, so it can become null. NumberFormatLinked changes only when the
                    // linked attribute is present.
                    ReadNumberFormat(reader);
                    labels.NumberFormat = this.numberFormat;
                    if (this.sourceLinked == null)
                    {
                        continue;
                    }
                    labels.NumberFormatLinked = EnumStringConverter.IsTrueFlag(this.sourceLinked);
                }
                else if (name == StringTable.GetString(-301140461))
                {
                    // Each matching child marks one point's labels as deleted, creating the point
                    // if needed; the index defaults to 0.
                    int hiddenIndex = reader.GetAttributeInt(StringTable.GetString(-301083618), null, 0);
                    series.Points.GetOrCreate(hiddenIndex).DataLabels.IsDeleted = true;
                    reader.SkipElementContent();
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
            for (int index = 0; index < labelXmls.Count; index++)
            {
                // Each saved element gets its own reader, which Read positions on that element.
                // Per-point settings are therefore applied after all other children of this
                // element.
                XmlTokenReader labelReader = new XmlTokenReader((string)labelXmls[index], false);
                labelReader.Read();
                this.ReadDataLabels(labelReader, labels, series);
            }
        }
    }

    /// <summary>
    /// Reads three label visibility flags from attributes; each absent attribute leaves its flag
    /// unchanged. The element is then consumed.
    /// </summary>
    private void ReadLabelVisibility(XmlTokenReader reader, Aspose.Cells.Charts.DataLabels labels)
    {
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string attribute = reader.GetQualifiedName();
                if (attribute == StringTable.GetString(-301122846))
                {
                    labels.ShowSeriesName = reader.ReadValueBool(false);
                }
                else if (attribute == StringTable.GetString(-301122863))
                {
                    labels.ShowCategoryName = reader.ReadValueBool(false);
                }
                else if (attribute == StringTable.GetString(-301358120))
                {
                    labels.ShowValue = reader.ReadValueBool(false);
                }
            }
            reader.ResetToRoot();
        }
        reader.SkipElementContent();
    }

    /// <summary>
    /// Sets the minimum, midpoint and maximum colors of the series format from matching children,
    /// each read by BulletIdReader.ReadColor. Unmatched children are skipped.
    /// </summary>
    private void ReadValueColors(XmlTokenReader reader, Series series)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            SeriesFormat format = series.GetSeriesFormat();
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.GetString(-301140475))
                {
                    format.GetMinimum().Color = BulletIdReader.ReadColor(reader);
                }
                else if (name == StringTable.GetString(-301140362))
                {
                    format.GetMidpoint().Color = BulletIdReader.ReadColor(reader);
                }
                else if (name == StringTable.GetString(-301140377))
                {
                    format.GetMaximum().Color = BulletIdReader.ReadColor(reader);
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
    }

    /// <summary>
    /// Reads the position count attribute (0 when absent) even for an empty element, then fills the
    /// minimum, midpoint and maximum positions through ReadColorPosition.
    /// </summary>
    private void ReadValueColorPositions(XmlTokenReader reader, Series series)
    {
        SeriesFormat format = series.GetSeriesFormat();
        format.PositionCount = reader.GetAttributeInt(StringTable.GetString(-301096491), null, 0);
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.GetString(-301140400))
            {
                this.ReadColorPosition(reader, format.GetMinimum());
            }
            else if (name == StringTable.GetString(-301140410))
            {
                this.ReadColorPosition(reader, format.GetMidpoint());
            }
            else if (name == StringTable.GetString(-301140044))
            {
                this.ReadColorPosition(reader, format.GetMaximum());
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Each matching child sets the kind (Number or Percent) and the scale from its value
    /// attribute, keeping the current scale when the attribute is missing. If both kinds appear,
    /// the later child wins.
    /// </summary>
    private void ReadColorPosition(XmlTokenReader reader, LayoutOptions position)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                if (reader.GetQualifiedName() == StringTable.GetString(-301353526))
                {
                    position.Section = FillKind.Number;
                    position.Scale = reader.GetAttributeInt(StringTable.GetString(-301377566), null, position.Scale);
                }
                else if (reader.GetQualifiedName() == StringTable.GetString(-301252847))
                {
                    position.Section = FillKind.Percent;
                    position.Scale = reader.GetAttributeInt(StringTable.GetString(-301377566), null, position.Scale);
                }
                // Consumes every child, matched or not, since reading attributes does not move the
                // reader past the element.
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads a series' layout properties: grouping mode, map label layout, quartile method,
    /// visibility flags, geography, subtotals, aggregation and binning. An empty element changes
    /// nothing.
    /// </summary>
    private void ReadLayoutProperties(XmlTokenReader reader, Series series)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            reader.Read();
            SeriesLayoutProperties layoutProperties = series.LayoutProperties;
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.GetString(-301140070))
                {
                    string layoutValue = reader.GetAttributeValue(StringTable.GetString(-301377566), null);
                    // Grouping is reset to None first, so a missing or unrecognized value leaves
                    // None. The aggregation child below also sets grouping, and whichever of the
                    // two comes later in the document decides.
                    layoutProperties.SetGrouping(GroupingMode.None);
                    if (layoutValue != null)
                    {
                        if (layoutValue == StringTable.GetString(-301127791))
                        {
                            layoutProperties.SetGrouping(GroupingMode.Banner);
                        }
                        else if (layoutValue == StringTable.GetString(-301127773))
                        {
                            layoutProperties.SetGrouping(GroupingMode.Overlapping);
                        }
                        else if (layoutValue == StringTable.GetString(-301365065))
                        {
                            layoutProperties.SetGrouping(GroupingMode.None);
                        }
                    }
                    reader.SkipElementContent();
                }
                else if (name == StringTable.GetString(-301140094))
                {
                    layoutProperties.MapLabelLayout = ParseLabelLayout(reader.GetAttributeValue(StringTable.GetString(-301377566), null));
                    reader.SkipElementContent();
                }
                else if (name == StringTable.GetString(-301139990))
                {
                    // Applies only when the attribute is present: one specific value gives
                    // Inclusive, and any other value gives Exclusive.
                    ContextState quartileNode = reader.GetAttributeNode(StringTable.GetString(-301127906), null);
                    if (quartileNode != null)
                    {
                        layoutProperties.QuartileCalculation = (quartileNode.EqualsText(StringTable.GetString(-301127823)) ? QuartileCalculationType.Inclusive : QuartileCalculationType.Exclusive);
                    }
                    reader.SkipElementContent();
                }
                else if (name == StringTable.GetString(-301333567))
                {
                    this.ReadVisibility(reader, layoutProperties);
                }
                else if (name == StringTable.GetString(-301140183))
                {
                    this.ReadGeography(layoutProperties, reader);
                }
                else if (name == StringTable.GetString(-301140167))
                {
                    layoutProperties.Subtotals = ReadSubtotals(reader);
                }
                else if (name == StringTable.GetString(-301140007))
                {
                    layoutProperties.SetGrouping(GroupingMode.Aggregation);
                    reader.SkipElementContent();
                }
                else if (name == StringTable.GetString(-301140017))
                {
                    // Bins are built for the chart that owns the series collection.
                    this.ReadBinning(reader, layoutProperties, series.GetSeriesCollection().GetChart());
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
    }

    /// <summary>
    /// Reads map settings from attributes, then stores the element's inner XML unchanged in
    /// GeographyXml. ReadInnerXml also consumes the element, so no skip follows.
    /// </summary>
    private void ReadGeography(SeriesLayoutProperties layoutProperties, XmlTokenReader reader)
    {
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string attribute = reader.GetQualifiedName();
                if (attribute == StringTable.GetString(-301128585))
                {
                    layoutProperties.MapChartProjectionType = ParseProjectionType(reader.GetValue());
                }
                else if (attribute == StringTable.GetString(-301128614))
                {
                    layoutProperties.MapChartRegionType = ParseRegionType(reader.GetValue());
                }
                else if (attribute == StringTable.GetString(-301128637))
                {
                    layoutProperties.CultureLanguage = reader.ReadValueString();
                }
                else if (attribute == StringTable.GetString(-301128267))
                {
                    layoutProperties.CultureRegion = reader.ReadValueString();
                }
                else if (attribute == StringTable.GetString(-301128295))
                {
                    layoutProperties.Attribution = reader.ReadValueString();
                }
            }
            reader.ResetToRoot();
        }
        layoutProperties.GeographyXml = reader.ReadInnerXml();
    }

    /// <summary>
    /// Exact-match mapping; null or unknown values give Automatic.
    /// </summary>
    private static MapChartRegionType ParseRegionType(string value)
    {
        if (value == StringTable.GetString(-301128644))
        {
            return MapChartRegionType.DataOnly;
        }
        if (value == StringTable.GetString(-301128659))
        {
            return MapChartRegionType.CountryRegionList;
        }
        if (value == StringTable.GetString(-301128683))
        {
            return MapChartRegionType.World;
        }
        return MapChartRegionType.Automatic;
    }

    /// <summary>
    /// Exact-match mapping; null or unknown values give Automatic.
    /// </summary>
    private static MapChartProjectionType ParseProjectionType(string value)
    {
        if (value == StringTable.GetString(-301128475))
        {
            return MapChartProjectionType.Albers;
        }
        if (value == StringTable.GetString(-301128496))
        {
            return MapChartProjectionType.Miller;
        }
        if (value == StringTable.GetString(-301128509))
        {
            return MapChartProjectionType.Mercator;
        }
        return MapChartProjectionType.Automatic;
    }

    /// <summary>
    /// Null and unknown values give None, and one matched value also maps to None explicitly.
    /// </summary>
    private static MapChartLabelLayout ParseLabelLayout(string value)
    {
        if (value == null)
        {
            return MapChartLabelLayout.None;
        }
        if (value == StringTable.GetString(-301365065))
        {
            return MapChartLabelLayout.None;
        }
        if (value == StringTable.GetString(-301128377))
        {
            return MapChartLabelLayout.ShowAll;
        }
        if (value == StringTable.GetString(-301122895))
        {
            return MapChartLabelLayout.BestFitOnly;
        }
        return MapChartLabelLayout.None;
    }

    /// <summary>
    /// Collects the value attribute of each matching child into an int array in document order.
    /// Example: two children with values 3 and 7 give {3, 7}. An empty element or no matching
    /// children give a zero-length array, never null, and a missing value attribute contributes 0.
    /// </summary>
    private int[] ReadSubtotals(XmlTokenReader reader)
    {
        int[] indexes = new int[0];
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return indexes;
        }
        // The ArrayList grows while reading; the values are copied into an array once the count is
        // known.
        ArrayList values = new ArrayList();
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301083618))
            {
                int index = reader.GetAttributeInt(StringTable.GetString(-301377566), null, 0);
                values.Add(index);
                reader.SkipElementContent();
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        if (values.Count > 0)
        {
            indexes = new int[values.Count];
            for (int index = 0; index < values.Count; index++)
            {
                indexes[index] = (int)values[index];
            }
        }
        return indexes;
    }

    /// <summary>
    /// Reads histogram-style binning settings for a series. Attributes control the closed side of
    /// the interval and underflow and overflow, and children set bin width and count.
    /// </summary>
    private void ReadBinning(XmlTokenReader reader, SeriesLayoutProperties layoutProperties, Chart ownerChart)
    {
        // A new AxisBins replaces any earlier bins before attributes are read, so even an empty
        // element leaves fresh bins attached.
        AxisBins bins = new AxisBins(ownerChart);
        layoutProperties.SetBins(bins);
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string attribute = reader.GetQualifiedName();
                if (attribute == StringTable.GetString(-301127867))
                {
                    // True only when the attribute equals one specific value; any other value
                    // gives false.
                    layoutProperties.IsIntervalLeftClosed = reader.ValueEquals(StringTable.GetString(-301432573));
                }
                else if (attribute == StringTable.GetString(-301128536))
                {
                    // The attribute's presence alone turns underflow on. The same marker value
                    // that sets isAutoValue in ParseScalingValue leaves the numeric underflow
                    // unset; other text is parsed as a double with 0.0 as the default.
                    bins.SetHasUnderflow(true);
                    if (!reader.ValueEquals(StringTable.GetString(-301210936)))
                    {
                        bins.Underflow = reader.ReadValueDouble(0.0);
                    }
                }
                else if (attribute == StringTable.GetString(-301260481))
                {
                    // Overflow follows the same rule as underflow: presence turns it on, and only
                    // a non-marker value sets the number.
                    bins.SetHasOverflow(true);
                    if (!reader.ValueEquals(StringTable.GetString(-301210936)))
                    {
                        bins.Overflow = reader.ReadValueDouble(0.0);
                    }
                }
            }
            reader.ResetToRoot();
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.GetString(-301140199))
            {
                // Width and count are taken only from non-empty value attributes, so a missing or
                // empty attribute keeps the bins' current values.
                ContextState widthNode = reader.GetAttributeNode(StringTable.GetString(-301377566), null);
                if (widthNode != null && !widthNode.IsEmpty())
                {
                    bins.Width = widthNode.ParseValue(0.0);
                }
                reader.SkipElementContent();
            }
            else if (name == StringTable.GetString(-301140213))
            {
                ContextState countNode = reader.GetAttributeNode(StringTable.GetString(-301377566), null);
                if (countNode != null && !countNode.IsEmpty())
                {
                    bins.Count = countNode.ParseValue(0);
                }
                reader.SkipElementContent();
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Reads five boolean display flags for the layout from attributes; flags not present keep
    /// their values. The element is then consumed.
    /// </summary>
    private void ReadVisibility(XmlTokenReader reader, SeriesLayoutProperties layoutProperties)
    {
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string attribute = reader.GetQualifiedName();
                if (attribute == StringTable.GetString(-301128085))
                {
                    layoutProperties.ShowConnectorLines = reader.ReadValueBool(false);
                }
                else if (attribute == StringTable.GetString(-301127702))
                {
                    layoutProperties.ShowMeanLine = reader.ReadValueBool(false);
                }
                else if (attribute == StringTable.GetString(-301127717))
                {
                    layoutProperties.ShowMeanMarker = reader.ReadValueBool(false);
                }
                else if (attribute == StringTable.GetString(-301127734))
                {
                    layoutProperties.ShowInnerPoints = reader.ReadValueBool(false);
                }
                else if (attribute == StringTable.GetString(-301127880))
                {
                    layoutProperties.ShowOutlierPoints = reader.ReadValueBool(false);
                }
            }
            reader.MoveToNextAttribute();
        }
        reader.SkipElementContent();
    }

    /// <summary>
    /// Builds an Axis from an axis element. The id attribute (0 when absent) and the hidden flag
    /// are read first. The axis starts as a category axis, visible unless hidden, with no tick
    /// marks. Scaling children decide which chart slot it fills, so an axis with no scaling child
    /// is not stored in any chart slot here.
    /// </summary>
    private void ReadAxis(XmlTokenReader reader)
    {
        int axisId = 0;
        bool hidden = false;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string attribute = reader.GetQualifiedName();
                if (attribute == StringTable.GetString(-301379500))
                {
                    // A present id that cannot be read as a number counts as 1. ReadValueScaling
                    // treats ids above 1 as the secondary value axis.
                    axisId = reader.ReadValueInt(1);
                }
                else if (attribute == StringTable.GetString(-301208464))
                {
                    hidden = reader.ReadValueBool(false);
                }
            }
            reader.ResetToRoot();
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            // An empty axis element returns before any Axis is created, so it changes nothing on
            // the chart.
            return;
        }
        reader.Read();
        Axis axis = new Axis(AxisType.Category, !hidden, chart);
        axis.MajorTickMark = TickMarkType.None;
        axis.MinorTickMark = TickMarkType.None;
        bool hasShapeProperties = false;
        bool hasTickLabels = false;
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.GetString(-301140220))
            {
                this.ReadCategoryScaling(reader, axis, axisId);
            }
            else if (name == StringTable.GetString(-301140117))
            {
                this.ReadValueScaling(reader, axis, axisId);
            }
            else if (name == StringTable.GetString(-301140134))
            {
                // Presence of this child is recorded so IsDefined can be reset after the loop when
                // the child never appears.
                hasTickLabels = true;
                axis.TickLabels.IsDefined = true;
                reader.SkipElementContent();
            }
            else if (name == StringTable.GetString(-301426609))
            {
                this.ReadTitle(reader, axis.Title, false);
            }
            else if (name == StringTable.GetString(-301237667))
            {
                this.ReadDisplayUnits(reader, axis);
            }
            else if (name == StringTable.GetString(-301141928))
            {
                Aspose.Cells.Drawing.Line majorGridLines = axis.MajorGridLines;
                // When the gridline element is empty or has no non-empty shape properties, the
                // gridline falls back to the chart's default line format with automatic
                // formatting.
                if (!this.ReadGridlines(reader, axis.GetMajorGridShapeProperties()))
                {
                    majorGridLines.SetFormatting(chart.GetChartDefaults().GetDefaultLineFormat());
                    majorGridLines.SetFormatting(ChartLineFormattingType.Automatic);
                }
            }
            else if (name == StringTable.GetString(-301140151))
            {
                // ReadAttribute consumes the element. An absent attribute keeps the None tick mark
                // set above.
                string majorTickMark = ReadAttribute(reader, StringTable.GetString(-301357884));
                if (majorTickMark != null)
                {
                    axis.MajorTickMark = EnumStringConverter.ParseTickMark(majorTickMark);
                }
            }
            else if (name == StringTable.GetString(-301141949))
            {
                Aspose.Cells.Drawing.Line minorGridLines = axis.MinorGridLines;
                if (!this.ReadGridlines(reader, axis.GetMinorGridShapeProperties()))
                {
                    minorGridLines.SetFormatting(chart.GetChartDefaults().GetDefaultLineFormat());
                    minorGridLines.SetFormatting(ChartLineFormattingType.Automatic);
                }
            }
            else if (name == StringTable.GetString(-301140804))
            {
                string minorTickMark = ReadAttribute(reader, StringTable.GetString(-301357884));
                if (minorTickMark != null)
                {
                    axis.MinorTickMark = EnumStringConverter.ParseTickMark(minorTickMark);
                }
            }
            else if (name == StringTable.GetString(-301160757))
            {
                // Same rule as for labels: the format is always overwritten, and the linked flag
                // only when its attribute exists.
                this.ReadNumberFormat(reader);
                axis.TickLabels.NumberFormat = this.numberFormat;
                if (this.sourceLinked == null)
                {
                    continue;
                }
                axis.TickLabels.NumberFormatLinked = EnumStringConverter.IsTrueFlag(this.sourceLinked);
            }
            else if (name == StringTable.GetString(-301139687))
            {
                this.ReadShapeProperties(reader, axis.GetAxisShapeProperties());
                hasShapeProperties = true;
            }
            else if (name == StringTable.GetString(-301139690))
            {
                ChartPartLoader.ReadTextProperties(reader, chart).ApplyTo(axis.TickLabels, chart, worksheets);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        // Tick labels stay defined only if their child appeared; otherwise IsDefined is set to
        // false once all children have been read.
        if (!hasTickLabels)
        {
            axis.TickLabels.IsDefined = false;
        }
        // No shape properties were read, so the axis line uses the chart's default line format.
        if (!hasShapeProperties)
        {
            axis.AxisLine.SetFormatting(chart.GetChartDefaults().GetDefaultLineFormat());
        }
    }

    /// <summary>
    /// Stores the format code and linked flag attributes in the shared fields, each null when
    /// absent, and consumes the element.
    /// </summary>
    private void ReadNumberFormat(XmlTokenReader reader)
    {
        this.numberFormat = reader.GetAttributeValue(StringTable.GetString(-301126849), null);
        this.sourceLinked = reader.GetAttributeValue(StringTable.GetString(-301127522), null);
        reader.SkipElementContent();
    }

    /// <summary>
    /// Reads one attribute, null when absent, and consumes the element; used for children whose
    /// only content is that attribute.
    /// </summary>
    private static string ReadAttribute(XmlTokenReader reader, string attributeName)
    {
        string value = reader.GetAttributeValue(attributeName, null);
        reader.SkipElementContent();
        return value;
    }

    /// <summary>
    /// Returns true only if a non-empty shape-properties child was read into properties. Empty
    /// shape-properties children are skipped and do not count.
    /// </summary>
    private bool ReadGridlines(XmlTokenReader reader, Aspose.Cells.Drawing.ShapePropertyCollection properties)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return false;
        }
        bool hasShapeProperties = false;
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if ((reader.GetQualifiedName() == StringTable.GetString(-301139687) && !reader.IsEmptyElement()))
            {
                this.ReadShapeProperties(reader, properties);
                hasShapeProperties = true;
                continue;
            }
            reader.SkipElementContent();
        }
        return hasShapeProperties;
    }

    /// <summary>
    /// Sets the display unit from an attribute and clears the unit-label flag; the flag turns on
    /// again only when a label child is found. For a ParetoLine chart with a percentage unit and no
    /// number format yet, tick labels get a fixed format string. This check runs both before the
    /// empty-element return and after the children.
    /// </summary>
    private void ReadDisplayUnits(XmlTokenReader reader, Aspose.Cells.Charts.Axis axis)
    {
        string unit = reader.GetAttributeValue(StringTable.GetString(-301122969), null);
        axis.DisplayUnit = EnumStringConverter.ParseDisplayUnit(unit);
        axis.SetHasDisplayUnitLabel(false);
        if ((axis.GetChart().Type == ChartType.ParetoLine && axis.DisplayUnit == DisplayUnitType.Percentage && axis.GetNumberFormatInternal() == null))
        {
            axis.TickLabels.NumberFormat = StringTable.GetString(-301414678);
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.GetString(-301140825))
            {
                axis.SetHasDisplayUnitLabel(true);
                this.ReadDisplayUnitLabel(reader, axis.DisplayUnitLabel);
                continue;
            }
            reader.SkipElementContent();
        }
        if ((axis.GetChart().Type == ChartType.ParetoLine && axis.DisplayUnit == DisplayUnitType.Percentage && axis.GetNumberFormatInternal() == null))
        {
            axis.TickLabels.NumberFormat = StringTable.GetString(-301414678);
        }
    }

    private void ReadDisplayUnitLabel(XmlTokenReader reader, Aspose.Cells.Charts.DisplayUnitLabel label)
    {
        // Clears the shared scratch fields so only this label's own text blocks are applied below.
        richText = (textProperties = null);
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            if (name == StringTable.GetString(-301159909))
            {
                richText = ChartPartLoader.ReadRichText(reader, chart, loadContext);
                continue;
            }
            if (name == StringTable.GetString(-301139687))
            {
                this.ReadShapeProperties(reader, label.ShapeProperties);
                continue;
            }
            if (name == StringTable.GetString(-301139690))
            {
                textProperties = ChartPartLoader.ReadTextProperties(reader, chart);
                continue;
            }
            reader.SkipElementContent();
        }
        // Rich text takes precedence: when present, it alone is applied and the text properties
        // are ignored.
        if (richText != null)
        {
            richText.ApplyTo(label, worksheets);
            return;
        }
        // Without rich text, font data from text properties is used. If the label already has a
        // font setting, two specific font names are replaced with the chart area's font name and
        // the data is copied into label.Font. Otherwise the data is applied to the chart and
        // registered as a font index for the label.
        if ((textProperties != null && textProperties.FontData != null))
        {
            if (label.GetFontSetting() != null)
            {
                if (textProperties.FontData.GetFontName() != null)
                {
                    if ((textProperties.FontData.GetFontName() == StringTable.GetString(-301426169) || textProperties.FontData.GetFontName() == StringTable.GetString(-301426130)))
                    {
                        textProperties.FontData.SetFontName(chart.ChartArea.Font.Name);
                    }
                }
                textProperties.FontData.CopyTo(label.Font);
            }
            else
            {
                textProperties.ApplyTo(chart, false);
                label.SetFontIndex(EnumStringConverter.AddDefaultFont(textProperties.FontData, worksheets));
            }
            _ = label.Font;
        }
    }

    /// <summary>
    /// Makes this axis the chart's category axis. The gap width comes from an attribute, with a
    /// chart-type default: 0.33 for Funnel, 0.5 for Sunburst, Treemap and Waterfall, and 1.0
    /// otherwise. It is stored as a rounded percentage on the first series' group format, capped at
    /// 500.
    /// </summary>
    private void ReadCategoryScaling(XmlTokenReader reader, Axis axis, int axisId)
    {
        chart.CategoryAxisInternal = axis;
        axis.SetAxisType(AxisType.Category);
        double gapWidth = 1.0;
        ChartType chartType = chart.Type;
        if (chartType == ChartType.Funnel)
        {
            gapWidth = 0.33;
        }
        else if (chartType == ChartType.Sunburst || chartType == ChartType.Treemap || chartType == ChartType.Waterfall)
        {
            gapWidth = 0.5;
        }
        gapWidth = reader.GetAttributeDouble(StringTable.GetString(-301084585), null, gapWidth);
        // Worked numbers: 1.5 gives 150.5, truncated to 150; the Funnel default 0.33 gives 33.5,
        // so 33; 6.0 gives 600, which is stored as 500.
        int gapPercent = (short)(gapWidth * 100.0 + 0.5);
        if (gapPercent > 500)
        {
            this.chart.NSeries[0].GetGroupFormat().GapWidth = 500;
        }
        else
        {
            this.chart.NSeries[0].GetGroupFormat().GapWidth = (short)gapPercent;
        }
        reader.SkipElementContent();
    }

    /// <summary>
    /// An axis id above 1 makes this the secondary value axis and shows it; ids 0 and 1 make it the
    /// primary value axis. Example: id 2 goes to the secondary slot, and a missing id (0) goes to
    /// the primary slot.
    /// </summary>
    private void ReadValueScaling(XmlTokenReader reader, Axis axis, int axisId)
    {
        if (axisId > 1)
        {
            chart.SecondValueAxisInternal = axis;
            chart.SecondValueAxisInternal.IsVisible = true;
        }
        else
        {
            chart.ValueAxisInternal = axis;
        }
        axis.SetAxisType(AxisType.Value);
        // Max, min, major unit and minor unit attributes each go through ParseScalingValue. The
        // marker value leaves the axis property untouched, and any other text is parsed as a
        // double.
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string attribute = reader.GetQualifiedName();
                if (attribute == StringTable.GetString(-301377626))
                {
                    this.ParseScalingValue(reader.GetCurrentNode());
                    if (!this.isAutoValue)
                    {
                        axis.MaxValue = this.scalingValue;
                    }
                }
                else if (attribute == StringTable.GetString(-301377636))
                {
                    this.ParseScalingValue(reader.GetCurrentNode());
                    if (!this.isAutoValue)
                    {
                        axis.MinValue = this.scalingValue;
                    }
                }
                else if (attribute == StringTable.GetString(-301125676))
                {
                    this.ParseScalingValue(reader.GetCurrentNode());
                    if (!this.isAutoValue)
                    {
                        axis.MajorUnit = this.scalingValue;
                    }
                }
                else if (attribute == StringTable.GetString(-301125848))
                {
                    this.ParseScalingValue(reader.GetCurrentNode());
                    if (!this.isAutoValue)
                    {
                        axis.MinorUnit = this.scalingValue;
                    }
                }
            }
        }
        reader.SkipElementContent();
    }

    /// <summary>
    /// Clears isAutoValue first so an earlier marker result does not carry over. On the marker
    /// value, scalingValue keeps its earlier content, which is why callers check isAutoValue before
    /// using it. Other text is parsed with 0.0 as the fallback passed to ParseValue.
    /// </summary>
    private void ParseScalingValue(ContextState node)
    {
        this.isAutoValue = false;
        if (node.EqualsText(StringTable.GetString(-301210936)))
        {
            this.isAutoValue = true;
        }
        else
        {
            this.scalingValue = node.ParseValue(0.0);
        }
    }

    /// <summary>
    /// Reads legend overlay, alignment and position attributes, using the same position mapping as
    /// ReadTitle, then text and shape properties. Text properties without font data are ignored.
    /// Otherwise they are applied to the chart, given a fixed default font name when none was read,
    /// and registered as the legend's font index.
    /// </summary>
    private void ReadLegend(XmlTokenReader reader)
    {
        Legend legend = this.chart.Legend;
        this.richText = (this.textProperties = null);
        string position = null;
        string alignment = null;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                string attribute = reader.GetQualifiedName();
                if (attribute == StringTable.GetString(-301084436))
                {
                    legend.IsOverLay = reader.ReadValueBool(false);
                }
                else if (attribute == StringTable.GetString(-301129266))
                {
                    position = reader.GetValue();
                }
                else if (attribute == StringTable.GetString(-301254737))
                {
                    alignment = reader.GetValue();
                }
            }
            reader.ResetToRoot();
        }
        // Alignment is set before position so the Right-to-Corner decision below sees it.
        if (alignment != null)
        {
            legend.AlignCode = AlignmentCode.Parse(alignment);
        }
        if (position != null)
        {
            LegendPositionType positionType = LegendPositionType.Right;
            if (position == StringTable.GetString(-301432565))
            {
                positionType = LegendPositionType.Left;
            }
            else if (position == StringTable.GetString(-301371552))
            {
                positionType = LegendPositionType.Top;
            }
            else if (position == StringTable.GetString(-301432573))
            {
                positionType = LegendPositionType.Right;
                if (legend.AlignCode == 0)
                {
                    positionType = LegendPositionType.Corner;
                }
            }
            else if (position == StringTable.GetString(-301371544))
            {
                positionType = LegendPositionType.Bottom;
            }
            legend.Position = positionType;
        }
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                string name = reader.GetQualifiedName();
                if (name == StringTable.GetString(-301139690))
                {
                    this.textProperties = ChartPartLoader.ReadTextProperties(reader, this.chart);
                    if (this.textProperties.FontData == null)
                    {
                        continue;
                    }
                    this.textProperties.ApplyTo(this.chart, false);
                    if (this.textProperties.FontData.GetFontName() == null)
                    {
                        this.textProperties.FontData.SetFontName(StringTable.GetString(-301378377));
                    }
                    legend.SetFontIndex(EnumStringConverter.AddDefaultFont(this.textProperties.FontData, this.worksheets));
                }
                else if (name == StringTable.GetString(-301139687))
                {
                    this.ReadShapeProperties(reader, legend.ShapeProperties);
                }
                else
                {
                    reader.SkipElementContent();
                }
            }
        }
    }

    /// <summary>
    /// Replaces the chart's item list with a new empty list before reading items, dropping any
    /// earlier entries. An empty element leaves the existing list in place.
    /// </summary>
    private void ReadChartItems(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            reader.Read();
            chart.SetItemList(new BreakItemList());
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                if (reader.GetQualifiedName() == StringTable.GetString(-301140842))
                {
                    this.ReadChartItem(reader);
                    continue;
                }
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Adds an item to the chart's list before reading children. Its index comes from an attribute,
    /// or keeps the item's initial index when the attribute is absent. Its color comes from the
    /// matching child inside a shape-properties child.
    /// </summary>
    private void ReadChartItem(XmlTokenReader reader)
    {
        ChartItem2 item = new ChartItem2();
        item.Index = reader.GetAttributeInt(StringTable.GetString(-301083618), null, item.Index);
        chart.GetItemList().Add(item);
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
        }
        else
        {
            reader.Read();
            while (DocumentHelpers.AdvanceToStart(reader))
            {
                if (reader.GetQualifiedName() == StringTable.GetString(-301139687))
                {
                    // Steps directly into the shape-properties element and scans its children for
                    // the color element; everything else inside it is skipped.
                    reader.Read();
                    while (DocumentHelpers.AdvanceToStart(reader))
                    {
                        if (reader.GetQualifiedName() == StringTable.GetString(-301129522))
                        {
                            item.Color = BulletIdReader.ReadColor(reader);
                            continue;
                        }
                        reader.SkipElementContent();
                    }
                    continue;
                }
                reader.SkipElementContent();
            }
        }
    }

    /// <summary>
    /// Moves to the first content node so ReadChart starts on the root element.
    /// </summary>
    private void PrepareReader(XmlTokenReader reader)
    {
        reader.MoveToContent();
    }
}
