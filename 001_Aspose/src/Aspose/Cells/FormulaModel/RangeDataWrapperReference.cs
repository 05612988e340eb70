/*
 * Presents a rectangular cell reference, possibly spanning a run of sheets, as one grid of formula
 * nodes, with the sheets stacked vertically. For example, rows 5..7 across sheets 2..4 read as 9
 * rows. The constructor orders the corners and fixes the per-sheet height. GetValue, GetSingleRow
 * and GetSingleColumn work out positions without touching iterator state. ResetIterator, MoveTo,
 * MoveToSequence and MoveNext move a sheet/row/column cursor that Current reads. For multi-sheet
 * spans that cursor includes the private ExternalSheet instance, which is edited in place so it
 * always names the sheet under the cursor.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    class RangeDataWrapperReference : RangeDataWrapperAbstract
    {
        readonly int _startRow;
        readonly int _endRow;
        readonly int _startColumn;
        readonly int _endColumn;

        readonly int _firstSheet;
        readonly int _lastSheet;

        /// <summary>
        /// Rows in one sheet's slice. Row indexes past this value fall on the following sheets.
        /// </summary>
        readonly int _heightPerSheet;

        /// <summary>
        /// Stays null for a reference without a sheet qualifier. For multi-sheet spans its
        /// FirstSheet and LastSheet are rewritten by the iterator methods.
        /// </summary>
        ExternalSheet _externalSheet;

        /// <summary>
        /// Cursor position in absolute sheet, row and column numbers, not offsets from the range
        /// start.
        /// </summary>
        int _sheetIndex;
        int _rowIndex;
        int _colIndex;

        public RangeDataWrapperReference(RefMode refMode, FormulaNodeType baseType, RangeReference rangeReference)
            : base(refMode, baseType)
        {
            _externalSheet = rangeReference.ExternalSheet;
            if (_externalSheet != null)
            {
                _firstSheet = _externalSheet.FirstSheet;
                _lastSheet = _externalSheet.LastSheet;
                // A private single-sheet instance replaces the shared one, so in-place edits made
                // while iterating never reach the ExternalSheet held by rangeReference.
                if (_lastSheet > _firstSheet)
                {
					_externalSheet = new ExternalSheet(_externalSheet.SupbookIndex, (ushort)_firstSheet, (ushort)_firstSheet);					
				}
            }
            else
            {
                // With no sheet qualifier both bounds are -1, so the sheet span counts as exactly
                // one sheet in RowCount and the iterator.
                _firstSheet = -1;
                _lastSheet = -1;
            }

            int num = rangeReference.StartRow;
            int b = rangeReference.EndRow;

            // Reversed corners are swapped, so start is never greater than end in either
            // direction.
            if (num > b)
            {
                _startRow = b;
                _endRow = num;
            }
            else
            {
                _startRow = num;
                _endRow = b;
            }

            num = rangeReference.StartColumn;
            b = rangeReference.EndColumn;

            if (num > b)
            {
                _startColumn = b;
                _endColumn = num;
            }
            else
            {
                _startColumn = num;
                _endColumn = b;
            }

            _heightPerSheet = _endRow - _startRow + 1;

            ResetIterator();
        }

        internal RangeDataWrapperReference(RangeDataWrapperReference source)
            : base(source._options)
        {
            _startRow = source._startRow;
            _endRow = source._endRow;
            _startColumn = source._startColumn;
            _endColumn = source._endColumn;

            _firstSheet = source._firstSheet;
            _lastSheet = source._lastSheet;

            _heightPerSheet = source._heightPerSheet;

            _externalSheet = source._externalSheet;
            // The copy gets its own ExternalSheet because iteration mutates it; without this,
            // moving one wrapper would move the other's sheet.
            if (_firstSheet < _lastSheet)
                _externalSheet = new ExternalSheet(_externalSheet.SupbookIndex, (ushort)_externalSheet.FirstSheet, (ushort)_externalSheet.LastSheet);

            _sheetIndex = source._sheetIndex;
            _rowIndex = source._rowIndex;
            _colIndex = source._colIndex;
        }

        public override IRangeDataWrapperFormulaNode GetCopy()
        {
            return new RangeDataWrapperReference(this);
        }

        public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new RangeDataWrapperReference(this);
        }

        protected const int MASK_IDLE = 0x80;
        protected const int MASK_LASTDEFINED2 = 0x80;

        public override bool IsIdle
        {
            get
            {
                return (_options & MASK_IDLE) != 0;
            }
            set
            {
                SetFlag(MASK_IDLE, value);
            }
        }

        public override int RowCount
        {
            get
            {
                // Example: rows 5..7 across sheets 2..4 give 3 * 3 = 9.
                return _heightPerSheet * (_lastSheet - _firstSheet + 1);
            }
        }

        public override int ColumnCount
        {
            get
            {
                return _endColumn - _startColumn + 1;
            }
        }

        public override bool Single
        {
            get
            {
                return _startRow == _endRow && _startColumn == _endColumn && _lastSheet == _firstSheet;
            }
        }

        public override bool SingleRow
        {
            get
            {
                // Only a one-row, single-sheet range counts as one row; the same rows over two
                // sheets count as two.
                return _heightPerSheet < 2 && _lastSheet == _firstSheet;
            }
        }

        public override bool SingleColumn
        {
            get
            {
                return _startColumn == _endColumn;
            }
        }

        public override IFormulaCalcNode GetValue(int row, int column)
        {
            // A single row or column is broadcast: any requested row (or column) maps to its only
            // one.
            if (_heightPerSheet == 1 && _lastSheet == _firstSheet)
                row = 0;

            if (_startColumn == _endColumn)
                column = 0;

            ExternalSheet externalSheet = _externalSheet;

            // The stacked row is split into a sheet and a row within it. Example: height 3, sheets
            // 2..4, row 7 gives sheet 2 + 7 / 3 = 4 and row 7 % 3 = 1, so _startRow + 1.
            if (_firstSheet < _lastSheet)
            {
                ushort sheetIndex;

                if (row < _heightPerSheet)
                {
                    sheetIndex = (ushort)_firstSheet;
                }
                else
                {
                    sheetIndex = (ushort)(_firstSheet + row / _heightPerSheet);
                    row %= _heightPerSheet;
                }

                externalSheet = new ExternalSheet(_externalSheet.SupbookIndex, sheetIndex, sheetIndex);
            }

            RangeReference rangeReference;

            if (externalSheet == null)
                rangeReference = RangeReference.CreateInstance(_startRow + row, _startColumn + column);
            else
                rangeReference = RangeReference.CreateInstance(externalSheet, _startRow + row, _startColumn + column);

            // The cell comes back as a value-mode reference node rather than a resolved value.
            return new FormulaCalcNodeReference(RefMode.Value, rangeReference);
        }

        public override void ResetIterator()
        {
            _sheetIndex = _firstSheet;
            _rowIndex = _startRow;
            // The column starts one before the first cell, so the first MoveNext lands on the
            // top-left cell.
            _colIndex = _startColumn - 1;

            // The shared ExternalSheet is pointed back at the first sheet so Current matches the
            // reset cursor.
            if (_firstSheet < _lastSheet)
                _externalSheet.FirstSheet = _externalSheet.LastSheet = (ushort)_firstSheet;
        }

        /// <summary>
        /// Takes zero-based offsets in the stacked grid. A column past the right edge wraps to the
        /// start of the next row, then the next sheet. It returns false only when that wrap runs
        /// past the last sheet.
        /// </summary>
        public override bool MoveTo(int row, int col)
        {
            _sheetIndex = _firstSheet + row / _heightPerSheet;
            _rowIndex = _startRow + row % _heightPerSheet;
            _colIndex = _startColumn + col;

            if (_colIndex > _endColumn)
            {
                _rowIndex++;

                if (_rowIndex > _endRow)
                {
                    _sheetIndex++;

                    if (_sheetIndex > _lastSheet)
                        return false;

                    _rowIndex = _startRow;
                }
                _colIndex = _startColumn;
            }

            if (_firstSheet < _lastSheet)
                _externalSheet.FirstSheet = _externalSheet.LastSheet = (ushort)_sheetIndex;

            return true;
        }

        public override bool MoveToSequence(int dataIndex)
        {
            int widthPerSheet = ColumnCount;
            int c = dataIndex % widthPerSheet;
            int r = dataIndex / widthPerSheet;
            // Example: 4 columns and dataIndex 10 give row 2, column 2.
            return MoveTo(r, c);
        }

        /// <summary>
        /// Advances along a row, then down rows, then to the next sheet. It returns false once the
        /// cursor is past the last sheet and keeps returning false afterwards.
        /// </summary>
        public override bool MoveNext()
        {
            if (_sheetIndex > _lastSheet)
                return false;

            if (_rowIndex <= _endRow)
            {
                if (_colIndex < _endColumn)
                {
                    _colIndex++;

                    return true;
                }

                _rowIndex++;

                if (_rowIndex <= _endRow)
                {
                    _colIndex = _startColumn;

                    return true;
                }
            }

            // Reached when the rows of the current sheet are used up. The next sheet restarts at
            // the top-left corner.
            _sheetIndex++;

            if (_sheetIndex <= _lastSheet)
            {
                if (_firstSheet < _lastSheet)
                    _externalSheet.FirstSheet = _externalSheet.LastSheet = (ushort)_sheetIndex;

                _rowIndex = _startRow;
                _colIndex = _startColumn;

                return true;
            }

            return false;
        }

        public override IFormulaCalcNode Current
        {
            // Depends on the cursor and, for multi-sheet spans, on _externalSheet having been set
            // by ResetIterator, MoveTo or MoveNext.
            get
            {
                RangeReference rangeReference;

                if (_externalSheet == null)
                    rangeReference = RangeReference.CreateInstance(_rowIndex, _colIndex);
                else
                    rangeReference = RangeReference.CreateInstance(_externalSheet, _rowIndex, _colIndex);

                return new FormulaCalcNodeReference(RefMode.Value, rangeReference);
            }
        }

        public override int RowIndex
        {
            get
            {
                // Inverse of the sheet split: the row within the sheet plus whole sheets above it
                // times the per-sheet height.
                return _rowIndex - _startRow + _heightPerSheet * (_sheetIndex - _firstSheet);
            }
        }

        public override int ColumnIndex
        {
            get
            {
                return _colIndex - _startColumn;
            }
        }

        public override int DataIndex
        {
            get
            {
                // Row-major position: RowIndex * ColumnCount + ColumnIndex, the inverse of
                // MoveToSequence.
                return (_rowIndex - _startRow + _heightPerSheet * (_sheetIndex - _firstSheet)) * (_endColumn - _startColumn + 1) + _colIndex - _startColumn;
            }
        }

        public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
        {
            // A one-row, single-sheet range is already its own row slice, so no new wrapper is
            // built.
            if (_startRow == _endRow && _firstSheet == _lastSheet)
                return this;

            return this.GetSingleRow(row, 0, _endColumn - _startColumn + 1, this.RefMode, this.BaseType);
        }

        public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
        {
            // When the full row of a one-row range is asked for, the same cells are reused. A copy
            // is made only to change the reference mode or base type.
            if (_startRow == _endRow && _firstSheet == _lastSheet && colOffset == 0 && colCount == this.ColumnCount)
            {
                if (IsOf(refMode, baseType))
                    return this;

                RangeDataWrapperReference wrapper = new RangeDataWrapperReference(this);
                wrapper.Update(refMode, baseType);

                return wrapper;
            }

            ExternalSheet newSheet;
            int y;

            // For multi-sheet spans the stacked row picks one sheet, so the slice always points at
            // a single sheet.
            if (_firstSheet < _lastSheet)
            {
                ushort newSheetId = (ushort)(_firstSheet + row / _heightPerSheet);
                newSheet = new ExternalSheet(_externalSheet.SupbookIndex, newSheetId, newSheetId);
                row = row % _heightPerSheet;
            }
            else
            {
                newSheet = _externalSheet;
            }

            y = _startRow + row;
            // The column offset becomes absolute, so the slice covers columns colOffset..
            // colOffset + colCount - 1 of the sheet.
            colOffset += _startColumn;

            RangeReference range;

            if (newSheet == null)
            {
                range = RangeReference.CreateInstance(y, colOffset, y, colOffset + colCount - 1);
            }
            else
            {
                range = RangeReference.CreateInstance(newSheet, y, colOffset, y, colOffset + colCount - 1);
            }

            return new RangeDataWrapperReference(refMode, baseType, range);
        }

        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
        {
            if (_startColumn == _endColumn)
                return this;

            // The default row count is the per-sheet height, and the column keeps the whole sheet
            // span.
            return this.GetSingleColumn(column, 0, _endRow - _startRow + 1, this.RefMode, this.BaseType);
        }

        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
        {
            if (_startColumn == _endColumn && rowOffset == 0 && rowCount == _endRow - _startRow + 1)
            {
                if (IsOf(refMode, baseType))
                    return this;

                RangeDataWrapperReference wrapper = new RangeDataWrapperReference(this);
                wrapper.Update(refMode, baseType);

                return wrapper;
            }

            ExternalSheet newSheet;
            int x;

            // Unlike GetSingleRow, the column keeps every sheet of the span, so it stays stacked
            // across sheets.
            if (_firstSheet < _lastSheet)
            {
                newSheet = new ExternalSheet(_externalSheet.SupbookIndex, (ushort)_firstSheet, (ushort)_lastSheet);
            }
            else
            {
                newSheet = _externalSheet;
            }

            x = _startColumn + column;
            rowOffset += _startRow;

            RangeReference range;

            if (newSheet == null)
            {
                range = RangeReference.CreateInstance(rowOffset, x, rowOffset + rowCount - 1, x);
            }
            else
            {
                range = RangeReference.CreateInstance(newSheet, rowOffset, x, rowOffset + rowCount - 1, x);
            }

            return new RangeDataWrapperReference(refMode, baseType, range);
        }

        public override bool EnumerableEdgeInited
        {
            get
            {
                // Edges are fixed by the range bounds, so enumeration always covers 0..RowCount-1
                // by 0..ColumnCount-1.
                return true;
            }
        }

        public override int MinEnumerableRowIndex
        {
            get
            {
                return 0;
            }
        }

        public override int MinEnumerableColumnIndex
        {
            get
            {
                return 0;
            }
        }

        public override int MaxEnumerableRowIndex
        {
            get
            {
                return this.RowCount - 1;
            }
        }

        public override int MaxEnumerableColumnIndex
        {
            get
            {
                return this.ColumnCount - 1;
            }
        }
    }
}
