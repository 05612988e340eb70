/*
 * Base for range wrappers that decorate another range. Shape, iteration, edge, default and flag
 * queries, and GetValue, are forwarded to the inner range. Operations that yield a new range (row
 * or column slicing, reverse, transpose, copy and caching) run on the inner range and wrap the
 * result again through the subclass's GetInstance. IsIdle, RawValueMode and Shift write through,
 * so that state belongs to the inner range and is seen by anything else that holds it.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
	internal abstract class RangeDataWrapperWrapper : RangeDataWrapperAbstract
	{
		protected const int MASK_LASTDEFINED2 = 64;

		/// <summary>
		/// The decorated range, held rather than copied.
		/// </summary>
		protected readonly IRangeDataWrapperFormulaNode _wrapper;

		/// <summary>
		/// Builds a wrapper of the subclass's own kind around source. sameData is true when source
		/// holds the same data as _wrapper (a copy or a cached form) and false when it is a slice,
		/// a reversal or a transposition.
		/// </summary>
		protected abstract IRangeDataWrapperFormulaNode GetInstance(IRangeDataWrapperFormulaNode source, bool sameData);

		/// <summary>
		/// Takes the reference mode and base type from the inner range. The second constructor
		/// overrides them, and the third takes raw option bits.
		/// </summary>
		protected RangeDataWrapperWrapper(IRangeDataWrapperFormulaNode source)
			: base(source.RefMode, source.BaseType)
		{
			_wrapper = source;
		}

		protected RangeDataWrapperWrapper(IRangeDataWrapperFormulaNode source, RefMode refMode, FormulaNodeType baseType)
			: base(refMode, baseType)
		{
			_wrapper = source;
		}

		protected RangeDataWrapperWrapper(IRangeDataWrapperFormulaNode source, int options)
			: base(options)
		{
			_wrapper = source;
		}

		public override int RowCount
		{
			get
			{
				return _wrapper.RowCount;
			}
		}

		public override int ColumnCount
		{
			get
			{
				return _wrapper.ColumnCount;
			}
		}

		public override int DataCount
		{
			get
			{
				return _wrapper.DataCount;
			}
		}

		public override int RowIndex
		{
			get
			{
				return _wrapper.RowIndex;
			}
		}

		public override int ColumnIndex
		{
			get
			{
				return _wrapper.ColumnIndex;
			}
		}

		public override int DataIndex
		{
			get
			{
				return _wrapper.DataIndex;
			}
		}

		public override IFormulaCalcNode Current
		{
			get
			{
				return _wrapper.Current;
			}
		}

		public override bool Single
		{
			get
			{
				return _wrapper.Single;
			}
		}

		public override bool SingleRow
		{
			get
			{
				return _wrapper.SingleRow;
			}
		}

		public override bool SingleColumn
		{
			get
			{
				return _wrapper.SingleColumn;
			}
		}

		public override bool ShiftableRowForRangeFormula
		{
			get
			{
				return _wrapper.ShiftableRowForRangeFormula;
			}
		}

		public override bool ShiftableColumnForRangeFormula
		{
			get
			{
				return _wrapper.ShiftableColumnForRangeFormula;
			}
		}

		public override bool EnumerableEdgeInited
		{
			get
			{
				return _wrapper.EnumerableEdgeInited;
			}
		}

		public override int MaxEnumerableRowIndex
		{
			get
			{
				return _wrapper.MaxEnumerableRowIndex;
			}
		}

		public override int MinEnumerableRowIndex
		{
			get
			{
				return _wrapper.MinEnumerableRowIndex;
			}
		}

		public override int MaxEnumerableColumnIndex
		{
			get
			{
				return _wrapper.MaxEnumerableColumnIndex;
			}
		}

		public override int MinEnumerableColumnIndex
		{
			get
			{
				return _wrapper.MinEnumerableColumnIndex;
			}
		}

		public override int MaxEnumerableDataIndex
		{
			get
			{
				return _wrapper.MaxEnumerableDataIndex;
			}
		}

		public override int MinEnumerableDataIndex
		{
			get
			{
				return _wrapper.MinEnumerableDataIndex;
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

		public override bool CacheItemPreference
		{
			get
			{
				return _wrapper.CacheItemPreference;
			}
		}

		public override void ResetIterator()
		{
			_wrapper.ResetIterator();
		}

		public override bool MoveNext()
		{
			return _wrapper.MoveNext();
		}

		public override bool MoveTo(int row, int col)
		{
			return _wrapper.MoveTo(row, col);
		}

		public override bool MoveToSequence(int dataIndex)
		{
			return _wrapper.MoveToSequence(dataIndex);
		}

		public override IFormulaCalcNode GetValue(int row, int col)
		{
			return _wrapper.GetValue(row, col);
		}

		/// <summary>
		/// SingleRow is forwarded, so a range that is already one row returns this. Otherwise the
		/// inner range's row is sliced and rewrapped, and GetSingleColumn follows the same pattern.
		/// </summary>
		public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
		{
			if (SingleRow)
			{
				return this;
			}
			return GetInstance(_wrapper.GetSingleRow(row), sameData: false);
		}

		public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
		{
			if (SingleColumn)
			{
				return this;
			}
			return GetInstance(_wrapper.GetSingleColumn(column), sameData: false);
		}

		public override bool IsDefault(IFormulaCalcNode value)
		{
			return _wrapper.IsDefault(value);
		}

		public override bool IsIdle
		{
			get
			{
				return _wrapper.IsIdle;
			}
			// Writes through to the inner range, so the idle flag is shared with every other
			// holder of that range.
			set
			{
				_wrapper.IsIdle = value;
			}
		}

		public override bool ContainsVariableItem
		{
			get
			{
				return _wrapper.ContainsVariableItem;
			}
		}

		public override bool RawValueMode
		{
			get
			{
				return _wrapper.RawValueMode;
			}
			set
			{
				_wrapper.RawValueMode = value;
			}
		}

		/// <summary>
		/// This wrapper keeps no position of its own, so shifting moves the inner range.
		/// </summary>
		public override void Shift(FormulaCalcRelInfo relInfo)
		{
			_wrapper.Shift(relInfo);
		}

		public override bool GetEnumerableEdge2DForRangeFormula(FormulaCalcRelInfo relInfo, int[] edge)
		{
			return _wrapper.GetEnumerableEdge2DForRangeFormula(relInfo, edge);
		}

		public override bool GetEnumerableEdge1DForRangeFormula(FormulaCalcRelInfo relInfo, int[] edge)
		{
			return _wrapper.GetEnumerableEdge1DForRangeFormula(relInfo, edge);
		}

		public override IRangeDataWrapperFormulaNode Reverse()
		{
			return GetInstance(_wrapper.Reverse(), sameData: false);
		}

		public override IRangeDataWrapperFormulaNode Transpose()
		{
			return GetInstance(_wrapper.Transpose(), sameData: false);
		}

		/// <summary>
		/// Rewraps only when the inner range hands back a different object. If it returns itself,
		/// this wrapper is returned as is.
		/// </summary>
		public override IRangeDataWrapperFormulaNode GetCachedWrapper(FormulaCalcRelInfo relInfo)
		{
			IRangeDataWrapperFormulaNode cachedWrapper = _wrapper.GetCachedWrapper(relInfo);
			if (cachedWrapper != _wrapper)
			{
				return GetInstance(cachedWrapper, sameData: true);
			}
			return this;
		}

		/// <summary>
		/// A null copy from the inner range is passed on as null instead of being wrapped.
		/// </summary>
		public override IRangeDataWrapperFormulaNode GetCopy()
		{
			IRangeDataWrapperFormulaNode copy = _wrapper.GetCopy();
			if (copy == null)
			{
				return null;
			}
			return GetInstance(copy, sameData: true);
		}

		public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
		{
			return GetInstance(_wrapper.GetCopy(relInfo), sameData: true);
		}
	}
}
