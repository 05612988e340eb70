/*
 * Binds lambda parameters by putting values into the expression tree instead of caching them on
 * names. The class is its own tree handler, and Process replaces each matching name node with its
 * value. Inside a nested LAMBDA or LET, names that the inner construct declares again are marked
 * excluded, so they are left alone in that scope, and the marks are restored afterwards.
 * CheckStatic reuses the same walk in a check-only mode. That mode records whether the expression
 * depends on a parameter or on a random function, and it tags the caches of static subtrees.
 * Subclasses supply the name matching, the value lookup and the exclusion bookkeeping.
 */
namespace Aspose.Cells.FormulaModel
{
    internal abstract class CombinedAlgorithmLambdaUpdate : CombinedAlgorithmLambda, IFormulaCalcNodeHandler
    {
        /// <summary>
        /// Node that replaces the one passed to Process whenever Process returns true. It is also
        /// set to #VALUE! for a malformed LAMBDA or LET.
        /// </summary>
        protected IFormulaCalcNode _nodeHandlerResult;
        protected abstract IFormulaCalcNode GetMatchedValue(NameCommonInfo ni);
        protected abstract bool IsMatchedParameter(NameCommonInfo ni);
        protected abstract void CheckExclusion(NameCommonInfo ni);
        /// <summary>
        /// BackupExcludeFlags and RestoreExcludeFlags wrap every nested LAMBDA or LET, so
        /// exclusions made for that scope end with it.
        /// </summary>
        protected abstract Aspose.Cells.Collections.BoolArray BackupExcludeFlags();
        protected abstract bool IsAllExcluded();
        protected abstract void RestoreExcludeFlags(Aspose.Cells.Collections.BoolArray backup);
        /// <summary>
        /// True only during CheckStatic, where it switches Process from substituting to inspecting.
        /// </summary>
        private bool _checkStatic = false;
        /// <summary>
        /// During CheckStatic, whether the subtree being walked is free of parameter names and
        /// random functions. Outside CheckStatic, any substituted name also clears it.
        /// </summary>
        private bool _staticNode = true;
        public CombinedAlgorithmLambdaUpdate(FormulaCalcRelInfo relInfo, IFormulaCalcNode expression) : base(relInfo, expression)
        {
        }
        /// <summary>
        /// Always raw: the setter is ignored and BuildItem always works on a fresh clone.
        /// </summary>
        public override bool RawValueMode
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
        internal bool IsStaticExpression
        {
            get
            {
                return _staticNode;
            }
        }
        /// <summary>
        /// Walks the stored expression itself, not a clone, so the cache flags set along the way
        /// stay on it. The result is also kept for IsStaticExpression.
        /// </summary>
        internal bool CheckStatic()
        {
            _checkStatic = true;
            _staticNode = true;
            Process(_expression);
            _checkStatic = false;
            return _staticNode;
        }
        /// <summary>
        /// Substitution runs on a deep clone, so the stored expression keeps its parameter names
        /// for the next item. If the root is itself a parameter name, the clone is dropped and the
        /// value is returned.
        /// </summary>
        public IFormulaCalcNode BuildItem()
        {
            IFormulaCalcNode copy = _expression.DeepClone(0);
            if (Process(copy))
            {
                return _nodeHandlerResult;
            }
            return copy;
        }
        public int HandlerType
        {
            get
            {
                return 0;
            }
        }
        public bool Terminate
        {
            get
            {
                return false;
            }
        }
        public IFormulaCalcNode Result
        {
            get
            {
                return _nodeHandlerResult;
            }
        }
        /// <summary>
        /// Returns true only when the node itself must be replaced by _nodeHandlerResult. That
        /// happens for a parameter name with a bound value and for a malformed LAMBDA or LET.
        /// </summary>
        public bool Process(IFormulaCalcNode node)
        {
            if (node.NodeType == FormulaNodeType.Name)
            {
                NameCommonInfo nameInfo = ((FormulaCalcNodeName)node).NameProps;
                // Names from external references are never treated as parameters.
                if (nameInfo.External)
                {
                    return false;
                }
                if (_checkStatic)
                {
                    if (_staticNode && IsMatchedParameter(nameInfo))
                    {
                        _staticNode = false;
                    }
                    return false;
                }
                IFormulaCalcNode value = GetMatchedValue(nameInfo);
                // A null value, or a value that is the node itself, leaves the name in place.
                if (value != null && value != node)
                {
                    _staticNode = false;
                    _nodeHandlerResult = value;
                    return true;
                }
                return false;
            }
            else
            {
                if (node.NodeType == FormulaNodeType.Function)
                {
                    FormulaCalcNodeFunction func = (FormulaCalcNodeFunction)node;
                    switch (func.Function.Index)
                    {
                        case FunctionIndex.RAND:
                        case FunctionIndex.RANDBETWEEN:
                        case FunctionIndex.RANDARRAY:
                            {
                                // Random functions make the expression non-static; the
                                // children are still walked.
                                _staticNode = false;
                                if (_checkStatic)
                                {
                                    node.ProcessChildren(this);
                                    _staticNode = false;
                                    // In check mode the function's cache is cleared, and the node
                                    // stays non-static whatever its children report.
                                    if (node.ValuesCache != null)
                                    {
                                        node.ValuesCache.Clear();
                                    }
                                    return false;
                                }
                                // Outside check mode, break falls through to the general child
                                // walk below.
                                break;
                            }
                        case FunctionIndex.LAMBDA:
                            {
                                // Exclusions for this LAMBDA's parameters are added on top of the
                                // current ones. They are undone on every exit path, including the
                                // error path.
                                Aspose.Cells.Collections.BoolArray backup = BackupExcludeFlags();
                                IFormulaCalcNode[] lambdaParams = func.Params;
                                int i;
                                for (i = lambdaParams.Length - 2; i > -1; i--)
                                {
                                    NameCommonInfo ni = FormulaCalcNodeFunction.GetLambdaParam(lambdaParams[i]);
                                    if (ni == null)
                                    {
                                        RestoreExcludeFlags(backup);
                                        _nodeHandlerResult = FormulaNodeError.ValueInstance;
                                        return true;
                                    }
                                    CheckExclusion(ni);
                                }
                                // When every outer parameter is declared again here, nothing
                                // inside can refer to them, so the body is not walked.
                                if (!IsAllExcluded())
                                {
                                    if (Process(lambdaParams[lambdaParams.Length - 1]))
                                    {
                                        lambdaParams[lambdaParams.Length - 1] = _nodeHandlerResult;
                                    }
                                }
                                RestoreExcludeFlags(backup);
                                return false;
                            }
                        case FunctionIndex.LET:
                            {
                                IFormulaCalcNode[] letParams = func.Params;
                                int i;
                                // Value expressions are substituted first, before this LET's own
                                // names are excluded, so only the body is shielded. For
                                // LET(x,1,y,2,x+y), which has length 5, values at 3 and 1 are
                                // walked, then names at 2 and 0.
                                for (i = letParams.Length - 2; i > 0; i -= 2)
                                {
                                    if (Process(letParams[i]))
                                    {
                                        letParams[i] = _nodeHandlerResult;
                                    }
                                }
                                Aspose.Cells.Collections.BoolArray backup = BackupExcludeFlags();
                                for (i = letParams.Length - 3; i > -1; i -= 2)
                                {
                                    NameCommonInfo ni = FormulaCalcNodeFunction.GetLambdaParam(letParams[i]);
                                    if (ni == null)
                                    {
                                        RestoreExcludeFlags(backup);
                                        _nodeHandlerResult = FormulaNodeError.ValueInstance;
                                        return true;
                                    }
                                    CheckExclusion(ni);
                                }
                                if (!IsAllExcluded())
                                {
                                    if (Process(letParams[letParams.Length - 1]))
                                    {
                                        letParams[letParams.Length - 1] = _nodeHandlerResult;
                                    }
                                }
                                RestoreExcludeFlags(backup);
                                return false;
                            }
                    }
                }
                // Outside check mode every other node is searched through its children.
                if (!_checkStatic)
                {
                    node.ProcessChildren(this);
                    return false;
                }
                // The subtree is static so far, so its children are walked. If they keep it
                // static, NoCloneParent is set on its cache; otherwise the cache is cleared.
                if (_staticNode)
                {
                    node.ProcessChildren(this);
                    if (node.ValuesCache != null)
                    {
                        if (_staticNode)
                        {
                            node.ValuesCache.NoCloneParent = true;
                        }
                        else
                        {
                            node.ValuesCache.Clear();
                        }
                    }
                    return false;
                }
                // A node walked earlier already made the flag false, so the flag is reset to judge
                // this subtree alone. A static subtree gets NoCloneParent and the flag is then put
                // back to false. A dynamic subtree leaves the flag false and has its cache
                // cleared.
                _staticNode = true;
                node.ProcessChildren(this);
                if (_staticNode)
                {
                    if (node.ValuesCache != null)
                    {
                        node.ValuesCache.NoCloneParent = true;
                    }
                    _staticNode = false;
                }
                else if (node.ValuesCache != null)
                {
                    node.ValuesCache.Clear();
                }
                return false;
            }
        }
    }
}
