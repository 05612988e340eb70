using System;

///<summary>
///Represents a range with 2D dynamic data arrangement.
///</summary>
internal sealed class CellCursor3 : ICellRange
{
    private readonly Cursor2 border;
    private readonly FormulaValue2[][] data;
    private readonly CallCounter counter;
    private readonly int rowCount;
    private readonly int columnCount;
    private readonly int sectionLength;
    private readonly bool shiftRows;
    private readonly bool shiftColumns;
    private int appliedRowShift;
    private int appliedColumnShift;
    private int rowOffset;
    private int columnOffset;
    private int currentRow;
    private int currentColumn;
    private int firstRow;
    private int endRow;
    private int firstColumn;
    private int endColumn;
    private FormulaValue2 defaultValue;
    private FormulaValue2[] currentLine;
    private FormulaValue2 currentValue;
    private bool defaultPending = true;

    ///<summary>
    ///Constructor
    ///</summary>
    public CellCursor3(Cursor2 area, FormulaValue2 defaultCell)
    {
        border = area;
        rowOffset = (-area.FirstRow());
        columnOffset = (-area.FirstColumn());
        // Rows and columns are stored zero-based: the offsets are the negated first row and
        // column, so area row r sits at data[r + rowOffset]. For example, FirstRow 3 and LastRow 7
        // give offset -3 and 5 row slots.
        data = new FormulaValue2[area.LastRow() + rowOffset + 1][];
        sectionLength = area.LastColumn() + columnOffset + 1;
        // The counter's limit is the full slot count of the grid, rows times section length, and
        // Resolve compares the filled area against it.
        counter = new CallCounter(data.Length * sectionLength);
        rowCount = area.Rows();
        columnCount = area.Columns();
        if (defaultCell != null)
        {
            SetDefault(defaultCell);
        }
        else
        {
            // A null default is resolved lazily from the border's zero element the first time a
            // cell has to be compared or filled.
            defaultPending = true;
        }
        shiftRows = false;
        shiftColumns = false;
        appliedRowShift = 0;
        appliedColumnShift = 0;
        firstRow = 0;
        firstColumn = 0;
        endColumn = sectionLength;
        endRow = data.Length;
    }

    ///<summary>
    ///Constructor
    ///</summary>
    ///<param name="ctoData">The data</param>
    ///<param name="area">Range</param>
    ///<param name="defautlCell">The default Cell</param>
    ///<param name="lineLength">The length of each section</param>
    ///<param name="areaRowCount">Row count of the range</param>
    ///<param name="areaColumnCount">Column count of the range</param>
    ///<param name="leftColumnIndex">Row offset of the range in the data</param>
    ///<param name="topRowIndex">Column offset of the range in the data</param>
    ///<param name="rowShift">Row shift</param>
    ///<param name="columnShift">Column shift</param>
    ///<param name="shiftAsRow">Whether shift as row</param>
    ///<param name="shiftAsColumn">Whether shift as column</param>
    public CellCursor3(FormulaValue2[][] ctoData, Cursor2 area, FormulaValue2 defautlCell, int lineLength, int areaRowCount, int areaColumnCount, int leftColumnIndex, int topRowIndex,
        int rowShift, int columnShift, bool shiftAsRow, bool shiftAsColumn)
    {
        data = ctoData;
        border = area;
        counter = new CallCounter(data.Length * lineLength);
        if (defautlCell != null)
        {
            SetDefault(defautlCell);
        }
        else
        {
            defaultPending = true;
        }
        rowCount = areaRowCount;
        columnCount = areaColumnCount;
        sectionLength = lineLength;
        rowOffset = leftColumnIndex;
        columnOffset = topRowIndex;
        shiftRows = shiftAsRow;
        shiftColumns = shiftAsColumn;
        appliedRowShift = rowShift;
        appliedColumnShift = columnShift;
        // The visible window is clipped to the stored data: the start is clamped at zero and the
        // end at the array bounds, so shifted offsets never index outside data.
        firstRow = Math.Max(0, rowOffset);
        firstColumn = Math.Max(columnOffset, 0);
        endColumn = Math.Min(sectionLength, (columnOffset + columnCount));
        // If the column window is empty after clipping, endRow is set equal to firstRow, so the
        // enumeration produces no rows at all.
        if (firstColumn < endColumn)
        {
            endRow = Math.Min(data.Length, (rowOffset + rowCount));
        }
        else
        {
            endRow = firstRow;
        }
    }

    ///<summary>
    ///Clone a new CellArea with another border
    ///</summary>
    ///<param name="area">The new border</param>
    public ICellRange Union(Cursor2 area)
    {
        // Every storage and shift field is passed straight through, and the data array itself is
        // shared, so writes through the clone are visible here.
        return new CellCursor3(data, area, defaultValue, sectionLength, rowCount, columnCount,
          rowOffset, columnOffset, appliedRowShift, appliedColumnShift, shiftRows, shiftColumns);
    }

    ///<summary>
    ///Clone a new One Dimensional CellArea as row
    ///Normal SeriesCellArea could not do that.
    ///</summary>
    ///<param name="area"></param>
    public ICellRange Intersect(Cursor2 area)
    {
        // The new cursor is sized from the new area, and each non-null source cell at [i][j] is
        // copied to target position [j][i].
        CellCursor3 result = new CellCursor3(area, area.ZeroElement());
        FormulaValue2[][] targetData = result.data;
        for (int i = data.Length - 1; i >= 0; i--)
        {
            FormulaValue2[] cell0 = data[i];
            if (cell0 != null)
            {
                for (int j = cell0.Length - 1; j >= 0; j--)
                {
                    if (cell0[j] != null)
                    {
                        FormulaValue2[] cell1 = targetData[j];
                        if (cell1 == null)
                        {
                            // A missing row array is allocated and stored into targetData before
                            // the copied cell is written.
                            cell1 = new FormulaValue2[result.sectionLength];
                            targetData[j] = cell1;
                        }
                        cell1[i] = cell0[j];
                    }
                }
            }
        }
        return result;
    }

    ///<summary>
    ///Reset the enumerator.
    ///</summary>
    public void Clear()
    {
        currentRow = firstRow;
        // When the row window is empty, the column is parked at endColumn, so the cursor is
        // already past the end.
        if (currentRow >= endRow)
        {
            currentColumn = endColumn;
            return;
        }
        currentLine = data[currentRow];
        if (currentLine == null)
        {
            currentLine = new FormulaValue2[sectionLength];
            data[currentRow] = currentLine;
        }
        // The column starts one before the first cell because IsEmpty advances the column before
        // it reads.
        currentColumn = firstColumn - 1;
    }

    ///<summary>
    ///Move the current cell to next, in Enumerator mode.
    ///</summary>
    public bool IsEmpty()
    {
        // Try walk through a cylinder
        if (MoveNextInLine())
        {
            return true;
        }

        // Try enumerate to next section
        currentRow++;
        if (currentRow >= endRow)
        {
            return false;
        }
        currentLine = data[currentRow];
        currentColumn = firstColumn;
        // A missing row is allocated on the spot and reported as a hit with a null value, so
        // callers can fill it.
        if (currentLine == null)
        {
            // Not have values at all in this section
            currentLine = new FormulaValue2[sectionLength];
            data[currentRow] = currentLine;
            currentValue = null;
            return true;
        }
        // Try to read columns in this section
        currentValue = currentLine[currentColumn];
        if (defaultPending)
        {
            // The default must be resolved before the first reference comparison, otherwise a null
            // default would make every null cell look like a skip.
            SetDefault(border.ZeroElement());
        }
        if (!ReferenceEquals(currentValue, defaultValue))
        {
            return true;
        }
        // Try Walk through the whole section (lines)
        if (MoveNextInLine())
        {
            return true;
        }
        // Try Enumerator through all sessions
        currentRow++;
        // This check uses equality rather than >=, which relies on currentRow never passing endRow
        // by more than one step.
        if (currentRow == endRow)
        {
            return false;
        }
        do
        {
            currentLine = data[currentRow];
            currentColumn = firstColumn;
            if (currentLine == null)
            {
                // Not have values at all in this section
                currentLine = new FormulaValue2[sectionLength];
                data[currentRow] = currentLine;
                currentValue = null;
                return true;
            }
            // Try to read columns in this section
            currentValue = currentLine[currentColumn];
            if (!ReferenceEquals(currentValue, defaultValue))
            {
                return true;
            }
            if (MoveNextInLine())
            {
                return true;
            }
            currentRow++;
        } while (currentRow != endRow);
        return false;
    }

    ///<summary>
    ///Walk a cylinder.
    ///For inner use.
    ///</summary>
    private bool MoveNextInLine()
    {
        // Advances within the current row only, skipping cells that hold the default instance. On
        // false, currentColumn is left at endColumn.
        currentColumn++;
        if (currentColumn >= endColumn)
        {
            return false;
        }
        currentValue = currentLine[currentColumn];
        if (defaultPending)
        {
            SetDefault(border.ZeroElement());
        }
        if (!ReferenceEquals(currentValue, defaultValue))
        {
            return true;
        }
        // Try Walk through the whole section (lines)
        currentColumn++;
        if (currentColumn == endColumn)
        {
            return false;
        }
        do
        {
            currentValue = currentLine[currentColumn];
            if (!ReferenceEquals(currentValue, defaultValue))
            {
                return true;
            }
            currentColumn++;
        } while (currentColumn != endColumn);
        return false;
    }

    ///<summary>
    ///Move the current cell to some place, in Enumerator mode.
    ///</summary>
    public bool Overlaps(int row, int column)
    {
        // The arguments are range-relative. They are converted to storage indices, and a column
        // past the window wraps to the start of the next row.
        row += rowOffset;
        if (row >= endRow)
        {
            currentColumn = endColumn;
            return false;
        }
        if (row < firstRow)
        {
            row = firstRow;
            // When the row is before the window, the column is reset to columnOffset and then
            // clamped to firstColumn below.
            column = columnOffset;
        }
        else
        {
            column += columnOffset;
            if (column >= endColumn)
            {
                row++;
                column = columnOffset;
                if (row >= endRow)
                {
                    currentColumn = endColumn;
                    return false;
                }
            }
        }
        if (column < firstColumn)
        {
            column = firstColumn;
        }
        if (row == currentRow)
        {
            if (column == currentColumn)
            {
                return true;
            }
            currentColumn = column;
        }
        else
        {
            currentRow = row;
            currentLine = data[row];
            currentColumn = column;
            if (currentLine == null)
            {
                // The row allocated here is stored back into data, like the row allocated in
                // IsEmpty.
                currentLine = new FormulaValue2[sectionLength];
                data[row] = currentLine;
                currentValue = null;
                return true;
            }
        }
        currentValue = currentLine[currentColumn];
        if (defaultPending)
        {
            SetDefault(border.ZeroElement());
        }
        if (!ReferenceEquals(currentValue, defaultValue))
        {
            return true;
        }
        // If the target cell holds the default, the cursor advances to the next non-default cell
        // instead of stopping there.
        return IsEmpty();
    }

    ///<summary>
    ///Move the current cell to some place, in Enumerator mode.
    ///</summary>
    ///<param name="index"></param>
    public bool Contains(int index)
    {
        // A flat index is row-major over the range. For example, with columnCount 4, index 9 maps
        // to row 2, column 1.
        return Overlaps((index / columnCount), (index % columnCount));
    }

    ///<summary>
    ///Get the current cell
    ///</summary>
    public FormulaValue2 Style
    {
        get
        {
            return currentValue;
        }
    }

    ///<summary>
    ///Get the row index of the current cell
    ///</summary>
    public int RowCount
    {
        get
        {
            return currentRow - rowOffset;
        }
    }

    ///<summary>
    ///Get the column index of the current cell
    ///</summary>
    public int ColumnCount
    {
        get
        {
            return currentColumn - columnOffset;
        }
    }

    ///<summary>
    ///Get the index of the current cell
    ///</summary>
    public int Index
    {
        get
        {
            // The same row-major layout as Contains, computed from the storage position with both
            // offsets removed.
            return (((currentRow - rowOffset) * columnCount) + currentColumn) - columnOffset;
        }
    }

    public Cursor2 Resolve(EvalContext3 iSeriesFormula, ValueKind6 kind, ValueKind4 valueKind)
    {
        // Compaction runs only once the counter reports it is exhausted. Until then, null tells
        // the caller to keep this cursor.
        if (!counter.IsExhausted())
        {
            return null;
        }

        FormulaValue2 lastCell = null;
        int areaRowcount, areaColumnCount;
        int maxAreaTypeLength;
        if (iSeriesFormula.IsArrayFormula)
        {
            areaRowcount = border.Rows();
            areaColumnCount = border.Columns();
            if (border.IsSparse() && (!iSeriesFormula.ArrayRange.IsRowFixed()))
            {
                // A sparse border under an array formula whose rows are not fixed grows by the
                // array height minus one. A dense border grows its columns the same way.
                areaRowcount += (iSeriesFormula.ArrayRange.RowCount() - 1);
            }
            if (border.IsDense() && (!iSeriesFormula.ArrayRange.IsColumnFixed()))
            {
                areaColumnCount += (iSeriesFormula.ArrayRange.ColumnCount() - 1);
            }
            maxAreaTypeLength = (areaRowcount * areaColumnCount);
        }
        else
        {
            maxAreaTypeLength = border.Count();
        }

        int maxLength;
        if (maxAreaTypeLength > counter.GetLimit())
        {
            if (defaultValue == null)
            {
                defaultValue = border.OneElement();
                if (defaultValue == null)
                {
                    return null;
                }
            }
            lastCell = defaultValue;
            // Area slots beyond the counter's limit were never written, so they count as default
            // cells. For example, an area of 100, a limit of 60 and 10 recorded defaults give
            // maxLength 50.
            maxLength = maxAreaTypeLength - counter.GetLimit() + counter.GetCount(lastCell);
        }
        else
        {
            lastCell = counter.GetMostUsed();
            if (lastCell == null)
            {
                lastCell = defaultValue;
            }
            maxLength = counter.GetCount(lastCell);
        }

        // If the most common value fills less than half of the slots, a plain array grid is built.
        // Otherwise a sparse node is built around that value as its default.
        if ((maxLength << 1) < counter.GetLimit())
        {
            return new ArrayCursor(kind, valueKind, ValueConverter2.BuildArrayGrid(data, defaultValue), rowOffset, columnOffset, null, rowCount, columnCount, lastCell, appliedRowShift, appliedColumnShift, shiftRows, shiftColumns, sectionLength, false);
        }

        if (lastCell == null)
        {
            lastCell = defaultValue;
        }
        return BuildNode(kind, valueKind, data, sectionLength, lastCell, rowOffset, columnOffset, rowCount, columnCount, appliedRowShift, appliedColumnShift, shiftRows, shiftColumns);
    }

    /// <summary>
    /// Finds the first row holding any cell other than the default and trims each row to its
    /// non-default span. The result is a broadcast, leaf, range or array node, depending on how
    /// many rows remain.
    /// </summary>
    internal static Cursor2 BuildNode(ValueKind6 kind, ValueKind4 valueKind, FormulaValue2[][] ctoData, int columnListCacheSize, FormulaValue2 defaultCell,
        int leftColumnIndex, int topRowIndex, int areaRowCount, int areaColumnCount, int shiftX, int shiftY,
        bool rowShift, bool columnShift)
    {
        int firstColumnIndex = -1;

        int i;
        for (i = 0; i < ctoData.Length; i++)
        {
            FormulaValue2[] values = ctoData[i];
            for (int j = 0; j < columnListCacheSize; j++)
            {
                if (!ReferenceEquals(values[j], defaultCell))
                {
                    firstColumnIndex = j;
                    break;
                }
            }
            if (firstColumnIndex > -1)
            {
                break;
            }
        }
        if (firstColumnIndex == -1)
        {
            // No cell differs from the default, so the whole area collapses to one broadcast
            // value.
            return new BroadcastArray(defaultCell, kind, valueKind, areaRowCount, areaColumnCount);
        }

        // Row slots are counted from the first non-default row onward. Rows that hold only
        // defaults leave their slot null.
        IGridBuffer[] cell1s = new IGridBuffer[ctoData.Length - i];
        FormulaValue2[] cells = TrimLine(firstColumnIndex, ctoData[i], columnListCacheSize, defaultCell);
        int maxAreaSize = cells.Length;
        cell1s[0] = ValueConverter2.BuildArrayFromRange(cells, 0, cells.Length, defaultCell);

        // First line must be normal line
        int[] firstColumns = null;// Create when break the same columns line
        int lastRowIndex = i;
        for (int j = i + 1; j < ctoData.Length; j++)
        {
            FormulaValue2[] cellLine = ctoData[j];
            for (int cl = 0; cl < columnListCacheSize; cl++)
            {
                if (!ReferenceEquals(cellLine[cl], defaultCell))
                {
                    lastRowIndex = j;
                    if (firstColumns != null)
                    {
                        firstColumns[j - i] = cl;
                    }
                    else if (cl != firstColumnIndex)
                    {
                        // Not normal line
                        firstColumns = new int[ctoData.Length - i];
                        ArrayUtil.FillInts(firstColumns, 0, j - i, firstColumnIndex);

                        firstColumns[j - i] = cl;
                        // Once per-row starts exist, the width is measured from column zero, so
                        // the first row's start is added to its length.
                        maxAreaSize += firstColumnIndex;
                    }
                    cells = TrimLine(cl, cellLine, columnListCacheSize, defaultCell);
                    cell1s[j - i] = ValueConverter2.BuildArrayFromRange(cells, 0, cells.Length, defaultCell);
                    maxAreaSize = Math.Max(maxAreaSize, cl + cells.Length);
                    break;
                }
            }
        }
        // Only the first row holds data, so a single leaf node covers the area.
        if (lastRowIndex == i)
        {
            return new LeafNode(kind, valueKind, cell1s[0], false, topRowIndex - firstColumnIndex, areaColumnCount,
                i - leftColumnIndex, areaRowCount, defaultCell, shiftX, shiftY, rowShift, columnShift, false);
        }
        // Trailing rows that hold only defaults are cut off, together with their firstColumns
        // entries.
        if (lastRowIndex < ctoData.Length - 1)
        {
            IGridBuffer[] cell1s0 = new IGridBuffer[lastRowIndex - i + 1];
            Array.Copy(cell1s, 0, cell1s0, 0, cell1s0.Length);
            cell1s = cell1s0;
            if (firstColumns != null)
            {
                int[] columnss = new int[cell1s.Length];
                Array.Copy(firstColumns, 0, columnss, 0, columnss.Length);
                firstColumns = columnss;
            }
        }

        if (areaColumnCount == 1)
        {
            return new RangeCursor(kind, valueKind,
                new ArrayGroup(cell1s), leftColumnIndex - i,
                firstColumns == null ? (topRowIndex - firstColumnIndex) : topRowIndex,
                firstColumns, true,
                areaRowCount, defaultCell, shiftX, shiftY, rowShift, columnShift,
                maxAreaSize, false);
        }
        return new ArrayCursor(kind, valueKind, new ArrayGroup(cell1s), leftColumnIndex - i,
                firstColumns == null ? (topRowIndex - firstColumnIndex) : topRowIndex,
                firstColumns, areaRowCount, areaColumnCount, defaultCell, shiftX, shiftY, rowShift, columnShift,
                maxAreaSize, false);
    }

    /// <summary>
    /// Returns the cells from firstIndex through the last non-default cell, or at least one cell.
    /// The input array is returned without copying when firstIndex is zero and the last cell is not
    /// the default.
    /// </summary>
    private static FormulaValue2[] TrimLine(int firstIndex, FormulaValue2[] cells, int cellsCacheCount, FormulaValue2 defaultCell)
    {
        int lastIndex = cellsCacheCount - 1;
        if (lastIndex <= firstIndex)
        {
            if (firstIndex == 0)
            {
                return cells;
            }
            // When the start is at or past the last slot, only that last cell is kept.
            return new FormulaValue2[] { cells[lastIndex] };
        }
        if (ReferenceEquals(cells[lastIndex], defaultCell))
        {
            while (true)
            {
                lastIndex--;
                if (lastIndex == firstIndex)
                {
                    // Scanning back stops at firstIndex, and that cell is kept even if it holds
                    // the default.
                    return new FormulaValue2[] { cells[lastIndex] };
                }
                if (!ReferenceEquals(cells[lastIndex], defaultCell))
                {
                    FormulaValue2[] trimmed = new FormulaValue2[(lastIndex - firstIndex + 1)];
                    Array.Copy(cells, firstIndex, trimmed, 0, trimmed.Length);
                    return trimmed;
                }
            }
        }
        if (firstIndex == 0)
        {
            return cells;
        }
        FormulaValue2[] result = new FormulaValue2[(lastIndex - firstIndex + 1)];
        Array.Copy(cells, firstIndex, result, 0, result.Length); //从此数组复制一系列元素,并将它们粘贴到另一数组中
        return result;
    }

    ///<summary>
    ///Clone a new CellArea by some blocks, a block is a row
    ///</summary>
    ///<param name="row">The index of the row</param>
    public ICellRange Offset(int row)
    {
        row += rowOffset;
        // A row outside the window yields a one-row view that returns only the default. A row
        // inside shares its row array and the counter with this cursor.
        if ((row < firstRow) || (row >= endRow))
        {
            return new NoOpBus(defaultValue, 1, columnCount);
        }
        return new CellRangeCursor3(data[row], border, defaultValue, columnOffset,
          columnCount, appliedColumnShift, false, shiftColumns, counter);
    }

    ///<summary>
    ///Clone a new CellArea by some blocks, a block is a column
    ///</summary>
    ///<param name="column">The index of the column</param>
    public ICellRange Shift(int column)
    {
        column += columnOffset;
        if ((column < firstColumn) || (column >= endColumn))
        {
            return new NoOpBus(defaultValue, rowCount, 1);
        }
        return new CellRangeCursor2(data, border, defaultValue, rowOffset, columnOffset,
          rowCount, sectionLength, appliedRowShift, appliedColumnShift, shiftRows, shiftColumns, counter, false);
    }

    ///<summary>
    ///Shift a dynamic range
    ///</summary>
    ///<param name="iSeriesFormula"></param>
    public void Add(EvalContext3 iSeriesFormula)
    {
        // Shifts are applied as a delta from the last applied context offset, so calling this
        // again with the same context changes nothing.
        if (shiftRows && (iSeriesFormula.RowOffset != appliedRowShift))
        {
            rowOffset += (iSeriesFormula.RowOffset - appliedRowShift);
            appliedRowShift = iSeriesFormula.RowOffset;
            firstRow = Math.Max(0, rowOffset);
            endRow = Math.Min(data.Length, (rowOffset + rowCount));
        }
        if (shiftColumns && (iSeriesFormula.ColumnOffset != appliedColumnShift))
        {
            columnOffset += (iSeriesFormula.ColumnOffset - appliedColumnShift);
            appliedColumnShift = iSeriesFormula.ColumnOffset;
            firstColumn = Math.Max(columnOffset, 0);
            endColumn = Math.Min(sectionLength, (columnOffset + columnCount));
            // A column window emptied by the shift also empties the row window.
            if (firstColumn >= endColumn)
            {
                endRow = firstRow;
            }
        }
    }

    ///<summary>
    ///Enlarge the range with enumerator mode.
    ///Make sure NO cell shift beyond the range.
    ///</summary>
    ///<param name="row">The row index of the current range to move to.</param>
    ///<param name="column">The column index of the current range to move to.</param>
    public void Move(int row, int column)
    {
        // Enlarge rows
        row += rowOffset;
        int position = currentColumn;
        if (row > currentRow)
        {
            if (defaultPending)
            {
                SetDefault(border.ZeroElement());
            }
            // The cell being left is filled with the default only if it is empty.
            if (currentLine[position] == null)
            {
                currentLine[position] = defaultValue;
                counter.Tick();
            }
            position++;

            // Finish current line
            if (position < endColumn)
            {
                do
                {
                    if (currentLine[position] == null)
                    {
                        currentLine[position] = defaultValue;
                        counter.Tick();
                    }
                    position++;
                } while (position != endColumn);
            }

            // Enlarge the range with default values
            int i = (currentRow + 1);
            position = firstColumn;
            if (i < row)
            {
                do
                {
                    currentLine = data[i];
                    if (currentLine == null)
                    {
                        // Enlarge the range with default values, line
                        currentLine = new FormulaValue2[sectionLength];
                        data[i] = currentLine;
                        ArrayUtil.FillObjects(currentLine, firstColumn, endColumn, defaultValue);
                        counter.AddTicks(endColumn - firstColumn);
                    }
                    else
                    {
                        do
                        {
                            if (currentLine[position] == null)
                            {
                                currentLine[position] = defaultValue;
                                counter.Tick();
                            }
                            position++;
                        } while (position != endColumn);
                        position = firstColumn;
                    }
                    i++;
                } while (i != row);
            }

            // Update
            currentRow = i;
            // If the target is beyond the stored rows, the cursor stops past the end with no
            // current line.
            if (i >= data.Length)
            {
                currentValue = null;
                currentColumn = position;
                return;
            }
            currentLine = data[i];
            if (currentLine == null)
            {
                currentLine = new FormulaValue2[sectionLength];
                data[i] = currentLine;
            }
        }

        // Finish last line
        column += columnOffset;
        if (position < column)
        {
            if (defaultPending)
            {
                SetDefault(border.ZeroElement());
            }
            do
            {
                if (currentLine[position] == null)
                {
                    currentLine[position] = defaultValue;
                    counter.Tick();
                }
                position++;
            } while (position != column);
        }
        // The target column may be at sectionLength. In that case there is no cell to read, and
        // the value becomes null.
        currentValue = position < sectionLength ? currentLine[position] : null;
        currentColumn = position;
    }

    public void SetRowCount(int index)
    {
        Move((index / columnCount), (index % columnCount));
    }

    ///<summary>
    ///Enlarge the range with enumerator mode.
    ///Make sure NO cell shift beyond the range.
    ///</summary>
    public void Normalize()
    {
        // Finish current line
        int column = currentColumn;
        if (column < endColumn)
        {
            if (defaultPending)
            {
                SetDefault(border.ZeroElement());
            }
            do
            {
                if (currentLine[column] == null)
                {
                    currentLine[column] = defaultValue;
                    counter.Tick();
                }
                column++;
            } while (column != endColumn);
        }

        // Enlarge the range with default values
        int row = currentRow + 1;
        column = firstColumn;
        if (row < endRow)
        {
            if (defaultPending)
            {
                SetDefault(border.ZeroElement());
            }
            do
            {
                currentLine = data[row];
                if (currentLine == null)
                {
                    // Enlarge the range with default values, line
                    currentLine = new FormulaValue2[sectionLength];
                    data[row] = currentLine;
                    ArrayUtil.FillObjects(currentLine, firstColumn, endColumn, defaultValue);
                    counter.AddTicks(endColumn - firstColumn);
                }
                else
                {
                    do
                    {
                        if (currentLine[column] == null)
                        {
                            currentLine[column] = defaultValue;
                            counter.Tick();
                        }
                        column++;
                    } while (column != endColumn);
                    column = firstColumn;
                }
                row++;
            } while (row != endRow);
        }
        currentRow = row;
        currentColumn = column;
    }


    /// <summary>
    /// Update current cell.
    /// </summary>
    /// <param name="defValue">The new value</param>
    public void ApplyStyle(FormulaValue2 defValue)
    {
        // The counter records the value and returns the instance to store. Keeping that instance
        // allows later reference comparisons to match it.
        currentValue = counter.RecordKey(defValue);
        currentLine[currentColumn] = currentValue;
    }

    ///<summary>
    ///Get one cell
    ///</summary>
    ///<param name="row">The row index of the current range</param>
    ///<param name="column">The column index of the current range</param>
    ///<returns>The cell</returns>
    public FormulaValue2 GetStyle(int row, int column)
    {
        row += rowOffset;
        // This lower bound is zero rather than firstRow, so rows before the window but inside
        // storage are still read directly.
        if ((row < 0) || (row >= endRow))
        {
            if (defaultPending)
            {
                SetDefault(border.ZeroElement());
            }
            return defaultValue;
        }
        column += columnOffset;
        if ((column < firstColumn) || (column >= endColumn))
        {
            if (defaultPending)
            {
                SetDefault(border.ZeroElement());
            }
            return defaultValue;
        }
        if (data[row] == null)
        {
            data[row] = new FormulaValue2[sectionLength];
            // A missing row is allocated, and null is returned for the cell.
            return null;
        }
        return data[row][column];
    }

    ///<summary>
    ///Get one cell
    ///</summary>
    ///<param name="index">The index of the current range</param>
    ///<returns>The cell</returns>
    public FormulaValue2 GetStyleAt(int index)
    {
        return GetStyle((index / columnCount), (index % columnCount));
    }

    ///<summary>
    ///Delete one cell, keeping the array arrangement.
    ///</summary>
    ///<param name="row">The row index of the current range</param>
    ///<param name="column">The column index of the current range</param>
    public void Resize(int row, int column)
    {
        if (defaultPending)
        {
            SetDefault(border.ZeroElement());
        }
        // Deleting a cell stores the default instance. No bounds are checked beyond the array's
        // own checks.
        data[(row + rowOffset)][(column + columnOffset)] = defaultValue;
        counter.Tick();
    }

    ///<summary>
    ///Delete one cell, keeping the array arrangement.
    ///</summary>
    ///<param name="index">The index of the current range</param>
    public void SetStyle(int index)
    {
        Resize((index / columnCount), (index % columnCount));
    }

    ///<summary>
    ///Update one cell directly.
    ///Make sure the PowerArray can shift and the size will not change.
    ///</summary>
    ///<param name="row">The row index of the current range</param>
    ///<param name="column">The column index of the current range</param>
    ///<param name="value">The cell</param>
    public void FillStyle(int row, int column, FormulaValue2 value)
    {
        data[(row + rowOffset)][(column + columnOffset)] = counter.RecordKey(value);
    }

    ///<summary>
    ///Update one cell directly.
    ///Make sure the PowerArray can shift and the size will not change.
    ///</summary>
    ///<param name="index">The index of the current range</param>
    ///<param name="value">The cell</param>
    public void SetStyleAt(int index, FormulaValue2 value)
    {
        FillStyle((index / columnCount), (index % columnCount), value);
    }

    private void SetDefault(FormulaValue2 value)
    {
        defaultPending = false;
        // The counter's SelectKey picks the instance used as the default, so later comparisons of
        // cells against it are by reference.
        this.defaultValue = counter.SelectKey(value);
    }

}
