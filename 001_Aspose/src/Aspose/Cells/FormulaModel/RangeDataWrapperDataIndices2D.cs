/*
 * Presents a rectangular window of a larger grid as a two-dimensional range in which a cell holds
 * _value when its flat grid index (row * dataColCount + col) appears in the ascending _dataIndices
 * array, and _defaultValue otherwise. InitEdges scans the array for each window to find the slice
 * [startPos, endPos) that can hold its cells, plus the bounding rows, columns and local sequences
 * of the cells present. The constructors, SubWrapper, Shift and ResetByOffset all feed that result
 * into InitByData1. Point lookups test those bounds first and fall back to a binary search within
 * the slice. Iteration starts with ResetIterator, MoveTo or MoveToSequence and continues with
 * MoveNext, while DataIndex, RowIndex and ColumnIndex read the entry at the shared cursor _pos.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    internal class RangeDataWrapperDataIndices2D : RangeDataWrapperDataIndices
    {
        protected const int MASK_LASTDEFINED3 = 256;

        /// <summary>
        /// Slot positions in the eight-int array built by GetInitData; slots 0 and 1 hold the start
        /// and end positions in _dataIndices.
        /// </summary>
        internal const int INIT_DATA_MINENUMROW = 2;

        internal const int INIT_DATA_MINENUMCOL = 3;

        internal const int INIT_DATA_MAXENUMROW = 4;

        internal const int INIT_DATA_MAXENUMCOL = 5;

        internal const int INIT_DATA_MINENUMDATA = 6;

        internal const int INIT_DATA_MAXENUMDATA = 7;

        /// <summary>
        /// Width and height of the whole grid that _dataIndices addresses; _dataColCount turns a
        /// flat index back into a row (division) and a column (remainder).
        /// </summary>
        protected readonly int _dataRowCount;

        protected readonly int _dataColCount;

        protected readonly int _rowCount;

        protected readonly int _colCount;

        /// <summary>
        /// Top-left corner of the window inside the grid; not readonly because Shift moves it.
        /// </summary>
        protected int _rowOffset;

        protected int _colOffset;

        /// <summary>
        /// Cell the window is anchored to; -1 in either coordinate means Shift never moves that
        /// coordinate.
        /// </summary>
        protected int _baseCellRow;

        protected int _baseCellCol;

        /// <summary>
        /// rowOffset * dataColCount when the window is as wide as the grid, else -1; a non-negative
        /// value lets iteration skip column checks and lets DataIndex just subtract it.
        /// </summary>
        protected int _dataOffsetOfWholeRow;

        /// <summary>
        /// Bounds of the present cells in local coordinates, where a sequence is row * _colCount +
        /// col. All stay -1 when the window holds no listed cell, so every bounds test below fails
        /// for non-negative input.
        /// </summary>
        protected int _minEnumData = -1;

        protected int _maxEnumData = -1;

        protected int _minEnumRow = -1;

        protected int _maxEnumRow = -1;

        protected int _minEnumCol = -1;

        protected int _maxEnumCol = -1;

        /// <summary>
        /// Runs the edge scan inside the chained call so the protected constructor receives
        /// finished init data.
        /// </summary>
        internal RangeDataWrapperDataIndices2D(RefMode refMode, FormulaNodeType baseType, IFormulaCalcNode defaultValue, IFormulaCalcNode value, int[] dataIndices, int dataRowCount, int dataColCount, int rowOffset, int colOffset, int rowCount, int colCount, int baseRow, int baseCol, bool hasVar)
            : this(refMode, baseType, defaultValue, value, dataIndices, dataRowCount, dataColCount, rowOffset, colOffset, rowCount, colCount, baseRow, baseCol, hasVar, GetInitData(dataIndices, dataColCount, rowOffset, colOffset, rowCount, colCount))
        {
        }

        protected RangeDataWrapperDataIndices2D(RefMode refMode, FormulaNodeType baseType, IFormulaCalcNode defaultValue, IFormulaCalcNode value, int[] dataIndices, int dataRowCount, int dataColCount, int rowOffset, int colOffset, int rowCount, int colCount, int baseRow, int baseCol, bool hasVar, int[] initData)
            : base(refMode, baseType, defaultValue, value, dataIndices, hasVar)
        {
            _dataRowCount = dataRowCount;
            _dataColCount = dataColCount;
            _rowOffset = rowOffset;
            _colOffset = colOffset;
            _rowCount = rowCount;
            _colCount = colCount;
            _baseCellRow = baseRow;
            _baseCellCol = baseCol;
            InitByData1(initData);
        }

        /// <summary>
        /// Copies the window and its computed edges as they are, without a new scan.
        /// </summary>
        protected RangeDataWrapperDataIndices2D(RangeDataWrapperDataIndices2D source)
            : base(source)
        {
            _rowOffset = source._rowOffset;
            _colOffset = source._colOffset;
            _rowCount = source._rowCount;
            _colCount = source._colCount;
            _dataRowCount = source._dataRowCount;
            _dataColCount = source._dataColCount;
            _baseCellRow = source._baseCellRow;
            _baseCellCol = source._baseCellCol;
            _dataOffsetOfWholeRow = source._dataOffsetOfWholeRow;
            _startPos = source._startPos;
            _endPos = source._endPos;
            _minEnumRow = source._minEnumRow;
            _minEnumCol = source._minEnumCol;
            _maxEnumRow = source._maxEnumRow;
            _maxEnumCol = source._maxEnumCol;
            _minEnumData = source._minEnumData;
            _maxEnumData = source._maxEnumData;
        }

        /// <summary>
        /// Wraps another window of the same data array; initData must have been computed for that
        /// window.
        /// </summary>
        protected RangeDataWrapperDataIndices2D(RangeDataWrapperDataIndices2D source, int rowOffset, int colOffset, int rowCount, int colCount, int[] initData)
            : base(source)
        {
            _rowOffset = rowOffset;
            _colOffset = colOffset;
            _rowCount = rowCount;
            _colCount = colCount;
            _dataRowCount = source._dataRowCount;
            _dataColCount = source._dataColCount;
            _baseCellRow = source._baseCellRow;
            _baseCellCol = source._baseCellCol;
            InitByData1(initData);
        }

        /// <summary>
        /// Rescans the data array for the current offsets; Shift calls it after moving them.
        /// </summary>
        protected virtual void ResetByOffset()
        {
            InitByData1(GetInitData(_dataIndices, _dataColCount, _rowOffset, _colOffset, _rowCount, _colCount));
        }

        protected void InitByData1(int[] initData)
        {
            // Recomputed on every init because Shift can change _rowOffset.
            _dataOffsetOfWholeRow = ((_colCount == _dataColCount) ? (_rowOffset * _dataColCount) : (-1));
            _startPos = initData[0];
            _endPos = initData[1];
            _minEnumRow = initData[2];
            _minEnumCol = initData[3];
            _maxEnumRow = initData[4];
            _maxEnumCol = initData[5];
            _minEnumData = initData[6];
            _maxEnumData = initData[7];
        }

        /// <summary>
        /// Offsets are relative to this window and are added to its own, while the scan runs over
        /// the whole data array. Example: _rowOffset 3 and rowOffset 2 give a sub-window starting
        /// at grid row 5.
        /// </summary>
        protected virtual RangeDataWrapperDataIndices2D SubWrapper(int rowOffset, int colOffset, int rowCount, int colCount)
        {
            return new RangeDataWrapperDataIndices2D(this, _rowOffset + rowOffset, _colOffset + colOffset, rowCount, colCount, GetInitData(_dataIndices, _dataColCount, _rowOffset + rowOffset, _colOffset + colOffset, rowCount, colCount));
        }

        public override IRangeDataWrapperFormulaNode GetCopy()
        {
            return new RangeDataWrapperDataIndices2D(this);
        }

        /// <summary>
        /// Returns the same copy as the parameterless overload.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new RangeDataWrapperDataIndices2D(this);
        }

        public override int RowCount => _rowCount;

        public override int ColumnCount => _colCount;

        public override IFormulaCalcNode GetValue(int row, int col)
        {
            // Cells outside the bounding box of present cells take the default without a search;
            // with no present cells the bounds are -1, so every non-negative row ends here.
            if (row > _maxEnumRow || row < _minEnumRow || col > _maxEnumCol || col < _minEnumCol)
            {
                return _defaultValue;
            }
            // A one-cell bounding box that passed the test above can only be the single present
            // cell.
            if (_minEnumRow == _maxEnumRow && _minEnumCol == _maxEnumCol)
            {
                return _value;
            }
            // Sequences before the first or after the last present cell cannot match.
            int sequence = row * _colCount + col;
            if (sequence > _maxEnumData || sequence < _minEnumData)
            {
                return _defaultValue;
            }
            // Searches only the window's slice, for the cell's flat grid index.
            return (Array.BinarySearch(_dataIndices, _startPos, _endPos - _startPos, (row + _rowOffset) * _dataColCount + col + _colOffset) > -1) ? _value : _defaultValue;
        }

        /// <summary>
        /// dataIndex is a local sequence, row * _colCount + col.
        /// </summary>
        public override IFormulaCalcNode GetValueBySequence(int dataIndex)
        {
            if (dataIndex > _maxEnumData || dataIndex < _minEnumData)
            {
                return _defaultValue;
            }
            // Equal bounds mean one present cell, and the range test above proves it is dataIndex.
            if (_minEnumData == _maxEnumData)
            {
                return _value;
            }
            // Example: _colCount 3, dataIndex 4, offsets (1, 2) and _dataColCount 10 give local
            // cell (1, 1) and flat index (1 + 1) * 10 + 1 + 2 = 23.
            return (Array.BinarySearch(_dataIndices, _startPos, _endPos - _startPos, (dataIndex / _colCount + _rowOffset) * _dataColCount + dataIndex % _colCount + _colOffset) > -1) ? _value : _defaultValue;
        }

        /// <summary>
        /// Places _pos on the first entry at or after (row, col) that lies in the window and
        /// returns whether one exists; DataIndex and the other accessors then read that entry, and
        /// MoveNext continues from it.
        /// </summary>
        public override bool MoveTo(int row, int col)
        {
            if (row > _maxEnumRow)
            {
                return false;
            }
            // A target before the first present cell starts at the slice start, which InitEdges
            // set to the first in-window entry.
            if (row < _minEnumRow)
            {
                _pos = _startPos;
                return true;
            }
            // Compares local sequences so that targets past the last present cell fail without a
            // search.
            int sequence = row * _colCount + col;
            if (sequence > _maxEnumData)
            {
                return false;
            }
            if (sequence <= _minEnumData)
            {
                _pos = _startPos;
                return true;
            }
            _pos = Array.BinarySearch(_dataIndices, _startPos, _endPos - _startPos, (row + _rowOffset) * _dataColCount + col + _colOffset);
            if (_pos > -1)
            {
                return true;
            }
            // A negative BinarySearch result is the bitwise complement of the insertion point, so
            // this yields the index of the next larger entry.
            _pos = -_pos - 1;
            if (_pos >= _endPos)
            {
                return false;
            }
            // With a grid-wide window every slice entry is taken as inside; otherwise entries in
            // columns outside the window must be skipped.
            if (_dataOffsetOfWholeRow > -1)
            {
                return true;
            }
            return MovePos();
        }

        public override bool MoveToSequence(int dataIndex)
        {
            if (dataIndex > _maxEnumData)
            {
                return false;
            }
            if (dataIndex <= _minEnumData)
            {
                _pos = _startPos;
                return true;
            }
            _pos = Array.BinarySearch(_dataIndices, _startPos, _endPos - _startPos, (dataIndex / _colCount + _rowOffset) * _dataColCount + dataIndex % _colCount + _colOffset);
            if (_pos > -1)
            {
                return true;
            }
            _pos = -_pos - 1;
            if (_pos >= _endPos)
            {
                return false;
            }
            if (_dataOffsetOfWholeRow > -1)
            {
                return true;
            }
            return MovePos();
        }

        /// <summary>
        /// Advances _pos past slice entries whose column falls outside the window, such as grid
        /// index 15 in the InitEdges example, and stops at the first one inside; returns false when
        /// the slice ends first. Rows need no check because the slice runs only from the first to
        /// the last in-window entry.
        /// </summary>
        private bool MovePos()
        {
            int col = _dataIndices[_pos] % _dataColCount - _colOffset;
            if (col > -1 && col < _colCount)
            {
                return true;
            }
            _pos++;
            while (_pos < _endPos)
            {
                col = _dataIndices[_pos] % _dataColCount - _colOffset;
                if (col > -1 && col < _colCount)
                {
                    return true;
                }
                _pos++;
            }
            return false;
        }

        /// <summary>
        /// Puts the cursor one before the slice so the first MoveNext lands on its first entry.
        /// </summary>
        public override void ResetIterator()
        {
            _pos = _startPos - 1;
        }

        /// <summary>
        /// Steps to the next entry inside the window; returns false once the slice is used up.
        /// </summary>
        public override bool MoveNext()
        {
            _pos++;
            if (_pos >= _endPos)
            {
                return false;
            }
            if (_dataOffsetOfWholeRow > -1)
            {
                return true;
            }
            return MovePos();
        }

        /// <summary>
        /// Local sequence of the entry at _pos. Example: flat 24 with _dataColCount 10, offsets (1,
        /// 2) and _colCount 3 gives (2 - 1) * 3 + 4 - 2 = 5.
        /// </summary>
        public override int DataIndex
        {
            get
            {
                if (_dataOffsetOfWholeRow > -1)
                {
                    return _dataIndices[_pos] - _dataOffsetOfWholeRow;
                }
                int index = _dataIndices[_pos];
                return (index / _dataColCount - _rowOffset) * _colCount + index % _dataColCount - _colOffset;
            }
        }

        public override int RowIndex => _dataIndices[_pos] / _dataColCount - _rowOffset;

        public override int ColumnIndex => _dataIndices[_pos] % _dataColCount - _colOffset;

        /// <summary>
        /// A one-column window stores row r at sequence r, so GetValueBySequence(row) reads that
        /// single cell.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
        {
            if (_rowCount == 1)
            {
                return this;
            }
            if (_colCount == 1)
            {
                return new RangeDataWrapperSingle(GetValueBySequence(row), RefMode, BaseType, ContainsVariableItem);
            }
            return SubWrapper(row, 0, 1, _colCount);
        }

        /// <summary>
        /// When the request covers this whole one-row window, this instance is returned if IsOf
        /// accepts refMode and baseType; otherwise Update runs on a copy and this wrapper is not
        /// touched. All other cases build a one-row sub-window and update that.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
        {
            if (_colCount == 1)
            {
                return new RangeDataWrapperSingle(GetValueBySequence(row), refMode, baseType, ContainsVariableItem);
            }
            if (_rowCount == 1 && colOffset == 0 && colCount == _colCount)
            {
                if (IsOf(refMode, baseType))
                {
                    return this;
                }
                RangeDataWrapperDataIndices2D copy = new RangeDataWrapperDataIndices2D(this);
                copy.Update(refMode, baseType);
                return copy;
            }
            RangeDataWrapperDataIndices2D rowWrapper = SubWrapper(row, colOffset, 1, colCount);
            rowWrapper.Update(refMode, baseType);
            return rowWrapper;
        }

        /// <summary>
        /// Mirror of GetSingleRow: a one-row window stores column c at sequence c.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
        {
            if (_colCount == 1)
            {
                return this;
            }
            if (_rowCount == 1)
            {
                return new RangeDataWrapperSingle(GetValueBySequence(column), RefMode, BaseType, ContainsVariableItem);
            }
            return SubWrapper(0, column, _rowCount, 1);
        }

        /// <summary>
        /// Same pattern as the parameterized GetSingleRow, with rows and columns swapped.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleColumn(int col, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
        {
            if (_rowCount == 1)
            {
                return new RangeDataWrapperSingle(GetValueBySequence(col), refMode, baseType, ContainsVariableItem);
            }
            if (_colCount == 1 && rowOffset == 0 && rowCount == _rowCount)
            {
                if (IsOf(refMode, baseType))
                {
                    return this;
                }
                RangeDataWrapperDataIndices2D copy = new RangeDataWrapperDataIndices2D(this);
                copy.Update(refMode, baseType);
                return copy;
            }
            RangeDataWrapperDataIndices2D colWrapper = SubWrapper(rowOffset, col, rowCount, 1);
            colWrapper.Update(refMode, baseType);
            return colWrapper;
        }

        public override bool ShiftableRowForRangeFormula => _baseCellRow > -1;

        public override bool ShiftableColumnForRangeFormula => _baseCellCol > -1;

        /// <summary>
        /// Moves the window by the distance the base cell moved, for each anchored coordinate (not
        /// -1), and rescans the edges only when something changed. Example: _baseCellRow 5 and
        /// relInfo.BaseRow 7 add 2 to _rowOffset.
        /// </summary>
        public override void Shift(FormulaCalcRelInfo relInfo)
        {
            if (_baseCellRow > -1 && relInfo.BaseRow != _baseCellRow)
            {
                _rowOffset += relInfo.BaseRow - _baseCellRow;
                _baseCellRow = relInfo.BaseRow;
                if (_baseCellCol > -1 && relInfo.BaseColumn != _baseCellCol)
                {
                    _colOffset += relInfo.BaseColumn - _baseCellCol;
                    _baseCellCol = relInfo.BaseColumn;
                }
                ResetByOffset();
            }
            else if (_baseCellCol > -1 && relInfo.BaseColumn != _baseCellCol)
            {
                _colOffset += relInfo.BaseColumn - _baseCellCol;
                _baseCellCol = relInfo.BaseColumn;
                ResetByOffset();
            }
        }

        public override bool EnumerableEdgeInited => true;

        public override int MinEnumerableDataIndex => _minEnumData;

        public override int MaxEnumerableDataIndex => _maxEnumData;

        public override int MinEnumerableRowIndex => _minEnumRow;

        public override int MaxEnumerableRowIndex => _maxEnumRow;

        public override int MinEnumerableColumnIndex => _minEnumCol;

        public override int MaxEnumerableColumnIndex => _maxEnumCol;

        /// <summary>
        /// Returns the eight values InitByData1 expects, in the slot order of the INIT_DATA
        /// constants.
        /// </summary>
        internal static int[] GetInitData(int[] dataIndices, int dataColCount, int rowOffset, int colOffset, int rowCount, int colCount)
        {
            int[] result = new int[8];
            InitEdges(dataIndices, dataColCount, rowOffset, colOffset, rowCount, colCount, result);
            return result;
        }

        /// <summary>
        /// Finds the slice [startPos, endPos) of the ascending dataIndices from the window's first
        /// to its last in-window entry, the min and max local row and column, and the sequences of
        /// the first and last entries. Example: dataColCount 10, a 2x3 window at (1, 2) and
        /// dataIndices [5, 13, 15, 24, 31] give slice 1..4, rows 0..1, columns 1..2 and sequences
        /// 1..5; 15 sits in the slice but outside the columns.
        /// </summary>
        internal static void InitEdges(int[] dataIndices, int dataColCount, int rowOffset, int colOffset, int rowCount, int colCount, int[] initData)
        {
            // Flat index of the window's top-left cell; no smaller entry can be in the window, so
            // the scan starts at its search position.
            int minData = rowOffset * dataColCount + colOffset;
            int pos = Array.BinarySearch(dataIndices, minData);
            int startPos;
            int endPos;
            int maxData;
            int minRow;
            int maxRow;
            int minCol;
            int maxCol;
            if (pos < 0)
            {
                // Not found: start at the insertion point with every bound unset; minCol starts at
                // colCount so any in-window column lowers it.
                pos = -pos - 1;
                startPos = pos;
                minData = -1;
                maxData = -1;
                minRow = -1;
                maxRow = -1;
                maxCol = -1;
                // No entry at or after the window's corner: an empty slice at the array end with
                // all bounds -1.
                if (pos == dataIndices.Length)
                {
                    initData[2] = (initData[3] = (initData[4] = (initData[5] = (initData[6] = (initData[7] = -1)))));
                    initData[1] = (initData[0] = pos);
                    return;
                }
                minCol = colCount;
                endPos = -1;
            }
            else
            {
                // The top-left cell itself is present, so every bound starts at local (0, 0) and
                // the scan goes on after it.
                startPos = pos;
                endPos = pos;
                minData = 0;
                maxData = 0;
                minRow = 0;
                minCol = 0;
                maxRow = 0;
                maxCol = 0;
                pos++;
            }
            int lastCol = maxCol;
            while (pos < dataIndices.Length)
            {
                int dataIndex = dataIndices[pos];
                int row = dataIndex / dataColCount - rowOffset;
                // The array is ascending, so the first entry beyond the window's last row ends the
                // scan.
                if (row >= rowCount)
                {
                    break;
                }
                int col = dataIndex % dataColCount - colOffset;
                if (col >= 0 && col < colCount)
                {
                    // The first in-window entry fixes the slice start, minRow and minData.
                    if (minRow < 0)
                    {
                        minRow = row;
                        startPos = pos;
                        minData = row * colCount + col;
                    }
                    maxRow = row;
                    endPos = pos;
                    if (col < minCol)
                    {
                        minCol = col;
                    }
                    if (col > maxCol)
                    {
                        maxCol = col;
                    }
                    // Later entries have larger flat indices, so the last hit's column gives the
                    // largest sequence in maxRow.
                    lastCol = col;
                }
                pos++;
            }
            // No hit: an empty slice at startPos, and minCol goes back from its colCount start
            // value to -1.
            if (endPos < 0)
            {
                endPos = startPos;
                minCol = -1;
            }
            else
            {
                // Makes the end position exclusive.
                endPos++;
                maxData = maxRow * colCount + lastCol;
            }
            initData[0] = startPos;
            initData[1] = endPos;
            initData[2] = minRow;
            initData[3] = minCol;
            initData[4] = maxRow;
            initData[5] = maxCol;
            initData[6] = minData;
            initData[7] = maxData;
        }
    }
}
