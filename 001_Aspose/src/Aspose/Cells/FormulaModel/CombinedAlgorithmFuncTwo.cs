/*
 * Works like the one-slot function algorithm but changes two argument slots, _index1 and _index2.
 * The caller fills both slots with SetParam1 and SetParam2, then takes either the built node from
 * BuildItem or the value from CalcDefault. Both read whatever the shared parameter array holds at
 * that moment, so the values must be set first. Shift refreshes every other slot from the original
 * parameter nodes for the new base position. This algorithm never interrupts: InterruptedValue is
 * null and InterruptedAlways is false.
 */
namespace Aspose.Cells.FormulaModel
{
    internal class CombinedAlgorithmFuncTwo : CombinedAlgorithmFunc, ICombinedAlgorithmTwo, ICombinedAlgorithmPlural, ICombinedAlgorithm
    {
        /// <summary>
        /// Positions in the parameter array written by SetParam1 and SetParam2. Shift leaves both
        /// of them untouched.
        /// </summary>
        private readonly int _index1;
        private readonly int _index2;
        public CombinedAlgorithmFuncTwo(FormulaCalcRelInfo relInfo, FormulaCalcNodeFunction funcNode, IFormulaCalcNode[] ps, int baseRow, int baseCol, int pIndex1, int pIndex2) : base(relInfo, funcNode, ps, baseRow, baseCol)
        {
            _index1 = pIndex1;
            _index2 = pIndex2;
        }
        /// <summary>
        /// Used by GetCopy, which ignores its relInfo argument. The two slot indices are copied
        /// here, and the rest comes from the base copy constructor.
        /// </summary>
        private CombinedAlgorithmFuncTwo(CombinedAlgorithmFuncTwo source) : base(source)
        {
            _index1 = source._index1;
            _index2 = source._index2;
        }
        public override ICombinedAlgorithm GetCopy(FormulaCalcRelInfo relInfo)
        {
            return new CombinedAlgorithmFuncTwo(this);
        }
        public override void Shift(FormulaCalcRelInfo relInfo)
        {
            base.Shift(relInfo);
            // With two or fewer parameters there is no fixed slot to refresh.
            if (_paramsOrig.Length > 2)
            {
                for (int i = 0; i < _paramsOrig.Length; i++)
                {
                    if (i != _index1 && i != _index2 && _paramsOrig[i] != null)
                    {
                        _params[i] = _paramsOrig[i].GetSingleValue(relInfo);
                    }
                }
            }
        }
        /// <summary>
        /// Both setters only store the value and return false. Neither one calculates anything.
        /// </summary>
        public bool SetParam1(IFormulaCalcNode p1)
        {
            _params[_index1] = p1;
            return false;
        }
        public bool SetParam2(IFormulaCalcNode p2)
        {
            _params[_index2] = p2;
            return false;
        }
        /// <summary>
        /// In raw mode the result is a new node over a snapshot of the current parameters, so later
        /// SetParam calls do not change it. Otherwise the same shared node comes back every time,
        /// with its cache cleared.
        /// </summary>
        public IFormulaCalcNode BuildItem()
        {
            if (_rawMode)
            {
                IFormulaCalcNode[] newParams = new IFormulaCalcNode[_params.Length];
                System.Array.Copy(_params, 0, newParams, 0, newParams.Length);
                return new FormulaCalcNodeFunction(_funcNode.RetMode, _funcNode.Function, newParams);
            }
            else
            {
                _funcNode.ClearCacheForBuildingWrapperItem();
                return _funcNode;
            }
        }
        /// <summary>
        /// Makes the same choice as the one-slot version but stores no parameter. It gives null
        /// when recursion is denied but needed, and an uncalculated copy in raw mode when recursion
        /// is needed. Otherwise it returns the shared node, recalculated.
        /// </summary>
        public IFormulaCalcNode CalcDefault(bool denyRecursion)
        {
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
                FormulaCalcNodeFunction func = new FormulaCalcNodeFunction(_funcNode.RetMode, _funcNode.Function, newParams);
                return func;
            }
            _funcNode.ClearCacheForBuildingWrapperItem();
            return _funcNode.Calculate(_relInfo);
        }
        public IFormulaCalcNode InterruptedValue
        {
            get
            {
                return null;
            }
        }
        public bool InterruptedAlways
        {
            get
            {
                return false;
            }
        }
    }
}
