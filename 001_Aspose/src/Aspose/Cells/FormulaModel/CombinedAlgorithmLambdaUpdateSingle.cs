/*
 * Substitutes a single lambda parameter, _pn, with the value _pv. BuildItem(p) and CalcDefault
 * store the item and return a substituted clone of the expression. CalcDefault first gives null
 * when recursion is denied and needed. UpdateLambda substitutes into the stored expression itself.
 * Exclusion is a single flag, set when a nested LAMBDA or LET declares _pn again.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class CombinedAlgorithmLambdaUpdateSingle : CombinedAlgorithmLambdaUpdate, ICombinedAlgorithmSingle, ICombinedAlgorithm
    {
        private readonly NameCommonInfo _pn;
        /// <summary>
        /// Current parameter value, overwritten by each BuildItem, CalcDefault or UpdateLambda
        /// call. Copies start with the same value.
        /// </summary>
        private IFormulaCalcNode _pv;
        private bool _exclude = false;
        public CombinedAlgorithmLambdaUpdateSingle(FormulaCalcRelInfo relInfo, IFormulaCalcNode expression, NameCommonInfo pn) : base(relInfo, expression)
        {
            _pn = pn;
        }
        private CombinedAlgorithmLambdaUpdateSingle(CombinedAlgorithmLambdaUpdateSingle source) : base(source._relInfo, source._expression)
        {
            _pn = source._pn;
            _pv = source._pv;
        }
        public override ICombinedAlgorithm GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new CombinedAlgorithmLambdaUpdateSingle(this);
        }
        internal IFormulaCalcNode UpdateLambda(IFormulaCalcNode v)
        {
            v.Cache(true);
            _pv = v;
            if (Process(_expression))
            {
                return _nodeHandlerResult;
            }
            return _expression;
        }
        protected override bool IsMatchedParameter(NameCommonInfo ni)
        {
            // Names match by reference identity.
            return ni == _pn;
        }
        protected override IFormulaCalcNode GetMatchedValue(NameCommonInfo ni)
        {
            if (ni != _pn)
            {
                return null;
            }
            if (Aspose.Cells.Internal.Porting.PalDebugUtil.DebugEnabled() && _pv == null)
            {
                Aspose.Cells.Internal.Porting.PalDebugUtil.Debug("Parameter value is null for LAMBDA, should be bug.");
            }
            return _pv;
        }
        /// <summary>
        /// No backup is kept. Nested bodies are only walked while _exclude is false, so resetting
        /// to false in RestoreExcludeFlags returns to the earlier state.
        /// </summary>
        protected override Aspose.Cells.Collections.BoolArray BackupExcludeFlags()
        {
            return null;
        }
        protected override void CheckExclusion(NameCommonInfo ni)
        {
            if (ni == _pn)
            {
                _exclude = true;
            }
        }
        protected override bool IsAllExcluded()
        {
            return _exclude;
        }
        protected override void RestoreExcludeFlags(Aspose.Cells.Collections.BoolArray backup)
        {
            _exclude = false;
        }
        /// <summary>
        /// BuildItem(p) and CalcDefault pass false to Cache, while UpdateLambda passes true. The
        /// stored value is then read by the substitution walk in the base BuildItem.
        /// </summary>
        public IFormulaCalcNode BuildItem(IFormulaCalcNode p)
        {
            p.Cache(false);
            _pv = p;
            return BuildItem();
        }
        public IFormulaCalcNode CalcDefault(IFormulaCalcNode p, bool denyRecursion)
        {
            p.Cache(false);
            _pv = p;
            if (denyRecursion && _expression.NeedRecursiveCalculation(_relInfo, true))
            {
                return null;
            }
            return BuildItem();
        }
    }
}
