/*
 * Represents a rowCount × colCount range in which one position (_rowIndex, _colIndex) holds _value
 * and every other position yields _defaultValue. InitForOffset sets the EMPTY flag when that
 * position falls outside the grid, and value lookups, iteration and the edge properties then treat
 * the range as all default. The cursor visits only the isolated cell: ResetIterator clears the
 * ITERED flag, and one MoveNext sets it again so Current exposes _value. Shift moves the position
 * against changes of the base cell. The row, column, transpose and reverse helpers return reshaped
 * copies, or RangeDataWrapperEmpty wrappers of the default when the cell falls outside the
 * requested slice.
 */
using System;
using Aspose.Cells.Calculation;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
    class RangeDataWrapperIsolated : RangeDataWrapper2DCacheableForRangeFormula
    {   
        /// <summary>
        /// Set only by the long constructor's hasVar argument and read back through
        /// ContainsVariableItem.
        /// </summary>
        private const int MASK_HASVAR = 1 << 10;
        /// <summary>
        /// Set by InitForOffset when the isolated position lies outside the grid, and then GetValue
        /// and GetValueBySequence return _defaultValue everywhere.
        /// </summary>
        private const int MASK_EMPTY = 1 << 11;
        /// <summary>
        /// Set while the single cell counts as already visited, and MoveNext succeeds only while it
        /// is clear.
        /// </summary>
        private const int MASK_ITERED = 1 << 12;
        private const int MASK_LASTDEFINED3 = 1 << 12;

		/// <summary>
		/// The one non-default value, which each copy made by this class takes by reference.
		/// </summary>
		private readonly IFormulaCalcNode _value;

        private readonly int _rowCount;
        private readonly int _colCount;

		/// <summary>
		/// Position of the isolated cell relative to the range's top-left corner. Shift can move it
		/// outside the grid, which sets EMPTY.
		/// </summary>
		private int _rowIndex;
		private int _colIndex;
		/// <summary>
		/// Uses base cell (0,0) with no shifting. InitForOffset runs after the counts and position
		/// are stored because it compares them. ITERED is set so MoveNext yields nothing until
		/// ResetIterator.
		/// </summary>
		public RangeDataWrapperIsolated(RefMode refMode, FormulaNodeType baseType,
            IFormulaCalcNode value, IFormulaCalcNode defaultValue, 
            int rowCount, int colCount, int rowIndex, int colIndex)
            : base(refMode, baseType, defaultValue, 0, 0, false, false)
		{	
			_value = value;
			_rowCount = rowCount;
			_colCount = colCount;
			_rowIndex = rowIndex;
			_colIndex = colIndex;
			InitForOffset();
			_options |= MASK_ITERED;
		}

        /// <summary>
        /// Same as the constructor above, but it records the base cell and shift flags so Shift can
        /// move the position later.
        /// </summary>
        public RangeDataWrapperIsolated(RefMode refMode, FormulaNodeType baseType,
            IFormulaCalcNode value, IFormulaCalcNode defaultValue,
            int rowCount, int colCount, int rowIndex, int colIndex, 
            int baseCellRow, int baseCellCol, bool shiftRow, bool shiftCol, bool hasVar)
            : base(refMode, baseType, defaultValue, baseCellRow, baseCellCol, shiftRow, shiftCol)
        {
            _value = value;
            _rowCount = rowCount;
            _colCount = colCount;
            _rowIndex = rowIndex;
            _colIndex = colIndex;
            if (hasVar)
            {
                _options |= MASK_HASVAR;
            }
            InitForOffset();
            _options |= MASK_ITERED;
        }

        /// <summary>
        /// Takes the EMPTY and ITERED bits from options as given, and InitForOffset is not rerun
        /// for the new size.
        /// </summary>
        private RangeDataWrapperIsolated(RangeDataWrapperIsolated source, int options, int rowCount, int colCount)
            : base(source, options)
        {
            _rowCount = rowCount;
            _colCount = colCount;

            _value = source._value; 
            _rowIndex = source._rowIndex;
            _colIndex = source._colIndex;
        }

        public override IRangeDataWrapperFormulaNode GetCopy()
        {
            return new RangeDataWrapperIsolated(this, _options, _rowCount, _colCount);
        }
        /// <summary>
        /// relInfo is not applied here, so the result matches GetCopy().
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new RangeDataWrapperIsolated(this, _options, _rowCount, _colCount);
        }

        public override bool ContainsVariableItem
        {
            get { return (_options & MASK_HASVAR) != 0; }
        }

		public override int RowCount
		{
			get{return _rowCount;}
		}
		public override int ColumnCount
		{
			get{return _colCount;}
		}	
		public override int DataCount
		{
			get{return _rowCount * _colCount;}
		}
		public override bool Single
		{
			get{return _rowCount == 1 && _colCount == 1;}
		}
		public override bool SingleRow
		{
			get{return _rowCount == 1;}
		}
		public override bool SingleColumn
		{
			get{return _colCount == 1;}
		}
		/// <summary>
		/// Returns _value only at the isolated position of a non-empty range. With the cell at
		/// (1,2), GetValue(1,2) gives _value and GetValue(1,1) gives _defaultValue.
		/// </summary>
		public override IFormulaCalcNode GetValue(int row, int column)
		{
			if ((_options & MASK_EMPTY) == 0 && row == _rowIndex && column == _colIndex)
			{
                return _value;
			}
            return _defaultValue;
		}
		/// <summary>
		/// Decodes the row-major index against the isolated position. With 4 columns and the cell
		/// at (1,2), index 6 is row 1, column 2 and gives _value.
		/// </summary>
		public override IFormulaCalcNode GetValueBySequence(int dataIndex)
		{
			if((_options & MASK_EMPTY) ==0 && _colIndex == dataIndex % _colCount && _rowIndex == dataIndex / _colCount)
            {
                return _value;
            }
            return _defaultValue;
		}
		/// <summary>
		/// Clearing ITERED lets the next MoveNext visit the cell. An empty range keeps the flag set
		/// by its constructor, so iteration over it stays finished.
		/// </summary>
		public override void ResetIterator()
		{
			if ((_options & MASK_EMPTY) == 0)
			{
				_options &= ~MASK_ITERED;
			}
		}
		/// <summary>
		/// Reports whether the isolated cell lies at or after (row, col) in row-major order. With
		/// the cell at (2,1), MoveTo(1,5) and MoveTo(2,0) succeed and MoveTo(2,2) fails. ITERED is
		/// set in every non-empty case, so a following MoveNext does not visit the cell again.
		/// </summary>
		public override bool MoveTo(int row, int col)
		{
			if ((_options & MASK_EMPTY) != 0)
			{
				return false;
			}
			_options |= MASK_ITERED;
			if (row < _rowIndex)
			{
				return true;
			}
			if (row == _rowIndex && col <= _colIndex)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Applies the same test to a linear index. With 3 columns and the cell at (2,1), index 7
		/// splits into row 2, column 1 and succeeds, while index 8 fails. ITERED is left as it was.
		/// </summary>
		public override bool MoveToSequence(int dataIndex)
		{
			if ((_options & MASK_EMPTY) != 0)
			{
				return false;
			}
			int rowIndex = dataIndex / _colCount;
			if (rowIndex < _rowIndex)
			{
				return true;
			}
            if(rowIndex == _rowIndex && dataIndex % _colCount <= _colIndex)
            {
                return true;
            }
            return false;
        }
		/// <summary>
		/// Yields the isolated cell once after each ResetIterator and then returns false.
		/// </summary>
		public override bool MoveNext()
		{
			if ((_options & MASK_ITERED) != 0)
			{
				return false;
			}
			_options |= MASK_ITERED;
			return true;
		}
		/// <summary>
		/// Returns _value regardless of the ITERED and EMPTY flags.
		/// </summary>
		public override IFormulaCalcNode Current
		{
			get {return _value;}
		}
		public override int RowIndex
		{
			get{return _rowIndex;}
		}
		public override int ColumnIndex
		{
			get{return _colIndex;}
		}
		public override int DataIndex
		{
			get{return _rowIndex * _colCount + _colIndex;}
		}

        /// <summary>
        /// A range that is already one row high is returned as is. Any other row holds no isolated
        /// cell and becomes an all-default empty wrapper. The matching row keeps the cell at row 0
        /// and drops the shift flags, so Shift no longer moves the extracted copy.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
        {
            if (_rowCount == 1)
            {
                return this;
            }
            if (row != _rowIndex)
            {
                return new RangeDataWrapperEmpty(_defaultValue, RefMode, BaseType, 1, _colCount);
            }
            RangeDataWrapperIsolated rst = new RangeDataWrapperIsolated(this, _options & ~(MASK_SHIFTROW | MASK_SHIFTCOL), 1, _colCount);
            rst._rowIndex = 0;
            return rst;
        }

        /// <summary>
        /// Takes columns colOffset to colOffset + colCount - 1 of the given row, and the cell
        /// survives only inside that window. With the cell at (2,4), colOffset 3 and colCount 2
        /// keep it at column 1 of the result, while colOffset 5 yields an empty wrapper. A request
        /// covering a whole single-row range returns this, or a copy with updated mode bits when
        /// refMode or baseType differ.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row,int colOffset,int colCount, RefMode refMode, FormulaNodeType baseType)
        {
            if (_rowCount == 1 && colOffset == 0 && colCount == _colCount)
            {
                if (IsOf(refMode, baseType))
                {
                    return this;
                }
                return new RangeDataWrapperIsolated(this,
                    RangeDataWrapperAbstract.Update(_options, refMode, baseType),
                    _rowCount, _colCount);
            }
            if (row != _rowIndex || !(colOffset <= _colIndex && colOffset + colCount > _colIndex))
            {
                return new RangeDataWrapperEmpty(_defaultValue, refMode, baseType, 1, colCount);
            }
            RangeDataWrapperIsolated rst = new RangeDataWrapperIsolated(this, _options & ~(MASK_SHIFTROW | MASK_SHIFTCOL), 1, colCount);
            rst._rowIndex = 0;
            rst._colIndex = _colIndex - colOffset;
            rst.Update(refMode, baseType);
            return rst;
        }

        /// <summary>
        /// Column counterpart of GetSingleRow(int): the matching column keeps the cell at its row
        /// and moves it to column 0.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
        {
            if (_colCount == 1)
            {
                return this;
            }
            if (column != _colIndex)
            {
                return new RangeDataWrapperEmpty(_defaultValue, RefMode, BaseType, _rowCount,1);
            }
            RangeDataWrapperIsolated rst = new RangeDataWrapperIsolated(this, _options & ~(MASK_SHIFTROW | MASK_SHIFTCOL), _rowCount, 1);
            rst._colIndex = 0;
            return rst;
        }
        /// <summary>
        /// Row window rowOffset to rowOffset + rowCount - 1 of the given column. With the cell at
        /// (5,2), rowOffset 4 and rowCount 3 move it to row 1 of a rowCount × 1 result.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
        {
            if (_colCount == 1 && rowOffset == 0 && rowCount == _rowCount)
            {
                if (IsOf(refMode, baseType))
                {
                    return this;
                }
                return new RangeDataWrapperIsolated(this,
                    RangeDataWrapperAbstract.Update(_options, refMode, baseType),
                    _rowCount, _colCount);
            }
            if (column != _colIndex || !(rowOffset <= _rowIndex && rowOffset + rowCount > _rowIndex))
            {
                return new RangeDataWrapperEmpty(_defaultValue, refMode, baseType, rowCount, 1);
            }
            RangeDataWrapperIsolated rst = new RangeDataWrapperIsolated(this, _options & ~(MASK_SHIFTROW | MASK_SHIFTCOL), rowCount, 1);
            rst._rowIndex = _rowIndex - rowOffset;
            rst._colIndex = 0;
            rst.Update(refMode, baseType);
            return rst;
        }
        /// <summary>
        /// When the base cell moves by d rows, the isolated position moves by -d, which keeps it on
        /// the same absolute cell. A base row moving from 5 to 7 turns _rowIndex 3 into 1. Columns
        /// follow the same rule when their flag is set, and InitForOffset then re-checks the
        /// bounds, so a position pushed outside the grid makes the range empty.
        /// </summary>
        public override void Shift(FormulaCalcRelInfo relInfo)
        {
            if ((_options & MASK_SHIFTROW) != 0)
            {
                if(relInfo.BaseRow != _baseCellRow)
                {
                    _rowIndex -= (relInfo.BaseRow - _baseCellRow); 
                    _baseCellRow = relInfo.BaseRow;
                }
                if ((_options & MASK_SHIFTCOL) != 0 && relInfo.BaseColumn != _baseCellCol)
                {
                    _colIndex -= relInfo.BaseColumn - _baseCellCol; 
                    _baseCellCol = relInfo.BaseColumn;
                }
                InitForOffset();
            }
            else if ((_options & MASK_SHIFTCOL) != 0 && relInfo.BaseColumn != _baseCellCol)
            {
                _colIndex -= relInfo.BaseColumn - _baseCellCol;
                _baseCellCol = relInfo.BaseColumn;
                InitForOffset();
            }
        }
        public override bool EnumerableEdgeInited
        {
            get { return true; }
        }

        /// <summary>
        /// A non-empty range enumerates only its isolated cell, so the minimum and maximum edges
        /// both equal its position, and -1 marks an empty range.
        /// </summary>
        public override int MaxEnumerableRowIndex
        {
            get { return (_options & MASK_EMPTY) != 0 ? -1 : _rowIndex;}
        }

        public override int MinEnumerableRowIndex
        {
            get { return (_options & MASK_EMPTY) != 0 ? -1 : _rowIndex; }
        }

        public override int MaxEnumerableColumnIndex
        {
            get { return (_options & MASK_EMPTY) != 0 ? -1 : _colIndex; }
        }

        public override int MinEnumerableColumnIndex
        {
            get { return (_options & MASK_EMPTY) != 0 ? -1 : _colIndex; }
        }
		/// <summary>
		/// Swaps both the size and the position. A 2 × 5 range with the cell at (1,3) becomes 5 × 2
		/// with the cell at (3,1).
		/// </summary>
		public override IRangeDataWrapperFormulaNode Transpose()
		{
			if((_options & MASK_EMPTY) !=0)
			{
				return new RangeDataWrapperEmpty(_defaultValue, RefMode, BaseType, _colCount, _rowCount);
			}
            RangeDataWrapperIsolated rst =
                new RangeDataWrapperIsolated(this, _options, _colCount, _rowCount);

			rst._rowIndex = _colIndex;
			rst._colIndex = _rowIndex;
			return rst;
		}
		/// <summary>
		/// Mirrors the position in both directions. In a 3 × 4 range, (0,1) becomes (2,2).
		/// </summary>
		public override IRangeDataWrapperFormulaNode Reverse()
		{
			if((_options & MASK_EMPTY) != 0)
			{
				return new RangeDataWrapperEmpty(_defaultValue, RefMode,BaseType ,_rowCount, _colCount);
			}
            RangeDataWrapperIsolated rst =
                new RangeDataWrapperIsolated(this, _options, _rowCount, _colCount);
  
			rst._rowIndex = _rowCount - _rowIndex - 1;
			rst._colIndex = _colCount - _colIndex - 1;
			return rst;
		}

		/// <summary>
		/// Writes numbers into arrValue in row-major order and returns a FormulaCalcNodeDouble
		/// holding the count, or an error node. With ProcessDefault the default value supplies the
		/// other positions, and ShrinkArray changes which entries are written and counted in each
		/// branch below.
		/// </summary>
		public override IFormulaCalcNode ToDoubleArray(double[] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts) 
		{
            // A 1 × 1 or empty range holds one value for every position, so it is passed to
            // SingleToDoubleArray. Without ProcessDefault only the count is returned and nothing
            // is written.
            if ((_rowCount == 1 && _colCount == 1) || (_options & MASK_EMPTY) != 0)
            {
                if (!opts.ProcessDefault)
                {
                    return (_rowCount < 2 && _colCount < 2) ? FormulaCalcNodeDouble.VALUENODE_ONE : new FormulaCalcNodeDouble(_rowCount * _colCount);
                }
                return SingleToDoubleArray(arrValue, (_options & MASK_EMPTY) != 0 ? _defaultValue : _value, relInfo, opts, _rowCount * _colCount);
            }

            // The isolated value is resolved first. An error ends the call only under FailOnError,
            // which returns ErrorOnError when set and the value's own error otherwise.
            IFormulaCalcNode value = _value.GetSingleValue(relInfo);
            if (value.IsErrorNode)
            {
                if (opts.FailOnError)
                {
                    return (FormulaNodeError)(opts.ErrorOnError ?? value);
                }
            }
            else
            {
                FormulaCalcNodeDouble nodeDouble = value.ToDoubleValue(relInfo, opts.AcceptedType);
                if (nodeDouble != null)
                {
                    double res = nodeDouble.DoubleValue;
                    if (opts.ProcessDefault)
                    {
                        value = _defaultValue.GetSingleValue(relInfo);
                        if (value.IsErrorNode)
                        {
                            if (opts.FailOnError)
                            {
                                return (FormulaNodeError)(opts.ErrorOnError ?? value);
                            }
                        }
                        else
                        {
                            nodeDouble = value.ToDoubleValue(relInfo, opts.AcceptedType);
                            if (nodeDouble != null)
                            {
                                // The default fills the whole array first and the isolated value
                                // is written afterwards so it is not overwritten. A 2 × 2 range
                                // with the cell at (1,0), default 0 and value 5 gives 0, 0, 5, 0
                                // and a count of 4.
                                int cnt = _rowCount * _colCount;
                                PalArrayUtil.Fill(arrValue, 0, cnt, nodeDouble.DoubleValue);
                                arrValue[_rowIndex * _colCount + _colIndex] = res;
                                return new FormulaCalcNodeDouble(cnt);
                            }
                            if (opts.ErrorOnReject != null)
                            {
                                return opts.ErrorOnReject;
                            }
                        }
                        // Reached when the default could not be used. ShrinkArray keeps just the
                        // isolated value at index 0 with a count of 1, and otherwise the full
                        // count is returned without filling the default positions.
                        if (opts.ShrinkArray)
                        {
                            arrValue[0] = res;
                            return FormulaCalcNodeDouble.VALUENODE_ONE;
                        }
                        return new FormulaCalcNodeDouble(_rowCount * _colCount);
                    }
                    // Without ProcessDefault only the isolated slot is written, and the other
                    // positions keep whatever arrValue held.
                    arrValue[_rowIndex * _colCount + _colIndex] = res;
                    return new FormulaCalcNodeDouble(_rowCount * _colCount);
                }
                if (opts.ErrorOnReject != null)
                {
                    return opts.ErrorOnReject;
                }
            }
            // Reached when the isolated value is an error that does not stop the call, or cannot
            // be converted and ErrorOnReject is null.
            if (opts.ProcessDefault)
            {
                value = _defaultValue.GetSingleValue(relInfo);
                if (value.IsErrorNode)
                {
                    if (opts.FailOnError)
                    {
                        return (FormulaNodeError)(opts.ErrorOnError ?? value);
                    }
                }
                else
                {
                    FormulaCalcNodeDouble nodeDouble = value.ToDoubleValue(relInfo, opts.AcceptedType);
                    if (nodeDouble != null)
                    {
                        int len = _rowCount * _colCount;
                        // ShrinkArray packs the defaults into the first len - 1 slots and drops
                        // the isolated position. Otherwise they go before and after pos, and pos
                        // itself is not written. With a 2 × 3 range and the cell at (0,2), pos is
                        // 2 and the count is 6.
                        if(opts.ShrinkArray)
                        {
                            --len;
                            PalArrayUtil.Fill(arrValue, 0, len, nodeDouble.DoubleValue);
                        }
                        else
                        {
                            int pos = _rowIndex * _colCount + _colIndex;
                            PalArrayUtil.Fill(arrValue, 0, pos, nodeDouble.DoubleValue);
                            PalArrayUtil.Fill(arrValue, pos + 1, len, nodeDouble.DoubleValue);
                        }
                        return new FormulaCalcNodeDouble(len);
                    }
                    if (opts.ErrorOnReject != null)
                    {
                        return opts.ErrorOnReject;
                    }
                }
                // Neither value could be used, so ShrinkArray reports zero entries and the other
                // path reports the full count.
                return opts.ShrinkArray ? FormulaCalcNodeDouble.VALUENODE_ZERO : new FormulaCalcNodeDouble(_rowCount * _colCount);
            }
           // Without ProcessDefault nothing is written, and ShrinkArray leaves the unusable
           // isolated value out of the count.
           return new FormulaCalcNodeDouble(opts.ShrinkArray ? _rowCount * _colCount - 1 : _rowCount * _colCount);
		} 
		/// <summary>
		/// Two-dimensional variant in which arrValue[row][column] receives the values. It returns
		/// null on success or the error to report, under the same FailOnError, ErrorOnError and
		/// ErrorOnReject rules.
		/// </summary>
		public override FormulaNodeError ToDoubleArray(double[][] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
		{
			// An empty range needs only the default, which is copied into every row when
			// ProcessDefault is set.
			if((_options & MASK_EMPTY) !=0)
			{
				if(!opts.ProcessDefault)
				{
					return null;
				}
                IFormulaCalcNode value = _defaultValue.GetSingleValue(relInfo);
                if (value.IsErrorNode)
                {
                    if (opts.FailOnError)
                    {
                        return (FormulaNodeError)(opts.ErrorOnError??value);
                    }
                }
                else
                {
                    FormulaCalcNodeDouble nodeDouble = value.ToDoubleValue(relInfo, opts.AcceptedType);
                    if (nodeDouble != null)
                    {
                        double res = nodeDouble.DoubleValue;
                        for (int i = 0; i < _rowCount; i++)
                        {
                            PalArrayUtil.Fill(arrValue[i], 0, _colCount, res);
                        }
                    }
                    else if(opts.ErrorOnReject != null)
                    {
                        return opts.ErrorOnReject;
                    }
                }
				return null;
			}
            IFormulaCalcNode single = _value.GetSingleValue(relInfo);
            if (single.IsErrorNode)
            {
                if (opts.FailOnError)
                {
                    return (FormulaNodeError)(opts.ErrorOnError ?? single);
                }
            }
            else
            {
                FormulaCalcNodeDouble nodeDouble = single.ToDoubleValue(relInfo, opts.AcceptedType);
                if (nodeDouble != null)
                {
                    double res = nodeDouble.DoubleValue;
                    if (opts.ProcessDefault)
                    {
                        single = _defaultValue.GetSingleValue(relInfo);
                        if (single.IsErrorNode)
                        {
                            if (opts.FailOnError)
                            {
                                return (FormulaNodeError)(opts.ErrorOnError??single);
                            }
                        }
                        else
                        {
                            nodeDouble = single.ToDoubleValue(relInfo, opts.AcceptedType);
                            if (nodeDouble != null)
                            {
                                // The default covers the whole grid before the isolated value is
                                // stored, so the later assignment wins at its own position.
                                double dv = nodeDouble.DoubleValue;
                                for (int i = 0; i < _rowCount; i++)
                                {
                                    PalArrayUtil.Fill(arrValue[i], 0, _colCount, dv);
                                }
                            }
                            else if (opts.ErrorOnReject != null)
                            {
                                return opts.ErrorOnReject;
                            }
                        }
                    }
                    // Also reached when the default is an error or cannot be converted but does
                    // not stop the call, and then only this slot is written.
                    arrValue[_rowIndex][_colIndex] = res;
                }
                else if (opts.ErrorOnReject != null)
                {
                    return opts.ErrorOnReject;
                }
            }
            return null;
		}

		/// <summary>
		/// Sets EMPTY when the position lies outside 0 to count - 1 on either axis and clears it
		/// otherwise, touching no other bit. For example, _rowIndex 3 with _rowCount 3 sets it.
		/// </summary>
		private void InitForOffset()
		{
			if (_rowIndex < 0 || _colIndex < 0 || _rowCount <= _rowIndex || _colCount <= _colIndex)
			{
				_options |= MASK_EMPTY;
			}
			else
			{
				_options &= ~MASK_EMPTY;
			}
		}
	}
}
