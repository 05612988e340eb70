/*
 * Binds a single lambda parameter by storing the item as the cached result of its name, _pn, and
 * then builds the expression through the base BuildItem. CalcDefault stores the item in the same
 * way and returns null only when recursion is denied and the expression needs it. Otherwise it
 * returns the built node rather than a calculated value.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class CombinedAlgorithmLambdaNameSingle : CombinedAlgorithmLambdaName, ICombinedAlgorithmSingle, ICombinedAlgorithm
    {
        private readonly NameCommonInfo _pn;
        public CombinedAlgorithmLambdaNameSingle(FormulaCalcRelInfo relInfo, IFormulaCalcNode expression, NameCommonInfo pn) : base(relInfo, expression)
        {
            _pn = pn;
        }
        private CombinedAlgorithmLambdaNameSingle(CombinedAlgorithmLambdaNameSingle source) : base(source._relInfo, source._expression)
        {
            _pn = source._pn;
        }
        public override ICombinedAlgorithm GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new CombinedAlgorithmLambdaNameSingle(this);
        }
        public IFormulaCalcNode BuildItem(IFormulaCalcNode p)
        {
            // The binding lives on the shared NameCommonInfo, so it stays in place after this call
            // until the next call overwrites it.
            p.Cache(false);
            _pn.CachedResult = p;
            return BuildItem();
        }
        public IFormulaCalcNode CalcDefault(IFormulaCalcNode p, bool denyRecursion)
        {
            p.Cache(false);
            _pn.CachedResult = p;
            if (denyRecursion && _expression.NeedRecursiveCalculation(_relInfo, true))
            {
                return null;
            }
            return BuildItem();
        }
    }
}
