/*
 * Stretches a one-row or one-column wrapper to _totalCount positions along its single axis.
 * Positions past the wrapper's own DataCount read as the NA error node. The base class fixes the
 * orientation once, in the MASK_VERTICAL bit of _options, and maps row or column arguments to a
 * single sequence index. RangeDataWrapperNA1DDefaultNA steps through the wrapped positions one by
 * one and stops at their end. RangeDataWrapperNA1DDefaultWrapper follows the inner iterator's
 * positions and then walks the padded tail up to _totalCount. Both merge the inner iterator
 * through _wrapperIndex and the MASK_NEXT bit.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
	internal abstract class RangeDataWrapperNA1DBase : RangeDataWrapperNABase
	{
		protected new const int MASK_VERTICAL = 128;
		protected new const int MASK_NEXT = 256;
		protected new const int MASK_LASTDEFINED3 = 256;

		/// <summary>
		/// Item count of the wrapped range; positions at or above it are padding.
		/// </summary>
		protected readonly int _wrapperCount;
		protected readonly int _totalCount;

		/// <summary>
		/// Data index the inner iterator currently sits on. It is compared with _iterIndex to
		/// decide whether Current comes from the inner wrapper.
		/// </summary>
		protected int _wrapperIndex;
		protected int _iterIndex;

		public RangeDataWrapperNA1DBase(RefMode refMode, FormulaNodeType baseType,
			IRangeDataWrapperFormulaNode wrapper, int totalCount) :
			base(refMode, baseType, wrapper)
		{
			_totalCount = totalCount;

			// A single-column source makes the result vertical; anything else is treated as
			// horizontal.
			if (_wrapper.SingleColumn)
				_options |= MASK_VERTICAL;

			_wrapperCount = wrapper.DataCount;
		}

		protected RangeDataWrapperNA1DBase(RangeDataWrapperNA1DBase source,
			int options, IRangeDataWrapperFormulaNode wrapper, int totalCount) :
			base(source, options, wrapper)
		{
			_totalCount = totalCount;

			_wrapperCount = wrapper.DataCount;
		}

		public override IFormulaCalcNode GetValue(int row, int col)
		{
			// Only the coordinate along the orientation is checked: in a vertical range with 3
			// wrapped items, row 4 reads as NA.
			if ((_options & MASK_VERTICAL)!=0)
			{
				if (row < _wrapperCount)
				{
					return _wrapper.GetValue(row, 0);
				}
			}
			else if (col < _wrapperCount)
			{
				return _wrapper.GetValue(0, col);
			}
			return FormulaNodeError.NAInstance;
		}

		public override IFormulaCalcNode GetValueBySequence(int dataIndex)
		{
			if (dataIndex < _wrapperCount)
			{
				return _wrapper.GetValueBySequence(dataIndex);
			}

			return FormulaNodeError.NAInstance;
		}

		public override bool MoveTo(int row, int col)
		{
			return MoveToSequence((_options & MASK_VERTICAL) != 0 ? row : col);
		}

		public override void ResetIterator()
		{
			_wrapper.ResetIterator();
			_iterIndex = -1;
			// Both indexes start at -1 and MASK_NEXT is set, so the first MoveNext advances the
			// inner iterator.
			_options |= MASK_NEXT;
			_wrapperIndex = -1;
		}

		public override int RowCount
		{
			get
			{
				return (_options & MASK_VERTICAL) != 0 ? _totalCount : 1;
			}
		}

		public override int ColumnCount
		{
			get
			{
				return (_options & MASK_VERTICAL)!=0 ? 1 : _totalCount;
			}
		}

		public override int DataCount
		{
			get { return _totalCount; }
		}

		public override int RowIndex
		{
			get
			{
				return (_options & MASK_VERTICAL) != 0 ? _iterIndex : 0;
			}
		}

		public override int ColumnIndex
		{
			get
			{
				return (_options & MASK_VERTICAL) != 0 ? 0 : _iterIndex;
			}
		}

		public override int DataIndex
		{
			get{return _iterIndex;}
		}

		public override bool Single
		{
			get { return false; }
		}

		public override bool SingleRow
		{
			get
			{
				return (_options & MASK_VERTICAL) == 0;
			}
		}

		public override bool SingleColumn
		{
			get
			{
				return (_options & MASK_VERTICAL) != 0;
			}
		}

		public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
		{
			if ((_options & MASK_VERTICAL)!=0)
			{
				return new RangeDataWrapperSingle(GetValue(row, 0),
					RefMode, BaseType, ContainsVariableItem);
			}
			// A horizontal range is already one row, so it is returned whatever row is asked for.
			return this;
		}

		public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
		{
			if ((_options & MASK_VERTICAL)!=0)
			{
				return this;
			}

			return new RangeDataWrapperSingle(GetValue(0, column),
				RefMode, BaseType, ContainsVariableItem);
		}
	}


	/// <summary>
	/// The default value is NA, and iteration covers only the wrapped positions, so the padded tail
	/// is never enumerated.
	/// </summary>
	internal class RangeDataWrapperNA1DDefaultNA : RangeDataWrapperNA1DBase
	{
		protected new const int MASK_LASTDEFINED4 = MASK_LASTDEFINED3;	// 256/

		public RangeDataWrapperNA1DDefaultNA(RefMode refMode, FormulaNodeType baseType,
			IRangeDataWrapperFormulaNode wrapper, int totalCount) :
			base(refMode, baseType, wrapper, totalCount)
		{}

		RangeDataWrapperNA1DDefaultNA(RangeDataWrapperNA1DDefaultNA source,
			int options, IRangeDataWrapperFormulaNode wrapper, int totalCount) :
			base(source, options, wrapper, totalCount)
		{}

		public override IRangeDataWrapperFormulaNode GetCopy()
		{
			return new RangeDataWrapperNA1DDefaultNA(this, _options,
				_wrapper.GetCopy(), _totalCount);
		}

		public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
		{
			return new RangeDataWrapperNA1DDefaultNA(this, _options,
				_wrapper.GetCopy(relInfo), _totalCount);
		}

		public override bool MoveToSequence(int dataIndex)
		{
			// Records the target even when the inner iterator lands later. Returns true for any
			// index inside the wrapped part, whether or not the inner iterator found an item.
			_iterIndex = dataIndex;
			if (dataIndex < _wrapperCount)
			{
				if (_wrapper.MoveToSequence(dataIndex))
				{
					_options |= MASK_NEXT;
					_wrapperIndex = _wrapper.DataIndex;
				}
				else
				{
					_options &= ~MASK_NEXT;
				}
				return true;
			}
			return false;
		}

		public override bool MoveNext()
		{
			// Steps one position at a time and advances the inner iterator only once _iterIndex
			// passes its last reported index. With inner items at 1 and 4, position 0 advances the
			// inner iterator to 1, and positions 2 and 3 move it on to 4. Positions 0, 2 and 3
			// then read the inner default.
			_iterIndex++;
			if (_iterIndex < _wrapperCount)
			{
				if ((_options & MASK_NEXT)!=0)
				{
					if (_iterIndex > _wrapperIndex)
					{
						if (_wrapper.MoveNext())
						{
							_wrapperIndex = _wrapper.DataIndex;
						}
						else
						{
							_options &= ~MASK_NEXT;
						}
					}
				}
				return true;
			}
			return false;
		}

		public override IFormulaCalcNode Current
		{
			get
			{
				// Positions the inner iterator skipped fall back to the inner wrapper's default
				// value, not to NA.
				if ((_options & MASK_NEXT)!=0 && _iterIndex == _wrapperIndex)
				{
					return _wrapper.Current;
				}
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
				// Edges cover only the wrapped positions, matching where MoveNext stops.
				return (_options & MASK_VERTICAL) != 0 ? _wrapperCount-1 : 0;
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
				return (_options & MASK_VERTICAL) !=0 ? 0 : _wrapperCount-1;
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
				return _wrapperCount-1;
			}
		}
	}


	/// <summary>
	/// Follows the inner iterator's own positions, then steps one by one through the padded tail,
	/// where Current reads NA.
	/// </summary>
	internal class RangeDataWrapperNA1DDefaultWrapper : RangeDataWrapperNA1DBase
	{
		protected new const int MASK_LASTDEFINED4 = MASK_LASTDEFINED3;	// 256/

		public RangeDataWrapperNA1DDefaultWrapper(RefMode refMode, FormulaNodeType baseType,
			IRangeDataWrapperFormulaNode wrapper, int totalCount) :
			base(refMode, baseType, wrapper, totalCount)
		{}

		RangeDataWrapperNA1DDefaultWrapper(RangeDataWrapperNA1DDefaultWrapper source,
			int options, IRangeDataWrapperFormulaNode wrapper, int totalCount) :
			base(source, options, wrapper, totalCount)
		{}

		public override IRangeDataWrapperFormulaNode GetCopy()
		{
			return new RangeDataWrapperNA1DDefaultWrapper(this, _options,
				_wrapper.GetCopy(), _totalCount);
		}

		public override IRangeDataWrapperFormulaNode GetCopy(
			FormulaCalcRelInfo relInfo)
		{
			return new RangeDataWrapperNA1DDefaultWrapper(this, _options,
				_wrapper.GetCopy(relInfo), _totalCount);
		}

		public override bool MoveToSequence(int dataIndex)
		{
			// Always returns true. Inside the wrapped part it lands on the inner iterator's
			// reported index, or on _wrapperCount when the inner iterator has no more items. Past
			// the wrapped part, the index is set directly.
			if (dataIndex < _wrapperCount)
			{
				if (_wrapper.MoveToSequence(dataIndex))
				{
					_options |= MASK_NEXT;
					_wrapperIndex = _wrapper.DataIndex;
					_iterIndex = _wrapperIndex;;
				}
				else
				{
					_options &= ~MASK_NEXT;
					_iterIndex = _wrapperCount;
				}
			}
			else
			{
				_options &= ~MASK_NEXT;
				_iterIndex = dataIndex;
			}
			return true;
		}

		public override bool MoveNext()
		{
			// While the inner iterator has items, _iterIndex jumps straight to each reported index
			// and skips the gaps. Once the inner iterator runs out, _iterIndex moves to
			// _wrapperCount and the padded tail is stepped up to _totalCount.
			if ((_options & MASK_NEXT)!=0)
			{
				if (_wrapper.MoveNext())
				{
					_wrapperIndex = _wrapper.DataIndex;
					_iterIndex = _wrapperIndex;
				}
				else
				{
					_options &= ~MASK_NEXT;
					_iterIndex = _wrapperCount;
				}
				return true;
			}
			else
			{
				_iterIndex ++;
				return _iterIndex < _totalCount;
			}
		}

		public override IFormulaCalcNode Current
		{
			get
			{
				if ((_options & MASK_NEXT)!=0 && _iterIndex == _wrapperIndex)
				{
					return _wrapper.Current;
				}
				// Wrapped positions with no inner item use the inner default; padded positions
				// read NA.
				if (_iterIndex < _wrapperCount)
				{
					return _wrapper.DefaultValue;
				}
				return FormulaNodeError.NAInstance;
			}
		}

		public override IFormulaCalcNode DefaultValue
		{
			get
			{
				return _wrapper.DefaultValue;
			}
		}
		public override IFormulaCalcNode DefaultValueWithoutRecursion
		{
			get
			{
				return _wrapper.DefaultValueWithoutRecursion;
			}
		}

		public override bool EnumerableEdgeInited
		{
			get { return _wrapper.EnumerableEdgeInited; }
		}

		public override int MinEnumerableRowIndex
		{
			get
			{
				return (_options & MASK_VERTICAL)!=0 ?  _wrapper.MinEnumerableRowIndex : 0;
			}
		}
		public override int MaxEnumerableRowIndex
		{
			get
			{
				// The row edge runs to the end of the padded range because the NA tail is
				// enumerated too.
				return (_options & MASK_VERTICAL)!=0 ?  _totalCount-1 : 0;
			}
		}

		public override int MinEnumerableColumnIndex
		{
			get
			{
				return (_options & MASK_VERTICAL)!=0 ?  0 : _wrapper.MinEnumerableColumnIndex;
			}
		}
		public override int MaxEnumerableColumnIndex
		{
			get
			{
				return (_options & MASK_VERTICAL)!=0 ?  0 : _totalCount-1;
			}
		}

		public override int MinEnumerableDataIndex
		{
			get
			{
				return _wrapper.MinEnumerableDataIndex;
			}
		}
		public override int MaxEnumerableDataIndex
		{
			get
			{
				return _totalCount-1;
			}
		}
	}
}
