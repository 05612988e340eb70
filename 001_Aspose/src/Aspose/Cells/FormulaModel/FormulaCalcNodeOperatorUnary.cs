/*
 * Defines the unary formula operators used when evaluating a formula: parentheses, unary plus,
 * unary minus and percent. Each operator holds exactly one operand in _child, and most queries
 * simply forward to it. Shape queries (dimension, row, column, item, range wrapper) follow the
 * operand only in an array context: an array formula, an array-valued operand, or an array root
 * wrapper with array wrap options. Otherwise they report a single 1x1 value. Minus and percent
 * share numeric evaluation through an abstract base that applies a per-operator Calc to the
 * operand's scalar value.
 */
using System;
using System.Text;

namespace Aspose.Cells.FormulaModel
{
    internal abstract class FormulaCalcNodeOperatorUnary : FormulaCalcNodeOperator
    {
        /// <summary>
        /// The single operand. Every member dereferences it without a null check, so it must be
        /// set, through Child or a clone path, before any other member is called.
        /// </summary>
        protected IFormulaCalcNode _child;

        /// <summary>
        /// The four factories return fresh, child-less nodes; callers must assign Child afterwards.
        /// </summary>
        public static FormulaCalcNodeOperatorUnary CreateInstanceParen()
        {
            return new FormulaCalcNodeOperatorParen();
        }

        public static FormulaCalcNodeOperatorUnary CreateInstancePercent()
        {
            return new FormulaCalcNodeOperatorPercent();
        }

        public static FormulaCalcNodeOperatorUnary CreateInstanceUminus()
        {
            return new FormulaCalcNodeOperatorUminus();
        }

        public static FormulaCalcNodeOperatorUnary CreateInstanceUplus()
        {
            return new FormulaCalcNodeOperatorUplus();
        }

        /// <summary>
        /// Returns a new empty node of the same concrete operator. DeepClone, GetItem, GetRow and
        /// GetColumn use it to rebuild this operator around a new operand.
        /// </summary>
        public abstract FormulaCalcNodeOperatorUnary CreateInstance();

        /// <summary>
        /// Supplies the matching tree node type so ToFormulaTreeNode can convert without knowing
        /// the concrete subclass.
        /// </summary>
        public abstract FormulaTreeNodeOperatorUnary CreateTreeNodeInstance();



        public IFormulaCalcNode Child
        {
            get { return _child; }
            set { _child = value; }
        }

        public override bool UpdateCache(FormulaCalcRelInfo relInfo, int flag)
        {
            return _child.UpdateCache(relInfo, flag);
        }


        public override bool Unary
        {
            get { return true; }
        }

        /// <summary>
        /// Copy-on-write: if cloning the operand gives back the same instance, this node is shared
        /// as is. Otherwise a new operator of the same kind wraps the cloned operand, so a clone
        /// never changes the original tree.
        /// </summary>
        public override IFormulaCalcNode DeepClone(int cloneFlags)
        {
            IFormulaCalcNode newChild = _child.DeepClone(cloneFlags);
            if (newChild == _child)
            {
                return this;
            }
            else
            {
                FormulaCalcNodeOperatorUnary node = this.CreateInstance();
                node._child = newChild;
                return node;
            }
        }



        public override IFormulaTreeNode ToFormulaTreeNode(FormulaBaseRelInfo relInfo)
        {
            FormulaTreeNodeOperatorUnary tnode = this.CreateTreeNodeInstance();
            tnode.Child = _child.ToFormulaTreeNode(relInfo);
            return tnode;
        }

       

        public override RefMode RetMode
        {
            get { return _child.RetMode; }
        }

        /// <summary>
        /// Any non-array result of the operand, including a reference, becomes Value, because
        /// applying the operator yields a computed value. Parentheses override this to keep the
        /// operand's mode.
        /// </summary>
        public override RefMode GetCalculatedRetMode(FormulaCalcRelInfo relInfo)
        {
            if (_child.GetCalculatedRetMode(relInfo) == RefMode.Array)
            {
                return RefMode.Array;
            }
            return RefMode.Value;
        }

        public override void ToArrayMode()
        {
            _child.ToArrayMode();
        }
        public override NodeValueVolatileType CheckVolatile(FormulaCalcRelInfo relInfo, int options)
        {
            return _child.CheckVolatile(relInfo, options);
        }

        /// <summary>
        /// Rewrites the operand in place and returns this node, so this node itself is changed
        /// rather than copied.
        /// </summary>
        public override IFormulaCalcNode ToExternalLinked(FormulaCalcRelInfo relInfo, int supbookIndex, Workbook linkedWorkbook)
        {
            _child = _child.ToExternalLinked(relInfo, supbookIndex, linkedWorkbook);
            return this;
        }

        public override bool ArrayEquivalent(FormulaCalcRelInfo relInfo)
        {
            return _child.ArrayEquivalent(relInfo);
        }

        public override ShareableDimensionType GetShareableDimensionType(FormulaCalcRelInfo relInfo, bool useRange)
        {
            return _child.GetShareableDimensionType(relInfo, useRange);
        }


        public override bool Shift(FormulaCalcRelInfo relInfo, int origRow, int origCol, bool useRange)
        {
            return _child.Shift(relInfo, origRow, origCol, useRange);
        }

        public override bool NeedRecursiveCalculation(FormulaCalcRelInfo relInfo, bool useRange)
        {
            return _child.NeedRecursiveCalculation(relInfo, useRange);
        }



        /// <summary>
        /// Prefix form: the operator symbol is written before the operand, for example "-" then
        /// "A1" gives "-A1". Percent and parentheses override this order.
        /// </summary>
        public override void ToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
        {
            SelfToString(sb, relInfo);
            _child.ToString(sb, relInfo);
        }


        /// <summary>
        /// The branch runs only in an array context. There, a multi-cell operand wrapper is
        /// combined with an algorithm that applies this operator to each element at the base row
        /// and column. A single operand wrapper, or any non-array context, falls through. The
        /// operand is then cached with false, and this node is wrapped as one Value.
        /// </summary>
        public override IRangeDataWrapperFormulaNode GetRangeDataWrapper(FormulaCalcRelInfo relInfo, int options)
        {
            if (relInfo.IsArrayFormula || _child.RetMode == RefMode.Array
                || relInfo.IsArrayRootWrapper && RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                IRangeDataWrapperFormulaNode w = _child.GetRangeDataWrapper(relInfo, options);
                if (!w.Single)
                {
                    return new RangeDataWrapperCombinedWithAlg(
                        _child.RetMode == RefMode.Array ? RefMode.Array : RefMode.Value,
                        FormulaNodeType.Operator, w,
                        new CombinedAlgorithmOperatorUnary(relInfo, this, relInfo.BaseRow, relInfo.BaseColumn),
                        relInfo);
                }
            }
            _child.Cache(false);
            return new RangeDataWrapperSingle(this, RefMode.Value, FormulaNodeType.Operator, false);
        }

        /// <summary>
        /// The same array-context test guards every shape query below. Outside it the operator is
        /// treated as one cell, so IsSingle, IsSingleRow and IsSingleColumn return true and
        /// GetDimension returns DIMENSION_SINGLE.
        /// </summary>
        public override bool IsSingle(FormulaCalcRelInfo relInfo, int options)
        {
            if (relInfo.IsArrayFormula || _child.RetMode == RefMode.Array
                || relInfo.IsArrayRootWrapper && RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                return _child.IsSingle(relInfo, options);
            }
            return true;
        }
        public override bool IsSingleRow(FormulaCalcRelInfo relInfo, int options)
        {
            if (relInfo.IsArrayFormula || _child.RetMode == RefMode.Array
                || relInfo.IsArrayRootWrapper && RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                return _child.IsSingleRow(relInfo, options);
            }
            return true;
        }
        public override bool IsSingleColumn(FormulaCalcRelInfo relInfo, int options)
        {
            if (relInfo.IsArrayFormula || _child.RetMode == RefMode.Array
                || relInfo.IsArrayRootWrapper && RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                return _child.IsSingleColumn(relInfo, options);
            }
            return true;
        }

        public override long GetDimension(FormulaCalcRelInfo relInfo, int options)
        {
            if (relInfo.IsArrayFormula || _child.RetMode == RefMode.Array
                || relInfo.IsArrayRootWrapper && RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                return _child.GetDimension(relInfo, options);
            }
            return DIMENSION_SINGLE;
        }

        /// <summary>
        /// When the operand yields a different sub-node for the requested item, a new operator of
        /// the same kind is built around it. In every other case, rangeInfo is set to 1 row by 1
        /// column and this node is returned whole.
        /// </summary>
        public override IFormulaCalcNode GetItem(int[] rangeInfo, FormulaCalcRelInfo relInfo, int options)
        {
            if (relInfo.IsArrayFormula || _child.RetMode == RefMode.Array
                || relInfo.IsArrayRootWrapper && RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                IFormulaCalcNode child = _child.GetItem(rangeInfo, relInfo, options);
                if (child != _child)
                {
                    FormulaCalcNodeOperatorUnary retNode = this.CreateInstance();
                    retNode._child = child;
                    return retNode;
                }
            }

            // The first two slots of rangeInfo are overwritten with 1 and 1 on this path, whatever
            // the caller passed in.
            rangeInfo[0] = 1;
            rangeInfo[1] = 1;
            return this;
        }

        /// <summary>
        /// Same pattern as GetItem for a single row. Only rowInfo[0] is set to 1 when no new node
        /// is built.
        /// </summary>
        public override IFormulaCalcNode GetRow(int[] rowInfo, FormulaCalcRelInfo relInfo, int options)
        {
            if (relInfo.IsArrayFormula || _child.RetMode == RefMode.Array
                || relInfo.IsArrayRootWrapper && RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                IFormulaCalcNode child = _child.GetRow(rowInfo, relInfo, options);
                if (child != _child)
                {
                    FormulaCalcNodeOperatorUnary retNode = this.CreateInstance();
                    retNode._child = child;
                    return retNode;
                }
            }
            rowInfo[0] = 1;
            return this;
        }

        /// <summary>
        /// Column counterpart of GetRow. Only colInfo[0] is set to 1 when no new node is built.
        /// </summary>
        public override IFormulaCalcNode GetColumn(int[] colInfo, FormulaCalcRelInfo relInfo, int options)
        {
            if (relInfo.IsArrayFormula || _child.RetMode == RefMode.Array
                || relInfo.IsArrayRootWrapper && RangeDataWrapperUtil.IsArrayWrapMode(options))
            {
                IFormulaCalcNode child = _child.GetColumn(colInfo, relInfo, options);
                if (child != _child)
                {
                    FormulaCalcNodeOperatorUnary retNode = this.CreateInstance();
                    retNode._child = child;
                    return retNode;
                }
            }
            colInfo[0] = 1;
            return this;
        }

        /// <summary>
        /// Two nodes are equal in value when both are operators with the same TokenId and their
        /// operands are equal in value. The cast to the unary type relies on that TokenId match.
        /// </summary>
        public override bool EqualsValue(IFormulaCalcNode another)
        {
            if (another.NodeType != FormulaNodeType.Operator)
            {
                return false;
            }
            FormulaCalcNodeOperator op = (FormulaCalcNodeOperator)another;
            if (op.TokenId != this.TokenId)
            {
                return false;
            }

            FormulaCalcNodeOperatorUnary node = (FormulaCalcNodeOperatorUnary)another;
            return _child.EqualsValue(node._child);
        }

        /// <summary>
        /// Checks this node first, then searches only within the operand. It returns the first
        /// match, or whatever the operand's search returns.
        /// </summary>
        public override IFormulaCalcNode FindEqualsValue(IFormulaCalcNode toFind)
        {
            if (this.EqualsValue(toFind))
            {
                return this;
            }
            return _child.FindEqualsValue(toFind);
        }

        /// <summary>
        /// The visitor may replace the operand. The replacement is kept only when Process returns
        /// true.
        /// </summary>
        public override void ProcessChildren(IFormulaCalcNodeHandler visitor)
        {
            if (visitor.Process(_child))
            {
                _child = visitor.Result;
            }
        }

        #region Private classes of formula calculating node operator and function

        /// <summary>
        /// Unary plus leaves the value unchanged. Calculate, CalculateForArray and GetSingleValue
        /// all return the operand's results directly.
        /// </summary>
        private class FormulaCalcNodeOperatorUplus : FormulaCalcNodeOperatorUnary
        {
            public override byte TokenId
            {
                get { return 18; }
            }

            public override FormulaCalcNodeOperatorUnary CreateInstance()
            {
                return new FormulaCalcNodeOperatorUplus();
            }

            public override FormulaTreeNodeOperatorUnary CreateTreeNodeInstance()
            {
                return FormulaTreeNodeOperatorUnary.CreateInstanceUplus();
            }

            #region IFormulaNodeOperator Members

            public override string OperatorString
            {
                get { return "+"; }
            }

            #endregion

            public override void SelfToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
            {
                sb.Append("+");
            }

            public override int Priority
            {
                get { return 2; }
            }


            public override IFormulaCalcNode Calculate(FormulaCalcRelInfo relInfo)
            {
                return _child.Calculate(relInfo);
            }

            public override IFormulaCalcNode CalculateForArray(FormulaCalcRelInfo relInfo)
            {
                return _child.CalculateForArray(relInfo);
            }

            public override IFormulaCalcNode GetSingleValue(FormulaCalcRelInfo relInfo)
            {
                return _child.GetSingleValue(relInfo);
            }

            /// <summary>
            /// Builds the wrapper through the base parameter-wrapper path. A Reference result is
            /// turned into Value, so "+A1" yields the cell's value rather than a reference. Other
            /// modes pass through unchanged.
            /// </summary>
            public override IRangeDataWrapperFormulaNode GetRangeDataWrapper(FormulaCalcRelInfo relInfo, int options)
            {
                IRangeDataWrapperFormulaNode wrapper = base.GetParamWrapper(_child, relInfo, options);
                if (wrapper.RefMode == RefMode.Reference)
                {
                    wrapper.RefMode = RefMode.Value;
                }
                return wrapper;
            }
        }

        /// <summary>
        /// Parentheses are fully transparent for shape and range queries: unlike the base class,
        /// they forward to the operand with no array-context test.
        /// </summary>
        private class FormulaCalcNodeOperatorParen : FormulaCalcNodeOperatorUnary
        {
            public override bool HasCalculation
            {
                get { return _child.HasCalculation; }
            }

            /// <summary>
            /// When this node is the root, IsRoot is cleared while the operand is evaluated and set
            /// back to true afterwards. The operand therefore never sees itself as the root. When
            /// this node is not the root, the flag is left alone.
            /// </summary>
            public override IFormulaCalcNode Calculate(FormulaCalcRelInfo relInfo)
            {
                if (relInfo.IsRoot)
                {
                    relInfo.IsRoot = false;
                    IFormulaCalcNode ret = _child.Calculate(relInfo);
                    relInfo.IsRoot = true;
                    return ret;
                }
                return _child.Calculate(relInfo);
            }

            /// <summary>
            /// Array counterpart of Calculate, with the same IsRoot handling around the operand's
            /// array evaluation.
            /// </summary>
            public override IFormulaCalcNode CalculateForArray(FormulaCalcRelInfo relInfo)
            {
                if (relInfo.IsRoot)
                {
                    relInfo.IsRoot = false;
                    IFormulaCalcNode ret = _child.CalculateForArray(relInfo);
                    relInfo.IsRoot = true;
                    return ret;
                }
                return _child.CalculateForArray(relInfo);

            }

            /// <summary>
            /// Returns the operand's mode unchanged, so a parenthesised reference keeps Reference
            /// mode instead of becoming Value.
            /// </summary>
            public override RefMode GetCalculatedRetMode(FormulaCalcRelInfo relInfo)
            {
                return _child.GetCalculatedRetMode(relInfo);
            }

            public override byte TokenId
            {
                get { return 21; }
            }

            public override FormulaCalcNodeOperatorUnary CreateInstance()
            {
                return new FormulaCalcNodeOperatorParen();
            }

            public override FormulaTreeNodeOperatorUnary CreateTreeNodeInstance()
            {
                return FormulaTreeNodeOperatorUnary.CreateInstanceParen();
            }

            #region IFormulaNodeOperator Members

            public override string OperatorString
            {
                get { return "()"; }
            }

            #endregion

            public override void SelfToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
            {
                sb.Append("()");
            }

            /// <summary>
            /// Priority 0 is the lowest value among these operators; uplus and uminus use 2 and
            /// percent uses 1.
            /// </summary>
            public override int Priority
            {
                get { return 0; }
            }


            public override bool IsSingle(FormulaCalcRelInfo relInfo, int options)
            {
                return _child.IsSingle(relInfo, options);
            }
            public override bool IsSingleRow(FormulaCalcRelInfo relInfo, int options)
            {
                return _child.IsSingleRow(relInfo, options);
            }
            public override bool IsSingleColumn(FormulaCalcRelInfo relInfo, int options)
            {
                return _child.IsSingleColumn(relInfo, options);
            }

            public override long GetDimension(FormulaCalcRelInfo relInfo, int options)
            {
                return _child.GetDimension(relInfo, options);
            }

            public override IFormulaCalcNode GetItem(int[] rangeInfo, FormulaCalcRelInfo relInfo, int options)
            {
                return _child.GetItem(rangeInfo, relInfo, options);
            }

            public override IFormulaCalcNode GetRow(int[] rowInfo, FormulaCalcRelInfo relInfo, int options)
            {
                return _child.GetRow(rowInfo, relInfo, options);
            }

            public override IFormulaCalcNode GetColumn(int[] colInfo, FormulaCalcRelInfo relInfo, int options)
            {
                return _child.GetColumn(colInfo, relInfo, options);
            }

            public override IRangeDataWrapperFormulaNode GetRangeDataWrapper(FormulaCalcRelInfo relInfo, int options)
            {
                return _child.GetRangeDataWrapper(relInfo, options);
            }

            /// <summary>
            /// Writes the operand between "(" and ")" instead of the "()" symbol that SelfToString
            /// emits.
            /// </summary>
            public override void ToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
            {
                sb.Append('(');
                _child.ToString(sb, relInfo);
                sb.Append(')');
            }
        }

        /// <summary>
        /// Shared scalar evaluation for minus and percent. Each subclass supplies only Calc.
        /// </summary>
        private abstract class FormulaCalcNodeOperatorUMath : FormulaCalcNodeOperatorUnary
        {
            public abstract double Calc(double val);

            /// <summary>
            /// The operand is reduced to one value. An error is returned as is, and an empty value
            /// counts as 0 and returns the shared zero node without calling Calc. Anything else is
            /// converted with SBN as the accepted type. If no double comes back, the result is the
            /// #VALUE error node. For example, an operand of 5 gives -5 under minus and 0.05 under
            /// percent.
            /// </summary>
            public override IFormulaCalcNode Calculate(FormulaCalcRelInfo relInfo)
            {
                IFormulaCalcNode node = _child.GetSingleValue(relInfo);
                if (node.IsErrorNode)
                {
                    return node;
                }
                if (node.IsNullNode)
                {
                    return FormulaCalcNodeDouble.VALUENODE_ZERO;
                }
                FormulaCalcNodeDouble dnode = node.ToDoubleValue(relInfo, FormulaValueAcceptedType.SBN);
                if (dnode != null)
                {
                    return new FormulaCalcNodeDouble(Calc(dnode.DoubleValue));
                }
                return FormulaNodeError.ValueInstance;
            }

            /// <summary>
            /// A single-valued operand, judged with Value wrap options, is evaluated at once. A
            /// multi-cell operand returns this node unevaluated.
            /// </summary>
            public override IFormulaCalcNode CalculateForArray(FormulaCalcRelInfo relInfo)
            {
                if (_child.IsSingle(relInfo, RangeDataWrapperUtil.InitWrapOptions(RefMode.Value)))
                {
                    return Calculate(relInfo);
                }
                return this;
            }
        }

        private class FormulaCalcNodeOperatorUminus : FormulaCalcNodeOperatorUMath
        {
            public override byte TokenId
            {
                get { return 19; }
            }

            public override FormulaCalcNodeOperatorUnary CreateInstance()
            {
                return new FormulaCalcNodeOperatorUminus();
            }

            public override FormulaTreeNodeOperatorUnary CreateTreeNodeInstance()
            {
                return FormulaTreeNodeOperatorUnary.CreateInstanceUminus();
            }

            #region IFormulaNodeOperator Members

            public override string OperatorString
            {
                get { return "-"; }
            }

            #endregion

            public override void SelfToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
            {
                sb.Append("-");
            }

            #region IFormulaNodeOperator Members

            public override int Priority
            {
                get { return 2; }
            }

            #endregion

            /// <summary>
            /// Plain negation, for example 3 becomes -3.
            /// </summary>
            public override double Calc(double val)
            {
                return -val;
            }
        }

        private class FormulaCalcNodeOperatorPercent : FormulaCalcNodeOperatorUMath
        {
            public override byte TokenId
            {
                get { return 20; }
            }

            public override FormulaCalcNodeOperatorUnary CreateInstance()
            {
                return new FormulaCalcNodeOperatorPercent();
            }

            public override FormulaTreeNodeOperatorUnary CreateTreeNodeInstance()
            {
                return FormulaTreeNodeOperatorUnary.CreateInstancePercent();
            }

            #region IFormulaNodeOperator Members

            public override string OperatorString
            {
                get { return "%"; }
            }

            #endregion

            public override void SelfToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
            {
                sb.Append("%");
            }

            /// <summary>
            /// Postfix form: the operand is written first and "%" after it, so "A1" gives "A1%".
            /// </summary>
            public override void ToString(StringBuilder sb, FormulaBuildRelInfo relInfo)
            {
                _child.ToString(sb, relInfo);
                sb.Append("%");
            }

            #region IFormulaNodeOperator Members

            public override int Priority
            {
                get { return 1; }
            }

            #endregion

            /// <summary>
            /// Divides by 100, for example 50 becomes 0.5.
            /// </summary>
            public override double Calc(double val)
            {
                return val / 100.0d;
            }
        }
        #endregion
    }
}
