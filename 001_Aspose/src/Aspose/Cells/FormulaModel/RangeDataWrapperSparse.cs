/*
 * Represents a one-dimensional range, a row or a column, in which the positions listed in a sorted
 * index array hold one shared value and every other position holds a default value. The wrapper
 * views a window of dataSize positions starting at _startOfData in that index space. InitArrData
 * caches which slice of _indices falls inside the window, so lookups, slicing and iteration
 * binary-search only that slice. Iteration visits stored positions only, each yielding the shared
 * value. When the range is shiftable, Shift moves the window as the base cell changes and
 * recomputes the slice.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
	internal class RangeDataWrapperSparse : RangeDataWrapperAbstract
	{
		/// <summary>
		/// Option bits are 0x80 idle, 0x100 variable item, 0x200 vertical (positions run down rows)
		/// and 0x400 shiftable. The code tests the literal values rather than these names.
		/// </summary>
		protected const int MASK_IDLE = 128;

		protected const int MASK_HASVAR = 256;

		protected const int MASK_VERTICAL = 512;

		protected const int MASK_SHIFT = 1024;

		protected const int MASK_LASTDEFINED2 = 1024;

		private readonly IFormulaCalcNode _defaultValue;

		private readonly IFormulaCalcNode _value;

		/// <summary>
		/// Positions that hold _value. They must be sorted ascending for Array.BinarySearch to
		/// work, and the array is shared, not copied, between instances built from this one.
		/// </summary>
		private readonly int[] _indices;

		private readonly int _dataSize;

		private int _baseCellIndex;

		private int _startOfData;

		/// <summary>
		/// _startOfArr and _endOfArr bound the half-open slice of _indices inside the window, and
		/// _sizeOfArr is its length. _arrIndex and _dataIndex form the iterator cursor, where a
		/// data index of -1 means there is no current entry.
		/// </summary>
		private int _startOfArr;

		private int _endOfArr;

		private int _sizeOfArr;

		private int _arrIndex;

		private int _dataIndex;

		public RangeDataWrapperSparse(RefMode refMode, FormulaNodeType baseType, IFormulaCalcNode defaultValue, IFormulaCalcNode value, int[] indices, int startOfData, int dataSize, bool vertical, int baseCellIndex, bool shiftable, bool hasVar)
			: base(refMode, baseType)
		{
			_defaultValue = defaultValue;
			_value = value;
			_indices = indices;
			_startOfData = startOfData;
			_dataSize = dataSize;
			_baseCellIndex = baseCellIndex;
			if (hasVar)
			{
				_options |= 256;
			}
			if (shiftable)
			{
				_options |= 1024;
			}
			if (vertical)
			{
				_options |= 512;
			}
			InitArrData();
		}

		/// <summary>
		/// Copies the window, the slice and the iterator cursor as they are. The copy therefore
		/// continues iterating from the same place but moves independently afterwards.
		/// </summary>
		private RangeDataWrapperSparse(RangeDataWrapperSparse source, int options)
			: base(options)
		{
			_startOfData = source._startOfData;
			_dataSize = source._dataSize;
			_defaultValue = source._defaultValue;
			_value = source._value;
			_indices = source._indices;
			_baseCellIndex = source._baseCellIndex;
			_startOfArr = source._startOfArr;
			_endOfArr = source._endOfArr;
			_sizeOfArr = source._sizeOfArr;
			_arrIndex = source._arrIndex;
			_dataIndex = source._dataIndex;
		}

		/// <summary>
		/// Narrows to a new window over the same index array and recomputes the slice for it.
		/// </summary>
		private RangeDataWrapperSparse(RangeDataWrapperSparse source, int options, int startOfData, int dataSize)
			: base(options)
		{
			_startOfData = startOfData;
			_dataSize = dataSize;
			_defaultValue = source._defaultValue;
			_value = source._value;
			_indices = source._indices;
			_baseCellIndex = source._baseCellIndex;
			InitArrData();
		}

		/// <summary>
		/// A miss from BinarySearch returns the complement of the insertion point, which -x-1 turns
		/// back into an index. Example: indices {2,5,9} with start 3 and size 5 give start 1 and
		/// end 2, since the search for 8 stops before 9. Only position 5 lies inside, so _sizeOfArr
		/// is 1.
		/// </summary>
		private void InitArrData()
		{
			_startOfArr = Array.BinarySearch(_indices, 0, _indices.Length, _startOfData);
			if (_startOfArr < 0)
			{
				_startOfArr = -_startOfArr - 1;
			}
			_endOfArr = Array.BinarySearch(_indices, _startOfArr, _indices.Length - _startOfArr, _startOfData + _dataSize);
			if (_endOfArr < 0)
			{
				_endOfArr = -_endOfArr - 1;
			}
			_sizeOfArr = _endOfArr - _startOfArr;
		}

		public override IRangeDataWrapperFormulaNode GetCopy()
		{
			return new RangeDataWrapperSparse(this, _options);
		}

		public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
		{
			return new RangeDataWrapperSparse(this, _options);
		}

		public override bool IsIdle
		{
			get
			{
				return (_options & 0x80) != 0;
			}
			set
			{
				SetFlag(128, value);
			}
		}

		public override bool ContainsVariableItem
		{
			get
			{
				return (_options & 0x100) != 0;
			}
		}

		public override int RowCount
		{
			get
			{
				return ((_options & 0x200) == 0) ? 1 : _dataSize;
			}
		}

		public override int ColumnCount
		{
			get
			{
				return ((_options & 0x200) != 0) ? 1 : _dataSize;
			}
		}

		public override int DataCount
		{
			get
			{
				return _dataSize;
			}
		}

		public override bool Single
		{
			get
			{
				return _dataSize == 1;
			}
		}

		public override bool SingleRow
		{
			get
			{
				return (_options & 0x200) == 0;
			}
		}

		public override bool SingleColumn
		{
			get
			{
				return (_options & 0x200) != 0;
			}
		}

		/// <summary>
		/// The looked-up position is the row for a vertical range and the column otherwise, offset
		/// by _startOfData. With the example above, GetValueBySequence(2) finds 5 and returns
		/// _value, while 0 maps to 3 and returns the default.
		/// </summary>
		public override IFormulaCalcNode GetValue(int row, int column)
		{
			return (Array.BinarySearch(_indices, _startOfArr, _sizeOfArr, (((_options & 0x200) != 0) ? row : column) + _startOfData) <= -1) ? _defaultValue : _value;
		}

		public override IFormulaCalcNode GetValueBySequence(int dataIndex)
		{
			return (Array.BinarySearch(_indices, _startOfArr, _sizeOfArr, dataIndex + _startOfData) <= -1) ? _defaultValue : _value;
		}

		public override void ResetIterator()
		{
			_arrIndex = _startOfArr - 1;
			_dataIndex = -1;
		}

		public override bool MoveTo(int row, int col)
		{
			return MoveToSequence(((_options & 0x200) != 0) ? row : col);
		}

		/// <summary>
		/// Positions on the first stored entry at or after dataIndex and returns false only when no
		/// such entry is left in the window. Callers compare DataIndex with the target to tell a
		/// stored value from a default one. The method first tries the entry after the cursor,
		/// which is cheap for in-order access, and binary-searches otherwise. Example: with indices
		/// {2,5,9} and the window starting at 0, MoveToSequence(4) after a reset sees 2 &lt; 4,
		/// then searches onward and stops at 5, returning true with DataIndex 5.
		/// </summary>
		public override bool MoveToSequence(int dataIndex)
		{
			if (dataIndex == _dataIndex)
			{
				return true;
			}
			dataIndex += _startOfData;
			_arrIndex++;
			if (_arrIndex < _endOfArr)
			{
				// The next entry is already past the target. If the entry before it is past the
				// target too, the target lies earlier and the search goes back through the slice.
				if (_indices[_arrIndex] > dataIndex)
				{
					if (_arrIndex > 0 && _indices[_arrIndex - 1] > dataIndex)
					{
						_arrIndex = Array.BinarySearch(_indices, _startOfArr, _arrIndex - _startOfArr - 1, dataIndex);
						if (_arrIndex < 0)
						{
							_arrIndex = -_arrIndex - 1;
						}
					}
					_dataIndex = _indices[_arrIndex] - _startOfData;
					return true;
				}
				if (_indices[_arrIndex] == dataIndex)
				{
					_dataIndex = dataIndex - _startOfData;
					return true;
				}
				_arrIndex++;
				if (_arrIndex < _endOfArr)
				{
					_arrIndex = Array.BinarySearch(_indices, _arrIndex, _endOfArr - _arrIndex, dataIndex);
				}
				else
				{
					_dataIndex = -1;
					return false;
				}
			}
			else
			{
				_arrIndex = Array.BinarySearch(_indices, _startOfArr, _sizeOfArr, dataIndex);
			}
			if (_arrIndex < 0)
			{
				_arrIndex = -_arrIndex - 1;
				if (_arrIndex >= _endOfArr)
				{
					_dataIndex = -1;
					return false;
				}
			}
			_dataIndex = _indices[_arrIndex] - _startOfData;
			return true;
		}

		/// <summary>
		/// Steps to the next stored entry only, skipping default positions. Past the end of the
		/// slice the data index becomes -1.
		/// </summary>
		public override bool MoveNext()
		{
			_arrIndex++;
			if (_arrIndex < _endOfArr)
			{
				_dataIndex = _indices[_arrIndex] - _startOfData;
				return true;
			}
			_dataIndex = -1;
			return false;
		}

		public override IFormulaCalcNode Current
		{
			get
			{
				return _value;
			}
		}

		public override int RowIndex
		{
			get
			{
				return ((_options & 0x200) != 0) ? _dataIndex : 0;
			}
		}

		public override int ColumnIndex
		{
			get
			{
				return ((_options & 0x200) != 0) ? 0 : _dataIndex;
			}
		}

		public override int DataIndex
		{
			get
			{
				return _dataIndex;
			}
		}

		/// <summary>
		/// For a vertical range a row is one cell, returned as a single wrapper holding whichever
		/// value is stored there. A horizontal range already is one row.
		/// </summary>
		public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
		{
			if ((_options & 0x200) != 0)
			{
				return new RangeDataWrapperSingle((Array.BinarySearch(_indices, _startOfArr, _sizeOfArr, row + _startOfData) <= -1) ? _defaultValue : _value, base.RefMode, BaseType, ContainsVariableItem);
			}
			return this;
		}

		public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
		{
			if ((_options & 0x200) != 0)
			{
				return new RangeDataWrapperSingle((Array.BinarySearch(_indices, _startOfArr, _sizeOfArr, row + _startOfData) <= -1) ? _defaultValue : _value, refMode, baseType, ContainsVariableItem);
			}
			// A full-width request reuses this instance, or a copy retagged by Update. A partial
			// request becomes a narrower window over the same index array.
			if (colOffset == 0 && colCount == _dataSize)
			{
				if (IsOf(refMode, baseType))
				{
					return this;
				}
				RangeDataWrapperSparse rangeDataWrapperSparse = new RangeDataWrapperSparse(this, _options);
				rangeDataWrapperSparse.Update(refMode, baseType);
				return rangeDataWrapperSparse;
			}
			return new RangeDataWrapperSparse(this, _options, _startOfData + colOffset, colCount);
		}

		public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
		{
			if ((_options & 0x200) != 0)
			{
				return this;
			}
			return new RangeDataWrapperSingle((Array.BinarySearch(_indices, _startOfArr, _sizeOfArr, column + _startOfData) <= -1) ? _defaultValue : _value, base.RefMode, BaseType, ContainsVariableItem);
		}

		public override IRangeDataWrapperFormulaNode GetSingleColumn(int col, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
		{
			if ((_options & 0x200) != 0)
			{
				if (rowOffset == 0 && rowCount == _dataSize)
				{
					return this;
				}
				return new RangeDataWrapperSparse(this, _options, _startOfData + rowOffset, rowCount);
			}
			return new RangeDataWrapperSingle((Array.BinarySearch(_indices, _startOfArr, _sizeOfArr, col + _startOfData) <= -1) ? _defaultValue : _value, refMode, baseType, ContainsVariableItem);
		}

		/// <summary>
		/// A one-position window that holds a stored entry is entirely the shared value, so that
		/// value becomes its default. Otherwise the default value applies.
		/// </summary>
		public override IFormulaCalcNode DefaultValue
		{
			get
			{
				return (_dataSize == 1 && _sizeOfArr > 0) ? _value : _defaultValue;
			}
		}

		public override IFormulaCalcNode DefaultValueWithoutRecursion
		{
			get
			{
				return (_dataSize == 1 && _sizeOfArr > 0) ? _value : _defaultValue;
			}
		}

		public override bool ShiftableRowForRangeFormula
		{
			get
			{
				return ((_options & 0x400) != 0) && (_options & 0x200) != 0;
			}
		}

		public override bool ShiftableColumnForRangeFormula
		{
			get
			{
				return ((_options & 0x400) != 0) && (_options & 0x200) == 0;
			}
		}

		/// <summary>
		/// Moves the window opposite to the base cell's move along the range's axis, then
		/// recomputes the slice the same way InitArrData does. Example: for a vertical range with
		/// base cell 10 and start 3, a new base row of 12 gives start 1 and base cell 12. This
		/// changes the instance itself.
		/// </summary>
		public override void Shift(FormulaCalcRelInfo relInfo)
		{
			if ((_options & 0x400) == 0)
			{
				return;
			}
			if ((_options & 0x200) != 0)
			{
				if (relInfo.BaseRow == _baseCellIndex)
				{
					return;
				}
				_startOfData += _baseCellIndex - relInfo.BaseRow;
				_baseCellIndex = relInfo.BaseRow;
			}
			else
			{
				if (relInfo.BaseColumn == _baseCellIndex)
				{
					return;
				}
				_startOfData += _baseCellIndex - relInfo.BaseColumn;
				_baseCellIndex = relInfo.BaseColumn;
			}
			_startOfArr = Array.BinarySearch(_indices, 0, _indices.Length, _startOfData);
			if (_startOfArr < 0)
			{
				_startOfArr = -_startOfArr - 1;
			}
			_endOfArr = Array.BinarySearch(_indices, _startOfArr, _indices.Length - _startOfArr, _startOfData + _dataSize);
			if (_endOfArr < 0)
			{
				_endOfArr = -_endOfArr - 1;
			}
			_sizeOfArr = _endOfArr - _startOfArr;
		}

		public override bool EnumerableEdgeInited
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Edges are the first and last stored entries relative to the window on the range's axis,
		/// and 0 on the other axis. All edges are -1 when no entry falls in the window.
		/// </summary>
		public override int MinEnumerableRowIndex
		{
			get
			{
				if (_sizeOfArr > 0)
				{
					if ((_options & 0x200) != 0)
					{
						return _indices[_startOfArr] - _startOfData;
					}
					return 0;
				}
				return -1;
			}
		}

		public override int MaxEnumerableRowIndex
		{
			get
			{
				if (_sizeOfArr > 0)
				{
					if ((_options & 0x200) != 0)
					{
						return _indices[_endOfArr - 1] - _startOfData;
					}
					return 0;
				}
				return -1;
			}
		}

		public override int MinEnumerableColumnIndex
		{
			get
			{
				if (_sizeOfArr > 0)
				{
					if ((_options & 0x200) != 0)
					{
						return 0;
					}
					return _indices[_startOfArr] - _startOfData;
				}
				return -1;
			}
		}

		public override int MaxEnumerableColumnIndex
		{
			get
			{
				if (_sizeOfArr > 0)
				{
					if ((_options & 0x200) != 0)
					{
						return 0;
					}
					return _indices[_endOfArr - 1] - _startOfData;
				}
				return -1;
			}
		}

		public override int MinEnumerableDataIndex
		{
			get
			{
				if (_sizeOfArr > 0)
				{
					return _indices[_startOfArr] - _startOfData;
				}
				return -1;
			}
		}

		public override int MaxEnumerableDataIndex
		{
			get
			{
				if (_sizeOfArr > 0)
				{
					return _indices[_endOfArr - 1] - _startOfData;
				}
				return -1;
			}
		}
	}
}
