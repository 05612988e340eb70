/*
 * Sizes and decorates worksheet cells while imported content is written into them. Merged areas
 * are recorded in MergedAreas under MakeCellKey keys. GetCellWidth and IsMerged later read those
 * entries. Pending row heights are collected in CellNames, keeping the largest value per row, and
 * only reach the rows when ApplyRowHeights runs. AutoFitSheet first autofits columns, then widens
 * columns under single-row areas, then applies ColumnMinWidths. Outline and perimeter borders are
 * drawn separately for column groups and checkpointed areas.
 */
using System;
using System.Collections;
using Aspose.Cells;

internal sealed partial class CellInputWriter
{
    /// <summary>
    /// Memoizes a per-node index in node.Cache; once isLocked is set, the stored count comes back
    /// with no lookup. The most specific key (parent name, parent format, node name, node format)
    /// is tried first, then a key without the node's format. The result is -1 when neither key is
    /// found or the parent has no Format.
    /// </summary>
    private int GetCachedIndex(HtmlNode node)
    {
        ParseState state = node.Cache;
        if (state != null && state.isLocked)
            return state.count;
        int index = -1;
        if (node.Parent != null && node.Parent.Format != null)
        {
            if (node.Format != null)
            {
                // A hit on the full key is cached and returned at once, so the shorter fallback
                // key is never consulted.
                string fullKey = node.Parent.Name + StringTable.xjd(-301356944) + node.Parent.Format + StringTable.xjd(-301423968) + node.Name + StringTable.xjd(-301356944) + node.Format;
                object found = this.styleIndexes[fullKey];
                if (found != null)
                {
                    if (state == null)
                    {
                        state = new ParseState();
                        node.Cache = state;
                    }
                    state.count = (int)found;
                    state.isLocked = true;
                    return (int)found;
                }
            }
            // This fallback key uses a different StringTable entry before the node name and leaves
            // out node.Format.
            string parentKey = node.Parent.Name + StringTable.xjd(-301356944) + node.Parent.Format + StringTable.xjd(-301351161) + node.Name;
            object value = this.styleIndexes[parentKey];
            if (value != null)
                index = (int)value;
        }
        // A miss is cached too, so the node keeps -1 on later calls even if styleIndexes changes.
        if (state == null)
        {
            state = new ParseState();
            node.Cache = state;
        }
        state.count = index;
        state.isLocked = true;
        return index;
    }

    internal void InsertRows(int count)
    {
        // With no cells chosen yet, the first worksheet's Cells are used.
        if (this.cells == null)
            this.cells = this.GetWorksheets()[0].Cells;
        if (this.cells != null && this.rowIndex != -1)
        {
            // The newly added area is taken to be the last entry of cbmu and is recorded under the
            // current row, column 0, so IsMerged and GetCellWidth see it.
            this.cells.cbmu.AddAreaAndClear(this.cells, this.rowIndex, 0, 1, count, true);
            this.MergedAreas[MakeCellKey(this.rowIndex, 0)] = this.cells.cbmu[this.cells.cbmu.Count - 1];
        }
    }

    internal void AddActionButton()
    {
        // Acts only when text is pending. The button is at least the sheet's standard cell size,
        // grown to the measured text plus 4 pixels. Example: text 90×12 on a 64×20 standard gives
        // width 94 and height 20.
        if (this.HasTextContent())
        {
            if (this.ImportContext.bdmt())
                this.IncrementRow();
            if (this.GetCurrentSheet() == null)
                this.SetCurrentSheet(this.Worksheets[0]);
            int height = this.GetCurrentSheet().Cells.StandardHeightPixels;
            int width = this.GetCurrentSheet().Cells.StandardWidthPixels;
            // A position of -1 means nothing was placed yet; both are clamped to 0 so the button
            // lands in the first cell.
            if (this.rowIndex == -1)
                this.rowIndex = 0;
            if (this.columnIndex == -1)
                this.columnIndex = 0;
            Cell cell = this.GetActiveCell();
            System.Drawing.SizeF size = this.textBuffer.MeasureText(cell.GetStyle().Font);
            if (size.Width + 4f > width)
                width = (int)size.Width + 4;
            if (size.Height + 4f > height)
                height = (int)size.Height + 4;
            this.GetCurrentSheet().Shapes.AddButton(this.rowIndex, 0, this.columnIndex, 0, height, width).Text = this.textBuffer.GetText();
            // The text buffer is emptied so the same text is not reused by the next button.
            this.textBuffer.Reset();
            if (!this.ImportContext.bdlu())
                this.columnIndex++;
        }
    }

    internal void AutoFitSheet()
    {
        // Does nothing unless the load options ask for autofit of columns and rows.
        if (!this.loadOptions.AutoFitColsAndRows)
            return;
        if (this.GetCurrentSheet() != null)
        {
            if (this.loadOptions.AutoFitterOptions != null)
                this.GetCurrentSheet().AutoFitColumns(this.loadOptions.AutoFitterOptions);
            else
                this.GetCurrentSheet().AutoFitColumns();
            CellAreaCollection areas = this.GetCurrentCells().cbmu;
            int count = areas.Count;
            for (int i = 0; i < count; i++)
            {
                CellArea area = areas[i];
                // Only single-row areas are considered; their text is spread evenly over the
                // area's columns.
                if (area.StartRow == area.EndRow)
                {
                    Cell cell = this.GetCurrentSheet().Cells[area.StartRow, area.StartColumn];
                    // A row height is counted in units of 15. Example: a height of 60 gives 4
                    // lines; textWidth 400 then becomes 100, and over 2 columns each gets 50.
                    int lines = (int)(this.GetCurrentSheet().Cells.Rows[area.StartRow].Height / 15d);
                    int textWidth = this.FontDefaults.StyleTextWidthAlt(cell.GetStyle(), cell.StringValue);
                    int areaWidth = this.GetAreaWidth(area);
                    if (textWidth > areaWidth)
                    {
                        if (lines > 3)
                            textWidth /= lines;
                        int columnCount = area.EndColumn - area.StartColumn + 1;
                        int perColumn = textWidth / columnCount;
                        for (int column = area.StartColumn; column <= area.EndColumn; column++)
                        {
                            if (perColumn > this.GetCurrentSheet().Cells.Columns[column].ccvl())
                                this.GetCurrentSheet().Cells.Columns[column].ccvm(perColumn);
                        }
                    }
                }
            }
            // Minimum widths are applied after autofit so they are not shrunk, then cleared so
            // they are not applied to the next sheet.
            if (this.ColumnMinWidths.Count > 0)
            {
                IDictionaryEnumerator enumerator = this.ColumnMinWidths.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    int columnKey = (int)enumerator.Key;
                    int minWidth = (int)enumerator.Value;
                    if (minWidth > this.GetCurrentSheet().Cells.Columns[columnKey].ccvl())
                        this.cells.SetColumnWidthPixel(columnKey, minWidth);
                }
                this.ColumnMinWidths.Clear();
            }
        }
    }

    private int GetAreaWidth(CellArea area)
    {
        int width = 0;
        // Sums the value ccvl reports for every column from StartColumn through EndColumn
        // inclusive.
        for (int i = area.StartColumn; i <= area.EndColumn; i++)
        {
            width += this.GetCurrentSheet().Cells.Columns[i].ccvl();
        }
        return width;
    }

    private int CountWrappedLines(Cell cell)
    {
        int lines = 0;
        int i;
        int limit;
        int width;
        // Each '\r'-separated part counts as at least one line, so the result is never below the
        // part count and never zero. Example: a 3000-wide part at the 1280 limit adds 2 + 1 = 3
        // lines.
        string[] text = cell.StringValue.Split(new char[] { '\r' });
        int partCount = text.Length;
        limit = 1280;
        for (i = 0; i < partCount; i++)
        {
            width = this.FontDefaults.StyleTextWidthAlt(cell.GetStyle(), text[i]);
            if (width <= limit)
            {
                lines++;
                continue;
            }
            lines += width / limit + (width % limit > 0 ? 1 : 0);
        }
        return lines;
    }

    private bool IsMerged(Cell cell)
        => this.MergedAreas.Count > 0 && this.MergedAreas.ContainsKey(MakeCellKey(cell.Row, cell.Column));

    private void WrapAndFitCell(Cell cell)
    {
        // Wrapped cells under autofit skip straight to SetRowHeightForCell. With autofit off, this
        // block returns without changes.
        if (!this.loadOptions.AutoFitColsAndRows || !cell.GetStyle().IsTextWrapped)
        {
            if (this.loadOptions.AutoFitColsAndRows && !this.ImportContext.bdmv())
            {
                // Here wrapping is forced: the cbjt height is multiplied by the wrapped line
                // count, and the cell is merged across 1 row and 20 columns. The new area is
                // recorded for later width lookups.
                if (this.ImportContext.bdix > 0 || this.ImportContext.IsTextFlushed)
                {
                    Style wrapped = cell.GetStyle();
                    wrapped.IsTextWrapped = true;
                    cell.cbjy(wrapped);
                    cell.cbjt.Height *= this.CountWrappedLines(cell);
                    cell.cbjv.Merge(cell.Row, cell.Column, 1, 20);
                    this.MergedAreas[MakeCellKey(cell.Row, cell.Column)] = cell.cbjv.cbmu[cell.cbjv.cbmu.Count - 1];
                    return;
                }
            }
            if (this.loadOptions.AutoFitColsAndRows)
            {
                bool merged = this.IsMerged(cell);
                bool wrap = false;
                if (!merged)
                {
                    int width = this.FontDefaults.StyleTextWidthAlt(cell.GetStyle(), cell.StringValue);
                    // Text wider than 256 is capped at 256 before widening the column, unless
                    // wrapping was explicitly turned off in the style. In that case the full width
                    // is used and wrap stays false.
                    if (width > 256)
                    {
                        if (cell.GetStyle().IsModified(StyleModifyFlag.WrapText) && !cell.GetStyle().IsTextWrapped)
                            wrap = false;
                        else
                        {
                            width = 256;
                            wrap = this.ImportContext.bdmv() && this.ImportContext.bdlw();
                        }
                    }
                    if (width > this.GetCurrentSheet().Cells.Columns[cell.Column].ccvl())
                        this.GetCurrentSheet().Cells.Columns[cell.Column].ccvm(width);
                }
                // Merged or wrapped cells get a computed row height and wrapping turned on; other
                // cells only get a wider column.
                if (merged || wrap)
                {
                    this.SetRowHeightForCell(cell);
                    Style style = cell.GetStyle();
                    style.IsTextWrapped = true;
                    cell.cbjy(style);
                }
            }
            return;
        }
        this.SetRowHeightForCell(cell);
    }

    private void SetRowHeightForCell(Cell cell)
    {
        int textWidth = this.FontDefaults.StyleTextWidthAlt(cell.GetStyle(), cell.StringValue);
        // Short single-line text only scales the height for fonts above size 10. Example: height
        // 15 at size 14 gives (int)(15 × 1.4) = 21. The largest value seen per row is kept in
        // CellNames.
        if (textWidth < 256 && cell.StringValue.IndexOf('\n') == -1)
        {
            int fontSize = cell.GetStyle().Font.Size;
            if (fontSize > 10)
            {
                double scaled = (int)(cell.cbjt.Height * (fontSize / 10d));
                if (this.CellNames.ContainsKey(cell.Row))
                {
                    if (scaled > (double)this.CellNames[cell.Row])
                        this.CellNames[cell.Row] = scaled;
                }
                else
                    this.CellNames.Add(cell.Row, scaled);
            }
            return;
        }
        double currentHeight = cell.cbjt.Height;
        int available = this.GetCellWidth(cell);
        // Line count is textWidth divided by the available width, plus one when the remainder
        // exceeds 1. Example: 300 over 128 gives 2 + 1 = 3 lines, which needs 45.
        int lines = textWidth / available + (textWidth % available > 1 ? 1 : 0);
        if (cell.StringValue.IndexOf('\n') != -1)
        {
            string[] parts = cell.StringValue.Split(new char[] { '\n' });
            int partLines = 0;
            for (int i = 0; i < parts.Length; i++)
            {
                int partWidth = this.FontDefaults.StyleTextWidthAlt(cell.GetStyle(), parts[i]);
                partLines += partWidth / available + (partWidth % available > 1 ? 1 : 0);
            }
            // With explicit line breaks, each part is measured on its own and the larger of the
            // two counts is kept.
            lines = System.Math.Max(lines, partLines);
        }
        double required = 15 * lines;
        // A height is recorded only when it exceeds the current one, and only if it is the largest
        // so far for that row.
        if (required > currentHeight)
        {
            if (this.CellNames.ContainsKey(cell.Row))
            {
                if (required > (double)this.CellNames[cell.Row])
                    this.CellNames[cell.Row] = required;
            }
            else
                this.CellNames.Add(cell.Row, required);
        }
    }

    internal void ApplyRowHeights()
    {
        // Null or empty means there is nothing pending.
        if (this.CellNames == null || this.CellNames.Count == 0)
            return;
        foreach (int rowKey in this.CellNames.Keys)
        {
            Row row = this.GetCurrentCells().Rows[rowKey];
            double height = (double)this.CellNames[rowKey];
            row.Height = height;
        }
        // Cleared so the next sheet starts with no pending heights.
        this.CellNames.Clear();
    }

    private int GetCellWidth(Cell cell)
    {
        // A merged cell's width is the sum of its area's adjusted column widths; otherwise the
        // single column's ccvl value is used.
        object found = this.MergedAreas[MakeCellKey(cell.Row, cell.Column)];
        if (found != null)
        {
            int width = 0;
            CellArea area = (CellArea)found;
            for (int i = area.StartColumn; i <= area.EndColumn; i++)
            {
                width += this.GetAdjustedColumnWidth(i);
            }
            return width;
        }
        return this.GetCurrentCells().Columns[cell.Column].ccvl();
    }

    /// <summary>
    /// Packs the row above the low 16 bits. Example: row 3, column 5 gives 196608 | 5 = 196613.
    /// Keys stay distinct while the column fits in 16 bits.
    /// </summary>
    internal static long MakeCellKey(int row, int column) =>
        ((long)row << 16) | column;

    private int GetAdjustedColumnWidth(int column)
    {
        // A stored entry in columnWidths can only raise the width, never lower it.
        if (column < this.columnWidths.Count && null != this.columnWidths[column])
            return System.Math.Max(this.GetCurrentCells().Columns[column].ccvl(), (int)this.columnWidths[column]);
        return this.GetCurrentCells().Columns[column].ccvl();
    }

    internal void DrawOutlineBorders(Hashtable borders, ColumnGroup group, int startColumn)
    {
        if (group == null || borders == null)
            return;
        // The last column comes from group.GetMaxRowHeight. Drawing is skipped when there is no
        // current cell position or the column span is reversed.
        int endColumn = group.GetMaxRowHeight(this.GetCells());
        if (startColumn <= -1 ||
            this.columnIndex < 0 || this.rowIndex < 0 || endColumn < startColumn)
            return;
        // Keys 8, 4, 1 and 2 select the bottom, top, left and right borders. Bottom and top cover
        // one row across the span; left and right cover the group's rows, with at least one row.
        if (borders[8] != null)
        {
            Border border = (Border)borders[8];
            Range bottomRange = new Range(group.GetEndRow(), startColumn, 1,
                endColumn - startColumn + 1, this.GetCells());
            bottomRange.SetOutlineBorder(BorderType.BottomBorder, border.LineStyle,
                border.cbid(this.GetWorkbook()));
        }
        if (borders[4] != null)
        {
            Border border = (Border)borders[4];
            Range topRange = new Range(group.GetStartRow(), startColumn, 1, endColumn - startColumn + 1,
                this.GetCells());
            topRange.SetOutlineBorder(BorderType.TopBorder, border.LineStyle,
                border.cbid(this.GetWorkbook()));
        }
        if (borders[1] != null)
        {
            Border border = (Border)borders[1];
            Range leftRange = new Range(group.GetStartRow(), startColumn, Math.Max(0, group.GetEndRow() - group.GetStartRow()) + 1,
                1, this.GetCells());
            leftRange.SetOutlineBorder(BorderType.LeftBorder, border.LineStyle,
                border.cbid(this.GetWorkbook()));
        }
        if (borders[2] != null)
        {
            Border border = (Border)borders[2];
            Range rightRange = new Range(group.GetStartRow(), endColumn, Math.Max(0, group.GetEndRow() - group.GetStartRow()) + 1, 1,
                this.GetCells());
            rightRange.SetOutlineBorder(BorderType.RightBorder, border.LineStyle,
                border.cbid(this.GetWorkbook()));
        }
    }

    private void ApplyCellBorders(CellCheckpoint area)
    {
        // Any negative bound, or no side with a nonzero style, leaves the cells untouched.
        if (area.FirstRow < 0 || area.FirstColumn < 0 || area.LastRow < 0 || area.LastColumn < 0)
            return;
        Style style;
        int i, j;
        bool hasTop = (int)area.TopStyle != 0;
        bool hasBottom = (int)area.BottomStyle != 0;
        bool hasLeft = (int)area.LeftStyle != 0;
        bool hasRight = (int)area.RightStyle != 0;
        if (!hasTop && !hasBottom && !hasLeft && !hasRight)
            return;
        int rowCount = area.LastRow - area.FirstRow + 1;
        int columnCount = area.LastColumn - area.FirstColumn + 1;
        if (rowCount < 1 || columnCount < 1)
            return;
        Cells target = this.cells;
        if (target == null)
            return;
        for (i = area.FirstRow; i <= area.LastRow; i++)
        {
            for (j = area.FirstColumn; j <= area.LastColumn; j++)
            {
                bool isTop = i == area.FirstRow;
                bool isBottom = i == area.LastRow;
                bool isLeft = j == area.FirstColumn;
                bool isRight = j == area.LastColumn;
                // Only perimeter cells are changed. On each one, every side is either set from the
                // area or reset to None with an empty color. A 1×1 area gets all four sides.
                if (isTop || isBottom || isLeft || isRight)
                {
                    Cell cell = target[i, j];
                    style = cell.GetStyle();
                    style.Borders[BorderType.TopBorder].LineStyle = isTop && hasTop ? (CellBorderType)area.TopStyle : CellBorderType.None;
                    style.Borders[BorderType.TopBorder].Color = isTop && hasTop ? area.TopColor : System.Drawing.Color.Empty;
                    style.Borders[BorderType.BottomBorder].LineStyle = isBottom && hasBottom ? (CellBorderType)area.BottomStyle : CellBorderType.None;
                    style.Borders[BorderType.BottomBorder].Color = isBottom && hasBottom ? area.BottomColor : System.Drawing.Color.Empty;
                    style.Borders[BorderType.LeftBorder].LineStyle = isLeft && hasLeft ? (CellBorderType)area.LeftStyle : CellBorderType.None;
                    style.Borders[BorderType.LeftBorder].Color = isLeft && hasLeft ? area.LeftColor : System.Drawing.Color.Empty;
                    style.Borders[BorderType.RightBorder].LineStyle = isRight && hasRight ? (CellBorderType)area.RightStyle : CellBorderType.None;
                    style.Borders[BorderType.RightBorder].Color = isRight && hasRight ? area.RightColor : System.Drawing.Color.Empty;
                    cell.SetStyle(style);
                }
            }
        }
    }
}
