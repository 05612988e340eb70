/*
 * Presents one line of an ArrayGrid as a vector of length entries, starting at grid index start
 * and read at column (minus offsets[index] when bit 16384 is set). The shape is length×1 when bit
 * 4096 is set and 1×length otherwise. Initialize clamps the window to the grid as
 * firstFound..lastFound. ResolveBounds later trims these to the outermost passing entries and sets
 * 2048, while MarkEmpty sets 8192 and 2048 with both bounds -1. MoveNext and HasIndex walk
 * position through that range and fill currentValue. Slicing returns this, a copy sharing the
 * grid, an ArrayReference or a BroadcastArray.
 */
using System;

internal sealed class RangeCursor : CursorBase
{
    /// <summary>
    /// Read through grid.tzt(i) for the entry count at index i, grid.tzt(i, c) for a value, and
    /// grid.tzt() as the bound that indices must stay below.
    /// </summary>
    private readonly ArrayGrid grid;

    /// <summary>
    /// Number of elements in the view. Below 2, the view holds its single value in currentValue and
    /// never enumerates.
    /// </summary>
    private readonly int length;

    /// <summary>
    /// Per-index column shifts, indexed by absolute grid index. They are read only when bit 16384
    /// is set, and the constructor sets that bit only for a non-empty array.
    /// </summary>
    private readonly int[] offsets;

    /// <summary>
    /// Initialize treats a column at or above this limit as outside the grid.
    /// </summary>
    private readonly int columnLimit;

    /// <summary>
    /// Absolute grid index of element 0. It may be negative, in which case the leading elements
    /// fall before the grid and read as thj.
    /// </summary>
    private int start;

    private int column;

    /// <summary>
    /// Absolute indices bounding the entries to visit. They hold the clamped window after
    /// Initialize, the outermost passing entries after ResolveBounds, and -1 for both once the view
    /// is empty.
    /// </summary>
    private int firstFound;

    private int lastFound;

    /// <summary>
    /// Value of a single-element view, or of the entry last reached by MoveNext, HasIndex or
    /// ResolveBounds.
    /// </summary>
    private FormulaValue2 currentValue;

    /// <summary>
    /// Absolute grid index of the enumeration. It sits one before the first candidate until
    /// MoveNext advances it.
    /// </summary>
    private int position;

    /// <summary>
    /// Column of the entry at position after the offset is applied. It stays equal to column when
    /// offsets are off.
    /// </summary>
    private int currentColumn;

    public RangeCursor(ValueKind6 layoutKind, ValueKind4 order, ArrayGrid grid, int start, int column, int[] offsets, bool vertical, int length, FormulaValue2 emptyValue, int baseRow, int baseColumn, bool relativeRow, bool relativeColumn, int columnLimit, bool contiguous)
        : base(layoutKind, order, emptyValue, baseRow, baseColumn, relativeRow, relativeColumn)
    {
        // Bit 4096 marks a vertical line, bit 16384 turns on per-index offsets, and bit 1024 is
        // what IsContiguous reports.
        if (vertical)
        {
            this.layoutFlags |= 4096;
        }
        if (offsets != null && offsets.Length != 0)
        {
            this.layoutFlags |= 16384;
        }
        if (contiguous)
        {
            this.layoutFlags |= 1024;
        }
        this.grid = grid;
        this.length = length;
        this.offsets = offsets;
        this.columnLimit = columnLimit;
        this.start = start;
        this.column = column;
        // Runs last because it reads grid, start, column, length and offsets to set the bounds,
        // position and the 2048 and 8192 bits.
        this.Initialize();
    }

    /// <summary>
    /// Copies the enumeration position and resolved bounds without calling Initialize, so the copy
    /// continues from where the source stands. Only the flags passed in differ.
    /// </summary>
    private RangeCursor(RangeCursor source, int flags) : base(source, flags)
    {
        this.length = source.length;
        this.offsets = source.offsets;
        this.grid = source.grid;
        this.columnLimit = source.columnLimit;
        this.start = source.start;
        this.column = source.column;
        this.firstFound = source.firstFound;
        this.lastFound = source.lastFound;
        this.currentValue = source.currentValue;
        this.position = source.position;
        this.currentColumn = source.currentColumn;
    }

    /// <summary>
    /// Slice copy that takes a new start and length. Rerunning Initialize recomputes position,
    /// bounds and the 2048 and 8192 bits inherited in flags.
    /// </summary>
    private RangeCursor(RangeCursor source, int flags, int start, int length) : base(source, flags)
    {
        this.length = length;
        this.offsets = source.offsets;
        this.grid = source.grid;
        this.columnLimit = source.columnLimit;
        this.start = start;
        this.column = source.column;
        this.currentValue = source.currentValue;
        this.Initialize();
    }

     /// <summary>
     /// Returns a copy with unchanged flags, so the orientation stays as it is. AsRowMajor is the
     /// call that flips bit 4096.
     /// </summary>
     public override Cursor2 Transpose()
    {
        return new RangeCursor(this, this.layoutFlags);
    }


     /// <summary>
     /// The context is not read, and the result is a plain copy.
     /// </summary>
     public override Cursor2 Diagonal(EvalContext3 context)
    {
        return new RangeCursor(this, this.layoutFlags);
    }

     public override Cursor2 AsRowMajor()
    {
        // The XOR toggles bit 4096. For example, length 4 goes from Rows 1, Columns 4 to Rows 4,
        // Columns 1.
        return new RangeCursor(this, this.layoutFlags ^ 4096);
    }

     public override bool IsContiguous()
    {
        return (this.layoutFlags & 1024) != 0;
    }

     public override int Rows()
    {
        if ((this.layoutFlags & 4096) == 0)
        {
            return 1;
        }
        return this.length;
    }

     public override int Columns()
    {
        if ((this.layoutFlags & 4096) == 0)
        {
            return this.length;
        }
        return 1;
    }

     public override int Count()
    {
        return this.length;
    }

     /// <summary>
     /// True for length 0 or 1, the cases Initialize keeps in currentValue.
     /// </summary>
     public override bool IsScalar()
    {
        return this.length < 2;
    }

     public override bool IsColumnVector()
    {
        // A short view counts as both kinds of vector. Otherwise this is true only when bit 4096
        // is clear.
        return this.length < 2 || (this.layoutFlags & 4096) == 0;
    }

     public override bool IsRowVector()
    {
        return this.length < 2 || (this.layoutFlags & 4096) != 0;
    }

     public override FormulaValue2 GetElement(int row, int col)
    {
        // Only the coordinate along the line is used. For example, a vertical view answers
        // GetElement(3, 7) with element 3 and ignores 7.
        return this.ElementAt((this.layoutFlags & 4096) != 0 ? row : col);
    }

     public override FormulaValue2 ElementAt(int index)
    {
        // Single-element views answer from currentValue, and empty views answer thj, before any
        // grid lookup.
        if (this.length < 2)
        {
            return this.currentValue;
        }
        if ((this.layoutFlags & 8192) != 0)
        {
            return thj;
        }
        // Converts to an absolute grid index. With start -2, index 3 reads grid index 1, while
        // index 1 becomes -1, which lies below firstFound and yields thj.
        index += this.start;
        if (index >= this.firstFound && index <= this.lastFound)
        {
            // A one-candidate range is treated as already held in currentValue.
            if (this.firstFound == this.lastFound)
            {
                return this.currentValue;
            }
            // A cell exists only when the index has more entries than the shifted column;
            // otherwise the element reads as thj.
            int count = this.grid.tzt(index);
            if (count > 0)
            {
                int col = this.column;
                if ((this.layoutFlags & 16384) != 0)
                {
                    col -= this.offsets[index];
                }
                if (col > -1 && col < count)
                {
                    return this.grid.tzt(index, col);
                }
            }
        }
        return thj;
    }

     /// <summary>
     /// Rewinds so the next MoveNext examines firstFound first. Single and empty views have nothing
     /// to rewind.
     /// </summary>
     public override void Reset()
    {
        if (this.length < 2 || (this.layoutFlags & 8192) != 0)
        {
            return;
        }
        this.position = this.firstFound - 1;
    }

     public override bool HasElement(int row, int col)
    {
        return this.HasIndex((this.layoutFlags & 4096) != 0 ? row : col);
    }

     public override bool HasIndex(int index)
    {
        if (this.length < 2 || (this.layoutFlags & 8192) != 0)
        {
            return false;
        }
        // The index arrives relative to the view; from here on it is an absolute grid index.
        index += this.start;
        if (index <= this.firstFound)
        {
            // Once bounds are resolved (bit 2048), firstFound is known to pass the check, so its
            // value is loaded without any search.
            if ((this.layoutFlags & 2048) != 0)
            {
                this.position = this.firstFound;
                if ((this.layoutFlags & 16384) != 0)
                {
                    this.currentColumn = this.column - this.offsets[this.position];
                }
                this.currentValue = this.grid.tzt(this.position, this.currentColumn);
                return true;
            }
            if (this.position == this.firstFound)
            {
                return true;
            }
            // Otherwise steps back one index so MoveNext searches forward from firstFound.
            this.position = this.firstFound - 1;
        }
        else
        {
            // Already standing on the requested index inside the range, so the current
            // currentValue is kept.
            if (index == this.position && this.position <= this.lastFound)
            {
                return true;
            }
            this.position = index - 1;
        }
        // MoveNext stops at the first passing entry at or after the requested index and leaves
        // position and currentValue there.
        return this.MoveNext();
    }

     public override bool MoveNext()
    {
        if (this.length < 2 || (this.layoutFlags & 8192) != 0)
        {
            return false;
        }
        // A false return leaves position past lastFound, so later calls keep failing until Reset
        // or HasIndex moves it back.
        this.position++;
        if (this.position <= this.lastFound)
        {
            // A single candidate is treated as already loaded in currentValue.
            if (this.firstFound == this.lastFound)
            {
                return true;
            }
            int count = this.grid.tzt(this.position);
            if (count > 0)
            {
                if ((this.layoutFlags & 16384) != 0)
                {
                    this.currentColumn = this.column - this.offsets[this.position];
                }
                // An entry is taken only if its column lies within the index's entries and the
                // three-argument grid.tzt check with thj returns false.
                if (this.currentColumn > -1 && this.currentColumn < count && !this.grid.tzt(this.position, this.currentColumn, thj))
                {
                    this.currentValue = this.grid.tzt(this.position, this.currentColumn);
                    return true;
                }
            }
            // Skips indices that have no usable entry. Moving past lastFound ends the enumeration.
            while (true)
            {
                this.position++;
                if (this.position > this.lastFound)
                {
                    return false;
                }
                count = this.grid.tzt(this.position);
                if (count > 0)
                {
                    if ((this.layoutFlags & 16384) != 0)
                    {
                        this.currentColumn = this.column - this.offsets[this.position];
                    }
                    if (this.currentColumn > -1 && (this.currentColumn < count && !this.grid.tzt(this.position, this.currentColumn, thj)))
                    {
                        break;
                    }
                }
            }
            this.currentValue = this.grid.tzt(this.position, this.currentColumn);
            return true;
        }
        return false;
    }

     public override FormulaValue2 CurrentElement()
    {
        return this.currentValue;
    }

     public override int CurrentRow()
    {
        if ((this.layoutFlags & 4096) == 0)
        {
            return 0;
        }
        // Relative to the view; for example, start 3 and position 5 give row 2.
        return this.position - this.start;
    }

     public override int CurrentColumn()
    {
        if ((this.layoutFlags & 4096) == 0)
        {
            return this.position - this.start;
        }
        return 0;
    }

     public override int LinearIndex()
    {
        return this.position - this.start;
    }

     public override Cursor2 Row(int row)
    {
        // A short view wraps currentValue, and a vertical view returns the one element on that
        // row. A horizontal view is itself the only row, so row is not checked.
        if (this.length < 2)
        {
            return new ArrayReference(this.currentValue, this.Layout(), this.Order(), this.IsContiguous());
        }
        if ((this.layoutFlags & 4096) != 0)
        {
            return new ArrayReference(this.GetElement(row, 0), this.Layout(), this.Order(), this.IsContiguous());
        }
        return this ;
    }

     public override Cursor2 RowRangeWith(int row, int startColumn, int count, ValueKind6 layoutKind, ValueKind4 order)
    {
        if (this.length < 2)
        {
            return new ArrayReference(this.currentValue, layoutKind, order, this.IsContiguous());
        }
        if ((this.layoutFlags & 4096) != 0)
        {
            return new ArrayReference(this.GetElement(row, 0), layoutKind, order, this.IsContiguous());
        }
        // A request for the whole line returns this when the layout already matches. Otherwise it
        // returns a copy at the same position with recomputed flags.
        if (startColumn == 0 && count == this.length)
        {
            if (this.HasLayout(layoutKind, order))
            {
                return this;
            }
            return new RangeCursor(this, ArrayView.ComputeLayoutFlags(this.layoutFlags, layoutKind, order));
        }
        // Maps to absolute indices. startColumn + count < 1 means the window ends before index 0:
        // with start -5, startColumn 1 and count 3, -4 + 3 = -1, so the result is a 1×count
        // broadcast of thj.
        startColumn += this.start;
        if (startColumn + count < 1 || startColumn >= this.grid.tzt())
        {
            return new BroadcastArray(thj, layoutKind, order, 1, count);
        }
        // A window that partly overlaps the grid becomes a slice, whose Initialize clamps it.
        return new RangeCursor(this, ArrayView.ComputeLayoutFlags(this.layoutFlags, layoutKind, order), startColumn, count);
    }

     public override Cursor2 Column(int col)
    {
        if (this.length < 2)
        {
            return new ArrayReference(this.currentValue, this.Layout(), this.Order(), this.IsContiguous());
        }
        if ((this.layoutFlags & 4096) != 0)
        {
            // A vertical view is its own only column.
            return this ;
        }
        return new ArrayReference(this.GetElement(0, col), this.Layout(), this.Order(), this.IsContiguous());
    }

     public override Cursor2 ColumnRangeWith(int col, int startRow, int count, ValueKind6 layoutKind, ValueKind4 order)
    {
        if (this.length < 2)
        {
            return new ArrayReference(this.currentValue, layoutKind, order, this.IsContiguous());
        }
        if ((this.layoutFlags & 4096) != 0)
        {
            if (startRow == 0 && count == this.length)
            {
                if (this.HasLayout(layoutKind, order))
                {
                    return this;
                }
                return new RangeCursor(this, ArrayView.ComputeLayoutFlags(this.layoutFlags, layoutKind, order));
            }
            // A one-row request returns just that element rather than a slice.
            if (count == 1)
            {
                return new ArrayReference(this.GetElement(startRow, col), layoutKind, order, this.IsContiguous());
            }
            startRow += this.start;
            if (startRow + count < 1 || startRow >= this.grid.tzt())
            {
                return new BroadcastArray(thj, layoutKind, order, count, 1);
            }
            return new RangeCursor(this, ArrayView.ComputeLayoutFlags(this.layoutFlags, layoutKind, order), startRow, count);
        }
        return new ArrayReference(this.GetElement(0, col), layoutKind, order, this.IsContiguous());
    }

     public override Cursor2 SubWith(int row, int col, int rowCount, int colCount, ValueKind6 layoutKind, ValueKind4 order)
    {
        // Only the offset and count along the line are used; the cross-axis values are ignored.
        if ((this.layoutFlags & 4096) != 0)
        {
            return this.ColumnRangeWith(0, row, rowCount, layoutKind, order);
        }
        return this.RowRangeWith(0, col, colCount, layoutKind, order);
    }

     public override Cursor2 WindowWith(int offset, int count, bool vertical, ValueKind6 layoutKind, ValueKind4 order)
    {
        // Returns this only when offset, length and orientation all match. Otherwise a slice is
        // built and bit 4096 is forced to the requested orientation.
        if (offset == 0 && count == this.length && vertical == ((this.layoutFlags & 4096) != 0))
        {
            if (this.HasLayout(layoutKind, order))
            {
                return this;
            }
            return new RangeCursor(this, ArrayView.ComputeLayoutFlags(this.layoutFlags, layoutKind, order));
        }
        offset += this.start;
        // A window lying wholly before index 0, or starting at or past grid.tzt(), holds only thj
        // and is returned as a broadcast in the requested shape.
        if (offset + count < 1 || offset >= this.grid.tzt())
        {
            if (vertical)
            {
                return new BroadcastArray(thj, layoutKind, order, count, 1);
            }
            return new BroadcastArray(thj, layoutKind, order, 1, count);
        }
        RangeCursor window = new RangeCursor(this, ArrayView.ComputeLayoutFlags(this.layoutFlags, layoutKind, order), offset, count);
        window.SetFlag(4096, vertical);
        return window;
    }

     public override bool ContainsElement(FormulaValue2 value)
    {
        // Compares against currentValue for a short view and against thj otherwise; grid entries
        // are not examined.
        return ArrayView.SameElement(value, this.length < 2 ? this.currentValue : thj);
    }

     public override void Prepare(EvalContext3 context)
    {
        // When adrq or adrr differs from the stored thk or thl, each relative axis (256 for adrq,
        // 512 for adrr) shifts by the difference. In a vertical view 256 moves start and 512 moves
        // column; in a horizontal view the roles swap. For example, a vertical view with thk 10
        // and adrq 12 moves start by 2.
        if ((this.layoutFlags & 4096) != 0)
        {
            if ((this.layoutFlags & 256) != 0 && context.adrq != this.thk)
            {
                this.start += context.adrq - this.thk;
                this.thk = context.adrq;
                if ((this.layoutFlags & 512) != 0 && context.adrr != this.thl)
                {
                    this.column += context.adrr - this.thl;
                    this.thl = context.adrr;
                }
                // Initialize rederives the bounds and rewinds the enumeration for the shifted
                // window.
                this.Initialize();
                return;
            }
            if ((this.layoutFlags & 512) != 0 && context.adrr != this.thl)
            {
                this.column += context.adrr - this.thl;
                this.thl = context.adrr;
                this.Initialize();
                return;
            }
        }
        else
        {
            if ((this.layoutFlags & 512) != 0 && context.adrr != this.thl)
            {
                this.start += context.adrr - this.thl;
                this.thl = context.adrr;
                if ((this.layoutFlags & 256) != 0 && context.adrq != this.thk)
                {
                    this.column += context.adrq - this.thk;
                    this.thk = context.adrq;
                }
                this.Initialize();
                return;
            }
            if ((this.layoutFlags & 256) != 0 && context.adrq != this.thk)
            {
                this.column += context.adrq - this.thk;
                this.thk = context.adrq;
                this.Initialize();
            }
        }
    }

     public override bool HasCurrent()
    {
        // Bit 2048 is set once bounds are resolved, and MarkEmpty sets it too.
        return (this.layoutFlags & 2048) != 0;
    }

     public override int FirstRow()
    {
        // Bounds are trimmed lazily on the first request. Results are relative to start, and -1
        // when the view is empty.
        if ((this.layoutFlags & 2048) == 0)
        {
            this.ResolveBounds();
        }
        if ((this.layoutFlags & 8192) == 0)
        {
            if ((this.layoutFlags & 4096) == 0)
            {
                return 0;
            }
            // For example, start 3 with the first passing entry at grid index 5 gives 2.
            return this.firstFound - this.start;
        }
        return -1;
    }

     public override int LastRow()
    {
        if ((this.layoutFlags & 2048) == 0)
        {
            this.ResolveBounds();
        }
        if ((this.layoutFlags & 8192) == 0)
        {
            if ((this.layoutFlags & 4096) == 0)
            {
                return 0;
            }
            return this.lastFound - this.start;
        }
        return -1;
    }

     public override int FirstColumn()
    {
        if ((this.layoutFlags & 2048) == 0)
        {
            this.ResolveBounds();
        }
        if ((this.layoutFlags & 8192) == 0)
        {
            if ((this.layoutFlags & 4096) == 0)
            {
                return this.firstFound - this.start;
            }
            return 0;
        }
        return -1;
    }

     public override int LastColumn()
    {
        if ((this.layoutFlags & 2048) == 0)
        {
            this.ResolveBounds();
        }
        if ((this.layoutFlags & 8192) == 0)
        {
            if ((this.layoutFlags & 4096) == 0)
            {
                return this.lastFound - this.start;
            }
            return 0;
        }
        return -1;
    }

     public override int FirstIndex()
    {
        if ((this.layoutFlags & 2048) == 0)
        {
            this.ResolveBounds();
        }
        if ((this.layoutFlags & 8192) == 0)
        {
            return this.firstFound - this.start;
        }
        return -1;
    }

     public override int LastIndex()
    {
        if ((this.layoutFlags & 2048) == 0)
        {
            this.ResolveBounds();
        }
        if ((this.layoutFlags & 8192) == 0)
        {
            return this.lastFound - this.start;
        }
        return -1;
    }

     public override bool TryGetBounds(EvalContext3 context, int[] bounds)
    {
        // With a relative axis, the searched region starts at this cursor's index shifted by
        // alwr.StartRow - thk or alwr.StartColumn - thl. Along the line it spans cblr() or cbls()
        // plus length - 1; across the line it spans the area count. ArrayCursor.FindBounds
        // performs the search.
        if ((this.layoutFlags & 256) != 0 || (this.layoutFlags & 512) != 0)
        {
            int lineCount;
            int rowStart;
            int rowCount;
            int columnStart;
            int columnCount;
            if ((this.layoutFlags & 4096) != 0)
            {
                if ((this.layoutFlags & 256) != 0)
                {
                    rowStart = this.start + context.alwr.StartRow - this.thk;
                    rowCount = context.alwr.cblr() + this.length - 1;
                }
                else
                {
                    rowStart = this.start;
                    rowCount = this.length;
                }
                if ((this.layoutFlags & 512) != 0)
                {
                    columnStart = this.column + context.alwr.StartColumn - this.thl;
                    columnCount = context.alwr.cbls();
                }
                else
                {
                    columnStart = this.column;
                    columnCount = 1;
                }
                return ArrayCursor.FindBounds(this.grid, rowStart, columnStart, this.offsets, rowCount, columnCount, thj, bounds);
            }
            // A horizontal view passes line-first coordinates to FindBounds, so the results are
            // swapped below into row-first order.
            int lineStart;
            if ((this.layoutFlags & 512) != 0)
            {
                lineStart = this.start + context.alwr.StartColumn - this.thl;
                lineCount = context.alwr.cbls() + this.length - 1;
            }
            else
            {
                lineStart = this.start;
                lineCount = this.length;
            }
            int crossStart, crossCount;
            if ((this.layoutFlags & 256) != 0)
            {
                crossStart = this.column + context.alwr.StartRow - this.thk;
                crossCount = context.alwr.cblr();
            }
            else
            {
                crossStart = this.column;
                crossCount = 1;
            }
            if (ArrayCursor.FindBounds(this.grid, lineStart, crossStart, this.offsets, lineCount, crossCount, thj, bounds))
            {
                // lineCount is reused as a temporary to swap [0] with [1] and [2] with [3].
                lineCount = bounds[0];
                bounds[0] = bounds[1];
                bounds[1] = lineCount;
                lineCount = bounds[2];
                bounds[2] = bounds[3];
                bounds[3] = lineCount;
                return true;
            }
            return false;
        }
        // Without relative axes, ResolveBounds supplies [firstRow, firstColumn, lastRow,
        // lastColumn], all relative to start.
        if ((this.layoutFlags & 2048) == 0)
        {
            this.ResolveBounds();
        }
        if ((this.layoutFlags & 8192) != 0)
        {
            return false;
        }
        if ((this.layoutFlags & 4096) != 0)
        {
            bounds[0] = this.firstFound - this.start;
            bounds[1] = 0;
            bounds[2] = this.lastFound - this.start;
            bounds[3] = 0;
        }
        else
        {
            bounds[0] = 0;
            bounds[1] = this.firstFound - this.start;
            bounds[2] = 0;
            bounds[3] = this.lastFound - this.start;
        }
        return true;
    }

     public override bool TryGetIndices(EvalContext3 context, int[] indices)
    {
        if ((this.layoutFlags & 256) != 0 || (this.layoutFlags & 512) != 0)
        {
            int[] bounds = new int[4];
            int lineCount, crossCount, lineStart, crossStart;
            if ((this.layoutFlags & 4096) != 0)
            {
                if ((this.layoutFlags & 256) != 0)
                {
                    lineStart = this.start + context.alwr.StartRow - this.thk;
                    lineCount = context.alwr.cblr() + this.length - 1;
                }
                else
                {
                    lineStart = this.start;
                    lineCount = this.length;
                }
                if ((this.layoutFlags & 512) != 0)
                {
                    crossStart = this.column + context.alwr.StartColumn - this.thl;
                    crossCount = context.alwr.cbls();
                }
                else
                {
                    crossStart = this.column;
                    crossCount = 1;
                }
            }
            else
            {
                if ((this.layoutFlags & 512) != 0)
                {
                    lineStart = this.start + context.alwr.StartColumn - this.thl;
                    lineCount = context.alwr.cbls() + this.length - 1;
                }
                else
                {
                    lineStart = this.start;
                    lineCount = this.length;
                }
                if ((this.layoutFlags & 256) != 0)
                {
                    crossStart = this.column + context.alwr.StartRow - this.thk;
                    crossCount = context.alwr.cblr();
                }
                else
                {
                    crossStart = this.column;
                    crossCount = 1;
                }
            }
            if (ArrayCursor.FindBounds(this.grid, lineStart, crossStart, this.offsets, lineCount, crossCount, thj, bounds))
            {
                if ((this.layoutFlags & 4096) != 0)
                {
                    indices[0] = bounds[0] * crossCount + bounds[1];
                    indices[1] = bounds[2] * crossCount + bounds[3];
                }
                else
                {
                    indices[0] = bounds[1] * lineCount + bounds[0];
                    indices[1] = bounds[3] * lineCount + bounds[2];
                }
                return true;
            }
            return false;
        }
        if ((this.layoutFlags & 2048) == 0)
        {
            this.ResolveBounds();
        }
        // lastFound is negative only after MarkEmpty.
        if (this.lastFound < 0)
        {
            return false;
        }
        indices[0] = this.firstFound - this.start;
        indices[1] = this.lastFound - this.start;
        return true;
    }

     public override FormulaValue2 FillDense(double[] values, EvalContext3 context, GraphicStyleFlags style)
    {
        // Single and empty views are handled without enumeration. When style.IsHidden() is false,
        // the result is length as a NumberValue, or NumberValue.aiuh below length 2. Otherwise
        // FillFromRow spreads the one value over length slots.
        if (this.length < 2 || (this.layoutFlags & 8192) != 0)
        {
            if (!style.IsHidden())
            {
                if (this.length >= 2)
                {
                    return new NumberValue(this.length);
                }
                return NumberValue.aiuh;
            }
            return this.FillFromRow(values, this.length < 2 ? this.currentValue : thj, context, style, this.length);
        }
        return base.FillDense(values, context, style);
    }

     public override ErrorValue FillJagged(double[][] values, EvalContext3 context, GraphicStyleFlags style)
    {
        // A vertical view fills a temporary of min(values.Length, length) entries and copies it
        // into column 0 of each row. A horizontal view fills values[0] directly.
        double[] row = (this.layoutFlags & 4096) != 0 ? new double[Math.Min(values.Length, this.length)] : values[0];
        FormulaValue2 result;
        // FillDense runs with the locked flag cleared, and the flag is set again afterwards.
        if (style.IsLocked())
        {
            style.SetLocked(false);
            result = this.FillDense(row, context, style);
            style.SetLocked(true);
        }
        else
        {
            result = this.FillDense(row, context, style);
        }
        // An error result from FillDense is returned unchanged; null means success.
        if (result.nqn())
        {
            return (ErrorValue)result;
        }
        if ((this.layoutFlags & 4096) != 0)
        {
            for (int index = 0; index < row.Length; index++)
            {
                values[index][0] = row[index];
            }
        }
        return null;
    }

     public override int NextIndex(EvalContext3 context, bool exact)
    {
        // Returns the relative index of the first element whose nql(context).nqn() is true, or -1
        // if there is none. Short and empty views test only their single value.
        if (this.length < 2)
        {
            if (!this.currentValue.nql(context).nqn())
            {
                return -1;
            }
            return 0;
        }
        if ((this.layoutFlags & 8192) != 0)
        {
            if (!thj.nql(context).nqn())
            {
                return -1;
            }
            return 0;
        }
        // Every gap reads as thj, so thj is tested at most once. checkEmpty stays true until that
        // test has been made.
        bool checkEmpty = true;
        // A gap before firstFound makes element 0 thj; for example, start 0 and firstFound 2 leave
        // indices 0 and 1 empty.
        if (this.firstFound > this.start)
        {
            if (thj.nql(context).nqn())
            {
                return 0;
            }
            checkEmpty = false;
        }
        for (int index = this.firstFound; index <= this.lastFound; index++)
        {
            int count = this.grid.tzt(index);
            if (count > 0)
            {
                int col = this.column;
                if ((this.layoutFlags & 16384) != 0)
                {
                    col -= this.offsets[index];
                }
                if (col > -1 && col < count)
                {
                    // Cells are tested only when grid.tzv(index) is Mixed or Text. Other indices
                    // are passed over without the gap test.
                    if (this.grid.tzv(index) != ValueKind.Mixed && this.grid.tzv(index) != ValueKind.Text || !this.grid.tzt(index, col).nql(context).nqn())
                    {
                        continue;
                    }
                    return index - this.start;
                }
            }
            // An index with no usable cell reads as thj, and only the first such index is tested.
            if (checkEmpty)
            {
                if (thj.nql(context).nqn())
                {
                    return index - this.start;
                }
                checkEmpty = false;
            }
        }
        // Covers the trailing gap: for example, start 0, length 6 and lastFound 3 make index 4 the
        // first trailing element.
        if (checkEmpty && this.lastFound - this.start + 1 < this.length && thj.nql(context).nqn())
        {
            return this.lastFound - this.start + 1;
        }
        return -1;
    }

    /// <summary>
    /// Moves firstFound up and lastFound down to the outermost entries that exist, lie in column
    /// range and fail the three-argument grid.tzt check, then sets 2048. The do-while relies on
    /// Initialize leaving firstFound at most lastFound.
    /// </summary>
    private void ResolveBounds()
    {
        int col = this.column;
        do
        {
            int count = this.grid.tzt(this.firstFound);
            if (count > 0)
            {
                if ((this.layoutFlags & 16384) != 0)
                {
                    col = this.column - this.offsets[this.firstFound];
                }
                if (col > -1 && col < count && !this.grid.tzt(this.firstFound, col, thj))
                {
                    // Searches backward only when more than one candidate remains.
                    if (this.lastFound > this.firstFound)
                    {
                        do
                        {
                            count = this.grid.tzt(this.lastFound);
                            if (count > 0)
                            {
                                if ((this.layoutFlags & 16384) != 0)
                                {
                                    col = this.column - this.offsets[this.lastFound];
                                }
                                if (col > -1 && col < count && !this.grid.tzt(this.lastFound, col, thj))
                                {
                                    this.layoutFlags |= 2048;
                                    return;
                                }
                            }
                            this.lastFound--;
                        } while (this.lastFound != this.firstFound);
                        // col was last computed for lastFound, so it is recomputed for firstFound
                        // before the value is cached.
                        if ((this.layoutFlags & 16384) != 0)
                        {
                            col = this.column - this.offsets[this.firstFound];
                        }
                    }
                    // A single passing entry is cached here; MoveNext and ElementAt read it when
                    // firstFound equals lastFound.
                    this.currentValue = this.grid.tzt(this.firstFound, col);
                    this.layoutFlags |= 2048;
                    return;
                }
            }
            this.firstFound++;
        } while (this.firstFound <= this.lastFound);
        // No entry passes, so the view becomes empty.
        this.MarkEmpty();
    }

    private void MarkEmpty()
    {
        // 10240 is 8192 | 2048, meaning empty and resolved, so later calls skip ResolveBounds.
        this.layoutFlags |= 10240;
        this.firstFound = -1;
        this.lastFound = -1;
    }

    private void Initialize()
    {
        this.position = this.start - 1;
        this.currentColumn = this.column;
        // The view is empty when the column is out of range, or the whole window lies before index
        // 0 (start <= -length, e.g. start -3 with length 3), or the window starts at or past
        // grid.tzt().
        if (this.column >= this.columnLimit || this.column < 0 || this.start <= -this.length || this.start >= this.grid.tzt())
        {
            this.currentValue = thj;
            this.MarkEmpty();
            return;
        }
        // Cases with only one usable index: a short view, a window starting at the last grid
        // index, or a window ending exactly at index 0 (start + length == 1, e.g. start -4 with
        // length 5).
        if (this.length < 2 || this.start == this.grid.tzt() - 1)
        {
            this.position = this.start;
        }
        else if (this.start + this.length == 1)
        {
            this.position = 0;
        }
        if (this.position >= this.start)
        {
            if ((this.layoutFlags & 16384) != 0)
            {
                this.currentColumn -= this.offsets[this.position];
            }
            if (this.currentColumn < 0 || this.currentColumn >= this.grid.tzt(this.position))
            {
                this.currentValue = thj;
                this.MarkEmpty();
                return;
            }
            // A short view keeps its value in currentValue but is flagged empty, so enumeration
            // yields nothing.
            if (this.length < 2)
            {
                this.MarkEmpty();
                this.currentValue = this.grid.tzt(this.position, this.currentColumn);
                return;
            }
            // If the three-argument grid.tzt check returns true for the only candidate, the view
            // is empty.
            if (this.grid.tzt(this.position, this.currentColumn, thj))
            {
                this.currentValue = thj;
                this.MarkEmpty();
                return;
            }
            // One passing entry: the bounds collapse to it, marked resolved and not empty. Masking
            // with -8193 clears bit 8192.
            this.layoutFlags |= 2048;
            this.layoutFlags &= -8193;
            this.currentValue = this.grid.tzt(this.position, this.currentColumn);
            this.firstFound = this.position;
            this.lastFound = this.position;
            return;
        }
        // Masking with -10241 clears 8192 and 2048 and leaves trimming to ResolveBounds. For
        // example, start -2, length 5 and grid.tzt() 10 give firstFound 0 and lastFound 2.
        this.layoutFlags &= -10241;
        this.firstFound = Math.Max(0, this.start);
        this.lastFound = Math.Min(this.start + this.length, this.grid.tzt()) - 1;
    }
}
