/*
 * Binds two lambda parameters, one per setter, by storing each value as the cached result of _pn1
 * or _pn2. Building and default calculation come from the plural base class. Copies share both
 * name objects and therefore the values bound on them. Each setter returns false and does no
 * evaluation.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class CombinedAlgorithmLambdaNameTwo : CombinedAlgorithmLambdaNamePlural, ICombinedAlgorithmTwo, ICombinedAlgorithmPlural, ICombinedAlgorithm
    {
        private readonly NameCommonInfo _pn1;
        private readonly NameCommonInfo _pn2;
        public CombinedAlgorithmLambdaNameTwo(FormulaCalcRelInfo relInfo, IFormulaCalcNode expression, NameCommonInfo pn1, NameCommonInfo pn2) : base(relInfo, expression)
        {
            _pn1 = pn1;
            _pn2 = pn2;
        }
        private CombinedAlgorithmLambdaNameTwo(CombinedAlgorithmLambdaNameTwo source) : base(source._relInfo, source._expression)
        {
            _pn1 = source._pn1;
            _pn2 = source._pn2;
        }
        public override ICombinedAlgorithm GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new CombinedAlgorithmLambdaNameTwo(this);
        }
        public bool SetParam1(IFormulaCalcNode p1)
        {
            p1.Cache(false);
            _pn1.CachedResult = p1;
            return false;
        }
        public bool SetParam2(IFormulaCalcNode p2)
        {
            p2.Cache(false);
            _pn2.CachedResult = p2;
            return false;
        }
    }
}
