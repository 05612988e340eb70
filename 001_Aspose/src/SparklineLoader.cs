/*
 * Loads sparkline groups and related per-sheet settings from worksheet XML into the Worksheet held
 * by a SheetContext3. ReadSparklineGroups walks child elements and hands matching ones to
 * ReadWorksheetElements, which dispatches by element name to sparkline groups through ReadCharts,
 * to data validation and conditional formatting through the SheetLoader3, to pivot references
 * collected into sheetContext lists, and to two boolean settings. Each reader method expects the
 * XmlTokenReader on its start element, skips empty elements outright, and otherwise enters with
 * Read() and loops over children. Several branches are skipped whole unless loadContext.DataFilter
 * includes the matching LoadDataFilterOptions flag.
 */
using System;
using System.Collections;

using Aspose.Cells;
using Aspose.Cells.Charts;

internal sealed class SparklineLoader
{
    [FieldFlag]
    private WorkbookLoadContext loadContext;

    [FieldFlag]
    private Worksheet worksheet;

    [FieldFlag]
    private SheetContext3 sheetContext;

    /// <summary>
    /// worksheet caches sheet.mac; ReadSparklineGroup creates groups on it, while the drawingWriter
    /// calls are given sheetContext.mac directly.
    /// </summary>
    internal SparklineLoader(WorkbookLoadContext context, SheetContext3 sheet)
    {
        loadContext = context;
        sheetContext = sheet;
        worksheet = sheet.mac;
    }

    internal void ReadSparklineGroups(XmlTokenReader reader, SheetLoader3 loader)
    {
        // An empty element has no children, so it is skipped rather than entered with Read().
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }

        reader.Read();
        // Only children matching one StringTable name are handled; all others are skipped along
        // with their subtrees.
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301125075))
            {
                ReadWorksheetElements(reader, loader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    private void ReadPivotTableRefs(XmlTokenReader reader, string symbolText, SheetLoader3 loader)
    {
        // Pivot references are dropped unless the filter includes PivotTable; the element is still
        // skipped so reading stays in step.
        if ((loadContext.DataFilter & LoadDataFilterOptions.PivotTable) == 0)
        {
            reader.SkipElementContent();
            return;
        }

        // Without the mae lookup table there is nothing to resolve the references against.
        if (reader.IsEmptyElement() || sheetContext.mae == null)
        {
            reader.SkipElementContent();
            return;
        }

        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301159016))
            {
                // The attribute value keys into sheetContext.mae; a key with no entry yields null
                // and that reference is ignored.
                FilePathInfo info = (FilePathInfo)sheetContext.mae[reader.GetAttributeValue(StringTable.xjd(-301379500), null)];
                if (info != null)
                {
                    // symbolText is the attribute read from the enclosing element in
                    // ReadWorksheetElements, so every reference in one block gets the same
                    // fileName.
                    info.fileName = symbolText;

                    // The list is created on first use, so it stays null for sheets with no
                    // resolved references.
                    if (sheetContext.mal == null)
                        sheetContext.mal = new ArrayList();

                    sheetContext.mal.Add(info);
                }
            }

            // Runs for every child, handled or not, so the loop always moves past it.
            reader.SkipElementContent();
        }
    }

    private void ReadConditionalFormattingList(XmlTokenReader reader, SheetLoader3 loader, bool bParse)
    {
        if ((loadContext.DataFilter & LoadDataFilterOptions.ConditionalFormatting) == 0)
        {
            reader.SkipElementContent();
            return;
        }

        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }

        reader.Read();
        // Loops until the reader sits on the end element; non-element nodes reached after
        // MoveToContent are skipped.
        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301144463))
            {
                // bParse is passed through unchanged; ReadWorksheetElements always passes true.
                loader.ReadConditionalFormatting(reader, bParse);
            }
            else
            {
                reader.SkipElementContent();
            }
        }

        // Moves past the end element on which the loop stopped.
        reader.SkipNode();
    }

    internal void ReadWorksheetElements(XmlTokenReader reader, SheetLoader3 loader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }

        // Read before Read() moves the reader off this element, because its attributes are only
        // reachable while positioned on it.
        string symbolText = reader.GetAttributeValue(StringTable.xjd(-301081109), null);
        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            string name = reader.GetQualifiedName();
            // Dispatch is by qualified name; unrecognized children are skipped whole.
            if (name == StringTable.xjd(-301192113))
            {
                ReadCharts(reader);
            }
            else if (name == StringTable.xjd(-301142605))
            {
                loader.ReadDataValidations(reader, true);
            }
            else if (name == StringTable.xjd(-301191759))
            {
                ReadConditionalFormattingList(reader, loader, true);
            }
            else if (name == StringTable.xjd(-301144708))
            {
                ReadPivotTableRefs(reader, symbolText, loader);
            }
            else if (name == StringTable.xjd(-301144733))
            {
                ReadPivotCacheRefs(reader, symbolText, loader);
            }
            else if (name == StringTable.xjd(-301191780))
            {
                // This branch and the next read the same attribute with true as the fallback into
                // sqk, one on the sheet's cizw() object and one on loader.bmat.avfx, then skip the
                // element's content.
                loader.Sheet.cizw().sqk = reader.GetAttributeBool(StringTable.xjd(-301208570), null, true);
                reader.SkipElementContent();
            }
            else if (name == StringTable.xjd(-301140785))
            {
                loader.bmat.avfx.sqk = reader.GetAttributeBool(StringTable.xjd(-301208570), null, true);
                reader.SkipElementContent();
            }
            else
            {
                reader.SkipElementContent();
            }
        }
    }

    private void ReadPivotCacheRefs(XmlTokenReader reader, string symbolText, SheetLoader3 loader)
    {
        if ((loadContext.DataFilter & LoadDataFilterOptions.PivotTable) == 0)
        {
            reader.SkipElementContent();
            return;
        }

        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }

        reader.Read();
        while (DocumentHelpers.AdvanceToStart(reader))
        {
            if (reader.GetQualifiedName() == StringTable.xjd(-301144752))
            {
                // Same lookup as ReadPivotTableRefs, but resolved entries go to the mam list
                // instead of mal.
                FilePathInfo info = (FilePathInfo)sheetContext.mae[reader.GetAttributeValue(StringTable.xjd(-301379500), null)];
                if (info != null)
                {
                    info.fileName = symbolText;

                    if (sheetContext.mam == null)
                        sheetContext.mam = new ArrayList();

                    sheetContext.mam.Add(info);
                }
            }

            reader.SkipElementContent();
        }
    }

    internal CellsColor ReadCellsColor(XmlTokenReader reader)
    {
        // The colour object comes from the source workbook; StylesReader.ReadColor reads the
        // element and the result is stored in cbom.
        CellsColor info = loadContext.SourceWorkbook.CreateCellsColor();
        CellColor2 color1 = StylesReader.ReadColor(reader);
        info.cbom = color1;
        return info;
    }

    internal void ReadCharts(XmlTokenReader reader)
    {
        // Sparkline groups load only when the filter includes Chart.
        if ((loadContext.DataFilter & LoadDataFilterOptions.Chart) == 0)
        {
            reader.SkipElementContent();
            return;
        }

        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }

        reader.Read();
        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301191804) && !reader.IsEmptyElement())
            {
                // Empty group elements fall to the else branch, so only groups with children reach
                // ReadSparklineGroup.
                ReadSparklineGroup(reader);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        reader.SkipNode();
    }

    internal void ReadSparklineGroup(XmlTokenReader reader)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }

        // When a drawingWriter already exists from an earlier sparkline, it is given this sheet
        // again through adry and adse() is called before the new group is read.
        if (loadContext.drawingWriter != null)
        {
            loadContext.drawingWriter.adry(sheetContext.mac);
            loadContext.drawingWriter.adse();
        }
        // The group is added to the worksheet's collection before its attributes and children are
        // read, so it is registered even if it ends up with no sparklines.
        SparklineGroup group = new SparklineGroup(worksheet.cjam());
        worksheet.ciyk.ccql(group);
        this.ReadSparklineGroupAttributes(reader, group);
        reader.Read();

        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301139226))
            {
                // Each colour element fills one of eight colour properties through ReadCellsColor.
                group.SeriesColor = this.ReadCellsColor(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301139244))
            {
                group.NegativePointsColor = this.ReadCellsColor(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301139400))
            {
                group.HorizontalAxisColor = this.ReadCellsColor(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301139416))
            {
                group.MarkersColor = this.ReadCellsColor(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301139427))
            {
                group.FirstPointColor = this.ReadCellsColor(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301139444))
            {
                group.LastPointColor = this.ReadCellsColor(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301139332))
            {
                group.HighPointColor = this.ReadCellsColor(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301139348))
            {
                group.LowPointColor = this.ReadCellsColor(reader);
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301285976))
            {
                // The same StringTable name marks the data element inside a sparkline; at group
                // level its text becomes HorizontalAxisDateRange.
                group.HorizontalAxisDateRange = reader.ReadElementText();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301316422))
            {
                this.ReadSparklines(reader, group);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        reader.SkipNode();
    }

    [BoolFlag(true)]
    private void ReadSparklineGroupAttributes(XmlTokenReader reader, SparklineGroup sp)
    {
        // Defaults are set first, so a group without these attributes is a line sparkline plotting
        // empty cells as zero.
        sp.Type = SparklineType.Line;
        sp.PlotEmptyCellsType = PlotEmptyCellsType.Zero;
        if (reader.HasAttributes())
        {
            while (reader.MoveToNextAttribute())
            {
                if (reader.GetQualifiedName() == StringTable.xjd(-301139020))
                {
                    // Numeric attributes pass 0 and boolean ones false to the reader as their
                    // fallback values.
                    sp.ccpz = reader.ReadValueDouble(0d);
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301139036))
                {
                    sp.ccqa = reader.ReadValueDouble(0d);
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301357884))
                {
                    sp.Type = EnumStringConverter.ParseSparklineType(reader.GetValue());
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301139052))
                {
                    sp.LineWeight = reader.ReadValueDouble(0d);
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301138949))
                {
                    sp.PlotEmptyCellsType = EnumStringConverter.ParsePlotEmptyCellsType(reader.GetValue());
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301317711))
                {
                    sp.ShowMarkers = reader.ReadValueBool(false);
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301318036))
                {
                    sp.ShowHighPoint = reader.ReadValueBool(false);
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301317725))
                {
                    sp.ShowLowPoint = reader.ReadValueBool(false);
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301317735))
                {
                    sp.ShowFirstPoint = reader.ReadValueBool(false);
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301318055))
                {
                    sp.ShowLastPoint = reader.ReadValueBool(false);
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301317739))
                {
                    sp.ShowNegativePoints = reader.ReadValueBool(false);
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301138975))
                {
                    sp.ShowHorizontalAxis = reader.ReadValueBool(false);
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301138986))
                {
                    sp.DisplayHidden = reader.ReadValueBool(false);
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301139142))
                {
                    sp.VerticalAxisMinValueType = EnumStringConverter.ParseAxisMinMaxType(reader.GetValue());
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301139160))
                {
                    sp.VerticalAxisMaxValueType = EnumStringConverter.ParseAxisMinMaxType(reader.GetValue());
                }
                else if (reader.GetQualifiedName() == StringTable.xjd(-301145504))
                {
                    sp.PlotRightToLeft = reader.ReadValueBool(false);
                }
            }
            // Called after the attribute walk so the reader is back on the element before
            // ReadSparklineGroup calls Read().
            reader.ResetToRoot();
        }
    }

    private void ReadSparklines(XmlTokenReader reader, SparklineGroup group)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }

        // Each sparkline child is added to this group's own collection.
        SparklineCollection sparklines = group.Sparklines;
        reader.Read();

        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301316439))
            {
                this.ReadSparkline(reader, sparklines);
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        reader.SkipNode();
    }

    private void ReadSparkline(XmlTokenReader reader, SparklineCollection sparklines)
    {
        if (reader.IsEmptyElement())
        {
            reader.SkipElementContent();
            return;
        }

        // Created and added before its children are read, so a sparkline with no data or location
        // child still ends up in the group.
        Sparkline sparkline = new Sparkline(sparklines);
        sparklines.ccpi(sparkline);
        reader.Read();

        while (reader.GetNodeType() != NodeKind2.EndElement)
        {
            reader.MoveToContent();
            if (reader.GetNodeType() != NodeKind2.Element)
            {
                reader.SkipElementContent();
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301285976))
            {
                // Empty text leaves ccox unset for this sparkline.
                string address = reader.ReadElementText();
                if (!string.IsNullOrEmpty(address))
                {
                    // The writer is created on the first non-empty data element, bound to this
                    // sheet and set to ActionKind.Sparkline; later sparklines reuse it.
                    if (loadContext.drawingWriter == null)
                    {
                        loadContext.InitializeDrawingWriter();
                        loadContext.drawingWriter.adry(sheetContext.mac);
                        loadContext.drawingWriter.adrn = ActionKind.Sparkline;
                    }
                    // adry gets the sparkline before akji processes the address, and akji's result
                    // is stored in ccox.
                    loadContext.drawingWriter.adry(sparkline);
                    sparkline.ccox = loadContext.drawingWriter.akji(address);
                }
            }
            else if (reader.GetQualifiedName() == StringTable.xjd(-301115696))
            {
                // Capacity 1; the text may still name several areas, but only the first is used.
                CellAreaList areas = new CellAreaList(1);
                SheetLoader3.AddCellAreasTo(reader.ReadElementText(), areas);
                if (areas.bzle() > 0)
                {
                    CellArea area = areas[0];
                    // Only StartRow and StartColumn of the first parsed area are stored; the rest
                    // of the area is dropped.
                    sparkline.ccpa(area.StartRow);
                    sparkline.ccpb(area.StartColumn);
                }
            }
            else
            {
                reader.SkipElementContent();
            }
        }
        reader.SkipNode();
    }
}
