/*
 * Writes one worksheet as an HTML table through an HtmlDocumentWriter, taking the sheet, its
 * column groups, export area, pending merged cells and comment items from a shared
 * SheetHtmlExporter. Export computes the visible column span if an export area is set, opens the
 * table (which also fixes TotalWidth), writes one column element per column group, then walks the
 * stored rows, closes the table and appends hidden comment popups. Stored rows are written one at
 * a time, while runs of rows with no stored data are filled in by ExportRowRange. That method can
 * fold consecutive empty rows into one row with a count, and splits rows that cross a list-object
 * table into column segments. ComputeVisibleSpan must run before WriteTableStart and WriteColumns,
 * because both read the visible-span fields. Writing stops early, skipping the closing tag and
 * comments, whenever Context.brzc.cisg.aocx() returns true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using Aspose.Cells.Tables;

/// <summary>
/// One instance serves one sheet for one Export call: IsFirstRow and the visible-span fields are
/// set once and never reset, so they describe a single pass.
/// </summary>
internal class HtmlSheetExporter2
{
    /// <summary>
    /// All markup produced by this class goes through this writer; its IsXHtml and IsHtml5 results
    /// switch between attribute variants in row and column output.
    /// </summary>
    [FieldFlag]
    protected HtmlDocumentWriter Writer; 
    [FieldFlag]
    protected Aspose.Cells.Worksheet Sheet;
    /// <summary>
    /// 默认行高
    /// </summary>
    protected double DefaultRowHeight;
    /// <summary>
    /// 默认列宽
    /// </summary>
    protected int DefaultColumnWidth;
    /// <summary>
    /// 全部列宽
    /// </summary>
    protected long TotalWidth;

    /// <summary>
    /// Shared export context; its bsaf() and bsae() results choose between attribute prefixes and
    /// quoting styles throughout, and bsak().vnz converts widths and heights.
    /// </summary>
    [FieldFlag]
    protected ExportContext6 Context;



    /// <summary>
    /// Lets ExportRow set afvs on the very first row context it writes, whether that row came from
    /// stored data or from a filled gap.
    /// </summary>
    protected bool IsFirstRow = true;
    protected int SheetIndex;
    /// <summary>
    /// PrintTitleEndRow and PrintTitleRowCount come from entries 0 and 2 of the print-title info;
    /// rows whose afvk lies in [End - Count, End) get a z-index style, e.g. End 5 and Count 2 mark
    /// rows 3 and 4.
    /// </summary>
    protected int PrintTitleEndRow = 0;
    protected int PrintTitleRowCount = 0;

    /// <summary>
    /// Number of consecutive blank rows folded into one output row under MergeForcely; 0 means no
    /// folding, and ExportRow copies it into afvo only when it is greater than 1.
    /// </summary>
    protected int MergeRowSpan = 1;


    /// <summary>
    /// The four visible-span fields are positions in the column-group list and those groups' spans;
    /// -1 means ComputeVisibleSpan has not found them, and WriteColumns and ComputeTableWidth fall
    /// back to the full group list in that case.
    /// </summary>
    private int visibleStartIndex = -1;
    private int visibleStartSpan = -1;
    private int visibleEndIndex = -1;
    private int visibleEndSpan = -1;

    /// <summary>
    /// Per-sheet exporter state shared with other writers: row contexts, column groups, pending
    /// merged cells, comment items and the export area all come from here.
    /// </summary>
    [FieldFlag]
    protected SheetHtmlExporter State;

    [FieldFlag]
    protected Aspose.Cells.HtmlSaveOptions Options;

    /// <summary>
    /// The sheet and the default column width in pixels are captured once here, so changes to the
    /// sheet's standard sizes after construction are not seen.
    /// </summary>
    internal HtmlSheetExporter2(ExportContext6 c, SheetHtmlExporter e, HtmlDocumentWriter g, Aspose.Cells.HtmlSaveOptions i)
        
    {
        this.Options = i;

        this.Context = c;
        this.Sheet = e.GetWorksheet();
        this.SheetIndex = this.Sheet.Index;
        this.Writer = g;
        this.State = e;
        this.DefaultRowHeight = this.Sheet.Cells.StandardHeight;
        this.DefaultColumnWidth = this.Sheet.Cells.StandardWidthPixels;
    }

    internal virtual void Export()
    {
        // Must come before WriteTableStart, because ComputeTableWidth reads visibleStartIndex to
        // pick the first column of the width sum.
        if (this.State.IsExportAreaSet())
        {
            this.ComputeVisibleSpan();
        }

        WriteTableStart();

        // A sheet with no stored rows still gets columns and rows when cjav() is true; otherwise
        // only the empty table start and end are written.
        if (this.Sheet.Cells.Rows.Count > 0 || this.Sheet.cjav())
        {
            WriteColumns();

            //行, 列 部分                
            ExportRows();
            
            // Returns without writing the closing table tag or the comments, so the output is left
            // incomplete on purpose when this check trips.
            if (this.Context.brzc.cisg.aocx())
            {
                return;
            }
        }

        //结束</table>.
        Writer.WriteLine("</table>");

        this.State.IsExportAreaSet();

        // Comments are written after the table closes, so their absolutely positioned blocks sit
        // outside the table markup.
        WriteComments();
    }

    /// <summary>
    /// 写入用户批注
    /// </summary>
    void WriteComments()
    {
        // Nothing is written, not even the wrapper div, when there are no comment items or the
        // options ask for no comments.
        if (State.CommentItems == null || State.CommentItems.Count == 0)
            return;

        Aspose.Cells.PrintCommentsType printComments = this.Options.ExportCommentsType;
        if (printComments == Aspose.Cells.PrintCommentsType.PrintNoComments)
        {
            return;
        }
        Writer.WriteLine("<div id='aspose_comment' style='display:none;position:absolute;' >");

        // For sheet-end placement a page-break marker is written, but inside an HTML comment, so
        // browsers do not act on it.
        if (printComments == Aspose.Cells.PrintCommentsType.PrintSheetEnd)
        {
            Writer.WriteLine("<!--br style='page-break-before: always'-->\r\n");
        }
        // Keys are copied and sorted with CommentKeyComparer so the output order follows that
        // comparer instead of the dictionary's enumeration order; each key must be a string for
        // the cast in the loop.
        System.Collections.ArrayList list = new System.Collections.ArrayList(State.CommentItems.Keys);
        list.Sort(new CommentKeyComparer());
        
        foreach (string loc in list)
        {
            CellComment co = (CellComment)State.CommentItems[(object)loc];
            Writer.WriteLine("<table ");

            // Only popup-style output gets the absolute positioning and id; in-place output keeps
            // the table in normal flow. co.awfh is written into the z-index value, the font-family
            // text and the id.
            if (printComments != Aspose.Cells.PrintCommentsType.PrintInPlace)
            {
                StringBuilder sb = new StringBuilder("style='position:absolute;width:auto;height:auto;z-index:");
                sb.Append(co.awfh);
                sb.Append(";padding-bottom:3px;FONT-SIZE: 9pt;font-family:");
                sb.Append(co.awfh);
                sb.Append("\\560B\\4F53;background-color:#FFFFE1;margin:0px;border-left:solid #FFE3E8 2px' id='");
                sb.Append(co.awfh);
                sb.Append("\'");
                Writer.WriteLine(sb.ToString());
            }
            // co.awfg is inserted as raw text among the cell's attributes before the style
            // attribute.
            StringBuilder sb1 = new StringBuilder("><tr style='background-color:#FFECD9'><td ");
            sb1.Append(co.awfg);
            sb1.Append(" style='color:red");

            if (printComments == Aspose.Cells.PrintCommentsType.PrintInPlace)
            {
                sb1.Append("; font-size:8pt");
            }
            sb1.Append("'>");
            Writer.Write(sb1.ToString());

            string htmlNote = null;
            // Threaded replies have their author and text HTML-encoded before being appended,
            // while a plain note is written as its stored HTML with &quot; replaced.
            if (co.awff.IsThreadedComment)
            {
                StringBuilder sb = new StringBuilder();

                foreach (Aspose.Cells.ThreadedComment ptc in co.awff.ThreadedComments)
                {
                    sb.Append(System.Net.WebUtility.HtmlEncode(ptc.Author.Name));
                    sb.Append(" ");
                    sb.Append(System.Net.WebUtility.HtmlEncode(ptc.cihs));
                    sb.Append(" ");
                    // Each reply line is author, text and date in yyyy-MM-dd form, separated by
                    // spaces and ended with a break tag.
                    sb.Append(ptc.cihq.ToString("yyyy-MM-dd"));
                    sb.Append("</br>");
                }
                htmlNote = sb.ToString();
            }
            else
            {
                htmlNote = co.awff.HtmlNote;
                // Every &quot; entity in the stored note becomes a backslash followed by a double
                // quote before it is written.
                htmlNote = htmlNote.Replace("&quot;", "\\\"");
            }

            Writer.Write(htmlNote);
            Writer.WriteLine("</td></tr>");
            Writer.WriteLine("</table></div>");
        }
        Writer.WriteLine("</div>");
    }

    /// <summary>
    /// Walks stored rows by their position in the row collection (curRowIndex) while rowID holds
    /// the sheet row number; any jump between consecutive row numbers is filled by ExportRowRange,
    /// and pending merged cells are pruned and extended after each written row.
    /// </summary>
    protected void ExportRows()
    {
        int i;
        Aspose.Cells.Cells cells = Sheet.Cells;
        int end = this.State.GetLastRow();

        int start = this.State.FirstRow;

        // Starting one below the first row makes the first stored row count as a gap only if it is
        // past start: with start 0 and first stored row 3, ExportRowRange(-1, 3, ...) writes rows
        // 0 to 2.
        int prevRow = start - 1; //上一处理行序号
        
        int curRowIndex = 0;
        int RowS = cells.Rows.Count;

        // The whole print-title array is stored in State.Offsets because WriteRowHeading later
        // reads its entry 3.
        if (this.Options.cfox())
        {
            //获得工作区域
            int[] printTitleInfo = Sheet.cizw().srg();
            if (printTitleInfo != null)
            {
                this.PrintTitleEndRow = printTitleInfo[0];
                this.PrintTitleRowCount = printTitleInfo[2];

                this.State.Offsets = printTitleInfo;
            }
        }
        // Caps the position loop at end + 1 entries; rows past end are also caught by the break on
        // rowID further down.
        if (RowS > ((end + 1)))
        {
            RowS = end + 1;
        }
        for (curRowIndex = 0; curRowIndex < RowS; curRowIndex++)
        {

            // Checked once per row, so a large sheet can stop between rows.
            if (this.Context.brzc.cisg.aocx())
            {
                return;
            }

            Aspose.Cells.Row row = cells.Rows.GetRowByIndex(curRowIndex);
            int rowID = row.Index;
            if (rowID < start)
            {
                continue;
            }

            if (rowID > end)
            {
                break;
            }

            //跳过隐藏的行
            if (row.IsHidden && this.Options.HiddenRowDisplayType == Aspose.Cells.HtmlHiddenRowDisplayType.Remove)
            {
                if (rowID > (prevRow + 1))
                {
                    this.ExportRowRange(prevRow, rowID, curRowIndex);
                }

                prevRow = row.Index;
                continue;
            }
            //确认是否能处理可见范围.

            if (rowID > this.State.GetLastRow())
            {
                break;
            }

            // Fills the rows between the previous written row and this one before this row is
            // written, keeping output in row order.
            if (rowID > (prevRow + 1))
            {
                this.ExportRowRange(prevRow, rowID, curRowIndex);
            }
            // Under MergeForcely a blank row absorbs the following empty rows: if CountEmptyRows
            // at position 4 returns 3, positions 4 to 6 are folded, curRowIndex becomes 6 and
            // rowID takes the row number at position 6.
            if (this.State.EmptyCellMerge == Aspose.Cells.MergeEmptyTdType.MergeForcely)
            {
                if (row.IsBlank)
                {
                    this.MergeRowSpan = this.State.CountEmptyRows(curRowIndex, RowS);
                    if (MergeRowSpan > 1)
                    {
                        curRowIndex += MergeRowSpan - 1;
                        rowID = this.Sheet.Cells.Rows.GetRowByIndex(curRowIndex).Index;
                    }
                }
                else
                {
                    this.MergeRowSpan = 0;
                }
            }
            else
            {
                this.MergeRowSpan = 0;
            }


            // The context is built for the first row of a fold, even when rowID was moved to the
            // last folded row; afwb() must run before ExportRow writes it.
            CellWriterBase ari = State.CreateRowContext(row, row.Index, curRowIndex);
            ari.afwb();

            this.ExportRow(ari);


            // Iterates backwards so RemoveAt does not shift entries not yet visited.
            for (i = this.State.PendingItems.Count - 1; i >= 0; i--)
            {
                HtmlCell ra = this.State.PendingItems[i];
                bool blnRemove = false;

                bool rowIsPivot = false;
                // If any cell of this row has a merged area, the row acts as a pivot: a pending
                // item is dropped when it lies above that merge's StartRow (plain cell) or its own
                // merge ends above it.
                for (int z = 0; z < ari.afvm.Count; z++)
                {
                    HtmlCell ee = ari.afvm[z];
                    if (ee.MergedArea != null)
                    {
                        rowIsPivot = true;

                        if (ra.MergedArea == null && (ra.RowIndex < ee.MergedArea.atzu.StartRow))
                        {
                            blnRemove = true;
                            break;
                        }

                        if (ra.MergedArea != null && (ra.MergedArea.atzu.EndRow < ee.MergedArea.atzu.StartRow))
                        {
                            blnRemove = true;
                            break;
                        }
                    }
                }

                // With no merged cells in the row, the comparison uses afvk: e.g. a pending merge
                // whose EndRow is 4 is dropped once afvk reaches 5.
                if (!rowIsPivot)
                {
                    if (ra.MergedArea == null && (ra.RowIndex < ari.afvk))
                    {
                        blnRemove = true;
                    }

                    else if (ra.MergedArea != null && (ra.MergedArea.atzu.EndRow < ari.afvk))
                    {
                        blnRemove = true;
                    }
                }

                if (blnRemove)
                {
                    this.State.PendingItems.RemoveAt(i);
                }
            }

            // Cells that merge or span columns are kept so following rows can account for the
            // space they cover.
            for (int k = 0; k < ari.afvm.Count; k++)
            {
                HtmlCell nextStat = ari.afvm[k];
                if (nextStat.MergedArea != null || nextStat.ColumnSpan > 1)
                {
                    this.State.PendingItems.Add(nextStat);
                }
            }
            ari.Dispose();
            // Taking rowID after a fold makes the next gap start after the last folded row, not
            // after the first.
            prevRow = rowID;
        }

        // Rows after the last stored row are written as a trailing gap; the exclusive end
        // GetLastRow() + 1 includes the last row, e.g. last stored row 7 and last row 10 write
        // rows 8 to 10.
        if (prevRow < this.State.GetLastRow())
        {
            this.ExportRowRange(prevRow, this.State.GetLastRow() + 1, RowS);
        }

        if (this.Options.ExportBogusRowData)
        {
            this.WriteBogusRowData();
        }
    }
    /// <summary>
    /// 输出被跳过的行
    /// </summary>
    /// <param name="preRowIndex">上一输出的行</param>
    protected void ExportRowRange(int preRowIndex, int rowID, int oneid)
    {
        // Writes every row strictly between preRowIndex and rowID from empty contexts; oneid is
        // passed to each context as its position. With gridlines off, consecutive foldable rows
        // are merged into the first by raising its afvo: rows 3, 4 and 5 between 2 and 6 become
        // one context for row 3 with afvo raised twice.
        CellWriterBase lastStat = null;
        Aspose.Cells.Tables.ListObject curListObject = null;
        List<CellWriterBase> theClones = new List<CellWriterBase>();
        for (int tempRow = preRowIndex + 1; tempRow < rowID; tempRow++)
        {
            CellWriterBase currt = State.CreateRowContext(null, tempRow, oneid);
            theClones.Add(currt);
            // A row that cannot be folded flushes the pending context first: the current table is
            // tried, then any table, and only if none contains the row is it laid out across the
            // full column range and written.
            if (lastStat != null && !this.Options.ExportGridLines && this.CanMergeEmptyRows(lastStat, currt))
            {
                lastStat.afvo++;
            }
            else
            {
                if (lastStat != null)
                {
                    if (curListObject == null || !this.ExportTableRow(curListObject, lastStat))
                    {
                        curListObject = this.FindTableForRow(lastStat);
                        if (curListObject == null)
                        {
                            lastStat.afwb(lastStat.afvk, this.State.FirstColumn, this.State.GetLastColumn(), true);
                            this.ExportRow(lastStat);
                        }
                    }
                }

                lastStat = currt;
            }
        }
        // The final pending context needs the same flush, since the loop only flushes when a new
        // unfoldable row arrives.
        if (lastStat != null)
        {
            if (curListObject == null || !this.ExportTableRow(curListObject, lastStat))
            {
                curListObject = this.FindTableForRow(lastStat);
                if (curListObject == null)
                {
                    lastStat.afwb(lastStat.afvk, this.State.FirstColumn, this.State.GetLastColumn(), true);
                    this.ExportRow(lastStat);
                }
            }
        }

        // Every created context is disposed here, including folded ones that were never written,
        // and only after all output for the range is done.
        foreach (CellWriterBase item in theClones)
        {
            item.Dispose();
        }
    }

    /// <summary>
    /// Finding a table also writes the row, because ExportTableRow exports before returning true; a
    /// null result means nothing was written.
    /// </summary>
    private Aspose.Cells.Tables.ListObject FindTableForRow(CellWriterBase lastStat)
    {
        if (!this.Sheet.cjaa())
        {
            return null;
        }

        foreach (Aspose.Cells.Tables.ListObject lto in this.Sheet.ciya)
        {
            if (this.ExportTableRow(lto, lastStat))
            {
                return lto;
            }
        }
        return null;
    }

    /// <summary>
    /// Lays the row out in up to three column segments, left of the table, the table's columns and
    /// right of it, then writes it: FirstColumn 0, table columns 2 to 4 and last column 6 give 0–1,
    /// 2–4 and 5–6. Returns false without writing when the row is outside the table's rows.
    /// </summary>
    bool ExportTableRow(Aspose.Cells.Tables.ListObject lo, CellWriterBase es)
    {
        if (es.afvk >= lo.StartRow && es.afvk <= lo.EndRow)
        {
            if (lo.StartColumn - 1 >= this.State.FirstColumn)
            {
                es.afwb(es.afvk, this.State.FirstColumn, lo.StartColumn - 1, true);
            }
            es.afwb(es.afvk, lo.StartColumn, lo.EndColumn, true);
            if ((lo.EndColumn + 1) <= this.State.GetLastColumn())
            {
                es.afwb(es.afvk, (lo.EndColumn + 1), this.State.GetLastColumn(), true);
            }
            this.ExportRow(es);
            return true;
        }
        return false;
    }



    /// <summary>
    /// Two rows fold only when both contexts have no afvn and afwi() is true, and neither row lies
    /// inside a table, so table rows are always written one by one.
    /// </summary>
    bool CanMergeEmptyRows(CellWriterBase prev, CellWriterBase curr)
    {
        if (prev == null || curr == null)
        {
            return false;
        }
        if (prev.afvn == null && prev.afwi() && curr.afvn == null && curr.afwi())
        {
            if (this.Sheet.cjaa())
            {
                if (this.IsInTable(prev.afvk) || this.IsInTable(curr.afvk))
                {
                    return false;
                }
            }
            return true;
        }
        return false;
    }

    bool IsInTable(int curRow)
    {
        return GetTableAtRow(curRow) != null;
    }

    /// <summary>
    /// Linear scan that returns the first table whose row range contains the row, or null.
    /// </summary>
    Aspose.Cells.Tables.ListObject GetTableAtRow(int curRow)
    {
        for (int i = 0; i < this.Sheet.ciya.Count; i++)
        {
            Aspose.Cells.Tables.ListObject lo = this.Sheet.ciya[i];
            if (curRow >= lo.StartRow && curRow <= lo.EndRow)
            {
                return lo;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns at once when bsae() is true, so the later bsae() test in s1 only matters through
    /// bsaf().
    /// </summary>
    private void WriteBogusRowData()
    {
        if (this.Context.bsae())
        {
            return;
        }

        // The opening conditional comment and the closing one near the end use the same test, so
        // they are written as a pair or not at all.
        if (!this.Options.DisableDownlevelRevealedComments && !this.Context.bsaf())
        {
            Writer.WriteLine("<!--[if gte mso 9]>");
        }

        string s1 = (this.Context.bsae() || this.Context.bsaf()) ? string.Empty : @"/xml";
        Writer.WriteLine("<x:WorksheetOptions" + s1 + ">");

        StringBuilder sb;
        // One element per column group: the width is vnz(index) times the group's span; with index
        // 2 and span 3, Col is 6, CSpan is 3 and the width is three times one column.
        for (int i = 0; i < this.State.GetColumnGroups().Count; i++)
        {
            CellStyleKey group = (CellStyleKey)this.State.GetColumnGroups()[i];
            int index = group.apsa;
            double d0 = this.Context.bsak().vnz(index);

            sb = new StringBuilder("    <x:Width'");

            if (!this.Context.bsaf())
            {
                sb.Append(" x:Col='");
                sb.Append(EnumStringConverter.adba(index * group.version));
                sb.Append("'");
            }
            if (group.version > 1)
            {
                sb.Append(" x:CSpan='");
                sb.Append(EnumStringConverter.adba(group.version));
                sb.Append("'");
            }
            sb.Append(" x:Width='");
            sb.Append(EnumStringConverter.adaz(d0 * group.version));
            sb.Append("'");
            if (group.version > 1)
            {
                if (this.Context.bsaf())
                {
                    sb.Append(" ss:Hidden='1'");
                }
                else
                {
                    sb.Append(" x:Hidden='1'");
                }
            }
            sb.Append('\'');
            sb.Append(">");
            Writer.WriteLine(sb.ToString());
        }
        Writer.WriteLine("</tr>");

        if (!this.Options.DisableDownlevelRevealedComments && !this.Context.bsaf())
        {
            Writer.WriteLine("<![endif]-->");
        }
    }
    /// <summary>
    /// 行写入
    /// </summary>
    protected virtual void ExportRow(CellWriterBase es)
    {
        StringBuilder sb;
        if (this.IsFirstRow)
        {
            es.afvs = true;
            this.IsFirstRow = false;
        }

        // Carries a forced fold into the context so WriteRowStart and WriteRowHeading see the
        // folded row count.
        if ((this.State.EmptyCellMerge == Aspose.Cells.MergeEmptyTdType.MergeForcely) && (this.MergeRowSpan > 1))
        {
            es.afvo = this.MergeRowSpan;
        }

        if (WriteRowStart(es))
        {
            return;
        }
       
            
        if (this.Options.ExportRowColumnHeadings)
        {
            this.WriteRowHeading(es);
        }

        // An empty row without gridlines is written from column groups instead of cells: one cell
        // spanning every group under MergeForcely, otherwise one cell per group.
        if (es.afwi() && !this.Options.ExportGridLines)
        {

            if (this.State.EmptyCellMerge == Aspose.Cells.MergeEmptyTdType.MergeForcely)
            {
                sb = new StringBuilder("<td colspan='");
                sb.Append(this.State.GetColumnGroups().Count);
                sb.Append("'></td>");
                this.Writer.WriteLine(sb.ToString());
            }
            else
            {
                this.WriteEmptyCells(es);
            }

        }
        else
        {
            // The parameterless afwc() runs before the loop, and then each cell's markup is built
            // by afwc(cell).
            es.afwc();

            int cellCount = es.afvm.Count;

            for (int i = 0; i < cellCount; i++)
            {
                // Checked per cell, so a wide row can stop partway.
                if (this.Context.brzc.cisg.aocy(50))
                {
                    return;
                }

                HtmlCell cell = es.afvm[i];
                string str = es.afwc(cell);
                this.Writer.WriteLine(str);
            } 
        }
        Writer.WriteLine("</tr>");
    }

    /// <summary>
    /// 写入TD元素
    /// </summary>
    private void WriteEmptyCells(CellWriterBase es)
    {
        StringBuilder sb, sb1;

        int index;

        ArrayList arr = State.GetColumnGroups();
        for (index = 0; index < arr.Count; index++)
        {
            CellStyleKey stat = (CellStyleKey)arr[index];

            sb = new StringBuilder(50);
            sb1 = new StringBuilder(20);

            sb.Append(" <TD");
            sb1.Append(" x:Str");
            if (index == 0)
            {
                // Only the first group's cell carries the row's width value, from es.afwk(),
                // converted with vnz for the width attribute.
                double calWidth = es.afwk();
                sb.Append(" width='");
                sb.Append(EnumStringConverter.adba(this.State.Context.bsak().vnz(calWidth)));
                sb.Append("'");
                sb1.Append("=\"");
                sb1.Append(EnumStringConverter.adaz(calWidth));
                sb1.Append("\"");
            }
            if (stat.version > 1)
            {
                // The semicolon is added only when the width value was already appended, since
                // this check runs before the hidden attribute is added.
                if (sb1.Length > 8)
                {
                    sb1.Append(';');
                }
                sb.Append(" colspan='");
                sb.Append(EnumStringConverter.adba(stat.version));
                sb.Append("'");
                if (this.Context.bsaf())
                {
                    sb1.Append(" ss:Hidden='1'");
                }
                else
                {
                    sb1.Append(" x:Hidden='1'");
                }
            }

            // Style indexes 15 and -1 give no class. When a CSS prefix is set, a last group that
            // is not the first, spans more than one column and has style 15 borrows the previous
            // group's style.
            int styleIndex = stat.apsc;
            if (this.Options.CellCssPrefix != string.Empty && styleIndex == 15 && index == arr.Count - 1
                && stat.version > 1 && index > 0)
            {
                styleIndex = ((CellStyleKey)arr[index - 1]).apsc;
            }


            if (styleIndex != 15 && styleIndex != -1)
            {
                sb.Append(" class='");
                sb.Append(this.Options.CellCssPrefix);
                // Class names are prefix, 'x' and the style index: prefix "p" with style 21 gives
                // "px21".
                sb.Append('x').Append(EnumStringConverter.adba(styleIndex));
                sb.Append("'");
            }
            if (sb1.Length > 8)
            {
                sb1.Append("\'");
                sb.Append(sb1.ToString());
            }
            sb1 = null;
            sb.Append(">");
            this.Writer.WriteLine(sb.ToString());
        }
    }

    /// <summary>
    /// 行写入
    /// </summary>
    private bool WriteRowStart(CellWriterBase es)
    {
        StringBuilder sb, sb1;

        double hei = es.afwk();

        sb1 = new StringBuilder(50);
        sb = new StringBuilder(50);
        // Heights at or below 0.0000001 are treated as zero, and such rows are written with
        // display:none.
        if (hei > 0.0000001)
        {
            sb1.Append(@" <TR height='");
            if (!this.Writer.IsXHtml() && !this.Writer.IsHtml5())
            {
                sb1.Append(" x:Str");
                sb1.Append(this.Context.bsak().vnz(hei));
                sb1.Append("'");
            }

            sb.Append(
              " x:Str"
              );
            if (this.Context.bsaf())
            {
                sb.Append(" ss:AutoFitHeight='0'");
            }
            else
            {
                sb.Append(" x:AutoFitHeight='0'");
            }
            sb.Append("=\"");
            sb.Append(EnumStringConverter.adaz(hei)).Append('\"');

            // Print-title rows get a z-index style; num6 counts rows after FirstRow, and their
            // summed height from aicz is converted from pixels to points, while the height value
            // is (afvk + 1) * 10, e.g. 40 for afvk 3.
            if (this.PrintTitleRowCount > 0)
            {
                if ((es.afvk >= (this.PrintTitleEndRow - this.PrintTitleRowCount)) && (es.afvk < (this.PrintTitleEndRow)))
                {
                    sb.Append(" style='z-index: 1");
                    double num5 = 0;
                    int num6 = es.afvk - this.State.FirstRow;
                    if (num6 > 0)
                    {
                        num5 = es.afvp.GetWorksheet().Cells.Rows.chon.aicz(0, num6 - 1);
                        num5 = DrawingUtils.PixelsToPointsDouble(num5);
                    }
                    sb.Append(NumberFormatter.apee(num5)).Append(";mso-height-source: userset;height:");
                    sb.Append((es.afvk + 1) * 10);
                    es.afvv = true;
                }
            }
        }
        else
        {
            sb1.Append(" <TR style='display:none");
            if (!this.Writer.IsXHtml() && !this.Writer.IsHtml5())
            {
                sb1.Append(";mso-height-source: userset;height:0px");
            }
            sb.Append(" x:Str=\"0\"");
            if (this.Writer.IsXHtml() || this.Writer.IsHtml5())
            {
                sb.Append(" height=\"0\"");
            }
        }

        if (es.afvo > 1)
        {
            string s1 = this.Context.bsaf() ? " num-rows-spanned" : " num-rows-spanned";

            sb.Append(s1).Append(EnumStringConverter.adba(es.afvo));
        }

        Aspose.Cells.Row row = es.afvn;
        // Row class is written only for a stored row whose style index is neither -1 nor 15, using
        // the same prefix-x-index naming as cells.
        if ((row != null) && (row.choc() != -1) && (row.choc() != 15))
        {
            sb1.Append(" class='");
            sb1.Append(this.Options.CellCssPrefix);
            sb1.Append('x').Append(EnumStringConverter.adba(row.choc()));
            sb1.Append("'");

            Aspose.Cells.Style style = row.choi();

            if (style != null)
            {
                // The font-color attribute is added only when no cell in the row has a display
                // foreground color equal to the row style's.
                if (!(style.ForegroundColor.IsEmpty))
                {
                    IEnumerator enums = row.GetEnumerator();

                    bool bl = false;
                    while (enums.MoveNext())
                    {
                        Aspose.Cells.Cell lacell = (Aspose.Cells.Cell)enums.Current;
                        if (ColorHelper2.AreEqual(style.ForegroundColor, lacell.GetDisplayStyle().ForegroundColor))
                        {
                            bl = true;
                            break;
                        }
                    }

                    if (!bl)
                    {
                        sb.Append(" x:FontColorIndex=\"0\"");
                    }
                }
            }
        }

        Aspose.Cells.Style fontStyle = (row != null) ? (this.Context.brzv.yan(row.choc())) : null;
        if (fontStyle != null)
        {
            if (fontStyle.Font.IsStrikeout)
            {
                sb.Append(" x:Strikethrough=\"1\"");
            }
            else if (fontStyle.Font.Underline != Aspose.Cells.FontUnderlineType.None)
            {
                sb.Append(" x:Strikethrough=\"1\"");
            }
        }

        sb1.Append(sb.ToString());
        sb = null;
        sb1.Append('>');

        this.Writer.WriteLine(sb1.ToString());
        sb1 = null;
        return false;

    }

    /// <summary>
    /// One column heading cell: title is the column name from ColumnIndexToName (index 0 gives
    /// "A"), the width value is double-quoted under bsaf() or bsae() and single-quoted otherwise,
    /// and a zero width adds class 'xx'.
    /// </summary>
    string BuildColumnHeadingCell(int curColum, int v)
    {
        string src = Aspose.Cells.CellsHelper.ColumnIndexToName(curColum);

        StringBuilder sb = new StringBuilder("  <TD x:NUM x:Str");
        if (this.Context.bsaf() || this.Context.bsae())
        {
            sb.Append(@"=""");
            sb.Append(v);
            sb.Append("\"");
        }
        else
        {
            sb.Append("=\'");
            sb.Append(v);
            sb.Append("\'");
        }

        if (v == 0)
        {
            sb.Append(" class=\'xx\'");
        }
        sb.Append(" title='");
        sb.Append(src);
        sb.Append("'>");
        return sb.ToString();
    }

    /// <summary>
    /// Writes one heading cell per column of the group, starting at column + apry. The width is the
    /// default for apse groups, 0 for wrapText groups, or apsa / version in integer division (apsa
    /// 100 with span 3 gives 33).
    /// </summary>
    void AppendColumnHeadings(StringBuilder sb, CellStyleKey width, int column)
    {
        int start = column + width.apry;
        int end = start + width.version;

        int ww = this.DefaultColumnWidth;

        if (!width.apse)
        {
            ww = (width.wrapText) ? 0 : (width.apsa / width.version);
        }

        for (int i = start; i < end; i++)
        {
            sb.Append(this.BuildColumnHeadingCell(i, ww));
        }
    }

    /// <summary>
    /// theRow is afvk + 1, the 1-based number shown. For a folded row each covered row is listed
    /// with the pixel height of its 0-based row: afvo 3 at theRow 5 lists rows 5, 6 and 7 with the
    /// heights of rows 4, 5 and 6.
    /// </summary>
    private void WriteRowHeading(CellWriterBase es)
    {
        StringBuilder sb = new StringBuilder();
        int row;
        string rowStyle = null;
        int theRow = es.afvk + 1;
        bool isForFormat = this.Context.bsaf() || this.Context.bsae();

        // A positive Offsets[3], set from print-title info in ExportRows, gives the heading a
        // z-index style of (Offsets[3] + 1) * 10.
        if (es.afvp.Offsets != null && es.afvp.Offsets[3] > 0)
        {
            rowStyle = " style='z-index:1;" + ((es.afvp.Offsets[3] + 1) * 10).ToString();
        }

        if (es.afvo > 1)
        {
            sb.Append(" <th rowspan=\"");
            if (rowStyle != null)
            {
                sb.Append(rowStyle);
            }

            sb.Append("\">");
            
            
            if (isForFormat)
            {
                sb.Append("<x:RowIndex>");
            }
            else
            {
                sb.Append("<x:RowIndex x:Str");
            }
            int end = theRow + es.afvo;
            for (row = theRow; row < end; row++)
            {
                int j1 = this.State.GetWorksheet().Cells.GetRowHeightPixel(row - 1);

                if (isForFormat)
                {
                    sb.Append(@"<y:ExRowUidx val=""");
                    sb.Append(j1);
                    sb.Append(@"""></y:ExRowUidx>");
                }
                else
                {
                    sb.Append("<x:RowHeight>");
                    sb.Append(j1);
                    sb.Append("</x:RowHeight>");
                }
                
                if (row > theRow)
                {
                    sb.Append(";");
                }
                sb.Append("\">");
                sb.Append(row);
                sb.Append("</x:RowIndex>");
            }
            sb.Append("</x:RowIndex>");
            sb.Append("</th>");
        }
        else
        {
            if (isForFormat)
            {
                sb.Append("<th><x:RowIndex>");
            }
            else
            {
                sb.Append("<th><x:RowIndex x:NUM x:Str");
            }

            if (rowStyle != null)
            {
                sb.Append(rowStyle);
            }

            sb.Append("\">");
            sb.Append(theRow);
            sb.Append("</x:RowIndex></th>");
        }

        this.Writer.WriteLine(sb.ToString());
    }

    /// <summary>
    /// Heading cells are collected in sb while each column element is written, and the heading row
    /// is written only after every column, so column elements come first in the output.
    /// </summary>
    private void WriteColumns()
    {
        StringBuilder sb = null;
        if (this.Options.ExportRowColumnHeadings)
        {
            sb = new StringBuilder();

            // 30 is the default heading width; from 1000 rows on, the width is measured from the
            // formatted MaxRow text with the bsan() font plus 4, so longer numbers fit.
            int rowNumberWidth = 30;
            if (this.Sheet.Cells.MaxRow >= 1000)
            {
                rowNumberWidth = 4 + this.Context.bsak().vnz(this.Context.bsan(),
                    NumberFormatter.aped(this.Sheet.Cells.MaxRow));
            }
            State.ImageCounter = rowNumberWidth;

            if (this.Writer.IsHtml5())
            {
                sb.Append(" ss:Type=\"String\">");
                sb.Append(" class=\"");
                sb.Append(NumberFormatter.aped(rowNumberWidth));
                sb.Append("px\"> </th>");
                sb.Append("</TR>");
                Writer.WriteLine("<tr><th>&nbsp;</th>");
            }
            else
            {
                sb.Append(this.Context.bsae() ? @" <x:Column ss:AutoFitWidth=""0"""
                                    : " <x:Width");
                sb.Append(" ss:Width='");
                sb.Append(NumberFormatter.aped(rowNumberWidth));
                sb.Append("pt'/>");
                sb.Append("</TR>");


                Writer.WriteLine(
                    "<tr style='height:0px;'><th style='width:"
                    + NumberFormatter.aped(rowNumberWidth)
                    + "pt'>&nbsp;</th>");
            }
        }

        if (this.State.IsExportAreaSet())
        {
            if (this.visibleStartIndex > -1)
            {
                this.WriteVisibleColumns(sb);
            }
            else
            {
                ArrayList arry = this.State.GetColumnGroups();

                for (int i = 0; i < arry.Count; i++)
                {
                    CellStyleKey cm = (CellStyleKey)arry[i];

                    this.WriteColumn(cm);
                    if (sb != null)
                    {
                        this.AppendColumnHeadings(sb, cm, 0);
                    }
                }
            }
        }
        else
        {
            ArrayList arry2 = this.State.GetColumnGroups();

            for (int i = 0; i < arry2.Count; i++)
            {
                CellStyleKey cm = (CellStyleKey)arry2[i];

                this.WriteColumn(cm);
                if (sb != null)
                {
                    this.AppendColumnHeadings(sb, cm, 0);
                }
            }
        }
        if (sb != null)
        {
            sb.Append("</TR>");
            Writer.WriteLine(sb.ToString());
        }
    }
    /// <summary>
    /// 处理范围.
    /// </summary>
    protected void ComputeVisibleSpan()
    {
        ArrayList arry = this.State.GetColumnGroups();
        int startCol = 0;
        int theIndex;
        CellStyleKey cm;

        for (startCol = 0, theIndex = 0; theIndex < arry.Count; theIndex++)
        {
            cm = (CellStyleKey)arry[theIndex];

            startCol += cm.version;
            if ((startCol > this.State.GetExportArea().StartColumn) && (this.visibleStartIndex < 0))
            {
                this.visibleStartIndex = theIndex;
                this.visibleStartSpan = cm.version;
            }

            if ((startCol > this.State.GetExportArea().EndColumn) || (theIndex == arry.Count - 1))
            {
                if (this.visibleEndIndex < 0)
                {
                    this.visibleEndIndex = theIndex;
                    this.visibleEndSpan = cm.version;

                    return;
                }
            }
            // Groups seen before the end is found are cut so they do not run past the last column;
            // apry 8, span 5, last column 10 gives span 3. This changes the shared group objects
            // in State.
            if ((cm.apry + cm.version) > this.State.GetLastColumn())
            {
                cm.version = this.State.GetLastColumn() - cm.apry + 1;
            }
        }
    }

    /// <summary>
    /// Writes only groups visibleStartIndex through visibleEndIndex inclusive; start stays 0, so
    /// heading columns begin at each group's own apry.
    /// </summary>
    private void WriteVisibleColumns(StringBuilder sb)
    {
        ArrayList arry = this.State.GetColumnGroups();
        int start = 0;

        for (int i = this.visibleStartIndex; i <= this.visibleEndIndex; i++)
        {
            CellStyleKey width = (CellStyleKey)arry[i];

            this.WriteColumn(width);
            if (sb != null)
            {
                this.AppendColumnHeadings(sb, width, start);
            }
        }
    }

    /// <summary>
    /// Three cases: apse groups use the default width, wrapText groups are written hidden with zero
    /// width, and others use apsa. Widths are a ratio of TotalWidth when scalable, the raw pixel
    /// value under PresentationPreference, and otherwise converted with vnz.
    /// </summary>
    private void WriteColumn(CellStyleKey width)
    {
        StringBuilder sb = new StringBuilder(100);

        if (width.apse)
        {
            sb.Append(@" <x:Width");
            if (!this.Context.brzr.WidthScalable && !this.Context.bsaf())
            {
                sb.Append(" x:Str");
                sb.Append(EnumStringConverter.adba(this.DefaultColumnWidth));
                sb.Append("'");
            }
            if (width.version > 1)
            {
                sb.Append(" x:Span");
                sb.Append(EnumStringConverter.adba(width.version));
                sb.Append("'");
            }
            if (this.Context.brzr.WidthScalable)
            {
                sb.Append(" x:Width").Append(CssValueFormatter.FormatRatio(this.DefaultColumnWidth, this.TotalWidth)).Append("\'");
            }
            else if (this.Options.PresentationPreference)
            {
                sb.Append(" x:Width").Append(EnumStringConverter.adba(this.DefaultColumnWidth)).Append("'/>");
            }
            else
            {
                sb.Append(" x:Width").Append(EnumStringConverter.adaz(this.Context.bsak().vnz(this.DefaultColumnWidth))).Append("'/>");
            }
        }
        else if (width.wrapText)
        {
            int style = width.apsc;
            sb.Append(@" <x:Width");
            if (style != 15)
            {
                sb.Append(" class='");
                sb.Append(this.Options.CellCssPrefix);
                sb.Append('x').Append(EnumStringConverter.adba(style));
                sb.Append("'");
            }
            if (!this.Context.bsaf())
            {
                sb.Append(" x:Hidden='1'");
                sb.Append(" width='0'");
            }
            if (width.version > 1)
            {
                sb.Append(" x:Span");
                sb.Append(EnumStringConverter.adba(width.version));
                sb.Append("'");
            }
            if (!this.Context.bsaf())
            {
                sb.Append(" x:Pixels='0'/>");
            }
            else
            {
                sb.Append(" ss:Pixels='0'/>");
            }
            // A true entry in OverflowColumns for the group's first column adds an outline level
            // to a hidden column.
            if (this.State.OverflowColumns.ContainsKey(width.apry) && ((bool)this.State.OverflowColumns[width.apry]))
            {
                sb.Append("<x:OutlineLevel>1</x:OutlineLevel>");
            }
            sb.Append("'");
        }
        else
        {
            int styleIndex = width.apsc;
            sb.Append(" <x:Width");

            if (styleIndex != 15)
            {
                sb.Append(" class='");
                sb.Append(this.Options.CellCssPrefix);
                sb.Append('x').Append(EnumStringConverter.adba(styleIndex));
                sb.Append("'");
            }
            if (!this.Context.brzr.WidthScalable && !this.Context.bsaf())
            {
                sb.Append(" x:Str");
                sb.Append(EnumStringConverter.adba(width.apsa));
                sb.Append("'");
            }
            if (width.version > 1)
            {
                sb.Append(" x:Span");
                sb.Append(EnumStringConverter.adba(width.version));
                sb.Append("'");
            }
            sb.Append(" x:AutoFitWidth='0'");

            if (!this.Context.bsaf())
            {
                sb.Append(" x:Icon='0'");
            }
            if (styleIndex != 15)
            {
                sb.Append(" x:CellStyle='0'");
            }
            if (this.Context.brzr.WidthScalable)
            {
                sb.Append(" x:Width").Append(CssValueFormatter.FormatRatio(width.apsa, this.TotalWidth)).Append("\'");
            }
            else if (this.Options.PresentationPreference)
            {
                sb.Append(" x:Width").Append(EnumStringConverter.adba(width.apsa)).Append("'/>");
            }
            else
            {
                sb.Append(" x:Width").Append(EnumStringConverter.adaz(this.Context.bsak().vnz(width.apsa))).Append("'/>");
            }

        }
        sb.Append(Writer.IsHtml5() ? "" : "");
        this.Writer.WriteLine(sb.ToString());
    }

    /// <summary>
    /// ComputeTableWidth runs first because TotalWidth feeds both the width attribute and the
    /// colgroup value, which is three quarters of it in long arithmetic (800 gives 600).
    /// </summary>
    private void WriteTableStart()
    {
        ComputeTableWidth();

        long width = this.TotalWidth * 3L / 4L;
        StringBuilder sb = new StringBuilder("<table x:str style=' border-spacing:0px; border-bottom-width:0px;border-right-width:0px;table-layout:fixed'");

        if (!String.IsNullOrEmpty(this.Context.brzr.TableCssId))
        {
            sb.Append(" id='");
            sb.Append(this.Context.brzr.TableCssId);
            sb.Append("'");
        }
        // The class comes from the ccvm() of Columns.ccvt only when cfow(Sheet) is true; a null
        // column gives -1 and, like 15, no class.
        if (this.Context.brzr.cfow(this.Sheet))
        {
            Aspose.Cells.Column lc = this.Sheet.Cells.Columns.ccvt;
            int style = (lc == null) ? -1 : lc.ccvm();
            if (style != 15 && style != -1)
            {
                sb.Append(" class='").Append(EnumStringConverter.adba(style)).Append('\'');
            }
        }
        if (!this.Writer.IsHtml5())
        {
            sb.Append(" width='");
            sb.Append(NumberFormatter.aped(this.TotalWidth));
            sb.Append("'");
        }

        sb.Append(" border='0' cellspacing='0' cellpadding='0'");
        if (this.Context.brzr.IsBorderCollapsed)
        {
            sb.Append(" style='border-collapse:collapse;");
        }

        sb.Append("'><html:colgroup><html:col style=\'mso-width-source:userset;mso-width-alt:");
        if (this.Context.brzr.WidthScalable)
        {
            sb.Append("0\'/></html:colgroup><html:tbody>");
        }
        else
        {
            sb.Append(NumberFormatter.aped(width));
            sb.Append("\'/></html:colgroup><html:tbody>");
        }
        this.Writer.WriteLine(sb.ToString());
    }

    /// <summary>
    /// sc is the first column summed: the visible start group's apry, else the export area's
    /// StartColumn, else 0. Without an export area, lc grows to the furthest EndColumn in cbmu,
    /// e.g. last column 5 and an area ending at 8 give 8.
    /// </summary>
    protected void ComputeTableWidth()
    {
        int sc = 0;
        int lc = this.State.GetLastColumn();

        if (this.State.IsExportAreaSet())
        {
            if (this.visibleStartIndex > -1)
            {
                sc = ((CellStyleKey)this.State.GetColumnGroups()[this.visibleStartIndex]).apry;
            }
            else
            {
                sc = this.State.GetExportArea().StartColumn;
            }
        }
        else
        {
            foreach (Aspose.Cells.CellArea ca in this.State.GetWorksheet().Cells.cbmu)
            {
                if (ca.EndColumn > lc)
                {
                    lc = ca.EndColumn;
                }
            }
        }
        // The last column used for the width sum is also stored in State.LinkedRow.
        this.State.LinkedRow = lc;
        this.TotalWidth = this.State.GetWorksheet().Cells.cbmh.qjc(sc, lc);
    }
}

/// <summary>
/// A two-byte record: the given byte goes in the first slot, the second stays 0 from array
/// initialization, and the size of 2 matches Data's length.
/// </summary>
internal sealed class ByteValueRecord : TaggedBlock
{
    internal ByteValueRecord(byte ff) 
    {
        SetTag((short)4197);//数据类型，单个字节类型
        SetSize((short)2);//数据长度
        this.Data = new byte[2];
        this.Data[0] = ff;
    }
}
