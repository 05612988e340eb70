/*
 * Gathers what one worksheet needs for export into ordered entry lists, then hands out its rows
 * one span at a time. The constructor escapes the sheet name, adds a default column style to the
 * shared list in the context and reads the print-title bounds. BuildSheetBlocks must run before
 * AdvanceRow: it groups like rows into rowStates, assigns column style labels, parses header and
 * footer text, and adds sorted entry lists for conditional formats, validations, merged areas,
 * hyperlinks, shapes, ODS fields and query tables to emittedBlocks. AdvanceRow then walks
 * rowStates through rowCursor and passes each step to emittedBlocks.
 */
using System;
using System.Collections;
using System.IO;

internal sealed class BookContext
{
    internal RowFormat defaultStyle;
    internal ColumnStyle styleEntry;
    /// <summary>
    /// Keyed by column index; stays null when the sheet has no vertical breaks, which
    /// AddColumnStyles treats as no page break on any column.
    /// </summary>
    internal Hashtable pageBreaks;
    /// <summary>
    /// Maps a column index to its style label only for columns that did not match styleEntry; any
    /// other column falls back to styleEntry's label.
    /// </summary>
    internal Hashtable columnStyleNames;
    internal Aspose.Cells.Worksheet sheet;
    internal Aspose.Cells.Cells cells;
    internal OdsExportContext book;
    internal string sheetName;
    private string sanitizedSheetName;
    internal string sheetKind;
    internal bool hasCustomColumnStyle;
    internal bool hasOddEvenHeaderFooter;
    /// <summary>
    /// These four arrays each have three slots, one per section position 0 to 2; an array is
    /// created only when some section parses to a non-empty command list, and unparsed slots stay
    /// null.
    /// </summary>
    internal ArrayList[] evenHeaders;
    internal ArrayList[] evenFooters;
    internal ArrayList[] headers;
    internal ArrayList[] footers;
    /// <summary>
    /// Both range lists are kept in ascending StartRow order by InsertByStartRow, which the
    /// row-ordered lookups below depend on.
    /// </summary>
    internal System.Collections.Generic.List<CellAreaLabel> columnRanges;
    internal System.Collections.Generic.List<CellAreaLabel> conditionalRanges;
    internal int sheetIndex;
    /// <summary>
    /// A repeat start of -1 means no repeated rows or columns; AddRowBlocks checks repeatRowsStart
    /// for that.
    /// </summary>
    internal int repeatRowsStart;
    internal int repeatColumnsStart;
    internal int repeatRowsEnd;
    internal int repeatColumnsEnd;
    /// <summary>
    /// A bzxz of -1 marks the end of the rows; AdvanceRow returns false once it stays there.
    /// </summary>
    internal RangeQuery rowCursor;
    internal int previousRow;
    private IEnumerator rowEnumerator;
    /// <summary>
    /// A row run already taken from rowEnumerator but not yet fully handed out; it survives between
    /// AdvanceRow calls.
    /// </summary>
    private RowState pendingRow;
    internal BlockList2 emittedBlocks;
    /// <summary>
    /// Set only by AddShapeBlocks and only when the sheet has shapes, so FindDrawingAt returns null
    /// otherwise.
    /// </summary>
    private RecordList3 drawingEntries;

    internal int maxRowIndex = 1048575;
    internal int maxPageColumns = 1023;
    /// <summary>
    /// Holds runs of consecutive rows that share settings; AdvanceRow reads it only through
    /// rowEnumerator.
    /// </summary>
    private RowSpanList rowStates = new RowSpanList();

    internal BookContext(OdsExportContext context, Aspose.Cells.Worksheet worksheet)
    {
        this.book = context;
        this.sheet = worksheet;
        this.sheetIndex = worksheet.Index;
        this.sheetName = EscapeName(worksheet.Name);
        cells = worksheet.Cells;
        columnStyleNames = new Hashtable();
        defaultStyle = context.bomn.bmvw(cells);
        // The default entry is numbered Count + 1 before it is added, so its label, built after
        // Add, carries the same number: with two styles already shared it becomes the third and
        // its label ends in 3.
        this.styleEntry = new ColumnStyle(cells, context.bomm.Count + 1);
        context.bomm.Add(this.styleEntry);
        this.styleEntry.SetWidthLabel(StringTable.xjd(-301453645) + context.bomm.Count.ToString());
        this.sheetKind = StringTable.xjd(-301353503);
        worksheet.cizn(sheetName);
        // The four bounds come back in the order repeated rows start, repeated rows end, repeated
        // columns start, repeated columns end.
        int[] l = ConversionHelper.GetPrintTitleBounds(worksheet);
        repeatRowsStart = l[0];
        repeatRowsEnd = l[1];
        repeatColumnsStart = l[2];
        repeatColumnsEnd = l[3];
        emittedBlocks = new BlockList2();
        // Starting at -1 means no row has been handed out until AdvanceRow runs.
        rowCursor = new RangeQuery(-1);
    }

    internal string GetSheetName()
    {
        if (sanitizedSheetName == null)
        {
            // Computed once from the already escaped name and cached, so a later change to
            // sheetName is not reflected here.
            sanitizedSheetName = StyleDescriptor.SanitizeName(book.bomy, sheetName);
        }
        return sanitizedSheetName;
    }

    internal bool AdvanceRow()
    {
        // The old start row is kept so emittedBlocks can react to the step from it to the new
        // cursor.
        previousRow = rowCursor.bzxz;
        rowCursor.bzyf(book);
        // A run is pulled from the enumerator only when none is pending; rowEnumerator is null
        // until BuildSheetBlocks, so calling this earlier throws.
        if (pendingRow == null && rowEnumerator.MoveNext())
        {
            pendingRow = (RowState)rowEnumerator.Current;
        }
        if (pendingRow != null)
        {
            rowCursor.bzxz = pendingRow.agpa;
            rowCursor.bzya = pendingRow.LastRowIndex;
        }

        // emittedBlocks gets the step before the pending run is consumed, so it sees the cursor
        // span as set from that run.
        if (emittedBlocks.Count > 0)
        {
            emittedBlocks.aprq(previousRow, rowCursor);
        }
        // A run is attached only when the cursor still starts where the run starts after
        // emittedBlocks has handled the step.
        if (rowCursor.bzxz != -1 && pendingRow != null && pendingRow.agpa == rowCursor.bzxz)
        {
            rowCursor.bzxy = pendingRow;
            // If bzya was left below the run's last row, only part of the run is used: for a
            // pending run of rows 5 to 9 and a cursor ending at 6, the run stays pending and
            // restarts at 7.
            if (rowCursor.bzya >= pendingRow.LastRowIndex)
            {
                pendingRow = null;
            }
            else
            {
                pendingRow.agpa = rowCursor.bzya + 1;
            }
        }
        return rowCursor.bzxz != -1;
    }

    internal RecordList3 FindDrawingAt(int row, int column)
    {
        if (drawingEntries != null)
        {
            return drawingEntries.TakeExact(row, column);
        }
        return null;
    }

    private string EscapeName(string name)
    {
        // Each character whose code is listed below becomes '_' and every other character passes
        // through, so the result always has the same length as the name.
        char[] chars = name.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            switch ((int)chars[i])
            {
                case 0x21:
                case 0x22:
                case 0x23:
                case 0x24:
                case 0x25:
                case 0x26:
                case 0x27:
                case 0x28:
                case 0x29:
                case 0x2a:
                case 0x2b:
                case 0x2c:
                case 0x2d:
                case 0x2e:
                case 0x2f:
                case 0x3a:
                case 0x3b:
                case 0x3c:
                case 0x3d:
                case 0x3e:
                case 0x3f:
                case 0x40:
                case 0x5b:
                case 0x5c:
                case 0x5d:
                case 0x5e:
                case 0x60:
                case 0x7b:
                case 0x7c:
                case 0x7d:
                case 0x7e: chars[i] = '_'; break;
            }
        }
        return new string(chars);
    }

    internal string GetColumnStyleName(int column)
    {
        // A column with no entry, because it matched styleEntry in AddColumnStyles, gets the
        // default label.
        object name = columnStyleNames[column];
        if (name != null)
        {
            return (string)name;
        }
        return this.styleEntry.GetWidthLabel();
    }

    internal void BuildSheetBlocks(OdsExportContext context)
    {
        // Page breaks must load before AddColumnStyles, which reads pageBreaks to choose each
        // column's break mode.
        LoadPageBreaks(context);
        AddRowBlocks(cells.Rows);
        AddColumnStyles(cells.Columns);
        AddConditionalBlocks();
        AddValidationBlocks();
        AddMergedAreaBlocks();
        AddHyperlinkBlocks();
        AddHeaderFooterBlocks();
        AddShapeBlocks();
        AddOdsFieldBlocks();
        AddQueryTableBlocks();
        // The enumerator is created last, after AddRowBlocks has finished filling rowStates.
        rowEnumerator = rowStates.GetEnumerator();
    }

    private void AddQueryTableBlocks()
    {
        if (sheet.cixx == null || sheet.cixx.Count == 0)
        {
            return;
        }
        CellRangeDescriptor descriptor;
        Aspose.Cells.ExternalConnections.ExternalConnection connection;
        Aspose.Cells.ExternalConnections.WebQueryConnection wqc;
        RecordList3 entries = new RecordList3();
        foreach (Aspose.Cells.QueryTable table in sheet.cixx)
        {
            // Only tables whose cgwa is a Worksheet, that have a connection and a result range,
            // and whose source is text-based or a web query produce an entry.
            if (table.cgwa is Aspose.Cells.Worksheet)
            {
                connection = sheet.Workbook.DataConnections.GetExternalConnectionById(table.ConnectionId);
                Aspose.Cells.Range range = table.ResultRange;
                if (connection != null && range != null)
                {
                    if (connection.SourceType == Aspose.Cells.ExternalConnections.ConnectionDataSourceType.TextBasedSource ||
                        connection.SourceType == Aspose.Cells.ExternalConnections.ConnectionDataSourceType.WebQuery)
                    {
                        descriptor = new CellRangeDescriptor();
                        descriptor.CellArea = range.chad();
                        // cfaf is only the default; both source kinds below replace SheetName.
                        descriptor.SheetName = connection.cfaf;
                        if (connection.SourceType == Aspose.Cells.ExternalConnections.ConnectionDataSourceType.TextBasedSource)
                        {
                            descriptor.ReferenceText = ((ConnectionDefinition)connection).cfal;
                            // For a text source the name is the file name without its extension,
                            // so a reference of data/report.txt gives report.
                            descriptor.SheetName = Path.GetFileNameWithoutExtension(descriptor.ReferenceText);
                        }
                        else if (connection.SourceType == Aspose.Cells.ExternalConnections.ConnectionDataSourceType.WebQuery)
                        {
                            wqc = (Aspose.Cells.ExternalConnections.WebQueryConnection)connection;
                            descriptor.ReferenceText = wqc.Url;
                            descriptor.SheetName = wqc.cfaf;
                            // The web query's own cfaf is used unless cfbe has a first element
                            // with a non-null camt, in which case that value's text wins.
                            if (wqc.cfbe != null && wqc.cfbe.Count != 0 && wqc.cfbe[0].camt != null)
                            {
                                descriptor.SheetName = wqc.cfbe[0].camt.ToString();
                            }
                        }
                        DrawingEntry entry = new DrawingEntry(descriptor);
                        entries.Add(entry);
                    }
                }
            }
        }
        // An empty list is not added, so emittedBlocks holds only lists with entries.
        if (entries.Count > 0)
        {
            emittedBlocks.Add(entries);
        }
    }

    private void AddOdsFieldBlocks()
    {
        if (cells.cbmf != null && cells.cbmf.Count > 0)
        {
            RecordList3 entries = new RecordList3();
            emittedBlocks.Add(entries);
            foreach (Aspose.Cells.Ods.OdsCellField field in cells.cbmf)
            {
                DrawingEntry entry = new DrawingEntry(field);
                // Entries are kept ordered by row, then column.
                entries.InsertSortedBy(field.Row, field.Column, entry);
            }
        }
    }

    internal void LoadPageBreaks(OdsExportContext context)
    {
        Aspose.Cells.VerticalPageBreakCollection breaks = sheet.cjae();
        if (breaks != null && breaks.Count > 0)
        {
            pageBreaks = new Hashtable();
            foreach (Aspose.Cells.VerticalPageBreak vpb in breaks)
            {
                // Breaks past column 16383 are dropped; Hashtable.Add throws ArgumentException if
                // two breaks share a column index.
                if (vpb != null && vpb.Column <= 16383)
                {
                    Aspose.Cells.Column column = cells.Columns[vpb.Column];
                    pageBreaks.Add(vpb.Column, vpb);
                }
            }
        }
    }

    internal void AddRowBlocks(Aspose.Cells.RowCollection rows)
    {
        CellCollection rowData = rows.choo;
        IPositionCursor cursor = rowData.onh(-1, -1, false);
        BorderStyles key = new BorderStyles();
        Aspose.Cells.HorizontalPageBreak hbreak;
        RowFormat lastFormat = null;
        RowState lastRow = null;
        int rindex;

        while (true)
        {
            // The cursor yields row indexes until it returns a negative one, which ends the scan.
            rindex = cursor.Position();
            if (rindex < 0)
            {
                break;
            }

            TreeNode row = rowData.GetRowAt(rindex, true);
            BorderStyles rowKey = row.ResolveKey(key, 31);
            bool visible = rowKey.GetVisible();
            int height = rowKey.Height;
            PageBreakMode mode = PageBreakMode.Auto;
            RowFormat format;
            // Consecutive rows with the same visibility, height and mode reuse the last format
            // instead of asking book.bomn again.
            if (lastFormat != null && lastFormat.MatchesSettings(visible, height, mode))
            {
                format = lastFormat;
            }
            else
            {
                format = book.bomn.bmvw(visible, height, mode);
                lastFormat = format;
            }
            // CreateFrom may return null, and such a row adds nothing; a row that IsContinuation
            // accepts only extends the previous run, so three like rows 4 to 6 become one run
            // ending at 6.
            RowState currentRecord = RowState.CreateFrom(this, rows, row, format);
            if (currentRecord != null)
            {
                if (lastRow != null && lastRow.IsContinuation(this, currentRecord))
                {
                    lastRow.LastRowIndex++;
                }
                else
                {
                    rowStates.Add(currentRecord);
                    lastRow = currentRecord;
                }
            }
        }

        if (sheet.cjad() != null && sheet.cjad().Count > 0)
        {
            int count = sheet.cjad().Count;
            for (int v5 = 0; v5 < count; v5++)
            {
                hbreak = sheet.cjad()[v5];
                // Breaks past row 1048575 are skipped.
                if (hbreak != null && hbreak.Row <= 1048575)
                {
                    // MarkValue returns the run state for the break row; its format is rebuilt
                    // from the current one, or defaultStyle when it has none, with Page as the
                    // mode, and HasFormatChange records the change.
                    RowState state = rowStates.MarkValue(hbreak.Row);
                    RowFormat style = defaultStyle;
                    if (state.Format != null)
                    {
                        style = state.Format;
                    }
                    style = book.bomn.bmvw(style.IsEnabled(), style.GetIndex(), PageBreakMode.Page);
                    state.Format = style;
                    state.HasFormatChange = true;
                }
            }
        }

        if (repeatRowsStart != -1)
        {
            // The repeat start gets outline level 1 and, when the end differs, the end gets 2:
            // rows 0 to 2 mark row 0 with 1 and row 2 with 2, while a single row 3 gets only 1.
            int[] v2 = null;
            if (repeatRowsStart != repeatRowsEnd)
            {
                v2 = new int[] { repeatRowsStart, repeatRowsEnd };
            }
            else
            {
                v2 = new int[] { repeatRowsStart };
            }
            for (int v3 = 1; v3 <= v2.Length; v3++)
            {
                rowStates.MarkValue(v2[v3 - 1]).OutlineLevel = (byte)v3;
            }

        }
    }

    internal void AddColumnStyles(Aspose.Cells.ColumnCollection columns)
    {
        foreach (Aspose.Cells.Column vv in columns)
        {
            // The flag becomes true at the first column with a custom style and is never reset.
            if (!hasCustomColumnStyle)
            {
                if (vv.HasCustomStyle)
                {
                    hasCustomColumnStyle = true;

                }
            }

            PageBreakMode mode = PageBreakMode.Auto;
            if (pageBreaks != null)
            {
                // A column has Page mode only when a vertical break was loaded for its index.
                mode = pageBreaks[vv.Index] == null ? PageBreakMode.Auto : PageBreakMode.Page;
            }        
            double v = cells.GetColumnWidth(vv.Index, true, Aspose.Cells.CellsUnitType.Inch);
            // A column matching the default styleEntry gets no map entry and falls back to the
            // default label.
            if (!styleEntry.MatchesColumn(vv, v, mode))

            {
                bool wb = false;
                // The first shared style that matches is reused, so equal columns on different
                // sheets share one label.
                for (int i = 0; i < book.bomm.Count; i++)
                {
                    ColumnStyle v4 = (ColumnStyle)book.bomm[i];
                    if (v4.MatchesColumn(vv, v, mode))

                    {
                        // Hashtable.Add throws ArgumentException if a column index appears twice.
                        columnStyleNames.Add(vv.Index, v4.GetWidthLabel());
                        wb = true;
                        break;
                    }
                }
                if (!wb)
                {
                    ColumnStyle v3 = new ColumnStyle(vv, v, mode);
                    book.bomm.Add(v3);
                    // The label number is the new list count, matching the numbering used in the
                    // constructor.
                    v3.SetWidthLabel(StringTable.xjd(-301453645) + book.bomm.Count.ToString());
                    columnStyleNames.Add(vv.Index, v3.GetWidthLabel());
                }
            }
        }
    }

    private void AddHyperlinkBlocks()
    {
        Aspose.Cells.HyperlinkCollection links = sheet.ciyd;
        if (links.Count == 0)
        {
            return;
        }
        RecordList3 entries = new RecordList3();
        for (int i = 0; i < links.Count; i++)
        {
            DrawingEntry entry = new DrawingEntry(links[i]);
            // Links are ordered by their first row, then first column.
            entries.InsertSortedBy(entry.FirstRow, entry.FirstColumn, entry);
        }
        if (entries.Count > 0)
        {
            emittedBlocks.Add(entries);
        }
    }

    private void AddMergedAreaBlocks()
    {
        Aspose.Cells.CellArea area;
        int startStyle, endStyle, styleIndex, k;
        Aspose.Cells.Style last, merged;
        RecordList3 entries;
        Aspose.Cells.CellArea[] areas = cells.GetMergedAreas();
        entries = new RecordList3();
        Aspose.Cells.WorksheetCollection sheets = book.bomk.Worksheets;
        for (k = 0; k < areas.Length; k++)
        {
            area = areas[k];
            styleIndex = 15;
            // A cbni result of -1 falls back to style index 15 for both corners.
            startStyle = cells.cbni(area.StartRow, area.StartColumn);
            if (startStyle == -1)
            {
                startStyle = 15;
            }
            endStyle = startStyle;
            // For a single-cell area the end style stays equal to the start style, so no merging
            // is needed.
            if (area.StartRow != area.EndRow || area.StartColumn != area.EndColumn)
            {
                endStyle = cells.cbni(area.EndRow, area.EndColumn);
                if (endStyle == -1)
                {
                    endStyle = 15;
                }
            }
            Aspose.Cells.Style first;
            if (startStyle == endStyle)
            {
                styleIndex = endStyle;
            }
            else
            {
                first = sheets.cjfc(startStyle);
                last = sheets.cjfc(endStyle);
                // When the corner styles differ and both have borders, a copy of the first
                // corner's style takes its right and bottom borders from the last corner and is
                // registered to get a new index; otherwise the corner that has borders wins, and
                // the start style is used when neither has any.
                if (first.HasBorders)
                {
                    if (last.HasBorders)
                    {
                        merged = new Aspose.Cells.Style(sheets);
                        merged.chyq(first, (Aspose.Cells.CopyOptions)null);
                        merged.Borders[Aspose.Cells.BorderType.RightBorder].cbid(last.Borders[Aspose.Cells.BorderType.RightBorder]);
                        merged.Borders[Aspose.Cells.BorderType.BottomBorder].cbid(last.Borders[Aspose.Cells.BorderType.BottomBorder]);
                        styleIndex = sheets.cjef(merged);
                    }
                    else
                    {
                        styleIndex = startStyle;
                    }
                }
                else if (last.HasBorders)
                {
                    styleIndex = endStyle;
                }
                else
                {
                    styleIndex = startStyle;
                }
            }
            // The chosen style index travels with the area bounds in tag.
            DrawingEntry entry = new DrawingEntry(new CellRangeBounds(area) { tag = styleIndex });
            entries.InsertByStart(entry);
        }
        if (entries.Count > 0)
        {
            emittedBlocks.Add(entries);
        }
    }

    private void AddShapeBlocks()
    {
        if (!sheet.cjav())
        {
            return;
        }
        RecordList3 entries = new RecordList3();
        foreach (Aspose.Cells.Drawing.Shape shape in sheet.ciys)
        {
            ChartPlacement2 placement = new ChartPlacement2(shape);
            DrawingEntry entry = new DrawingEntry(placement);
            entries.InsertSortedBy(placement.llf, placement.llg, entry);
        }
        if (entries.Count != 0)
        {
            emittedBlocks.Add(entries);
            // The same list is also kept for FindDrawingAt lookups by row and column.
            drawingEntries = entries;
        }
    }

    internal void AddHeaderFooterBlocks()
    {
        string str;
        Aspose.Cells.PageSetup pageSetup = sheet.cjaf();
        str = pageSetup.GetHeader(0);
        // Positions 0, 1 and 2 fill the matching slot of the header or footer arrays.
        ParseHeader(str, 0, StringTable.xjd(-301331861));
        str = pageSetup.GetHeader(1);
        ParseHeader(str, 1, StringTable.xjd(-301331870));
        str = pageSetup.GetHeader(2);
        ParseHeader(str, 2, StringTable.xjd(-301331879));
        str = pageSetup.GetFooter(0);
        ParseFooter(str, 0, StringTable.xjd(-301331861));
        str = pageSetup.GetFooter(1);
        ParseFooter(str, 1, StringTable.xjd(-301331870));
        str = pageSetup.GetFooter(2);
        ParseFooter(str, 2, StringTable.xjd(-301331879));
        ArrayList fonts, evenFonts;

        if (headers != null || footers != null)
        {
            fonts = book.bomu;
            // The shared font list gets a first font built from sheet.cixw and marked with cfet(1)
            // before any header or footer font is registered, so it always holds the first
            // position.
            if (fonts.Count == 0)
            {
                Aspose.Cells.Font font = new Aspose.Cells.Font(sheet.cixw, (object)null, false);
                font.cetl(sheet.cixw.cjgf(), (Aspose.Cells.CopyOptions)null);
                font.cfet(1);
                fonts.Add(font);
            }
            if (headers != null)
            {
                RegisterFonts(fonts, headers);

            }
            if (footers != null)
            {
                RegisterFonts(fonts, footers);
            }
        }

        // Even-page sections are parsed only when the page setup uses different odd and even
        // headers and footers.
        hasOddEvenHeaderFooter = pageSetup.IsHFDiffOddEven;
        if (hasOddEvenHeaderFooter)
        {
            str = pageSetup.GetEvenHeader(0);
            ParseEvenHeader(str, 0, StringTable.xjd(-301331861));
            str = pageSetup.GetEvenHeader(1);
            ParseEvenHeader(str, 1, StringTable.xjd(-301331870));
            str = pageSetup.GetEvenHeader(2);
            ParseEvenHeader(str, 2, StringTable.xjd(-301331879));
            str = pageSetup.GetEvenFooter(0);
            ParseEvenFooter(str, 0, StringTable.xjd(-301331861));
            str = pageSetup.GetEvenFooter(1);
            ParseEvenFooter(str, 1, StringTable.xjd(-301331870));
            str = pageSetup.GetEvenFooter(2);
            ParseEvenFooter(str, 2, StringTable.xjd(-301331879));
            if (evenHeaders != null || evenFooters != null)
            {
                evenFonts = book.bomu;
                if (evenFonts.Count == 0)
                {
                    Aspose.Cells.Font font = new Aspose.Cells.Font(sheet.cixw, (object)null, false);
                    font.cetl(sheet.cixw.cjgf(), (Aspose.Cells.CopyOptions)null);
                    font.cfet(1);
                    evenFonts.Add(font);
                }
                if (evenHeaders != null)
                {
                    RegisterFonts(evenFonts, evenHeaders);

                }
                if (evenFooters != null)
                {
                    RegisterFonts(evenFonts, evenFooters);
                }
            }
        }
    }
    
    /// <summary>
    /// Each command font is matched with Equals against the shared list and gets its 1-based
    /// position via cfet; an unmatched font is appended and gets the new count: with two fonts
    /// listed, a new font becomes position 3.
    /// </summary>
    private void RegisterFonts(ArrayList fonts, ArrayList[] commands)
    {
        for (int i = 0; i < commands.Length; i++)
        {
            ArrayList al = commands[i];
            if (al == null)
            {
                continue;
            }
            for (int j = 0; j < al.Count; j++)
            {
                Aspose.Cells.HeaderFooterCommand hfc = (Aspose.Cells.HeaderFooterCommand)al[j];
                if (hfc.Font != null)
                {
                    bool found = false;
                    for (int k = 0; k < fonts.Count; k++)
                    {
                        if (((Aspose.Cells.Font)fonts[k]).Equals(hfc.Font))
                        {
                            hfc.Font.cfet(k + 1);
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        fonts.Add(hfc.Font);
                        hfc.Font.cfet(fonts.Count);
                    }
                }
            }
        }
    }
    
    private void ParseHeader(string text, int position, string prefix)
    {
        if (!string.IsNullOrEmpty(text))
        {
            // Only the first two characters are dropped when the text begins with the prefix.
            if (text.StartsWith(prefix))
            {
                text = text.Substring(2);
            }
            ArrayList bhfc = Aspose.Cells.HeaderFooterCommand.cfkv(sheet.cizr(), text);
            // An empty or null parse leaves the slot, and possibly the whole array, untouched.
            if (bhfc != null && bhfc.Count != 0)
            {
                if (headers == null)
                {
                    headers = new ArrayList[3];
                }
                headers[position] = bhfc;
            }
        }
    }
    
    private void ParseFooter(string text, int position, string prefix)
    {
        if (!string.IsNullOrEmpty(text))
        {
            if (text.StartsWith(prefix))
            {
                text = text.Substring(2);
            }
            ArrayList bhfc = Aspose.Cells.HeaderFooterCommand.cfkv(sheet.cizr(), text);
            if (bhfc != null && bhfc.Count != 0)
            {
                if (footers == null)
                {
                    footers = new ArrayList[3];
                }
                footers[position] = bhfc;
            }
        }
    }
    
    private void ParseEvenHeader(string text, int position, string prefix)
    {
        if (!string.IsNullOrEmpty(text))
        {
            if (text.StartsWith(prefix))
            {
                text = text.Substring(2);
            }
            ArrayList bhfc = Aspose.Cells.HeaderFooterCommand.cfkv(sheet.cizr(), text);
            if (bhfc != null && bhfc.Count != 0)
            {
                if (evenHeaders == null)
                {
                    evenHeaders = new ArrayList[3];
                }
                evenHeaders[position] = bhfc;
            }
        }
    }
    
    private void ParseEvenFooter(string text, int position, string prefix)
    {
        if (!string.IsNullOrEmpty(text))
        {
            if (text.StartsWith(prefix))
            {
                text = text.Substring(2);
            }
            ArrayList bhfc = Aspose.Cells.HeaderFooterCommand.cfkv(sheet.cizr(), text);

            if (bhfc != null && bhfc.Count != 0)
            {
                if (evenFooters == null)
                {
                    evenFooters = new ArrayList[3];
                }
                evenFooters[position] = bhfc;
            }
        }
    }

    private void InsertByStartRow(System.Collections.Generic.List<CellAreaLabel> list, CellAreaLabel label)
    {
        // Scans from the end and inserts after the last element whose StartRow is less than or
        // equal, so the list stays sorted and equal starts keep insertion order: adding start 4 to
        // starts 1, 4, 7 places it after the existing 4.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            CellAreaLabel element = list[i];
            if (label.bryl.StartRow >= element.bryl.StartRow)
            {
                list.Insert(i + 1, label);
                return;
            }
        }
        list.Insert(0, label);
    }
    
    private void AddValidationBlocks()
    {
        if (sheet.ciyw.Count == 0)
        {
            return;
        }
        // The validation count is accumulated across all sheets in the shared context.
        book.bonc += sheet.ciyw.Count;
        RecordList3 entries = new RecordList3();
        columnRanges = new System.Collections.Generic.List<CellAreaLabel>();

        for (int i = 0; i < sheet.ciyw.Count; i++)
        {
            CellAreaList areas = sheet.ciyw[i].cils;
            if (areas != null)
            {
                for (int j = 0; j < areas.GetCount(); j++)
                {
                    Aspose.Cells.CellArea area = areas[j];
                    string loc = StringTable.xjd(-301377566) + sheetIndex.ToString() + StringTable.xjd(-301353922) + i.ToString();

                    // Areas that pass cblm(65535) go to columnRanges for column lookups; all
                    // others become entries ordered by start.
                    if (area.cblm(65535))
                    {
                        CellAreaLabel label = new CellAreaLabel();
                        label.bryl = area;
                        label.brym = loc;
                        InsertByStartRow(columnRanges, label);
                    }
                    else
                    {
                        DrawingEntry entry = new DrawingEntry(area, DrawingKey.Validation, loc);
                        entries.InsertByStart(entry);
                    }
                }
            }
        }
        if (entries.Count > 0)
        {
            emittedBlocks.Add(entries);
        }
    }
    
    private void AddConditionalBlocks()
    {
        if (!sheet.cjbi())
        {
            return;
        }
        int i, j;
        RecordList3 entries = new RecordList3();
        conditionalRanges = new System.Collections.Generic.List<CellAreaLabel>();
        CellAreaList areas;
        CellAreaLabel label;
        Aspose.Cells.ConditionalFormattingCollection formattings = sheet.cizf;
        for (i = 0; i < formattings.Count; i++)
        {
            Aspose.Cells.FormatConditionCollection conditions = formattings[i];
            // Only condition collections for which cfii returns true contribute areas.
            if (conditions.cfii())
            {
                areas = conditions.cfhz;
                if (areas != null)
                {
                    for (j = 0; j < areas.GetCount(); j++)
                    {
                        Aspose.Cells.CellArea area = areas[j];
                        // The name is built from the sheet index and the collection index, so
                        // every area of one collection shares a name.
                        string loc = StringTable.xjd(-301353922) + sheetIndex.ToString() + StringTable.xjd(-301353922) + i.ToString();

                        if (area.cblm(65535))
                        {
                            label = new CellAreaLabel();
                            label.bryl = area;
                            label.brym = loc;
                            InsertByStartRow(conditionalRanges, label);
                        }
                        else
                        {
                            DrawingEntry entry = new DrawingEntry(area, DrawingKey.ConditionalFormatting, loc);
                            entries.InsertByStart(entry);
                        }
                    }
                }
            }
        }
        if (entries.Count > 0)
        {
            emittedBlocks.Add(entries);
        }
    }
    
    /// <summary>
    /// Drops labels that end before row and, for the first label still live, returns its StartRow
    /// if row is at or before it, else row itself; labels 2 to 4 and 6 to 9 with row 5 remove the
    /// first and return 6, and -1 means the list is null or exhausted.
    /// </summary>
    private int NextRangeRow(int row, System.Collections.Generic.List<CellAreaLabel> list)
    {
        if (list == null)
        {
            return -1;
        }
        for (int i = 0; i < list.Count; i++)
        {
            CellAreaLabel label = list[i];
            if (row > label.bryl.EndRow)
            {
                list.RemoveAt(i);
                i--;
            }
            else
            {
                if (row <= label.bryl.StartRow)
                {
                    return label.bryl.StartRow;
                }
                return row;
            }
        }
        return -1;
    }
    
    /// <summary>
    /// Pruning is permanent, so rows must be asked in non-decreasing order; the scan stops at the
    /// first label starting after row, because the list is sorted by StartRow.
    /// </summary>
    private string FindRangeName(int row, int column, System.Collections.Generic.List<CellAreaLabel> list)
    {
        if (list == null)
        {
            return null;
        }
        for (int j = 0; j < list.Count; j++)
        {
            CellAreaLabel label = list[j];
            if (row > label.bryl.EndRow)
            {
                list.RemoveAt(j);
                j--;
            }
            else
            {
                if (row < label.bryl.StartRow)
                {
                    break;
                }
                if (column >= label.bryl.StartColumn && column <= label.bryl.EndColumn)
                {
                    return label.brym;
                }
            }
        }
        return null;
    }
    
    /// <summary>
    /// Matches on column only, ignoring rows, and returns the first label whose column span holds
    /// the column.
    /// </summary>
    internal string FindConditionalNameAt(int column)
    {
        if (conditionalRanges == null)
        {
            return null;
        }
        for (int i = 0; i < conditionalRanges.Count; i++)
        {
            CellAreaLabel label = conditionalRanges[i];
            if (label.bryl.StartColumn <= column && column <= label.bryl.EndColumn)
            {
                return label.brym;
            }
        }
        return null;
    }
    
    /// <summary>
    /// Like the conditional lookup, this checks columns only and the first matching validation
    /// range wins.
    /// </summary>
    internal string FindColumnRangeName(int column)
    {
        if (columnRanges == null)
        {
            return null;
        }
        for (int i = 0; i < columnRanges.Count; i++)
        {
            CellAreaLabel label = columnRanges[i];
            if (label.bryl.StartColumn <= column && column <= label.bryl.EndColumn)
            {
                return label.brym;
            }
        }
        return null;
    }
}
