/*
 * Evaluates the comparison operators =, <>, <, <=, > and >= and builds criteria objects that apply
 * the same comparisons to cell values. Each nested operator supplies its token, text and a Check
 * that turns a three-way result (left below, equal to or above right) into TRUE or FALSE. The
 * shared CalculateOpr reduces both operands to single values, returns the first error and
 * dispatches on the right operand's type to the static Compare helpers, while = and <> use
 * EqualsCriteria. For array formulas GetRangeDataWrapper pairs ranges and single values into
 * wrappers, preferring a criteria wrapper when a reference meets a single value. The criteria
 * classes reuse those helpers, with an option bit recording the compatibility mode that relInfo
 * reports.
 */
namespace Aspose.Cells.FormulaModel
{
    using Aspose.Cells.CellsSs;
    using Aspose.Cells.Internal.Porting;
    using Aspose.Cells.Internal;
    using System;
    using System.Text;

    /// <summary>
    /// Base for the comparison operators. As an ICriteriaFactory it turns an operator token plus a
    /// key value into a Criteria with that comparison. As an ICompareOperator it exposes Check and
    /// the operator to use when the operands swap places.
    /// </summary>
    internal abstract class FormulaCalcNodeOperatorCompare : FormulaCalcNodeOperatorTwo, ICompareOperator, ICriteriaFactory
    {
        /// <summary>
        /// Maps a compare result to the operator's answer. Every override reads the result only by
        /// its sign, so 1 and 5 give the same outcome. For example GE accepts 0 and 1, and LT
        /// accepts only negatives.
        /// </summary>
        public abstract bool Check(int compareResult);

        /// <summary>
        /// Returns a new operator with no operands that gives the same answer when the two operands
        /// trade places. GE and LE map to each other, as do GT and LT, while EQ and NE map to
        /// themselves.
        /// </summary>
        public abstract ICompareOperator DeriveSwitchInstance();

        /// <summary>
        /// Builds a mirrored node, so A&gt;B becomes B&lt;A with the same value. The new node
        /// refers to this node's child nodes rather than copies of them, and this node itself is
        /// left unchanged.
        /// </summary>
        internal FormulaCalcNodeOperatorCompare SwitchChildren()
        {
            FormulaCalcNodeOperatorCompare oppo = (FormulaCalcNodeOperatorCompare) this.DeriveSwitchInstance();
            oppo._left = this._right;
            oppo._right = this._left;
            return oppo;
        }

        /// <summary>
        /// EQ overrides this and IsExactMatch to true, and NE overrides IsNE and IsExactMatch. The
        /// four ordering operators keep false for all three.
        /// </summary>
        public virtual bool IsEQ =>
            false;

        public virtual bool IsNE =>
            false;

        public virtual bool IsExactMatch =>
            false;

        /// <summary>
        /// All six comparison operators report true, since GetCriteria can turn each of them, with
        /// a key value, into a Criteria.
        /// </summary>
        public override bool IsCriteria =>
            true;

        /// <summary>
        /// Each factory returns a fresh node with no operands set. The concrete classes are
        /// private, so outside code reaches them only through these methods or through
        /// CreateInstance and DeriveSwitchInstance.
        /// </summary>
        public static FormulaCalcNodeOperatorCompare CreateInstanceEQ() => 
            new FormulaCalcNodeOperatorEQ();

        public static FormulaCalcNodeOperatorCompare CreateInstanceGE() => 
            new FormulaCalcNodeOperatorGE();

        public static FormulaCalcNodeOperatorCompare CreateInstanceGT() => 
            new FormulaCalcNodeOperatorGT();

        public static FormulaCalcNodeOperatorCompare CreateInstanceLE() => 
            new FormulaCalcNodeOperatorLE();

        public static FormulaCalcNodeOperatorCompare CreateInstanceLT() => 
            new FormulaCalcNodeOperatorLT();

        public static FormulaCalcNodeOperatorCompare CreateInstanceNE() => 
            new FormulaCalcNodeOperatorNE();

        /// <summary>
        /// Left is evaluated before right, and an error on the left is returned without evaluating
        /// the right. The right value then acts as the criteria the left value is compared with, so
        /// the helper result reads as left relative to right. Example: TRUE&gt;FALSE takes the
        /// Boolean branch, Compare(TRUE, false) returns 1, and GT's Check(1) gives TRUE. EQ and NE
        /// replace this method with their own.
        /// </summary>
        protected override IFormulaCalcNode CalculateOpr(FormulaCalcRelInfo relInfo)
        {
            IFormulaCalcNode leftNode = this._left.GetSingleValue(relInfo);
            if (leftNode.IsErrorNode)
            {
                return leftNode;
            }
            IFormulaCalcNode rightNode = this._right.GetSingleValue(relInfo);
            if (rightNode.IsErrorNode)
            {
                return rightNode;
            }
            // Stays 0 when both sides resolve to the very same node instance, so =, >= and <= give
            // TRUE without any type dispatch.
            int compareResult = 0;
            if (!ReferenceEquals(leftNode, rightNode))
            {
                switch (rightNode.NodeType)
                {
                    case FormulaNodeType.Boolean:
                        compareResult = Compare(leftNode, ((FormulaNodeBoolean) rightNode).BooleanValue, relInfo.IsCalculatedConsistentWithLotus());
                        break;

                    case FormulaNodeType.Double:
                        compareResult = Compare(leftNode, ((FormulaCalcNodeDouble) rightNode).DoubleValue, relInfo.IsCalculatedConsistentWithLotus());
                        break;

                    case FormulaNodeType.String:
                        compareResult = Compare(leftNode, (FormulaCalcNodeString) rightNode, relInfo);
                        break;

                    case FormulaNodeType.Null:
                        compareResult = CompareByNull(leftNode, relInfo.IsCalculatedConsistentWithLotus());
                        break;

                    // A right operand of any other type counts as left below right (-1), so <, <=
                    // and <> return TRUE. The message is written only when debugging is on in the
                    // calculation options.
                    default:
                        if (relInfo.Cache.CalcOptions.DebugOptions.Debug)
                        {
                            relInfo.Debug("Unsupported node type to compare for Operator: " + rightNode.NodeType.ToString());
                        }
                        compareResult = -1;
                        break;
                }
            }
            // Returns the shared TRUE and FALSE instances rather than allocating new result nodes.
            return (this.Check(compareResult) ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance);
        }

        /// <summary>
        /// Builds the per-cell result when the comparison runs over ranges. Only an array formula
        /// that is not cached for sharing and not already in array wrap mode takes the custom path;
        /// anything else goes to the base implementation. A reference on the left is resolved
        /// first, so an error, a single cell or a single right value can be handled without reading
        /// the whole range cell by cell.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetRangeDataWrapper(FormulaCalcRelInfo relInfo, int options)
        {
            IRangeDataWrapperFormulaNode rightData;
            if ((relInfo.CacheForShare || !relInfo.IsArrayFormula) || RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                return base.GetRangeDataWrapper(relInfo, options);
            }
            // Forces value mode for both operands, so references are read as values from here on.
            options = RangeDataWrapperUtil.UpdateWrapMode(options, RefMode.Value);
            IRangeDataWrapperFormulaNode leftData = this._left.GetRangeDataWrapper(relInfo, options);
            // Resolving a left reference can yield an error, a one-cell reference, or a multi-cell
            // reference that supports criteria lookups. Each of these is handled below.
            if (leftData.BaseType == FormulaNodeType.Reference)
            {
                IFormulaCalcNode leftNode = FormulaNodeValueUtil.RequireReferenceForRangeDataWrapper(this._left, relInfo);
                // A left error spreads over the result. It becomes one error value if the right
                // side is a single cell; otherwise it becomes an empty wrapper sized by the right
                // side's height and width that carries the error. Example: an error against a 3x2
                // right range gives a 3x2 wrapper.
                if (leftNode.IsErrorNode)
                {
                    long dimension = this._right.GetDimension(relInfo, options);
                    return ((dimension == DIMENSION_SINGLE) ? new RangeDataWrapperSingle(leftNode, RefMode.Value, FormulaNodeType.Operator, false) : new RangeDataWrapperEmpty(leftNode, RefMode.Value, FormulaNodeType.Operator, FormulaCalcNodeAbstract.GetDimensionHeight(dimension), FormulaCalcNodeAbstract.GetDimensionWidth(dimension)));
                }
                if (leftNode.IsReferenceNode)
                {
                    // A one-cell reference is treated as a single left value and compared with the
                    // right operand in BuildWrapperForSingleLeft.
                    if (leftNode.IsSingle(relInfo, options))
                    {
                        return this.BuildWrapperForSingleLeft(leftNode.GetSingleValue(relInfo), relInfo, options);
                    }
                    rightData = this._right.GetRangeDataWrapper(relInfo, options);
                    // A range on the left meets one value on the right. The right value becomes
                    // the key of a criteria carrying this operator's own token, so each left cell
                    // is tested as cell-op-key; for example A1:A5>3 becomes the criteria >3 over
                    // A1:A5. When the reference returns no criteria wrapper (null), a combined
                    // wrapper applies the operator cell by cell against that one value.
                    if (rightData.Single)
                    {
                        rightData.IsIdle = true;
                        IFormulaCalcNode rSingle = rightData.GetValue(0, 0).GetSingleValue(relInfo);
                        rightData = ((FormulaCalcNodeReference) leftNode).GetCriteriaDataWrapper(relInfo, this.GetCriteria(base.TokenId, rSingle.GetSingleValue(relInfo), relInfo), 5);
                        if (rightData != null)
                        {
                            return rightData;
                        }
                        return new RangeDataWrapperCombinedWithAlg(RefMode.Value, FormulaNodeType.Operator, leftNode.GetRangeDataWrapper(relInfo, options), new CombinedAlgorithmOperatorLeftWrapper(relInfo, this, relInfo.BaseRow, relInfo.BaseColumn, rSingle), relInfo);
                    }
                    // Both sides are multi-cell, so their wrappers are merged through an algorithm
                    // that is given this operator and the formula's base row and column.
                    return RangeDataWrapperUtil.GetCombinedWrapper(RefMode.Value, FormulaNodeType.Operator, leftNode.GetRangeDataWrapper(relInfo, options), rightData, relInfo, new CombinedAlgorithmOperatorTwo(relInfo, this, relInfo.BaseRow, relInfo.BaseColumn));
                }
            }
            // Reached when the left side is not a reference, or when its resolved node is neither
            // an error nor a reference. From here the already built left wrapper is used.
            if (leftData.Single)
            {
                leftData.IsIdle = true;
                return this.BuildWrapperForSingleLeft(leftData.GetValue(0, 0).GetSingleValue(relInfo), relInfo, options);
            }
            rightData = this._right.GetRangeDataWrapper(relInfo, options);
            // An error on the right yields an empty wrapper with the left side's row and column
            // counts. It carries the right wrapper's value at (0,0), which is the error.
            if (rightData.BaseType == FormulaNodeType.Error)
            {
                rightData.IsIdle = true;
                return new RangeDataWrapperEmpty(rightData.GetValue(0, 0), RefMode.Value, FormulaNodeType.Operator, leftData.RowCount, leftData.ColumnCount);
            }
            // A single right value is applied to each left cell through the left-wrapper
            // algorithm. No criteria is tried here, because the left side is not a reference.
            if (rightData.Single)
            {
                rightData.IsIdle = true;
                return new RangeDataWrapperCombinedWithAlg(RefMode.Value, FormulaNodeType.Operator, leftData, new CombinedAlgorithmOperatorLeftWrapper(relInfo, this, relInfo.BaseRow, relInfo.BaseColumn, rightData.GetValue(0, 0)), relInfo);
            }
            return RangeDataWrapperUtil.GetCombinedWrapper(RefMode.Value, FormulaNodeType.Operator, leftData, rightData, relInfo, new CombinedAlgorithmOperatorTwo(relInfo, this, relInfo.BaseRow, relInfo.BaseColumn));
        }

        /// <summary>
        /// Handles a single left value against any right operand. Unlike CalculateOpr, an error
        /// from a right reference is checked before an error in the left value, so when both fail
        /// the right error is returned.
        /// </summary>
        private IRangeDataWrapperFormulaNode BuildWrapperForSingleLeft(IFormulaCalcNode ln, FormulaCalcRelInfo relInfo, int options)
        {
            IRangeDataWrapperFormulaNode rightData = this._right.GetRangeDataWrapper(relInfo, options);
            if (rightData.BaseType == FormulaNodeType.Reference)
            {
                IFormulaCalcNode rn = FormulaNodeValueUtil.RequireReferenceForRangeDataWrapper(this._right, relInfo);
                if (rn.IsErrorNode)
                {
                    return new RangeDataWrapperSingle(rn, RefMode.Value, FormulaNodeType.Operator, false);
                }
                if (ln.IsErrorNode)
                {
                    // The left error is spread over the right reference's dimensions, or returned
                    // as one value if that reference is a single cell.
                    long dimension = rn.GetDimension(relInfo, options);
                    return ((dimension == DIMENSION_SINGLE) ? new RangeDataWrapperSingle(ln, RefMode.Value, FormulaNodeType.Operator, false) : new RangeDataWrapperEmpty(ln, RefMode.Value, FormulaNodeType.Operator, FormulaCalcNodeAbstract.GetDimensionHeight(dimension), FormulaCalcNodeAbstract.GetDimensionWidth(dimension)));
                }
                if (rn.IsReferenceNode)
                {
                    if (rn.IsSingle(relInfo, options))
                    {
                        return this.BuildSingle(ln, rn);
                    }
                    // Here the key is the left operand and the range cells are the right one. The
                    // criteria built from the left key is therefore converted with
                    // DeriveSwitchInstance before it is applied to the right range's cells. A null
                    // result falls through to the generic paths below.
                    IRangeDataWrapperFormulaNode dataCriteria = ((FormulaCalcNodeReference) rn).GetCriteriaDataWrapper(relInfo, (Criteria) this.GetCriteria(base.TokenId, ln.GetSingleValue(relInfo), relInfo).DeriveSwitchInstance(), 5);
                    if (dataCriteria != null)
                    {
                        return dataCriteria;
                    }
                }
            }
            // A single right value makes the whole result one cell: a new operator node holding
            // both values.
            if (rightData.Single)
            {
                rightData.IsIdle = true;
                return this.BuildSingle(ln, rightData.GetValue(0, 0));
            }
            // Otherwise the fixed left value is applied against each cell of the right wrapper,
            // through the right-wrapper algorithm.
            return new RangeDataWrapperCombinedWithAlg(RefMode.Value, FormulaNodeType.Operator, rightData, new CombinedAlgorithmOperatorRightWrapper(relInfo, this, relInfo.BaseRow, relInfo.BaseColumn, ln), relInfo);
        }

        /// <summary>
        /// Creates a fresh node of the same operator kind whose children are the values already
        /// resolved. Evaluating it later therefore compares those values without re-evaluating the
        /// original operands. Cache(false) is called on it before it is wrapped as a single value.
        /// </summary>
        private IRangeDataWrapperFormulaNode BuildSingle(IFormulaCalcNode l, IFormulaCalcNode r)
        {
            FormulaCalcNodeOperatorCompare instance = (FormulaCalcNodeOperatorCompare) this.CreateInstance();
            instance._left = l;
            instance._right = r;
            instance.Cache(false);
            return new RangeDataWrapperSingle(instance, RefMode.Value, FormulaNodeType.Operator, false);
        }

        /// <summary>
        /// The typed factories give the same result as GetCriteria for a known key type, without a
        /// type switch. Every string criteria here passes no GlobalizationSettings, and the error
        /// criteria takes no compatibility flag.
        /// </summary>
        public Criteria GetNumberCriteria(byte oprToken, double key, FormulaCalcRelInfo relInfo) => 
            new OprCriteriaNumber(oprToken, key, relInfo.IsCalculatedConsistentWithLotus());

        public Criteria GetStringCriteria(byte oprToken, FormulaCalcNodeString key, FormulaCalcRelInfo relInfo) => 
            new OprCriteriaString(oprToken, key, null, relInfo.IsCalculatedConsistentWithLotus());

        public Criteria GetStringCriteria(byte oprToken, string key, FormulaCalcRelInfo relInfo) => 
            new OprCriteriaString(oprToken, key, null, relInfo.IsCalculatedConsistentWithLotus());

        public Criteria GetBooleanCriteria(byte oprToken, bool key, FormulaCalcRelInfo relInfo) => 
            new OprCriteriaBoolean(oprToken, key, relInfo.IsCalculatedConsistentWithLotus());

        public Criteria GetErrorCriteria(byte oprToken, FormulaNodeError key, FormulaCalcRelInfo relInfo) => 
            new CriteriaError(oprToken, key);

        public Criteria GetNullCriteria(byte oprToken, FormulaCalcRelInfo relInfo) => 
            new OprCriteriaNull(oprToken, relInfo.IsCalculatedConsistentWithLotus());

        /// <summary>
        /// Picks the criteria class from the key's node type; a key of any other type gets null.
        /// Example: token 13 (GT) with a Double key of 3 gives an OprCriteriaNumber with key 3, and
        /// a Boolean key TRUE gives an OprCriteriaBoolean.
        /// </summary>
        public Criteria GetCriteria(byte oprToken, IFormulaCalcNode key, FormulaCalcRelInfo relInfo)
        {
            switch (key.NodeType)
            {
                case FormulaNodeType.Null:
                    return new OprCriteriaNull(oprToken, relInfo.IsCalculatedConsistentWithLotus());

                case FormulaNodeType.Boolean:
                    return new OprCriteriaBoolean(oprToken, ((FormulaNodeBoolean) key).BooleanValue, relInfo.IsCalculatedConsistentWithLotus());

                case FormulaNodeType.Error:
                    return new CriteriaError(oprToken, (FormulaNodeError) key);

                case FormulaNodeType.Double:
                    return new OprCriteriaNumber(oprToken, ((FormulaCalcNodeDouble) key).DoubleValue, relInfo.IsCalculatedConsistentWithLotus());

                case FormulaNodeType.String:
                    return new OprCriteriaString(oprToken, (FormulaCalcNodeString) key, null, relInfo.IsCalculatedConsistentWithLotus());
            }
            return null;
        }

        /// <summary>
        /// Three-way compare of a value against a Boolean criteria, read as value relative to
        /// criteria. Outside compatibility mode, numbers and strings rank below any Boolean (-1),
        /// an error ranks above it (1), and a blank equals FALSE but ranks below TRUE. In
        /// compatibility mode a number is compared with 1 for TRUE or 0 for FALSE, and a string
        /// equals FALSE but ranks below TRUE. Two Booleans order FALSE before TRUE: TRUE against
        /// FALSE gives 1, and FALSE against TRUE gives -1.
        /// </summary>
        internal static int Compare(IFormulaCalcNode simpleValue, bool criteria, bool consistentWithLotus)
        {
            switch (simpleValue.NodeType)
            {
                case FormulaNodeType.Double:
                    return (consistentWithLotus ? (criteria ? ((FormulaCalcNodeDouble) simpleValue).CompareToOne() : ((FormulaCalcNodeDouble) simpleValue).CompareToZero()) : -1);

                case FormulaNodeType.String:
                    return (consistentWithLotus ? (!criteria ? 0 : -1) : -1);

                case FormulaNodeType.Boolean:
                    return (((FormulaNodeBoolean) simpleValue).BooleanValue ? (criteria ? 0 : 1) : (criteria ? -1 : 0));

                case FormulaNodeType.Null:
                    return (!criteria ? 0 : -1);

                case FormulaNodeType.Error:
                    return 1;
            }
            // Any type without a branch counts as below the criteria.
            if (PalDebugUtil.DebugEnabled())
            {
                PalDebugUtil.Debug("Unsupported node type to compare with Boolean: " + simpleValue.NodeType.ToString());
            }
            return -1;
        }

        /// <summary>
        /// Equality counterpart of the Boolean Compare, used by = and &lt;&gt;. For strings,
        /// Booleans, blanks and errors it agrees with Compare returning 0. For numbers in
        /// compatibility mode it requires exactly 1.0 for TRUE or 0.0 for FALSE. Example: a blank
        /// equals FALSE but not TRUE.
        /// </summary>
        internal static bool Equals(IFormulaCalcNode simpleValue, bool criteria, FormulaCalcRelInfo relInfo)
        {
            switch (simpleValue.NodeType)
            {
                case FormulaNodeType.Double:
                    return (relInfo.IsCalculatedConsistentWithLotus() && (((FormulaCalcNodeDouble) simpleValue).DoubleValue == (criteria ? 1.0 : 0.0)));

                case FormulaNodeType.String:
                    return (relInfo.IsCalculatedConsistentWithLotus() && !criteria);

                case FormulaNodeType.Boolean:
                    return (((FormulaNodeBoolean) simpleValue).BooleanValue == criteria);

                case FormulaNodeType.Null:
                    return !criteria;

                case FormulaNodeType.Error:
                    return false;
            }
            if (relInfo.Cache.CalcOptions.DebugOptions.Debug)
            {
                PalDebugUtil.Debug("Unsupported node type to match Boolean: " + simpleValue.NodeType.ToString());
            }
            return false;
        }

        /// <summary>
        /// Three-way compare against a numeric criteria. Outside compatibility mode a Boolean or a
        /// string ranks above any number (1); inside it, a Boolean counts as 1 or 0 and a string
        /// counts as 0. A blank counts as 0 in both modes, and errors fall to the default -1.
        /// Example: in compatibility mode a string against 5 gives -1, against -2 gives 1, and
        /// against 0 gives 0.
        /// </summary>
        internal static int Compare(IFormulaCalcNode simpleValue, double criteria, bool consistentWithLotus)
        {
            switch (simpleValue.NodeType)
            {
                case FormulaNodeType.Boolean:
                    return (consistentWithLotus ? CriteriaNumber.Compare(((FormulaNodeBoolean) simpleValue).BooleanValue ? ((double) 1) : ((double) 0), criteria) : 1);

                case FormulaNodeType.String:
                    return (consistentWithLotus ? (NumberHelper.IsZero(criteria) ? 0 : ((criteria < 0.0) ? 1 : -1)) : 1);

                case FormulaNodeType.Double:
                    return CriteriaNumber.Compare(((FormulaCalcNodeDouble) simpleValue).DoubleValue, criteria);

                case FormulaNodeType.Null:
                    return (NumberHelper.IsZero(criteria) ? 0 : ((criteria < 0.0) ? 1 : -1));
            }
            if (PalDebugUtil.DebugEnabled())
            {
                PalDebugUtil.Debug("Unsupported node type to compare with Number: " + simpleValue.NodeType.ToString());
            }
            return -1;
        }

        /// <summary>
        /// Equality with a numeric criteria. Numbers use CalcMath.IsEqual rather than ==, and so
        /// does TRUE against 1.0 in compatibility mode. FALSE and blanks need NumberHelper.IsZero
        /// on the key.
        /// </summary>
        internal static bool Equals(IFormulaCalcNode simpleValue, double criteria, FormulaCalcRelInfo relInfo)
        {
            switch (simpleValue.NodeType)
            {
                case FormulaNodeType.Boolean:
                    return (relInfo.IsCalculatedConsistentWithLotus() && (!((FormulaNodeBoolean) simpleValue).BooleanValue ? NumberHelper.IsZero(criteria) : CalcMath.IsEqual(1.0, criteria)));

                // In compatibility mode a string equals the key only when the key lies strictly
                // between these two bounds. A key of 0 passes, and a key of 0.5 does not.
                case FormulaNodeType.String:
                    return (relInfo.IsCalculatedConsistentWithLotus() && ((criteria < 4.94065645841247E-324) && (criteria > -4.94065645841247E-324)));

                case FormulaNodeType.Double:
                {
                    double left = ((FormulaCalcNodeDouble) simpleValue).DoubleValue;
                    return CalcMath.IsEqual(left, criteria);
                }
                case FormulaNodeType.Null:
                    return NumberHelper.IsZero(criteria);

                case FormulaNodeType.Error:
                    return false;
            }
            if (relInfo.Cache.CalcOptions.DebugOptions.Debug)
            {
                PalDebugUtil.Debug("Unsupported node type to match Number: " + simpleValue.NodeType.ToString());
            }
            return false;
        }

        /// <summary>
        /// Three-way compare against an empty (Null) criteria. Numbers compare by their sign
        /// against zero, FALSE and blank give 0, and TRUE gives 1. An empty string gives 0 in
        /// either mode, and so does any string in compatibility mode; otherwise a non-empty string
        /// gives 1. Errors and other types also give 1.
        /// </summary>
        internal static int CompareByNull(IFormulaCalcNode simpleValue, bool consistentWithLotus)
        {
            switch (simpleValue.NodeType)
            {
                case FormulaNodeType.Double:
                    return ((FormulaCalcNodeDouble) simpleValue).CompareToZero();

                case FormulaNodeType.String:
                    return ((((FormulaCalcNodeString) simpleValue).IsEmpty || consistentWithLotus) ? 0 : 1);

                case FormulaNodeType.Boolean:
                    return (((FormulaNodeBoolean) simpleValue).BooleanValue ? 1 : 0);

                case FormulaNodeType.Null:
                    return 0;
            }
            if (PalDebugUtil.DebugEnabled())
            {
                PalDebugUtil.Debug("Unsupported node type to compare with NULL: " + simpleValue.NodeType.ToString());
            }
            return 1;
        }

        /// <summary>
        /// Equality with blank, matching CompareByNull returning 0. Zero, FALSE, blank and empty
        /// strings are equal to blank, as is any string in compatibility mode; errors never are.
        /// </summary>
        internal static bool EqualsNull(IFormulaCalcNode simpleValue, FormulaCalcRelInfo relInfo)
        {
            switch (simpleValue.NodeType)
            {
                case FormulaNodeType.Double:
                    return ((FormulaCalcNodeDouble) simpleValue).IsEqualZero();

                case FormulaNodeType.String:
                    return (((FormulaCalcNodeString) simpleValue).IsEmpty || relInfo.IsCalculatedConsistentWithLotus());

                case FormulaNodeType.Boolean:
                    return !((FormulaNodeBoolean) simpleValue).BooleanValue;

                case FormulaNodeType.Null:
                    return true;

                case FormulaNodeType.Error:
                    return false;
            }
            if (relInfo.Cache.CalcOptions.DebugOptions.Debug)
            {
                PalDebugUtil.Debug("Unsupported node type to match NULL: " + simpleValue.NodeType.ToString());
            }
            return false;
        }

        /// <summary>
        /// Three-way compare against a string criteria. Two strings use their collation keys when
        /// both carry one, and otherwise the globalization settings' compare. Outside compatibility
        /// mode numbers rank below text (-1) and Booleans above it (1). In compatibility mode a
        /// number is compared with 0 by its sign, FALSE equals the text and TRUE ranks above.
        /// Errors fall to -1.
        /// </summary>
        internal static int Compare(IFormulaCalcNode simpleValue, FormulaCalcNodeString criteria, FormulaCalcRelInfo relInfo)
        {
            switch (simpleValue.NodeType)
            {
                case FormulaNodeType.Double:
                    return (relInfo.IsCalculatedConsistentWithLotus() ? ((FormulaCalcNodeDouble) simpleValue).CompareToZero() : -1);

                case FormulaNodeType.String:
                {
                    FormulaCalcNodeString node = (FormulaCalcNodeString) simpleValue;
                    if ((node.CollationKey != null) && (criteria.CollationKey != null))
                    {
                        return node.CollationKey.CompareTo(criteria.CollationKey);
                    }
                    return relInfo.Cache.GlobalizationSettings.Compare(node.StringValue, criteria.StringValue, true);
                }
                case FormulaNodeType.Boolean:
                    return (relInfo.IsCalculatedConsistentWithLotus() ? (!((FormulaNodeBoolean) simpleValue).BooleanValue ? 0 : 1) : 1);

                case FormulaNodeType.Null:
                    // A blank equals an empty criteria, or any criteria in compatibility mode;
                    // otherwise it ranks below the text.
                    return ((criteria.IsEmpty || relInfo.IsCalculatedConsistentWithLotus()) ? 0 : -1);
            }
            if (relInfo.Cache.CalcOptions.DebugOptions.Debug)
            {
                PalDebugUtil.Debug("Unsupported node type to compare with String: " + simpleValue.NodeType.ToString());
            }
            return -1;
        }

        /// <summary>
        /// Equality with a plain string criteria. EqualsCriteria calls this when the right node is
        /// a string and the left one is not. A number equals the text only in compatibility mode
        /// and only when it is zero, and FALSE likewise only in that mode. A blank equals an empty
        /// criteria, or any criteria in compatibility mode.
        /// </summary>
        internal static bool Equals(IFormulaCalcNode simpleValue, string criteria, FormulaCalcRelInfo relInfo)
        {
            switch (simpleValue.NodeType)
            {
                case FormulaNodeType.Double:
                    return (relInfo.IsCalculatedConsistentWithLotus() && ((FormulaCalcNodeDouble) simpleValue).IsZero);

                case FormulaNodeType.String:
                    return (relInfo.Cache.GlobalizationSettings.Compare(criteria, ((FormulaCalcNodeString) simpleValue).StringValue, true) == 0);

                case FormulaNodeType.Boolean:
                    return (relInfo.IsCalculatedConsistentWithLotus() && !((FormulaNodeBoolean) simpleValue).BooleanValue);

                case FormulaNodeType.Null:
                    return ((criteria == "") || relInfo.IsCalculatedConsistentWithLotus());

                case FormulaNodeType.Error:
                    return false;
            }
            if (relInfo.Cache.CalcOptions.DebugOptions.Debug)
            {
                PalDebugUtil.Debug("Unsupported node type to compare with String: " + simpleValue.NodeType.ToString());
            }
            return false;
        }

        /// <summary>
        /// Equality test behind = and &lt;&gt;, dispatched on the right node's type with the left
        /// node as the value. The same instance counts as equal to itself before any type check,
        /// even if it is an error; otherwise an error on the right is unequal to everything. Two
        /// strings compare by collation keys when both carry one, and otherwise through the
        /// globalization settings.
        /// </summary>
        public static bool EqualsCriteria(IFormulaCalcNode node1, IFormulaCalcNode node2, FormulaCalcRelInfo relInfo)
        {
            if (ReferenceEquals(node1, node2))
            {
                return true;
            }
            switch (node2.NodeType)
            {
                case FormulaNodeType.Double:
                    return Equals(node1, ((FormulaCalcNodeDouble) node2).DoubleValue, relInfo);

                case FormulaNodeType.String:
                {
                    if (!node1.IsStringNode)
                    {
                        return Equals(node1, ((FormulaCalcNodeString) node2).StringValue, relInfo);
                    }
                    FormulaCalcNodeString left = (FormulaCalcNodeString) node1;
                    FormulaCalcNodeString right = (FormulaCalcNodeString) node2;
                    if ((left.CollationKey != null) && (right.CollationKey != null))
                    {
                        return (left.CollationKey.CompareTo(right.CollationKey) == 0);
                    }
                    return (relInfo.Cache.GlobalizationSettings.Compare(left.StringValue, right.StringValue, true) == 0);
                }
                case FormulaNodeType.Boolean:
                    return Equals(node1, ((FormulaNodeBoolean) node2).BooleanValue, relInfo);

                case FormulaNodeType.Null:
                    return EqualsNull(node1, relInfo);

                case FormulaNodeType.Error:
                    return false;
            }
            if (relInfo.Cache.CalcOptions.DebugOptions.Debug)
            {
                PalDebugUtil.Debug("Unsupported node type to compare EQ/NE: " + node2.NodeType.ToString());
            }
            return false;
        }

        /// <summary>
        /// Equality node. Its own CalculateOpr bypasses the three-way helpers and uses
        /// EqualsCriteria, so numbers compare with CalcMath.IsEqual, and two strings go through
        /// collation keys or the globalization settings.
        /// </summary>
        private class FormulaCalcNodeOperatorEQ : FormulaCalcNodeOperatorCompare
        {
            /// <summary>
            /// The criteria classes recognise equality by this token value (11) and inequality by
            /// 14. OprCriteriaNull also tests 10, 12 and 13.
            /// </summary>
            public override byte TokenId =>
                11;

            /// <summary>
            /// Equality is symmetric, so swapping the operands keeps the same operator.
            /// </summary>
            public override ICompareOperator DeriveSwitchInstance() => 
                new FormulaCalcNodeOperatorCompare.FormulaCalcNodeOperatorEQ();

            public override FormulaCalcNodeOperatorTwo CreateInstance() => 
                new FormulaCalcNodeOperatorCompare.FormulaCalcNodeOperatorEQ();

            public override FormulaTreeNodeOperatorTwo CreateTreeNodeInstance() => 
                FormulaTreeNodeOperatorTwo.CreateInstanceEQ();

            public override string OperatorString =>
                "=";

            public override void SelfToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
            {
                sb.Append("=");
            }

            /// <summary>
            /// All six comparison operators share priority 5.
            /// </summary>
            public override int Priority =>
                5;

            public override bool Check(int compareResult) => 
                (compareResult == 0);

            public override bool IsEQ =>
                true;

            public override bool IsExactMatch =>
                true;

            /// <summary>
            /// Errors are returned before equality is tested, so an error operand gives that error
            /// rather than FALSE; the left error wins when both fail.
            /// </summary>
            protected override IFormulaCalcNode CalculateOpr(FormulaCalcRelInfo relInfo)
            {
                IFormulaCalcNode leftNode = base._left.GetSingleValue(relInfo);
                if (leftNode.IsErrorNode)
                {
                    return leftNode;
                }
                IFormulaCalcNode rightNode = base._right.GetSingleValue(relInfo);
                if (rightNode.IsErrorNode)
                {
                    return rightNode;
                }
                return (FormulaCalcNodeOperatorCompare.EqualsCriteria(leftNode, rightNode, relInfo) ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance);
            }
        }

        private class FormulaCalcNodeOperatorGE : FormulaCalcNodeOperatorCompare
        {
            public override byte TokenId =>
                12;

            /// <summary>
            /// A&gt;=B is the same as B&lt;=A, so swapping the operands yields LE.
            /// </summary>
            public override ICompareOperator DeriveSwitchInstance() => 
                new FormulaCalcNodeOperatorCompare.FormulaCalcNodeOperatorLE();

            public override FormulaCalcNodeOperatorTwo CreateInstance() => 
                new FormulaCalcNodeOperatorCompare.FormulaCalcNodeOperatorGE();

            public override FormulaTreeNodeOperatorTwo CreateTreeNodeInstance() => 
                FormulaTreeNodeOperatorTwo.CreateInstanceGE();

            public override string OperatorString =>
                ">=";

            public override void SelfToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
            {
                sb.Append(">=");
            }

            public override int Priority =>
                5;

            /// <summary>
            /// Accepts equal or above, that is zero and positive results.
            /// </summary>
            public override bool Check(int compareResult) => 
                (compareResult >= 0);
        }

        private class FormulaCalcNodeOperatorGT : FormulaCalcNodeOperatorCompare
        {
            public override byte TokenId =>
                13;

            /// <summary>
            /// A&gt;B is the same as B&lt;A, so swapping the operands yields LT.
            /// </summary>
            public override ICompareOperator DeriveSwitchInstance() => 
                new FormulaCalcNodeOperatorCompare.FormulaCalcNodeOperatorLT();

            public override FormulaCalcNodeOperatorTwo CreateInstance() => 
                new FormulaCalcNodeOperatorCompare.FormulaCalcNodeOperatorGT();

            public override FormulaTreeNodeOperatorTwo CreateTreeNodeInstance() => 
                FormulaTreeNodeOperatorTwo.CreateInstanceGT();

            public override string OperatorString =>
                ">";

            public override void SelfToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
            {
                sb.Append(">");
            }

            public override int Priority =>
                5;

            public override bool Check(int compareResult) => 
                (compareResult > 0);
        }

        private class FormulaCalcNodeOperatorLE : FormulaCalcNodeOperatorCompare
        {
            public override byte TokenId =>
                10;

            /// <summary>
            /// A&lt;=B is the same as B&gt;=A, so swapping the operands yields GE.
            /// </summary>
            public override ICompareOperator DeriveSwitchInstance() => 
                new FormulaCalcNodeOperatorCompare.FormulaCalcNodeOperatorGE();

            public override FormulaCalcNodeOperatorTwo CreateInstance() => 
                new FormulaCalcNodeOperatorCompare.FormulaCalcNodeOperatorLE();

            public override FormulaTreeNodeOperatorTwo CreateTreeNodeInstance() => 
                FormulaTreeNodeOperatorTwo.CreateInstanceLE();

            public override string OperatorString =>
                "<=";

            public override void SelfToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
            {
                sb.Append("<=");
            }

            public override int Priority =>
                5;

            public override bool Check(int compareResult) => 
                (compareResult <= 0);
        }

        private class FormulaCalcNodeOperatorLT : FormulaCalcNodeOperatorCompare
        {
            public override byte TokenId =>
                9;

            /// <summary>
            /// A&lt;B is the same as B&gt;A, so swapping the operands yields GT.
            /// </summary>
            public override ICompareOperator DeriveSwitchInstance() => 
                new FormulaCalcNodeOperatorCompare.FormulaCalcNodeOperatorGT();

            public override FormulaCalcNodeOperatorTwo CreateInstance() => 
                new FormulaCalcNodeOperatorCompare.FormulaCalcNodeOperatorLT();

            public override FormulaTreeNodeOperatorTwo CreateTreeNodeInstance() => 
                FormulaTreeNodeOperatorTwo.CreateInstanceLT();

            public override string OperatorString =>
                "<";

            public override void SelfToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
            {
                sb.Append("<");
            }

            public override int Priority =>
                5;

            public override bool Check(int compareResult) => 
                (compareResult < 0);
        }

        private class FormulaCalcNodeOperatorNE : FormulaCalcNodeOperatorCompare
        {
            public override byte TokenId =>
                14;

            /// <summary>
            /// Inequality is symmetric, so swapping the operands keeps NE.
            /// </summary>
            public override ICompareOperator DeriveSwitchInstance() => 
                new FormulaCalcNodeOperatorCompare.FormulaCalcNodeOperatorNE();

            public override FormulaCalcNodeOperatorTwo CreateInstance() => 
                new FormulaCalcNodeOperatorCompare.FormulaCalcNodeOperatorNE();

            public override FormulaTreeNodeOperatorTwo CreateTreeNodeInstance() => 
                FormulaTreeNodeOperatorTwo.CreateInstanceNE();

            public override string OperatorString =>
                "<>";

            public override void SelfToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
            {
                sb.Append("<>");
            }

            public override int Priority =>
                5;

            public override bool Check(int compareResult) => 
                (compareResult != 0);

            public override bool IsNE =>
                true;

            public override bool IsExactMatch =>
                true;

            /// <summary>
            /// Negates EqualsCriteria after the same error checks, so an error operand yields that
            /// error, not TRUE.
            /// </summary>
            protected override IFormulaCalcNode CalculateOpr(FormulaCalcRelInfo relInfo)
            {
                IFormulaCalcNode leftNode = base._left.GetSingleValue(relInfo);
                if (leftNode.IsErrorNode)
                {
                    return leftNode;
                }
                IFormulaCalcNode rightNode = base._right.GetSingleValue(relInfo);
                if (rightNode.IsErrorNode)
                {
                    return rightNode;
                }
                return (FormulaCalcNodeOperatorCompare.EqualsCriteria(leftNode, rightNode, relInfo) ? FormulaNodeBoolean.FalseInstance : FormulaNodeBoolean.TrueInstance);
            }
        }

        /// <summary>
        /// Criteria for a Boolean key. The option bit records compatibility mode and is passed to
        /// Compare on every match. The All and Finite properties state in advance the outcome for
        /// whole classes of values, derived from the same Compare rules.
        /// </summary>
        private class OprCriteriaBoolean : CriteriaBoolean
        {
            /// <summary>
            /// Bit set in the base's option value when compatibility mode is on; every property
            /// below tests it with &amp;.
            /// </summary>
            private const int OPTION_LOTUS = 0x10;

            internal OprCriteriaBoolean(byte oprToken, bool key, bool lotus) : base(oprToken, key, lotus ? OPTION_LOTUS : 0)
            {
            }

            /// <summary>
            /// Builds the same criteria from src under another token; DeriveInstance uses it.
            /// </summary>
            private OprCriteriaBoolean(byte oprToken, FormulaCalcNodeOperatorCompare.OprCriteriaBoolean src) : base(oprToken, src)
            {
            }

            internal override Criteria DeriveInstance(byte oprToken) => 
                new FormulaCalcNodeOperatorCompare.OprCriteriaBoolean(oprToken, this);

            /// <summary>
            /// Outside compatibility mode every string compares -1 against a Boolean key, so
            /// Check(-1) decides. Inside it, a string equals a FALSE key (0) and ranks below a TRUE
            /// key (-1). Example: a TRUE key with the LT token matches all strings in both modes.
            /// </summary>
            public override bool MatchAllString
            {
                get
                {
                    int flag = this._optValue & OPTION_LOTUS;
                    return ((flag == 0) ? this.Check(-1) : this.Check(this.KeyValue ? -1 : 0));
                }
            }

            public override bool DenyAllString
            {
                get
                {
                    int flag = this._optValue & OPTION_LOTUS;
                    return ((flag == 0) ? !this.Check(-1) : !this.Check(this.KeyValue ? -1 : 0));
                }
            }

            /// <summary>
            /// Outside compatibility mode every number ranks below a Boolean, so Check(-1) decides.
            /// Inside it, numbers compare by value against 1 or 0 and can go either way, so the
            /// answer is false.
            /// </summary>
            public override bool MatchAllNumber
            {
                get
                {
                    int flag = this._optValue & OPTION_LOTUS;
                    return ((flag == 0) && this.Check(-1));
                }
            }

            /// <summary>
            /// Likewise, all numbers are denied only outside compatibility mode when Check(-1)
            /// fails, for example under GT.
            /// </summary>
            public override bool DenyAllNumber
            {
                get
                {
                    int flag = this._optValue & OPTION_LOTUS;
                    return ((flag == 0) ? !this.Check(-1) : false);
                }
            }

            /// <summary>
            /// In compatibility mode with the equality token, exactly one number can match: 1 for a
            /// TRUE key, 0 for a FALSE key.
            /// </summary>
            public override double[] FiniteMatchedNumeric
            {
                get
                {
                    int flag = this._optValue & OPTION_LOTUS;
                    if ((flag != 0) && (this.TokenId == 11))
                    {
                        double[] numArray = new double[1];
                        numArray[0] = this.KeyValue ? 1.0 : ((double) 0);
                        return numArray;
                    }
                    return null;
                }
            }

            /// <summary>
            /// Mirror for inequality: in compatibility mode the one number denied is 1 for a TRUE
            /// key or 0 for a FALSE key.
            /// </summary>
            public override double[] FiniteDeniedNumeric
            {
                get
                {
                    int flag = this._optValue & OPTION_LOTUS;
                    if ((flag != 0) && (this.TokenId == 14))
                    {
                        double[] numArray = new double[1];
                        numArray[0] = this.KeyValue ? 1.0 : ((double) 0);
                        return numArray;
                    }
                    return null;
                }
            }

            /// <summary>
            /// Raw cell values are converted to a node first, so matching follows the same Compare
            /// as the formula operators.
            /// </summary>
            public override bool Match(CellsSs.RawCellValueType plainType, object plainValue) => 
                this.Check(FormulaCalcNodeOperatorCompare.Compare(FormulaNodeValueUtil.PlainValueToFormulaCalcNode(plainType, plainValue), this.KeyValue, (this._optValue & OPTION_LOTUS) != 0));

            public override bool Match(IFormulaCalcNode simpleValue) => 
                this.Check(FormulaCalcNodeOperatorCompare.Compare(simpleValue, this.KeyValue, (this._optValue & OPTION_LOTUS) != 0));
        }

        /// <summary>
        /// Criteria for an empty key, matched through CompareByNull with the option bit as the
        /// compatibility flag.
        /// </summary>
        private class OprCriteriaNull : CriteriaNull
        {
            private const int OPTION_LOTUS = 0x10;

            internal OprCriteriaNull(byte oprToken, bool lotus) : base(oprToken, lotus ? OPTION_LOTUS : 0)
            {
            }

            private OprCriteriaNull(byte oprToken, FormulaCalcNodeOperatorCompare.OprCriteriaNull src) : base(oprToken, src)
            {
            }

            internal override Criteria DeriveInstance(byte oprToken) => 
                new FormulaCalcNodeOperatorCompare.OprCriteriaNull(oprToken, this);

            /// <summary>
            /// In compatibility mode every string compares 0 against blank, so Check(0) decides for
            /// all of them. Outside it the answer is true only for token 12 (&gt;=): empty strings
            /// give 0 and others give 1, and &gt;= accepts both.
            /// </summary>
            public override bool MatchAllString
            {
                get
                {
                    int flag = this._optValue & OPTION_LOTUS;
                    return ((flag == 0) ? (this.TokenId == 12) : this.Check(0));
                }
            }

            /// <summary>
            /// Outside compatibility mode this reports true for every token except 12; inside it,
            /// it is the negation of Check(0).
            /// </summary>
            public override bool DenyAllString
            {
                get
                {
                    int flag = this._optValue & OPTION_LOTUS;
                    return ((flag == 0) ? !(this.TokenId == 12) : !this.Check(0));
                }
            }

            /// <summary>
            /// Outside compatibility mode, = (11) and &lt;= (10) accept only the empty string among
            /// strings, since non-empty strings give 1 against blank.
            /// </summary>
            public override string[] FiniteMatchedString
            {
                get
                {
                    int flag = this._optValue & OPTION_LOTUS;
                    if (flag == 0)
                    {
                        byte t = this.TokenId;
                        if ((t == 11) || (t == 10))
                        {
                            return new string[] { "" };
                        }
                    }
                    return null;
                }
            }

            /// <summary>
            /// Outside compatibility mode, &lt;&gt; (14) and &gt; (13) reject only the empty
            /// string: non-empty strings give 1 and pass, while the empty string gives 0 and fails.
            /// </summary>
            public override string[] FiniteDeniedString
            {
                get
                {
                    int flag = this._optValue & OPTION_LOTUS;
                    if (flag == 0)
                    {
                        byte t = this.TokenId;
                        if ((t == 14) || (t == 13))
                        {
                            return new string[] { "" };
                        }
                    }
                    return null;
                }
            }

            /// <summary>
            /// With =, only the number 0 can equal blank, in either mode. The new one-element array
            /// holds its default 0.0.
            /// </summary>
            public override double[] FiniteMatchedNumeric
            {
                get
                {
                    if (this.TokenId != 11)
                    {
                        return null;
                    }
                    double[] numArray = new double[1];
                    return numArray;
                }
            }

            /// <summary>
            /// With &lt;&gt;, only the number 0 is denied, in either mode.
            /// </summary>
            public override double[] FiniteDeniedNumeric
            {
                get
                {
                    if (this.TokenId != 14)
                    {
                        return null;
                    }
                    double[] numArray = new double[1];
                    return numArray;
                }
            }

            public override bool Match(CellsSs.RawCellValueType plainType, object plainValue) => 
                this.Check(FormulaCalcNodeOperatorCompare.CompareByNull(FormulaNodeValueUtil.PlainValueToFormulaCalcNode(plainType, plainValue), (this._optValue & OPTION_LOTUS) != 0));

            public override bool Match(IFormulaCalcNode simpleValue) => 
                this.Check(FormulaCalcNodeOperatorCompare.CompareByNull(simpleValue, (this._optValue & OPTION_LOTUS) != 0));
        }

        /// <summary>
        /// Criteria for a numeric key. Its option bit uses the value 0x1000, where the other
        /// criteria classes use 0x10.
        /// </summary>
        private class OprCriteriaNumber : CriteriaNumber
        {
            private const int OPTION_LOTUS = 0x1000;

            internal OprCriteriaNumber(byte oprToken, double key, bool lotus) : base(oprToken, key, lotus ? OPTION_LOTUS : 0)
            {
            }

            private OprCriteriaNumber(byte oprToken, FormulaCalcNodeOperatorCompare.OprCriteriaNumber src) : base(oprToken, src)
            {
            }

            internal override Criteria DeriveInstance(byte oprToken) => 
                new FormulaCalcNodeOperatorCompare.OprCriteriaNumber(oprToken, this);

            /// <summary>
            /// In compatibility mode a string counts as 0, so the key's sign fixes its result: 0
            /// for a zero key, 1 for a negative key, -1 for a positive one. Outside that mode
            /// strings rank above numbers (1). Example: key 5 with &lt; matches every string in
            /// compatibility mode and none outside it.
            /// </summary>
            public override bool MatchAllString
            {
                get
                {
                    int flag = this._optValue & OPTION_LOTUS;
                    if (flag != 0)
                    {
                        return (base.IsZeroKey ? this.Check(0) : this.Check((this._key < 0.0) ? 1 : -1));
                    }
                    return this.Check(1);
                }
            }

            public override bool DenyAllString
            {
                get
                {
                    int flag = this._optValue & OPTION_LOTUS;
                    if (flag != 0)
                    {
                        return (base.IsZeroKey ? !this.Check(0) : !this.Check((this._key < 0.0) ? 1 : -1));
                    }
                    return !this.Check(1);
                }
            }

            /// <summary>
            /// Converts the raw cell value and applies the same Compare as the formula operator,
            /// with the key as the criteria.
            /// </summary>
            public override bool Match(CellsSs.RawCellValueType plainType, object plainValue)
            {
                IFormulaCalcNode left = FormulaNodeValueUtil.PlainValueToFormulaCalcNode(plainType, plainValue);
                return this.Check(FormulaCalcNodeOperatorCompare.Compare(left, this._key, (this._optValue & OPTION_LOTUS) != 0));
            }

            public override bool Match(IFormulaCalcNode simpleValue) => 
                this.Check(FormulaCalcNodeOperatorCompare.Compare(simpleValue, this._key, (this._optValue & OPTION_LOTUS) != 0));
        }

        /// <summary>
        /// Criteria for a string key. Strings go through MatchValue, while numbers and Booleans
        /// follow the same rules as Compare with a string criteria.
        /// </summary>
        private class OprCriteriaString : CriteriaString
        {
            private const int OPTION_LOTUS = 0x10;

            internal OprCriteriaString(byte oprToken, string key, GlobalizationSettings globalization, bool lotus) : base(oprToken, key, 0, globalization, lotus ? OPTION_LOTUS : 0)
            {
            }

            internal OprCriteriaString(byte oprToken, FormulaCalcNodeString key, GlobalizationSettings globalization, bool lotus) : base(oprToken, key, 0, globalization, lotus ? OPTION_LOTUS : 0)
            {
            }

            private OprCriteriaString(byte oprToken, FormulaCalcNodeOperatorCompare.OprCriteriaString src) : base(oprToken, src)
            {
            }

            internal override Criteria DeriveInstance(byte oprToken) => 
                new FormulaCalcNodeOperatorCompare.OprCriteriaString(oprToken, this);

            /// <summary>
            /// Outside compatibility mode numbers rank below any text, so Check(-1) applies to all
            /// of them. Inside it, they compare against 0 by sign and vary.
            /// </summary>
            public override bool MatchAllNumber
            {
                get
                {
                    int flag = this._optValue & OPTION_LOTUS;
                    return ((flag == 0) && this.Check(-1));
                }
            }

            public override bool DenyAllNumber
            {
                get
                {
                    int flag = this._optValue & OPTION_LOTUS;
                    return ((flag == 0) ? !this.Check(-1) : false);
                }
            }

            /// <summary>
            /// In compatibility mode with =, only the number 0 can match text. The array's default
            /// element is 0.0.
            /// </summary>
            public override double[] FiniteMatchedNumeric
            {
                get
                {
                    int flag = this._optValue & OPTION_LOTUS;
                    if ((flag != 0) && (this.TokenId == 11))
                    {
                        double[] numArray = new double[1];
                        return numArray;
                    }
                    return null;
                }
            }

            /// <summary>
            /// In compatibility mode with &lt;&gt;, the one number denied is 0.
            /// </summary>
            public override double[] FiniteDeniedNumeric
            {
                get
                {
                    int flag = this._optValue & OPTION_LOTUS;
                    if ((flag != 0) && (this.TokenId == 14))
                    {
                        double[] numArray = new double[1];
                        return numArray;
                    }
                    return null;
                }
            }

            /// <summary>
            /// Converts the raw value to a node and passes it to the node overload.
            /// </summary>
            public override bool Match(CellsSs.RawCellValueType plainType, object plainValue) => 
                this.Match(FormulaNodeValueUtil.PlainValueToFormulaCalcNode(plainType, plainValue));

            /// <summary>
            /// Example outside compatibility mode with key "abc": a number gives -1, so &lt;
            /// matches it. A Boolean gives 1, so &gt; matches it. A blank gives -1 because the key
            /// is non-empty. Errors and other types return false under every token.
            /// </summary>
            public override bool Match(IFormulaCalcNode simpleValue)
            {
                switch (simpleValue.NodeType)
                {
                    case FormulaNodeType.Double:
                    {
                        int flag = this._optValue & OPTION_LOTUS;
                        return ((flag == 0) ? this.Check(-1) : this.Check(((FormulaCalcNodeDouble) simpleValue).CompareToZero()));
                    }
                    case FormulaNodeType.String:
                        return this.MatchValue(simpleValue);

                    case FormulaNodeType.Boolean:
                    {
                        int flag = this._optValue & OPTION_LOTUS;
                        if (flag == 0)
                        {
                            return this.Check(1);
                        }
                        if (((FormulaNodeBoolean) simpleValue).BooleanValue)
                        {
                            return this.Check(1);
                        }
                        return this.Check(0);
                    }
                    case FormulaNodeType.Null:
                    {
                        int flag = this._optValue & OPTION_LOTUS;
                        // A blank equals the key when the key is empty or compatibility mode is
                        // on; otherwise it ranks below the key.
                        return this.Check(((this._key.Length >= 1) && (flag == 0)) ? -1 : 0);
                    }
                }
                if (PalDebugUtil.DebugEnabled())
                {
                    PalDebugUtil.Debug("Unsupported node type to compare with String: " + simpleValue.NodeType.ToString());
                }
                return false;
            }
        }
    }
}
