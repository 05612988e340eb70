/*
 * Presents one column of a jagged two-dimensional formula array as a one-dimensional vertical or
 * horizontal range, taken across a window of the array's rows. Data index i reads array row i +
 * _offsetInArrRow at column _offsetInArrCol, moved back per row by a sub-base when sub-bases are
 * given; positions outside the array or outside a row read as the default value. InitForOffset
 * works out the row bounds whenever the offsets change (construction, Shift, sub-range copies),
 * and InitEdge later trims them to the first and last non-default cells on demand. ResetIterator,
 * MoveNext and MoveToSequence walk only the non-default cells and publish each one through
 * Current. Copies, transposes and sub-ranges share _arr and _subBases and differ only in offsets,
 * count and option flags.
 */
using System;
using System.Linq;

namespace Aspose.Cells.FormulaModel
{
    class RangeDataWrapperArray1DFrom2D : RangeDataWrapper2DCacheableForRangeFormula
    {
        /// <summary>
        /// Flag bits kept in _options next to the base class's flags, such as MASK_SHIFTROW and
        /// MASK_SHIFTCOL, which are also read here. Each one doubles the previous, so the values
        /// are 1024, 2048, 4096, 8192 and 16384.
        /// </summary>
        protected const int MASK_HASVAR = 1024;
        protected const int MASK_EDGEINITED = MASK_HASVAR << 1;
        protected const int MASK_VERTICAL = MASK_EDGEINITED << 1;
        protected const int MASK_EMPTY = MASK_VERTICAL << 1;
        protected const int MASK_SUBBASE = MASK_EMPTY << 1;
        /// <summary>
        /// Marks the highest flag bit this class defines.
        /// </summary>
        protected const int MASK_LASTDEFINED3 = MASK_SUBBASE;

        /// <summary>
        /// Source array shared with every copy and sub-range made from this wrapper. Row lengths
        /// can differ, and cells are read through GetRowLength, ToCalcNode and EqualsValue.
        /// </summary>
        private readonly IFormulaArray2DWrapper _arr;
        /// <summary>
        /// Number of elements in the one-dimensional view. Below two, the view is a single value
        /// kept in _value.
        /// </summary>
        private readonly int _dataCount;
        /// <summary>
        /// Per-row base column, indexed by absolute array row. It is subtracted from
        /// _offsetInArrCol to find the cell within that row, and is used only when MASK_SUBBASE is
        /// set.
        /// </summary>
        private readonly int[] _subBases;
        /// <summary>
        /// Exclusive upper limit for _offsetInArrCol. InitForOffset treats a column at or past it
        /// as empty.
        /// </summary>
        private readonly int _maxArrCount;

        /// <summary>
        /// Array row for data index 0. It can be negative, or lie past the array, when only part of
        /// the window overlaps _arr.
        /// </summary>
        private int _offsetInArrRow;
        /// <summary>
        /// Array column the view reads, before any per-row sub-base is subtracted.
        /// </summary>
        private int _offsetInArrCol;

        /// <summary>
        /// Inclusive bounds in absolute array rows, not data indices. InitForOffset sets them to
        /// the overlap with _arr, and InitEdge narrows them to non-default cells. Both are -1 once
        /// the view is known to be empty.
        /// </summary>
        private int _minEnumerableIndex;
        private int _maxEnumerableIndex;

        /// <summary>
        /// Holds the single value when _dataCount is below two, the cell cached when the bounds
        /// collapse to one row, or otherwise the cell at the iterator's current position.
        /// </summary>
        private IFormulaCalcNode _value;
        /// <summary>
        /// Iterator position as an absolute array row. One less than _minEnumerableIndex means
        /// "before the first element".
        /// </summary>
        private int _arrRowIndex;

        /// <summary>
        /// Column within the current row. Without sub-bases it stays at the value InitForOffset
        /// gave it for every row.
        /// </summary>
        private int _arrColOffset;

        /// <summary>
        /// The flags are set before InitForOffset runs because that method reads MASK_SUBBASE and
        /// MASK_EMPTY. The vertical flag picks whether data indices run down rows or across
        /// columns.
        /// </summary>
        public RangeDataWrapperArray1DFrom2D(RefMode refMode, FormulaNodeType baseType, IFormulaArray2DWrapper arr, int offsetInArrRow, int offsetInArrCol, int[] subBases, bool vertical, int dataCount, IFormulaCalcNode defaultValue, int baseCellRow, int baseCellCol, bool shiftRow, bool shiftCol, int maxColCount, bool hasVar)
            : base(refMode, baseType, defaultValue, baseCellRow, baseCellCol, shiftRow, shiftCol)
        {
            if (vertical)
            {
                this._options |= RangeDataWrapperArray1DFrom2D.MASK_VERTICAL;
            }
            if (subBases != null && subBases.Length != 0)
            {
                this._options |= RangeDataWrapperArray1DFrom2D.MASK_SUBBASE;
            }
            if (hasVar)
            {
                this._options |= RangeDataWrapperArray1DFrom2D.MASK_HASVAR;
            }

            this._arr = arr;
            this._dataCount = dataCount;
            this._subBases = subBases;
            this._maxArrCount = maxColCount;

            this._offsetInArrRow = offsetInArrRow;
            this._offsetInArrCol = offsetInArrCol;

            // Sets the bounds, the empty and edge flags, and for single-row windows the cached
            // value.
            this.InitForOffset();
        }

        /// <summary>
        /// Copies every field, including the iterator position and bounds, while taking new options
        /// and a new count. Callers that change the offset must call InitForOffset on the result.
        /// </summary>
        private RangeDataWrapperArray1DFrom2D(RangeDataWrapperArray1DFrom2D source, int options, int dataCount)
            : base(source, options)
        {
            this._dataCount = dataCount;
            this._subBases = source._subBases;
            this._arr = source._arr;
            this._maxArrCount = source._maxArrCount;

            this._offsetInArrRow = source._offsetInArrRow;
            this._offsetInArrCol = source._offsetInArrCol;

            this._minEnumerableIndex = source._minEnumerableIndex;
            this._maxEnumerableIndex = source._maxEnumerableIndex;

            this._value = source._value;
            this._arrRowIndex = source._arrRowIndex;
            this._arrColOffset = source._arrColOffset;
        }

        public override IRangeDataWrapperFormulaNode GetCopy()
        {
            return new RangeDataWrapperArray1DFrom2D(this, this._options, this._dataCount);
        }

        /// <summary>
        /// relInfo is not used; the result equals GetCopy().
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new RangeDataWrapperArray1DFrom2D(this, this._options, this._dataCount);
        }

        /// <summary>
        /// Only the orientation bit flips, so element i stays element i; a column of five becomes a
        /// row of five.
        /// </summary>
        public override IRangeDataWrapperFormulaNode Transpose()
        {
            return new RangeDataWrapperArray1DFrom2D(this, this._options ^ RangeDataWrapperArray1DFrom2D.MASK_VERTICAL, this._dataCount);
        }

        public override bool ContainsVariableItem
        {
            get
            {
                return (this._options & RangeDataWrapperArray1DFrom2D.MASK_HASVAR) != 0;
            }
        }

        /// <summary>
        /// Vertical views are _dataCount rows by 1 column; horizontal views are 1 row by _dataCount
        /// columns.
        /// </summary>
        public override int RowCount
        {
            get
            {
                return (this._options & RangeDataWrapperArray1DFrom2D.MASK_VERTICAL) != 0 ? this._dataCount : 1;
            }
        }

        public override int ColumnCount
        {
            get
            {
                return (this._options & RangeDataWrapperArray1DFrom2D.MASK_VERTICAL) != 0 ? 1 : this._dataCount;
            }
        }

        public override int DataCount
        {
            get
            {
                return this._dataCount;
            }
        }

        public override bool Single
        {
            get
            {
                return this._dataCount < 2;
            }
        }

        /// <summary>
        /// A view with fewer than two elements counts as both a single row and a single column.
        /// </summary>
        public override bool SingleRow
        {
            get
            {
                return this._dataCount < 2 || (this._options & RangeDataWrapperArray1DFrom2D.MASK_VERTICAL) == 0;
            }
        }

        public override bool SingleColumn
        {
            get
            {
                return this._dataCount < 2 || (this._options & RangeDataWrapperArray1DFrom2D.MASK_VERTICAL) != 0;
            }
        }

        /// <summary>
        /// Only the coordinate along the view's orientation is used; the other one is ignored.
        /// </summary>
        public override IFormulaCalcNode GetValue(int row, int col)
        {
            return this.GetValueBySequence((this._options & RangeDataWrapperArray1DFrom2D.MASK_VERTICAL) != 0 ? row : col);
        }

        /// <summary>
        /// Reads directly and does not move the iterator. Out-of-range indices give _defaultValue
        /// instead of failing.
        /// </summary>
        public override IFormulaCalcNode GetValueBySequence(int dataIndex)
        {
            if (this._dataCount < 2)
            {
                return this._value;
            }
            else if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_EMPTY) != 0)
            {
                // No non-default cell exists, so every position reads as the default.
                return this._defaultValue;
            }

            // Turns the data index into an absolute array row so it can be compared with the
            // bounds. For example, with _offsetInArrRow = 3, data index 2 reads array row 5.
            dataIndex += this._offsetInArrRow;
            // Before InitEdge runs, the bounds are only the overlap with _arr, a superset of the
            // non-default rows, so reads are correct either way.
            if (dataIndex >= this._minEnumerableIndex && dataIndex <= this._maxEnumerableIndex)
            {
                // When one row is left, its cell is returned from _value instead of reading _arr
                // again.
                if (this._minEnumerableIndex == this._maxEnumerableIndex)
                {
                    return this._value;
                }
                int rowLen = this._arr.GetRowLength(dataIndex);
                if (rowLen > 0)
                {
                    int s = this._offsetInArrCol;
                    // With sub-bases, row r reads column _offsetInArrCol - _subBases[r]. For
                    // example, column 4 with a sub-base of 3 reads cell 1 of that row.
                    if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_SUBBASE) != 0)
                    {
                        s -= this._subBases[dataIndex];
                    }
                    // A column before the row start or past its length falls through to the
                    // default.
                    if (s > -1 && s < rowLen)
                    {
                        return this._arr.ToCalcNode(dataIndex, s);
                    }
                }
            }

            return this._defaultValue;
        }

        /// <summary>
        /// Single and empty views have no iteration state to reset. Otherwise the next MoveNext
        /// starts at the lowest bound.
        /// </summary>
        public override void ResetIterator()
        {
            if (this._dataCount < 2 || (this._options & RangeDataWrapperArray1DFrom2D.MASK_EMPTY) != 0)
            {
                return;
            }
            this._arrRowIndex = this._minEnumerableIndex - 1;
        }

        public override bool MoveTo(int row, int col)
        {
            return this.MoveToSequence((this._options & RangeDataWrapperArray1DFrom2D.MASK_VERTICAL) != 0 ? row : col);
        }

        /// <summary>
        /// Positions on the first non-default element at or after dataIndex and returns false if
        /// none remains. The landing position can lie past the requested index, so callers read it
        /// back through DataIndex.
        /// </summary>
        public override bool MoveToSequence(int dataIndex)
        {
            if (this._dataCount < 2 || (this._options & RangeDataWrapperArray1DFrom2D.MASK_EMPTY) != 0)
            {
                return false;
            }

            dataIndex += this._offsetInArrRow;
            // Every index at or before the lower bound lands on the lower bound itself.
            if (dataIndex <= this._minEnumerableIndex)
            {
                // Once edges are initialised, the lower bound is known to hold a non-default cell,
                // so the position is set without scanning.
                if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_EDGEINITED) != 0)
                {
                    this._arrRowIndex = this._minEnumerableIndex;
                    return true;
                }
                else if (this._arrRowIndex == this._minEnumerableIndex)
                {
                    // Already positioned on the lower bound, so nothing needs to move.
                    return true;
                }
                // Steps back one so that MoveNext lands on the lower bound or the next non-default
                // row after it.
                this._arrRowIndex = this._minEnumerableIndex - 1;
            }
            else
            {
                // Repeating a move to the current position keeps the cached _value and skips a
                // fresh scan.
                if (dataIndex == this._arrRowIndex && this._arrRowIndex <= this._maxEnumerableIndex)
                {
                    return true;
                }
                // One before the target, so MoveNext examines the target row first.
                this._arrRowIndex = dataIndex - 1;
            }

            return this.MoveNext();
        }

        /// <summary>
        /// Advances _arrRowIndex to the next row whose mapped cell exists and differs from the
        /// default, and caches that cell in _value. It returns false once the upper bound is
        /// passed; after that the position stays past the end until ResetIterator or
        /// MoveToSequence.
        /// </summary>
        public override bool MoveNext()
        {
            if (this._dataCount < 2 || (this._options & RangeDataWrapperArray1DFrom2D.MASK_EMPTY) != 0)
            {
                return false;
            }

            this._arrRowIndex++;
            if (this._arrRowIndex <= this._maxEnumerableIndex)
            {
                // With one row left, InitForOffset or InitEdge has already cached its cell in
                // _value.
                if (this._minEnumerableIndex == this._maxEnumerableIndex)
                {
                    return true;
                }

                // Rows with no data, or whose mapped column falls outside the row, are skipped
                // like default cells.
                int rowLen = this._arr.GetRowLength(this._arrRowIndex);
                if (rowLen > 0)
                {
                    if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_SUBBASE) != 0)
                    {
                        this._arrColOffset = this._offsetInArrCol - this._subBases[this._arrRowIndex];
                    }
                    if (this._arrColOffset > -1 && this._arrColOffset < rowLen)
                    {
                        // Cells equal to the default are skipped, so iteration visits only cells
                        // that can change a result.
                        if (!this._arr.EqualsValue(this._arrRowIndex, this._arrColOffset, this._defaultValue))
                        {
                            this._value = this._arr.ToCalcNode(this._arrRowIndex, this._arrColOffset);
                            return true;
                        }
                    }
                }

                // Continues the same check row by row until a non-default cell turns up or the
                // upper bound is passed.
                for (; ; )
                {
                    this._arrRowIndex++;
                    if (this._arrRowIndex > this._maxEnumerableIndex)
                    {
                        return false;
                    }
                    rowLen = this._arr.GetRowLength(this._arrRowIndex);
                    if (rowLen > 0)
                    {
                        if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_SUBBASE) != 0)
                        {
                            this._arrColOffset = this._offsetInArrCol - this._subBases[this._arrRowIndex];
                        }
                        if (this._arrColOffset > -1 && this._arrColOffset < rowLen)
                        {
                            if (!this._arr.EqualsValue(this._arrRowIndex, this._arrColOffset, this._defaultValue))
                            {
                                this._value = this._arr.ToCalcNode(this._arrRowIndex, this._arrColOffset);
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        public override IFormulaCalcNode Current
        {
            get
            {
                return this._value;
            }
        }

        /// <summary>
        /// Converts the absolute iterator row back to a view coordinate; the cross axis is always
        /// 0.
        /// </summary>
        public override int RowIndex
        {
            get
            {
                return (this._options & RangeDataWrapperArray1DFrom2D.MASK_VERTICAL) != 0 ? this._arrRowIndex - this._offsetInArrRow : 0;
            }
        }

        public override int ColumnIndex
        {
            get
            {
                return (this._options & RangeDataWrapperArray1DFrom2D.MASK_VERTICAL) != 0 ? 0 : this._arrRowIndex - this._offsetInArrRow;
            }
        }

        public override int DataIndex
        {
            get
            {
                return this._arrRowIndex - this._offsetInArrRow;
            }
        }

        /// <summary>
        /// A single view or a vertical view gives one element as a RangeDataWrapperSingle. A
        /// horizontal view already is a single row, so it returns itself.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
        {
            if (this._dataCount < 2)
            {
                return new RangeDataWrapperSingle(this._value, this.RefMode, this.BaseType, this.ContainsVariableItem);
            }
            else if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_VERTICAL) != 0)
            {
                return new RangeDataWrapperSingle(this.GetValue(row, 0), this.RefMode, this.BaseType, this.ContainsVariableItem);
            }

            // Horizontal view: the whole view is the one row, so row is not used.
            return this;
        }

        /// <summary>
        /// Takes colCount elements starting at colOffset. The result is this wrapper, a copy with
        /// new options, an empty range, or a re-offset copy. For example, with _offsetInArrRow = 3,
        /// colOffset = 2 and colCount = 4, the copy views array rows 5 to 8.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
        {
            if (this._dataCount < 2)
            {
                return new RangeDataWrapperSingle(this._value, refMode, baseType, this.ContainsVariableItem);
            }
            else if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_VERTICAL) != 0)
            {
                return new RangeDataWrapperSingle(this.GetValue(row, 0), refMode, baseType, this.ContainsVariableItem);
            }
            else if (colOffset == 0 && colCount == this._dataCount)
            {
                // When the flags already match refMode and baseType, the wrapper itself is reused,
                // so no allocation happens.
                if (this.IsOf(refMode, baseType))
                {
                    return this;
                }
                return new RangeDataWrapperArray1DFrom2D(this, RangeDataWrapperAbstract.Update(this._options, refMode, baseType), colCount);
            }

            // colOffset now names an absolute array row, because a horizontal view keeps its
            // elements in array rows.
            colOffset += this._offsetInArrRow;
            // The window ends before row 0 or starts after the last row, so every element is the
            // default.
            if (colOffset + colCount < 1 || colOffset >= this._arr.RowCount)
            {
                return new RangeDataWrapperEmpty(this._defaultValue, refMode, baseType, 1, colCount);
            }

            // The copy shares _arr and _subBases; its bounds, which are absolute _arr rows, are
            // recomputed for the new offset and count.
            RangeDataWrapperArray1DFrom2D copy = new RangeDataWrapperArray1DFrom2D(this, this._options, colCount);
            copy._offsetInArrRow = colOffset;
            // Every branch of InitForOffset sets or clears the empty and edge flags, so the state
            // copied from this wrapper cannot carry over.
            copy.InitForOffset();
            copy.Update(refMode, baseType);
            return copy;
        }

        /// <summary>
        /// Mirrors GetSingleRow: a vertical view already is one column, and a horizontal view gives
        /// the element at column.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
        {
            if (this._dataCount < 2)
            {
                return new RangeDataWrapperSingle(this._value, this.RefMode, this.BaseType, this.ContainsVariableItem);
            }
            else if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_VERTICAL) != 0)
            {
                return this;
            }

            return new RangeDataWrapperSingle(this.GetValue(0, column), this.RefMode, this.BaseType, this.ContainsVariableItem);
        }

        /// <summary>
        /// Mirrors the sub-row form of GetSingleRow for vertical views, taking rowCount elements
        /// from rowOffset. A horizontal view gives the single element at column.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
        {
            if (this._dataCount < 2)
            {
                return new RangeDataWrapperSingle(this._value, refMode, baseType, this.ContainsVariableItem);
            }
            else if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_VERTICAL) != 0)
            {
                if (rowOffset == 0 && rowCount == this._dataCount)
                {
                    if (this.IsOf(refMode, baseType))
                    {
                        return this;
                    }
                    return new RangeDataWrapperArray1DFrom2D(this, RangeDataWrapperAbstract.Update(this._options, refMode, baseType), rowCount);
                }

                // Turns the requested start into an absolute array row, and uses it to test
                // whether the window touches _arr.
                rowOffset += this._offsetInArrRow;
                if (rowOffset + rowCount < 1 || rowOffset >= this._arr.RowCount)
                {
                    return new RangeDataWrapperEmpty(this._defaultValue, refMode, baseType, rowCount, 1);
                }
                RangeDataWrapperArray1DFrom2D copy = new RangeDataWrapperArray1DFrom2D(this, this._options, rowCount);
                copy._offsetInArrRow = rowOffset;
                copy.InitForOffset();
                copy.Update(refMode, baseType);
                return copy;
            }

            return new RangeDataWrapperSingle(this.GetValue(0, column), refMode, baseType, this.ContainsVariableItem);
        }

        /// <summary>
        /// Only the offset and count along the view's orientation are used; the other pair is
        /// passed on but not used.
        /// </summary>
        public override IRangeDataWrapperFormulaNode Sub(int rowOffset, int colOffset, int rowCount, int colCount, RefMode refMode, FormulaNodeType baseType)
        {
            if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_VERTICAL) != 0)
            {
                return this.GetSingleColumn(0, rowOffset, rowCount, refMode, baseType);
            }
            return this.GetSingleRow(0, colOffset, colCount, refMode, baseType);
        }

        /// <summary>
        /// Unlike Sub, this can also change orientation: the copy gets its vertical flag from the
        /// vertical argument before InitForOffset runs.
        /// </summary>
        public override IRangeDataWrapperFormulaNode To1D(int dataOffset, int dataCount, bool vertical, RefMode refMode, FormulaNodeType baseType)
        {
            // Same elements in the same direction, so the only change can be refMode and baseType.
            if (dataOffset == 0 && dataCount == this._dataCount && vertical == ((this._options & RangeDataWrapperArray1DFrom2D.MASK_VERTICAL) != 0))
            {
                if (this.IsOf(refMode, baseType))
                {
                    return this;
                }
                return new RangeDataWrapperArray1DFrom2D(this, RangeDataWrapperAbstract.Update(this._options, refMode, baseType), dataCount);
            }

            dataOffset += this._offsetInArrRow;
            // The empty result takes the requested orientation, which is dataCount by 1 when
            // vertical and 1 by dataCount otherwise.
            if (dataOffset + dataCount < 1 || dataOffset >= this._arr.RowCount)
            {
                if (vertical)
                {
                    return new RangeDataWrapperEmpty(this._defaultValue, refMode, baseType, dataCount, 1);
                }
                return new RangeDataWrapperEmpty(this._defaultValue, refMode, baseType, 1, dataCount);
            }

            RangeDataWrapperArray1DFrom2D copy = new RangeDataWrapperArray1DFrom2D(this, this._options, dataCount);
            copy.SetFlag(RangeDataWrapperArray1DFrom2D.MASK_VERTICAL, vertical);
            copy._offsetInArrRow = dataOffset;
            copy.InitForOffset();
            copy.Update(refMode, baseType);
            return copy;
        }

        /// <summary>
        /// A single view compares with its own value, and a multi-element view compares with the
        /// shared default.
        /// </summary>
        public override bool IsDefault(IFormulaCalcNode value)
        {
            return RangeDataWrapperAbstract.IsDefault(value, this._dataCount < 2 ? this._value : this._defaultValue);
        }

        /// <summary>
        /// Moves a relative reference when the formula's base cell changes. The delta along the
        /// view's axis goes to _offsetInArrRow and the cross-axis delta goes to _offsetInArrCol;
        /// after that, InitForOffset runs once. For a vertical view, moving the base row from 5 to
        /// 8 with _offsetInArrRow = 2 gives 5.
        /// </summary>
        public override void Shift(FormulaCalcRelInfo relInfo)
        {
            // In a vertical view, sheet rows map to array rows and sheet columns map to the array
            // column.
            if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_VERTICAL) != 0)
            {
                if ((this._options & RangeDataWrapper2DCacheableForRangeFormula.MASK_SHIFTROW) != 0)
                {
                    if (relInfo.BaseRow != this._baseCellRow)
                    {
                        this._offsetInArrRow += relInfo.BaseRow - this._baseCellRow;
                        this._baseCellRow = relInfo.BaseRow;
                        if ((this._options & RangeDataWrapper2DCacheableForRangeFormula.MASK_SHIFTCOL) != 0 && relInfo.BaseColumn != this._baseCellCol)
                        {
                            this._offsetInArrCol += relInfo.BaseColumn - this._baseCellCol;
                            this._baseCellCol = relInfo.BaseColumn;
                        }
                        this.InitForOffset();
                    }
                    else if ((this._options & RangeDataWrapper2DCacheableForRangeFormula.MASK_SHIFTCOL) != 0 && relInfo.BaseColumn != this._baseCellCol)
                    {
                        this._offsetInArrCol += relInfo.BaseColumn - this._baseCellCol;
                        this._baseCellCol = relInfo.BaseColumn;
                        this.InitForOffset();
                    }
                }
                else if ((this._options & RangeDataWrapper2DCacheableForRangeFormula.MASK_SHIFTCOL) != 0 && relInfo.BaseColumn != this._baseCellCol)
                {
                    this._offsetInArrCol += relInfo.BaseColumn - this._baseCellCol;
                    this._baseCellCol = relInfo.BaseColumn;
                    this.InitForOffset();
                }
            }
            else
            {
                // In a horizontal view the axes swap: sheet columns shift the array row and sheet
                // rows shift the array column.
                if ((this._options & RangeDataWrapper2DCacheableForRangeFormula.MASK_SHIFTCOL) != 0)
                {
                    if (relInfo.BaseColumn != this._baseCellCol)
                    {
                        this._offsetInArrRow += relInfo.BaseColumn - this._baseCellCol;
                        this._baseCellCol = relInfo.BaseColumn;
                        if ((this._options & RangeDataWrapper2DCacheableForRangeFormula.MASK_SHIFTROW) != 0 && relInfo.BaseRow != this._baseCellRow)
                        {
                            this._offsetInArrCol += relInfo.BaseRow - this._baseCellRow;
                            this._baseCellRow = relInfo.BaseRow;
                        }
                        this.InitForOffset();
                    }
                    else if ((this._options & RangeDataWrapper2DCacheableForRangeFormula.MASK_SHIFTROW) != 0 && relInfo.BaseRow != this._baseCellRow)
                    {
                        this._offsetInArrCol += relInfo.BaseRow - this._baseCellRow;
                        this._baseCellRow = relInfo.BaseRow;
                        this.InitForOffset();
                    }
                }
                else if ((this._options & RangeDataWrapper2DCacheableForRangeFormula.MASK_SHIFTROW) != 0 && relInfo.BaseRow != this._baseCellRow)
                {
                    this._offsetInArrCol += relInfo.BaseRow - this._baseCellRow;
                    this._baseCellRow = relInfo.BaseRow;
                    this.InitForOffset();
                }
            }
        }

        public override bool EnumerableEdgeInited
        {
            get
            {
                return (this._options & RangeDataWrapperArray1DFrom2D.MASK_EDGEINITED) != 0;
            }
        }

        /// <summary>
        /// Edges are trimmed lazily here, and so are the other edge getters. An empty view reports
        /// -1, and the cross axis reports 0.
        /// </summary>
        public override int MinEnumerableRowIndex
        {
            get
            {
                if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_EDGEINITED) == 0)
                {
                    this.InitEdge();
                }
                return (this._options & RangeDataWrapperArray1DFrom2D.MASK_EMPTY) != 0 ? -1 : ((this._options & RangeDataWrapperArray1DFrom2D.MASK_VERTICAL) != 0 ? this._minEnumerableIndex - this._offsetInArrRow : 0);
            }
        }

        public override int MaxEnumerableRowIndex
        {
            get
            {
                if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_EDGEINITED) == 0)
                {
                    this.InitEdge();
                }
                return (this._options & RangeDataWrapperArray1DFrom2D.MASK_EMPTY) != 0 ? -1 : ((this._options & RangeDataWrapperArray1DFrom2D.MASK_VERTICAL) != 0 ? this._maxEnumerableIndex - this._offsetInArrRow : 0);
            }
        }

        public override int MinEnumerableColumnIndex
        {
            get
            {
                if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_EDGEINITED) == 0)
                {
                    this.InitEdge();
                }
                return (this._options & RangeDataWrapperArray1DFrom2D.MASK_EMPTY) != 0 ? -1 : ((this._options & RangeDataWrapperArray1DFrom2D.MASK_VERTICAL) != 0 ? 0 : this._minEnumerableIndex - this._offsetInArrRow);
            }
        }

        public override int MaxEnumerableColumnIndex
        {
            get
            {
                if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_EDGEINITED) == 0)
                {
                    this.InitEdge();
                }
                return (this._options & RangeDataWrapperArray1DFrom2D.MASK_EMPTY) != 0 ? -1 : ((this._options & RangeDataWrapperArray1DFrom2D.MASK_VERTICAL) != 0 ? 0 : this._maxEnumerableIndex - this._offsetInArrRow);
            }
        }

        public override int MinEnumerableDataIndex
        {
            get
            {
                if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_EDGEINITED) == 0)
                {
                    this.InitEdge();
                }
                return (this._options & RangeDataWrapperArray1DFrom2D.MASK_EMPTY) != 0 ? -1 : this._minEnumerableIndex - this._offsetInArrRow;
            }
        }

        public override int MaxEnumerableDataIndex
        {
            get
            {
                if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_EDGEINITED) == 0)
                {
                    this.InitEdge();
                }
                return (this._options & RangeDataWrapperArray1DFrom2D.MASK_EMPTY) != 0 ? -1 : this._maxEnumerableIndex - this._offsetInArrRow;
            }
        }

        /// <summary>
        /// Fills edge as minimum row, minimum column, maximum row and maximum column. With relative
        /// shifting across a range formula, it covers the union of the cells seen from every cell
        /// of RangeFormulaArea; otherwise it uses this view's own trimmed bounds.
        /// </summary>
        public override bool GetEnumerableEdge2DForRangeFormula(FormulaCalcRelInfo relInfo, int[] edge)
        {
            if (((this._options & RangeDataWrapperArray1DFrom2D.MASK_SHIFTROW) != 0) || ((this._options & RangeDataWrapperArray1DFrom2D.MASK_SHIFTCOL) != 0))
            {
                int arrRow, arrRowCount, arrCol, arrColCount;
                if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_VERTICAL) != 0)
                {
                    if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_SHIFTROW) != 0)
                    {
                        // Each step down the formula area moves the window by one row, so the
                        // union spans Height + _dataCount - 1 rows. For example, with offset 10,
                        // base row 4, area start row 6, Height 3 and _dataCount 5, the union
                        // covers array rows 12 to 18.
                        arrRow = this._offsetInArrRow + relInfo.RangeFormulaArea.StartRow - this._baseCellRow;
                        arrRowCount = relInfo.RangeFormulaArea.Height + this._dataCount - 1;
                    }
                    else
                    {
                        arrRow = this._offsetInArrRow;
                        arrRowCount = this._dataCount;
                    }

                    if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_SHIFTCOL) != 0)
                    {
                        // Across the formula area the single column widens to Width columns,
                        // starting where the first area column maps.
                        arrCol = this._offsetInArrCol + relInfo.RangeFormulaArea.StartColumn - this._baseCellCol;
                        arrColCount = relInfo.RangeFormulaArea.Width;
                    }
                    else
                    {
                        arrCol = this._offsetInArrCol;
                        arrColCount = 1;
                    }

                    return RangeDataWrapperArray2D.GetEnumerableEdge(this._arr, arrRow, arrCol, this._subBases, arrRowCount, arrColCount, this._defaultValue, edge);
                }
                else
                {
                    if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_SHIFTCOL) != 0)
                    {
                        // In a horizontal view, sheet columns drive the array rows, so the area's
                        // Width and StartColumn stand in for Height and StartRow.
                        arrRow = this._offsetInArrRow + relInfo.RangeFormulaArea.StartColumn - this._baseCellCol;
                        arrRowCount = relInfo.RangeFormulaArea.Width + this._dataCount - 1;
                    }
                    else
                    {
                        arrRow = this._offsetInArrRow;
                        arrRowCount = this._dataCount;
                    }


                    if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_SHIFTROW) != 0)
                    {
                        arrCol = this._offsetInArrCol + relInfo.RangeFormulaArea.StartRow - this._baseCellRow;
                        arrColCount = relInfo.RangeFormulaArea.Height;
                    }
                    else
                    {
                        arrCol = this._offsetInArrCol;
                        arrColCount = 1;
                    }

                    // Array rows are sheet columns here, so the row and column entries of both
                    // corners are swapped back into sheet order.
                    if (RangeDataWrapperArray2D.GetEnumerableEdge(this._arr, arrRow, arrCol, this._subBases, arrRowCount, arrColCount, this._defaultValue, edge))
                    {
                        arrRow = edge[0];
                        edge[0] = edge[1];
                        edge[1] = arrRow;
                        arrRow = edge[2];
                        edge[2] = edge[3];
                        edge[3] = arrRow;
                        return true;
                    }
                    return false;
                }
            }
            else
            {
                if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_EDGEINITED) == 0)
                {
                    this.InitEdge();
                }
                if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_EMPTY) != 0)
                {
                    return false;
                }
                // Converts absolute array rows to data indices and puts them on the view's axis,
                // with 0 on the other one.
                if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_VERTICAL) != 0)
                {
                    edge[0] = this._minEnumerableIndex - this._offsetInArrRow;
                    edge[1] = 0;
                    edge[2] = this._maxEnumerableIndex - this._offsetInArrRow;
                    edge[3] = 0;
                }
                else
                {
                    edge[0] = 0;
                    edge[1] = this._minEnumerableIndex - this._offsetInArrRow;
                    edge[2] = 0;
                    edge[3] = this._maxEnumerableIndex - this._offsetInArrRow;
                }
                return true;
            }
        }

        /// <summary>
        /// Same as the two-dimensional form, but reports the first and last position as single
        /// linear indices in edge[0] and edge[1].
        /// </summary>
        public override bool GetEnumerableEdge1DForRangeFormula(FormulaCalcRelInfo relInfo, int[] edge)
        {
            if (((this._options & RangeDataWrapperArray1DFrom2D.MASK_SHIFTROW) != 0) || ((this._options & RangeDataWrapperArray1DFrom2D.MASK_SHIFTCOL) != 0))
            {
                int[] temp = new int[4];
                int arrRow, arrRowCount, arrCol, arrColCount;
                if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_VERTICAL) != 0)
                {
                    if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_SHIFTROW) != 0)
                    {
                        arrRow = this._offsetInArrRow + relInfo.RangeFormulaArea.StartRow - this._baseCellRow;
                        arrRowCount = relInfo.RangeFormulaArea.Height + this._dataCount - 1;
                    }
                    else
                    {
                        arrRow = this._offsetInArrRow;
                        arrRowCount = this._dataCount;
                    }

                    if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_SHIFTCOL) != 0)
                    {
                        arrCol = this._offsetInArrCol + relInfo.RangeFormulaArea.StartColumn - this._baseCellCol;
                        arrColCount = relInfo.RangeFormulaArea.Width;
                    }
                    else
                    {
                        arrCol = this._offsetInArrCol;
                        arrColCount = 1;
                    }
                }
                else
                {
                    if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_SHIFTCOL) != 0)
                    {
                        arrRow = this._offsetInArrRow + relInfo.RangeFormulaArea.StartColumn - this._baseCellCol;
                        arrRowCount = relInfo.RangeFormulaArea.Width + this._dataCount - 1;
                    }
                    else
                    {
                        arrRow = this._offsetInArrRow;
                        arrRowCount = this._dataCount;
                    }

                    if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_SHIFTROW) != 0)
                    {
                        arrCol = this._offsetInArrCol + relInfo.RangeFormulaArea.StartRow - this._baseCellRow;
                        arrColCount = relInfo.RangeFormulaArea.Height;
                    }
                    else
                    {
                        arrCol = this._offsetInArrCol;
                        arrColCount = 1;
                    }
                }

                if (RangeDataWrapperArray2D.GetEnumerableEdge(this._arr, arrRow, arrCol, this._subBases, arrRowCount, arrColCount, this._defaultValue, temp))
                {
                    if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_VERTICAL) != 0)
                    {
                        // Flattens each corner reported by GetEnumerableEdge: vertical views use
                        // row * arrColCount + column.
                        edge[0] = temp[0] * arrColCount + temp[1];
                        edge[1] = temp[2] * arrColCount + temp[3];
                    }
                    else
                    {
                        // Horizontal views flatten with the array column as the major index:
                        // column * arrRowCount + row.
                        edge[0] = temp[1] * arrRowCount + temp[0];
                        edge[1] = temp[3] * arrRowCount + temp[2];
                    }
                    return true;
                }
                return false;
            }
            else
            {
                if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_EDGEINITED) == 0)
                {
                    this.InitEdge();
                }

                // An empty view has -1 as its upper bound after InitEdge, so no edge is reported.
                if (this._maxEnumerableIndex < 0)
                {
                    return false;
                }
                edge[0] = this._minEnumerableIndex - this._offsetInArrRow;
                edge[1] = this._maxEnumerableIndex - this._offsetInArrRow;
                return true;
            }
        }

        /// <summary>
        /// Single and empty views have no per-element data. The general path in the base class
        /// handles every other view.
        /// </summary>
        public override IFormulaCalcNode ToDoubleArray(double[] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
        {
            if (this._dataCount < 2 || (this._options & RangeDataWrapperArray1DFrom2D.MASK_EMPTY) != 0)
            {
                // Returns a numeric node holding the element count instead of writing values. The
                // count is one when _dataCount is below two.
                if (!opts.ProcessDefault)
                {
                    return this._dataCount < 2 ? FormulaCalcNodeDouble.VALUENODE_ONE : new FormulaCalcNodeDouble(this._dataCount);
                }
                // SingleToDoubleArray receives _defaultValue and _dataCount.
                return SingleToDoubleArray(arrValue, this._defaultValue, relInfo, opts, this._dataCount);
            }

            return base.ToDoubleArray(arrValue, relInfo, opts);
        }

        /// <summary>
        /// Returns null on success, or the error node produced by the one-dimensional conversion.
        /// </summary>
        public override FormulaNodeError ToDoubleArray(double[][] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
        {
            // A vertical view fills a scratch array limited to the shorter of arrValue and the
            // view. A horizontal view writes straight into the first row of arrValue.
            double[] rowArr = (this._options & RangeDataWrapperArray1DFrom2D.MASK_VERTICAL) != 0 ? new double[Math.Min(arrValue.Length, this._dataCount)] : arrValue[0];

            IFormulaCalcNode node;
            // ShrinkArray is switched off only for the inner call and restored afterwards, so the
            // caller's options end unchanged.
            if (opts.ShrinkArray)
            {
                opts.ShrinkArray = false;
                node = this.ToDoubleArray(rowArr, relInfo, opts);
                opts.ShrinkArray = true;
            }
            else
            {
                node = this.ToDoubleArray(rowArr, relInfo, opts);
            }
            if (node.IsErrorNode)
            {
                return (FormulaNodeError)node;
            }

            // Copies the scratch values into column 0 of each output row.
            if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_VERTICAL) != 0)
            {
                for (int i = 0; i < rowArr.Length; i++)
                {
                    arrValue[i][0] = rowArr[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the data index of the first element whose value is an error, or -1 if no element
        /// is one. It scans only the current bounds and does not call InitEdge or move the
        /// iterator.
        /// </summary>
        public override int ToFirstError(FormulaCalcRelInfo relInfo, bool resetIterator)
        {
            if (this._dataCount < 2)
            {
                return this._value.GetSingleValue(relInfo).IsErrorNode ? 0 : -1;
            }
            else if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_EMPTY) != 0)
            {
                // In an empty view every element is the default, so an error default makes index 0
                // the first error.
                return this._defaultValue.GetSingleValue(relInfo).IsErrorNode ? 0 : -1;
            }

            // True while the default value has not yet been tested. It is tested at most once,
            // because every default position gives the same answer.
            bool isDefault = true;
            // Positions before the lower bound read as the default, so the first of them, index 0,
            // comes first.
            if (this._minEnumerableIndex > this._offsetInArrRow)
            {
                if (this._defaultValue.GetSingleValue(relInfo).IsErrorNode)
                {
                    return 0;
                }
                isDefault = false;
            }

            for (int rowInd = this._minEnumerableIndex; rowInd <= this._maxEnumerableIndex; rowInd++)
            {
                int rowLen = this._arr.GetRowLength(rowInd);
                if (rowLen > 0)
                {
                    int s = this._offsetInArrCol;
                    if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_SUBBASE) != 0)
                    {
                        s -= this._subBases[rowInd];
                    }
                    if (s > -1 && s < rowLen)
                    {
                        // Only rows stored as calculation nodes or unique values are tested for
                        // errors; rows of other data types are skipped.
                        if (this._arr.GetDataType(rowInd) == FormulaArrayDataType.CalcNode || this._arr.GetDataType(rowInd) == FormulaArrayDataType.Unique)
                        {
                            if (this._arr.ToCalcNode(rowInd, s).GetSingleValue(relInfo).IsErrorNode)
                            {
                                return rowInd - this._offsetInArrRow;
                            }
                        }
                        // A cell in range was handled, so the default check below is only for rows
                        // without a usable cell.
                        continue;
                    }
                }
                // A row with no cell at the mapped column reads as the default at this data index.
                if (isDefault)
                {
                    if (this._defaultValue.GetSingleValue(relInfo).IsErrorNode)
                    {
                        return rowInd - this._offsetInArrRow;
                    }
                    isDefault = false;
                }
            }

            // Positions after the upper bound but still inside the view also read as the default;
            // the first of them is _maxEnumerableIndex - _offsetInArrRow + 1.
            if (isDefault && this._maxEnumerableIndex - this._offsetInArrRow + 1 < this._dataCount && this._defaultValue.GetSingleValue(relInfo).IsErrorNode)
            {
                return this._maxEnumerableIndex - this._offsetInArrRow + 1;
            }
            return -1;
        }

        /// <summary>
        /// Narrows the bounds set by InitForOffset to the first and last rows whose mapped cell
        /// exists and differs from the default. It caches _value when only one such row remains and
        /// marks the view empty when none does. The edge getters call it lazily.
        /// </summary>
        private void InitEdge()
        {
            // Without sub-bases the column is the same for every row, so s is set once here.
            int s = this._offsetInArrCol;
            for (; ; )
            {
                int rowLen = this._arr.GetRowLength(this._minEnumerableIndex);
                if (rowLen > 0)
                {
                    if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_SUBBASE) != 0)
                    {
                        s = this._offsetInArrCol - this._subBases[this._minEnumerableIndex];
                    }
                    if (s > -1 && s < rowLen && !this._arr.EqualsValue(this._minEnumerableIndex, s, this._defaultValue))
                    {
                        // The lower bound is final; now the upper bound is moved down in the same
                        // way.
                        if (this._maxEnumerableIndex > this._minEnumerableIndex)
                        {
                            for (; ; )
                            {
                                rowLen = this._arr.GetRowLength(this._maxEnumerableIndex);
                                if (rowLen > 0)
                                {
                                    if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_SUBBASE) != 0)
                                    {
                                        s = this._offsetInArrCol - this._subBases[this._maxEnumerableIndex];
                                    }
                                    if (s > -1 && s < rowLen && !this._arr.EqualsValue(this._maxEnumerableIndex, s, this._defaultValue))
                                    {
                                        break;
                                    }
                                }

                                this._maxEnumerableIndex--;
                                // Both bounds meet on a row already known to be non-default, so
                                // its cell is cached for GetValueBySequence and MoveNext.
                                if (this._maxEnumerableIndex == this._minEnumerableIndex)
                                {
                                    if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_SUBBASE) != 0)
                                    {
                                        s = this._offsetInArrCol - this._subBases[this._minEnumerableIndex];
                                    }
                                    this._value = this._arr.ToCalcNode(this._minEnumerableIndex, s);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // The bounds already held a single row, so its cell is cached.
                            this._value = this._arr.ToCalcNode(this._minEnumerableIndex, s);
                        }
                        break;
                    }
                }

                // This row is missing, out of column range or default, so the lower bound moves
                // up. Passing the upper bound means the view has no non-default cell.
                this._minEnumerableIndex++;
                if (this._minEnumerableIndex > this._maxEnumerableIndex)
                {
                    InitEmptyEdge();
                    return;
                }
            }

            this._options |= RangeDataWrapperArray1DFrom2D.MASK_EDGEINITED;
        }

        /// <summary>
        /// Marks the view empty and edge-initialised, sets both bounds to -1 and makes the default
        /// the cached value.
        /// </summary>
        private void InitEmptyEdge()
        {
            this._options |= RangeDataWrapperArray1DFrom2D.MASK_EMPTY | RangeDataWrapperArray1DFrom2D.MASK_EDGEINITED;
            this._minEnumerableIndex = -1;
            this._maxEnumerableIndex = -1;
            this._value = this._defaultValue;
        }

        /// <summary>
        /// Rebuilds the bounds and flags from the current offsets and count. It also puts the
        /// iterator before the first element and, when the window overlaps exactly one array row,
        /// reads that cell straight away.
        /// </summary>
        private void InitForOffset()
        {
            this._arrRowIndex = this._offsetInArrRow - 1;
            this._arrColOffset = this._offsetInArrCol;
            // The column lies outside [0, _maxArrCount), or the whole window lies before row 0 or
            // at or past RowCount. For example, _dataCount 3 with _offsetInArrRow -3 covers rows
            // -3 to -1 only.
            if (this._offsetInArrCol >= this._maxArrCount || this._offsetInArrCol < 0 || this._offsetInArrRow <= -this._dataCount || this._offsetInArrRow >= this._arr.RowCount)
            {
                this.InitEmptyEdge();
            }
            else
            {
                // A single element, or a window that starts on the last array row, overlaps only
                // array row _offsetInArrRow.
                if (this._dataCount < 2 || this._offsetInArrRow == this._arr.RowCount - 1)
                {
                    this._arrRowIndex = this._offsetInArrRow;
                }
                else if (this._offsetInArrRow + this._dataCount == 1)
                {
                    // _offsetInArrRow + _dataCount == 1 means the window's last element is array
                    // row 0, the only row it overlaps; for example, offset -4 with count 5.
                    this._arrRowIndex = 0;
                }

                // Only the single-row cases above moved _arrRowIndex to or past _offsetInArrRow.
                if (this._arrRowIndex >= this._offsetInArrRow)
                {
                    if ((this._options & RangeDataWrapperArray1DFrom2D.MASK_SUBBASE) != 0)
                    {
                        this._arrColOffset -= this._subBases[this._arrRowIndex];
                    }
                    // The mapped column is missing from that row, so every element reads as the
                    // default.
                    if (this._arrColOffset < 0 || this._arrColOffset >= this._arr.GetRowLength(this._arrRowIndex))
                    {
                        this.InitEmptyEdge();
                    }
                    else if (this._dataCount < 2)
                    {
                        // A view with fewer than two elements is flagged empty, but
                        // GetValueBySequence and the Single paths read _value, so the cell is
                        // still cached.
                        this.InitEmptyEdge();
                        this._value = this._arr.ToCalcNode(this._arrRowIndex, this._arrColOffset);
                        return;
                    }
                    else if (this._arr.EqualsValue(this._arrRowIndex, this._arrColOffset, this._defaultValue))
                    {
                        // The one overlapping cell equals the default, so nothing is enumerable.
                        this._value = this._defaultValue;
                        this.InitEmptyEdge();
                    }
                    else
                    {
                        // Exactly one non-default row, so the bounds are final at once and
                        // InitEdge is not needed.
                        this._options |= RangeDataWrapperArray1DFrom2D.MASK_EDGEINITED;
                        this._options &= ~RangeDataWrapperArray1DFrom2D.MASK_EMPTY;
                        this._value = this._arr.ToCalcNode(this._arrRowIndex, this._arrColOffset);
                        this._minEnumerableIndex = this._arrRowIndex;
                        this._maxEnumerableIndex = this._arrRowIndex;
                    }
                }
                else
                {
                    // Several rows overlap. The bounds cover the overlap and are left untrimmed
                    // until InitEdge runs.
                    this._options &= ~(RangeDataWrapperArray1DFrom2D.MASK_EMPTY | RangeDataWrapperArray1DFrom2D.MASK_EDGEINITED);
                    // Clipped to row 0, so a window that starts before the array begins at its
                    // first row.
                    this._minEnumerableIndex = Math.Max(0, this._offsetInArrRow);
                    // Clipped to the last array row. For example, offset -2, count 5 and RowCount
                    // 10 give bounds 0 to 2.
                    this._maxEnumerableIndex = Math.Min(this._offsetInArrRow + this._dataCount, this._arr.RowCount) - 1;
                }
            }
        }
    }
}
