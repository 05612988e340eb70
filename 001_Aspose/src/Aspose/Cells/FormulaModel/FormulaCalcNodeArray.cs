/*
 * Base class for array-valued formula nodes. Subclasses supply the size, item access and
 * DeriveInstance for sub-blocks. This class packs the base item type, reference mode and static
 * flag into one options int. Each output form (custom function parameters, formula tree nodes,
 * debug text) goes through BuildArray with a different builder. Row and column queries return
 * one-row or one-column slices made by DeriveInstance, unless the caller asks for array wrap mode,
 * where the whole array counts as one item.
 */
using System;
using Aspose.Cells.FormulaModel.Function;
using System.Text;

namespace Aspose.Cells.FormulaModel
{
    internal abstract class FormulaCalcNodeArray : FormulaCalcNodeAbstract
    {
        /// <summary>
        /// Layout of _options: bits 0-4 hold the base FormulaNodeType, bits 5-6 the RefMode, and
        /// bit 7 the static flag.
        /// </summary>
        protected const int MASK_REFMODE = 0x00000060;

        protected const int MASK_BASETYPE = 0x0000001F;

        protected const int MASK_STATIC = 0x00000080;

        protected const int MASK_LASTDEFINED1 = 0x00000080;

        /// <summary>
        /// Equal to MASK_REFMODE with the base type bits at zero; the S variant also sets
        /// MASK_STATIC.
        /// </summary>
        private const int DEFAULTRT = 0x00000060;

        private const int DEFAULTRTS = 0x000000E0;

        protected int _options;

        public abstract int RowCount { get; }

        public abstract int ColumnCount { get; }

        public abstract IFormulaCalcNode DefaultValue { get; }

        public abstract IFormulaCalcNode GetItem(int row, int col);

        public abstract FormulaCalcNodeArray DeriveInstance(int rowOffset, int rowCount, int colOffset, int colCount);

        internal abstract IFormulaCalcNode ItemInSourceToCalcNode(int row, int col);

        internal abstract IFormulaTreeNode ItemInSourceToTreeNode(int row, int col, FormulaBaseRelInfo relInfo);

        internal abstract object ItemInSourceToCustomFunctionParam(int row, int col, FormulaCalcRelInfo relInfo);

        internal abstract void ItemInSourceToString(int row, int col, StringBuilder sb, FormulaBuildRelInfo relInfo);

        protected abstract object BuildArray(IArrayOutputBuilder builder);

        protected FormulaCalcNodeArray(bool isStatic)
        {
            this._options = (isStatic ? DEFAULTRTS : DEFAULTRT);
        }

        protected FormulaCalcNodeArray(int options)
        {
            this._options = options;
        }

        /// <summary>
        /// The getters below mask each field back out, so refMode must fit within MASK_REFMODE and
        /// baseType within MASK_BASETYPE, or the value will not round-trip.
        /// </summary>
        protected FormulaCalcNodeArray(RefMode refMode, FormulaNodeType baseType, bool isStatic)
        {
            if (isStatic)
                this._options = ((int)refMode | (int)baseType | MASK_STATIC);
            else
                this._options = ((int)refMode | (int)baseType);
        }

        /// <summary>
        /// All three packed fields together: the low eight bits of _options.
        /// </summary>
        protected int OptionRTS
        {
            get { return (this._options & 0x000000FF); }
        }

        protected int BuildOptions(RefMode refMode, FormulaNodeType baseType, bool isStatic)
        {
            if (isStatic)
                return ((int)refMode | (int)baseType | MASK_STATIC);

            return ((int)refMode | (int)baseType);
        }

        public bool IsStaticArray
        {
            get { return ((this._options & MASK_STATIC) != 0); }
        }

        public FormulaNodeType BaseType
        {
            get { return ((FormulaNodeType)(this._options & MASK_BASETYPE)); }
        }
        
        public RefMode RefMode
        {
            get { return ((RefMode)(this._options & MASK_REFMODE)); }
        }

        #region Get Items

        /// <summary>
        /// Treats sequence as a row-major index: with 3 columns, sequence 7 is row 2, column 1.
        /// ColumnCount must not be zero.
        /// </summary>
        public virtual IFormulaCalcNode GetItem(int sequence)
        {
            int colCount = ColumnCount;

            return GetItem(sequence / colCount, sequence % colCount);
        }

        #endregion

        #region IFormulaCalcNode 成员

        public override FormulaNodeType NodeType
        {
            get { return FormulaNodeType.Array; }
        }

        #endregion

        #region IRefMode 成员

        public override RefMode RetMode
        {
            get { return RefMode.Array; }
        }

        public override RefMode GetCalculatedRetMode(FormulaCalcRelInfo relInfo)
        {
            return RefMode.Array;
        }

        #endregion

        #region Functions

        public override bool ArrayEquivalent(FormulaCalcRelInfo relInfo)
        {
            return true;
        }

        public override byte TokenId
        {
            get { return (0x20); }
        }

        public override bool SimpleValue
        {
            get { return false; }
        }

        public override object ToCustomFunctionParam(FormulaCalcRelInfo relInfo)
        {
            return BuildArray(new ArrayOutputFunctionParam(this, relInfo));
        }

        #endregion

        #region ToTreeNode

        public override IFormulaTreeNode ToFormulaTreeNode(FormulaBaseRelInfo relInfo)
        {
            // The tree-node builder must return a jagged IFormulaTreeNode array, which is cast
            // here.
            return new FormulaTreeNodeArray((IFormulaTreeNode[][])BuildArray(new ArrayOutputTreeNode(this, relInfo)));
        }

        #endregion

        #region ToString

        /// <summary>
        /// Caps the debug preview at about 15 items. With fewer than 5 rows, all rows are kept and
        /// columns are limited to 15/rows (2x20 shows 2x7). With fewer than 5 columns, rows are
        /// limited the same way (100x3 shows 5x3). Anything larger shows 3x3.
        /// </summary>
        public override void ToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
        {
            int rowCount = this.RowCount;
            int colCount = this.ColumnCount;

            if (rowCount < 5)
            {
                colCount = Math.Min(colCount, (15 / rowCount));
            }
            else if (colCount < 5)
            {
                rowCount = Math.Min(rowCount, (15 / colCount));
            }
            else
            {
                rowCount = 3;
                colCount = 3;
            }

            BuildArray(new ArrayOutputToString(this, relInfo, sb, rowCount, colCount));
        }

        #endregion

        /// <summary>
        /// In array wrap mode the array counts as one row item and returns itself. Otherwise
        /// rowInfo[0] comes in as the wanted row, counted from the end when negative, and goes out
        /// as RowCount. For example, with 4 rows, -1 selects row 3 as a full-width slice one row
        /// high.
        /// </summary>
        public override IFormulaCalcNode GetRow(int[] rowInfo, FormulaCalcRelInfo relInfo, int options)
        {
            if (RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                rowInfo[0] = 1;
                return (this);
            }

            int st = rowInfo[0];

            rowInfo[0] = this.RowCount;

            return (DeriveInstance((st < 0 ? st + rowInfo[0] : st), 1, 0, this.ColumnCount));
        }

        /// <summary>
        /// Column counterpart of GetRow: a negative index counts from the right, columnInfo[0]
        /// returns ColumnCount, and the slice is one column wide by full height.
        /// </summary>
        public override IFormulaCalcNode GetColumn(int[] columnInfo, FormulaCalcRelInfo relInfo, int options)
        {
            if (RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                columnInfo[0] = 1;
                return (this);
            }

            int st = columnInfo[0];

            columnInfo[0] = this.ColumnCount;

            return (DeriveInstance(0, this.RowCount, (st < 0 ? st + columnInfo[0] : st), 1));

        }
    }
}
