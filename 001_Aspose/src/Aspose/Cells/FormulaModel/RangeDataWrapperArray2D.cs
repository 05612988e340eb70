/*
 * Presents a window over a jagged two-dimensional formula array as a range, where any cell outside
 * the array or past the end of its row reads as a default value. Window cell (0,0) maps to array
 * position (_offsetInArrRow, _offsetInArrCol), and each row's columns can move further by its
 * entry in _subBases. InitForOffset sets coarse bounds and resets the cursor; InitEdge later
 * narrows the bounds to the non-default data, using GetEnumerableEdge for multi-row windows. The
 * iterator visits only non-default cells within the bounds, and Sub, GetSingleRow and
 * GetSingleColumn hand out narrower wrappers over the same array.
 */
using System;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Two coordinate systems meet here: window coordinates run from (0,0) to (_rowCount - 1,
    /// _colCount - 1), while array coordinates index _arr directly. Array row = window row +
    /// _offsetInArrRow, and array column = window column + _offsetInArrCol - _subBases[arrayRow]
    /// when MASK_SUBBASE is set. The cursor fields and _minEnumerableRow/_maxEnumerableRow hold
    /// array coordinates; _minEnumerableCol/_maxEnumerableCol hold window coordinates.
    /// </summary>
    class RangeDataWrapperArray2D
        : RangeDataWrapper2DCacheableForRangeFormula
    {
        /// <summary>
        /// Set when the wrapped data contains a variable item; reported by ContainsVariableItem and
        /// passed on to the row and column wrappers built by GetSingleRow, GetSingleColumn and Sub.
        /// </summary>
        protected const int MASK_HASVAR = 1 << 10;
        /// <summary>
        /// Set once the enumerable bounds are tight, either computed by InitEdge or forced to -1 by
        /// InitEmptyEdge; InitForOffset clears it so the next bound query recomputes them. While it
        /// is set, InitRow limits each row to the column bounds instead of the whole window width.
        /// </summary>
        protected const int MASK_EDGEINITED = 1 << 11;
        /// <summary>
        /// Set when there is nothing to enumerate: the window misses the data, no cell in it
        /// differs from the default, or it is a 1x1 window whose single value lives in _value. Most
        /// accessors test it early and answer with _defaultValue or an empty wrapper.
        /// </summary>
        protected const int MASK_EMPTY = 1 << 12;
        /// <summary>
        /// Set only when a non-empty _subBases array was supplied; every read of _subBases in the
        /// instance methods is guarded by this flag.
        /// </summary>
        protected const int MASK_SUBBASE = 1 << 13;
        protected const int MASK_LASTDEFINED3 = 1 << 13;

        /// <summary>
        /// Source rows; the same reference is handed to copies made by the copy constructor and to
        /// the wrappers returned by GetSingleRow, GetSingleColumn and Sub.
        /// </summary>
        private readonly IFormulaArray2DWrapper _arr;

        /// <summary>
        /// Window size in cells; the window may extend beyond the array on any side, and the
        /// overhang reads as default.
        /// </summary>
        private readonly int _rowCount, _colCount;

        /// <summary>
        /// Per array row, a count subtracted from the column position: with _offsetInArrCol 3 and
        /// _subBases[r] 2, window column 0 of row r is array column 1.
        /// </summary>
        private readonly int[] _subBases;

        /// <summary>
        /// Column limit used to reject windows or columns lying wholly to the right of the data
        /// (InitForOffset, GetSingleColumn, Sub); the first constructor sets it to the longest row
        /// length.
        /// </summary>
        private readonly int _maxColCount;
        /// <summary>
        /// Array position of window cell (0,0) before any sub base is applied; either value may be
        /// negative. Shift and Sub change them, and InitForOffset must run afterwards.
        /// </summary>
        private int _offsetInArrRow, _offsetInArrCol;

        /// <summary>
        /// Enumerable row bounds in array coordinates, inclusive; -1 when the window is empty.
        /// </summary>
        private int _minEnumerableRow, _maxEnumerableRow;
        /// <summary>
        /// Enumerable column bounds in window coordinates, inclusive; InitForOffset starts them at
        /// the window's overlap with the data, and InitEdge narrows them to the non-default values.
        /// </summary>
        private int _minEnumerableCol, _maxEnumerableCol;

        /// <summary>
        /// Iterator cursor in array coordinates; RowIndex and ColumnIndex convert it back to window
        /// coordinates.
        /// </summary>
        private int _rowIndex, _columnIndex;

        /// <summary>
        /// Array row the cursor is on, loaded by InitRow or InitForOffset.
        /// </summary>
        private IFormulaArray1DWrapper _rowData;
        /// <summary>
        /// Value at the cursor after a successful move, or the single cell of a 1x1 window.
        /// </summary>
        private IFormulaCalcNode _value;
        /// <summary>
        /// Array column span of the current row that lies inside the bounds; start inclusive, end
        /// exclusive.
        /// </summary>
        private int _startOfRow, _endOfRow;

        /// <summary>
        /// _offsetInArrCol minus the current row's sub base; adding it turns a window column into
        /// an array column of the current row, and subtracting it goes back.
        /// </summary>
        private int _colOffsetCur;


        /// <summary>
        /// Wraps the whole array: offsets are zero, the row count is the array's, the default value
        /// is FormulaCalcNodeNull.Instance, the base cell is (0,0) and neither shift flag is set.
        /// </summary>
        public RangeDataWrapperArray2D(IFormulaArray2DWrapper arr, bool hasVar)
            : base(RefMode.Array, FormulaNodeType.Array,
            FormulaCalcNodeNull.Instance, 0, 0, false, false)
        {
            this._arr = arr;
            this._rowCount = arr.RowCount;
            // The width is the longest row, so shorter rows read as default past their own end.
            this._colCount = arr.GetMaxRowLength();

            this._subBases = null;
            this._maxColCount = this._colCount;
            this._offsetInArrRow = 0;
            this._offsetInArrCol = 0;

            if (hasVar)
            {
                this._options |= MASK_HASVAR;
            }

            // Called last because it reads the offsets, sizes and flags set above and leaves the
            // cursor and coarse bounds ready.
            this.InitForOffset();
        }

        /// <summary>
        /// General form: a rowCount × colCount window at the given array offsets, with optional
        /// per-row sub bases plus the base cell and shift flags that Shift later uses.
        /// </summary>
        public RangeDataWrapperArray2D(RefMode refMode, FormulaNodeType baseType,
            IFormulaArray2DWrapper arr, int offsetInArrRow, int offsetInArrCol, int[] subBases,
            int rowCount, int colCount, IFormulaCalcNode defaultValue,
            int baseCellRow, int baseCellCol, bool shiftRow, bool shiftCol,
            int maxColCount, bool hasVar)
            : base(refMode, baseType, defaultValue, baseCellRow, baseCellCol, shiftRow, shiftCol)
        {
            this._arr = arr;
            this._rowCount = rowCount;
            this._colCount = colCount;
            this._subBases = subBases;

            this._maxColCount = maxColCount;
            this._offsetInArrRow = offsetInArrRow;
            this._offsetInArrCol = offsetInArrCol;

            // A zero-length sub base array is treated as none.
            if (subBases != null && subBases.Length > 0)
            {
                this._options |= MASK_SUBBASE;
            }

            if (hasVar)
            {
                this._options |= MASK_HASVAR;
            }

            if (hasVar)
            {
                this._options |= MASK_HASVAR;
            }

            // Must follow the flag setup, since InitForOffset applies its row's sub base only when
            // MASK_SUBBASE is set.
            this.InitForOffset();
        }

        /// <summary>
        /// Copies the source's array, offsets, bounds and cursor as they are and replaces only the
        /// size; nothing is recomputed, so a caller that moves the offsets runs InitForOffset
        /// itself, as Sub does.
        /// </summary>
        internal RangeDataWrapperArray2D(RangeDataWrapperArray2D source, int options,
            int rowCount, int colCount)
            : base(source, options)
        {
            this._rowCount = rowCount;
            this._colCount = colCount;

            this._arr = source._arr;
            this._subBases = source._subBases;

            this._maxColCount = source._maxColCount;
            this._offsetInArrRow = source._offsetInArrRow;
            this._offsetInArrCol = source._offsetInArrCol;

            this._minEnumerableRow = source._minEnumerableRow;
            this._maxEnumerableRow = source._maxEnumerableRow;
            this._minEnumerableCol = source._minEnumerableCol;
            this._maxEnumerableCol = source._maxEnumerableCol;

            this._rowIndex = source._rowIndex;
            this._columnIndex = source._columnIndex;
            this._rowData = source._rowData;
            this._value = source._value;
            this._startOfRow = source._startOfRow;
            this._endOfRow = source._endOfRow;
            this._colOffsetCur = source._colOffsetCur;
        }

        public override IRangeDataWrapperFormulaNode GetCopy()
        {
            return new RangeDataWrapperArray2D(this, this._options, this._rowCount, this._colCount);
        }

        /// <summary>
        /// Same copy as the parameterless overload; relInfo is not applied here, so moving the
        /// window goes through Shift.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new RangeDataWrapperArray2D(this, this._options, this._rowCount, this._colCount);
        }

        #region numbers

        public override bool ContainsVariableItem
        {
            get { return (this._options & MASK_HASVAR) != 0; }
        }

        public override int RowCount
        {
            get { return this._rowCount; }
        }

        public override int ColumnCount
        {
            get { return this._colCount; }
        }

        /// <summary>
        /// Counts a 1×N window as N and an N×1 window as N; otherwise rows × columns, e.g. 3 × 4
        /// gives 12.
        /// </summary>
        public override int DataCount
        {
            get
            {
                if (this._rowCount < 2)
                {
                    return this._colCount;
                }
                else if (this._colCount < 2)
                {
                    return this._rowCount;
                }

                return this._rowCount * this._colCount;
            }
        }

        #endregion

        #region data access

        public override bool Single
        {
            get { return this._rowCount < 2 && this._colCount < 2; }
        }

        public override bool SingleRow
        {
            get { return this._rowCount < 2; }
        }

        public override bool SingleColumn
        {
            get { return this._colCount < 2; }
        }

        /// <summary>
        /// Reads one cell by window coordinates. The 1x1 case comes first because such windows also
        /// carry MASK_EMPTY but keep their value in _value.
        /// </summary>
        public override IFormulaCalcNode GetValue(int row, int col)
        {
            if (this._rowCount < 2 && this._colCount < 2)
            {
                return this._value;
            }

            if ((this._options & MASK_EMPTY) != 0)
            {
                return this._defaultValue;
            }

            row += this._offsetInArrRow;
            // Rows outside the enumerable bounds either lie off the array or hold only values
            // equal to the default, so returning the default here gives the same answer without
            // touching the row.
            if (row < this._minEnumerableRow || row > this._maxEnumerableRow)
            {
                return this._defaultValue;
            }

            //不用enumerable，省得判断
            int lenRow = this._arr.GetRowLength(row);
            if (lenRow > 0)
            {
                // A one-column window reads its only column for any col argument.
                if (this._colCount == 1)
                {
                    col = this._offsetInArrCol;
                }
                else
                {
                    col += this._offsetInArrCol;
                }

                // e.g. _offsetInArrCol 2, _subBases[row] 1 and col 3 give array column 4.
                if ((this._options & MASK_SUBBASE) != 0)
                {
                    col -= this._subBases[row];
                }

                // Columns before the row start or past its end read as default.
                if (col >= 0 && col < lenRow)
                {
                    return this._arr.ToCalcNode(row, col);
                }
            }

            return this._defaultValue;
        }

        #endregion

        #region move to

        /// <summary>
        /// Places the cursor just before the first non-default cell so the next MoveNext returns
        /// it; 1x1 and empty windows have nothing to iterate.
        /// </summary>
        public override void ResetIterator()
        {
            if (this._rowCount < 2 && this._colCount < 2 || (this._options & MASK_EMPTY) != 0)
            {
                return;
            }

            // With a single enumerable row, the row data and column span are already loaded by
            // InitForOffset or InitEdge.
            if (this._maxEnumerableRow == this._minEnumerableRow)
            {
                //仅需要确定开始位置
                this._columnIndex = this._startOfRow - 1;
            }
            else
            {
                // MoveToNextRow increments this to the first enumerable row.
                this._rowIndex = this._minEnumerableRow - 1;
                if (this.MoveToNextRow())
                {
                    // InitRow left the cursor on the first non-default cell; stepping back one
                    // lets MoveNext find it again.
                    --this._columnIndex;
                }
                else
                {
                    // No row has data, so the window is marked empty and later calls return at
                    // once.
                    this.InitEmptyEdge();
                }
            }
        }

        /// <summary>
        /// Moves to the first non-default cell at or after window cell (row, col) in row-major
        /// order and returns whether one exists.
        /// </summary>
        public override bool MoveTo(int row, int col)
        {
            if ((this._rowCount < 2 && this._colCount < 2) || (this._options & MASK_EMPTY) != 0)
            {
                return false;
            }

            row += this._offsetInArrRow;

            if (row > this._maxEnumerableRow)
            {
                return false;
            }

            // A target above the enumerable rows starts from the first enumerable row's first
            // column.
            if (row < this._minEnumerableRow)
            {
                row = this._minEnumerableRow;
                col = 0;
            }

            // Loading a new row puts the cursor on its first non-default cell; when the row has
            // none, the search continues with the following rows and returns that result.
            if (this._rowIndex != row)
            {
                this._rowIndex = row;
                if (!this.InitRow())
                {
                    return this.MoveToNextRow();
                }
            }

            //! 迭代到最后列也视为target miss，不然公式内会tag死
            col += this._colOffsetCur;
            // col is now an array column of the current row; a cursor already on it counts as a
            // hit only while it is inside the row's span.
            if (col == this._columnIndex && this._columnIndex < this._endOfRow)
            {
                //target hit
                return true;
            }

            // Otherwise restart one before max(col, start of row) and let MoveNext scan forward,
            // e.g. col 5 with start 2 resumes at 4 and tests 5 first.
            this._columnIndex = System.Math.Max(col, this._startOfRow) - 1;
            return this.MoveNext();
        }

        /// <summary>
        /// dataIndex is a row-major index over the window.
        /// </summary>
        public override bool MoveToSequence(int dataIndex)
        {
            if ((this._rowCount < 2 && this._colCount < 2) || (this._options & MASK_EMPTY) != 0)
            {
                return false;
            }

            // In a one-row window the index is the column, handled like the column step of MoveTo.
            if (this._rowCount < 2)
            {
                dataIndex += this._colOffsetCur;
                if (dataIndex == this._columnIndex && this._columnIndex < this._endOfRow)
                {
                    return true;
                }
                this._columnIndex = System.Math.Max(dataIndex, this._startOfRow) - 1;
                return this.MoveNext();
            }

            if (this._colCount < 2)
            {
                return this.MoveTo(dataIndex, 0);
            }

            // e.g. with 4 columns, index 9 is row 2, column 1.
            return this.MoveTo(dataIndex / this._colCount, dataIndex % this._colCount);
        }

        /// <summary>
        /// Advances to the next non-default cell and stores it in _value; returns false at the end
        /// of the bounds.
        /// </summary>
        public override bool MoveNext()
        {
            if (this._rowCount < 2 && this._colCount < 2 || (this._options & MASK_EMPTY) != 0)
            {
                return false;
            }

            // A single enumerable row never advances to another row; past the row end it falls
            // through to false.
            if (this._minEnumerableRow == this._maxEnumerableRow)
            {
                this._columnIndex++;
                if (this._columnIndex < this._endOfRow)
                {
                    if (!this._rowData.EqualsValue(this._columnIndex, this._defaultValue))
                    {
                        this._value = this._rowData.ToCalcNode(this._columnIndex);
                        return true;
                    }

                    return this.MoveToNextData();
                }
            }
            else if (this._rowIndex <= this._maxEnumerableRow)
            {
                // Multi-row case: try the rest of the current row first, then move on to later
                // rows.
                this._columnIndex++;
                if (this._columnIndex < this._endOfRow)
                {
                    if (!this._rowData.EqualsValue(this._columnIndex, this._defaultValue))
                    {
                        this._value = this._rowData.ToCalcNode(this._columnIndex);
                        return true;
                    }

                    if (this.MoveToNextData())
                    {
                        return true;
                    }
                }

                return this.MoveToNextRow();
            }

            return false;
        }

        #region MoveNext

        /// <summary>
        /// Loads row _rowIndex, narrows its column span and puts the cursor on the first
        /// non-default cell in it; false when the row is missing or has no such cell in range, and
        /// the callers then try the next row.
        /// </summary>
        bool InitRow()
        {
            this._rowData = this._arr.GetRow(this._rowIndex);
            if (this._rowData == null)
            {
                //row wasn't set
                return false;
            }

            if ((this._options & MASK_SUBBASE) != 0)
            {
                // The column offset is recomputed per row because each row has its own sub base.
                this._colOffsetCur = this._offsetInArrCol - this._subBases[this._rowIndex];
            }

            // With tight bounds the span is the enumerable columns, converted to this row's array
            // columns and clipped to the row length.
            if ((this._options & MASK_EDGEINITED) != 0)
            {
                this._startOfRow = System.Math.Max(0, this._minEnumerableCol + this._colOffsetCur);
                if (this._startOfRow >= this._rowData.Length)
                {
                    return false;
                }

                this._endOfRow = System.Math.Min(this._rowData.Length, this._maxEnumerableCol + this._colOffsetCur + 1);
                if (this._endOfRow <= this._startOfRow)
                {
                    return false;
                }

                this._columnIndex = this._startOfRow;
            }
            else
            {
                // Without tight bounds the span is the whole window width clipped to the row; an
                // end below 1 means the window lies left of the row's data.
                this._endOfRow = System.Math.Min(this._rowData.Length, this._colCount + this._colOffsetCur);
                if (this._endOfRow < 1)
                {
                    return false;
                }

                if (this._colOffsetCur < 0)
                {
                    this._startOfRow = 0;
                    //含默认数据，默认数据之前的数据还是使用_defaultValue取比较省事，所以得从0开始
                    this._columnIndex = 0;
                }
                else
                {
                    this._startOfRow = this._colOffsetCur;
                    if (this._startOfRow >= this._endOfRow)
                    {
                        return false;
                    }

                    this._columnIndex = this._startOfRow;
                }
            }

            // The first span cell is tested here; MoveToNextData scans the rest.
            if (!this._rowData.EqualsValue(this._columnIndex, this._defaultValue))
            {
                this._value = this._rowData.ToCalcNode(this._columnIndex);
                return true;
            }

            return this.MoveToNextData();
        }

        /// <summary>
        /// Steps _rowIndex until InitRow accepts a row; false once past the last enumerable row,
        /// leaving _rowIndex beyond it.
        /// </summary>
        bool MoveToNextRow()
        {
            while (true)//row
            {
                this._rowIndex++;
                if (this._rowIndex > this._maxEnumerableRow)
                {
                    return false;
                }

                if (this.InitRow())
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Scans forward within the current row's span for a cell not equal to the default; cells
        /// equal to the default are skipped, not reported.
        /// </summary>
        bool MoveToNextData()
        {
            while (true)//data
            {
                this._columnIndex++;
                if (this._columnIndex >= this._endOfRow)
                {
                    return false;
                }

                if (!this._rowData.EqualsValue(this._columnIndex, this._defaultValue))
                {
                    this._value = this._rowData.ToCalcNode(this._columnIndex);
                    return true;
                }
            }
        }

        #endregion

        public override IFormulaCalcNode Current
        {
            get { return this._value; }
        }

        /// <summary>
        /// Window row of the cursor; 0 for a 1x1 window.
        /// </summary>
        public override int RowIndex
        {
            get
            {
                return this._rowCount < 2 && this._colCount < 2 ? 0
                    : this._rowIndex - this._offsetInArrRow;
            }
        }

        /// <summary>
        /// Window column, using the sub base of the cursor's row held in _colOffsetCur.
        /// </summary>
        public override int ColumnIndex
        {
            get
            {
                return this._rowCount < 2 && this._colCount < 2 ? 0
                    : this._columnIndex - this._colOffsetCur;
            }
        }

        /// <summary>
        /// Row-major index of the cursor in the window; e.g. _offsetInArrRow 3, _colOffsetCur 1, 4
        /// columns and the cursor at array (5, 3) give (5 - 3) × 4 + (3 - 1) = 10.
        /// </summary>
        public override int DataIndex
        {
            get
            {
                if (this._rowCount < 2 && this._colCount < 2)
                {
                    return 0;
                }
                else if (this._rowCount < 2)
                {
                    return this._columnIndex - this._colOffsetCur;
                }
                else if (this._colCount < 2)
                {
                    return this._rowIndex - this._offsetInArrRow;
                }

                return (this._rowIndex - this._offsetInArrRow) * this._colCount + this._columnIndex - this._colOffsetCur;
            }
        }

        public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
        {
            return this.GetSingleRow(row, 0, this._colCount, this.RefMode, this.BaseType);
        }

        /// <summary>
        /// Returns a one-row view of window row row, covering colCount columns starting colOffset
        /// columns into it.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount,
            RefMode refMode, FormulaNodeType baseType)
        {
            if ((this._options & MASK_EMPTY) != 0)
            {
                return new RangeDataWrapperEmpty(this._defaultValue, refMode, baseType, 1, colCount);
            }

            // A one-row window answers with itself when mode and type match, or with a copy
            // carrying the requested mode and type.
            if (this._rowCount < 2)
            {
                if (this.IsOf(refMode, baseType))
                {
                    return this;
                }

                RangeDataWrapperArray2D result = new RangeDataWrapperArray2D(this, this._options, 1, this._colCount);
                result.Update(refMode, baseType);
                return result;
            }

            // Rows outside the array give an all-default row of the requested width.
            row += this._offsetInArrRow;
            if (row < 0 || row >= this._arr.RowCount)
            {
                return new RangeDataWrapperEmpty(this._defaultValue, refMode, baseType, 1, colCount);
            }

            // e.g. colOffset 1, _offsetInArrCol 3 and a sub base of 2 give array column 2 as the
            // view's start.
            colOffset += this._offsetInArrCol;
            if ((this._options & MASK_SUBBASE) != 0)
            {
                colOffset -= this._subBases[row];
            }

            // colOffset <= -colCount means the view ends at or before array column 0; the other
            // test means it starts past the row's end.
            if (colOffset <= -colCount || colOffset >= this._arr.GetRowLength(row))
            {
                return new RangeDataWrapperEmpty(this._defaultValue, refMode, baseType, 1, colCount);
            }

            IFormulaArray1DWrapper arr = this._arr.GetRow(row);
            if (arr == null || arr.Length < 1)
            {
                return new RangeDataWrapperEmpty(this._defaultValue, refMode, baseType, 1, colCount);
            }

            // The row view gets the column base cell and the column shift flag; row shifting is
            // not passed on.
            return new RangeDataWrapperArray1D(refMode, baseType, arr, false, colOffset, colCount,
                this._defaultValue, this._baseCellCol, (this._options & MASK_SHIFTCOL) != 0,
                (this._options & MASK_HASVAR) != 0);
        }

        /// <summary>
        /// Returns a column view over the whole window height, built over the same array with its
        /// sub bases.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
        {
            if ((this._options & MASK_EMPTY) != 0)
            {
                return new RangeDataWrapperEmpty(this._defaultValue, this.RefMode, this.BaseType, this._rowCount, 1);
            }

            // The column is checked only against _maxColCount, without applying any sub base; the
            // sub bases travel to the new wrapper instead.
            column += this._offsetInArrCol;
            if (column < 0 || column >= this._maxColCount)
            {
                return new RangeDataWrapperEmpty(this._defaultValue, this.RefMode, this.BaseType, this._rowCount, 1);
            }

            // Passes the row base cell and the row shift flag, and false for column shifting.
            return new RangeDataWrapperArray1DFrom2D(this.RefMode, this.BaseType, this._arr, this._offsetInArrRow, column,
                this._subBases, true, this._rowCount, this._defaultValue, this._baseCellRow, this._baseCellCol,
                (this._options & MASK_SHIFTROW) != 0, false, this._maxColCount, (this._options & MASK_HASVAR) != 0);
        }

        /// <summary>
        /// Column view of rowCount rows starting rowOffset rows into the window.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount,
            RefMode refMode, FormulaNodeType baseType)
        {
            if ((this._options & MASK_EMPTY) != 0)
            {
                return new RangeDataWrapperEmpty(this._defaultValue, refMode, baseType, rowCount, 1);
            }

            column += this._offsetInArrCol;
            if (column < 0 || column >= this._maxColCount)
            {
                return new RangeDataWrapperEmpty(this._defaultValue, refMode, baseType, rowCount, 1);
            }

            rowOffset += this._offsetInArrRow;
            // rowOffset + rowCount < 1 means the view ends before array row 0, e.g. offset -3 with
            // 3 rows covers rows -3 to -1.
            if (rowOffset + rowCount < 1 || rowOffset >= this._arr.RowCount)
            {
                return new RangeDataWrapperEmpty(this._defaultValue, refMode, baseType, rowCount, 1);
            }

            return new RangeDataWrapperArray1DFrom2D(refMode, baseType, this._arr, rowOffset, column,
                this._subBases, true, rowCount, this._defaultValue, this._baseCellRow, this._baseCellCol,
                (this._options & MASK_SHIFTROW) != 0, false, this._maxColCount, (this._options & MASK_HASVAR) != 0);
        }

        /// <summary>
        /// Builds a view of rowCount × colCount cells starting at (rowOffset, colOffset) of this
        /// window: empty when it misses the array, a 1D row view for one row, otherwise a re-offset
        /// copy of this wrapper.
        /// </summary>
        public override IRangeDataWrapperFormulaNode Sub(int rowOffset, int colOffset, int rowCount, int colCount,
            RefMode refMode, FormulaNodeType baseType)
        {
            rowOffset += this._offsetInArrRow;
            if (rowOffset + rowCount < 1 || rowOffset >= this._arr.RowCount)
            {
                return new RangeDataWrapperEmpty(this._defaultValue, refMode, baseType, rowCount, colCount);
            }

            colOffset += this._offsetInArrCol;

            if (rowCount == 1)
            {
                if ((this._options & MASK_SUBBASE) != 0)
                {
                    // The check above guarantees rowOffset >= 0 here, since one row with a
                    // negative offset ends before row 0.
                    colOffset -= this._subBases[rowOffset];
                }

                if (colOffset <= -colCount || colOffset >= this._arr.GetRowLength(rowOffset))
                {
                    return new RangeDataWrapperEmpty(this._defaultValue, refMode, baseType, rowCount, colCount);
                }

                IFormulaArray1DWrapper arr = this._arr.GetRow(rowOffset);
                if (arr == null || arr.Length < 1)
                {
                    return new RangeDataWrapperEmpty(this._defaultValue, refMode, baseType, 1, colCount);
                }

                return new RangeDataWrapperArray1D(refMode, baseType, arr, false, colOffset, colCount,
                    this._defaultValue, this._baseCellCol, (this._options & MASK_SHIFTCOL) != 0,
                    (this._options & MASK_HASVAR) != 0);
            }

            // The multi-row view is tested against _maxColCount only; each row's own length and
            // sub base are handled later, row by row.
            if (colOffset >= this._maxColCount || colOffset <= -colCount)
            {
                return new RangeDataWrapperEmpty(this._defaultValue, refMode, baseType, rowCount, colCount);
            }

            // The copy takes the two new offsets, and its enumerable bounds and iterator state are
            // then rebuilt for them.
            RangeDataWrapperArray2D result = new RangeDataWrapperArray2D(this, this._options, rowCount, colCount);
            result.Update(refMode, baseType);
            result._offsetInArrRow = rowOffset;
            result._offsetInArrCol = colOffset;
            result.InitForOffset();
            return result;
        }

        #endregion

        #region content

        /// <summary>
        /// A 1x1 window compares against its own cell value; others compare against the default
        /// value.
        /// </summary>
        public override bool IsDefault(IFormulaCalcNode value)
        {
            return IsDefault(value, this.Single ? this._value : this._defaultValue);
        }

        #endregion

        #region element

        /// <summary>
        /// Moves the window when the formula's base cell moves, adding the row and column deltas to
        /// the offsets for each shift flag that is set; e.g. base row 5 moving to 8 adds 3 to
        /// _offsetInArrRow.
        /// </summary>
        public override void Shift(FormulaCalcRelInfo relInfo)
        {
            if ((this._options & MASK_SHIFTROW) != 0 && relInfo.BaseRow != this._baseCellRow)
            {
                this._offsetInArrRow += relInfo.BaseRow - this._baseCellRow;
                this._baseCellRow = relInfo.BaseRow;
                if ((this._options & MASK_SHIFTCOL) != 0 && relInfo.BaseColumn != this._baseCellCol)
                {
                    this._offsetInArrCol += relInfo.BaseColumn - this._baseCellCol;
                    this._baseCellCol = relInfo.BaseColumn;
                }

                // One InitForOffset covers both deltas; it resets the cursor and clears the tight
                // bounds.
                this.InitForOffset();
            }
            else if ((this._options & MASK_SHIFTCOL) != 0 && relInfo.BaseColumn != this._baseCellCol)
            {
                this._offsetInArrCol += relInfo.BaseColumn - this._baseCellCol;
                this._baseCellCol = relInfo.BaseColumn;
                this.InitForOffset();
            }
        }

        #endregion

        #region data attributes

        public override bool EnumerableEdgeInited
        {
            get { return (this._options & MASK_EDGEINITED) != 0; }
        }

        /// <summary>
        /// Computes tight bounds on first use; reports them as window rows, or -1 when empty.
        /// </summary>
        public override int MinEnumerableRowIndex
        {
            get
            {
                if ((this._options & MASK_EDGEINITED) == 0)
                {
                    this.InitEdge();
                }

                return (this._options & MASK_EMPTY) != 0 ? -1 : this._minEnumerableRow - this._offsetInArrRow;
            }
        }

        public override int MaxEnumerableRowIndex
        {
            get
            {
                if ((this._options & MASK_EDGEINITED) == 0)
                {
                    this.InitEdge();
                }

                return (this._options & MASK_EMPTY) != 0 ? -1 : this._maxEnumerableRow - this._offsetInArrRow;
            }
        }

        /// <summary>
        /// Column bounds are kept in window coordinates, so no offset is subtracted; empty windows
        /// hold -1 here.
        /// </summary>
        public override int MinEnumerableColumnIndex
        {
            get
            {
                if ((this._options & MASK_EDGEINITED) == 0)
                {
                    this.InitEdge();
                }

                return this._minEnumerableCol;
            }
        }

        public override int MaxEnumerableColumnIndex
        {
            get
            {
                if ((this._options & MASK_EDGEINITED) == 0)
                {
                    this.InitEdge();
                }

                return this._maxEnumerableCol;
            }
        }

        /// <summary>
        /// Writes the window row-major into arrValue and returns a double node holding the write
        /// position reached, or the first error node met while reading a row.
        /// </summary>
        public override IFormulaCalcNode ToDoubleArray(double[] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
        {
            // For 1x1 and empty windows nothing is read from the array: without ProcessDefault
            // only a count comes back (VALUENODE_ONE for 1x1, the cell count otherwise), and with
            // it SingleToDoubleArray handles all rowCount × colCount cells.
            if ((this._rowCount < 2 && this._colCount < 2) || (this._options & MASK_EMPTY) != 0)
            {
                if (!opts.ProcessDefault)
                {
                    return (this._rowCount < 2 && this._colCount < 2) ? FormulaCalcNodeDouble.VALUENODE_ONE
                        : new FormulaCalcNodeDouble(this._rowCount * this._colCount);
                }

                return this.SingleToDoubleArray(arrValue, this._defaultValue, relInfo, opts,
                    this._rowCount * this._colCount);
            }

            bool acceptError = opts.ErrorOnReject != null;
            // The default is resolved once and converted under the accepted type; a null
            // conversion selects the second branch, where default cells cannot be written as
            // numbers.
            IFormulaCalcNode defaultValue = this._defaultValue.GetSingleValue(relInfo);
            FormulaCalcNodeDouble defaultDouble = defaultValue.ToDoubleValue(relInfo, opts.AcceptedType);
            // Window row of the first enumerable row, which equals the number of default rows
            // before it; e.g. _minEnumerableRow 3 and _offsetInArrRow 1 give 2.
            int index = this._minEnumerableRow - this._offsetInArrRow;

            //<0
            if (defaultDouble != null)
            {
                // Turned into a cell count, e.g. 2 rows × 4 columns = 8.
                if (index > 0)
                {
                    index *= this._colCount;
                }

                double defaultDoubleValue = defaultDouble.DoubleValue;
                bool processDefault = opts.ProcessDefault;

                // Without ProcessDefault the leading cells are left unwritten but index still
                // moves past them, so data lands at its window position either way.
                if (processDefault && index > 0)
                {
                    PalArrayUtil.Fill(arrValue, 0, index, defaultDouble.DoubleValue);
                }

                //正片
                for (int i = this._minEnumerableRow; i <= this._maxEnumerableRow; i++)
                {
                    //可能被范围外单元格修改了相关属性，row、col可能越界，所以这里做一下判断
                    int lenRow = this._arr.GetRowLength(i);
                    if (lenRow > 0)
                    {
                        IFormulaArray1DWrapper arr = this._arr.GetRow(i);
                        // offset is the array column of window column 0 in this row; the test
                        // below requires the row and the window to overlap.
                        int offset = this._offsetInArrCol;
                        if ((this._options & MASK_SUBBASE) != 0)
                        {
                            offset -= this._subBases[i];
                        }

                        if (offset > -this._colCount && offset < arr.Length)
                        {
                            int srcIndex;
                            // A negative offset means the window starts left of the row: those
                            // -offset cells are default, and copying starts at array column 0.
                            if (offset < 0)
                            {
                                srcIndex = 0;
                                if (processDefault)
                                {
                                    PalArrayUtil.Fill(arrValue, index, index - offset, defaultDoubleValue);
                                }

                                index += -offset;
                            }
                            else
                            {
                                srcIndex = offset;
                            }

                            IFormulaCalcNode result = arr.ToDoubleArray(srcIndex, arrValue, index,
                                //避免referOutRange时arr长度越界
                                System.Math.Min(lenRow - offset, this._colCount), relInfo, opts);
                            if (result.IsErrorNode)
                            {
                                return result;
                            }

                            // index moves by the count the row wrapper reports, not by the count
                            // requested.
                            index += ((FormulaCalcNodeDouble)result).IntValue;
                            //避免referOutRange时arr长度越界
                            if (lenRow - offset < this._colCount)
                            {
                                // The row ends inside the window: e.g. offset 1, 5 columns and row
                                // length 4 leave 5 - 4 + 1 = 2 default cells at the end.
                                srcIndex = this._colCount - lenRow + offset;
                                if (processDefault)
                                {
                                    PalArrayUtil.Fill(arrValue, index, index + srcIndex, defaultDoubleValue);
                                }

                                index += srcIndex;
                            }

                            continue;
                        }
                    }

                    // Rows that are missing, empty or wholly outside the window count as full
                    // default rows.
                    if (processDefault)
                    {
                        PalArrayUtil.Fill(arrValue, index, index + this._colCount, defaultDoubleValue);
                    }

                    index += this._colCount;
                }

                // Default rows below the last enumerable row, e.g. 5 rows, offset 1 and
                // _maxEnumerableRow 3 give (5 - 1 - 3 + 1) = 2 rows.
                if (this._maxEnumerableRow - this._offsetInArrRow < this._rowCount - 1)
                {
                    int len = (this._rowCount - 1 - this._maxEnumerableRow + this._offsetInArrRow) * this._colCount;
                    if (processDefault)
                    {
                        PalArrayUtil.Fill(arrValue, index, index + len, defaultDoubleValue);
                    }

                    index += len;
                }

                return new FormulaCalcNodeDouble(index);
            }
            else
            {
                //被忽略情况下的返回计数
                bool toShrink = !opts.ShrinkArray;

                //负片，先检查0
                if (index > 0 || this._maxEnumerableRow - this._offsetInArrRow < this._rowCount - 1)
                {
                    // Default cannot be converted, so each stretch of default cells is checked
                    // instead of written: an error default returns ErrorOnError, or the default
                    // itself, when FailOnError is set; any other default returns ErrorOnReject
                    // when one is given; otherwise the stretch is passed over.
                    if (defaultValue.IsErrorNode)
                    {
                        if (opts.FailOnError)
                        {
                            FormulaNodeError error = opts.ErrorOnError;
                            return error == null ? defaultValue : error;
                        }
                    }
                    else if (acceptError)
                    {
                        return opts.ErrorOnReject;
                    }

                    // With ShrinkArray, values are packed from position 0 and default cells take
                    // no room; without it (toShrink true) index skips the default cells so values
                    // keep their window positions.
                    if (opts.ShrinkArray)
                    {
                        //返回计数，不能shrink，所以要在_colCount、_rowCount不变前获取初始index
                        index = 0;
                    }
                    else if (index > 0)
                    {
                        index *= this._colCount;
                    }
                }

                //正片
                for (int i = this._minEnumerableRow; i <= this._maxEnumerableRow; i++)
                {
                    //可能被范围外单元格修改了相关属性，row、col可能越界，所以这里做一下判断
                    int lenRow = this._arr.GetRowLength(i);
                    if (lenRow > 0)
                    {
                        IFormulaArray1DWrapper arr = this._arr.GetRow(i);

                        int offset = this._offsetInArrCol;
                        if ((this._options & MASK_SUBBASE) != 0)
                        {
                            offset -= this._subBases[i];
                        }

                        if (offset > -this._colCount && offset < arr.Length)
                        {
                            int srcIndex;
                            if (offset < 0)
                            {
                                srcIndex = 0;
                                if (defaultValue.IsErrorNode)
                                {
                                    if (opts.FailOnError)
                                    {
                                        FormulaNodeError error = opts.ErrorOnError;
                                        return error == null ? defaultValue : error;
                                    }
                                }
                                else if (acceptError)
                                {
                                    return opts.ErrorOnReject;
                                }

                                // Left margin in this row: skipped in place only when ShrinkArray
                                // is off.
                                if (toShrink)
                                {
                                    //返回计数，不能shrink
                                    index += -offset;
                                }
                            }
                            else
                            {
                                srcIndex = offset;
                            }

                            IFormulaCalcNode result = arr.ToDoubleArray(srcIndex, arrValue, index,
                                //避免referOutRange时arr长度越界
                                System.Math.Min(lenRow - offset, this._colCount), relInfo, opts);
                            if (result.IsErrorNode)
                            {
                                return result;
                            }

                            index += ((FormulaCalcNodeDouble)result).IntValue;

                            //避免referOutRange时arr长度越界
                            if (lenRow - offset < this._colCount)
                            {
                                if (defaultValue.IsErrorNode)
                                {
                                    if (opts.FailOnError)
                                    {
                                        FormulaNodeError error = opts.ErrorOnError;
                                        return error == null ? defaultValue : error;
                                    }
                                }
                                else if (acceptError)
                                {
                                    return opts.ErrorOnReject;
                                }

                                // Right margin: same rule as the left margin.
                                if (toShrink)
                                {
                                    index += this._colCount - lenRow + offset;
                                }
                            }

                            continue;
                        }
                    }

                    if (defaultValue.IsErrorNode)
                    {
                        if (opts.FailOnError)
                        {
                            FormulaNodeError error = opts.ErrorOnError;
                            return error == null ? defaultValue : error;
                        }
                    }
                    else if (acceptError)
                    {
                        return opts.ErrorOnReject;
                    }

                    //返回计数，不能shrink
                    if (toShrink)
                    {
                        index += this._colCount;
                    }
                }

                // Without ShrinkArray the reported size is the full window; with it, the number of
                // positions actually filled.
                return new FormulaCalcNodeDouble(toShrink ? this._rowCount * this._colCount : index);
            }
        }

        /// <summary>
        /// Writes each window row into its own array arrValue[windowRow]; returns null on success
        /// or the first error met.
        /// </summary>
        public override FormulaNodeError ToDoubleArray(double[][] arrValue, FormulaCalcRelInfo relInfo,
            FormulaValueOptions opts)
        {
            // 1x1 and empty windows fill only arrValue[0], through SingleToDoubleArray, for
            // rowCount × colCount cells.
            if ((this._rowCount < 2 && this._colCount < 2) || (this._options & MASK_EMPTY) != 0)
            {
                if (!opts.ProcessDefault)
                {
                    return null;
                }

                IFormulaCalcNode result = this.SingleToDoubleArray(arrValue[0], this._defaultValue, relInfo, opts,
                    this._rowCount * this._colCount);
                return result.IsErrorNode ? (FormulaNodeError)result : null;
            }

            IFormulaCalcNode defaultValue = this._defaultValue.GetSingleValue(relInfo);
            FormulaCalcNodeDouble defaultDouble = defaultValue.ToDoubleValue(relInfo, opts.AcceptedType);

            //提取identity到循环之外，跳过了循环中每个元素与默认值的比较
            if (defaultDouble != null)
            {
                double defaultDoubleValue = defaultDouble.DoubleValue;
                bool processDefault = opts.ProcessDefault;

                int k;
                //正片
                if (processDefault && this._minEnumerableRow - this._offsetInArrRow > 0)
                {
                    // Default rows above the first enumerable row are filled from the bottom up.
                    for (k = this._minEnumerableRow - this._offsetInArrRow - 1; k > -1; --k)
                    {
                        PalArrayUtil.Fill(arrValue[k], 0, this._colCount, defaultDoubleValue);
                    }
                }

                for (int i = this._minEnumerableRow; i <= this._maxEnumerableRow; i++)
                {
                    //可能被范围外单元格修改了相关属性，row、col可能越界，所以这里做一下判断
                    int lenRow = this._arr.GetRowLength(i);
                    if (lenRow > 0)
                    {
                        IFormulaArray1DWrapper arr = this._arr.GetRow(i);
                        int offset = this._offsetInArrCol;
                        if ((this._options & MASK_SUBBASE) != 0)
                        {
                            offset -= this._subBases[i];
                        }

                        if (offset > -this._colCount && offset < arr.Length)
                        {
                            // Each array row writes into the output row of the same window row;
                            // rowIndex is where the row's data starts in it, -offset when the
                            // window begins left of the row.
                            double[] data = arrValue[i - this._offsetInArrRow];
                            int srcIndex, rowIndex;
                            if (offset < 0)
                            {
                                srcIndex = 0;
                                rowIndex = -offset;
                                if (processDefault)
                                {
                                    PalArrayUtil.Fill(data, 0, rowIndex, defaultDoubleValue);
                                }
                            }
                            else
                            {
                                srcIndex = offset;
                                rowIndex = 0;
                            }

                            IFormulaCalcNode result = arr.ToDoubleArray(srcIndex, data, rowIndex,
                                //避免referOutRange时arr长度越界
                                System.Math.Min(lenRow - offset, this._colCount), relInfo, opts);
                            if (result.IsErrorNode)
                            {
                                return (FormulaNodeError)result;
                            }

                            //避免referOutRange时arr长度越界
                            if (processDefault && lenRow - offset < this._colCount)
                            {
                                PalArrayUtil.Fill(data, rowIndex + lenRow - offset, this._colCount, defaultDoubleValue);
                            }

                            continue;
                        }
                    }

                    if (processDefault)
                    {
                        PalArrayUtil.Fill(arrValue[i - this._offsetInArrRow], 0, this._colCount, defaultDoubleValue);
                    }
                }

                // Default rows below the last enumerable row.
                if (processDefault && this._maxEnumerableRow - this._offsetInArrRow < this._rowCount - 1)
                {
                    for (k = this._maxEnumerableRow - this._offsetInArrRow + 1; k < this._rowCount; ++k)
                    {
                        PalArrayUtil.Fill(arrValue[k], 0, this._colCount, defaultDoubleValue);
                    }
                }

                return null;
            }
            else
            {
                // Default not convertible: nothing is written for default cells, and each stretch
                // of them above, inside or below the data is only checked against the error and
                // reject options, in row order.
                bool acceptError = opts.ErrorOnReject != null;

                //负片，先检查0
                if (this._minEnumerableRow - this._offsetInArrRow > 0)
                {
                    if (defaultValue.IsErrorNode)
                    {
                        if (opts.FailOnError)
                        {
                            FormulaNodeError error = opts.ErrorOnError;
                            return error == null ? (FormulaNodeError)defaultValue : error;
                        }
                    }
                    else if (acceptError)
                    {
                        return opts.ErrorOnReject;
                    }
                }

                //正片
                for (int i = this._minEnumerableRow; i <= this._maxEnumerableRow; i++)
                {
                    //可能被范围外单元格修改了相关属性，row、col可能越界，所以这里做一下判断
                    int lenRow = this._arr.GetRowLength(i);
                    if (lenRow > 0)
                    {
                        IFormulaArray1DWrapper arr = this._arr.GetRow(i);
                        int offset = this._offsetInArrCol;
                        if ((this._options & MASK_SUBBASE) != 0)
                        {
                            offset -= this._subBases[i];
                        }

                        if (offset > -this._colCount && offset < arr.Length)
                        {
                            double[] data = arrValue[i - this._offsetInArrRow];
                            int srcIndex, rowIndex;
                            if (offset < 0)
                            {
                                srcIndex = 0;
                                rowIndex = -offset;
                                if (defaultValue.IsErrorNode)
                                {
                                    if (opts.FailOnError)
                                    {
                                        FormulaNodeError error = opts.ErrorOnError;
                                        return error == null ? (FormulaNodeError)defaultValue : error;
                                    }
                                }
                                else if (acceptError)
                                {
                                    return opts.ErrorOnReject;
                                }
                            }
                            else
                            {
                                srcIndex = offset;
                                rowIndex = 0;
                            }

                            IFormulaCalcNode result = arr.ToDoubleArray(srcIndex, data, rowIndex,
                                //避免referOutRange时arr长度越界
                                System.Math.Min(lenRow - offset, this._colCount), relInfo, opts);
                            if (result.IsErrorNode)
                            {
                                return (FormulaNodeError)result;
                            }

                            //避免referOutRange时arr长度越界
                            if (lenRow - offset < this._colCount)
                            {
                                if (defaultValue.IsErrorNode)
                                {
                                    if (opts.FailOnError)
                                    {
                                        FormulaNodeError error = opts.ErrorOnError;
                                        return error == null ? (FormulaNodeError)defaultValue : error;
                                    }
                                }
                                else if (acceptError)
                                {
                                    return opts.ErrorOnReject;
                                }
                            }

                            continue;
                        }
                    }

                    if (defaultValue.IsErrorNode)
                    {
                        if (opts.FailOnError)
                        {
                            FormulaNodeError error = opts.ErrorOnError;
                            return error == null ? (FormulaNodeError)defaultValue : error;
                        }
                    }
                    else if (acceptError)
                    {
                        return opts.ErrorOnReject;
                    }
                }

                //负片，再检查rest
                if (this._maxEnumerableRow - this._offsetInArrRow < this._rowCount - 1)
                {
                    if (defaultValue.IsErrorNode)
                    {
                        if (opts.FailOnError)
                        {
                            FormulaNodeError error = opts.ErrorOnError;
                            return error == null ? (FormulaNodeError)defaultValue : error;
                        }
                    }
                    else if (acceptError)
                    {
                        return opts.ErrorOnReject;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Returns the row-major window index of the first cell whose single value is an error, or
        /// -1 when none is found.
        /// </summary>
        public override int ToFirstError(FormulaCalcRelInfo relInfo, bool resetIterator)
        {
            if (this._rowCount < 2 && this._colCount < 2)
            {
                return this._value.GetSingleValue(relInfo).IsErrorNode ? 0 : -1;
            }

            if ((this._options & MASK_EMPTY) != 0)
            {
                return this._defaultValue.GetSingleValue(relInfo).IsErrorNode ? 0 : -1;
            }

            // defaultChecked stays true until the default has been tested and found not to be an
            // error; once false it is never tested again, so the default is evaluated at most
            // once.
            bool defaultChecked = true;
            // Default rows above the data come first in row-major order, so an error default is
            // found at index 0.
            if (this._minEnumerableRow > this._offsetInArrRow)
            {
                if ((this._defaultValue.GetSingleValue(relInfo)).IsErrorNode)
                {
                    return 0;
                }
                defaultChecked = false;
            }

            //正片
            for (int j = this._minEnumerableRow; j <= this._maxEnumerableRow; ++j)
            {
                //可能被范围外单元格修改了相关属性，row、col可能越界，所以这里做一下判断
                int lenRow = this._arr.GetRowLength(j);
                // A row with no data is all default; its first cell is at the row's start index.
                if (lenRow < 1)
                {
                    if (defaultChecked)
                    {
                        if ((this._defaultValue.GetSingleValue(relInfo)).IsErrorNode)
                        {
                            return (j - this._offsetInArrRow) * this._colCount;
                        }

                        defaultChecked = false;
                    }

                    continue;
                }

                int offset = this._offsetInArrCol;
                if ((this._options & MASK_SUBBASE) != 0)
                {
                    offset -= this._subBases[j];
                }


                // The window starts left of the row: the default cells on the left come first,
                // then array columns 0 upward, reported at window column k - offset; e.g. offset
                // -1 and an error at k 1 give window column 2.
                if (offset < 0)
                {
                    if (defaultChecked)
                    {
                        if ((this._defaultValue.GetSingleValue(relInfo)).IsErrorNode)
                        {
                            return (j - this._offsetInArrRow) * this._colCount;
                        }

                        defaultChecked = false;
                    }

                    // Only CalcNode and Unique rows are examined; rows of other data types are not
                    // searched for errors here.
                    if (this._arr.GetDataType(j) == FormulaArrayDataType.CalcNode)
                    {
                        if (-offset < this._colCount)
                        {
                            for (int k = 0, end = System.Math.Min(offset + this._colCount, lenRow); k < end; ++k)
                            {

                                if ((this._arr.ToCalcNode(j, k)).GetSingleValue(relInfo).IsErrorNode)
                                {
                                    return (j - this._offsetInArrRow) * this._colCount + k - offset;
                                }
                            }
                        }
                    }
                    else if (this._arr.GetDataType(j) == FormulaArrayDataType.Unique)
                    {
                        // A Unique row is tested through one element alone.
                        if (-offset < this._colCount)
                        {
                            if ((this._arr.ToCalcNode(j, 0)).GetSingleValue(relInfo).IsErrorNode)
                            {
                                return (j - this._offsetInArrRow) * this._colCount - offset;
                            }
                        }
                    }
                }
                else if (offset + this._colCount <= lenRow)
                {
                    // The row covers the whole window: only array columns offset to offset +
                    // colCount - 1 are scanned.
                    if (this._arr.GetDataType(j) == FormulaArrayDataType.CalcNode)
                    {
                        for (int k = offset; k < offset + this._colCount; ++k)
                        {

                            if ((this._arr.ToCalcNode(j, k)).GetSingleValue(relInfo).IsErrorNode)
                            {
                                return (j - this._offsetInArrRow) * this._colCount + k - offset;
                            }
                        }
                    }
                    else if (this._arr.GetDataType(j) == FormulaArrayDataType.Unique)
                    {
                        if ((this._arr.ToCalcNode(j, 0)).GetSingleValue(relInfo).IsErrorNode)
                        {
                            return (j - this._offsetInArrRow) * this._colCount - offset;
                        }
                    }
                }
                else
                {
                    // The row ends inside the window or starts past it: its data is scanned up to
                    // the row end, then the default cells after it are tested at window column
                    // lenRow - offset, or 0 when the row starts past the window.
                    if (this._arr.GetDataType(j) == FormulaArrayDataType.CalcNode)
                    {
                        for (int k = offset; k < lenRow; ++k)
                        {

                            if ((this._arr.ToCalcNode(j, k)).GetSingleValue(relInfo).IsErrorNode)
                            {
                                return (j - this._offsetInArrRow) * this._colCount + k - offset;
                            }
                        }
                    }
                    else if (this._arr.GetDataType(j) == FormulaArrayDataType.Unique)
                    {
                        if ((this._arr.ToCalcNode(j, offset)).GetSingleValue(relInfo).IsErrorNode)
                        {
                            return (j - this._offsetInArrRow) * this._colCount + offset - offset;
                        }
                    }

                    if (defaultChecked)
                    {
                        if ((this._defaultValue.GetSingleValue(relInfo)).IsErrorNode)
                        {
                            return (j - this._offsetInArrRow) * this._colCount + System.Math.Max(0, lenRow - offset);
                        }

                        defaultChecked = false;
                    }
                }
            }

            // Default rows below the data come last.
            if (defaultChecked && this._maxEnumerableRow - this._offsetInArrRow + 1 < this._rowCount &&
                this._defaultValue.GetSingleValue(relInfo).IsErrorNode)
            {
                return (this._maxEnumerableRow - this._offsetInArrRow + 1) * this._colCount;
            }

            return -1;
        }

        #endregion

        #region helper

        /// <summary>
        /// Narrows the coarse bounds from InitForOffset to the non-default data and sets
        /// MASK_EDGEINITED, or marks the window empty when there is none; reached through the
        /// enumerable-bound properties.
        /// </summary>
        void InitEdge()
        {
            this._options |= MASK_EDGEINITED;

            // Single enumerable row: _startOfRow and _minEnumerableCol advance together past
            // default cells, then _endOfRow is walked back from the right; both span fields are
            // narrowed in place, so later iteration uses the trimmed span.
            if (this._minEnumerableRow == this._maxEnumerableRow)
            {
                while (true)//col
                {
                    if (!this._rowData.EqualsValue(this._startOfRow, this._defaultValue))
                    {
                        this._minEnumerableCol = this._startOfRow - this._colOffsetCur;
                        this._maxEnumerableCol = this._minEnumerableCol;
                        // _endOfRow becomes an inclusive index for the backward scan and is
                        // restored to exclusive after it.
                        --this._endOfRow;
                        if (this._startOfRow < this._endOfRow)
                        {
                            while (true)//col
                            {
                                if (!this._rowData.EqualsValue(this._endOfRow, this._defaultValue))
                                {
                                    this._maxEnumerableCol = this._endOfRow - this._colOffsetCur;
                                    break;//col
                                }

                                --this._endOfRow;
                                if (this._endOfRow == this._startOfRow)
                                {
                                    break;//col
                                }
                            }
                        }
                        ++this._endOfRow;
                        break;
                    }

                    ++this._startOfRow;
                    ++this._minEnumerableCol;
                    // Every cell of the span equals the default.
                    if (this._minEnumerableCol > this._maxEnumerableCol)
                    {
                        this.InitEmptyEdge();
                        break;//col
                    }
                }
            }
            else
            {
                // Multi-row: GetEnumerableEdge returns window rows, which are turned into array
                // rows here; its columns are already window columns.
                int[] buff = new int[4];
                if (GetEnumerableEdge(this._arr, this._offsetInArrRow, this._offsetInArrCol, this._subBases, this._rowCount,
                    this._colCount, this._defaultValue, buff))
                {
                    this._minEnumerableRow = buff[0] + this._offsetInArrRow;
                    this._minEnumerableCol = buff[1];
                    this._maxEnumerableRow = buff[2] + this._offsetInArrRow;
                    this._maxEnumerableCol = buff[3];
                }
                else
                {
                    this.InitEmptyEdge();
                }
            }
        }

        //edge：{minRow, minCol, maxRow, maxCol}
        internal static bool GetEnumerableEdge(IFormulaArray2DWrapper arr, int offsetInArrRow, int offsetInArrCol,
            int[] subBases, int rowCount, int colCount, IFormulaCalcNode defaultValue, int[] edge)
        {
            // Finds the bounding rectangle, in window coordinates, of the window's non-default
            // values and writes it into edge; returns false when there is none. It scans forward
            // for the first row with data, then backward from the last row, and for rows between
            // those two tests only columns outside the current column bounds, stopping early once
            // the bounds span the full width. e.g. a 3×4 window with data at (1,1), (1,2) and
            // (2,3) yields {1, 1, 2, 3}.
            int colMin = -1, colMax = -1;
            int offset = offsetInArrCol;
            int tmp, last;//0-based
            // i starts at the last array row inside the window and j at the first; j walks down
            // until a row has data, and i is then walked up.
            for (int i = System.Math.Min(arr.RowCount, offsetInArrRow + rowCount) - 1,//last row
                j = System.Math.Max(0, offsetInArrRow); j <= i; ++j)//从offsetInArrRow起
            {
                IFormulaArray1DWrapper arrRow = arr.GetRow(j);
                if (arrRow == null)
                {
                    continue;
                }

                // Rows beyond the sub base array use the plain column offset.
                if (subBases != null)
                {
                    if (j < subBases.Length)
                    {
                        offset = offsetInArrCol - subBases[j];
                    }
                    else
                    {
                        offset = offsetInArrCol;
                    }
                }

                // tmp and last are this row's first and last array columns inside the window,
                // clipped to the row.
                last = System.Math.Min(offset + colCount, arrRow.Length) - 1;//last col
                tmp = System.Math.Max(0, offset);//从0或offsetInArrCol起
                if (tmp <= last)//前置边界
                {
                    //前置边界
                    while (true)//col
                    {
                        if (!arrRow.EqualsValue(tmp, defaultValue))
                        {
                            // First row with data: its left-most non-default cell fixes both
                            // column bounds, then a scan from the right end widens colMax.
                            edge[0] = j - offsetInArrRow;//#70291
                            colMin = tmp - offset;
                            colMax = colMin;
                            if (last > tmp)
                            {
                                while (true)
                                {
                                    if (!arrRow.EqualsValue(last, defaultValue))
                                    {
                                        colMax = last - offset;
                                        break;//col
                                    }

                                    --last;
                                    if (last == tmp)
                                    {
                                        break;//col
                                    }
                                }
                            }

                            break;//col
                        }

                        ++tmp;
                        if (tmp > last)
                        {
                            break;//col
                        }
                    }
                }

                // colMax still -1 means no row with data has been found yet.
                if (colMax < 0)
                {
                    continue;
                }

                // The first row with data is also the last row in the window.
                if (i == j)//only 1 valid row
                {
                    edge[1] = colMin;
                    //#70291
                    edge[2] = edge[0];
                    edge[3] = colMax;
                    return true;
                }

                //反向求后置边界
                while (true)//row
                {
                    // Backward pass: missing rows are skipped, and reaching j means the first data
                    // row is the only one.
                    arrRow = arr.GetRow(i);//last row
                    if (arrRow == null)
                    {
                        --i;
                        if (j == i)
                        {
                            edge[1] = colMin;
                            edge[2] = edge[0];
                            edge[3] = colMax;
                            return true;
                        }

                        continue;
                    }

                    if (subBases != null)
                    {
                        if (i < subBases.Length)
                        {
                            offset = offsetInArrCol - subBases[i];
                        }
                        else
                        {
                            offset = offsetInArrCol;
                        }
                    }

                    last = System.Math.Min(offset + colCount, arrRow.Length) - 1;//last col
                    tmp = System.Math.Max(0, offset);//从0或offsetInArrCol起
                    if (tmp <= last)
                    {
                        //后置边界
                        while (true)
                        {
                            if (!arrRow.EqualsValue(tmp, defaultValue))
                            {
                                // Last row with data: its left-most non-default cell and a
                                // right-to-left scan widen the column bounds; the full width [0,
                                // colCount - 1] returns at once, since nothing can widen it
                                // further.
                                edge[2] = i - offsetInArrRow;
                                int colEnd = colCount - 1;
                                if (colMin == 0 && colMax == colEnd)
                                {
                                    edge[1] = 0;
                                    edge[3] = colEnd;
                                    return true;
                                }

                                int tmp2 = tmp - offset;
                                if (tmp2 < colMin)
                                {
                                    if (tmp2 == 0 && colMax == colEnd)
                                    {
                                        edge[1] = 0;
                                        edge[3] = colEnd;
                                        return true;
                                    }
                                    colMin = tmp2;
                                }
                                else if (tmp2 > colMax)
                                {
                                    if (colMin == 0 && tmp2 == colEnd)
                                    {
                                        edge[1] = 0;
                                        edge[3] = colEnd;
                                        return true;
                                    }
                                    colMax = tmp2;
                                }

                                // The right scan stops at the current right bound, since cells
                                // left of it cannot raise colMax.
                                tmp = System.Math.Max(tmp, colMax + offset);
                                if (last > tmp)
                                {
                                    while (true)//col from right
                                    {
                                        if (!arrRow.EqualsValue(last, defaultValue))
                                        {
                                            colMax = last - offset;
                                            if (colMin == 0 && colMax == colEnd)
                                            {
                                                edge[1] = 0;
                                                edge[3] = colEnd;
                                                return true;
                                            }
                                            break;//col
                                        }

                                        --last;
                                        if (last == tmp)
                                        {
                                            break;//col
                                        }
                                    }
                                }

                                // Rows strictly between the first and last data rows follow.
                                --i;
                                if (j == i)
                                {
                                    edge[1] = colMin;
                                    edge[3] = colMax;
                                    return true;
                                }

                                while (true)
                                {
                                    //左右边缘继续查找尝试更新，col在有效数据中间无任何意义
                                    arrRow = arr.GetRow(i);//last row
                                    // For these rows, only columns left of colMin are scanned from
                                    // the left and columns right of colMax from the right; cells
                                    // in the middle cannot change the bounds.
                                    if (arrRow != null)
                                    {
                                        if (subBases != null)
                                        {
                                            if (i < subBases.Length)
                                            {
                                                offset = offsetInArrCol - subBases[i];
                                            }
                                            else
                                            {
                                                offset = offsetInArrCol;
                                            }
                                        }

                                        last = System.Math.Min(offset + colCount, arrRow.Length) - 1;//last col
                                        tmp = System.Math.Max(0, offset);
                                        if (tmp <= last)//当前区域最左一列/最右一列
                                        {

                                            int leftEnd = offset + colMin;
                                            if (tmp < leftEnd)//最左一列，只能从左找边界
                                            {
                                                while (true)//col from left
                                                {
                                                    if (!arrRow.EqualsValue(tmp, defaultValue))
                                                    {
                                                        colMin = tmp - offset;
                                                        if (colMin == 0 && colMax == colEnd)
                                                        {
                                                            edge[1] = 0;
                                                            edge[3] = colEnd;
                                                            return true;
                                                        }
                                                        break;//col
                                                    }

                                                    ++tmp;
                                                    if (tmp == leftEnd)
                                                    {
                                                        break;//col
                                                    }
                                                }
                                            }

                                            tmp = offset + colMax;
                                            if (last > tmp)//最右一列，只能从右找边界
                                            {
                                                while (true)//col from right
                                                {
                                                    if (!arrRow.EqualsValue(last, defaultValue))
                                                    {
                                                        colMax = last - offset;
                                                        if (colMin == 0 && colMax == colEnd)
                                                        {
                                                            edge[1] = 0;
                                                            edge[3] = colEnd;
                                                            return true;
                                                        }
                                                        break;//col
                                                    }

                                                    --last;
                                                    if (last == tmp)
                                                    {
                                                        break;//col
                                                    }
                                                }
                                            }

                                            if (colMin == 0 && colMax == colEnd)
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    --i;
                                    if (j == i)
                                    {
                                        edge[1] = colMin;
                                        edge[3] = colMax;
                                        return true;
                                    }
                                }

                                break;
                            }

                            ++tmp;
                            if (tmp > last)
                            {
                                break;//col
                            }

                        }
                    }

                    // This row had no non-default cell, so the last data row is further up;
                    // reaching j leaves a single data row.
                    --i;
                    if (i == j)
                    {
                        edge[1] = colMin;
                        edge[2] = edge[0];
                        edge[3] = colMax;
                        return true;
                    }
                }
            }

            // No row in the window holds a non-default value.
            return false;
        }

        /// <summary>
        /// Marks the window empty with tight bounds, so the bound properties report -1 and the
        /// iterator methods return at once.
        /// </summary>
        private void InitEmptyEdge()
        {
            //iterate的时候不迭代MinEnumerableRowIndex之前的数据，没有_defaultValue的概念所以要记录下这个状态
            this._options |= MASK_EMPTY | MASK_EDGEINITED;

            this._maxEnumerableRow = -1;
            this._minEnumerableRow = -1;
            this._maxEnumerableCol = -1;
            this._minEnumerableCol = -1;
        }

        /// <summary>
        /// Recomputes the cursor and coarse bounds after the offsets or size change; called by both
        /// public constructors, Shift and Sub.
        /// </summary>
        private void InitForOffset()
        {
            this._colOffsetCur = this._offsetInArrCol;
            // The row cursor starts one row above the window; the single-row cases below move it
            // onto their row, and the _rowIndex >= _offsetInArrRow test then tells the two layouts
            // apart.
            this._rowIndex = this._offsetInArrRow - 1;
            // The column cursor is not on a cell until ResetIterator or a move places it.
            this._columnIndex = this._maxColCount;

            // The window must overlap the array: e.g. 3 columns at _offsetInArrCol -3 cover
            // columns -3 to -1, all left of the data, so the window is empty.
            if (!(this._offsetInArrCol < this._maxColCount && this._offsetInArrCol > -this._colCount
                && this._offsetInArrRow > -this._rowCount && this._offsetInArrRow < this._arr.RowCount))
            {
                this.InitEmptyEdge();
                return;
            }

            // Only one array row lies in the window when it is one row high or starts on the last
            // array row.
            if (this._rowCount == 1 || this._offsetInArrRow == this._arr.RowCount - 1)
            {
                this._rowIndex = this._offsetInArrRow;
            }
            else if (this._offsetInArrRow + this._rowCount == 1)
            {
                // The window ends at array row 0, e.g. _offsetInArrRow -2 with 3 rows covers -2,
                // -1 and 0.
                this._rowIndex = 0;
            }

            if (this._rowIndex >= this._offsetInArrRow)
            {
                this._rowData = this._arr.GetRow(this._rowIndex);
                if (this._rowData == null)
                {
                    this.InitEmptyEdge();
                    return;
                }

                if ((this._options & MASK_SUBBASE) != 0)
                {
                    // The sub base of this single row is folded into _colOffsetCur once here.
                    this._colOffsetCur -= this._subBases[this._rowIndex];
                }

                if (this._colOffsetCur >= this._rowData.Length || this._colOffsetCur <= -this._colCount)
                {
                    this.InitEmptyEdge();
                    return;
                }

                // A 1x1 window keeps its cell in _value and is flagged empty so the iterator
                // methods do not step through it.
                if (this._rowCount < 2 && this._colCount < 2)
                {
                    //empty edge to avoid iteration
                    this.InitEmptyEdge();
                    //new value
                    this._value = this._rowData.ToCalcNode(this._colOffsetCur);
                    return;
                }

                // Span and bounds come from the row overlap, e.g. _colOffsetCur -1, 4 columns and
                // row length 2 give start 0, end 2 and window columns 1 to 2.
                this._startOfRow = System.Math.Max(0, this._colOffsetCur);
                this._endOfRow = System.Math.Min(this._rowData.Length, this._colCount + this._colOffsetCur);

                this._minEnumerableCol = this._startOfRow - this._colOffsetCur;
                this._maxEnumerableCol = this._endOfRow - this._colOffsetCur - 1;

                this._minEnumerableRow = this._rowIndex;
                this._maxEnumerableRow = this._minEnumerableRow;
            }
            else
            {
                //row，col可以大于数组范围，因为数组范围会被外部引用到的范围限制
                this._minEnumerableCol = 0;
                this._maxEnumerableCol = this._colCount - 1;

                // Multi-row: rows are clipped to the array, e.g. offset -1, 4 rows and 2 array
                // rows give rows 0 to 1, while columns cover the whole window; both flags are then
                // cleared so the tight bounds are recomputed on demand.
                this._minEnumerableRow = System.Math.Max(0, this._offsetInArrRow);
                this._maxEnumerableRow = System.Math.Min(this._offsetInArrRow + this._rowCount, this._arr.RowCount) - 1;
            }

            //init edge
            this._options &= ~(MASK_EMPTY | MASK_EDGEINITED);
        }

        #endregion
    }
}
