/*
 * Presents the cells of one external row, columns _startColumn through _endColumn, as a formula
 * range that reads by relative column and enumerates its non-default cells. Enumeration goes
 * through an ExternalCellEnumeratorExternalRow made for the column span. Each move stores the raw
 * CellData in _data and clears _value, and Current converts the data only when it is read.
 * InitEdge runs lazily from the edge properties, finds the first and last stored cells in the
 * span, and sets MASK_EDGEINITED in the shared _options. When both edges are the same cell, _value
 * caches its converted value and _dataBuffer.Column serves as a one-shot flag for MoveNext.
 */
using System;
using Aspose.Cells.CellsSs;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Columns are reported relative to _startColumn; RowIndex is always 0 and DataIndex equals
    /// ColumnIndex.
    /// </summary>
    internal class RangeDataWrapperExternalSingleRow : RangeDataWrapperExternal
    {
        /// <summary>
        /// Bit in the inherited _options recording that _minEnumerableCol and _maxEnumerableCol are
        /// final.
        /// </summary>
        protected const int MASK_EDGEINITED = 0x0100;
        protected const int MASK_LASTDEFINED3 = 0x0100;

        readonly ExternalRow _rowData;
        /// <summary>
        /// Cursor over the row's cells between the two columns; each instance creates its own, so
        /// copies enumerate independently.
        /// </summary>
        readonly ExternalCellEnumeratorExternalRow _enumCell;
        readonly short _startColumn;
        readonly short _endColumn;

        /// <summary>
        /// Raw data of the current cell, converted to _value only on demand.
        /// </summary>
        Aspose.Cells.CellsSs.CellData _data;
        /// <summary>
        /// Converted value of _data, null until Current asks for it; in the single-cell case
        /// InitEdge fills it.
        /// </summary>
        IFormulaCalcNode _value;

        /// <summary>
        /// Relative column of the current cell, -1 before any move.
        /// </summary>
        int _column = -1;

        /// <summary>
        /// First and last relative columns holding a stored cell; -1 when there is none or the
        /// edges have not been computed.
        /// </summary>
        int _minEnumerableCol = -1;
        int _maxEnumerableCol = -1;

        public RangeDataWrapperExternalSingleRow(RefMode refMode, FormulaNodeType baseType, FormulaCalcRelInfo relInfo, ExternalRow rowData, int startColumn, int endColumn, bool refreshError)
            : base(refMode, baseType, relInfo, refreshError)
        {
            this._rowData = rowData;
            this._startColumn = (short)startColumn;
            this._endColumn = (short)endColumn;
            // The columns are narrowed to short, so the span must fit that range.
            this._enumCell = rowData.GetEnumerator(startColumn, endColumn);
        }
        /// <summary>
        /// Shares the row and copies the edges and current data, but opens a fresh enumerator, so
        /// the copy starts unpositioned.
        /// </summary>
        private RangeDataWrapperExternalSingleRow(RangeDataWrapperExternalSingleRow src, FormulaCalcRelInfo relInfo)
            : base(src, relInfo)
        {
            this._rowData = src._rowData;
            this._startColumn = src._startColumn;
            this._endColumn = src._endColumn;
            this._enumCell = this._rowData.GetEnumerator(this._startColumn, this._endColumn);
            this._minEnumerableCol = src._minEnumerableCol;
            this._maxEnumerableCol = src._maxEnumerableCol;
            this._data = src._data;
            this._value = src._value;
        }
        /// <summary>
        /// Narrows the view to new absolute columns; the edge fields keep their -1 initial values
        /// and are found again.
        /// </summary>
        private RangeDataWrapperExternalSingleRow(RangeDataWrapperExternalSingleRow source, FormulaCalcRelInfo relInfo, int startColumn, int endColumn)
            : base(source, relInfo)
        {
            this._startColumn = (short)startColumn;
            this._endColumn = (short)endColumn;
            this._rowData = source._rowData;
            this._enumCell = this._rowData.GetEnumerator(startColumn, endColumn);
        }

        public override IRangeDataWrapperFormulaNode GetCopy()
        {
            return new RangeDataWrapperExternalSingleRow(this, _relInfo);
        }
        public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new RangeDataWrapperExternalSingleRow(this, relInfo);
        }

        public override int RowCount
        {
            get { return 1; }
        }
        public override int ColumnCount
        {
            // e.g. columns 3..7 give 5.
            get { return _endColumn - _startColumn + 1; }
        }
        public override int DataCount
        {
            get { return ColumnCount; }
        }

        public override bool Single
        {
            get { return false; }
        }
        public override bool SingleRow
        {
            get { return true; }
        }
        public override bool SingleColumn
        {
            get { return false; }
        }

        public override IFormulaCalcNode GetValue(int row, int column)
        {
            return GetValueBySequence(column);
        }

        /// <summary>
        /// Known edges let out-of-range columns return the default and let a single cell return its
        /// cached value. Otherwise the cell is read directly; e.g. index 2 with _startColumn 5
        /// reads column 7.
        /// </summary>
        public override IFormulaCalcNode GetValueBySequence(int dataIndex)
        {
            if ((_options & MASK_EDGEINITED) != 0)
            {
                if (dataIndex < this._minEnumerableCol || dataIndex > this._maxEnumerableCol)
                {
                    return _defaultValue;
                }
                else if (this._minEnumerableCol == this._maxEnumerableCol)
                {
                    return _value;
                }
            }
            return GetValue(_rowData, dataIndex + _startColumn);
        }

        /// <summary>
        /// With known edges, several cells reset the enumerator, one cell re-arms the
        /// _dataBuffer.Column flag with 0, and an empty span needs nothing since MoveNext fails
        /// first.
        /// </summary>
        public override void ResetIterator()
        {
            if ((_options & MASK_EDGEINITED) != 0)
            {
                if (this._minEnumerableCol < this._maxEnumerableCol)
                {
                    _enumCell.Reset();
                }
                else if (this._minEnumerableCol > -1)
                {
                    _dataBuffer.Column = 0;
                }
            }
            else
            {
                _enumCell.Reset();
            }
        }

        public override bool MoveTo(int row, int col)
        {
            return MoveToSequence(col);
        }
        /// <summary>
        /// Moves to the first non-default cell at or after the relative column and reports whether
        /// one exists. Callers compare DataIndex with what they asked for, because the cell found
        /// may lie further right.
        /// </summary>
        public override bool MoveToSequence(int col)
        {
            if ((_options & MASK_EDGEINITED) != 0)
            {
                if (this._minEnumerableCol < 0)
                {
                    return false;
                }
                else if (col <= _minEnumerableCol)
                {
                    // At or before the first edge, the first cell is the answer: rescan from the
                    // start, or re-arm the single-cell flag.
                    if (this._minEnumerableCol < this._maxEnumerableCol)
                    {
                        this._enumCell.Reset();
                        return this.MoveNext();
                    }
                    else
                    {
                        this._dataBuffer.Column = 0;
                        return true;
                    }
                }
                else if (col > _maxEnumerableCol)
                {
                    return false;
                }
                else
                {
                    col += this._startColumn;
                }
            }
            else
            {
                // Without edges, an index of 0 or less restarts from the first cell.
                if (col <= 0)
                {
                    this._enumCell.Reset();
                    return this.MoveNext();
                }
                else
                {
                    // Converts to an absolute column, e.g. 2 with _startColumn 5 becomes 7; it is
                    // rejected only if it lies past _endColumn.
                    col += this._startColumn;
                    if (col > _endColumn)
                    {
                        return false;
                    }
                }
            }

            // Staying on the current cell avoids moving the enumerator.
            if (this._column == col - this._startColumn)
            {
                return true;
            }
            else if (!this._enumCell.MoveTo(col))
            {
                return false;
            }
            else
            {
                // Once the enumerator's MoveTo succeeds, its current cell is taken; default cells
                // are skipped by stepping forward, and each accepted cell clears the cached
                // conversion.
                this._data = this._enumCell.CurrentCellData;
                if (!IsDefaultValue(_data))
                {
                    this._column = this._data.Column - this._startColumn;
                    this._value = null;
                    return true;
                }
                else
                {
                    while (this._enumCell.MoveNext())
                    {
                        this._data = this._enumCell.CurrentCellData;
                        if (!IsDefaultValue(_data))
                        {
                            this._column = this._data.Column - this._startColumn;
                            this._value = null;
                            return true;
                        }
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// Steps to the next cell that is not a default value, keeping its raw data for Current.
        /// </summary>
        public override bool MoveNext()
        {
            if ((_options & MASK_EDGEINITED) != 0)
            {
                if (this._minEnumerableCol < 0)
                {
                    return false;
                }
                else if (_minEnumerableCol == _maxEnumerableCol)
                {
                    // The single cell is returned once: a non-negative _dataBuffer.Column means it
                    // is still pending, and -1 marks it used.
                    if (_dataBuffer.Column < 0)
                    {
                        return false;
                    }
                    else
                    {
                        _dataBuffer.Column = -1;
                        return true;
                    }
                }
            }
            // With several cells, or before the edges are known, the enumerator is advanced past
            // default cells.
            if (this._enumCell.MoveNext())
            {
                this._data = this._enumCell.CurrentCellData;
                if (!IsDefaultValue(_data))
                {
                    this._column = this._data.Column - this._startColumn;
                    this._value = null;
                    return true;
                }
                else
                {
                    while (this._enumCell.MoveNext())
                    {
                        this._data = this._enumCell.CurrentCellData;
                        if (!IsDefaultValue(_data))
                        {
                            this._column = this._data.Column - this._startColumn;
                            this._value = null;
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Converts _data through FormulaNodeValueUtil on the first read after a move and caches
        /// the result until the next move clears _value.
        /// </summary>
        public override IFormulaCalcNode Current
        {
            get
            {
                if (this._value == null)
                {
                    this._value = FormulaNodeValueUtil.PlainDataToFormulaCalcNode(this._data, this._relInfo);
                }
                return this._value;
            }
        }

        public override int RowIndex
        {
            get { return 0; }
        }
        public override int ColumnIndex
        {
            get { return _column; }
        }
        public override int DataIndex
        {
            get { return _column; }
        }

        public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
        {
            return this;
        }
        /// <summary>
        /// The full span in the same mode is this wrapper; in another mode it is a copy with the
        /// mode updated.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
        {
            if (colOffset == 0 && colCount == this.ColumnCount)
            {
                if (IsOf(refMode, baseType))
                {
                    return this;
                }
                else
                {
                    RangeDataWrapperExternalSingleRow copy = new RangeDataWrapperExternalSingleRow(this, _relInfo);
                    copy.Update(refMode, baseType);
                    return copy;
                }
            }
            else if (colCount == 1)
            {
                // A single column becomes a one-cell wrapper; e.g. colOffset 2 with _startColumn 5
                // reads column 7.
                return new RangeDataWrapperSingle(GetValue(_rowData, colOffset + _startColumn), refMode, baseType, false);
            }
            else
            {
                // Otherwise a narrowed wrapper is built over absolute columns; e.g. _startColumn
                // 5, colOffset 1 and colCount 3 give columns 6..8.
                RangeDataWrapperExternalSingleRow result = new RangeDataWrapperExternalSingleRow(this, _relInfo, _startColumn + colOffset, _startColumn + colOffset + colCount - 1);
                result.Update(refMode, baseType);
                return result;
            }
        }

        /// <summary>
        /// Reads the one cell at the relative column; the cached edges are not consulted.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
        {
            return new RangeDataWrapperSingle(GetValue(_rowData, column + _startColumn), this.RefMode, BaseType, false);
        }
        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
        {
            return new RangeDataWrapperSingle(GetValue(_rowData, column + _startColumn), refMode, baseType, false);
        }

        public override bool EnumerableEdgeInited
        {
            get { return (_options & MASK_EDGEINITED) != 0; }
        }

        /// <summary>
        /// Edges are computed on first use by InitEdge.
        /// </summary>
        public override int MinEnumerableColumnIndex
        {
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }
                return _minEnumerableCol;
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
                return _maxEnumerableCol;
            }
        }
        public override int MinEnumerableRowIndex
        {
            get
            {
                if ((_options & MASK_EDGEINITED) == 0)
                {
                    InitEdge();
                }
                // The one row has index 0, or -1 when no stored cell exists.
                return this._minEnumerableCol < 0 ? -1 : 0;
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
                return this._minEnumerableCol < 0 ? -1 : 0;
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
                return _minEnumerableCol;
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
                return _maxEnumerableCol;
            }
        }

        /// <summary>
        /// Finds the first and last stored cells in the span with two GetPosition lookups through
        /// _dataBuffer, reading _dataBuffer.Column back as the column found. The flag is set before
        /// the search, and overwriting _dataBuffer.Column also leaves the single-cell flag armed.
        /// </summary>
        void InitEdge()
        {
            this._options |= MASK_EDGEINITED;

            // The search key starts at the first column of the span.
            _dataBuffer.Column = this._startColumn;
            int pos = _rowData.GetPosition(_dataBuffer, -1, -1, true, false);
            // No stored cell was found from _startColumn to _endColumn.
            if (pos < 0 || _dataBuffer.Column > _endColumn)
            {
                _minEnumerableCol = -1;
                _maxEnumerableCol = -1;
            }
            else
            {
                // The column found is still absolute here and is made relative below.
                _minEnumerableCol = _dataBuffer.Column;
                // A first cell on the last column is necessarily the only one.
                if (_minEnumerableCol == _endColumn)
                {
                    _minEnumerableCol -= _startColumn;
                    _maxEnumerableCol = _minEnumerableCol;
                }
                else
                {
                    // Second lookup from the end column, passing the first position and column
                    // found; e.g. stored cells at columns 4 and 9 with _startColumn 2 give edges 2
                    // and 7.
                    _dataBuffer.Column = _endColumn;
                    int endPos = _rowData.GetPosition(_dataBuffer, pos, (short)_minEnumerableCol, true, true);
                    _minEnumerableCol -= _startColumn;
                    if (endPos > -1)
                    {
                        _maxEnumerableCol = _dataBuffer.Column - _startColumn;
                    }
                    else
                    {
                        // No later cell was reported, so the first cell is also the last.
                        _maxEnumerableCol = _minEnumerableCol;
                    }
                }

                // With one cell, its value is converted now and cached, so GetValueBySequence and
                // Current use it without a lookup.
                if (_minEnumerableCol == _maxEnumerableCol)
                {
                    _data = new Aspose.Cells.CellsSs.CellData();
                    _rowData.ToCellData(pos, _data);
                    _value = FormulaNodeValueUtil.PlainDataToFormulaCalcNode(_data, _relInfo);
                }
            }
        }
    }
}
