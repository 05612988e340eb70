/*
 * Adds per-item parameter filling to the function-based algorithm. Callers write parameters with
 * SetParam, then take the item with BuildItem or its value with CalcDefault. _paramsUsed is the
 * array the subclasses' SetParam writes. Out of raw mode it is _params itself, so one function
 * node is reused. In raw mode ResetForItem gives each item a fresh copy of _params, and it must
 * run before that item's SetParam calls so that each built node keeps its own parameters.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    abstract class CombinedAlgorithmFuncMultiple
        : CombinedAlgorithmFunc, ICombinedAlgorithmMultiple
    {
        protected IFormulaCalcNode[] _paramsUsed;

        public abstract bool SetParam(int index, IFormulaCalcNode p);

        public CombinedAlgorithmFuncMultiple(FormulaCalcRelInfo relInfo, FormulaCalcNodeFunction funcNode, IFormulaCalcNode[] ps, int baseRow, int baseCol)
            : base(relInfo, funcNode, ps, baseRow, baseCol)
        {
            _paramsUsed = ps;
        }

        /// <summary>
        /// Turning raw mode off points _paramsUsed back at _params; turning it on allocates nothing
        /// until ResetForItem runs.
        /// </summary>
        public override bool RawValueMode
        {
            get
            {
                return _rawMode;
            }
            set
            {
                _rawMode = value;
                if (!value)
                {
                    _paramsUsed = _params;
                }
            }
        }

        public void ResetForItem()
        {
            if (_rawMode)
            {
                _paramsUsed = new IFormulaCalcNode[_params.Length];
                Array.Copy(_params, 0, _paramsUsed, 0, _paramsUsed.Length);
            }
        }

        /// <summary>
        /// Out of raw mode the same node is returned every time with its cache cleared, so it
        /// reflects the current _params and changes with the next SetParam.
        /// </summary>
        public IFormulaCalcNode BuildItem()
        {
            if (_rawMode)
            {
                return new FormulaCalcNodeFunction(_funcNode.RetMode, _funcNode.Function, _paramsUsed);
            }
            _funcNode.ClearCacheForBuildingWrapperItem();
            return _funcNode;
        }

        /// <summary>
        /// In raw mode the item's parameters are first copied into _params, the array _funcNode was
        /// built with. If the node needs recursive calculation, denyRecursion gives null; otherwise
        /// an uncalculated node over a copy of the parameters is returned. Out of raw mode that
        /// check matters only under denyRecursion, and otherwise the node is calculated directly.
        /// </summary>
        public IFormulaCalcNode CalcDefault(bool denyRecursion)
        {
            if (_rawMode)
            {
                Array.Copy(_paramsUsed, 0, _params, 0, _paramsUsed.Length);
                if (_funcNode.NeedRecursiveCalculation(_relInfo, true))
                {
                    if (denyRecursion)
                    {
                        return null;
                    }
                    var ps = new IFormulaCalcNode[_paramsUsed.Length];
                    Array.Copy(_paramsUsed, 0, ps, 0, ps.Length);
                    return new FormulaCalcNodeFunction(_funcNode.RetMode, _funcNode.Function, ps);
                }
            }
            else if (denyRecursion
                && _funcNode.NeedRecursiveCalculation(_relInfo, true))
            {
                return null;
            }
            _funcNode.ClearCacheForBuildingWrapperItem();
            return _funcNode.Calculate(_relInfo);
        }

        public IFormulaCalcNode InterruptedValue
        {
            get { return null; }
        }

        public bool InterruptedAlways
        {
            get { return false; }
        }
    }
}
