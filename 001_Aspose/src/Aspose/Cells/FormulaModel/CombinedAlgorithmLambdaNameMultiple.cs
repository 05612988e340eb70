/*
 * Binds any number of lambda parameters, given as name nodes in _pns from _offset onward, by
 * setting each name's cached result. SetParam turns the zero-based index into _pns[_offset +
 * index] and stores the value there. BuildItem and CalcDefault from the base classes then evaluate
 * the expression against those cached results.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class CombinedAlgorithmLambdaNameMultiple : CombinedAlgorithmLambdaNamePlural, ICombinedAlgorithmMultiple, ICombinedAlgorithmPlural, ICombinedAlgorithm
    {
        private readonly IFormulaCalcNode[] _pns;
        private readonly int _offset;
        public CombinedAlgorithmLambdaNameMultiple(FormulaCalcRelInfo relInfo, IFormulaCalcNode expression, IFormulaCalcNode[] pns, int offset) : base(relInfo, expression)
        {
            _pns = pns;
            _offset = offset;
        }
        /// <summary>
        /// A copy shares the name array. Because the values live on the NameCommonInfo objects, the
        /// copy also shares the bound values.
        /// </summary>
        private CombinedAlgorithmLambdaNameMultiple(CombinedAlgorithmLambdaNameMultiple source) : base(source._relInfo, source._expression)
        {
            _pns = source._pns;
            _offset = source._offset;
        }
        public override ICombinedAlgorithm GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new CombinedAlgorithmLambdaNameMultiple(this);
        }
        /// <summary>
        /// Nothing needs resetting, because each SetParam overwrites the name's cached result.
        /// </summary>
        public void ResetForItem()
        {
        }
        public bool SetParam(int index, IFormulaCalcNode p)
        {
            p.Cache(false);
            ((FormulaCalcNodeName)_pns[_offset + index]).NameProps.CachedResult = p;
            return false;
        }
    }
}
