/*
 * Presents one column of an external sheet's cached rows, _startRow through _endRow, as a formula
 * range that can be read by relative row or walked over its non-default values. The constructor
 * turns the row bounds into a span of stored-row positions in the ExternalSheetDataSet. While
 * enumerating, _pos is the cursor over that span, and _row and _value hold the current relative
 * row and value. InitEdge runs lazily from the edge properties, narrows the span to its first and
 * last non-default values, and sets MASK_EDGEINITED in the shared _options. When only one value is
 * left, _value caches it and _pos becomes a one-shot flag; an empty span uses -1 for every bound.
 */
using System;
using Aspose.Cells.CellsSs;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Rows are reported relative to _startRow, so DataIndex, RowIndex and the edge indices count
    /// from 0 at the first row of the range; ColumnIndex is always 0.
    /// </summary>
    internal class RangeDataWrapperExternalSingleColumn : RangeDataWrapperExternal
    {
        /// <summary>
        /// Bit in the inherited _options recording that _minRow and _maxRow are final; InitEdge
        /// sets it, and so does the constructor when the span holds at most one stored row.
        /// </summary>
        protected const int MASK_EDGEINITED = 0x0100;
        protected const int MASK_LASTDEFINED3 = 0x0100;

        /// <summary>
        /// Relative row of the value held in _value, or -1 before any value has been found.
        /// </summary>
        int _row = -1;

        /// <summary>
        /// Cursor into the stored-row positions while more than one candidate row exists. When
        /// _minRow equals _maxRow it is only a flag: 0 while the single value is still to be
        /// returned, -1 after.
        /// </summary>
        int _pos;
        /// <summary>
        /// _minPos and _maxPos bound the positions of the stored rows that fall inside the range;
        /// both are -1 when none qualify.
        /// </summary>
        int _minPos;
        int _maxPos;

        /// <summary>
        /// First and last relative rows that can hold a value. Until InitEdge runs they come from
        /// the outer stored rows, which may still hold default values.
        /// </summary>
        int _minRow;
        int _maxRow;

        /// <summary>
        /// Value at _row, or the single value of the range when _minRow equals _maxRow.
        /// </summary>
        IFormulaCalcNode _value;

        readonly ExternalSheetDataSet _extSheetData;
        readonly int _startRow;
        readonly int _endRow;
        readonly short _column;

        public RangeDataWrapperExternalSingleColumn(RefMode refMode, FormulaNodeType baseType, FormulaCalcRelInfo relInfo, ExternalSheetDataSet extSheetData, int column, int startRow, int endRow)
            : base(refMode, baseType, relInfo, extSheetData._refreshError)
        {
            _extSheetData = extSheetData;
            _startRow = startRow;
            _endRow = endRow;
            _column = (short)column;

            // A negative result is decoded as -p-1, so -3 becomes position 2; a row that is found
            // keeps its own position.
            this._minPos = extSheetData.GetPosition(startRow);
            if (_minPos < 0)
            {
                _minPos = -_minPos - 1;
            }
            // For the end bound the decoding is -p-2, so -3 becomes position 1 and the span stops
            // short of the missing row.
            this._maxPos = extSheetData.GetPosition(endRow);
            if (_maxPos < 0)
            {
                _maxPos = -_maxPos - 2;
            }

            // No stored row lies in range, so the edges are final and empty.
            if (_maxPos < _minPos)
            {
                _options |= MASK_EDGEINITED;

                _minPos = -1;
                _maxPos = -1;
                _minRow = -1;
                _maxRow = -1;
            }
            else if (_maxPos == _minPos)
            {
                // Exactly one stored row: its value is read now so the edges can be fixed without
                // InitEdge, and a default value there makes the range empty.
                _options |= MASK_EDGEINITED;

                ExternalRow extRow = extSheetData.GetRowByPosition(_minPos);

                _value = GetValue(extRow, column);
                if (!object.ReferenceEquals(_value, _defaultValue))
                {
                    // Relative row; e.g. stored row 12 with _startRow 10 gives 2.
                    this._minRow = extRow.Index - _startRow;
                    this._maxRow = _minRow;

                    this._row = _minRow;
                }
                else
                {
                    _minPos = -1;
                    _maxPos = -1;
                    _minRow = -1;
                    _maxRow = -1;
                }
            }
            else
            {
                // Two or more stored rows: the bounds come from the outer stored rows without
                // checking their values, so MASK_EDGEINITED stays clear and InitEdge may narrow
                // them later.
                this._minRow = extSheetData.GetRowByPosition(_minPos).Index - _startRow;

                this._maxRow = extSheetData.GetRowByPosition(_maxPos).Index - _startRow;

                // Starting one before _minPos lets the first MoveNext read _minPos itself.
                this._pos = _minPos - 1;
            }
        }
        /// <summary>
        /// Shares the sheet data and keeps the edges and current row. _pos is not copied and starts
        /// as after ResetIterator.
        /// </summary>
        private RangeDataWrapperExternalSingleColumn(RangeDataWrapperExternalSingleColumn src, FormulaCalcRelInfo relInfo)
            : base(src, relInfo)
        {
            this._extSheetData = src._extSheetData;
            this._startRow = src._startRow;
            this._endRow = src._endRow;
            this._column = src._column;

            this._row = src._row;

            this._minPos = src._minPos;
            this._maxPos = src._maxPos;
            this._minRow = src._minRow;
            this._maxRow = src._maxRow;

            this._value = src._value;

            this._pos = (_minPos > -1 && _minRow != _maxRow) ? _minPos - 1 : 0;
        }

        /// <summary>
        /// The copy shares _extSheetData but has its own cursor, so it can be enumerated without
        /// moving this one.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetCopy()
        {
            return new RangeDataWrapperExternalSingleColumn(this, _relInfo);
        }
        public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new RangeDataWrapperExternalSingleColumn(this, relInfo);
        }

        public override int RowCount
        {
            // Counts every row of the range, stored or not; e.g. rows 10..14 give 5.
            get { return _endRow - _startRow + 1; }
        }
        public override int ColumnCount
        {
            get { return 1; }
        }
        public override int DataCount
        {
            get { return RowCount; }
        }

        public override bool Single
        {
            get { return false; }
        }
        public override bool SingleRow
        {
            get { return false; }
        }
        public override bool SingleColumn
        {
            get { return true; }
        }

        /// <summary>
        /// The column argument is ignored because only one column exists.
        /// </summary>
        public override IFormulaCalcNode GetValue(int row, int column)
        {
            return GetValueBySequence(row);
        }

        public override IFormulaCalcNode GetValueBySequence(int dataIndex)
        {
            // Rows outside the known bounds hold nothing, so no lookup is made.
            if (dataIndex < _minRow || dataIndex > _maxRow)
            {
                return _defaultValue;
            }
            else if (_minRow == _maxRow)
            {
                return _value;
            }
            else
            {
                // Converts the relative index back to a sheet row, e.g. 3 with _startRow 10 looks
                // up row 13; a row with no stored entry reads as the default value.
                int pos = this._extSheetData.GetPosition(dataIndex + _startRow);
                if (pos < 0)
                {
                    return _defaultValue;
                }
                else return GetValue(_extSheetData.GetRowByPosition(pos), _column);
            }
        }

        /// <summary>
        /// In the single-value case 0 re-arms the one-shot flag that MoveNext checks; otherwise the
        /// cursor goes one before _minPos. An empty range just gets 0, which MoveNext never reads
        /// because it checks _minRow first.
        /// </summary>
        public override void ResetIterator()
        {
            if (_minPos > -1)
            {
                _pos = _minRow == _maxRow ? 0 : _minPos - 1;
            }
            else
            {
                _pos = 0;
            }
        }

        public override bool MoveTo(int row, int col)
        {
            return MoveToSequence(row);
        }
        /// <summary>
        /// Moves to the first non-default value at or after the relative row and reports whether
        /// one exists. Callers must compare DataIndex with the row they asked for, because the
        /// value found may lie further down.
        /// </summary>
        public override bool MoveToSequence(int row)
        {
            if (row > _maxRow)
            {
                return false;
            }
            else if (_minRow == _maxRow)
            {
                // With one value there is nothing to search: the flag is re-armed and _row keeps
                // that value's row, whatever row was asked for.
                _pos = 0;
                return true;
            }
            else if (this._row == row)
            {
                return true;
            }
            else
            {
                // Going backwards restarts the scan at _minPos. Going forwards continues after the
                // current position, so a series of forward moves never rescans.
                if (_row > row)
                {
                    _pos = _minPos;
                }
                else++_pos;

                row += _startRow;

                // Rows below the target and rows with default values are skipped; e.g. stored
                // relative rows 1, 4 and 6 with target 3 stop at 4 if its value is not default.
                for (; _pos <= _maxPos; _pos++)
                {
                    ExternalRow extRow = this._extSheetData.GetRowByPosition(_pos);
                    if (extRow.Index >= row)
                    {
                        _value = GetValue(extRow, this._column);
                        if (!object.ReferenceEquals(_value, _defaultValue))
                        {
                            this._row = extRow.Index - _startRow;
                            return true;
                        }
                    }
                }
                // No non-default value remains in the span at or after the row.
                return false;
            }
        }

        /// <summary>
        /// Steps to the next non-default value, setting _value and _row for Current and DataIndex.
        /// </summary>
        public override bool MoveNext()
        {
            if (_minRow < 0)
            {
                return false;
            }
            else if (_minRow == _maxRow)
            {
                // The single value is returned once: _pos drops from 0 to -1, and a second call
                // fails until ResetIterator.
                if (_pos < 0)
                {
                    return false;
                }
                else
                {
                    _pos = -1;
                    return true;
                }
            }
            else if (_pos >= _maxPos)
            {
                return false;
            }
            else
            {
                // Moves past the last visited position and scans forward until a value other than
                // _defaultValue appears or _maxPos is passed.
                _pos++;
                ExternalRow extRow = _extSheetData.GetRowByPosition(_pos);
                _value = GetValue(extRow, _column);
                if (!object.ReferenceEquals(_value, _defaultValue))
                {
                    _row = extRow.Index - _startRow;
                    return true;
                }
                _pos++;

                for (; _pos <= _maxPos; _pos++)
                {
                    extRow = _extSheetData.GetRowByPosition(_pos);
                    _value = GetValue(extRow, _column);
                    if (!object.ReferenceEquals(_value, _defaultValue))
                    {
                        _row = extRow.Index - _startRow;
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Valid after a successful MoveNext or MoveToSequence, or, when only one value exists, as
        /// set by the constructor or InitEdge.
        /// </summary>
        public override IFormulaCalcNode Current
        {
            get { return this._value; }
        }

        public override int RowIndex
        {
            get { return _row; }
        }
        public override int ColumnIndex
        {
            get { return 0; }
        }
        public override int DataIndex
        {
            get { return _row; }
        }

        /// <summary>
        /// Builds a one-cell wrapper for the relative row, holding _defaultValue when no stored row
        /// exists there; the edge bounds are not consulted.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
        {
            int pos = _extSheetData.GetPosition(row + _startRow);
            if (pos < 0)
            {
                return new RangeDataWrapperSingle(_defaultValue, this.RefMode, BaseType, false);
            }
            else return new RangeDataWrapperSingle(GetValue(_extSheetData.GetRowByPosition(pos), _column), this.RefMode, BaseType, false);
        }
        /// <summary>
        /// Same lookup as above, with the requested mode and base type.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
        {
            int pos = _extSheetData.GetPosition(row + _startRow);
            if (pos < 0)
            {
                return new RangeDataWrapperSingle(_defaultValue, refMode, baseType, false);
            }
            else return new RangeDataWrapperSingle(GetValue(_extSheetData.GetRowByPosition(pos), _column), refMode, baseType, false);
        }

        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
        {
            return this;
        }
        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
        {
            // The whole column is returned as is in the same mode, or as a new view in another.
            if (rowOffset == 0 && rowCount == this.RowCount)
            {
                if (IsOf(refMode, baseType))
                {
                    return this;
                }
                else return new RangeDataWrapperExternalSingleColumn(refMode, baseType, _relInfo, _extSheetData, _column, _startRow, _endRow);
            }
            else
            {
                // Otherwise a new wrapper covers the sub-range in absolute rows and works out its
                // bounds afresh; e.g. _startRow 10, rowOffset 2 and rowCount 3 give rows 12..14.
                rowOffset += this._startRow;
                return new RangeDataWrapperExternalSingleColumn(refMode, baseType, _relInfo, _extSheetData, _column, rowOffset, rowOffset + rowCount - 1);
            }
        }

        /// <summary>
        /// True once the bounds are final; unlike the edge getters it does not run InitEdge.
        /// </summary>
        public override bool EnumerableEdgeInited
        {
            get { return (_options & MASK_EDGEINITED) != 0; }
        }
        public override int MinEnumerableRowIndex
        {
            get
            {
                // Edges are computed on first use by InitEdge.
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }
                return this._minRow;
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
                return this._maxRow;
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
                // The one column has index 0, or -1 when the range holds no value.
                return this._minRow < 0 ? -1 : 0;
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
                return this._minRow < 0 ? -1 : 0;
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
                return _minRow;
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
                return _maxRow;
            }
        }

        /// <summary>
        /// Narrows the span to its first and last non-default values: a forward scan from _minPos
        /// finds the first, then a backward scan from _maxPos stops above it. The flag is set
        /// first, and _pos and _value are overwritten, so an enumeration in progress has to be
        /// restarted with ResetIterator afterwards.
        /// </summary>
        void InitEdge()
        {
            this._options |= MASK_EDGEINITED;

            _pos = _minPos;
            for (; _pos <= _maxPos; _pos++)
            {
                ExternalRow extRow = this._extSheetData.GetRowByPosition(_pos);
                _value = GetValue(extRow, _column);
                if (!object.ReferenceEquals(_value, _defaultValue))
                {
                    this._minPos = _pos;
                    this._minRow = extRow.Index - _startRow;

                    if (_pos < _maxPos)
                    {
                        _pos = _maxPos;
                        for (; _pos > _minPos; _pos--)
                        {
                            extRow = this._extSheetData.GetRowByPosition(_pos);
                            _value = GetValue(extRow, _column);
                            if (!object.ReferenceEquals(_value, _defaultValue))
                            {
                                this._maxPos = _pos;
                                this._maxRow = extRow.Index - _startRow;
                                return;
                            }
                        }
                    }

                    // No other value was found, so the range collapses to one value. _value still
                    // holds it, and _pos sits on its non-negative position, which arms the
                    // one-shot flag in MoveNext.
                    this._maxPos = _minPos;
                    this._maxRow = _minRow;

                    this._row = _minRow;

                    return;
                }
            }

            // Every stored row in range holds the default value.
            _minPos = -1;
            _maxPos = -1;
            _minRow = -1;
            _maxRow = -1;
        }
    }
}
