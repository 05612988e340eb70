/// <summary>
/// Presents a rectangular block of worksheet cells as a formula cursor. The block is given by
/// absolute, inclusive row and column bounds, while the row and column arguments and results are
/// relative to its top-left corner. Single-cell reads go straight to the row store through a shared
/// probe record. Sequential access pairs a row source with a cell cursor for each row: Reset
/// positions on the first row with cells, MoveNext and HasElement walk used cells in row-major
/// order, and CurrentRow, CurrentColumn and LinearIndex report the cell last loaded. Flag 0x200
/// marks the used-bounds fields as valid; ComputeBounds fills them lazily, and once they are set,
/// reads and iteration stay inside them.
/// </summary>
internal sealed class SheetRange : CellRangeBase
{
    private readonly int startRow;

    private readonly int endRow;

    private readonly int startColumn;

    private readonly int endColumn;

    private readonly RowCollection3 rows;

    /// <summary>
    /// Passed to the store by GetValueAt, GetElement and TryLoadCell; the first two overwrite its
    /// column before each lookup, so it carries no state between calls.
    /// </summary>
    private readonly CellRecord4 probe = new CellRecord4();

    private EmptyRowSource rowSource;

    /// <summary>
    /// Used bounds are relative to startRow and startColumn once ComputeBounds finishes, and are
    /// read only while flag 0x200 is set; -1 means not found, and all four stay -1 when the block
    /// has no used cell.
    /// </summary>
    private int usedStartRow = -1;

    private int usedEndRow = -1;

    private int usedStartColumn = -1;

    private int usedEndColumn = -1;

    /// <summary>
    /// Position yields successive slot indexes of currentRowNode and a negative value at the end;
    /// AdvanceToNextCell and NextUsedCell stop on that negative value.
    /// </summary>
    private IPositionCursor cellCursor;

    /// <summary>
    /// GetDepth on this node is used as the absolute row of the current cell, so CurrentRow
    /// subtracts startRow from it.
    /// </summary>
    private TreeNode currentRowNode;

    public SheetRange(EvalContext3 context, Aspose.Cells.Cells cells, int firstRow, int firstColumn, int lastRow, int lastColumn)
        : base(context, cells.cbmq)
    {
        rows = cells.Rows.chom;
        startRow = firstRow;
        startColumn = firstColumn;
        endRow = lastRow;
        endColumn = lastColumn;
    }

    /// <summary>
    /// Every copy gets flag 0x100 and shares the source's row store. Used bounds are carried over
    /// only when the caller's flags include 0x200; otherwise they keep their -1 initial values.
    /// </summary>
    public SheetRange(SheetRange source, int flags, int firstRow, int firstColumn, int lastRow, int lastColumn)
        : base((CellRangeBase)source, flags | 0x100)
    {
        rows = source.rows;
        startRow = firstRow;
        startColumn = firstColumn;
        endRow = lastRow;
        endColumn = lastColumn;
        if ((flags & 0x200) != 0)
        {
            usedStartRow = source.usedStartRow;
            usedStartColumn = source.usedStartColumn;
            usedEndRow = source.usedEndRow;
            usedEndColumn = source.usedEndColumn;
        }
    }

    /// <summary>
    /// Returns a copy over the same bounds with the current flags plus 0x100; when 0x200 is already
    /// set, the known used bounds come along.
    /// </summary>
    public override Cursor2 Transpose()
    {
        return new SheetRange(this, layoutFlags, startRow, startColumn, endRow, endColumn);
    }

    public override Cursor2 Diagonal(EvalContext3 context)
    {
        // Same construction as Transpose; the context argument is not used.
        return new SheetRange(this, layoutFlags, startRow, startColumn, endRow, endColumn);
    }

    public override bool IsReversed()
    {
        return (layoutFlags & 0x100) != 0;
    }

    public override void IsReversed(bool value)
    {
        SetFlag(256, value);
    }

    public override int Rows()
    {
        return endRow - startRow + 1;
    }

    public override int Columns()
    {
        return endColumn - startColumn + 1;
    }

    /// <summary>
    /// Example: rows 2..4 and columns 1..3 give 3 * 3 = 9 cells, counted whether or not they are
    /// used.
    /// </summary>
    public override int Count()
    {
        return this.Rows() * this.Columns();
    }

    public override bool IsScalar()
    {
        return false;
    }

    public override bool IsColumnVector()
    {
        return false;
    }

    public override bool IsRowVector()
    {
        return false;
    }

    public override CellRecord4 GetValueAt(int row, int column)
    {
        // With known bounds, a position outside the used block is answered as empty without a
        // store lookup; relative (0,5) with usedEndColumn 3 returns null.
        if ((layoutFlags & 0x200) != 0 && (row < usedStartRow || row > usedEndRow || column < usedStartColumn || column > usedEndColumn))
        {
            return null;
        }

        // The cast to short keeps only 16 bits of the absolute column; the row lookup then finds
        // the cell in the absolute row by that column.
        probe.bwab = (short)(startColumn + column);
        return rows.vyf(startRow + row, probe, 4);
    }

    public override FormulaValue2 GetElement(int row, int column)
    {
        if ((layoutFlags & 0x200) != 0 && (row < usedStartRow || row > usedEndRow || column < usedStartColumn || column > usedEndColumn))
        {
            return NullTypeMarker.NullRef;
        }

        probe.bwab = (short)(startColumn + column);
        CellRecord4 cell = rows.vyf(startRow + row, probe, 4);
        if (cell == null)
        {
            return NullTypeMarker.NullRef;
        }

        return CreateEvaluatorFor(cell);
    }

    /// <summary>
    /// Puts the cursor on the first row that has a cell cursor; the first cell itself is loaded by
    /// the following MoveNext. An existing row source is reused through syf instead of being opened
    /// again.
    /// </summary>
    public override void Reset()
    {
        if (rowSource != null)
        {
            rowSource.syf();
        }
        else if ((layoutFlags & 0x200) != 0)
        {
            // Negative usedEndRow with known bounds means the block is empty, so rowSource stays
            // null and the guard in MoveNext returns false.
            if (usedEndRow < 0)
            {
                return;
            }

            rowSource = rows.vyf(startRow + usedStartRow, startRow + usedEndRow, fillblank: false);
        }
        else
        {
            rowSource = rows.vyf(startRow, endRow, fillblank: false);
            if (rowSource == null)
            {
                // With no rows at all, bounds are marked known while the used fields are still -1,
                // which later reads treat as empty.
                layoutFlags |= 512;
                return;
            }
        }

        // Rows that yield no cell cursor are skipped so the cursor ends on a row with cells.
        while (rowSource.syd())
        {
            LoadCurrentRow();
            if (cellCursor != null)
            {
                return;
            }
        }

        // The rows ran out, so the block is recorded as having no cells, and FirstRow and related
        // accessors will not rescan it.
        rowSource = null;
        layoutFlags |= 512;
    }

    /// <summary>
    /// Reports whether a used cell exists at or after the relative position in row-major order and
    /// leaves the cursor on it. CurrentRow and CurrentColumn then give the cell actually found,
    /// which may be later than the one asked for.
    /// </summary>
    public override bool HasElement(int row, int column)
    {
        if ((layoutFlags & 0x200) != 0)
        {
            if (row > usedEndRow)
            {
                return false;
            }

            // A position above the used block jumps to its first used cell, and a column past
            // usedEndColumn moves to the start of the next row, failing if that row is past the
            // block.
            if (row < usedStartRow)
            {
                row = usedStartRow;
                column = usedStartColumn;
            }
            else if (column > usedEndColumn)
            {
                row++;
                if (row > usedEndRow)
                {
                    return false;
                }

                column = usedStartColumn;
            }

            if (rowSource == null)
            {
                rowSource = rows.vyf(startRow + usedStartRow, startRow + usedEndRow, fillblank: false);
            }
        }
        else if (rowSource == null)
        {
            rowSource = rows.vyf(startRow, endRow, fillblank: false);
            if (rowSource == null)
            {
                layoutFlags |= 512;
                return false;
            }
        }

        column += startColumn;
        // Repositions the row source only when the target row differs from the loaded node, so
        // repeated probes along one row reuse the same cell cursor.
        if (currentRowNode == null || currentRowNode.GetDepth() != row + startRow)
        {
            rowSource.SkipRows(row + startRow);
            if (!rowSource.syd())
            {
                return false;
            }

            currentRowNode = rowSource.GetFormat();
            // This cursor starts at startColumn even when bounds are known, unlike LoadCurrentRow,
            // which starts at the used start column.
            cellCursor = currentRowNode.oni(startColumn, (layoutFlags & 0x200) != 0 ? (usedEndColumn + startColumn) : endColumn, fillblank: false);
        }

        if (cellCursor != null)
        {
            cellCursor.SetPosition(column);
            bool found = AdvanceToNextCell();
            // SetPosition may land before the requested column, so cells whose absolute column is
            // still smaller are skipped.
            while (found && cachedValue.bwab < column)
            {
                found = AdvanceToNextCell();
            }

            if (found)
            {
                return true;
            }
        }

        // No match remains in the target row, so the first used cell of any later row answers the
        // query.
        while (rowSource.syd())
        {
            LoadCurrentRow();
            if (cellCursor != null && AdvanceToNextCell())
            {
                return true;
            }
        }

        return false;
    }

    public override bool HasIndex(int index)
    {
        // Example: with 5 columns, index 12 maps to row 2, column 2.
        int num = Columns();
        int column = index % num;
        int row = index / num;
        return HasElement(row, column);
    }

    public override bool MoveNext()
    {
        // Known bounds with no used start row mean an empty block. In every other case this relies
        // on Reset or HasElement having set rowSource and cellCursor.
        if (usedStartRow < 0 && (layoutFlags & 0x200) != 0)
        {
            return false;
        }

        if (AdvanceToNextCell())
        {
            return true;
        }

        while (rowSource.syd())
        {
            LoadCurrentRow();
            if (cellCursor != null && AdvanceToNextCell())
            {
                return true;
            }
        }

        return false;
    }

    private void LoadCurrentRow()
    {
        currentRowNode = rowSource.GetFormat();
        if ((layoutFlags & 0x200) != 0)
        {
            // The cursor window is given in absolute columns; with known bounds it is narrowed to
            // the used columns.
            cellCursor = currentRowNode.oni(usedStartColumn + startColumn, usedEndColumn + startColumn, fillblank: false);
        }
        else
        {
            cellCursor = currentRowNode.oni(startColumn, endColumn, fillblank: false);
        }
    }

    /// <summary>
    /// Reads slot indexes until one holds a cell, caching its value; it returns false once the
    /// cursor reports a negative position. The first attempt and the loop behave the same way.
    /// </summary>
    private bool AdvanceToNextCell()
    {
        int num = cellCursor.Position();
        if (num < 0)
        {
            return false;
        }

        if (TryLoadCell(num))
        {
            return true;
        }

        do
        {
            num = cellCursor.Position();
            if (num < 0)
            {
                return false;
            }
        }
        while (!TryLoadCell(num));
        return true;
    }

    private bool TryLoadCell(int index)
    {
        // A slot for which GetColumn returns 0 is treated as holding no cell and is passed over.
        if (currentRowNode.GetColumn(index) == 0)
        {
            return false;
        }

        cachedValue = currentRowNode.ReadValueAt(index, probe, recursionLimit);
        // Clears the evaluator built for the previous cell so it is not reused for the new value.
        cachedEvaluator = null;
        return true;
    }

    public override int CurrentRow()
    {
        return currentRowNode.GetDepth() - startRow;
    }

    public override int CurrentColumn()
    {
        return cachedValue.bwab - startColumn;
    }

    public override int LinearIndex()
    {
        // Row-major index. Example: columns 3..7 give width 5, so absolute row startRow+2 and
        // column 5 give 2 * 5 + 2 = 12.
        return (currentRowNode.GetDepth() - startRow) * (endColumn - startColumn + 1) + (cachedValue.bwab - startColumn);
    }

    public override Cursor2 Row(int row)
    {
        row += startRow;
        TreeNode node = rows.vyf(row);
        if (node == null)
        {
            // A row with no node still yields a 1 x Columns() array of empty values, so callers
            // always get the full row shape.
            return new BroadcastArray((FormulaValue2)NullTypeMarker.NullRef, Layout(), Order(), 1, Columns());
        }

        WorksheetSlice slice = new WorksheetSlice(sheetContext, worksheet, node, startColumn, endColumn);
        slice.SetLayout(Layout(), Order());
        return slice;
    }

    public override Cursor2 RowRangeWith(int row, int column, int count, ValueKind6 layout, ValueKind4 order)
    {
        row += startRow;
        TreeNode node = rows.vyf(row);
        if (node == null)
        {
            return new BroadcastArray((FormulaValue2)NullTypeMarker.NullRef, layout, order, 1, count);
        }

        // Example: with startColumn 4, column 2 and count 3 give a slice over absolute columns
        // 6..8.
        column += startColumn;
        WorksheetSlice slice = new WorksheetSlice(sheetContext, worksheet, node, column, column + count - 1);
        slice.SetLayout(layout, order);
        return slice;
    }

    public override Cursor2 Column(int column)
    {
        // The iterator receives an absolute column and the block's absolute row span.
        RowIterator iterator = new RowIterator(sheetContext, worksheet, column + startColumn, startRow, endRow);
        iterator.SetLayout(Layout(), Order());
        return iterator;
    }

    public override Cursor2 ColumnRangeWith(int column, int row, int count, ValueKind6 layout, ValueKind4 order)
    {
        row += startRow;
        RowIterator iterator = new RowIterator(sheetContext, worksheet, column + startColumn, row, row + count - 1);
        iterator.SetLayout(layout, order);
        return iterator;
    }

    public override Cursor2 SubWith(int row, int column, int rowCount, int columnCount, ValueKind6 layout, ValueKind4 order)
    {
        // Dispatch is by shape: 1x1 becomes a single value through GetValueAt, which still applies
        // the used-bounds check, 1xN becomes a row slice and Nx1 a column iterator. The helpers
        // take relative coordinates, so the offsets are added only for the general case.
        if (rowCount == 1)
        {
            if (columnCount == 1)
            {
                return CreateFormulaResult(GetValueAt(row, column), layout, order);
            }

            return RowRangeWith(row, column, columnCount, layout, order);
        }

        if (columnCount == 1)
        {
            return ColumnRangeWith(column, row, rowCount, layout, order);
        }

        row += startRow;
        column += startColumn;
        // The new range is built from absolute bounds with fresh flags, so it does not inherit
        // this range's used bounds and computes its own when asked.
        SheetRange range = new SheetRange(sheetContext, worksheet.Cells, row, column, row + rowCount - 1, column + columnCount - 1);
        range.SetLayout(layout, order);
        return range;
    }

    /// <summary>
    /// True once the used bounds are known.
    /// </summary>
    public override bool HasCurrent()
    {
        return (layoutFlags & 0x200) != 0;
    }

    public override int FirstRow()
    {
        // The bounds are computed at most once, because ComputeBounds sets 0x200 before scanning.
        if ((layoutFlags & 0x200) == 0)
        {
            ComputeBounds();
        }

        return usedStartRow;
    }

    public override int LastRow()
    {
        if ((layoutFlags & 0x200) == 0)
        {
            ComputeBounds();
        }

        return usedEndRow;
    }

    public override int FirstColumn()
    {
        if ((layoutFlags & 0x200) == 0)
        {
            ComputeBounds();
        }

        return usedStartColumn;
    }

    public override int LastColumn()
    {
        if ((layoutFlags & 0x200) == 0)
        {
            ComputeBounds();
        }

        return usedEndColumn;
    }

    public override int FirstIndex()
    {
        if ((layoutFlags & 0x200) == 0)
        {
            ComputeBounds();
        }

        // Example: width 5 and first used cell at relative (1,3) give 1 * 5 + 3 = 8.
        return usedStartRow * (endColumn - startColumn + 1) + usedStartColumn;
    }

    public override int LastIndex()
    {
        if ((layoutFlags & 0x200) == 0)
        {
            ComputeBounds();
        }

        return usedEndRow * (endColumn - startColumn + 1) + usedEndColumn;
    }

    /// <summary>
    /// Returns the next slot index whose GetColumn value is nonzero, or -1 when the cursor is
    /// exhausted.
    /// </summary>
    private static int NextUsedCell(TreeNode node, IPositionCursor cursor)
    {
        int index;
        do
        {
            index = cursor.Position();
            if (index < 0)
            {
                return -1;
            }
        }
        while (node.GetColumn(index) == 0);
        return index;
    }

    /// <summary>
    /// Scans the rows in up to three phases. The first phase runs until the leftmost used column
    /// reaches startColumn, the second until the rightmost reaches endColumn, and the third only
    /// extends usedEndRow. Indexes are absolute during the scan and made relative at the end.
    /// </summary>
    private void ComputeBounds()
    {
        layoutFlags |= 512;
        int[] span = new int[2] { -1, -1 };
        EmptyRowSource source = rows.vyf(startRow, endRow, fillblank: false);
        IPositionCursor cursor = null;
        // Starting one past endColumn acts as a sentinel, so any used cell lowers it, and a value
        // still above endColumn after the loop means no used cell was found.
        usedStartColumn = endColumn + 1;
        TreeNode node;
        while (source.syd())
        {
            node = source.GetFormat();
            // Rows for which onh reports no content, or for which zkb finds nothing in the column
            // window and fills no span, are skipped.
            if (node.onh() <= 0 || !node.zkb(startColumn, endColumn, span))
            {
                continue;
            }

            if (usedStartColumn > startColumn)
            {
                cursor = node.zkc(startColumn, span[0], endColumn, span[1], c: false);
                int index = NextUsedCell(node, cursor);
                if (index < 0)
                {
                    continue;
                }

                // The first row with a used cell fixes usedStartRow, and every later one moves
                // usedEndRow.
                usedEndRow = node.GetDepth();
                if (usedStartRow < 0)
                {
                    usedStartRow = usedEndRow;
                }

                int column = node.onh(index);
                if (column < usedStartColumn)
                {
                    usedStartColumn = column;
                }

                if (usedEndColumn < endColumn)
                {
                    // The second cursor, opened with c set to true, stops at the first used slot
                    // or once the column drops below usedEndColumn, so a row can only widen
                    // usedEndColumn.
                    if (index < span[1])
                    {
                        cursor = node.zkc(column, index, endColumn, span[1], c: true);
                        do
                        {
                            index = cursor.Position();
                            column = node.onh(index);
                        }
                        while (column >= usedEndColumn && node.GetColumn(index) == 0);
                        if (column >= usedEndColumn)
                        {
                            usedEndColumn = column;
                        }
                    }
                    else if (usedEndColumn < column)
                    {
                        usedEndColumn = column;
                    }
                }
                continue;
            }

            if (usedEndColumn < endColumn)
            {
                // The left edge is already at startColumn, so this row is searched only to move
                // usedEndRow and to widen usedEndColumn with the first used slot found.
                cursor = node.zkc(startColumn, span[0], endColumn, span[1], c: true);
                int index = NextUsedCell(node, cursor);
                if (index < 0)
                {
                    continue;
                }

                usedEndRow = node.GetDepth();
                int column = node.onh(index);
                if (usedEndColumn < column)
                {
                    usedEndColumn = column;
                }

                continue;
            }

            // Both column edges are at the block limits, so only usedEndRow can still change,
            // starting with this row.
            cursor = node.zkc(startColumn, span[0], endColumn, span[1], c: false);
            if (NextUsedCell(node, cursor) >= 0)
            {
                usedEndRow = node.GetDepth();
            }

            if (!source.syd())
            {
                break;
            }

            // A fresh source from the row after usedEndRow up to endRow is walked with fillblank
            // set to true; the first node with a used cell becomes usedEndRow, and the scan ends.
            source = rows.vyf(usedEndRow + 1, endRow, fillblank: true);
            while (source.syd())
            {
                node = source.GetFormat();
                cursor = node.oni(startColumn, endColumn, fillblank: false);
                if (cursor != null && NextUsedCell(node, cursor) >= 0)
                {
                    usedEndRow = node.GetDepth();
                    break;
                }
            }

            break;
        }

        if (usedStartColumn > endColumn)
        {
            // The block holds no used cell, so every used field stays -1 and none are shifted.
            usedStartColumn = -1;
            return;
        }

        // Converts to relative indexes. Example: startRow 10 and first used row 12 give
        // usedStartRow 2.
        usedStartColumn -= startColumn;
        usedEndColumn -= startColumn;
        usedStartRow -= startRow;
        usedEndRow -= startRow;
    }
}
