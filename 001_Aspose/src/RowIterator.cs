/// <summary>
/// Iterates the cells of one worksheet column between startRow and endRow for formula evaluation.
/// The span is shown as a single column or, when the transposed flag is set, as a single row, and
/// is walked forward or reversed. An EmptyRowSource cursor over the sheet's inner rows is opened
/// lazily, and rows with no cell in the column are skipped. ScanBounds finds the first and last
/// populated rows once and sets the bounds-known flag. After that, lookups outside those rows
/// return nulls without touching the sheet, and a span with one populated row is served from a
/// cached record.
/// </summary>
internal sealed class RowIterator : CellRangeBase
{
    /// <summary>
    /// These are bits of the inherited layoutFlags. Hidden is set on every copy made by the private
    /// constructor. BoundsKnown means firstRow and lastRow are final. Transposed lays the span out
    /// as one row. Reversed walks it from endRow down.
    /// </summary>
    private const int HiddenFlag = 256;
    private const int BoundsKnownFlag = 512;
    private const int TransposedFlag = 1024;
    private const int ReversedFlag = 2048;

    private readonly int startRow;
    private readonly int endRow;
    private readonly RowCollection3 rows;
    private EmptyRowSource cursor;
    private readonly CellRecord4 key = new CellRecord4();
    /// <summary>
    /// Sheet rows of the first and last populated cells once ScanBounds has run. Both stay -1 when
    /// the span has no populated cell, and equal values mean exactly one populated row.
    /// </summary>
    private int firstRow = -1;
    private int lastRow = -1;
    /// <summary>
    /// Sheet row of the current position. It is -1 before the first MoveNext, and Rewind resets it
    /// to -1 in the single-row case.
    /// </summary>
    private int currentRow = -1;

    public RowIterator(EvalContext3 context, Aspose.Cells.Worksheet sheet, int column, int start, int end) : base(context, sheet)
    {
        rows = sheet.Cells.Rows.InnerRows;
        // key carries the column for every cell lookup, stored as a short.
        key.Column = (short)column;
        startRow = start;
        endRow = end;
    }

    public RowIterator(ValueKind6 layout, ValueKind4 order, EvalContext3 context, Aspose.Cells.Worksheet sheet, int column, int start, int end) : base(layout, order, context, sheet)
    {
        rows = sheet.Cells.Rows.InnerRows;
        key.Column = (short)column;
        startRow = start;
        endRow = end;
    }

    /// <summary>
    /// Always adds HiddenFlag. Bounds are copied only when the passed flags mark them known, and
    /// then a fresh cursor is opened over them. The source's cursor is never copied, so the copy
    /// iterates on its own.
    /// </summary>
    private RowIterator(RowIterator source, int flags, int start, int end) : base(source, flags | HiddenFlag)
    {
        startRow = start;
        endRow = end;
        rows = source.rows;
        key.Column = source.key.Column;
        currentRow = source.currentRow;
        if ((flags & BoundsKnownFlag) != 0)
        {
            firstRow = source.firstRow;
            lastRow = source.lastRow;
            if (lastRow > -1)
            {
                cursor = rows.GetRange(firstRow, lastRow, (layoutFlags & ReversedFlag) != 0);
            }
        }
    }

    public override Cursor2 Clone()
    {
        return new RowIterator(this, layoutFlags, startRow, endRow);
    }

    public override Cursor2 CloneWithContext(EvalContext3 context)
    {
        return new RowIterator(this, layoutFlags, startRow, endRow);
    }

    public override Cursor2 CloneHideRows()
    {
        // Flips the transposed bit, turning a column view into a row view and back.
        return new RowIterator(this, layoutFlags ^ TransposedFlag, startRow, endRow);
    }

    public override Cursor2 CloneHideColumns()
    {
        // Flips the reversed bit, so the copy walks the span from endRow down.
        return new RowIterator(this, layoutFlags ^ ReversedFlag, startRow, endRow);
    }

    public override bool Hidden
    {
        get { return (layoutFlags & HiddenFlag) != 0; }
        set { SetFlag(HiddenFlag, value); }
    }

    public override int RowCount
    {
        get
        {
            // Example: rows 5 to 9 give 5 rows and 1 column, or 1 row and 5 columns when
            // transposed.
            if ((layoutFlags & TransposedFlag) == 0)
            {
                return endRow - startRow + 1;
            }
            return 1;
        }
    }

    public override int ColumnCount
    {
        get
        {
            if ((layoutFlags & TransposedFlag) == 0)
            {
                return 1;
            }
            return endRow - startRow + 1;
        }
    }

    public override int Size
    {
        get { return RowCount; }
    }

    public override bool HasHeader
    {
        get { return false; }
    }

    public override bool IsVertical
    {
        get { return (layoutFlags & TransposedFlag) != 0; }
    }

    public override bool IsHorizontal
    {
        get { return (layoutFlags & TransposedFlag) == 0; }
    }

    public override CellRecord4 GetCellAt(int row, int column)
    {
        // Only the coordinate along the span matters. Forward maps index to startRow + index and
        // reversed maps it to endRow - index, so with rows 5 to 9, index 1 is row 6 forward and
        // row 8 reversed.
        int index = (layoutFlags & TransposedFlag) != 0 ? column : row;
        if ((layoutFlags & ReversedFlag) != 0)
        {
            index = endRow - index;
        }
        else
        {
            index += startRow;
        }
        if ((layoutFlags & BoundsKnownFlag) != 0)
        {
            if (index < firstRow || index > lastRow)
            {
                return null;
            }
            // With one populated row, the only index that passes the bounds test is firstRow, and
            // its record is already cached in currentRecord.
            if (firstRow == lastRow)
            {
                return currentRecord;
            }
        }
        return rows.GetCell(index, key, readMode);
    }

    public override FormulaValue2 GetRowAtOffset(int row, int column)
    {
        return GetRow((layoutFlags & TransposedFlag) != 0 ? column : row);
    }

    public override FormulaValue2 GetRow(int index)
    {
        if ((layoutFlags & ReversedFlag) != 0)
        {
            index = endRow - index;
        }
        else
        {
            index += startRow;
        }
        if ((layoutFlags & BoundsKnownFlag) != 0)
        {
            if (index < firstRow || index > lastRow)
            {
                return NullTypeMarker.NullRef;
            }
            // Same single-row shortcut: the value is computed once and kept in cachedValue until
            // MoveNext clears it.
            if (firstRow == lastRow)
            {
                if (cachedValue != null)
                {
                    return cachedValue;
                }
                cachedValue = ComputeSingleValue();
                return cachedValue;
            }
        }
        // Reads with mode 4, as GetValues does, rather than the inherited readMode. A missing cell
        // becomes NullRef.
        CellRecord4 record = rows.GetCell(index, key, 4);
        if (record == null)
        {
            return NullTypeMarker.NullRef;
        }
        return FromRecord(record);
    }

    public override void Rewind()
    {
        if (cursor != null)
        {
            cursor.Reset();
            return;
        }
        // The single-row case has no cursor, so clearing currentRow lets MoveNext yield firstRow
        // again.
        if ((layoutFlags & BoundsKnownFlag) != 0 && lastRow == firstRow)
        {
            currentRow = -1;
            return;
        }
        cursor = rows.GetRange(startRow, endRow, (layoutFlags & ReversedFlag) != 0);
        // A null range means the span holds no rows. The bounds are marked known while still -1,
        // which every later call treats as empty.
        if (cursor == null)
        {
            layoutFlags |= BoundsKnownFlag;
        }
    }

    public override bool MoveToOffsetPair(int row, int column)
    {
        return MoveToOffset((layoutFlags & TransposedFlag) != 0 ? column : row);
    }

    public override bool MoveToOffset(int offset)
    {
        if ((layoutFlags & ReversedFlag) != 0)
        {
            offset = endRow - offset;
        }
        else
        {
            offset += startRow;
        }
        // With known bounds, offsets past lastRow fail and offsets before firstRow are moved up to
        // it. The cursor is opened over the bounds only.
        if ((layoutFlags & BoundsKnownFlag) != 0)
        {
            if (offset > lastRow)
            {
                return false;
            }
            if (firstRow == lastRow)
            {
                currentRow = firstRow;
                return true;
            }
            if (offset < firstRow)
            {
                offset = firstRow;
            }
            if (cursor == null)
            {
                cursor = rows.GetRange(firstRow, lastRow, (layoutFlags & ReversedFlag) != 0);
            }
        }
        else if (cursor == null)
        {
            // With unknown bounds, a cursor is opened over the whole span. If there is none, the
            // span is empty and is recorded as known-empty bounds.
            cursor = rows.GetRange(startRow, endRow, (layoutFlags & ReversedFlag) != 0);
            if (cursor == null)
            {
                layoutFlags |= BoundsKnownFlag;
                return false;
            }
        }
        // Skips to the offset, then MoveNext lands on the first populated row the cursor reaches
        // from there.
        cursor.SkipRows(offset);
        return MoveNext();
    }

    public override bool MoveNext()
    {
        if (cursor == null)
        {
            // Without a cursor only the single-row case can advance. firstRow is returned once,
            // after which currentRow is no longer below it. For an empty column both bounds are
            // -1, so the test fails.
            if (firstRow == lastRow && currentRow < firstRow)
            {
                currentRow = firstRow;
                return true;
            }
            return false;
        }
        while (cursor.MoveNext())
        {
            TreeNode node = cursor.GetFormat();
            int index = node.LocateIndex(key.Column);
            // A node counts only if it contains the column and GetColumn at that index is nonzero.
            // All other rows are passed over.
            if (index > -1 && node.GetColumn(index) != 0)
            {
                currentRow = node.GetDepth();
                currentRecord = node.ReadValueAt(index, key, readMode);
                // The cached single value belongs to the previous position, so it is dropped.
                cachedValue = null;
                return true;
            }
        }
        currentRecord = null;
        return false;
    }

    public override int Position
    {
        get
        {
            // Gives the offset along the span, or 0 for a transposed view, where StartOffset
            // carries it instead. For rows 5 to 9 with currentRow 6, the offset is 1 forward and 3
            // reversed.
            if ((layoutFlags & TransposedFlag) == 0)
            {
                if ((layoutFlags & ReversedFlag) == 0)
                {
                    return currentRow - startRow;
                }
                return endRow - currentRow;
            }
            return 0;
        }
    }

    public override int StartOffset
    {
        get
        {
            if ((layoutFlags & TransposedFlag) == 0)
            {
                return 0;
            }
            if ((layoutFlags & ReversedFlag) == 0)
            {
                return currentRow - startRow;
            }
            return endRow - currentRow;
        }
    }

    public override int Remaining
    {
        get
        {
            // Same offset as Position, but given regardless of transposition.
            if ((layoutFlags & ReversedFlag) == 0)
            {
                return currentRow - startRow;
            }
            return endRow - currentRow;
        }
    }

    public override Cursor2 SkipRows(int row)
    {
        // For a known-empty column, returns a NullRef placeholder shaped like the result: one row
        // of all span cells when transposed, otherwise a single value.
        if ((layoutFlags & BoundsKnownFlag) != 0 && lastRow < 0)
        {
            if ((layoutFlags & TransposedFlag) != 0)
            {
                return new BroadcastArray(NullTypeMarker.NullRef, Layout(), Order(), 1, endRow - startRow + 1);
            }
            return new ArrayReference(NullTypeMarker.NullRef, Layout(), Order(), false);
        }
        // A transposed view is one row, so selecting a row keeps the whole view. Otherwise the row
        // picks one cell.
        if ((layoutFlags & TransposedFlag) != 0)
        {
            return this;
        }
        return FromRecord(GetCellAt(row, 0), Layout(), Order());
    }

    public override Cursor2 SubRange(int row, int offset, int count, ValueKind6 layout, ValueKind4 order)
    {
        if ((layoutFlags & BoundsKnownFlag) != 0 && lastRow < 0)
        {
            if ((layoutFlags & TransposedFlag) != 0)
            {
                return new BroadcastArray(NullTypeMarker.NullRef, layout, order, 1, count);
            }
            return new ArrayReference(NullTypeMarker.NullRef, layout, order, false);
        }
        if ((layoutFlags & TransposedFlag) != 0)
        {
            // Asking for the full span returns this iterator unchanged.
            if (offset == 0 && count == endRow - startRow + 1)
            {
                return this;
            }
            if ((layoutFlags & ReversedFlag) != 0)
            {
                // Reversed: offset becomes the sheet row of the first element, and the sub-range
                // runs count rows down from it. For rows 5 to 9, offset 1 and count 2 give offset
                // 8 and a sub-range of rows 7 to 8. A sub-range wholly outside the populated
                // bounds becomes a NullRef row.
                offset = endRow - offset;
                if ((layoutFlags & BoundsKnownFlag) != 0)
                {
                    if (offset < firstRow || offset - count >= lastRow)
                    {
                        return new BroadcastArray(NullTypeMarker.NullRef, layout, order, 1, count);
                    }
                }
                return new RowIterator(this, layoutFlags, offset - count + 1, offset);
            }
            // Forward: for rows 5 to 9, offset 1 and count 2 give rows 6 to 7. The result is
            // NullRef when offset is past lastRow or the range ends before firstRow.
            offset += startRow;
            if ((layoutFlags & BoundsKnownFlag) != 0)
            {
                if (offset > lastRow || offset + count <= firstRow)
                {
                    return new BroadcastArray(NullTypeMarker.NullRef, layout, order, 1, count);
                }
            }
            return new RowIterator(this, layoutFlags, offset, offset + count - 1);
        }
        return FromRecord(GetCellAt(row, 0), layout, order);
    }

    public override Cursor2 SkipColumns(int column)
    {
        if ((layoutFlags & BoundsKnownFlag) != 0 && lastRow < 0)
        {
            if ((layoutFlags & TransposedFlag) != 0)
            {
                return new ArrayReference(NullTypeMarker.NullRef, Layout(), Order(), IsContiguous());
            }
            return new BroadcastArray(NullTypeMarker.NullRef, Layout(), Order(), endRow - startRow + 1, 1, false);
        }
        // Mirror of SkipRows: a column view ignores the column, while a transposed view picks one
        // cell by it.
        if ((layoutFlags & TransposedFlag) != 0)
        {
            return FromRecord(GetCellAt(0, column), Layout(), Order());
        }
        return this;
    }

    public override Cursor2 FillRange(int column, int offset, int count, ValueKind6 layout, ValueKind4 order)
    {
        if ((layoutFlags & BoundsKnownFlag) != 0 && lastRow < 0)
        {
            if ((layoutFlags & TransposedFlag) != 0)
            {
                return new ArrayReference(NullTypeMarker.NullRef, layout, order, false);
            }
            return new BroadcastArray(NullTypeMarker.NullRef, layout, order, count, 1);
        }
        if ((layoutFlags & TransposedFlag) != 0)
        {
            return FromRecord(GetCellAt(0, column), layout, order);
        }
        // The full span returns this only when HasLayout already matches. Otherwise a copy over
        // the same rows gets the requested layout, leaving this iterator's own layout untouched.
        if (offset == 0 && count == endRow - startRow + 1)
        {
            if (HasLayout(layout, order))
            {
                return this;
            }
            RowIterator copy = new RowIterator(this, layoutFlags, startRow, endRow);
            copy.SetLayout(layout, order);
            return copy;
        }
        // Uses the same row arithmetic and out-of-bounds NullRef test as SubRange, but produces
        // count rows by 1 column.
        if ((layoutFlags & ReversedFlag) != 0)
        {
            offset = endRow - offset;
            if ((layoutFlags & BoundsKnownFlag) != 0)
            {
                if (offset < firstRow || offset - count >= lastRow)
                {
                    return new BroadcastArray(NullTypeMarker.NullRef, layout, order, count, 1);
                }
            }
            RowIterator reversedRange = new RowIterator(this, layoutFlags, offset - count + 1, offset);
            reversedRange.SetLayout(layout, order);
            return reversedRange;
        }
        offset += startRow;
        if ((layoutFlags & BoundsKnownFlag) != 0)
        {
            if (offset > lastRow || offset + count <= firstRow)
            {
                return new BroadcastArray(NullTypeMarker.NullRef, layout, order, count, 1);
            }
        }
        RowIterator range = new RowIterator(this, layoutFlags, offset, offset + count - 1);
        range.SetLayout(layout, order);
        return range;
    }

    public override Cursor2 GetValues(EvalContext3 context)
    {
        // The bounds size the result array, so they are scanned first if still unknown.
        if ((layoutFlags & BoundsKnownFlag) == 0)
        {
            ScanBounds();
        }
        if (lastRow < 0)
        {
            // An empty column gives a RowCount-by-1 block of NullRef.
            return new BroadcastArray(NullTypeMarker.NullRef, Layout(), Order(), RowCount, 1);
        }
        FormulaValue2[] values;
        bool hasErrors = false;
        if (firstRow == lastRow)
        {
            if (cachedValue == null)
            {
                cachedValue = ComputeSingleValue();
            }
            values = new FormulaValue2[] { cachedValue };
        }
        else
        {
            values = new FormulaValue2[lastRow - firstRow + 1];
            // Only populated rows between the bounds receive values. Prefilling with NullRef keeps
            // the gaps null.
            ArrayUtil.FillObjects(values, 0, values.Length, NullTypeMarker.NullRef);
            // If iteration is in progress, the existing cursor is rewound for the fill. Otherwise
            // a cursor is opened over the bounds.
            if (currentRow > -1)
            {
                cursor.Reset();
            }
            else if (cursor == null)
            {
                cursor = rows.GetRange(firstRow, lastRow, (layoutFlags & ReversedFlag) != 0);
            }
            while (cursor.MoveNext())
            {
                TreeNode node = cursor.GetFormat();
                if (node.GetSize() >= 1)
                {
                    int index = node.LocateIndex(key.Column);
                    if (index >= 0 && node.GetColumn(index) != 0)
                    {
                        CellRecord4 record = node.ReadValueAt(index, key, 4);
                        if (!hasErrors && record.ValueType == ValueKind5.Error)
                        {
                            hasErrors = true;
                        }
                        // Slots count from the start of the traversal: row - firstRow forward,
                        // lastRow - row reversed. With bounds 6 to 8, row 6 goes to slot 0 forward
                        // and slot 2 reversed.
                        values[(layoutFlags & ReversedFlag) != 0 ? lastRow - node.GetDepth() : node.GetDepth() - firstRow] = FromRecord(record);
                    }
                }
            }
            // Puts the cursor back just past currentRow so a later MoveNext resumes where it left
            // off, or rewinds it if iteration had not started.
            if (currentRow > -1)
            {
                cursor.SkipRows((layoutFlags & ReversedFlag) != 0 ? currentRow - 1 : currentRow + 1);
            }
            else
            {
                cursor.Reset();
            }
        }
        // The offset argument is startRow - firstRow forward or lastRow - endRow reversed. For
        // example, span 5 to 9 with first populated row 7 gives -2. hasErrors reports whether any
        // cell read held an error value.
        return new MatchCursor(Layout(), Order(), ValueConverter2.BuildArrayFromRange(values, 0, values.Length, NullTypeMarker.NullRef), (layoutFlags & TransposedFlag) == 0, (layoutFlags & ReversedFlag) != 0 ? lastRow - endRow : startRow - firstRow, RowCount, NullTypeMarker.NullRef, -1, false, hasErrors);
    }

    public override bool IsComputed
    {
        get { return (layoutFlags & BoundsKnownFlag) != 0; }
    }

    /// <summary>
    /// Each of these bound getters scans lazily and returns -1 for an empty column. FirstIndex and
    /// LastIndex give the populated bounds as offsets in a column view and 0 in a transposed view.
    /// FirstRelative and LastRelative do the opposite, and the Absolute pair ignores transposition.
    /// Reversed offsets are measured from endRow, so rows 5 to 9 with bounds 6 to 7 give 1 and 2
    /// forward but 2 and 3 reversed.
    /// </summary>
    public override int FirstIndex
    {
        get
        {
            if ((layoutFlags & BoundsKnownFlag) == 0)
            {
                ScanBounds();
            }
            if (firstRow < 0)
            {
                return -1;
            }
            if ((layoutFlags & TransposedFlag) != 0)
            {
                return 0;
            }
            if ((layoutFlags & ReversedFlag) == 0)
            {
                return firstRow - startRow;
            }
            return endRow - lastRow;
        }
    }

    public override int LastIndex
    {
        get
        {
            if ((layoutFlags & BoundsKnownFlag) == 0)
            {
                ScanBounds();
            }
            if (firstRow < 0)
            {
                return -1;
            }
            if ((layoutFlags & TransposedFlag) != 0)
            {
                return 0;
            }
            if ((layoutFlags & ReversedFlag) == 0)
            {
                return lastRow - startRow;
            }
            return endRow - firstRow;
        }
    }

    public override int FirstRelative
    {
        get
        {
            if ((layoutFlags & BoundsKnownFlag) == 0)
            {
                ScanBounds();
            }
            if (firstRow < 0)
            {
                return -1;
            }
            if ((layoutFlags & TransposedFlag) != 0)
            {
                if ((layoutFlags & ReversedFlag) == 0)
                {
                    return firstRow - startRow;
                }
                return endRow - lastRow;
            }
            return 0;
        }
    }

    public override int LastRelative
    {
        get
        {
            if ((layoutFlags & BoundsKnownFlag) == 0)
            {
                ScanBounds();
            }
            if (firstRow < 0)
            {
                return -1;
            }
            if ((layoutFlags & TransposedFlag) != 0)
            {
                if ((layoutFlags & ReversedFlag) == 0)
                {
                    return lastRow - startRow;
                }
                return endRow - firstRow;
            }
            return 0;
        }
    }

    public override int FirstAbsolute
    {
        get
        {
            if ((layoutFlags & BoundsKnownFlag) == 0)
            {
                ScanBounds();
            }
            if (firstRow < 0)
            {
                return -1;
            }
            if ((layoutFlags & ReversedFlag) == 0)
            {
                return firstRow - startRow;
            }
            return endRow - lastRow;
        }
    }

    public override int LastAbsolute
    {
        get
        {
            if ((layoutFlags & BoundsKnownFlag) == 0)
            {
                ScanBounds();
            }
            if (lastRow < 0)
            {
                return -1;
            }
            if ((layoutFlags & ReversedFlag) == 0)
            {
                return lastRow - startRow;
            }
            return endRow - firstRow;
        }
    }

    private void ScanBounds()
    {
        // The flag is set first, so if no populated row is found the bounds stay -1 and read as
        // known empty.
        layoutFlags |= BoundsKnownFlag;
        EmptyRowSource source;
        // A reversed cursor cannot serve the forward search, so a separate forward source is used.
        // In forward mode the source becomes, or reuses, the cursor.
        if ((layoutFlags & ReversedFlag) != 0)
        {
            source = rows.GetRange(startRow, endRow, false);
        }
        else if (cursor == null)
        {
            source = rows.GetRange(startRow, endRow, false);
            cursor = source;
        }
        else
        {
            source = cursor;
            source.Reset();
        }
        while (source.MoveNext())
        {
            TreeNode first = source.GetFormat();
            if (first.GetSize() < 1)
            {
                continue;
            }
            int index = first.LocateIndex(key.Column);
            if (index < 0 || first.GetColumn(index) == 0)
            {
                continue;
            }
            // The first populated row found while scanning forward from startRow.
            firstRow = first.GetDepth();
            // If more rows follow, searches backward from endRow for the last populated row.
            // Otherwise this row is also the last.
            if (source.MoveNext())
            {
                if ((layoutFlags & ReversedFlag) != 0)
                {
                    // In reversed mode the backward source doubles as the cursor.
                    if (cursor == null)
                    {
                        source = rows.GetRange(firstRow, endRow, true);
                        cursor = source;
                    }
                    else
                    {
                        source = cursor;
                        source.Reset();
                    }
                }
                else
                {
                    source = rows.GetRange(firstRow, endRow, true);
                }
                while (source.MoveNext())
                {
                    TreeNode last = source.GetFormat();
                    if (last.GetSize() < 1)
                    {
                        continue;
                    }
                    index = last.LocateIndex(key.Column);
                    if (index < 0 || last.GetColumn(index) == 0)
                    {
                        continue;
                    }
                    lastRow = last.GetDepth();
                    // Reaching firstRow again means no other populated row exists, so control
                    // falls through to the single-row case below.
                    if (lastRow == firstRow)
                    {
                        break;
                    }
                    // Applies when firstRow is past startRow in forward mode or lastRow is before
                    // endRow. The cursor is then rebuilt over just the bounds and moved past
                    // currentRow if iteration is under way, or dropped to be reopened lazily.
                    if ((layoutFlags & ReversedFlag) == 0 && firstRow > startRow || lastRow < endRow)
                    {
                        if (currentRow > -1)
                        {
                            cursor = rows.GetRange(firstRow, lastRow, (layoutFlags & ReversedFlag) != 0);
                            cursor.SkipRows((layoutFlags & ReversedFlag) != 0 ? currentRow - 1 : currentRow + 1);
                            return;
                        }
                        cursor = null;
                        return;
                    }
                    // Otherwise the existing cursor already covers the bounds and is only
                    // repositioned or rewound.
                    if (currentRow > -1)
                    {
                        cursor.SkipRows((layoutFlags & ReversedFlag) != 0 ? currentRow - 1 : currentRow + 1);
                        return;
                    }
                    cursor.Reset();
                    return;
                }
            }
            // Single populated row: its record is cached once (read with mode 7) and the cursor is
            // dropped, so later calls take the no-cursor paths.
            lastRow = firstRow;
            if (currentRecord == null)
            {
                currentRecord = first.ReadValueAt(index, key, 7);
            }
            cursor = null;
            return;
        }
    }
}
