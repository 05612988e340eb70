/*
 * Base for algorithms that apply a LAMBDA-style expression to changing parameter values. It holds
 * the expression and the base position the expression is relative to. Shift moves the expression
 * in place to a new base cell and records that base. The static NeedUpdateAlgorithm overloads walk
 * the expression and then the parameter values. They look for an inner LAMBDA or LET that declares
 * one of the outer parameter names, or for a reference that needs recursive calculation. The
 * one-name, two-name and name-array forms differ only in the detector subclass that compares
 * names.
 */
namespace Aspose.Cells.FormulaModel
{
    internal abstract class CombinedAlgorithmLambda : ICombinedAlgorithm
    {
        /// <summary>
        /// The reference is readonly, but Shift writes its BaseRow and BaseColumn. The subclass
        /// copy constructors pass this same object on to their copies, so every copy sees a shift.
        /// </summary>
        internal readonly FormulaCalcRelInfo _relInfo;
        internal readonly IFormulaCalcNode _expression;
        /// <summary>
        /// Decides whether BuildItem returns a fresh clone rather than the shared expression. Each
        /// subclass decides whether the setter has any effect.
        /// </summary>
        public abstract bool RawValueMode
        {
            get;
            set;
        }

        public CombinedAlgorithmLambda(FormulaCalcRelInfo relInfo, IFormulaCalcNode expression)
        {
            _relInfo = relInfo;
            _expression = expression;
        }
        public abstract ICombinedAlgorithm GetCopy(FormulaCalcRelInfo relInfo);
        public virtual void Shift(FormulaCalcRelInfo relInfo)
        {
            // Nothing happens when the same relInfo is passed or the base cell has not moved.
            // Example: a base at row 5 moving to row 8 shifts the expression from row 5 and then
            // stores row 8. A second call with row 8 therefore does nothing.
            if (relInfo != _relInfo && (relInfo.BaseRow != _relInfo.BaseRow || (relInfo.BaseColumn != _relInfo.BaseColumn)))
            {
                _expression.Shift(relInfo, _relInfo.BaseRow, _relInfo.BaseColumn, false);
                // The new base is stored only after the shift, because the shift starts from the
                // old base.
                _relInfo.BaseRow = relInfo.BaseRow;
                _relInfo.BaseColumn = relInfo.BaseColumn;
            }
        }
        public FormulaNodeType BaseType
        {
            get
            {
                return FormulaNodeType.Function;
            }
        }
        /// <summary>
        /// Walks the expression first and walks the single parameter value only if the expression
        /// gave no hit.
        /// </summary>
        internal static bool NeedUpdateAlgorithm(FormulaCalcRelInfo relInfo, NameCommonInfo pn, IFormulaCalcNode expression, IFormulaCalcNode pv)
        {
            CombinedAlgorithmLambda.LambdaParamDetectSingle detector = new CombinedAlgorithmLambda.LambdaParamDetectSingle(relInfo, pn);
            detector.Process(expression);
            if (!detector.HasSameParam)
            {
                detector.Process(pv);
            }
            return detector.HasSameParam;
        }
        internal static bool NeedUpdateAlgorithm(FormulaCalcRelInfo relInfo, NameCommonInfo pn, IFormulaCalcNode expression, IFormulaCalcNode[] pvs, int offsetPv, int countPv)
        {
            CombinedAlgorithmLambda.LambdaParamDetectSingle detector = new CombinedAlgorithmLambda.LambdaParamDetectSingle(relInfo, pn);
            detector.Process(expression);
            if (detector.HasSameParam)
            {
                return true;
            }
            // Parameter values are walked from last to first, and the first hit ends the search.
            // One detector is reused for all of them, so its flag carries over. For offsetPv 2 and
            // countPv 3 the order is 4, 3, 2.
            for (int i = offsetPv + countPv - 1; i >= offsetPv; i--)
            {
                detector.Process(pvs[i]);
                if (detector.HasSameParam)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same as the one-name form, but a hit occurs when a nested declaration matches either of
        /// the two names.
        /// </summary>
        internal static bool NeedUpdateAlgorithm(FormulaCalcRelInfo relInfo, NameCommonInfo pn1, NameCommonInfo pn2, IFormulaCalcNode expression, IFormulaCalcNode pv)
        {
            CombinedAlgorithmLambda.LambdaParamDetectTwo detector = new CombinedAlgorithmLambda.LambdaParamDetectTwo(relInfo, pn1, pn2);
            detector.Process(expression);
            if (!detector.HasSameParam)
            {
                detector.Process(pv);
            }
            return detector.HasSameParam;
        }
        internal static bool NeedUpdateAlgorithm(FormulaCalcRelInfo relInfo, NameCommonInfo pn1, NameCommonInfo pn2, IFormulaCalcNode expression, IFormulaCalcNode[] pvs, int offsetPv, int countPv)
        {
            CombinedAlgorithmLambda.LambdaParamDetectTwo detector = new CombinedAlgorithmLambda.LambdaParamDetectTwo(relInfo, pn1, pn2);
            detector.Process(expression);
            if (detector.HasSameParam)
            {
                return true;
            }
            for (int i = offsetPv + countPv - 1; i >= offsetPv; i--)
            {
                detector.Process(pvs[i]);
                if (detector.HasSameParam)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Names come from pns[offsetPn] through pns[offsetPn + countPn - 1], and the detector
        /// reads each of those nodes as a name node.
        /// </summary>
        internal static bool NeedUpdateAlgorithm(FormulaCalcRelInfo relInfo, IFormulaCalcNode[] pns, int offsetPn, int countPn, IFormulaCalcNode expression, IFormulaCalcNode[] pvs, int offsetPv, int countPv)
        {
            CombinedAlgorithmLambda.LambdaParamDetectMultiple detector = new CombinedAlgorithmLambda.LambdaParamDetectMultiple(relInfo, pns, offsetPn, countPn);
            detector.Process(expression);
            if (detector.HasSameParam)
            {
                return true;
            }
            for (int i = offsetPv + countPv - 1; i >= offsetPv; i--)
            {
                detector.Process(pvs[i]);
                if (detector.HasSameParam)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Tree handler shared by the detectors. It sets HasSameParam once it meets a nested LAMBDA
        /// or LET that declares a name for which HasSame is true, or a reference that needs
        /// recursive calculation. The flag only ever goes from false to true.
        /// </summary>
        private abstract class LambdaParamDetector : AbstractFormulaCalcNodeHandler
        {
            private readonly FormulaCalcRelInfo _relInfo;
            /// <summary>
            /// Value handed back through Result when Process returns true. It is only ever set to
            /// the #VALUE! error.
            /// </summary>
            private IFormulaCalcNode _replacement;
            /// <summary>
            /// Decides whether a name declared by a nested LAMBDA or LET is one of the outer
            /// parameter names being searched for.
            /// </summary>
            protected abstract bool HasSame(NameCommonInfo ni);
            private bool _duplicate = false;
            internal LambdaParamDetector(FormulaCalcRelInfo relInfo)
            {
                _relInfo = relInfo;
            }
            internal bool HasSameParam
            {
                get
                {
                    return _duplicate;
                }
            }
            public override IFormulaCalcNode Result
            {
                get
                {
                    return _replacement;
                }
            }
            /// <summary>
            /// Returns true only when the node itself is a LAMBDA or LET with a declaration slot
            /// that is not a name, which asks the caller to substitute _replacement. Every other
            /// case returns false.
            /// </summary>
            public override bool Process(IFormulaCalcNode node)
            {
                if (node.NodeType == FormulaNodeType.Function)
                {
                    FormulaCalcNodeFunction func = (FormulaCalcNodeFunction)node;
                    switch (func.Function.Index)
                    {
                        case FunctionIndex.LAMBDA:
                            {
                                IFormulaCalcNode[] lambdaParams = func.Params;
                                int i;
                                // Every argument except the last is a parameter declaration,
                                // walked from last to first. The last argument is the body.
                                for (i = lambdaParams.Length - 2; i > -1; i--)
                                {
                                    NameCommonInfo paramName = FormulaCalcNodeFunction.GetLambdaParam(lambdaParams[i]);
                                    // A declaration that is not a name turns the whole LAMBDA into
                                    // a #VALUE! error, and the body is not walked.
                                    if (paramName == null)
                                    {
                                        _replacement = FormulaNodeError.ValueInstance;
                                        return true;
                                    }
                                    // Scanning goes on after a match, so a later malformed
                                    // declaration is still caught.
                                    if (!_duplicate && HasSame(paramName))
                                    {
                                        _duplicate = true;
                                    }
                                }
                                // When the body is itself a malformed LAMBDA or LET, it is swapped
                                // for the error in place, which changes the tree being walked.
                                if (Process(lambdaParams[lambdaParams.Length - 1]))
                                {
                                    lambdaParams[lambdaParams.Length - 1] = _replacement;
                                }
                                return false;
                            }
                        // LET arguments alternate name and value and end with the body, so even
                        // positions before the last hold names and odd positions hold values. For
                        // LET(x,1,y,x+1,x+y) the loop visits 3 (a value), 2 (name y), 1 (a value)
                        // and 0 (name x).
                        case FunctionIndex.LET:
                            {
                                IFormulaCalcNode[] letParams = func.Params;
                                int i;
                                for (i = letParams.Length - 2; i > -1; i--)
                                {
                                    if (i % 2 == 0)
                                    {
                                        NameCommonInfo ni = FormulaCalcNodeFunction.GetLambdaParam(letParams[i]);
                                        if (ni == null)
                                        {
                                            _replacement = FormulaNodeError.ValueInstance;
                                            return true;
                                        }
                                        if (!_duplicate && HasSame(ni))
                                        {
                                            _duplicate = true;
                                        }
                                    }
                                    else
                                    {
                                        // Value expressions are walked like the body and are
                                        // replaced in place when they are a malformed LAMBDA or
                                        // LET.
                                        if (Process(letParams[i]))
                                        {
                                            letParams[i] = _replacement;
                                        }
                                    }
                                }
                                if (Process(letParams[letParams.Length - 1]))
                                {
                                    letParams[letParams.Length - 1] = _replacement;
                                }
                                return false;
                            }
                    }
                }
                else if (node.NodeType == FormulaNodeType.Reference)
                {
                    // A reference that needs recursive calculation counts as a hit, just like a
                    // reused name. References are not walked any further.
                    if (!_duplicate && node.NeedRecursiveCalculation(_relInfo, true))
                    {
                        _duplicate = true;
                    }
                    return false;
                }
                // Other functions and all other node types are searched through their children.
                node.ProcessChildren(this);
                return false;
            }
        }
        private class LambdaParamDetectSingle : LambdaParamDetector
        {
            private readonly NameCommonInfo _pn;
            internal LambdaParamDetectSingle(FormulaCalcRelInfo relInfo, NameCommonInfo pn) : base(relInfo)
            {
                _pn = pn;
            }
            protected override bool HasSame(NameCommonInfo ni)
            {
                // Names are compared by reference, so only the same NameCommonInfo object matches.
                return ni == _pn;
            }
        }
        private class LambdaParamDetectTwo : LambdaParamDetector
        {
            private readonly NameCommonInfo _pn1;
            private readonly NameCommonInfo _pn2;
            internal LambdaParamDetectTwo(FormulaCalcRelInfo relInfo, NameCommonInfo pn1, NameCommonInfo pn2) : base(relInfo)
            {
                _pn1 = pn1;
                _pn2 = pn2;
            }
            protected override bool HasSame(NameCommonInfo ni)
            {
                return ni == _pn1 || ni == _pn2;
            }
        }
        private class LambdaParamDetectMultiple : LambdaParamDetector
        {
            private readonly IFormulaCalcNode[] _pns;
            private readonly int _offset;
            private readonly int _end;
            internal LambdaParamDetectMultiple(FormulaCalcRelInfo relInfo, IFormulaCalcNode[] pns, int offset, int count) : base(relInfo)
            {
                _pns = pns;
                _offset = offset;
                // _end is exclusive. For offset 1 and count 2, HasSame checks positions 1 and 2.
                _end = offset + count;
            }
            protected override bool HasSame(NameCommonInfo ni)
            {
                for (int x = _offset; x < _end; x++)
                {
                    if (((FormulaCalcNodeName)_pns[x]).NameProps == ni)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
