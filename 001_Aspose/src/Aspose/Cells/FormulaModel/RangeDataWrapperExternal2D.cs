/*
 * Wraps a rectangular block of an external sheet whose rows are stored sparsely and found by
 * position, exposing relative row and column indexes and treating missing cells as the default
 * node. The constructor maps the row span to the first and last stored row positions. InitEdge,
 * run lazily by the enumerable-bound properties, narrows rows and columns to those that hold cells
 * and caches the value when only one cell remains. ResetIterator, MoveNext and MoveTo walk stored
 * rows in order, and MoveRow and MoveRows step each row's cell enumerator past cells that read as
 * default. Current converts the cursor cell only when asked, and slicing hands single rows and
 * columns to dedicated wrappers.
 */
using System;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Parser;

namespace Aspose.Cells.FormulaModel
{
    internal class RangeDataWrapperExternal2D : RangeDataWrapperExternal
    {
        /// <summary>
        /// Set once row and column bounds are narrowed to cells that hold data, or when the span
        /// has no stored rows at all.
        /// </summary>
        protected const int MASK_EDGEINITED = 0x100;

        protected const int MASK_LASTDEFINED3 = 0x00000100;

        private readonly ExternalSheetDataSet _extSheetData;

        private readonly int _startRow;

        private readonly int _endRow;


        private readonly short _startColumn;

        private readonly short _endColumn;

        /// <summary>
        /// Cell enumerator of the stored row under the cursor, limited to the enumerable columns.
        /// </summary>
        private ExternalCellEnumeratorExternalRow _enumCell;

        /// <summary>
        /// Position of the stored row under the cursor; beyond _maxPos means the walk is exhausted,
        /// and -1 after ResetIterator marks the single cached cell as not yet returned.
        /// </summary>
        private int _pos;

        /// <summary>
        /// _minPos and _maxPos are positions in the sheet's row store of the first and last stored
        /// rows inside the span.
        /// </summary>
        private int _minPos;

        private int _maxPos;

        /// <summary>
        /// Relative to _startRow once set up; -1 when no row holds data.
        /// </summary>
        private int _minRow;

        private int _maxRow;

        /// <summary>
        /// Absolute column bounds; they start as the whole span and InitEdge narrows them.
        /// </summary>
        private int _minEnumerableCol;

        private int _maxEnumerableCol;

        private CellData _data;

        /// <summary>
        /// Converted node for the cursor cell, rebuilt lazily by Current and cleared to null on
        /// each move; InitEdge also stores the only cell here.
        /// </summary>
        private IFormulaCalcNode _value;

        /// <summary>
        /// _row and _column are the cursor's relative indexes, -1 before any move.
        /// </summary>
        private int _row = -1;

        private int _column = -1;


        public RangeDataWrapperExternal2D(
            RefMode refMode, FormulaNodeType baseType, FormulaCalcRelInfo relInfo,
            ExternalSheetDataSet extSheetData, int startRow, int startColumn, int endRow, int endColumn)
            : base(refMode, baseType, relInfo, extSheetData._refreshError)
        {
            _extSheetData = extSheetData;
            _startRow = startRow;
            _startColumn = (short)startColumn;
            _endRow = endRow;
            _endColumn = (short)endColumn;
            _minEnumerableCol = _startColumn;
            _maxEnumerableCol = _endColumn;
            // A negative position is decoded as -pos-1, the next stored row after startRow; for
            // endRow, -pos-2 gives the stored row before it. Example: -3 yields _minPos 2, while
            // -3 for the end yields _maxPos 1.
            _minPos = extSheetData.GetPosition(startRow);
            if (_minPos < 0)
            {
                _minPos = -_minPos - 1;
            }

            _maxPos = extSheetData.GetPosition(endRow);
            if (_maxPos < 0)
            {
                _maxPos = -_maxPos - 2;
            }

            // When no stored row falls inside the span, the end position lands before the start;
            // edges are then marked as known with every bound at -1, so lookups return the default
            // and iteration yields nothing.
            if (_maxPos < _minPos)
            {
                _options |= MASK_EDGEINITED;

                _minPos = -1;
                _maxPos = -1;
                _minRow = -1;
                _maxRow = -1;
            }
            else
            {
                ExternalRow rowData = extSheetData.GetRowByPosition(_minPos);
                // Row bounds here come from stored rows only and are not narrowed by cell content
                // until InitEdge runs.
                _minRow = rowData.Index - _startRow;
                if (_maxPos > _minPos)
                {
                    _maxRow = extSheetData.GetRowByPosition(_maxPos).Index - _startRow;
                }
                else
                {
                    _maxRow = _minRow;
                    // With one stored row its enumerator is built now, because ResetIterator only
                    // calls Reset on it in that case.
                    _enumCell = rowData.GetEnumerator(startColumn, endColumn);
                }

                // One before the first position; ResetIterator sets the real starting point.
                _pos = _minPos - 1;
            }
        }

        /// <summary>
        /// Copies span and cursor state; _row and _column are not copied and start again at -1.
        /// </summary>
        private RangeDataWrapperExternal2D(RangeDataWrapperExternal2D src, FormulaCalcRelInfo relInfo)
            : base(src, relInfo)
        {
            _extSheetData = src._extSheetData;
            _startRow = src._startRow;
            _startColumn = src._startColumn;
            _endRow = src._endRow;
            _endColumn = src._endColumn;
            _enumCell = src._enumCell;
            _minPos = src._minPos;
            _maxPos = src._maxPos;
            _minRow = src._minRow;
            _maxRow = src._maxRow;
            _minEnumerableCol = src._minEnumerableCol;
            _maxEnumerableCol = src._maxEnumerableCol;
            _data = src._data;
            _value = src._value;
            _pos = src._pos;
        }

        public override IRangeDataWrapperFormulaNode GetCopy()
        {
            return new RangeDataWrapperExternal2D(this, _relInfo);
        }

        public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new RangeDataWrapperExternal2D(this, relInfo);
        }

        public override int RowCount
        {
            get => _endRow - _startRow + 1;
        }

        public override int ColumnCount
        {
            get => _endColumn - _startColumn + 1;
        }

        public override int DataCount
        {
            get => RowCount * ColumnCount;
        }

        public override bool Single
        {
            get => false;
        }

        public override bool SingleRow
        {
            get => false;
        }

        public override bool SingleColumn
        {
            get => false;
        }

        public override IFormulaCalcNode GetValue(int row, int column)
        {
            // Row is relative; rows outside the stored-row bounds are default without any lookup.
            if (row < _minRow || row > _maxRow)
            {
                return _defaultValue;
            }

            column += _startColumn;

            // Once edges are known, columns outside the occupied span are default, and a span
            // reduced to one cell returns the value cached by InitEdge.
            if ((_options & MASK_EDGEINITED) != 0)
            {
                if (column < _minEnumerableCol || column > _maxEnumerableCol)
                {
                    return _defaultValue;
                }
                else if (_minRow == _maxRow && _minEnumerableCol == _maxEnumerableCol)
                {
                    return _value;
                }
            }

            // Otherwise the row is looked up directly; an absent row reads as default, and a
            // present one defers to the base GetValue for the column.
            int pos = _extSheetData.GetPosition(row + _startRow);
            if (pos < 0)
            {
                return _defaultValue;
            }

            return GetValue(_extSheetData.GetRowByPosition(pos), column);
        }

        public override void ResetIterator()
        {
            // Nothing to set up when no row holds data.
            if (_minRow < 0)
            {
                return;
            }
            
            if (_minRow == _maxRow)
            {
                _row = _minRow;
                // A single known cell is produced by MoveNext through the -1 sentinel without any
                // enumerator; otherwise the enumerator built by the constructor or InitEdge is
                // rewound.
                if ((_options & MASK_EDGEINITED) != 0 && _minEnumerableCol == _maxEnumerableCol)
                {
                    _pos = -1;
                }
                else
                {
                    _pos = _minPos;
                    _enumCell.Reset();
                }
            }
            else
            {
                // Several rows: start at the first stored row with a fresh enumerator over the
                // enumerable columns.
                _pos = _minPos;
                ExternalRow rowData = _extSheetData.GetRowByPosition(_pos);
                _row = rowData.Index - _startRow;
                _enumCell = rowData.GetEnumerator(_minEnumerableCol, _maxEnumerableCol);
            }
        }

        public override bool MoveNext()
        {
            if (_pos > _maxPos)
            {
                return false;
            }
            // The -1 sentinel yields the cached single cell once, then jumps past the end; Current
            // returns the value InitEdge cached.
            if(_pos < 0)
            {
                _pos = _maxPos + 1;
                return true;
            }
            // Tries the rest of the current row first, then the following stored rows.
            if (MoveRow())
            {
                return true;
            }

            _pos++;
            if (_pos > _maxPos)
            {
                return false;
            }

            return MoveRows();
        }

        /// <summary>
        /// Positions the cursor at relative (row, col), or, when that cell is absent or default, at
        /// the next non-default cell after it; returns false when none is left.
        /// </summary>
        public override bool MoveTo(int row, int col)
        {
            if (row > _maxRow)
            {
                _pos = _maxPos + 1;
                return false;
            }

            // A row before the first occupied one starts over and lands on the first non-default
            // cell.
            if (row < _minRow)
            {
                ResetIterator();
                return MoveNext();
            }

            if (row == _row)
            {
                // Already on that cell, so nothing moves.
                if (col == _column)
                {
                    return true;
                }

                // Column is made absolute for the enumerator.
                col += _startColumn;
                if (_enumCell.MoveTo(col))
                {
                    _data = _enumCell.CurrentCellData;
                    if (!IsDefaultValue(_data))
                    {
                        _column = _data.Column - _startColumn;
                        _value = null;
                        return true;
                    }
                }
                if (MoveRow())
                {
                    return true;
                }

                _pos++;
                // On the last occupied row there is no later row to continue into.
                if (row == _maxRow)
                {
                    return false;
                }
            }
            else
            {
                // A different row: its position is looked up, and an absent row is decoded to the
                // next stored one, where MoveRows continues the search.
                _pos = _extSheetData.GetPosition(row + _startRow);
                if (_pos < 0)
                {
                    _pos = -_pos - 1;
                    if (_pos > _maxPos)
                    {
                        return false;
                    }
                }
                else
                {
                    ExternalRow rowData = _extSheetData.GetRowByPosition(_pos);
                    _enumCell = rowData.GetEnumerator(_minEnumerableCol, _maxEnumerableCol);
                    if (_enumCell.MoveTo(col + _startColumn))
                    {
                        _data = _enumCell.CurrentCellData;
                        if (!IsDefaultValue(_data))
                        {
                            _row = rowData.Index - _startRow;
                            _column = _data.Column - _startColumn;
                            _value = null;
                            return true;
                        }
                    }
                    // The row index is set only after a hit, from the row the enumerator belongs
                    // to.
                    if (MoveRow())
                    {
                        _row = rowData.Index - _startRow;
                        return true;
                    }

                    _pos++;
                    if (_pos > _maxPos)
                    {
                        return false;
                    }
                }
            }

            return MoveRows();
        }

        public override bool MoveToSequence(int dataIndex)
        {
            // Row-major decoding: with 3 columns, index 7 is row 2, column 1.
            int columnCount = ColumnCount;
            int col = dataIndex % columnCount;
            int row = dataIndex / columnCount;
            return MoveTo(row, col);
        }

        /// <summary>
        /// Advances the current row's enumerator to the next cell that does not read as default,
        /// setting the relative column and clearing the cached value; _row is left for the caller
        /// to set.
        /// </summary>
        private bool MoveRow()
        {
            if (!_enumCell.MoveNext())
            {
                return false;
            }

            _data = _enumCell.CurrentCellData;
            if (!IsDefaultValue(_data))
            {
                _column = _data.Column - _startColumn;
                _value = null;
                return true;
            }

            while (_enumCell.MoveNext())
            {
                _data = _enumCell.CurrentCellData;
                if (!IsDefaultValue(_data))
                {
                    _column = _data.Column - _startColumn;
                    _value = null;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Scans stored rows from _pos through _maxPos, each with a new enumerator over the
        /// enumerable columns, and stops at the first row with a non-default cell, setting _row and
        /// leaving _pos on that row.
        /// </summary>
        private bool MoveRows()
        {
            ExternalRow rowData = _extSheetData.GetRowByPosition(_pos);
            _enumCell = rowData.GetEnumerator(_minEnumerableCol, _maxEnumerableCol);
            if (MoveRow())
            {
                _row = rowData.Index - _startRow;
                return true;
            }

            _pos++;
            while (_pos <= _maxPos)
            {
                rowData = _extSheetData.GetRowByPosition(_pos);
                _enumCell = rowData.GetEnumerator(_minEnumerableCol, _maxEnumerableCol);
                if (MoveRow())
                {
                    _row = rowData.Index - _startRow;
                    return true;
                }

                _pos++;
            }

            return false;
        }

        public override IFormulaCalcNode Current
        {
            get
            {
                // Converted on the first read after a move and kept until the next move clears it.
                if (_value == null)
                {
                    _value = FormulaNodeValueUtil.PlainDataToFormulaCalcNode(_data, _relInfo);
                }

                return _value;
            }
        }

        public override int RowIndex
        {
            get => _row;
        }

        public override int ColumnIndex
        {
            get => _column;
        }

        public override int DataIndex
        {
            // Example: 4 columns wide, row 2, column 1 gives 9.
            get => _row * (_endColumn - _startColumn + 1) + _column;
        }

        public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
        {
            // An absent row becomes a uniform null block of full width; a present one gets a
            // single-row wrapper over the whole column span.
            int pos = _extSheetData.GetPosition(row + _startRow);
            if (pos < 0)
            {
                return new RangeDataWrapperEmpty(
                    FormulaCalcNodeNull.Instance, RefMode, BaseType, 1, ColumnCount);
            }

            return new RangeDataWrapperExternalSingleRow(
                RefMode, BaseType, _relInfo,
                _extSheetData.GetRowByPosition(pos), _startColumn,
                _endColumn, _extSheetData._refreshError);
        }

        public override IRangeDataWrapperFormulaNode GetSingleRow(
            int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
        {
            int pos = _extSheetData.GetPosition(row + _startRow);
            if (pos < 0)
            {
                return new RangeDataWrapperEmpty(
                    FormulaCalcNodeNull.Instance, refMode, baseType, 1, colCount);
            }
            // Offset is relative: with the span starting at column 2, offset 1 and count 3 cover
            // absolute columns 3 to 5.
            colOffset += _startColumn;
            return new RangeDataWrapperExternalSingleRow(
                refMode, baseType, _relInfo, _extSheetData.GetRowByPosition(pos),
                colOffset, colOffset + colCount - 1, _extSheetData._refreshError);
        }

        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
        {
            // No stored-row check here; the single-column wrapper gets the sheet data and the full
            // row span.
            return new RangeDataWrapperExternalSingleColumn(
                RefMode, BaseType, _relInfo, _extSheetData,
                column + _startColumn, _startRow, _endRow);
        }

        public override IRangeDataWrapperFormulaNode GetSingleColumn(
            int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
        {
            rowOffset += _startRow;
            return new RangeDataWrapperExternalSingleColumn(
                refMode, baseType, _relInfo, _extSheetData,
                column + _startColumn, rowOffset, rowOffset + rowCount - 1);
        }

        public override bool EnumerableEdgeInited
        {
            get => (_options & MASK_EDGEINITED) != 0;
        }

        public override int MinEnumerableRowIndex
        {
            get
            {
                // Each bound property runs InitEdge on first use, so reading any one of them fixes
                // all of them.
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }

                return _minRow;
            }
        }

        public override int MaxEnumerableRowIndex
        {
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }

                return _maxRow;
            }
        }

        public override int MinEnumerableColumnIndex
        {
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }

                return _minEnumerableCol - _startColumn;
            }
        }

        public override int MaxEnumerableColumnIndex
        {
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }

                return _maxEnumerableCol - _startColumn;
            }
        }

        public override int MinEnumerableDataIndex
        {
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }

                // Relative min row times the width plus relative min column; with width 4, min row
                // 1 and min column 2 this gives 6.
                return _minRow * (_endColumn - _startColumn + 1) + _minEnumerableCol - _startColumn;
            }
        }

        public override int MaxEnumerableDataIndex
        {
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }

                return _maxRow * (_endColumn - _startColumn + 1) + _maxEnumerableCol - _startColumn;
            }
        }

        /// <summary>
        /// Scans every stored row in the current position span to find the rows and columns that
        /// hold cells, then narrows the position span and the bounds to them.
        /// </summary>
        private void InitEdge()
        {
            _options |= MASK_EDGEINITED;

            // Inverted start values, so the first cell found sets both column bounds.
            _minEnumerableCol = _endColumn + 1;
            _maxEnumerableCol = _startColumn - 1;
            // During the scan _minRow and _maxRow hold absolute row indexes; they are made
            // relative at the end.
            _minRow = -1;
            int maxPos = 0;

            for (int pos = _minPos; pos <= _maxPos; pos++)
            {
                ExternalRow rowData = _extSheetData.GetRowByPosition(pos);

                // While the minimum can still move left, search from the first column; the found
                // column lands in the scratch buffer.
                if (_minEnumerableCol > _startColumn)
                {
                    _dataBuffer.Column = _startColumn;
                    int cellPos = rowData.GetPosition(_dataBuffer, -1, -1, true, false);
                    if (cellPos > -1)
                    {
                        if (_minEnumerableCol > _dataBuffer.Column)
                        {
                            _minEnumerableCol = _dataBuffer.Column;
                        }

                        // The first row with a cell fixes _minRow and _minPos and seeds the
                        // maximum column with the minimum.
                        if (_minRow < 0)
                        {
                            _minRow = rowData.Index;
                            _minPos = pos;
                            _maxEnumerableCol = _minEnumerableCol;
                        }

                        _maxRow = rowData.Index;
                        maxPos = pos;
                        // The maximum is searched only while it can still grow toward the last
                        // column, starting from the cell just found.
                        if (_maxEnumerableCol < _endColumn)
                        {
                            short lastCol = _dataBuffer.Column;
                            _dataBuffer.Column = _endColumn;
                            rowData.GetPosition(_dataBuffer, cellPos, lastCol, true, true);
                            if (_maxEnumerableCol < _dataBuffer.Column)
                            {
                                _maxEnumerableCol = _dataBuffer.Column;
                            }
                        }
                    }
                }
                else
                {
                    // Minimum already at the first column, so only the rightmost cell of this row
                    // matters.
                    _dataBuffer.Column = _endColumn;
                    int cellPos = rowData.GetPosition(_dataBuffer, -1, -1, true, true);
                    if (cellPos > -1)
                    {
                        if (_maxEnumerableCol < _dataBuffer.Column)
                        {
                            _maxEnumerableCol = _dataBuffer.Column;
                        }

                        if (_minRow < 0)
                        {
                            _minRow = rowData.Index;
                            _minPos = pos;
                        }

                        _maxRow = rowData.Index;
                        maxPos = pos;
                    }
                }
            }

            // No cell found: every bound becomes -1, and the position span is left as it was.
            if (_minRow < 0)
            {
                _maxRow = -1;
                _minEnumerableCol = -1;
                _maxEnumerableCol = -1;
            }
            else
            {
                // The end position is narrowed to the last row holding a cell.
                _maxPos = maxPos;
                if (_minRow == _maxRow)
                {
                    // A single cell is read once and cached, so GetValue and the iterator need no
                    // enumerator; a single row with several cells keeps an enumerator over the
                    // whole column span for ResetIterator to rewind.
                    if (_minEnumerableCol == _maxEnumerableCol)
                    {
                        _data = _extSheetData.GetCell(_minRow, _minEnumerableCol);
                        _value = FormulaNodeValueUtil.PlainDataToFormulaCalcNode(_data, _relInfo);
                    }
                    else
                    {
                        ExternalRow rowData = _extSheetData.GetRowByPosition(_minPos);
                        _enumCell = rowData.GetEnumerator(_startColumn, _endColumn);
                    }

                    _minRow -= _startRow;
                    _maxRow = _minRow;
                }
                else
                {
                    _minRow -= _startRow;
                    _maxRow -= _startRow;
                }
            }
        }
    }
}
