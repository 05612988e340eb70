/*
 * Pads a two-dimensional wrapper to _totalRowCount by _totalColCount, and any cell outside the
 * wrapper's own rows and columns reads as the NA error node. Row and column requests are answered
 * from the wrapper where they fit inside it. Where they run past its edge, they are padded with
 * RangeDataWrapperUtil.GetWrapperForNA1D, and where they start outside it, they become all-NA
 * ranges. RangeDataWrapperNA2D2DefaultNA iterates only the wrapped block, stepping cell by cell.
 * It merges the inner iterator through the MASK_NEXT and MASK_EQUALITY bits, with _wrapperRow and
 * _wrapperCol holding the inner iterator's last position.
 */
namespace Aspose.Cells.FormulaModel
{
	internal abstract class RangeDataWrapperNA2D2Base : RangeDataWrapperNA2DBase
	{
		protected new const int MASK_LASTDEFINED4 = 256;

		protected readonly int _wrapperRowCount;
		protected readonly int _wrapperColCount;
		protected readonly int _totalRowCount;
		protected readonly int _totalColCount;
		protected int _wrapperRow;
		protected int _wrapperCol;

		public RangeDataWrapperNA2D2Base(RefMode refMode, FormulaNodeType baseType,
			IRangeDataWrapperFormulaNode wrapper, int rowCount, int colCount) :
			base(refMode, baseType, wrapper)
		{
			_wrapperRowCount = wrapper.RowCount;
			_wrapperColCount = wrapper.ColumnCount;

			_totalRowCount = rowCount;
			_totalColCount = colCount;
		}

		protected RangeDataWrapperNA2D2Base(RangeDataWrapperNA2D2Base source,
			int options, IRangeDataWrapperFormulaNode wrapper,
			int rowCount, int colCount) :
			base(source, options, wrapper)
		{
			_totalRowCount = rowCount;
			_totalColCount = colCount;

			_wrapperRowCount = wrapper.RowCount;
			_wrapperColCount = wrapper.ColumnCount;
		}

		public override IFormulaCalcNode GetValue(int row, int col)
		{
			// With a 2x3 wrapper padded to 4x5, cell 1,2 comes from the wrapper, while 3,0 and 1,3
			// read as NA.
			if (row < _wrapperRowCount && col < _wrapperColCount)
			{
				return _wrapper.GetValue(row, col);
			}
			return FormulaNodeError.NAInstance;
		}

		public override bool MoveToSequence(int dataIndex)
		{
			// The sequence uses the padded width: with 5 total columns, index 7 is row 1, column
			// 2.
			return MoveTo(dataIndex / _totalColCount, dataIndex % _totalColCount);
		}

		public override int RowCount
		{
			get { return _totalRowCount; }
		}
		public override int ColumnCount
		{
			get { return _totalColCount; }
		}
		public override int DataCount
		{
			get{ return _totalRowCount * _totalColCount; }
		}

		public override int DataIndex
		{
			get { return _iterRow * _totalColCount + _iterCol; }
		}

		public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
		{
			// Rows below the wrapper are entirely NA, at the full padded width.
			if (row >= _wrapperRowCount)
			{
				return new RangeDataWrapperEmpty(FormulaNodeError.NAInstance,
					RefMode, BaseType, 1, _totalColCount);
			}
			return RangeDataWrapperUtil.GetWrapperForNA1D(this.RefMode, BaseType,
				_wrapper.GetSingleRow(row), _totalColCount);
		}

		public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount,
			RefMode refMode, FormulaNodeType baseType)
		{
			if (row >= _wrapperRowCount || colOffset >= _wrapperColCount)
			{
				return new RangeDataWrapperEmpty(FormulaNodeError.NAInstance,
					refMode, baseType, 1, colCount);
			}
			if (colOffset + colCount <= _wrapperColCount)
			{
				return _wrapper.GetSingleRow(row, colOffset, colCount, refMode, baseType);
			}
			// Here the window straddles the wrapper's right edge: with 4 wrapped columns, offset 2
			// and count 5, two real columns are taken and padded to five.
			return RangeDataWrapperUtil.GetWrapperForNA1D(refMode, baseType,
				_wrapper.GetSingleRow(row, colOffset, (_wrapperColCount-colOffset)), colCount);
		}
		public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
		{
			if (column >= _wrapperColCount)
			{
				return new RangeDataWrapperEmpty(FormulaNodeError.NAInstance,
					this.RefMode, BaseType, _totalRowCount, 1);
			}
			return RangeDataWrapperUtil.GetWrapperForNA1D(this.RefMode, BaseType,
				_wrapper.GetSingleColumn(column), _totalRowCount);
		}
		public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount,
			RefMode refMode, FormulaNodeType baseType)
		{
			if (column >= _wrapperColCount || rowOffset >= _wrapperRowCount)
			{
				return new RangeDataWrapperEmpty(FormulaNodeError.NAInstance,
					refMode, baseType, rowCount, 1);
			}
			if (rowOffset + rowCount <= _wrapperRowCount)
			{
				return _wrapper.GetSingleColumn(column, rowOffset, rowCount, refMode, baseType);
			}
			return RangeDataWrapperUtil.GetWrapperForNA1D(refMode, baseType,
				_wrapper.GetSingleColumn(column, rowOffset, (_wrapperRowCount - rowOffset)), rowCount);
		}
	}

	internal class RangeDataWrapperNA2D2DefaultNA : RangeDataWrapperNA2D2Base
	{
		protected new const int MASK_LASTDEFINED5 = MASK_LASTDEFINED4;	// 256/

		public RangeDataWrapperNA2D2DefaultNA(RefMode refMode, FormulaNodeType baseType,
			IRangeDataWrapperFormulaNode wrapper, int rowCount, int colCount) :
			base(refMode, baseType, wrapper, rowCount, colCount)
		{}

		protected RangeDataWrapperNA2D2DefaultNA(RangeDataWrapperNA2D2DefaultNA source,
			int options, IRangeDataWrapperFormulaNode wrapper, int rowCount, int colCount) :
			base(source, options, wrapper, rowCount, colCount)
		{}

		public override IRangeDataWrapperFormulaNode GetCopy()
		{
			return new RangeDataWrapperNA2D2DefaultNA(this, _options, _wrapper.GetCopy(),
					_totalRowCount, _totalColCount);
		}

		public override IRangeDataWrapperFormulaNode GetCopy(
			FormulaCalcRelInfo relInfo)
		{
			return new RangeDataWrapperNA2D2DefaultNA(this, _options, _wrapper.GetCopy(relInfo),
					_totalRowCount, _totalColCount);
		}

		public override bool MoveTo(int rowIndex, int colIndex)
		{
			_iterRow = rowIndex;
			_iterCol = colIndex;
			// Rows past the wrapper give false, so no position there is enumerable.
			if (rowIndex >= _wrapperRowCount)
			{
				return false;
			}

			// The inner iterator may land past the target. MASK_NEXT records that it still has an
			// item, and MASK_EQUALITY records whether that item sits exactly on the target.
			if (_wrapper.MoveTo(rowIndex, colIndex))
			{
				_wrapperRow = _wrapper.RowIndex;
				_wrapperCol = _wrapper.ColumnIndex;
				//set next if MoveTo() returns true
				if (_wrapperRow == _iterRow && _wrapperCol == _iterCol)
				{
					_options |= MASK_NEXT | MASK_EQUALITY;
				}
				else
				{
					_options |= MASK_NEXT;
					_options &= ~MASK_EQUALITY;
				}
			}
			else
			{
				_options &= ~(MASK_NEXT | MASK_EQUALITY);
			}
			// Rows inside the wrapper return true even when the inner iterator has nothing more;
			// the cell then reads the inner default.
			return true;
		}

		public override bool MoveNext()
		{
			// Walks the wrapped block row-major, wrapping at the wrapper's column count rather
			// than the padded one, and stops after the last wrapped row.
			_iterCol ++;
			if (_iterCol >= _wrapperColCount)
			{
				_iterRow ++;
				if (_iterRow >= _wrapperRowCount)
				{
					return false;
				}
				_iterCol = 0;
			}
			// The inner iterator advances only after its item has been consumed; otherwise the
			// walk catches up to it. With MASK_EQUALITY set and inner items at 0,2 and 1,0,
			// stepping to 0,0 advances the inner iterator to 0,2. Then 0,1 waits, 0,2 matches, and
			// 1,0 advances and matches at once.
			if ((_options & MASK_EQUALITY)!=0)
			{
				if (_wrapper.MoveNext())
				{
					_wrapperRow = _wrapper.RowIndex;
					_wrapperCol = _wrapper.ColumnIndex;
					if (_wrapperCol != _iterCol || _wrapperRow != _iterRow)
					{
						_options &= ~MASK_EQUALITY;
					}
				}
				else
				{
					_options &= ~(MASK_NEXT | MASK_EQUALITY);
				}
			}
			else if ((_options & MASK_NEXT)!=0 && _wrapperCol == _iterCol && _wrapperRow == _iterRow)
			{
				_options |= MASK_EQUALITY;
			}
			return true;
		}

		public override IFormulaCalcNode Current
		{
			get
			{
				if ((_options & MASK_EQUALITY)!=0)
					return _wrapper.Current;
				// Unmatched wrapped cells fall back to the inner wrapper's default value; cells
				// outside the wrapper read NA through GetValue and DefaultValue.
				return _wrapper.DefaultValue;
			}
		}

		public override IFormulaCalcNode DefaultValue
		{
			get
			{
				return FormulaNodeError.NAInstance;
			}
		}

		public override IFormulaCalcNode DefaultValueWithoutRecursion
		{
			get
			{
				return FormulaNodeError.NAInstance;
			}
		}

		public override bool EnumerableEdgeInited
		{
			get { return true; }
		}

		public override int MinEnumerableRowIndex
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
				// Edges cover only the wrapped block, matching where MoveTo and MoveNext stop.
				return _wrapperRowCount-1;
			}
		}

		public override int MinEnumerableColumnIndex
		{
			get
			{
				return 0;
			}
		}
		public override int MaxEnumerableColumnIndex
		{
			get
			{
				return _wrapperColCount-1;
			}
		}

		public override int MinEnumerableDataIndex
		{
			get
			{
				return 0;
			}
		}
		public override int MaxEnumerableDataIndex
		{
			get
			{
				// Example: a 3x4 wrapped part in 6 total columns ends at index 15.
				return (_wrapperRowCount-1)*_totalColCount+_wrapperColCount-1;
			}
		}
	}
}
