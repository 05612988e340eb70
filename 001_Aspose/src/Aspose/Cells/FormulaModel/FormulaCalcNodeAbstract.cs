/*
 * Supplies the default behavior for calculation nodes that hold one plain value. Such a node
 * calculates to itself and counts as a 1x1 item in every row, column and dimension query, writing
 * 1 into the count arrays callers pass in. Array and range sizes travel as a packed long, with
 * height in the upper 32 bits and width in the low bits. CombineDimension merges two operands'
 * sizes the way a single value spreads over an array. Conversions on non-simple nodes go through
 * GetSingleValue and then delegate to the node it returns; the base rejects CompareTo and ignores
 * caching.
 */
using System;
using Aspose.Cells.FormulaModel.Function;
using System.Text;

namespace Aspose.Cells.FormulaModel
{
    internal abstract class FormulaCalcNodeAbstract : IFormulaCalcNode, IFormulaToken, IComparable
    {
        /// <summary>
        /// One row by one column: 1 in the high half and 1 in the low half.
        /// </summary>
        internal const long DIMENSION_SINGLE = 0x100000001L;

        /// <summary>
        /// Masks the height half; only the low 28 bits of each half take part when combining.
        /// </summary>
        protected const long DIMENSION_MASK_ROW = 0x0FFFFFFF00000000L;

        protected const long DIMENSION_MASK_COL = 0x000000000FFFFFFFL;

        public abstract byte TokenId { get; }

        public abstract FormulaNodeType NodeType { get; }

        public abstract object NodeValue { get; }

        public abstract void ToString(System.Text.StringBuilder sb, FormulaBuildRelInfo relInfo);

        public abstract IFormulaTreeNode ToFormulaTreeNode(FormulaBaseRelInfo relInfo);

        #region Dimension

        /// <summary>
        /// Packs the row count into the upper 32 bits and the column count into the lower ones; for
        /// example, 2 rows and 3 columns give 0x200000003.
        /// </summary>
        internal static long BuildDimension(int row, int col)
        {
            return (((long)row) << 32) | ((long)col);

        }

        /// <summary>
        /// Merges the sizes of two operands. A 1x1 side adopts the other side's size; otherwise
        /// height and width are each the larger of the two. Example: 2x1 combined with 1x3 gives
        /// 2x3, and 1x1 with 4x5 gives 4x5.
        /// </summary>
        internal static long CombineDimension(long v1, long v2)
        {
            if (v1 == v2)
                return v1;

            if (v1 == DIMENSION_SINGLE)
                return v2;

            if (v2 == DIMENSION_SINGLE)
                return v1;

            return Math.Max(v1 & DIMENSION_MASK_ROW, v2 & DIMENSION_MASK_ROW) | Math.Max(v1 & DIMENSION_MASK_COL, v2 & DIMENSION_MASK_COL);
        }

        /// <summary>
        /// Shifts the upper half down to read the row count.
        /// </summary>
        internal static int GetDimensionHeight(long dm)
        {
            return ((int)(dm >> 32));
        }

        /// <summary>
        /// Reads the low 28 bits as the column count.
        /// </summary>
        internal static int GetDimensionWidth(long dm)
        {
            return ((int)(dm & DIMENSION_MASK_COL));
        }

        #endregion

        #region Base Information

        public virtual bool IsNumericNode
        {
            get { return (false); }
        }

        public virtual bool IsBooleanNode
        {
            get { return (false); }
        }

        public virtual bool IsErrorNode
        {
            get { return (false); }
        }

        public virtual bool IsStringNode
        {
            get { return (false); }
        }

        public virtual bool IsNullNode
        {
            get { return (false); }
        }

        public virtual bool IsReferenceNode
        {
            get { return (false); }
        }

        public virtual bool IsOperatorNode
        {
            get { return (false); }
        }

        public virtual bool IsFormulaCell
        {
            get { return (false); }
        }

        #endregion

        #region IRefMode
        

        public virtual RefMode RetMode
        {
            get { return (RefMode.Value); }
        }

        public virtual RefMode GetCalculatedRetMode(FormulaCalcRelInfo relInfo)
        {
            return (RefMode.Value);
        }

        public virtual void ToArrayMode()
        {
            //Invalid
        }

        #endregion

        #region Functions

        public virtual object ToCustomFunctionParam(FormulaCalcRelInfo relInfo)
        {
            return NodeValue;
        }

        public virtual bool ArrayEquivalent(FormulaCalcRelInfo relInfo)
        {
            return false;
        }

        /// <summary>
        /// A plain node is already its own result.
        /// </summary>
        public virtual IFormulaCalcNode Calculate(FormulaCalcRelInfo relInfo)
        {
            return (this);
        }

        public virtual IFormulaCalcNode CalculateForArray(FormulaCalcRelInfo relInfo)
        {
            return (this);
        }

        public virtual IFormulaCalcNode GetSingleValue(FormulaCalcRelInfo relInfo)
        {
            return (this);
        }

        public virtual bool SimpleValue
        {
            get { return (true); }
        }

        public virtual bool HasCalculation { get { return (false); } }

        public virtual bool IsSingle(FormulaCalcRelInfo relInfo, int options)
        {
            return (true);
        }

        public virtual bool IsSingleRow(FormulaCalcRelInfo relInfo, int options)
        {
            return (true);
        }

        public virtual bool IsSingleColumn(FormulaCalcRelInfo relInfo, int options)
        {
            return (true);
        }

        /// <summary>
        /// Returning DIMENSION_SINGLE makes CombineDimension give this node the other operand's
        /// size.
        /// </summary>
        public virtual long GetDimension(FormulaCalcRelInfo relInfo, int options)
        {
            return (DIMENSION_SINGLE);
        }


        /// <summary>
        /// rangeInfo is an output array: a scalar reports one row at index 0 and one column at
        /// index 1 and returns itself, so callers must pass at least two elements.
        /// </summary>
        public virtual IFormulaCalcNode GetItem(int[] rangeInfo, FormulaCalcRelInfo relInfo, int options)
        {
            rangeInfo[0] = 1;
            rangeInfo[1] = 1;

            return (this);
        }

        /// <summary>
        /// Reports a single row in rowInfo[0]; the scalar itself serves as that row.
        /// </summary>
        public virtual IFormulaCalcNode GetRow(int[] rowInfo, FormulaCalcRelInfo relInfo, int options)
        {
            rowInfo[0] = 1;

            return (this);
        }

        public virtual IFormulaCalcNode GetColumn(int[] columnInfo, FormulaCalcRelInfo relInfo, int options)
        {
            columnInfo[0] = 1;

            return (this);
        }

        /// <summary>
        /// Wraps this node as a single-value range in Value mode.
        /// </summary>
        public virtual IRangeDataWrapperFormulaNode GetRangeDataWrapper(FormulaCalcRelInfo relInfo, int options)
        {
            return new RangeDataWrapperSingle(this, RefMode.Value, this.NodeType, false);
        }
        
        #region Value Cast

        /// <summary>
        /// Simple values yield null here. Other nodes are reduced with GetSingleValue and the
        /// conversion is delegated to that result. If the result is this same node, null is
        /// returned, which keeps this base method from calling itself forever.
        /// </summary>
        public virtual FormulaCalcNodeDouble ToDoubleValue(FormulaCalcRelInfo relInfo, FormulaValueAcceptedType type)
        {
            if (this.SimpleValue)
                return (null);

            IFormulaCalcNode result = GetSingleValue(relInfo);

            if(result != this)
                return (result.ToDoubleValue(relInfo, type));

            return (null);
        }

        public virtual FormulaCalcNodeString ToStringValue(FormulaCalcRelInfo relInfo)
        {
            if (this.SimpleValue)
                return (null);

            IFormulaCalcNode result = GetSingleValue(relInfo);

            if (result != this)
                return (result.ToStringValue(relInfo));

            return (null);
        }

        /// <summary>
        /// Same reduce-then-delegate path, producing a boolean node.
        /// </summary>
        public virtual FormulaNodeBoolean ToBooleanValue(FormulaCalcRelInfo relInfo)
        {
            if (this.SimpleValue)
                return (null);

            IFormulaCalcNode result = GetSingleValue(relInfo);

            if (result != this)
                return (result.ToBooleanValue(relInfo));

            return (null);
        }

        #endregion

        #endregion

        #region Debug

        /// <summary>
        /// Resets the indent of relInfo first so the text starts at the outermost level; a null
        /// relInfo goes straight through to the StringBuilder overload.
        /// </summary>
        public virtual string ToString(FormulaBuildRelInfo relInfo)
        {
            if(relInfo != null)
                relInfo.ResetIndent();
            
            StringBuilder sb = new StringBuilder();

            this.ToString(sb, relInfo);

            return (sb.ToString());
        }

        /// <summary>
        /// Debug text built with no relation info.
        /// </summary>
        public override string ToString()
        {
            return ToString(null);
        }

        #endregion

        #region IValuesCache

        public virtual bool AcceptCache
        {
            get { return false; }
        }

        /// <summary>
        /// Base nodes keep no cache, so this does nothing.
        /// </summary>
        public virtual void Cache(bool recursive)
        {
        }

        /// <summary>
        /// Always null; assigned values are discarded.
        /// </summary>
        public virtual FormulaNodeValuesCache ValuesCache
        {
            get { return null; }
            set 
            {
                //not valid
            }
        }


        public virtual bool UpdateCache(FormulaCalcRelInfo relInfo, int flag)
        {
            return false;
        }
        #endregion

        #region IShareableNode 成员

        public virtual ShareableDimensionType GetShareableDimensionType(FormulaCalcRelInfo relInfo, bool useRange)
        {
            return ShareableDimensionType.All;
        }

        public virtual bool Shift(FormulaCalcRelInfo relInfo, int origRow, int origCol, bool useRange)
        {
            return (false);
        }


        public virtual bool NeedRecursiveCalculation(FormulaCalcRelInfo relInfo, bool useRange)
        {
            return false;
        }


        #endregion

        #region IShareableNode 成员


        /// <summary>
        /// Returns the same instance rather than a copy, whatever the flags.
        /// </summary>
        public virtual IFormulaCalcNode DeepClone(int cloneFlags)
        {
            return this;
        }

        #endregion

        #region IShareableNode 成员


        public virtual void Discharge()
        {
        }

        #endregion

        #region IShareableNode 成员

        public virtual NodeValueVolatileType CheckVolatile(FormulaCalcRelInfo relInfo, int options)
        {
            return NodeValueVolatileType.None;
        }
        #endregion


        #region IShareableNode 成员

        public virtual IFormulaCalcNode ToExternalLinked(FormulaCalcRelInfo relInfo, int supbookIndex, Workbook linkedWorkbook)
        {
            return this;
        }
        #endregion

        #region IFormulaCalcNode 成员

        /// <summary>
        /// Nodes match only when NodeType is the same and their NodeValue objects are either both
        /// null or Equals each other. another must not be null, because its NodeType is read first.
        /// </summary>
        public virtual bool EqualsValue(IFormulaCalcNode another)
        {
            if (another.NodeType != this.NodeType)
                return false;

            object v1 = this.NodeValue;
            object v2 = another.NodeValue;

            if (v1 == null)
            {
                if (v2 != null)
                    return false;
            }
            else
            {
                if (v2 == null)
                    return false;

                if (!v1.Equals(v2))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns this node when it matches toFind, else null.
        /// </summary>
        public virtual IFormulaCalcNode FindEqualsValue(IFormulaCalcNode toFind)
        {
            if (this.EqualsValue(toFind))
                return this;

            return null;
        }

        #endregion

        #region IComparable

        /// <summary>
        /// Nodes must be calculated down to plain values before they are compared. This base throws
        /// a formula CellsException, so every node type that takes part in comparisons must
        /// override it.
        /// </summary>
        public virtual int CompareTo(object another)
        {
            throw new CellsException(ExceptionType.Formula, "Internal error: items should not be compared before being calculated to plain value");
        }

        #endregion

        #region IFormulaCalcNode 成员

        public virtual void ProcessChildren(IFormulaCalcNodeHandler visitor)
        {
        }

        #endregion
    }
}
