/*
 * Walks a window of rowSpan rows starting at rowOffset, reading and writing one cell per row
 * through rows[row][column]. The fields start and end clip that window to the rows array, and
 * current is the cursor position. Callers pass indexes relative to the window, which are shifted
 * by rowOffset. The default value is picked lazily through counter.SelectKey, falling back to
 * source.ZeroElement(). Writes of explicit values go through counter.RecordKey, and each default
 * fill calls counter.Tick. When transposed is set, the row/column overloads use the column
 * coordinate. Resolve collapses the window into a broadcast, a single-value range or a typed
 * array.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Permissions;

internal sealed class CellRangeCursor2 : ICellRange
{
    private readonly Cursor2 source;

    private readonly FormulaValue2[][] rows;

    private readonly CallCounter counter;

    private readonly int rowSpan;

    private readonly int width;

    private readonly bool relativeRow;

    private readonly bool relativeColumn;

    private readonly bool transposed;

    private int baseRow;

    private int baseColumn;

    private int rowOffset;

    private int columnOffset;

    private int current;

    private int column;

    private int start;

    private int end;

    private FormulaValue2 defaultValue;

    private FormulaValue2 currentValue;

    private bool defaultPending = true;

    public CellRangeCursor2(FormulaValue2[][] rows, Cursor2 source, FormulaValue2 defaultValue, int rowOffset, int columnOffset, int rowSpan, int width, int baseRow, int baseColumn, bool relativeRow, bool relativeColumn, CallCounter counter, bool transposed)
    {
        this.rows = rows;
        this.source = source;
        this.counter = counter;
        // A null default leaves defaultPending set, so SetDefault runs on first need.
        if (defaultValue != null)
        {
            SetDefault(defaultValue);
        }
        else
        {
            defaultPending = true;
        }
        this.rowOffset = rowOffset;
        this.columnOffset = columnOffset;
        this.rowSpan = rowSpan;
        this.width = width;
        this.baseRow = baseRow;
        this.baseColumn = baseColumn;
        this.relativeRow = relativeRow;
        this.relativeColumn = relativeColumn;
        // Clips the window, so rowOffset -2 with rowSpan 5 over 10 rows gives start 0 and end 3; a
        // column offset outside the width empties it by setting end to start.
        start = Math.Max(0, this.rowOffset);
        end = Math.Min(this.rows.Length, this.rowOffset + this.rowSpan);
        if (this.columnOffset < 0 || this.columnOffset >= this.width)
        {
            end = start;
        }
        this.transposed = transposed;
    }

    public ICellRange Union(Cursor2 other)
    {
        // Copies the current window state, including any shifts made by Add, onto another source.
        return new CellRangeCursor2(rows, other, defaultValue, rowOffset, columnOffset, rowSpan, width, baseRow, baseColumn, relativeRow, relativeColumn, counter, transposed);
    }

    public ICellRange Intersect(Cursor2 other)
    {
        // Same as Union except that the transposed flag is inverted.
        return new CellRangeCursor2(rows, other, defaultValue, rowOffset, columnOffset, rowSpan, width, baseRow, baseColumn, relativeRow, relativeColumn, counter, !transposed);
    }

    public void Clear()
    {
        // Positions just before the first row so the next IsEmpty call examines start.
        current = start - 1;
    }

    /// <summary>
    /// Despite its name, advances current to the next row whose cell differs from the default, or
    /// to any row while the default is still pending. It returns true when such a row is found and
    /// false once end is reached. Rows that do not exist yet are allocated with width cells and
    /// reported with a null currentValue, so this call mutates rows.
    /// </summary>
    public bool IsEmpty()
    {
        current++;
        if (current >= end)
        {
            return false;
        }
        if (rows[current] == null)
        {
            rows[current] = new FormulaValue2[width];
            currentValue = null;
            return true;
        }
        currentValue = rows[current][column];
        if (defaultPending || currentValue != defaultValue)
        {
            return true;
        }
        current++;
        if (current < end)
        {
            do
            {
                if (rows[current] == null)
                {
                    rows[current] = new FormulaValue2[width];
                    currentValue = null;
                    return true;
                }
                currentValue = rows[current][column];
                if (defaultPending || currentValue != defaultValue)
                {
                    return true;
                }
                current++;
            }
            while (current != end);
            return false;
        }
        return false;
    }

    public bool Overlaps(int row, int col)
    {
        return Contains(transposed ? col : row);
    }

    public bool Contains(int index)
    {
        // Moves to the first non-default row at or after the index, not necessarily the index
        // itself: with rowOffset 2 and index 3, current becomes 4 and IsEmpty scans from row 5. An
        // index past end parks the cursor at end.
        index += rowOffset;
        if (index > end)
        {
            current = end;
            return false;
        }
        if (index < start)
        {
            current = start - 1;
            return IsEmpty();
        }
        // Re-asking for the current row answers without moving.
        if (index == current)
        {
            return current < end;
        }
        current = index - 1;
        return IsEmpty();
    }

    [SpecialName]
    public FormulaValue2 Style()
    {
        return currentValue;
    }

    [SpecialName]
    public int RowCount()
    {
        if (!transposed)
        {
            // Converts the cursor back to window coordinates; only one of RowCount and ColumnCount
            // is nonzero, depending on transposed.
            return current - rowOffset;
        }
        return 0;
    }

    [SpecialName]
    public int ColumnCount()
    {
        if (!transposed)
        {
            return 0;
        }
        return current - rowOffset;
    }

    [SpecialName]
    public int Index()
    {
        return current - rowOffset;
    }

    public Cursor2 Resolve(EvalContext3 context, ValueKind6 kind, ValueKind4 valueKind)
    {
        // Once the counter is exhausted, building is handed to CellCursor3.BuildNode with the
        // whole window.
        if (counter.IsExhausted())
        {
            return CellCursor3.BuildNode(kind, valueKind, rows, width, defaultValue, rowOffset, columnOffset, rowSpan, 1, baseRow, baseColumn, relativeRow, relativeColumn);
        }
        int first = start;
        // Any missing row or null cell in the window makes the result null.
        for (; first < end; first++)
        {
            if (rows[first] == null || rows[first][column] == null)
            {
                return null;
            }
        }
        if (start >= end)
        {
            return new BroadcastArray(defaultValue, kind, valueKind, rowSpan, 1);
        }
        // Trims leading rows that hold the default; if none remain, the window is a broadcast of
        // the default.
        first = start;
        do
        {
            if (rows[first][column] != defaultValue)
            {
                break;
            }
            first++;
        }
        while (first != end);
        if (first == end)
        {
            return new BroadcastArray(defaultValue, kind, valueKind, rowSpan, 1);
        }
        // Trims trailing default rows; when only one row differs, a single-cell range at that row
        // is returned.
        int last = end - 1;
        if (first == last)
        {
            return new CellRange3(kind, valueKind, rows[first][column], defaultValue, rowSpan, 1, first - rowOffset, 0, baseRow, baseColumn, relativeRow, relativeColumn, false);
        }
        do
        {
            if (rows[last][column] != defaultValue)
            {
                break;
            }
            last--;
        }
        while (last != first);
        if (last == first)
        {
            return new CellRange3(kind, valueKind, rows[first][column], defaultValue, rowSpan, 1, first - rowOffset, 0, baseRow, baseColumn, relativeRow, relativeColumn, false);
        }
        // Copies rows first..last into values, with values[0] and the last slot set first. With
        // first 2 and last 5, values has 4 slots: rows 2 and 5 go in first, then the loop fills
        // slots 2 and 1 from rows 4 and 3.
        FormulaValue2[] values = new FormulaValue2[last - first + 1];
        FormulaValue2 value = rows[first][column];
        values[0] = value;
        bool uniform = false;
        bool integral = false;
        // The uniform flag starts true only when the first and last items share the Double or
        // Boolean kind. For doubles, integral also needs the first number to equal its int cast.
        // Interior items can clear both flags, and the flags then choose how BuildTypedArray types
        // the array.
        ValueKind4 itemKind = value.nqj();
        if (itemKind == ValueKind4.Double)
        {
            double firstNumber = ((NumberValue)(object)value).aiuj();
            value = rows[last][column];
            values[last - first] = value;
            if (value.nqm())
            {
                uniform = true;
                itemKind = ValueKind4.Double;
                if (firstNumber == (int)firstNumber && ((NumberValue)(object)value).aiuj() == ((NumberValue)(object)value).aiuk())
                {
                    integral = true;
                }
            }
        }
        else if (itemKind == ValueKind4.Boolean)
        {
            value = rows[last][column];
            values[last - first] = value;
            if (value.nqj() == ValueKind4.Boolean)
            {
                uniform = true;
                itemKind = ValueKind4.Boolean;
            }
        }
        else
        {
            values[last - first] = rows[last][column];
        }
        last--;
        if (last > first)
        {
            do
            {
                if (integral)
                {
                    value = rows[last][column];
                    values[last - first] = value;
                    if (value.nqj() != ValueKind4.Double)
                    {
                        integral = false;
                        uniform = false;
                    }
                    else if (((NumberValue)(object)value).aiuj() != ((NumberValue)(object)value).aiuk())
                    {
                        integral = false;
                    }
                }
                else if (uniform)
                {
                    value = rows[last][column];
                    values[last - first] = value;
                    if (value.nqj() != itemKind)
                    {
                        uniform = false;
                    }
                }
                else
                {
                    values[last - first] = rows[last][column];
                }
                last--;
            }
            while (last != first);
        }
        // The offset passed, rowOffset - first, places the trimmed array back at its position in
        // the window.
        return new MatchCursor(kind, valueKind, ValueConverter2.BuildTypedArray(values, 0, values.Length, null, itemKind, integral), true, rowOffset - first, rowSpan, defaultValue, baseRow, relativeRow, false);
    }

    public ICellRange Offset(int index)
    {
        // Applies only when not transposed; Shift is the transposed counterpart.
        if (transposed)
        {
            return this;
        }
        index += rowOffset;
        // An index outside the window yields a 1x1 NoOpBus holding the current default; otherwise
        // a cursor over that single row array is returned.
        if (index < start || index >= end)
        {
            return new NoOpBus(defaultValue, 1, 1);
        }
        return new CellRangeCursor3(rows[index], source, defaultValue, columnOffset, 1, baseColumn, false, relativeColumn, counter);
    }

    public ICellRange Shift(int index)
    {
        if (!transposed)
        {
            return this;
        }
        int row = index + rowOffset;
        if (row < start || row >= end)
        {
            return new NoOpBus(defaultValue, 1, 1);
        }
        return new CellRangeCursor3(rows[row], source, defaultValue, columnOffset, 1, baseColumn, false, relativeColumn, counter);
    }

    public void Add(EvalContext3 context)
    {
        // Shifts the window by the distance between the context position and the base position,
        // then re-clips it. With baseRow 3, context row 7 and rowOffset 0, rowOffset becomes 4.
        if (relativeRow && context.adrq != baseRow)
        {
            rowOffset += context.adrq - baseRow;
            start = Math.Max(0, rowOffset);
            end = Math.Min(rows.Length, rowOffset + rowSpan);
        }
        if (relativeColumn && context.adrr != baseColumn)
        {
            columnOffset += context.adrr - baseColumn;
            if (columnOffset < 0 || columnOffset >= width)
            {
                end = start;
            }
        }
    }

    public void Move(int row, int col)
    {
        SetRowCount(transposed ? col : row);
    }

    /// <summary>
    /// Writes the default into the current cell unconditionally and into each null cell up to the
    /// target, ticking the counter per write. It then reads currentValue at the target, whose row
    /// must exist. With current 3 and target 6, row 3 is overwritten, rows 4 and 5 are filled only
    /// if null, and current ends at 6.
    /// </summary>
    public void SetRowCount(int index)
    {
        index += rowOffset;
        if (index <= current)
        {
            return;
        }
        if (defaultPending)
        {
            SetDefault(source.ZeroElement());
        }
        rows[current][column] = defaultValue;
        counter.Tick();
        current++;
        if (current < index)
        {
            do
            {
                if (rows[current][column] == null)
                {
                    rows[current][column] = defaultValue;
                    counter.Tick();
                }
                current++;
            }
            while (current != index);
        }
        currentValue = rows[current][column];
    }

    /// <summary>
    /// Like SetRowCount, but fills through the end of the window and leaves current at end.
    /// </summary>
    public void Normalize()
    {
        if (current >= end)
        {
            return;
        }
        if (defaultPending)
        {
            SetDefault(source.ZeroElement());
        }
        rows[current][column] = defaultValue;
        counter.Tick();
        current++;
        if (current >= end)
        {
            return;
        }
        do
        {
            if (rows[current][column] == null)
            {
                rows[current][column] = defaultValue;
                counter.Tick();
            }
            current++;
        }
        while (current != end);
    }

    public void ApplyStyle(FormulaValue2 value)
    {
        // The value RecordKey returns, not the argument, is what gets stored and exposed through
        // Style.
        currentValue = counter.RecordKey(value);
        rows[current][column] = currentValue;
    }

    public FormulaValue2 GetStyle(int row, int col)
    {
        return GetStyleAt(transposed ? col : row);
    }

    /// <summary>
    /// Indexes outside the window read as the default, resolving it if still pending; a missing row
    /// is allocated and reads as null.
    /// </summary>
    public FormulaValue2 GetStyleAt(int index)
    {
        index += rowOffset;
        if (index < start || index >= end)
        {
            if (defaultPending)
            {
                SetDefault(source.ZeroElement());
            }
            return defaultValue;
        }
        if (rows[index] == null)
        {
            rows[index] = new FormulaValue2[width];
            return null;
        }
        return rows[index][column];
    }

    public void Resize(int row, int col)
    {
        if (defaultPending)
        {
            SetDefault(source.ZeroElement());
        }
        // Writes at index plus rowOffset without checking against the window.
        rows[row + rowOffset][column] = defaultValue;
        counter.Tick();
    }

    public void SetStyle(int index)
    {
        if (defaultPending)
        {
            SetDefault(source.ZeroElement());
        }
        rows[index + rowOffset][column] = defaultValue;
        counter.Tick();
    }

    public void FillStyle(int row, int col, FormulaValue2 value)
    {
        rows[row + rowOffset][column] = counter.RecordKey(value);
    }

    public void SetStyleAt(int index, FormulaValue2 value)
    {
        rows[index + rowOffset][column] = counter.RecordKey(value);
    }

    /// <summary>
    /// Clearing defaultPending first ensures the default is selected from the counter only once.
    /// </summary>
    private void SetDefault(FormulaValue2 value)
    {
        defaultPending = false;
        defaultValue = counter.SelectKey(value);
    }
}
