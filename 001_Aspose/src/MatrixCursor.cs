/*
 * Merges several child cursors over a rowCount × columnCount grid into one row-major cursor. Parts
 * are grouped by index: two-dimensional parts first, then row vectors whose column positions
 * repeat on every row, then column vectors whose row positions repeat on every column. MoveNext
 * and SeekPosition pick the smallest (row, column) any part sits on, flag each part at that cell
 * in matches, keep exhausted parts out through present, and track firstMatch as the lowest index
 * that can still match. Bit 128 of layoutFlags marks lazily computed bounds as valid, and the copy
 * operations carry those bounds over or return a zero broadcast when they are empty.
 */
using System;

internal sealed class MatrixCursor : MatrixBase
{
    /// <summary>
    /// Index ranges into parts: [0, matrixCount) two-dimensional parts, [matrixCount,
    /// rowVectorLimit) row vectors, [rowVectorLimit, parts.Length) column vectors; rowVectorLimit
    /// &gt; matrixCount means row vectors exist, rowVectorLimit &lt; parts.Length means column
    /// vectors exist.
    /// </summary>
    private readonly int rowCount;
    private readonly int columnCount;
    private readonly int matrixCount;
    private readonly int rowVectorLimit;
    /// <summary>
    /// Bounds of the non-empty area, valid only while bit 128 of layoutFlags is set; lastRow below
    /// zero marks an empty result.
    /// </summary>
    private int firstRow;
    private int lastRow;
    private int firstColumn;
    private int lastColumn;
    /// <summary>
    /// Current cell. During a merge (rowCount, columnCount) is the nothing-found candidate that any
    /// real position beats, and Reset sets (-1, columnCount).
    /// </summary>
    private int currentRow;
    private int currentColumn;

    public MatrixCursor(ValueKind6 layout, ValueKind4 order, Cursor2[] items, IScalable2 scaling, EvalContext3 evalContext, int rowCount, int columnCount, int matrixCount, int rowVectorLimit) : base(layout, order, items, scaling, evalContext)
    {
        this.rowCount = rowCount;
        this.columnCount = columnCount;
        this.matrixCount = matrixCount;
        this.rowVectorLimit = rowVectorLimit;
    }

    /// <summary>
    /// Used by the copy operations; it hands the source's layoutFlags to the base, so a copy starts
    /// with bit 128 set whenever the source had it, and the callers copy the bound fields to match.
    /// </summary>
    private MatrixCursor(MatrixCursor source, Cursor2[] items, int rowCount, int columnCount, int matrixCount, int rowVectorLimit) : base(source, source.layoutFlags, items)
    {
        this.rowCount = rowCount;
        this.columnCount = columnCount;
        this.matrixCount = matrixCount;
        this.rowVectorLimit = rowVectorLimit;
    }

    /// <summary>
    /// Maps a row-major linear index to (row, column): with columnCount 3, index 7 gives row 2,
    /// column 1.
    /// </summary>
    protected override FormulaValue2 ResolveChild(Cursor2 part, int index)
    {
        return part.GetElement(index / columnCount, index % columnCount);
    }

    public override Cursor2 Duplicate(EvalContext3 evalContext)
    {
        // Bounds already known to be empty: the result is a broadcast of the zero element with the
        // same shape instead of a copy of the parts.
        if ((layoutFlags & 128) != 0 && lastRow < 0)
        {
            return new BroadcastArray(ZeroElement(), Layout(), Order(), rowCount, columnCount, IsContiguous());
        }
        MatrixCursor copy = new MatrixCursor(this, CloneParts(evalContext), rowCount, columnCount, matrixCount, rowVectorLimit);
        // Without this the clone would carry bit 128 with zeroed bound fields, and the bound
        // getters would return those without recomputing.
        if ((layoutFlags & 128) != 0)
        {
            if (lastRow < 0)
            {
                copy.firstRow = -1;
                copy.firstColumn = -1;
                copy.lastRow = -1;
                copy.lastColumn = -1;
            }
            else
            {
                copy.firstRow = firstRow;
                copy.firstColumn = firstColumn;
                copy.lastRow = lastRow;
                copy.lastColumn = lastColumn;
            }
        }
        return copy;
    }

    /// <summary>
    /// Swaps rowCount and columnCount and the bound pairs, recomputes the row-vector split, and
    /// resets the copy so iteration starts from the beginning.
    /// </summary>
    public override Cursor2 Transpose()
    {
        if ((layoutFlags & 128) != 0 && lastRow < 0)
        {
            return new BroadcastArray(ZeroElement(), Layout(), Order(), columnCount, rowCount, IsContiguous());
        }
        // This finds the last row-vector part. After transposing, row vectors act as column
        // vectors, so the split point moves to just past that part. If there is none, index ends
        // at matrixCount, so the row-vector range is empty.
        int index = parts.Length - 1;
        for (; index > -1; index--)
        {
            if (parts[index].IsRowVector)
            {
                index++;
                break;
            }
        }
        index = Math.Max(index, matrixCount);
        MatrixCursor copy = new MatrixCursor(this, CloneParts(), columnCount, rowCount, matrixCount, index);
        if ((layoutFlags & 128) != 0)
        {
            if (lastRow < 0)
            {
                copy.firstRow = -1;
                copy.firstColumn = -1;
                copy.lastRow = -1;
                copy.lastColumn = -1;
            }
            else
            {
                // First and last row swap with first and last column, matching the swapped counts.
                copy.firstRow = firstColumn;
                copy.firstColumn = firstRow;
                copy.lastRow = lastColumn;
                copy.lastColumn = lastRow;
            }
        }
        copy.Reset();
        return copy;
    }

    public override Cursor2 Rotate180()
    {
        if ((layoutFlags & 128) != 0 && lastRow < 0)
        {
            return new BroadcastArray(ZeroElement(), Layout(), Order(), rowCount, columnCount, IsContiguous());
        }
        // The parts are taken in reversed order, and the bounds are mirrored below.
        MatrixCursor copy = new MatrixCursor(this, ReversedParts(), rowCount, columnCount, matrixCount, rowVectorLimit);
        if ((layoutFlags & 128) != 0)
        {
            if (lastRow < 0)
            {
                copy.firstRow = -1;
                copy.firstColumn = -1;
                copy.lastRow = -1;
                copy.lastColumn = -1;
            }
            else
            {
                // Each bound mirrors around the grid: with rowCount 10, rows 2..5 become rows 4..7
                // (first = 10-1-5, last = 10-1-2).
                copy.lastRow = rowCount - 1 - firstRow;
                copy.lastColumn = columnCount - 1 - firstColumn;
                copy.firstRow = rowCount - 1 - lastRow;
                copy.firstColumn = columnCount - 1 - lastColumn;
            }
        }
        copy.Reset();
        return copy;
    }

    /// <summary>
    /// Repositions every part for the cell (row, column) and merges their positions: matrix parts
    /// are asked by the full cell, row vectors by column only and column vectors by row only.
    /// Returns true when some part ends up matched.
    /// </summary>
    public override bool SeekPosition(int row, int column)
    {
        // Already on the requested cell, so the parts keep their state.
        if (currentRow == row && currentColumn == column)
        {
            return true;
        }
        // Start the merge from the sentinel candidate with no part excluded yet.
        current = null;
        currentRow = rowCount;
        currentColumn = columnCount;
        firstMatch = 0;
        Cursor2 part;
        for (int index = 0; index < matrixCount; index++)
        {
            part = parts[index];
            if (part.HasElement(row, column))
            {
                present[index] = true;
                UpdateFromMatrix(part, index);
            }
            else
            {
                present[index] = false;
                matches[index] = false;
                if (firstMatch == index)
                {
                    firstMatch++;
                }
            }
        }
        if (rowVectorLimit > matrixCount)
        {
            for (int index = matrixCount; index < rowVectorLimit; index++)
            {
                part = parts[index];
                // A row vector's element applies to the requested row, so only its column is
                // looked up and the target row is passed on.
                if (part.HasIndex(column))
                {
                    present[index] = true;
                    UpdateFromRowVector(row, part.CurrentColumn, index);
                }
                else
                {
                    present[index] = false;
                    matches[index] = false;
                    if (firstMatch == index)
                    {
                        firstMatch++;
                    }
                }
            }
        }
        if (rowVectorLimit < parts.Length)
        {
            for (int index = rowVectorLimit; index < parts.Length; index++)
            {
                part = parts[index];
                // A column vector is looked up by row, and its element is merged at the requested
                // column.
                if (part.HasIndex(row))
                {
                    present[index] = true;
                    UpdateFromColumnVector(part.CurrentRow, column, index);
                }
                else
                {
                    present[index] = false;
                    matches[index] = false;
                    if (firstMatch == index)
                    {
                        firstMatch++;
                    }
                }
            }
        }
        // The candidate lies beyond the requested row while row vectors exist. Because row vectors
        // restart on each row, the next row can hold their elements from column 0: the candidate
        // is clamped to row + 1, matches from firstMatch on are cleared if it was further away,
        // and RescanRowVectors picks the smallest row-vector column there.
        if (currentRow > row && rowVectorLimit > matrixCount)
        {
            if (currentRow > row + 1)
            {
                currentRow = row + 1;
                if (firstMatch < parts.Length)
                {
                    matches.SetRange(firstMatch, parts.Length, false);
                }
                currentColumn = columnCount;
            }
            RescanRowVectors();
            return true;
        }
        // True when at least one part is flagged; firstMatch has moved past every leading part
        // that did not match.
        return firstMatch < parts.Length;
    }

    /// <summary>
    /// Compares a part's position with the candidate: equal marks it matched, later marks it
    /// unmatched, earlier makes it the new candidate and clears matches from firstMatch up to this
    /// part. Example from the sentinel: part 0 at (2,5) becomes candidate; part 1 at (2,3) replaces
    /// it, clearing match 0 and setting firstMatch to 1; part 2 at (2,3) is matched too.
    /// </summary>
    private void UpdateFromMatrix(Cursor2 part, int index)
    {
        int row = part.CurrentRow;
        if (row == currentRow)
        {
            int column = part.CurrentColumn;
            if (column == currentColumn)
            {
                matches[index] = true;
                return;
            }
            if (column > currentColumn)
            {
                matches[index] = false;
                return;
            }
            currentColumn = column;
        }
        else if (row < currentRow)
        {
            currentRow = row;
            currentColumn = part.CurrentColumn;
        }
        else
        {
            matches[index] = false;
            return;
        }
        matches[index] = true;
        if (firstMatch < index)
        {
            matches.SetRange(firstMatch, index, false);
            firstMatch = index;
        }
    }

    /// <summary>
    /// Same merge for a row vector's element at (row, column), where row is the target row: a
    /// candidate on a later row is replaced outright; otherwise only the column decides, and an
    /// equal column joins the current matches without clearing.
    /// </summary>
    private void UpdateFromRowVector(int row, int column, int index)
    {
        if (currentRow > row)
        {
            currentRow = row;
            currentColumn = column;
            matches[index] = true;
            if (firstMatch < index)
            {
                matches.SetRange(firstMatch, index, false);
                firstMatch = index;
            }
        }
        else
        {
            if (column > currentColumn)
            {
                matches[index] = false;
                return;
            }
            matches[index] = true;
            if (column < currentColumn)
            {
                currentColumn = column;
                if (firstMatch < index)
                {
                    matches.SetRange(firstMatch, index, false);
                    firstMatch = index;
                }
            }
        }
    }

    /// <summary>
    /// Merges a column vector's element at its own row in the target column: a later row is not
    /// matched, an earlier row replaces the candidate, and on the same row a smaller column
    /// replaces it.
    /// </summary>
    private void UpdateFromColumnVector(int row, int column, int index)
    {
        if (row > currentRow)
        {
            matches[index] = false;
            return;
        }
        matches[index] = true;
        if (row < currentRow)
        {
            currentRow = row;
            currentColumn = column;
            if (firstMatch < index)
            {
                matches.SetRange(firstMatch, index, false);
                firstMatch = index;
            }
        }
        else if (column < currentColumn)
        {
            currentColumn = column;
            if (firstMatch < index)
            {
                matches.SetRange(firstMatch, index, false);
                firstMatch = index;
            }
        }
    }

    /// <summary>
    /// Restarts every row vector from its first element for the candidate row and keeps the
    /// smallest column among them and the current candidate column; firstMatch begins at
    /// matrixCount, so only row-vector flags are cleared when a smaller column wins.
    /// </summary>
    private void RescanRowVectors()
    {
        firstMatch = matrixCount;
        for (int index = matrixCount; index < rowVectorLimit; index++)
        {
            Cursor2 part = parts[index];
            part.Reset();
            if (part.MoveNext())
            {
                present[index] = true;
                int column = part.CurrentColumn;
                if (column == currentColumn)
                {
                    matches[index] = true;
                }
                else if (column < currentColumn)
                {
                    currentColumn = column;
                    matches[index] = true;
                    if (firstMatch < index)
                    {
                        matches.SetRange(firstMatch, index, false);
                        firstMatch = index;
                    }
                }
                else if (firstMatch == index)
                {
                    firstMatch++;
                }
            }
            else
            {
                present[index] = false;
                matches[index] = false;
                if (firstMatch == index)
                {
                    firstMatch++;
                }
            }
        }
    }

    public override bool SeekLinear(int index)
    {
        // Example: with columnCount 4, index 9 seeks row 2, column 1.
        return SeekPosition(index / columnCount, index % columnCount);
    }

    public override void Reset()
    {
        base.Reset();
        // Row -1 with the column at columnCount makes the next MoveNext wrap to row 0, column 0.
        currentRow = -1;
        currentColumn = columnCount;
    }

    /// <summary>
    /// Advances to the next cell in row-major order that some part holds, returning false past the
    /// last row.
    /// </summary>
    public override bool MoveNext()
    {
        Cursor2 part;
        // A pending part index is resolved from that part alone: a present part is sought through
        // SeekPosition at the cell its position gives (a row vector at column 0 of its row), an
        // exhausted column vector is restarted on the next row, and pending is cleared in every
        // branch.
        if (pending > -1)
        {
            part = parts[pending];
            if (part.IsColumnVector)
            {
                if (present[pending])
                {
                    pending = -1;
                    return SeekPosition(currentRow, part.CurrentColumn);
                }
                currentRow++;
                if (currentRow < rowCount)
                {
                    part.Reset();
                    if (part.MoveNext())
                    {
                        pending = -1;
                        return SeekPosition(currentRow, part.CurrentColumn);
                    }
                }
            }
            else if (part.IsRowVector)
            {
                if (present[pending])
                {
                    pending = -1;
                    return SeekPosition(part.CurrentRow, 0);
                }
            }
            else if (present[pending])
            {
                pending = -1;
                return SeekPosition(part.CurrentRow, part.CurrentColumn);
            }
            pending = -1;
            return false;
        }
        current = null;
        int row;
        // Target cell: the next column, or column 0 of the next row once the row is used up; with
        // columnCount 4, (1,3) advances to (2,0) and sets newRow.
        int column = currentColumn + 1;
        bool newRow;
        if (column >= columnCount)
        {
            row = currentRow + 1;
            if (row >= rowCount)
            {
                return false;
            }
            newRow = true;
            column = 0;
        }
        else
        {
            row = currentRow;
            newRow = false;
        }
        currentRow = rowCount;
        currentColumn = columnCount;
        firstMatch = 0;
        for (int index = 0; index < matrixCount; index++)
        {
            part = parts[index];
            // Parts that matched the previous cell step forward; present parts that did not match
            // keep their position and compete again; exhausted parts only push firstMatch along.
            if (matches[index])
            {
                if (part.MoveNext())
                {
                    UpdateFromMatrix(part, index);
                }
                else
                {
                    present[index] = false;
                    matches[index] = false;
                    if (firstMatch == index)
                    {
                        firstMatch++;
                    }
                }
            }
            else if (present[index])
            {
                UpdateFromMatrix(part, index);
            }
            else if (firstMatch == index)
            {
                firstMatch++;
            }
        }
        if (rowVectorLimit > matrixCount)
        {
            for (int index = matrixCount; index < rowVectorLimit; index++)
            {
                part = parts[index];
                // Row vectors repeat on every row, so a new row restarts each from its first
                // element; within a row they advance like matrix parts.
                if (newRow)
                {
                    part.Reset();
                    if (part.MoveNext())
                    {
                        present[index] = true;
                        UpdateFromRowVector(row, part.CurrentColumn, index);
                    }
                    else
                    {
                        present[index] = false;
                        matches[index] = false;
                        if (firstMatch == index)
                        {
                            firstMatch++;
                        }
                    }
                }
                else if (matches[index])
                {
                    if (part.MoveNext())
                    {
                        UpdateFromRowVector(row, part.CurrentColumn, index);
                    }
                    else
                    {
                        present[index] = false;
                        matches[index] = false;
                        if (firstMatch == index)
                        {
                            firstMatch++;
                        }
                    }
                }
                else if (present[index])
                {
                    UpdateFromRowVector(row, part.CurrentColumn, index);
                }
                else if (firstMatch == index)
                {
                    firstMatch++;
                }
            }
        }
        // Column vectors are only re-merged when a new row starts or the candidate has moved past
        // the target row; otherwise their flags from the previous step are kept.
        if (newRow || currentRow > row)
        {
            if (rowVectorLimit < parts.Length)
            {
                for (int index = rowVectorLimit; index < parts.Length; index++)
                {
                    part = parts[index];
                    if (matches[index])
                    {
                        if (part.MoveNext())
                        {
                            UpdateFromColumnVector(part.CurrentRow, column, index);
                        }
                        else
                        {
                            present[index] = false;
                            matches[index] = false;
                            if (firstMatch == index)
                            {
                                firstMatch++;
                            }
                        }
                    }
                    else if (present[index])
                    {
                        UpdateFromColumnVector(part.CurrentRow, column, index);
                    }
                    else if (firstMatch == index)
                    {
                        firstMatch++;
                    }
                }
            }
        }
        // Same row-vector clamp as at the end of SeekPosition.
        if (currentRow > row && rowVectorLimit > matrixCount)
        {
            if (currentRow > row + 1)
            {
                currentRow = row + 1;
                if (firstMatch < parts.Length)
                {
                    matches.SetRange(firstMatch, parts.Length, false);
                }
                currentColumn = columnCount;
            }
            RescanRowVectors();
            return true;
        }
        return firstMatch < parts.Length;
    }

    /// <summary>
    /// With column vectors present the row is taken through an ExternSheetRef over this whole
    /// cursor; otherwise each part supplies its own row and a BoundedSequence combines them with
    /// the same scale and context.
    /// </summary>
    public override Cursor2 SplitHorizontal(int row)
    {
        if (rowVectorLimit < parts.Length)
        {
            return new ExternSheetRef(Layout(), Order(), this, row);
        }
        Cursor2[] rows = new Cursor2[parts.Length];
        for (int index = 0; index < parts.Length; index++)
        {
            rows[index] = parts[index].Row(row);
        }
        return new BoundedSequence(Layout(), Order(), rows, scale, context);
    }

    /// <summary>
    /// Follows the same split as SplitHorizontal, windowing the ExternSheetRef row with start and
    /// end.
    /// </summary>
    public override Cursor2 CreateSubset(int row, int start, int end, ValueKind6 layout, ValueKind4 order)
    {
        if (rowVectorLimit < parts.Length)
        {
            return new ExternSheetRef(layout, order, this, row).WindowWith(start, end, false, layout, order);
        }
        Cursor2[] ranges = new Cursor2[parts.Length];
        for (int index = 0; index < parts.Length; index++)
        {
            ranges[index] = parts[index].RowRange(row, start, end);
        }
        return new BoundedSequence(layout, order, ranges, scale, context);
    }

    /// <summary>
    /// The column counterpart: when row vectors are present, the column goes through a
    /// ColumnIterator; otherwise each part gives its own column.
    /// </summary>
    public override Cursor2 SplitVertical(int column)
    {
        if (rowVectorLimit > matrixCount)
        {
            return new ColumnIterator(Layout(), Order(), this, column);
        }
        Cursor2[] columns = new Cursor2[parts.Length];
        for (int index = 0; index < parts.Length; index++)
        {
            columns[index] = parts[index].Column(column);
        }
        return new BoundedSequence(Layout(), Order(), columns, scale, context);
    }

    public override Cursor2 SeekAndBuild(int column, int start, int end, ValueKind6 layout, ValueKind4 order)
    {
        if (rowVectorLimit > matrixCount)
        {
            return new ColumnIterator(layout, order, this, column).WindowWith(start, end, true, layout, order);
        }
        Cursor2[] ranges = new Cursor2[parts.Length];
        for (int index = 0; index < parts.Length; index++)
        {
            ranges[index] = parts[index].ColumnRange(column, start, end);
        }
        return new BoundedSequence(layout, order, ranges, scale, context);
    }

    /// <summary>
    /// On first use the bounds are computed and an empty result returns this cursor unchanged; once
    /// bit 128 is set the cursor is wrapped in an ArrayFormulaNode without that check.
    /// </summary>
    public override Cursor2 WrapSelection(EvalContext3 evalContext)
    {
        if ((layoutFlags & 128) == 0)
        {
            ComputeBounds();
            if (lastRow < 0)
            {
                return this;
            }
        }
        return new ArrayFormulaNode(this, new CellCursor3(this, cursorState), evalContext);
    }

    public override bool IsFlatRow
    {
        get { return false; }
    }

    public override bool IsFlatColumn
    {
        get { return false; }
    }

    public override int RowCount
    {
        get { return rowCount; }
    }

    public override int ColumnCount
    {
        get { return columnCount; }
    }

    public override int CellCount
    {
        get { return rowCount * columnCount; }
    }

    public override int CurrentRow
    {
        get { return currentRow; }
    }

    public override int CurrentColumn
    {
        get { return currentColumn; }
    }

    public override int CurrentIndex
    {
        get { return currentRow * columnCount + currentColumn; }
    }

    /// <summary>
    /// Reports bit 128, which ComputeBounds sets.
    /// </summary>
    public override bool IsSpanned
    {
        get { return (layoutFlags & 128) != 0; }
    }

    /// <summary>
    /// Each bound getter computes all four bounds on first access; later reads return the stored
    /// values.
    /// </summary>
    public override int FirstRow
    {
        get
        {
            if ((layoutFlags & 128) == 0)
            {
                ComputeBounds();
            }
            return firstRow;
        }
    }

    public override int LastRow
    {
        get
        {
            if ((layoutFlags & 128) == 0)
            {
                ComputeBounds();
            }
            return lastRow;
        }
    }

    public override int FirstColumn
    {
        get
        {
            if ((layoutFlags & 128) == 0)
            {
                ComputeBounds();
            }
            return firstColumn;
        }
    }

    public override int LastColumn
    {
        get
        {
            if ((layoutFlags & 128) == 0)
            {
                ComputeBounds();
            }
            return lastColumn;
        }
    }

    /// <summary>
    /// Sets bit 128 first, then derives bounds from the parts. When row vectors exist the rows are
    /// the full range 0..rowCount-1, and with column vectors as well the columns are full too;
    /// otherwise the varying axis is the union of the parts' bounds, where -1 marks an empty part.
    /// </summary>
    private void ComputeBounds()
    {
        layoutFlags |= 128;
        Cursor2 part;
        if (rowVectorLimit > matrixCount)
        {
            firstRow = 0;
            lastRow = rowCount - 1;
            if (rowVectorLimit < parts.Length)
            {
                firstColumn = 0;
                lastColumn = columnCount - 1;
                return;
            }
            // parts[0] is read unconditionally, so the cursor needs at least one part.
            part = parts[0];
            firstColumn = part.FirstColumn;
            lastColumn = part.LastColumn;
            for (int index = 1; index < parts.Length; index++)
            {
                part = parts[index];
                // A -1 first column is replaced by the next part's value, and later -1 values
                // never lower it.
                if (firstColumn < 0)
                {
                    firstColumn = part.FirstColumn;
                }
                else
                {
                    int column = part.FirstColumn;
                    if (column > -1 && column < firstColumn)
                    {
                        firstColumn = column;
                    }
                }
                lastColumn = Math.Max(lastColumn, part.LastColumn);
            }
            return;
        }
        // Without row vectors the columns are the full range and only the rows are merged.
        firstColumn = 0;
        lastColumn = columnCount - 1;
        part = parts[0];
        firstRow = part.FirstRow;
        lastRow = part.LastRow;
        for (int index = 1; index < parts.Length; index++)
        {
            part = parts[index];
            if (firstRow < 0)
            {
                firstRow = part.FirstRow;
            }
            else
            {
                int row = part.FirstRow;
                if (row > -1 && row < firstRow)
                {
                    firstRow = row;
                }
            }
            // Math.Max passes over the -1 of empty parts unless all are empty. Example: first rows
            // -1, 3, 1 and last rows -1, 5, 4 give rows 1..5.
            lastRow = Math.Max(lastRow, part.LastRow);
        }
    }
}
