/*
 * Evaluates a worksheet function many times, changing one argument slot while the other arguments
 * stay fixed. The caller supplies each item through BuildItem or CalcDefault, and both write it
 * into slot _index of the inherited parameter array. Shift recomputes the other slots from the
 * original parameter nodes when the base cell moves. In raw mode each result is a new function
 * node over a private copy of the parameters. Otherwise the same function node is reused, its
 * cache is cleared, and it is returned or calculated in place.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class CombinedAlgorithmFuncSingle : CombinedAlgorithmFunc, ICombinedAlgorithmSingle, ICombinedAlgorithm
    {
        /// <summary>
        /// Slot that receives the varied value. Shift skips this slot, so whatever the caller last
        /// wrote there survives a shift.
        /// </summary>
        private readonly int _index;
        public CombinedAlgorithmFuncSingle(FormulaCalcRelInfo relInfo, FormulaCalcNodeFunction funcNode, IFormulaCalcNode[] ps, int baseRow, int baseCol, int pIndex) : base(relInfo, funcNode, ps, baseRow, baseCol)
        {
            _index = pIndex;
        }
        /// <summary>
        /// The copy starts from the current values in _params rather than the original nodes, and
        /// it keeps the same function node. A null relInfo keeps this instance's own relInfo.
        /// </summary>
        public override ICombinedAlgorithm GetCopy(FormulaCalcRelInfo relInfo)
        {
            IFormulaCalcNode[] paramsCopy = new IFormulaCalcNode[_paramsOrig.Length];
            System.Array.Copy(_params, 0, paramsCopy, 0, paramsCopy.Length);
            return new CombinedAlgorithmFuncSingle((relInfo == null ? _relInfo : relInfo), _funcNode, paramsCopy, _baseRow, _baseCol, _index);
        }
        public override void Shift(FormulaCalcRelInfo relInfo)
        {
            // Other slots are refreshed only when the function has more than one parameter. With a
            // single parameter the only slot is _index, which the caller fills.
            base.Shift(relInfo);
            if (_params.Length > 1)
            {
                for (int i = 0; i < _paramsOrig.Length; i++)
                {
                    if (i != _index && _paramsOrig[i] != null)
                    {
                        // Each fixed argument is read again from its original node as a single
                        // value for the new base position, so earlier results never feed into
                        // later shifts.
                        _params[i] = _paramsOrig[i].GetSingleValue(relInfo);
                    }
                }
            }
        }
        public IFormulaCalcNode BuildItem(IFormulaCalcNode p)
        {
            if (_rawMode)
            {
                IFormulaCalcNode[] newParams = new IFormulaCalcNode[_params.Length];
                // With one parameter the array holds only slot _index, which is set just below, so
                // there is nothing to copy.
                if (newParams.Length > 1)
                {
                    System.Array.Copy(_params, 0, newParams, 0, newParams.Length);
                }
                newParams[_index] = p;
                return new FormulaCalcNodeFunction(_funcNode.RetMode, _funcNode.Function, newParams);
            }
            else
            {
                // The shared array and function node are changed and returned, so a later
                // BuildItem or CalcDefault call overwrites what this call handed back.
                _params[_index] = p;
                _funcNode.ClearCacheForBuildingWrapperItem();
                return _funcNode;
            }
        }
        public IFormulaCalcNode CalcDefault(IFormulaCalcNode p, bool denyRecursion)
        {
            _params[_index] = p;
            // With denyRecursion set, a function that still needs recursive calculation gives null
            // and is not calculated. Without it, in raw mode, such a function comes back
            // uncalculated as a new node over a copy of the parameters. In every other case the
            // reused node is recalculated after its cache is cleared.
            if (denyRecursion)
            {
                if (_funcNode.NeedRecursiveCalculation(_relInfo, true))
                {
                    return null;
                }
            }
            else if (_rawMode && _funcNode.NeedRecursiveCalculation(_relInfo, true))
            {
                IFormulaCalcNode[] newParams = new IFormulaCalcNode[_params.Length];
                System.Array.Copy(_params, 0, newParams, 0, newParams.Length);
                return new FormulaCalcNodeFunction(_funcNode.RetMode, _funcNode.Function, newParams);
            }
            _funcNode.ClearCacheForBuildingWrapperItem();
            return _funcNode.Calculate(_relInfo);
        }
    }
}
