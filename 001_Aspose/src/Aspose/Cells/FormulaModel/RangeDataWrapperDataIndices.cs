/*
 * Represents a range that mostly holds one default value, where only the positions listed in a
 * sorted index array hold a single other value. The abstract base keeps the default, the value,
 * the index array, a window [_startPos, _endPos) into that array and an iterator position. The 1D
 * subclass reads the range as one row or one column and maps local positions to array entries
 * through _dataIndexOffset. It recomputes the window with InitEdges whenever the offset or length
 * changes. Lookups and MoveTo binary-search inside the window, and MoveNext walks it one entry at
 * a time.
 */
using System;
using Aspose.Cells.FormulaCalculation;
using Aspose.Cells.Calcml.Data;
using Aspose.Cells.Utility;
using Aspose.Cells.Calcml;
namespace Aspose.Cells.FormulaModel
{
	internal abstract class RangeDataWrapperDataIndices : RangeDataWrapperAbstract
	{
		/// <summary>
		/// Flag bits kept in the inherited _options; 256 records that the range contains a variable
		/// item.
		/// </summary>
		protected const int MASK_IDLE = 128;
		protected const int MASK_HASVAR = 256;
		protected const int MASK_LASTDEFINED2 = 256;

		/// <summary>
		/// Positions in the two-element array built by GetInitData: the start and the exclusive end
		/// of the window.
		/// </summary>
		internal const int INIT_DATA_ARRAYSTARTPOS = 0;
		internal const int INIT_DATA_ARRAYENDPOS = 1;

		protected readonly IFormulaCalcNode _defaultValue;
		protected readonly IFormulaCalcNode _value;
		protected readonly FormulaNodeType _baseType;
		/// <summary>
		/// Sorted absolute indices of the cells that hold _value; copies and sub-wrappers share
		/// this array.
		/// </summary>
		protected readonly int[] _dataIndices;

		/// <summary>
		/// Window into _dataIndices for this range, plus the iterator position, which stays before
		/// the window until MoveNext or MoveTo is called.
		/// </summary>
		protected int _startPos;
		protected int _endPos;
		protected int _pos = -1;

		protected RangeDataWrapperDataIndices(RefMode refMode, FormulaNodeType baseType, IFormulaCalcNode defaultValue, IFormulaCalcNode value, int[] dataIndices, bool hasVar) : base(refMode, baseType)
		{
			this._defaultValue = defaultValue;
			this._value = value;
			this._baseType = baseType;
			this._dataIndices = dataIndices;
			if (hasVar)
			{
				this._options |= 256;
			}
		}

		protected RangeDataWrapperDataIndices(RangeDataWrapperDataIndices source) : base(source._options)
		{
			this._defaultValue = source._defaultValue;
			this._value = source._value;
			this._baseType = source._baseType;
			this._dataIndices = source._dataIndices;
			this._startPos = source._startPos;
			this._endPos = source._endPos;
			this._pos = source._pos;
		}

		public override bool IsIdle
		{
			get
			{
				return (this._options & 128) != 0;
			}
			set
			{
				this.SetFlag(128, value);
			}
		}

		public override bool ContainsVariableItem
		{
			get
			{
				return (this._options & 256) != 0;
			}
		}

		public override IFormulaCalcNode DefaultValue
		{
			get
			{
				return this._defaultValue;
			}
		}

		public override IFormulaCalcNode DefaultValueWithoutRecursion
		{
			get
			{
				return this._defaultValue;
			}
		}

		/// <summary>
		/// Every listed cell holds the same _value, so Current needs no lookup; DataIndex tells
		/// which cell it is.
		/// </summary>
		public override IFormulaCalcNode Current
		{
			get
			{
				return this._value;
			}
		}
	}
	internal class RangeDataWrapperDataIndices1D : RangeDataWrapperDataIndices
	{
		/// <summary>
		/// Set when the range is one column whose rows vary; clear when it is one row.
		/// </summary>
		protected const int MASK_VERTICAL = 512;
		protected const int MASK_LASTDEFINED3 = 512;

		/// <summary>
		/// _totalCount is the length of the row or column, and an array entry e maps to local index
		/// e - _dataIndexOffset. _baseCellIndex is the row (vertical) or column the offset was last
		/// aligned to, or -1 when the range cannot shift.
		/// </summary>
		protected readonly int _totalCount;
		protected int _dataIndexOffset;
		protected int _baseCellIndex;

		internal RangeDataWrapperDataIndices1D(RefMode refMode, FormulaNodeType baseType, IFormulaCalcNode defaultValue, IFormulaCalcNode value, int[] dataIndices, bool vertical, int dataIndexOffset, int totalCount, int baseCellIndex, bool hasVar) : this(refMode, baseType, defaultValue, value, dataIndices, vertical, dataIndexOffset, totalCount, baseCellIndex, hasVar, RangeDataWrapperDataIndices1D.GetInitData(dataIndices, dataIndexOffset, totalCount))
		{
		}

		protected RangeDataWrapperDataIndices1D(RefMode refMode, FormulaNodeType baseType, IFormulaCalcNode defaultValue, IFormulaCalcNode value, int[] dataIndices, bool vertical, int dataIndexOffset, int totalCount, int baseCellIndex, bool hasVar, int[] initData) : base(refMode, baseType, defaultValue, value, dataIndices, hasVar)
		{
			this._totalCount = totalCount;
			this._dataIndexOffset = dataIndexOffset;
			this._baseCellIndex = baseCellIndex;
			if (vertical)
			{
				this._options |= 512;
			}
			this.InitByData1(initData);
		}

		protected RangeDataWrapperDataIndices1D(RangeDataWrapperDataIndices1D source) : base(source)
		{
			this._totalCount = source._totalCount;
			this._dataIndexOffset = source._dataIndexOffset;
			this._baseCellIndex = source._baseCellIndex;
			this._startPos = source._startPos;
			this._endPos = source._endPos;
		}

		/// <summary>
		/// The sub-range keeps the source's flags, orientation included, but takes a new offset,
		/// length and window.
		/// </summary>
		protected RangeDataWrapperDataIndices1D(RangeDataWrapperDataIndices1D source, int dataOffset, int dataCount, int[] initData) : base(source)
		{
			this._totalCount = dataCount;
			this._dataIndexOffset = dataOffset;
			this._baseCellIndex = source._baseCellIndex;
			this.InitByData1(initData);
		}

		protected virtual void ResetByOffset()
		{
			this.InitByData1(RangeDataWrapperDataIndices1D.GetInitData(this._dataIndices, this._dataIndexOffset, this._totalCount));
		}

		protected void InitByData1(int[] initData)
		{
			this._startPos = initData[0];
			this._endPos = initData[1];
		}

		protected virtual RangeDataWrapperDataIndices1D SubWrapper(int dataOffset, int dataCount)
		{
			// The offset passed in is relative to this range, so it is added to the current
			// offset.
			return new RangeDataWrapperDataIndices1D(this, this._dataIndexOffset + dataOffset, dataCount, RangeDataWrapperDataIndices1D.GetInitData(this._dataIndices, this._dataIndexOffset + dataOffset, dataCount));
		}

		public override IRangeDataWrapperFormulaNode GetCopy()
		{
			return new RangeDataWrapperDataIndices1D(this);
		}

		public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
		{
			return new RangeDataWrapperDataIndices1D(this);
		}

		public override int RowCount
		{
			get
			{
				return ((this._options & 512) != 0) ? this._totalCount : 1;
			}
		}

		public override int ColumnCount
		{
			get
			{
				return ((this._options & 512) != 0) ? 1 : this._totalCount;
			}
		}

		public override int DataCount
		{
			get
			{
				return this._totalCount;
			}
		}

		public override bool Single
		{
			get
			{
				return this._totalCount == 1;
			}
		}

		public override bool SingleRow
		{
			get
			{
				return (this._options & 512) == 0;
			}
		}

		public override bool SingleColumn
		{
			get
			{
				return (this._options & 512) != 0;
			}
		}

		public override IFormulaCalcNode Current
		{
			get
			{
				return this._value;
			}
		}

		public override int RowIndex
		{
			get
			{
				return ((this._options & 512) != 0) ? this.DataIndex : 0;
			}
		}

		public override int ColumnIndex
		{
			get
			{
				return ((this._options & 512) != 0) ? 0 : this.DataIndex;
			}
		}

		public override IFormulaCalcNode GetValue(int row, int col)
		{
			return this.GetValueBySequence(((this._options & 512) != 0) ? row : col);
		}

		public override bool MoveTo(int row, int col)
		{
			return this.MoveToSequence((((this._options & 512) != 0) ? row : col));
		}

		public override IFormulaCalcNode GetValueBySequence(int dataIndex)
		{
			// An empty window means every cell is default; otherwise the local index is made
			// absolute and searched only inside the window.
			if (this._endPos == this._startPos)
			{
				return this._defaultValue;
			}
			return (Array.BinarySearch<int>(this._dataIndices, this._startPos, this._endPos - this._startPos, dataIndex + this._dataIndexOffset) > -1) ? this._value : this._defaultValue;
		}

		public override bool MoveToSequence(int dataIndex)
		{
			if (this._endPos == this._startPos)
			{
				return false;
			}
			// Lands on the first entry at or after the target. A true result may therefore leave
			// the iterator on a later item, and callers compare RowIndex or ColumnIndex to tell.
			this._pos = Array.BinarySearch<int>(this._dataIndices, this._startPos, this._endPos - this._startPos, dataIndex + this._dataIndexOffset);
			if (this._pos < 0)
			{
				this._pos = -this._pos - 1;
			}
			return this._pos < this._endPos;
		}

		public override void ResetIterator()
		{
			// Placed just before the window, so the first MoveNext reaches _startPos.
			this._pos = this._startPos - 1;
		}

		public override bool MoveNext()
		{
			this._pos++;
			return this._pos < this._endPos;
		}

		public override int DataIndex
		{
			get
			{
				// Valid only while _pos lies inside the window.
				return this._dataIndices[this._pos] - this._dataIndexOffset;
			}
		}

		public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
		{
			// In a column, the row picks one cell, which is wrapped as a single value; a row
			// wrapper already is the whole row, so it returns itself.
			if ((this._options & 512) != 0)
			{
				IFormulaCalcNode valueBySequence = this.GetValueBySequence(row);
                return new RangeDataWrapperSingle(valueBySequence, this.RefMode, this.BaseType, this.ContainsVariableItem);
            }
			return this;
		}

		public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
		{
			if ((this._options & 512) != 0)
			{
				IFormulaCalcNode valueBySequence = this.GetValueBySequence(row);
                return new RangeDataWrapperSingle(valueBySequence, refMode, baseType, this.ContainsVariableItem);
			}
			// The whole row with the requested mode is this instance itself; a partial row becomes
			// a sub-wrapper.
			if (colOffset == 0 && colCount == this._totalCount)
			{
				if (this.IsOf(refMode, baseType))
				{
					return this;
				}
				RangeDataWrapperDataIndices1D copy = new RangeDataWrapperDataIndices1D(this);
				copy.Update(refMode, baseType);
				return copy;
			}
			else
			{
				return this.SubWrapper(colOffset, colCount);
			}
		}

		public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
		{
			if ((this._options & 512) != 0)
			{
				return this;
			}
			IFormulaCalcNode valueBySequence = this.GetValueBySequence(column);
			return new RangeDataWrapperSingle(valueBySequence, this.RefMode, this.BaseType, this.ContainsVariableItem);
		}

		public override IRangeDataWrapperFormulaNode GetSingleColumn(int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
		{
			if ((this._options & 512) != 0)
			{
				if (rowOffset == 0 && rowCount == this._totalCount)
				{
					if (this.IsOf(refMode, baseType))
					{
						return this;
					}
					RangeDataWrapperDataIndices1D copy = new RangeDataWrapperDataIndices1D(this);
					copy.Update(refMode, baseType);
					return copy;
				}
				else
				{
					return this.SubWrapper(rowOffset, rowCount);
				}
			}
			else
			{
				IFormulaCalcNode valueBySequence = this.GetValueBySequence(column);
				return new RangeDataWrapperSingle(valueBySequence, refMode, baseType, this.ContainsVariableItem);
			}
		}

		public override bool ShiftableRowForRangeFormula
		{
			get
			{
				// Only the varying direction can shift, and only when a base index is set.
				return (this._options & 512) != 0 && this._baseCellIndex > -1;
			}
		}

		public override bool ShiftableColumnForRangeFormula
		{
			get
			{
				return (this._options & 512) == 0 && this._baseCellIndex > -1;
			}
		}

		/// <summary>
		/// Realigns the offset to a new base row or column, then recomputes the window. Example: a
		/// vertical range with base 10 and relInfo.BaseRow 13 adds 3 to _dataIndexOffset, so each
		/// local index now reads the entry three higher than before.
		/// </summary>
		public override void Shift(FormulaCalcRelInfo relInfo)
		{
			if (this._baseCellIndex < 0)
			{
				return;
			}
			if ((this._options & 512) != 0)
			{
				if (relInfo.BaseRow == this._baseCellIndex)
				{
					return;
				}
				this._dataIndexOffset += relInfo.BaseRow - this._baseCellIndex;
				this._baseCellIndex = relInfo.BaseRow;
			}
			else
			{
				if (relInfo.BaseColumn == this._baseCellIndex)
				{
					return;
				}
				this._dataIndexOffset += relInfo.BaseColumn - this._baseCellIndex;
				this._baseCellIndex = relInfo.BaseColumn;
			}
			this.ResetByOffset();
		}

		public override bool EnumerableEdgeInited
		{
			get
			{
				return true;
			}
		}

		public override int MinEnumerableRowIndex
		{
			get
			{
				// Edges come straight from the first and last entries of the window: a column
				// reports them as rows with column 0, a row reports them as columns with row 0,
				// and an empty window gives -1.
				if (this._startPos == this._endPos)
				{
					return -1;
				}
				if ((this._options & 512) != 0)
				{
					return this.MinEnumerableDataIndex;
				}
				return 0;
			}
		}

		public override int MaxEnumerableRowIndex
		{
			get
			{
				if (this._startPos == this._endPos)
				{
					return -1;
				}
				if ((this._options & 512) != 0)
				{
					return this.MaxEnumerableDataIndex;
				}
				return 0;
			}
		}

		public override int MinEnumerableColumnIndex
		{
			get
			{
				if (this._startPos == this._endPos)
				{
					return -1;
				}
				if ((this._options & 512) != 0)
				{
					return 0;
				}
				return this.MinEnumerableDataIndex;
			}
		}

		public override int MaxEnumerableColumnIndex
		{
			get
			{
				if (this._startPos == this._endPos)
				{
					return -1;
				}
				if ((this._options & 512) != 0)
				{
					return 0;
				}
				return this.MaxEnumerableDataIndex;
			}
		}

		public override int MinEnumerableDataIndex
		{
			get
			{
				if (this._startPos == this._endPos)
				{
					return -1;
				}
				return this._dataIndices[this._startPos] - this._dataIndexOffset;
			}
		}

		public override int MaxEnumerableDataIndex
		{
			get
			{
				if (this._startPos == this._endPos)
				{
					return -1;
				}
				return this._dataIndices[this._endPos - 1] - this._dataIndexOffset;
			}
		}

		internal static int[] GetInitData(int[] dataIndices, int dataIndexOffset, int totalCount)
		{
			int[] array = new int[2];
			RangeDataWrapperDataIndices1D.InitEdges(dataIndices, dataIndexOffset, totalCount, array);
			return array;
		}

		/// <summary>
		/// Finds the window of entries whose values lie in [dataIndexOffset, dataIndexOffset +
		/// totalCount). Example: with entries [2, 5, 7, 12], offset 4 and count 5, the end value is
		/// 9. The search for 4 misses with insertion point 1, 5 is below 9, and the search for 9
		/// gives 3, so the window [1, 3) holds 5 and 7, which are local indices 1 and 3.
		/// </summary>
		protected static void InitEdges(int[] dataIndices, int dataIndexOffset, int totalCount, int[] initData)
		{
			int num = dataIndexOffset + totalCount;
			int num2;
			// A negative offset starts at entry 0, unless the range ends at or below 0, in which
			// case the window is empty.
			if (dataIndexOffset < 0)
			{
				if (num < 1)
				{
					initData[0] = 0;
					initData[1] = 0;
					return;
				}
				num2 = 0;
			}
			else
			{
				if (dataIndexOffset == 0)
				{
					num2 = 0;
				}
				else
				{
					// A miss gives the first entry above the offset; if that lies past the array
					// end, the window is empty there.
					num2 = Array.BinarySearch<int>(dataIndices, dataIndexOffset);
					if (num2 < 0)
					{
						num2 = -num2 - 1;
						if (num2 >= dataIndices.Length)
						{
							initData[0] = num2;
							initData[1] = num2;
							return;
						}
					}
				}
			}
			// The window is empty when no entry is left or the first candidate is already at or
			// past the end value.
			if (num2 >= dataIndices.Length || dataIndices[num2] >= num)
			{
				initData[0] = num2;
				initData[1] = num2;
				return;
			}
			// The search length is capped at num - dataIndices[num2] entries, which reaches num
			// when the indices are strictly increasing; an exact hit on num gives that entry's
			// position, which then serves as the exclusive end.
			int num3 = Array.BinarySearch<int>(dataIndices, num2, Math.Min(num - dataIndices[num2], dataIndices.Length - num2), num);
			if (num3 < 0)
			{
				num3 = -num3 - 1;
			}
			initData[0] = num2;
			initData[1] = num3;
		}
	}
}
