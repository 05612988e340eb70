using System;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Parser;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
    internal class RangeDataWrapperEmpty : RangeDataWrapperAbstract
    {
        /// <summary>
        /// Option bit recording that the block was built with isVar set; ContainsVariableItem reads
        /// it and the slicing methods pass it on.
        /// </summary>
        protected const int MASK_HASVAR = 0x80;

        protected const int MASK_LASTDEFINED2 = 0x00000080;

        /// <summary>
        /// The single node returned for every cell; copies and slices keep the same reference.
        /// </summary>
        private readonly IFormulaCalcNode _value;

        private readonly int _rowCount;

        private readonly int _colCount;


        /// <summary>
        /// Takes the base type from the node itself and passes isVar as false, so this path never
        /// sets the variable flag and skips the one-by-one debug check.
        /// </summary>
        public RangeDataWrapperEmpty(IFormulaCalcNode value, RefMode refMode, int rowCount, int colCount)
            : this(value, refMode, value.NodeType, rowCount, colCount, false)
        {
        }

        public RangeDataWrapperEmpty(
            IFormulaCalcNode value, RefMode refMode, FormulaNodeType baseType, int rowCount, int colCount)
            : base(refMode, baseType)
        {
            // A one-by-one size is only reported through the debug log; construction still goes
            // ahead with those counts.
            if (rowCount == 1 && colCount == 1)
            {
                PalDebugUtil.Debug("Invalid model used: Single");
            }

            _value = value;
            _rowCount = rowCount;
            _colCount = colCount;
        }

        public RangeDataWrapperEmpty(
            IFormulaCalcNode value, RefMode refMode, FormulaNodeType baseType, int rowCount, int colCount, bool isVar)
            : base(refMode, baseType)
        {
            _value = value;
            _rowCount = rowCount;
            _colCount = colCount;
            if (isVar)
            {
                // Marks the block as holding a variable item; read back by ContainsVariableItem.
                _options |= MASK_HASVAR;
            }
        }

        /// <summary>
        /// Copy path: reuses the source's option bits, including the variable flag, with new
        /// dimensions, so copies, transposes and width-one or height-one slices all go through
        /// here.
        /// </summary>
        private RangeDataWrapperEmpty(RangeDataWrapperEmpty source, int rowCount, int colCount)
            : base(source._options)
        {
            _value = source._value;
            _rowCount = rowCount;
            _colCount = colCount;
        }

        public override IRangeDataWrapperFormulaNode GetCopy()
        {
            return new RangeDataWrapperEmpty(this, _rowCount, _colCount);
        }

        public override IRangeDataWrapperFormulaNode GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new RangeDataWrapperEmpty(this, _rowCount, _colCount);
        }

        public override IRangeDataWrapperFormulaNode Transpose()
        {
            // Swapping the counts is the whole transpose because every cell holds the same node; a
            // 2x5 block becomes 5x2.
            return new RangeDataWrapperEmpty(this, _colCount, _rowCount);
        }

        public override IRangeDataWrapperFormulaNode Reverse()
        {
            // Reversing cell order leaves a uniform block unchanged, so the same instance is
            // returned.
            return this;
        }

        public override bool ContainsVariableItem
        {
            get => (_options & MASK_HASVAR) != 0;
        }

        public override int RowCount
        {
            get => _rowCount;
        }

        public override int ColumnCount
        {
            get => _colCount;
        }

        public override int DataCount
        {
            get => _rowCount * _colCount;
        }

        public override bool Single
        {
            get => _rowCount == 1 && _colCount == 1;
        }

        public override bool SingleRow
        {
            get => _rowCount == 1;
        }

        public override bool SingleColumn
        {
            get => _colCount == 1;
        }

        /// <summary>
        /// Position is ignored; every cell, in range or not, yields the shared node.
        /// </summary>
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
        /// No cell is ever treated as enumerable, so every move fails and the index properties stay
        /// at 0.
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
            get => _value;
        }

        public override int RowIndex
        {
            get => 0;
        }

        public override int ColumnIndex
        {
            get => 0;
        }

        public override int DataIndex
        {
            get => 0;
        }

        /// <summary>
        /// The row index is ignored because all rows are identical; a multi-row block becomes a
        /// copy one row high and ColumnCount wide.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetSingleRow(int row)
        {
            if (_rowCount == 1)
            {
                return this;
            }
            return new RangeDataWrapperEmpty(this, 1, _colCount);
        }

        public override IRangeDataWrapperFormulaNode GetSingleRow(
            int row, int colOffset, int colCount, RefMode refMode, FormulaNodeType baseType)
        {
            // Reuses this instance only when it is already one row high, the slice spans every
            // column from offset 0, and IsOf accepts the requested mode and type; otherwise a new
            // 1 by colCount block is built with those settings and the variable flag carried over.
            if (_rowCount == 1 && colOffset == 0 && colCount == _colCount && IsOf(refMode, baseType))
            {
                return this;
            }

            return new RangeDataWrapperEmpty(
                _value, refMode, baseType, 1, colCount, (_options & MASK_HASVAR) != 0);
        }

        public override IRangeDataWrapperFormulaNode GetSingleColumn(int column)
        {
            if (_colCount == 1)
            {
                return this;
            }
            return new RangeDataWrapperEmpty(this, _rowCount, 1);
        }

        public override IRangeDataWrapperFormulaNode GetSingleColumn(
            int column, int rowOffset, int rowCount, RefMode refMode, FormulaNodeType baseType)
        {
            // Same rule as the row case: reuse only for a full-height single column with matching
            // mode and type, else a new rowCount by 1 block.
            if (_colCount == 1 && rowOffset == 0 && rowCount == _rowCount && IsOf(refMode, baseType))
            {
                return this;
            }

            return new RangeDataWrapperEmpty(
                _value, refMode, baseType, rowCount, 1, (_options & MASK_HASVAR) != 0);
        }

        /// <summary>
        /// Always reports idle; assignments are ignored.
        /// </summary>
        public override bool IsIdle
        {
            get => true;
            set
            {
            }
        }

        public override bool EnumerableEdgeInited
        {
            get => true;
        }

        /// <summary>
        /// -1 for every enumerable bound, in line with MoveNext never yielding a cell.
        /// </summary>
        public override int MaxEnumerableRowIndex
        {
            get => -1;
        }

        public override int MaxEnumerableColumnIndex
        {
            get => -1;
        }

        public override int MinEnumerableRowIndex
        {
            get => -1;
        }

        public override int MinEnumerableColumnIndex
        {
            get => -1;
        }

        public override IFormulaCalcNode DefaultValue
        {
            get => _value;
        }

        public override IFormulaCalcNode DefaultValueWithoutRecursion
        {
            get => _value;
        }

        public override bool IsDefault(IFormulaCalcNode value)
        {
            return IsDefault(value, _value);
        }

        public override IFormulaCalcNode ToDoubleArray(
            double[] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
        {
            // Without default processing the result is only a count: 12 for a 3x4 block, or the
            // shared one-valued node when neither count reaches 2.
            if (!opts.ProcessDefault)
            {
                return _rowCount >= 2 || _colCount >= 2
                    ? new FormulaCalcNodeDouble(_rowCount * _colCount)
                    : FormulaCalcNodeDouble.VALUENODE_ONE;
            }

            // With default processing the shared node is expanded through the inherited
            // SingleToDoubleArray over all rowCount * colCount cells.
            return SingleToDoubleArray(arrValue, _value, relInfo, opts, _rowCount * _colCount);
        }

        public override FormulaNodeError ToDoubleArray(
            double[][] arrValue, FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
        {
            // Without default processing the buffer is left untouched and no error is reported.
            if(!opts.ProcessDefault)
            {
                return null;
            }

            // The node is first reduced with GetSingleValue against relInfo, then spread over the
            // whole block.
            return SingleToDoubleArray(_value.GetSingleValue(relInfo), _rowCount, _colCount, arrValue, relInfo, opts);
        }

        /// <summary>
        /// Static, so callers can fill a block from one value. arrValue needs at least rowCount
        /// rows of at least colCount entries. Returns null on success, and also when an error node
        /// meets FailOnError switched off, in which case nothing is written.
        /// </summary>
        public static FormulaNodeError SingleToDoubleArray(
            IFormulaCalcNode v, int rowCount, int colCount, double[][] arrValue,
            FormulaCalcRelInfo relInfo, FormulaValueOptions opts)
        {
            if (v.IsErrorNode)
            {
                if(opts.FailOnError)
                {
                    // ErrorOnError, when set, replaces the node's own error.
                    return opts.ErrorOnError ?? (FormulaNodeError)v;
                }
            }
            else
            {
                // Conversion is limited to opts.AcceptedType; a null result means the value was
                // rejected.
                FormulaCalcNodeDouble v2 = v.ToDoubleValue(relInfo, opts.AcceptedType);
                if (v2 != null)
                {
                    double dValue = v2.DoubleValue;
                    for (int i = 0; i < rowCount; i++)
                    {
                        // Each of the first rowCount rows gets colCount copies of the value;
                        // entries beyond colCount are not touched.
                        PalArrayUtil.Fill(arrValue[i], 0, colCount, dValue);
                    }
                }
                else if(opts.ErrorOnReject != null)
                {
                    // A rejected value returns ErrorOnReject if one is configured; otherwise the
                    // buffer stays as it was and null is returned.
                    return opts.ErrorOnReject;
                }
            }

            return null;
        }
    }
}
