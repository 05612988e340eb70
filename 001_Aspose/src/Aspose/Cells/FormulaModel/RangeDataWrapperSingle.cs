/*
 * Holds a range result made of exactly one calculated value, reported as a 1x1 block. Lookups by
 * position or sequence, Current and DefaultValue all return that value, while the enumeration
 * calls report no stored entries and the enumerable edges are -1. Copy, transpose, reverse and row
 * or column slicing return the same instance. Only slicing with a different reference mode or base
 * type builds a new wrapper, around the same value and carrying the variable-item flag.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
	internal class RangeDataWrapperSingle : RangeDataWrapperAbstract
	{
		/// <summary>
		/// Bit 0x80 in the inherited _options, set from hasVar and read by ContainsVariableItem.
		/// </summary>
		protected const int MASK_HASVAR = 128;

		protected const int MASK_LASTDEFINED2 = 128;

		private readonly IFormulaCalcNode _value;

		/// <summary>
		/// value must not be null, because IsErrorNode is read before anything else. An error value
		/// forces the base type to Error whatever baseType says.
		/// </summary>
		public RangeDataWrapperSingle(IFormulaCalcNode value, RefMode refMode, FormulaNodeType baseType, bool hasVar)
			: base(refMode, value.IsErrorNode ? FormulaNodeType.Error : baseType)
		{
			_value = value;
			if (hasVar)
			{
				_options |= 128;
			}
		}

		/// <summary>
		/// Takes already-built option bits as they are, so no flag or error-type adjustment happens
		/// here.
		/// </summary>
		protected RangeDataWrapperSingle(IFormulaCalcNode value, int options)
			: base(options)
		{
			_value = value;
		}

		public override IRangeDataWrapperFormulaNode GetCopy()
		{
			return this;
		}

		public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
		{
			return this;
		}

		public override IRangeDataWrapperFormulaNode Transpose()
		{
			return this;
		}

		public override IRangeDataWrapperFormulaNode Reverse()
		{
			return this;
		}

		public override bool IsIdle
		{
			get
			{
				return true;
			}
			set
			{
			}
		}

		public override bool ContainsVariableItem
		{
			get
			{
				return (_options & 0x80) != 0;
			}
		}

		public override int RowCount
		{
			get
			{
				return 1;
			}
		}

		public override int ColumnCount
		{
			get
			{
				return 1;
			}
		}

		public override int DataCount
		{
			get
			{
				return 1;
			}
		}

		public override bool Single
		{
			get
			{
				return true;
			}
		}

		public override bool SingleRow
		{
			get
			{
				return true;
			}
		}

		public override bool SingleColumn
		{
			get
			{
				return true;
			}
		}

		public override IFormulaCalcNode GetValue(int row, int column)
		{
			return _value;
		}

		public override IFormulaCalcNode GetValueBySequence(int dataIndex)
		{
			return _value;
		}

		public override void ResetIterator()
		{
		}

		/// <summary>
		/// No positioning succeeds, so callers walking entries find none. The one value stays
		/// reachable through GetValue, Current and DefaultValue.
		/// </summary>
		public override bool MoveTo(int row, int col)
		{
			return false;
		}

		public override bool MoveToSequence(int dataIndex)
		{
			return false;
		}

		public override bool MoveNext()
		{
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
				return 0;
			}
		}

		public override int ColumnIndex
		{
			get
			{
				return 0;
			}
		}

		public override int DataIndex
		{
			get
			{
				return 0;
			}
		}

		public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
		{
			return this;
		}

		public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount)
		{
			return this;
		}

		/// <summary>
		/// Reuses this instance when IsOf reports that the requested mode and type already match.
		/// Otherwise it makes a new single wrapper and passes the 0x80 bit back as hasVar.
		/// </summary>
		public override IRangeDataWrapperFormulaNode GetSingleRow(int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
		{
			if (IsOf(refMode, baseType))
			{
				return this;
			}
			return new RangeDataWrapperSingle(_value, refMode, baseType, (_options & 0x80) != 0);
		}

		public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
		{
			return this;
		}

		public override IRangeDataWrapperFormulaNode GetSingleColumn(int col, int rowOffset, int rowCount)
		{
			return this;
		}

		public override IRangeDataWrapperFormulaNode GetSingleColumn(int col, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
		{
			if (IsOf(refMode, baseType))
			{
				return this;
			}
			return new RangeDataWrapperSingle(_value, refMode, baseType, (_options & 0x80) != 0);
		}

		public override bool EnumerableEdgeInited
		{
			get
			{
				return true;
			}
		}

		public override int MaxEnumerableRowIndex
		{
			get
			{
				return -1;
			}
		}

		public override int MaxEnumerableColumnIndex
		{
			get
			{
				return -1;
			}
		}

		public override int MinEnumerableRowIndex
		{
			get
			{
				return -1;
			}
		}

		public override int MinEnumerableColumnIndex
		{
			get
			{
				return -1;
			}
		}

		public override int MinEnumerableDataIndex
		{
			get
			{
				return -1;
			}
		}

		public override int MaxEnumerableDataIndex
		{
			get
			{
				return -1;
			}
		}

		public override IFormulaCalcNode DefaultValue
		{
			get
			{
				return _value;
			}
		}

		public override IFormulaCalcNode DefaultValueWithoutRecursion
		{
			get
			{
				return _value;
			}
		}

		public override bool IsDefault(IFormulaCalcNode value)
		{
			return IsDefault(value, _value);
		}

		/// <summary>
		/// With ProcessDefault off, nothing is written into arrValue and VALUENODE_ONE is returned.
		/// Otherwise the value is written through SingleToDoubleArray with a count of 1.
		/// </summary>
		public override IFormulaCalcNode ToDoubleArray(double[] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
		{
			if (!opts.ProcessDefault)
			{
				return FormulaCalcNodeDouble.VALUENODE_ONE;
			}
			return SingleToDoubleArray(arrValue, _value, relInfo, opts, 1);
		}

		/// <summary>
		/// Only the first row, arrValue[0], is filled. The result is the error node that
		/// SingleToDoubleArray produced, or null when there is none or ProcessDefault is off.
		/// </summary>
		public override FormulaNodeError ToDoubleArray(double[][] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
		{
			if (!opts.ProcessDefault)
			{
				return null;
			}
			IFormulaCalcNode iFormulaCalcNode = SingleToDoubleArray(arrValue[0], _value, relInfo, opts, 1);
			if (iFormulaCalcNode.IsErrorNode)
			{
				return (FormulaNodeError)(object)iFormulaCalcNode;
			}
			return null;
		}

		/// <summary>
		/// Resolves the value with GetSingleValue. Returns 0, the index of the only entry, if that
		/// value is an error, and -1 otherwise.
		/// </summary>
		public override int ToFirstError(FormulaCalcRelInfo relInfo, bool resetIterator)
		{
			return _value.GetSingleValue(relInfo).IsErrorNode ? 0 : (-1);
		}
	}
}
