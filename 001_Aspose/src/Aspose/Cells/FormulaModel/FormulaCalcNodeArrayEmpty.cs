/*
 * Represents an array of a given size in which every cell is the same default value, as returned
 * when a derived window misses its source. Every read returns that value. Every derived window,
 * row or column is another instance of this class with the new size. BuildArray emits the whole
 * size as default rows.
 */
using System.Text;

namespace Aspose.Cells.FormulaModel
{
    internal class FormulaCalcNodeArrayEmpty : FormulaCalcNodeArray
    {
        private readonly IFormulaCalcNode _defaultValue;
        private readonly int _rowCount;
        private readonly int _colCount;

        internal FormulaCalcNodeArrayEmpty(IFormulaCalcNode defaultValue, int rowCount, int colCount, RefMode refMode, FormulaNodeType baseType, bool isStatic)
            : base(refMode, baseType, isStatic)
        {
            _defaultValue = defaultValue;
            _rowCount = rowCount;
            _colCount = colCount;
        }

        public override int RowCount
        {
            get { return _rowCount; }
        }

        public override int ColumnCount
        {
            get { return _colCount; }
        }

        public override IFormulaCalcNode DefaultValue
        {
            get { return _defaultValue; }
        }

        /// <summary>
        /// The node value is the default item itself, not an array.
        /// </summary>
        public override object NodeValue
        {
            get { return _defaultValue; }
        }

        public override IFormulaCalcNode GetItem(int row, int col)
        {
            return _defaultValue;
        }

        public override IFormulaCalcNode GetItem(int sequence)
        {
            return _defaultValue;
        }

        /// <summary>
        /// Offsets are ignored, since every position holds the same value. Only the new size
        /// matters, and the result is never static.
        /// </summary>
        public override FormulaCalcNodeArray DeriveInstance(int rowOffset, int rowCount, int colOffset, int colCount)
        {
            return new FormulaCalcNodeArrayEmpty(_defaultValue, rowCount, colCount, this.RefMode, BaseType, false);
        }

        internal override IFormulaCalcNode ItemInSourceToCalcNode(int row, int col)
        {
            return _defaultValue;
        }
        /// <summary>
        /// Row and column do not matter; each conversion goes through the single default item.
        /// </summary>
        internal override IFormulaTreeNode ItemInSourceToTreeNode(int row, int col, FormulaBaseRelInfo relInfo)
        {
            return _defaultValue.ToFormulaTreeNode(relInfo);
        }
        internal override object ItemInSourceToCustomFunctionParam(int row, int col, FormulaCalcRelInfo relInfo)
        {
            return _defaultValue.ToCustomFunctionParam(relInfo);
        }
        internal override void ItemInSourceToString(int row, int col, StringBuilder sb, FormulaBuildRelInfo relInfo)
        {
            _defaultValue.ToString(sb, relInfo);
        }
        protected override object BuildArray(IArrayOutputBuilder builder)
        {
            builder.InitProcess(_rowCount);
            builder.ProcessDefaultRow(0, _rowCount, _colCount);
            return builder.FinishProcess();
        }
        public override NodeValueVolatileType CheckVolatile(FormulaCalcRelInfo relInfo, int options)
        {
            return NodeValueVolatileType.None;
        }
        public override IFormulaCalcNode GetSingleValue(FormulaCalcRelInfo relInfo)
        {
            return _defaultValue.GetSingleValue(relInfo);
        }
        public override IRangeDataWrapperFormulaNode GetRangeDataWrapper(FormulaCalcRelInfo relInfo, int options)
        {
            // A 1 by 1 size, or array-wrap mode, wraps just the default value as a single item.
            if ((_rowCount == 1 && _colCount == 1) || RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                return new RangeDataWrapperSingle(_defaultValue, this.RefMode, BaseType, false);
            }
            return new RangeDataWrapperEmpty(_defaultValue, this.RefMode, BaseType, _rowCount, _colCount);
        }
        public override bool IsSingle(FormulaCalcRelInfo relInfo, int options)
        {
            return (_rowCount == 1 && _colCount == 1) || RangeDataWrapperUtil.IsArrayWrapMode(options);
        }
        public override bool IsSingleRow(FormulaCalcRelInfo relInfo, int options)
        {
            return _rowCount == 1 || RangeDataWrapperUtil.IsArrayWrapMode(options);
        }
        public override bool IsSingleColumn(FormulaCalcRelInfo relInfo, int options)
        {
            return _colCount == 1 || RangeDataWrapperUtil.IsArrayWrapMode(options);
        }

        public override long GetDimension(FormulaCalcRelInfo relInfo, int options)
        {
            // Array-wrap mode reports a single dimension without checking relInfo.
            if (RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                return DIMENSION_SINGLE;
            }
            return BuildDimension(_rowCount, _colCount);
        }
        public override IFormulaCalcNode GetItem(int[] rangeInfo, FormulaCalcRelInfo relInfo, int options)
        {
            if (RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                rangeInfo[0] = 1;
                rangeInfo[1] = 1;
                return this;
            }
            rangeInfo[0] = _rowCount;
            rangeInfo[1] = _colCount;
            return _defaultValue;
        }
        /// <summary>
        /// rowInfo receives the row count. A multi-row array returns one row of the same width,
        /// whichever row was asked for.
        /// </summary>
        public override IFormulaCalcNode GetRow(int[] rowInfo, FormulaCalcRelInfo relInfo, int options)
        {
            if (_rowCount == 1 || RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                rowInfo[0] = 1;
                return this;
            }
            rowInfo[0] = _rowCount;
            return new FormulaCalcNodeArrayEmpty(_defaultValue, 1, _colCount, this.RefMode, BaseType, false);
        }
        /// <summary>
        /// columnInfo receives the column count. A multi-column array returns one column of the
        /// same height.
        /// </summary>
        public override IFormulaCalcNode GetColumn(int[] columnInfo, FormulaCalcRelInfo relInfo, int options)
        {
            if (_colCount == 1 || RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                columnInfo[0] = 1;
                return this;
            }
            columnInfo[0] = _colCount;
            return new FormulaCalcNodeArrayEmpty(_defaultValue, _rowCount, 1, this.RefMode, BaseType, false);
        }

        /// <summary>
        /// Writes a summary of the size and the repeated item instead of listing each cell. For
        /// example, a 2 by 3 array is written as {Size:2x3;UniqueItem: followed by the default
        /// item's own text and a closing brace.
        /// </summary>
        public override void ToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
        {
            sb.Append("{Size:");
            sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(_rowCount));
            sb.Append('x');
            sb.Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(_colCount));
            sb.Append(";UniqueItem:");
            _defaultValue.ToString(sb, relInfo);
            sb.Append('}');
        }


        /// <summary>
        /// Equal only to another empty array of the same size with an equal default.
        /// </summary>
        public override bool EqualsValue(IFormulaCalcNode another)
        {
            if (another.NodeType != FormulaNodeType.Array2D || !(another is FormulaCalcNodeArrayEmpty))
            {
                return false;
            }

            FormulaCalcNodeArrayEmpty array2D = (FormulaCalcNodeArrayEmpty)another;
            return (_rowCount == array2D._rowCount && _colCount == array2D._colCount)
                && _defaultValue.EqualsValue(array2D._defaultValue);
        }
        /// <summary>
        /// When the default equals toFind, it returns that default item rather than this array;
        /// otherwise it returns null.
        /// </summary>
        public override IFormulaCalcNode FindEqualsValue(IFormulaCalcNode toFind)
        {
            if (_defaultValue.EqualsValue(toFind))
            {
                return _defaultValue;
            }
            return null;
        }
    }
}
