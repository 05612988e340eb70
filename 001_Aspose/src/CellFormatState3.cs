/*
 * Tracks a position in a worksheet's cells, meaning the row, the column and the item in the row
 * node, and resolves the style index that applies there. Each Position* method clears the style
 * state, sets the row and column fields, and then calls ApplyStyleIndex. The style falls back from
 * the cell's own index to the row style, then the column style, then 15. ItemIndex makes the
 * cell-record lookup lazy, so GetCellRecord reads the row node only when it is first asked. Style
 * points at the shared table entry until EnsureStyleOwned replaces it with a private copy.
 */
using System.Collections;
using Aspose.Cells;

#nullable disable

internal sealed class CellFormatState3
{
    [FieldFlag]
    internal readonly StyleTable StyleTable;

    [FieldFlag]
    internal readonly Cells Cells;

    internal int RowIndex;

    internal int RowStyleIndex;

    internal TreeNode RowData;

    internal int ColumnIndex;

    internal int StyleIndex;

    /// <summary>
    /// -2 means the column has not been searched yet, so GetCellRecord searches by ColumnIndex. -1
    /// means cellRecord already holds the answer, which may be null. Zero or more means the item's
    /// position is known but its record has not been read.
    /// </summary>
    internal int ItemIndex = -2;

    private CellRecord4 cellRecord;

    /// <summary>
    /// True while Style is the StyleTable's own instance, which must not be mutated;
    /// EnsureStyleOwned clears it.
    /// </summary>
    internal bool StyleShared;

    internal Style Style;

    internal Hashtable StyleProperties;

    internal Style BaseStyle;

    internal StyleModifyFlag ModifyFlag;

    internal StyleModifyFlag BaseModifyFlag;

    public CellFormatState3(Cells cells)
    {
        this.Cells = cells;
        this.StyleTable = cells.cbnq().cjfi();
    }

    /// <summary>
    /// Copies the position and the Style reference only, not StyleShared or the flags, so pair it
    /// with CopyStyleFrom when the copy must be modified independently.
    /// </summary>
    internal void CopyPositionFrom(CellFormatState3 other)
    {
        this.RowIndex = other.RowIndex;
        this.RowStyleIndex = other.RowStyleIndex;
        this.RowData = other.RowData;
        this.ColumnIndex = other.ColumnIndex;
        this.ItemIndex = other.ItemIndex;
        this.StyleIndex = other.StyleIndex;
        this.cellRecord = other.cellRecord;
        this.Style = other.Style;
    }

    internal void CopyStyleFrom(CellFormatState3 other)
    {
        this.StyleShared = other.StyleShared;
        this.Style = other.Style;
        this.StyleProperties = other.StyleProperties;
        this.BaseStyle = other.BaseStyle;
        this.ModifyFlag = other.ModifyFlag;
        this.BaseModifyFlag = other.BaseModifyFlag;
    }

    /// <summary>
    /// With ItemIndex 3, reads item 3 of RowData and sets -1, so later calls return the cached
    /// record. With -2 and no item for the column, it caches null.
    /// </summary>
    internal CellRecord4 GetCellRecord()
    {
        if (this.ItemIndex > -1)
        {
            this.cellRecord = this.RowData.ReadValueAt(this.ItemIndex, new CellRecord4(), 7);
            this.ItemIndex = -1;
        }
        else if (this.ItemIndex < -1)
        {
            this.ItemIndex = -1;
            TreeNode row = this.RowData;
            if (row == null)
            {
                this.cellRecord = null;
                return null;
            }
            int index = row.LocateIndex(this.ColumnIndex);
            if (index < 0)
            {
                this.cellRecord = null;
                return null;
            }
            this.cellRecord = row.ReadValueAt(index, new CellRecord4(), 7);
        }
        return this.cellRecord;
    }

    /// <summary>
    /// Setting -1 makes GetCellRecord return this record without touching RowData.
    /// </summary>
    internal void SetCellRecord(CellRecord4 record)
    {
        this.ItemIndex = -1;
        this.cellRecord = record;
    }

    private void ResetStyle()
    {
        this.StyleShared = true;
        this.Style = null;
        this.StyleProperties = null;
        this.BaseStyle = null;
        this.ModifyFlag = StyleModifyFlag.None;
        this.BaseModifyFlag = StyleModifyFlag.None;
    }

    /// <summary>
    /// The style index comes from the cell's item if it has one, then the row style, then the
    /// column style, then 15.
    /// </summary>
    internal void PositionAt(int row, int column)
    {
        TreeNode rowData = this.Cells.Rows.chom.vyf(row);
        if (rowData == null)
        {
            this.PositionInSheetDefault(row, column);
            return;
        }
        int index = rowData.LocateIndex(column);
        if (index < 0)
        {
            int rowStyle = Row.chnw(rowData);
            // No item exists for this column, so the row style wins when present; a negative
            // column style is clamped later by ApplyStyleIndex.
            this.PositionInRowWithIndex(rowData, column, (rowStyle >= 0) ? rowStyle : this.Cells.cbnl(column));
            return;
        }
        int styleIndex = rowData.IndexOf(index);
        if (styleIndex < 0)
        {
            styleIndex = Row.chnw(rowData);
            if (styleIndex < 0)
            {
                styleIndex = this.Cells.cbnl(column);
                if (styleIndex < 0)
                {
                    // The final fallback when the cell, row and column give no style;
                    // ApplyStyleIndex uses the same value.
                    styleIndex = 15;
                }
            }
        }
        this.PositionWithStyle(rowData, column, index, styleIndex);
    }

    public void PositionAtCell(Cell cell)
    {
        // The row comes first because PositionColumn resolves the style through the RowStyleIndex
        // that PositionOnRow sets.
        this.PositionOnRow(cell.cbjt.chnu);
        this.PositionColumn(cell.cbju);
    }

    public void PositionInRowWithIndex(TreeNode row, int column, int styleIndex)
    {
        this.ResetStyle();
        this.RowIndex = row.GetDepth();
        this.RowStyleIndex = Row.chnw(row);
        // A row style index past the table's count is treated as no row style, so it can never
        // reach StyleIndex.
        if (this.RowStyleIndex >= this.StyleTable.yao())
        {
            this.RowStyleIndex = -1;
        }
        this.RowData = row;
        this.ColumnIndex = column;
        // -2 defers the column search until GetCellRecord needs the record.
        this.ItemIndex = -2;
        this.ApplyStyleIndex(styleIndex);
    }

    public void PositionInRow(TreeNode row, int column)
    {
        this.ResetStyle();
        this.RowIndex = row.GetDepth();
        this.RowStyleIndex = Row.chnw(row);
        if (this.RowStyleIndex >= this.StyleTable.yao())
        {
            this.RowStyleIndex = -1;
        }
        this.RowData = row;
        this.ColumnIndex = column;
        this.ItemIndex = -2;
        this.ApplyStyleIndex((this.RowStyleIndex >= 0) ? this.RowStyleIndex : this.Cells.cbnl(column));
    }

    /// <summary>
    /// Unlike PositionInRow, this locates the item immediately; a missing column caches a null
    /// record with ItemIndex -1.
    /// </summary>
    public void PositionByColumn(TreeNode row, int column)
    {
        this.ResetStyle();
        this.RowIndex = row.GetDepth();
        this.RowStyleIndex = Row.chnw(row);
        if (this.RowStyleIndex >= this.StyleTable.yao())
        {
            this.RowStyleIndex = -1;
        }
        this.RowData = row;
        this.ColumnIndex = column;
        int index = row.LocateIndex(column);
        int styleIndex;
        if (index < 0)
        {
            this.ItemIndex = -1;
            this.cellRecord = null;
            styleIndex = ((this.RowStyleIndex >= 0) ? this.RowStyleIndex : this.Cells.cbnl(column));
        }
        else
        {
            this.ItemIndex = index;
            styleIndex = row.IndexOf(this.ItemIndex);
            if (styleIndex < 0)
            {
                styleIndex = ((this.RowStyleIndex >= 0) ? this.RowStyleIndex : this.Cells.cbnl(column));
            }
        }
        this.ApplyStyleIndex(styleIndex);
    }

    /// <summary>
    /// The caller supplies the item position, and the record is read lazily on first use.
    /// </summary>
    public void PositionByItem(TreeNode row, int column, int itemIndex)
    {
        this.ResetStyle();
        this.RowIndex = row.GetDepth();
        this.RowStyleIndex = Row.chnw(row);
        if (this.RowStyleIndex >= this.StyleTable.yao())
        {
            this.RowStyleIndex = -1;
        }
        this.RowData = row;
        this.ColumnIndex = column;
        this.ItemIndex = itemIndex;
        int styleIndex = row.IndexOf(itemIndex);
        if (styleIndex < 0)
        {
            styleIndex = ((this.RowStyleIndex >= 0) ? this.RowStyleIndex : this.Cells.cbnl(column));
        }
        this.ApplyStyleIndex(styleIndex);
    }

    /// <summary>
    /// The caller supplies both the item and the style index, so no lookup is done here.
    /// </summary>
    public void PositionWithStyle(TreeNode row, int column, int itemIndex, int styleIndex)
    {
        this.ResetStyle();
        this.RowIndex = row.GetDepth();
        this.RowStyleIndex = Row.chnw(row);
        if (this.RowStyleIndex >= this.StyleTable.yao())
        {
            this.RowStyleIndex = -1;
        }
        this.RowData = row;
        this.ColumnIndex = column;
        this.ItemIndex = itemIndex;
        this.ApplyStyleIndex(styleIndex);
    }

    /// <summary>
    /// For rows without row data: there is no row style, and the null record with ItemIndex -1
    /// makes GetCellRecord return null without a search.
    /// </summary>
    public void PositionInSheet(int row, int column, int styleIndex)
    {
        this.ResetStyle();
        this.RowIndex = row;
        this.RowStyleIndex = -1;
        this.RowData = null;
        this.ColumnIndex = column;
        this.ItemIndex = -1;
        this.cellRecord = null;
        this.ApplyStyleIndex(styleIndex);
    }

    public void PositionInSheetDefault(int row, int column)
    {
        this.ResetStyle();
        this.RowIndex = row;
        this.RowStyleIndex = -1;
        this.RowData = null;
        this.ColumnIndex = column;
        this.ItemIndex = -1;
        this.cellRecord = null;
        this.ApplyStyleIndex(this.Cells.cbnl(column));
    }

    /// <summary>
    /// Leaves ColumnIndex unchanged and Style null, so a column-positioning call must follow before
    /// Style is read.
    /// </summary>
    public void PositionRow(int row)
    {
        this.ResetStyle();
        this.RowIndex = row;
        this.RowStyleIndex = -1;
        this.RowData = null;
        this.ItemIndex = -1;
    }

    /// <summary>
    /// Sets only the row; Style stays null until PositionColumn, SetCoordinates or
    /// PositionOnCellRecord runs.
    /// </summary>
    public void PositionOnRow(TreeNode row)
    {
        this.ResetStyle();
        this.RowIndex = row.GetDepth();
        this.RowStyleIndex = Row.chnw(row);
        if (this.RowStyleIndex >= this.StyleTable.yao())
        {
            this.RowStyleIndex = -1;
        }
        this.RowData = row;
    }

    /// <summary>
    /// Skips ResetStyle, so StyleProperties and BaseStyle keep their previous values while
    /// ApplyStyleIndex resets the shared flag and modify flags.
    /// </summary>
    public void SetIndexes(int column, int itemIndex, int styleIndex)
    {
        this.ColumnIndex = column;
        this.ItemIndex = itemIndex;
        this.cellRecord = null;
        this.ApplyStyleIndex(styleIndex);
    }

    public void PositionColumn(int column)
    {
        this.ResetStyle();
        this.ColumnIndex = column;
        this.ItemIndex = -2;
        this.cellRecord = null;
        // Relies on RowStyleIndex left by the preceding row positioning.
        this.ApplyStyleIndex(Cell.cbjy(this.Cells, this.RowStyleIndex, column));
    }

    public void SetCoordinates(int column, int styleIndex)
    {
        this.ResetStyle();
        this.ColumnIndex = column;
        this.ItemIndex = -1;
        this.cellRecord = null;
        this.ApplyStyleIndex(styleIndex);
    }

    /// <summary>
    /// The column comes from the record, and the record is cached so GetCellRecord does no lookup.
    /// </summary>
    public void PositionOnCellRecord(CellRecord4 record)
    {
        this.ResetStyle();
        this.ColumnIndex = record.bwab;
        this.ItemIndex = -1;
        this.cellRecord = record;
        this.ApplyStyleIndex(Cell.cbjy(this.Cells, this.RowStyleIndex, record));
    }

    /// <summary>
    /// Clamps the index into the table. For example, -1 with RowStyleIndex 4 gives 4, and 500 with
    /// a table count of 100 gives 15. It then takes the table's shared instance.
    /// </summary>
    private void ApplyStyleIndex(int styleIndex)
    {
        if (styleIndex < 0)
        {
            this.StyleIndex = ((this.RowStyleIndex >= 0) ? this.RowStyleIndex : 15);
        }
        else if (styleIndex >= this.StyleTable.yao())
        {
            this.StyleIndex = 15;
        }
        else
        {
            this.StyleIndex = styleIndex;
        }
        this.StyleShared = true;
        this.Style = this.StyleTable.yan(this.StyleIndex);
        this.ModifyFlag = StyleModifyFlag.None;
        this.BaseModifyFlag = StyleModifyFlag.None;
    }

    /// <summary>
    /// Copy-on-write: the first call replaces Style with a copy, and later calls do nothing until
    /// the next positioning marks the style shared again. Without it, edits would change the
    /// table's entry for every cell using it.
    /// </summary>
    public void EnsureStyleOwned()
    {
        if (this.StyleShared)
        {
            this.StyleShared = false;
            Style style = new Style(this.Style.chyv());
            style.chyq(this.Style, null);
            this.Style = style;
        }
    }

    /// <summary>
    /// Returns an empty string when no record exists at the position; otherwise it formats the
    /// record's value with the current Style.
    /// </summary>
    public string GetFormattedText(FormatContext context)
    {
        if (this.GetCellRecord() == null)
        {
            return string.Empty;
        }
        return Cell.cbjy(this.cellRecord.bwag(false), context, this.Style, this.Cells, false);
    }
}
