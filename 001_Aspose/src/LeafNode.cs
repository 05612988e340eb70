/// <summary>
/// Presents a run of an IGridBuffer as a two-dimensional cursor, length cells along one line and
/// breadth lines across. Only line lineIndex carries buffer data; every other cell reads as thj.
/// Window position p along that line maps to buffer index p + offset, and flag 4096 turns the data
/// line from a row into a column. Initialize clamps firstIndex and lastIndex to the overlap with
/// the buffer. ResolveBounds later trims slots that TrySet reports as thj and sets flag 2048, while
/// MarkEmpty sets 2048 and 8192 together. Iteration, slicing, range queries and the fill methods
/// all read these fields.
/// </summary>
internal sealed class LeafNode : CursorBase {
    /// <summary>
    /// Backing store; a data cell at window position p along the line reads buffer.ItemAt(p +
    /// offset).
    /// </summary>
    private readonly IGridBuffer buffer;
    /// <summary>
    /// Number of cells along the data line: rows when flag 4096 is set, columns otherwise.
    /// </summary>
    private readonly int length;
    /// <summary>
    /// Number of parallel lines across the window; only line lineIndex holds buffer data.
    /// </summary>
    private readonly int breadth;
    /// <summary>
    /// Which line carries the data: a row, or a column when flag 4096 is set. Initialize marks the
    /// node empty when it falls outside 0..breadth-1.
    /// </summary>
    private int lineIndex;
    /// <summary>
    /// Buffer index of window cell 0 along the data line. It may be negative, so the window can
    /// start before the buffer; for example, offset -2 puts buffer index 0 at window cell 2.
    /// </summary>
    private int offset;
    /// <summary>
    /// Inclusive buffer-index range of the data; both are -1 once MarkEmpty runs. Until flag 2048
    /// is set they may still cover slots that ResolveBounds would trim.
    /// </summary>
    private int firstIndex;
    private int lastIndex;
    /// <summary>
    /// Buffer index of the iteration cursor; one before firstIndex means MoveNext has not yet
    /// produced a cell.
    /// </summary>
    private int position;
    /// <summary>
    /// Value at position, or the sole cell's value when the window is a single cell.
    /// </summary>
    private FormulaValue2 current;
    public LeafNode(ValueKind6 layout, ValueKind4 order, IGridBuffer source, bool vertical, int start, int size, int line, int lines, FormulaValue2 empty, int baseRow, int baseColumn, bool rowRelative, bool columnRelative, bool wrapped) : base(layout, order, empty, baseRow, baseColumn, rowRelative, columnRelative) {
        buffer = source;
        length = size;
        breadth = lines;
        offset = start;
        lineIndex = line;
        // Flag 1024 is read by IsWrapped and passed on to the cursors that the slice methods
        // build.
        if (wrapped) {
            layoutFlags |= 1024;
        }
        // Flag 4096 swaps the axes: length then counts rows and lineIndex names a column.
        if (vertical) {
            layoutFlags |= 4096;
        }
        Initialize();
    }
    /// <summary>
    /// Copy used by CloneCursor and CloneForRange. It shares the buffer and copies every field as
    /// is, without calling Initialize, so iteration state and resolved bounds carry over.
    /// </summary>
    private LeafNode(LeafNode source, int flags) : base((CursorBase)source, flags) {
        buffer = source.buffer;
        length = source.length;
        breadth = source.breadth;
        lineIndex = source.lineIndex;
        offset = source.offset;
        firstIndex = source.firstIndex;
        lastIndex = source.lastIndex;
        position = source.position;
        current = source.current;
    }
    /// <summary>
    /// Builds a sub-window. The start argument becomes the offset; SplitSlice overwrites offset and
    /// lineIndex where it needs them before it initializes again.
    /// </summary>
    private LeafNode(LeafNode source, int flags, int size, int lines, int start, int line) : base((CursorBase)source, flags) {
        buffer = source.buffer;
        length = size;
        breadth = lines;
        lineIndex = line;
        offset = start;
        firstIndex = source.firstIndex;
        lastIndex = source.lastIndex;
        position = source.position;
        current = source.current;
        // Initialize replaces the copied firstIndex, lastIndex and position and resets bits 2048
        // and 8192 for the new window. The flags copied from the source keep bits 4096 and 1024.
        Initialize();
    }
    public override Cursor2 CloneCursor() {
        return new LeafNode(this, layoutFlags);
    }
    public override Cursor2 CloneForRange(EvalContext3 context) {
        return new LeafNode(this, layoutFlags);
    }
    [System.Runtime.CompilerServices.SpecialName()]
    public override bool IsWrapped() {
        return (layoutFlags & 1024) != 0;
    }
    [System.Runtime.CompilerServices.SpecialName()]
    public override int Rows() {
        // Orientation decides which of length and breadth counts rows; Columns does the reverse.
        if ((layoutFlags & 4096) != 0) {
            return length;
        }
        return breadth;
    }
    [System.Runtime.CompilerServices.SpecialName()]
    public override int Columns() {
        if ((layoutFlags & 4096) != 0) {
            return breadth;
        }
        return length;
    }
    [System.Runtime.CompilerServices.SpecialName()]
    public override int CellCount() {
        // Product of the two sizes; when one side is below 2 the other is returned directly, so
        // 1×5 gives 5 and 3×4 gives 12.
        if (length < 2) {
            return breadth;
        }
        if (breadth < 2) {
            return length;
        }
        return length * breadth;
    }
    [System.Runtime.CompilerServices.SpecialName()]
    public override bool IsScalar() {
        // A single-cell window keeps its value in current; GetCellAt, MoveNext, FindIndex and the
        // fill methods branch on this same test.
        return breadth < 2 && length < 2;
    }
    [System.Runtime.CompilerServices.SpecialName()]
    public override bool IsSingleRow() {
        if ((layoutFlags & 4096) != 0) {
            return length < 2;
        }
        return breadth < 2;
    }
    [System.Runtime.CompilerServices.SpecialName()]
    public override bool IsSingleColumn() {
        if ((layoutFlags & 4096) != 0) {
            return breadth < 2;
        }
        return length < 2;
    }
    public override FormulaValue2 GetCellAt(int row, int column) {
        // A single cell returns current whatever row and column are asked for.
        if (length < 2 && breadth < 2) {
            return current;
        }
        if ((layoutFlags & 8192) != 0) {
            return thj;
        }
        if ((layoutFlags & 4096) != 0) {
            // Only the data column maps to the buffer, and row becomes a buffer index by adding
            // offset. For example, offset 3 and row 2 read buffer index 5 if it lies within
            // firstIndex..lastIndex.
            if (column == lineIndex) {
                row += offset;
                if (row >= firstIndex && row <= lastIndex) {
                    return buffer.ItemAt(row);
                }
            }
        } else if (row == lineIndex) {
            column += offset;
            if (column >= firstIndex && column <= lastIndex) {
                return buffer.ItemAt(column);
            }
        }
        // Cells off the data line, beyond the buffer or trimmed by ResolveBounds read as thj.
        return thj;
    }
    public override void ResetCurrent() {
        if ((layoutFlags & 8192) != 0 || length < 2 && breadth < 2) {
            return;
        }
        // Setting position one before firstIndex makes the next MoveNext start at the first data
        // slot.
        position = firstIndex - 1;
    }
    /// <summary>
    /// Places the cursor at the first data cell at or after (row, column) in row-major order and
    /// loads current. It returns false when no such cell remains. Most branches set position one
    /// before the target and let MoveNext skip thj slots.
    /// </summary>
    public override bool MoveTo(int row, int column) {
        if ((layoutFlags & 8192) != 0 || length < 2 && breadth < 2) {
            return false;
        }
        if ((layoutFlags & 4096) != 0) {
            // In a column layout, a cell right of the data column comes before the next row's data
            // cell, so the search starts one row down. For example, with lineIndex 1, MoveTo(3, 2)
            // starts at window row 4.
            if (column > lineIndex) {
                row++;
            }
            row += offset;
            if (row <= firstIndex) {
                // With bounds resolved, firstIndex is a slot that TrySet did not report as thj, so
                // it is loaded directly without scanning.
                if ((layoutFlags & 2048) != 0) {
                    position = firstIndex;
                    current = buffer.ItemAt(position);
                    return true;
                }
                position = firstIndex - 1;
            } else {
                // Already on the requested slot, so current stays and the move succeeds.
                if (row == position && position <= lastIndex) {
                    return true;
                }
                position = row - 1;
            }
        } else {
            // Rows after the data row hold no data. Parking position at lastIndex makes any
            // following MoveNext return false.
            if (row > lineIndex) {
                position = lastIndex;
                return false;
            }
            // Every cell of an earlier row comes before the data row, so the search starts at the
            // first data slot.
            if (row < lineIndex) {
                if ((layoutFlags & 2048) != 0) {
                    position = firstIndex;
                    current = buffer.ItemAt(position);
                    return true;
                }
                position = firstIndex - 1;
            } else {
                column += offset;
                if (column <= firstIndex) {
                    if ((layoutFlags & 2048) != 0) {
                        position = firstIndex;
                        current = buffer.ItemAt(position);
                        return true;
                    }
                    position = firstIndex - 1;
                } else {
                    if (column == position && position <= lastIndex) {
                        return true;
                    }
                    position = column - 1;
                }
            }
        }
        // MoveNext increments position before reading, which is why the branches above leave
        // position one short of their target.
        return MoveNext();
    }
    public override bool MoveToIndex(int index) {
        if ((layoutFlags & 8192) != 0 || length < 2 && breadth < 2) {
            return false;
        }
        int column, row;
        if ((layoutFlags & 4096) != 0) {
            // Splits a row-major index by the row width: breadth in a column layout, length
            // otherwise. For example, length 5 and index 12 give row 2, column 2.
            column = index % breadth;
            row = index / breadth;
        } else {
            column = index % length;
            row = index / length;
        }
        return MoveTo(row, column);
    }
    public override bool MoveNext() {
        if ((layoutFlags & 8192) != 0 || length < 2 && breadth < 2) {
            return false;
        }
        // Skips slots that ArrayView.SameElement matches to thj, so iteration yields only data
        // values. It returns false once position passes lastIndex, leaving position there.
        position++;
        if (position <= lastIndex) {
            current = buffer.ItemAt(position);
            if (!ArrayView.SameElement(current, thj)) {
                return true;
            }
            do {
                position++;
                if (position > lastIndex) {
                    return false;
                }
                current = buffer.ItemAt(position);
            } while (ArrayView.SameElement(current, thj));
            return true;
        }
        return false;
    }
    [System.Runtime.CompilerServices.SpecialName()]
    public override FormulaValue2 Current() {
        return current;
    }
    [System.Runtime.CompilerServices.SpecialName()]
    public override int RowIndex() {
        if ((layoutFlags & 4096) != 0) {
            // Converts the buffer position back to a window row by subtracting offset.
            return position - offset;
        }
        return lineIndex;
    }
    [System.Runtime.CompilerServices.SpecialName()]
    public override int ColumnIndex() {
        if ((layoutFlags & 4096) != 0) {
            return lineIndex;
        }
        return position - offset;
    }
    [System.Runtime.CompilerServices.SpecialName()]
    public override int LinearIndex() {
        if ((layoutFlags & 4096) != 0) {
            // Row-major index of the current cell. In a column layout, position 7, offset 2,
            // breadth 3 and lineIndex 1 give (7 - 2) * 3 + 1 = 16.
            return (position - offset) * breadth + lineIndex;
        }
        return lineIndex * length + (position - offset);
    }
    public override Cursor2 GetRowSlice(int row) {
        // A row slice spans all Columns() cells starting at column 0.
        return CreateSlice(row, 0, Columns(), Layout(), Order());
    }
    /// <summary>
    /// Returns a 1×count cursor for window row row, starting at column column. In a column layout
    /// that row meets the data column in at most one cell. The result is then a CellRange3 holding
    /// that value at column lineIndex - column, or a single ArrayReference when count is 1 or less.
    /// It is a thj broadcast when the cell is off the slice, outside the data bounds or itself thj.
    /// </summary>
    public override Cursor2 CreateSlice(int row, int column, int count, ValueKind6 layout, ValueKind4 order) {
        if ((layoutFlags & 4096) != 0) {
            row += offset;
            if (count > 1) {
                if (row < firstIndex || row > lastIndex || column > lineIndex || column + count <= lineIndex || ArrayView.SameElement(buffer.ItemAt(row), thj)) {
                    return new BroadcastArray(thj, layout, order, 1, count);
                }
                return new CellRange3(layout, order, buffer.ItemAt(row), thj, 1, count, 0, lineIndex - column, -1, -1, (layoutFlags & 256) != 0, (layoutFlags & 512) != 0, (layoutFlags & 1024) != 0);
            }
            FormulaValue2 value;
            if (row < firstIndex || row > lastIndex) {
                value = thj;
            } else {
                value = buffer.ItemAt(row);
            }
            return new ArrayReference(value, layout, order, IsWrapped());
        }
        // In a row layout every other row is all thj; when breadth is 1 the row argument is not
        // checked at all.
        if (row != lineIndex && breadth > 1) {
            return new BroadcastArray(thj, layout, order, 1, count);
        }
        column += offset;
        // No overlap with the buffer: the slice starts at or past Rank(), or ends at index 0 or
        // before. For example, offset -5, column 2 and count 3 give -3 + 3 = 0, so the result is a
        // broadcast.
        if (column + count < 1 || column >= buffer.Rank()) {
            return new BroadcastArray(thj, layout, order, 1, count);
        }
        return new MatchCursor(layout, order, buffer, false, column, count, thj, thl, (layoutFlags & 512) != 0, (layoutFlags & 1024) != 0);
    }
    public override Cursor2 GetColumnSlice(int column) {
        return CreateColumnSlice(column, 0, Rows(), Layout(), Order());
    }
    /// <summary>
    /// Mirror of CreateSlice with rows and columns swapped: in a row layout a column meets the data
    /// row in at most one cell.
    /// </summary>
    public override Cursor2 CreateColumnSlice(int column, int row, int count, ValueKind6 layout, ValueKind4 order) {
        if ((layoutFlags & 4096) != 0) {
            if (column != lineIndex && breadth > 1) {
                return new BroadcastArray(thj, layout, order, count, 1);
            }
            row += offset;
            if (row + count < 1 || row >= buffer.Rank()) {
                return new BroadcastArray(thj, layout, order, count, 1);
            }
            return new MatchCursor(layout, order, buffer, true, row, count, thj, thk, (layoutFlags & 256) != 0, (layoutFlags & 1024) != 0);
        }
        column += offset;
        if (count > 1) {
            // In a row layout, lineIndex 2, row 0 and count 3 cover rows 0 to 2, so the data cell
            // sits at row 2 - 0 = 2 of the CellRange3.
            if (column < firstIndex || column > lastIndex || row > lineIndex || row + count <= lineIndex || ArrayView.SameElement(buffer.ItemAt(column), thj)) {
                return new BroadcastArray(thj, layout, order, count, 1);
            }
            return new CellRange3(layout, order, buffer.ItemAt(column), thj, count, 1, lineIndex - row, 0, -1, -1, (layoutFlags & 256) != 0, (layoutFlags & 512) != 0, (layoutFlags & 1024) != 0);
        }
        FormulaValue2 value;
        if (column < firstIndex || column > lastIndex) {
            value = thj;
        } else {
            value = buffer.ItemAt(column);
        }
        return new ArrayReference(value, layout, order, IsWrapped());
    }
    /// <summary>
    /// Returns a rows×columns sub-window at (row, column). It is a thj broadcast when the
    /// sub-window misses the data line or the buffer, and a MatchCursor when it is one cell wide
    /// across the data line. Otherwise it is a new LeafNode whose offset and lineIndex are shifted
    /// into the sub-window's coordinates.
    /// </summary>
    public override Cursor2 SplitSlice(int row, int column, int rows, int columns, ValueKind6 layout, ValueKind4 order) {
        if ((layoutFlags & 4096) != 0) {
            if (column > lineIndex || column + columns <= lineIndex) {
                return new BroadcastArray(thj, layout, order, rows, columns);
            }
            // After this shift row is a buffer index, tested for buffer overlap the same way as in
            // CreateColumnSlice.
            row += offset;
            if (row + rows < 1 || row >= buffer.Rank()) {
                return new BroadcastArray(thj, layout, order, rows, columns);
            }
            if (columns == 1) {
                return new MatchCursor(layout, order, buffer, true, row, rows, thj, thk, (layoutFlags & 256) != 0, (layoutFlags & 1024) != 0);
            }
            // For example, lineIndex 3 and column 1 give the slice data column 2. Since row
            // already holds a buffer index, it becomes the slice offset unchanged, and the copied
            // flags keep the vertical and wrapped bits.
            LeafNode slice = new LeafNode(this, layoutFlags, rows, columns, row, lineIndex - column);
            slice.SetLayout(layout, order);
            slice.offset = row;
            slice.lineIndex = lineIndex - column;
            slice.Initialize();
            return slice;
        }
        if (row > lineIndex || row + rows <= lineIndex) {
            return new BroadcastArray(thj, layout, order, rows, columns);
        }
        column += offset;
        if (column + columns < 1 || column >= buffer.Rank()) {
            return new BroadcastArray(thj, layout, order, rows, columns);
        }
        if (rows == 1) {
            return new MatchCursor(layout, order, buffer, false, column, columns, thj, thl, (layoutFlags & 512) != 0, (layoutFlags & 1024) != 0);
        }
        // The row branch relies on the constructor's Initialize and does not repeat it after
        // SetLayout.
        LeafNode part = new LeafNode(this, layoutFlags, columns, rows, column, lineIndex - row);
        part.SetLayout(layout, order);
        return part;
    }
    public override bool ContainsValue(FormulaValue2 value) {
        // Compares against one value only, without reading the buffer: current for a single cell,
        // thj otherwise.
        return ArrayView.SameElement(value, length < 2 && breadth < 2 ? current : thj);
    }
    public override void ApplyEdit(EvalContext3 context) {
        // 768 is 256 | 512; with neither bit set the edit leaves the node unchanged.
        if ((layoutFlags & 768) == 0) {
            return;
        }
        // Bit 256 pairs with thk and context.adrq, bit 512 with thl and context.adrr, and each
        // difference moves lineIndex opposite to offset. For example, in a row layout with bit
        // 256, thk 5 and adrq 7, lineIndex drops by 2 and thk becomes 7.
        if ((layoutFlags & 4096) != 0) {
            if ((layoutFlags & 512) != 0 && context.adrr != thl) {
                lineIndex -= context.adrr - thl;
                thl = context.adrr;
            }
            if ((layoutFlags & 256) != 0 && context.adrq != thk) {
                offset += context.adrq - thk;
                thk = context.adrq;
            }
        } else {
            if ((layoutFlags & 256) != 0 && context.adrq != thk) {
                lineIndex -= context.adrq - thk;
                thk = context.adrq;
            }
            if ((layoutFlags & 512) != 0 && context.adrr != thl) {
                offset += context.adrr - thl;
                thl = context.adrr;
            }
        }
        // Recomputes bounds for the moved window; a lineIndex pushed outside 0..breadth-1 makes
        // the node empty.
        Initialize();
    }
    [System.Runtime.CompilerServices.SpecialName()]
    public override bool IsBoundsResolved() {
        return (layoutFlags & 2048) != 0;
    }
    [System.Runtime.CompilerServices.SpecialName()]
    public override int FirstIndex() {
        // Row bounds in window coordinates: the data rows in a column layout, lineIndex in a row
        // layout, -1 when empty. Bounds are resolved on first use so that trimmed slots are
        // excluded.
        if ((layoutFlags & 2048) == 0) {
            ResolveBounds();
        }
        if ((layoutFlags & 8192) == 0) {
            if ((layoutFlags & 4096) != 0) {
                return firstIndex - offset;
            }
            return lineIndex;
        }
        return -1;
    }
    [System.Runtime.CompilerServices.SpecialName()]
    public override int LastIndex() {
        if ((layoutFlags & 2048) == 0) {
            ResolveBounds();
        }
        if ((layoutFlags & 8192) == 0) {
            if ((layoutFlags & 4096) != 0) {
                return lastIndex - offset;
            }
            return lineIndex;
        }
        return -1;
    }
    [System.Runtime.CompilerServices.SpecialName()]
    public override int MinOffset() {
        // Column counterpart of FirstIndex, with the same lazy resolution and -1 when empty.
        if ((layoutFlags & 2048) == 0) {
            ResolveBounds();
        }
        if ((layoutFlags & 8192) == 0) {
            if ((layoutFlags & 4096) != 0) {
                return lineIndex;
            }
            return firstIndex - offset;
        }
        return -1;
    }
    [System.Runtime.CompilerServices.SpecialName()]
    public override int MaxOffset() {
        if ((layoutFlags & 2048) == 0) {
            ResolveBounds();
        }
        if ((layoutFlags & 8192) == 0) {
            if ((layoutFlags & 4096) != 0) {
                return lineIndex;
            }
            return lastIndex - offset;
        }
        return -1;
    }
    /// <summary>
    /// Fills bounds with first row, first column, last row and last column, in window coordinates,
    /// for the data cells reachable under context. It returns false when there are none. An axis
    /// whose relative bit is clear uses lineIndex or the resolved firstIndex..lastIndex; a set bit
    /// widens it by context.alwr against the stored thk or thl.
    /// </summary>
    public override bool TryGetRange(EvalContext3 context, int[] bounds) {
        if ((layoutFlags & 4096) != 0) {
            if ((layoutFlags & 512) != 0) {
                // For example, lineIndex 2, thl 0 and alwr columns 0 to 1 give bounds[1] = max(0,
                // 1) = 1 and bounds[3] = min(cbls() + breadth - 1, 2).
                bounds[1] = System.Math.Max(0, lineIndex - context.alwr.EndColumn + thl);
                bounds[3] = System.Math.Min(context.alwr.cbls() + breadth - 1, lineIndex - context.alwr.StartColumn + thl);
                if (bounds[1] > bounds[3]) {
                    return false;
                }
            } else {
                // A fixed data column must lie inside the window, or no cell is reachable.
                if (lineIndex < 0 || lineIndex >= breadth) {
                    return false;
                }
                bounds[1] = lineIndex;
                bounds[3] = lineIndex;
            }
            if ((layoutFlags & 256) == 0) {
                if ((layoutFlags & 2048) == 0) {
                    ResolveBounds();
                }
                if ((layoutFlags & 8192) != 0) {
                    return false;
                }
                bounds[0] = firstIndex - offset;
                bounds[2] = lastIndex - offset;
                return true;
            }
            // Scans buffer indexes from first up to end (exclusive), skipping slots TrySet reports
            // as thj. The first hit sets bounds[0]; a backward scan from end - 1 then sets
            // bounds[2], or reuses bounds[0] when nothing after it qualifies. For example, offset
            // 0, thk 0, rows 0 to 0 and length 4 give first 0 and end min(Rank(), 4).
            int first = System.Math.Max(0, offset + context.alwr.StartRow - thk);
            int end = System.Math.Min(buffer.Rank(), offset + context.alwr.EndRow - thk + length);
            if (first >= end) {
                return false;
            }
            do {
                if (!buffer.TrySet(first, thj)) {
                    bounds[0] = first - offset;
                    end--;
                    if (first < end) {
                        do {
                            if (!buffer.TrySet(end, thj)) {
                                bounds[2] = end - offset;
                                return true;
                            }
                            end--;
                        } while (end != first);
                    }
                    // Only one qualifying slot, so the last row equals the first.
                    bounds[2] = bounds[0];
                    return true;
                }
                first++;
            } while (first != end);
            // Nothing qualified in the scanned range; when bounds were still unresolved the node
            // is also marked empty.
            if ((layoutFlags & 2048) == 0) {
                MarkEmpty();
            }
            return false;
        }
        // Same scheme with the axes swapped: the row bound comes from lineIndex and the column
        // bound from the buffer.
        if ((layoutFlags & 256) != 0) {
            bounds[0] = System.Math.Max(0, lineIndex - context.alwr.EndRow + thk);
            bounds[2] = System.Math.Min(context.alwr.cblr() + breadth - 1, lineIndex - context.alwr.StartRow + thk);
            if (bounds[0] > bounds[2]) {
                return false;
            }
        } else {
            if (lineIndex < 0 || lineIndex >= breadth) {
                return false;
            }
            bounds[0] = lineIndex;
            bounds[2] = lineIndex;
        }
        if ((layoutFlags & 512) == 0) {
            if ((layoutFlags & 2048) == 0) {
                ResolveBounds();
            }
            if ((layoutFlags & 8192) != 0) {
                return false;
            }
            bounds[1] = firstIndex - offset;
            bounds[3] = lastIndex - offset;
            return true;
        }
        int start = System.Math.Max(0, offset + context.alwr.StartColumn - thl);
        int stop = System.Math.Min(buffer.Rank(), offset + context.alwr.EndColumn - thl + length);
        if (start >= stop) {
            return false;
        }
        do {
            if (!buffer.TrySet(start, thj)) {
                bounds[1] = start - offset;
                stop--;
                if (start < stop) {
                    do {
                        if (!buffer.TrySet(stop, thj)) {
                            bounds[3] = stop - offset;
                            return true;
                        }
                        stop--;
                    } while (stop != start);
                }
                bounds[3] = bounds[1];
                return true;
            }
            start++;
        } while (start != stop);
        if ((layoutFlags & 2048) == 0) {
            MarkEmpty();
        }
        return false;
    }
    /// <summary>
    /// Turns the rectangle from TryGetRange into a pair of row-major cell indexes.
    /// </summary>
    public override bool TryGetCellRange(EvalContext3 context, int[] range) {
        int[] bounds = new int[4];
        if (TryGetRange(context, bounds)) {
            // Row width is the column count, widened by cbls() - 1 when bit 512 is set. For
            // example, in a row layout with length 4, bounds (1, 0, 1, 3) give 4 and 7.
            int width = ((layoutFlags & 4096) != 0 ? breadth : length);
            if ((layoutFlags & 512) != 0) {
                width += context.alwr.cbls() - 1;
            }
            range[0] = bounds[0] * width + bounds[1];
            range[1] = bounds[2] * width + bounds[3];
            return true;
        }
        return false;
    }
    /// <summary>
    /// Writes numbers for the window into values and returns either a NumberValue counting the
    /// slots covered or a value whose nqn() is true, which FillMatrix casts to ErrorValue. A
    /// single-cell or empty window with IsHidden() false writes nothing and only returns a count.
    /// </summary>
    public override FormulaValue2 FillValues(double[] values, EvalContext3 context, GraphicStyleFlags style) {
        if (length < 2 && breadth < 2 || (layoutFlags & 8192) != 0) {
            if (!style.IsHidden()) {
                if (length >= 2 || breadth >= 2) {
                    // For example, an empty 1×5 window returns 5, and a single cell returns
                    // NumberValue.aiuh.
                    return new NumberValue(length * breadth);
                }
                return NumberValue.aiuh;
            }
            // Hidden styles pass the whole window to FillFromRow as thj values.
            return FillFromRow(values, thj, context, style, length * breadth);
        }
        if (style.IsHidden()) {
            // empty is thj after nql, and number is its numeric form under the style, or null when
            // it has none. A null number leaves slots off the data unwritten; a number is used as
            // fill for them.
            FormulaValue2 empty = thj.nql(context);
            NumberValue number = empty.nqj(context, style.GetStyle());
            if (number == null) {
                // These checks apply only when some window cells lie off the data line or outside
                // the buffer, since those cells read as the empty value.
                if (breadth > 1 || offset < 0 || offset + length > buffer.Rank()) {
                    if (empty.nqn()) {
                        if (style.HasBorder()) {
                            ErrorValue error = style.GetBorderColor();
                            if (error != null) {
                                return error;
                            }
                            return empty;
                        }
                    } else if (style.GetBackground() != null) {
                        return style.GetBackground();
                    }
                }
                // When locked, buffer values are packed from values[0], with no gaps for window
                // cells before the buffer.
                if (style.IsLocked()) {
                    if (offset < 0) {
                        return buffer.Transform(0, values, 0, System.Math.Min(buffer.Rank(), length + offset), context, style);
                    }
                    return buffer.Transform(offset, values, 0, System.Math.Min(buffer.Rank() - offset, length), context, style);
                }
                if ((layoutFlags & 4096) == 0) {
                    // A row layout writes at the data row's flat position lineIndex * length. With
                    // a negative offset, buffer index 0 goes to start - offset.
                    int start = lineIndex;
                    if (start > 0) {
                        start *= length;
                    }
                    FormulaValue2 rowResult = offset < 0 ? buffer.Transform(0, values, start - offset, System.Math.Min(buffer.Rank(), length + offset), context, style) : buffer.Transform(offset, values, start, System.Math.Min(buffer.Rank() - offset, length), context, style);
                    if (rowResult.nqn()) {
                        return rowResult;
                    }
                    return new NumberValue(length * breadth);
                }
                // A column layout one cell wide is a plain list; wider column layouts fall through
                // to base.FillValues.
                if (breadth == 1) {
                    FormulaValue2 columnResult = offset < 0 ? buffer.Transform(0, values, -offset, System.Math.Min(buffer.Rank(), length + offset), context, style) : buffer.Transform(offset, values, 0, System.Math.Min(buffer.Rank() - offset, length), context, style);
                    if (columnResult.nqn()) {
                        return columnResult;
                    }
                    return new NumberValue(length);
                }
            } else {
                double fill = number.aiuj();
                if ((layoutFlags & 4096) == 0) {
                    // Example: lineIndex 1, length 4, breadth 3, offset -1 give index 4 then 5, so
                    // slots 0 to 4 get fill and buffer values follow from slot 5. If aiuk()
                    // reports 3, index becomes 8; since a row follows, slots 8 to 11 get fill and
                    // 12 is returned.
                    int index = lineIndex;
                    if (index > 0) {
                        index *= length;
                    }
                    FormulaValue2 rowResult;
                    if (offset < 0) {
                        index -= offset;
                        ArrayUtil.FillDoubles(values, 0, index, fill);
                        rowResult = buffer.Transform(0, values, index, System.Math.Min(buffer.Rank(), length + offset), context, style);
                    } else {
                        ArrayUtil.FillDoubles(values, 0, index, fill);
                        rowResult = buffer.Transform(offset, values, index, System.Math.Min(buffer.Rank() - offset, length), context, style);
                    }
                    if (rowResult.nqn()) {
                        return rowResult;
                    }
                    index += ((NumberValue)rowResult).aiuk();
                    // Trailing fill runs when rows follow the data row or the buffer ends before
                    // the window does, and the count then covers the whole window.
                    if (lineIndex < breadth - 1 || buffer.Rank() - offset < length) {
                        int end = breadth * length;
                        ArrayUtil.FillDoubles(values, index, end, fill);
                        return new NumberValue(end);
                    }
                    return new NumberValue(index);
                }
                if (breadth == 1) {
                    int index;
                    FormulaValue2 columnResult;
                    if (offset < 0) {
                        index = -offset;
                        ArrayUtil.FillDoubles(values, 0, index, fill);
                        columnResult = buffer.Transform(0, values, index, System.Math.Min(buffer.Rank(), length + offset), context, style);
                    } else {
                        index = 0;
                        columnResult = buffer.Transform(offset, values, index, System.Math.Min(buffer.Rank() - offset, length), context, style);
                    }
                    if (columnResult.nqn()) {
                        return columnResult;
                    }
                    index += ((NumberValue)columnResult).aiuk();
                    // When the buffer is shorter than the window, the missing tail gets fill. For
                    // example, offset 0, length 5, Rank() 3 and aiuk() 3 give end = 3 + 5 - 3 + 0
                    // = 5.
                    if (buffer.Rank() - offset < length) {
                        int end = index + length - buffer.Rank() + offset;
                        ArrayUtil.FillDoubles(values, index, end, fill);
                        return new NumberValue(end);
                    }
                    return new NumberValue(index);
                }
            }
        }
        return base.FillValues(values, context, style);
    }
    /// <summary>
    /// Writes the window into values row by row, returning an ErrorValue to stop or null on
    /// success; the early checks mirror FillValues.
    /// </summary>
    public override ErrorValue FillMatrix(double[][] values, EvalContext3 context, GraphicStyleFlags style) {
        if (length < 2 && breadth < 2 || (layoutFlags & 8192) != 0) {
            if (!style.IsHidden()) {
                return null;
            }
            FormulaValue2 single = FillFromRow(values[0], thj, context, style, length * breadth);
            if (!single.nqn()) {
                return null;
            }
            return (ErrorValue)single;
        }
        if (style.IsHidden()) {
            // Same null-number checks as FillValues, but results are returned as ErrorValue.
            FormulaValue2 empty = thj.nql(context);
            NumberValue number = empty.nqj(context, style.GetStyle());
            if (number == null) {
                if (breadth > 1 || offset < 0 || offset + length > buffer.Rank()) {
                    if (empty.nqn()) {
                        if (style.HasBorder()) {
                            ErrorValue error = style.GetBorderColor();
                            if (error != null) {
                                return error;
                            }
                            return (ErrorValue)empty;
                        }
                    } else if (style.GetBackground() != null) {
                        return style.GetBackground();
                    }
                }
                return FillMatrixRows(values, context, style);
            }
            double fill = number.aiuj();
            // Column layout with a fill number: each buffer row gets fill across all breadth
            // columns and then its data cell. Rows before and after the buffer get fill alone.
            if ((layoutFlags & 4096) != 0) {
                bool hasBackground = style.GetBackground() != null;
                bool hasBorder = style.HasBorder();
                fwy conversion = style.GetStyle();
                int index;
                // For example, offset -2 fills rows 1 and 0, and buffer index 0 then lands in row
                // 2.
                if (offset < 0) {
                    index = -offset;
                    // This loop clears rows -offset - 1 down to 0.
                    for (; index > 0; index--) {
                        ArrayUtil.FillDoubles(values[index - 1], 0, breadth, fill);
                    }
                } else {
                    index = offset;
                }
                for (int end = System.Math.Min(buffer.Rank(), length + offset); index < end; index++) {
                    FormulaValue2 item = buffer.ItemAt(index);
                    // An error stops the fill only when the style has a border; otherwise that row
                    // is left unwritten and the loop continues.
                    if (item.nqn()) {
                        if (hasBorder) {
                            ErrorValue error = style.GetBorderColor();
                            if (error != null) {
                                return error;
                            }
                            return (ErrorValue)item;
                        }
                    } else {
                        NumberValue itemNumber = item.nqj(context, conversion);
                        if (itemNumber != null) {
                            // Buffer index i maps to row i - offset, and its value goes in column
                            // lineIndex after the row is filled.
                            double[] row = values[index - offset];
                            ArrayUtil.FillDoubles(row, 0, breadth, fill);
                            row[lineIndex] = itemNumber.aiuj();
                        } else if (hasBackground) {
                            return style.GetBackground();
                        }
                    }
                }
                // index now counts rows from the window's top; any rows after the buffer's end get
                // fill.
                index -= offset;
                if (index < length) {
                    for (; index < length; index++) {
                        ArrayUtil.FillDoubles(values[index], 0, breadth, fill);
                    }
                }
                return null;
            }
            // In a row layout FillValues fills the data row itself. Both branches run it with the
            // locked flag off: the locked branch turns the flag off for the call and back on
            // afterwards.
            if (style.IsLocked()) {
                style.SetLocked(false);
                FormulaValue2 lockedResult = FillValues(values[lineIndex], context, style);
                style.SetLocked(true);
                if (lockedResult.nqn()) {
                    return (ErrorValue)lockedResult;
                }
            } else {
                FormulaValue2 result = FillValues(values[lineIndex], context, style);
                if (result.nqn()) {
                    return (ErrorValue)result;
                }
            }
            if (lineIndex > 0) {
                // This loop fills every row before the data row, down to row 0.
                for (int before = lineIndex - 1; before >= 0; before--) {
                    ArrayUtil.FillDoubles(values[before], 0, length, fill);
                }
            }
            // Rows after the data row get fill too, so every cell outside the data row holds the
            // fill value.
            if (lineIndex < breadth - 1) {
                for (int after = lineIndex + 1; after < breadth; after++) {
                    ArrayUtil.FillDoubles(values[after], 0, length, fill);
                }
            }
            return null;
        }
        return FillMatrixRows(values, context, style);
    }
    /// <summary>
    /// Returns the row-major index of the first cell whose value, passed through nql(context), has
    /// nqn() true, or -1 if there is none.
    /// </summary>
    public override int FindIndex(EvalContext3 context, bool exact) {
        if (length < 2 && breadth < 2) {
            if (!current.nql(context).nqn()) {
                return -1;
            }
            return 0;
        }
        if ((layoutFlags & 8192) != 0) {
            if (!thj.nql(context).nqn()) {
                return -1;
            }
            return 0;
        }
        bool checkTail = true;
        // Cells before the data, on an earlier line or before firstIndex, read as thj, so thj is
        // tested first as the answer for cell 0. If it fails, checkTail stops it being tested
        // again.
        if (lineIndex > 0 || firstIndex > offset) {
            if (thj.nql(context).nqn()) {
                return 0;
            }
            checkTail = false;
        }
        // For ValueKind 4 every data slot is tested in order; for ValueKind 3 only the first data
        // slot is tested.
        if (buffer.Table() == (ValueKind)4) {
            for (int i = firstIndex; i <= lastIndex; i++) {
                if (buffer.ItemAt(i).nql(context).nqn()) {
                    if ((layoutFlags & 4096) != 0) {
                        return (i - offset) * breadth + lineIndex;
                    }
                    return lineIndex * length + i - offset;
                }
            }
        } else if (buffer.Table() == (ValueKind)3 && buffer.ItemAt(firstIndex).nql(context).nqn()) {
            if ((layoutFlags & 4096) != 0) {
                return (firstIndex - offset) * breadth + lineIndex;
            }
            return lineIndex * length + firstIndex - offset;
        }
        // For example, in a row layout with lineIndex 0, offset 0, lastIndex 2 and length 5, cell
        // 3 is the first thj cell after the data.
        if (checkTail && lastIndex - offset + 1 < length && thj.nql(context).nqn()) {
            if ((layoutFlags & 4096) != 0) {
                return (lastIndex - offset + 1) * breadth + lineIndex;
            }
            return lineIndex * length + lastIndex - offset + 1;
        }
        return -1;
    }
    /// <summary>
    /// Called when the empty value has no numeric form or the style is not hidden, so cells off the
    /// data line are not written. A column layout writes each numeric buffer value to values[i -
    /// offset][lineIndex]; a row layout delegates the data row to FillValues with the locked flag
    /// off.
    /// </summary>
    private ErrorValue FillMatrixRows(double[][] values, EvalContext3 context, GraphicStyleFlags style) {
        if ((layoutFlags & 4096) != 0) {
            bool hasBackground = style.GetBackground() != null;
            bool hasBorder = style.HasBorder();
            fwy conversion = style.GetStyle();
            int end = System.Math.Min(buffer.Rank(), length + offset);
            // Starts at buffer index 0 when offset is negative and stops at the buffer end or the
            // window end, whichever comes first.
            for (int i = System.Math.Max(0, offset); i < end; i++) {
                FormulaValue2 item = buffer.ItemAt(i);
                if (item.nqn()) {
                    if (hasBorder) {
                        ErrorValue error = style.GetBorderColor();
                        if (error != null) {
                            return error;
                        }
                        return (ErrorValue)item;
                    }
                } else {
                    NumberValue number = item.nqj(context, conversion);
                    if (number != null) {
                        values[i - offset][lineIndex] = number.aiuj();
                    } else if (hasBackground) {
                        return style.GetBackground();
                    }
                }
            }
            return null;
        }
        if (style.IsLocked()) {
            style.SetLocked(false);
            FormulaValue2 lockedResult = FillValues(values[lineIndex], context, style);
            style.SetLocked(true);
            if (lockedResult.nqn()) {
                return (ErrorValue)lockedResult;
            }
        } else {
            FormulaValue2 result = FillValues(values[lineIndex], context, style);
            if (result.nqn()) {
                return (ErrorValue)result;
            }
        }
        return null;
    }
    /// <summary>
    /// Trims firstIndex forward and lastIndex backward past slots that TrySet reports as thj, then
    /// sets flag 2048; if every slot is trimmed it calls MarkEmpty instead. When a single slot
    /// remains, current is loaded from it. For example, slots 2 to 6 with 2 and 6 trimmed leave
    /// firstIndex 3 and lastIndex 5.
    /// </summary>
    private void ResolveBounds() {
        do {
            if (!buffer.TrySet(firstIndex, thj)) {
                if (firstIndex < lastIndex) {
                    while (true) {
                        if (!buffer.TrySet(lastIndex, thj)) {
                            break;
                        }
                        lastIndex--;
                        if (firstIndex == lastIndex) {
                            if (buffer.TrySet(firstIndex, thj)) {
                                current = thj;
                                MarkEmpty();
                            } else {
                                current = buffer.ItemAt(firstIndex);
                            }
                        }
                    }
                }
                layoutFlags |= 2048;
                return;
            }
            firstIndex++;
        } while (firstIndex <= lastIndex);
        MarkEmpty();
    }
    private void MarkEmpty() {
        // 10240 is 8192 | 2048: the node is empty and its bounds count as resolved, so
        // ResolveBounds is not run again.
        layoutFlags |= 10240;
        firstIndex = -1;
        lastIndex = -1;
    }
    /// <summary>
    /// Derives firstIndex, lastIndex, position and bits 2048 and 8192 from offset, length, breadth,
    /// lineIndex and buffer.Rank().
    /// </summary>
    private void Initialize() {
        position = offset - 1;
        // Empty when the data line is outside the window, or the window lies wholly past or before
        // the buffer. For example, length 4 and offset -4 cover buffer indexes -4 to -1, so
        // nothing overlaps.
        if (lineIndex < 0 || lineIndex >= breadth || offset >= buffer.Rank() || offset <= -length) {
            MarkEmpty();
            return;
        }
        // Each of these cases leaves exactly one buffer slot in view: a single-cell window, a
        // window starting at the last slot, or a window whose last cell is buffer index 0. For
        // example, offset -3 and length 4 see only index 0.
        if (length < 2 && breadth < 2 || offset == buffer.Rank() - 1) {
            position = offset;
        } else if (offset + length == 1) {
            position = 0;
        }
        if (position >= offset) {
            if (buffer.TrySet(position, thj)) {
                current = thj;
                MarkEmpty();
                return;
            }
            // -8193 clears bit 8192, and bit 2048 is set at once because a single slot needs no
            // trimming.
            layoutFlags &= -8193;
            layoutFlags |= 2048;
            current = buffer.ItemAt(position);
            firstIndex = position;
            lastIndex = position;
            return;
        }
        // -10241 clears bits 8192 and 2048, since the clamped range may still contain thj slots
        // until ResolveBounds runs. For example, offset -2, length 5 and Rank() 10 give firstIndex
        // 0 and lastIndex 2.
        layoutFlags &= -10241;
        firstIndex = System.Math.Max(0, offset);
        lastIndex = System.Math.Min(buffer.Rank(), offset + length) - 1;
    }
}
