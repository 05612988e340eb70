/*
 * A function-based algorithm whose varying parameters are the first _wCount positions. SetParam
 * writes at the index given, and Shift re-evaluates the later original parameters at the new
 * position with GetSingleValue. With wCount 1 and three parameters, SetParam(0, p) fills position
 * 0 and Shift refreshes positions 1 and 2.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    class CombinedAlgorithmFuncMultipleSimple : CombinedAlgorithmFuncMultiple
    {
        private readonly int _wCount;

        public CombinedAlgorithmFuncMultipleSimple(FormulaCalcRelInfo relInfo, FormulaCalcNodeFunction funcNode, IFormulaCalcNode[] ps, int baseRow, int baseCol, int wCount)
            : base(relInfo, funcNode, ps, baseRow, baseCol)
        {
            _wCount = wCount;
        }

        /// <summary>
        /// The copy takes the current _params as its working array and shares the function node.
        /// </summary>
        public override ICombinedAlgorithm GetCopy(FormulaCalcRelInfo relInfo)
        {
            var ps = new IFormulaCalcNode[_paramsOrig.Length];
            Array.Copy(_params, 0, ps, 0, ps.Length);
            return new CombinedAlgorithmFuncMultipleSimple(
                relInfo == null ? _relInfo : relInfo,
                _funcNode,
                ps,
                _baseRow,
                _baseCol,
                _wCount);
        }

        public override void Shift(FormulaCalcRelInfo relInfo)
        {
            base.Shift(relInfo);
            // Null original parameters are skipped, so the working array keeps whatever it holds
            // at those positions.
            if (_paramsOrig.Length > _wCount)
            {
                for (int i = _wCount; i < _paramsOrig.Length; ++i)
                {
                    if (_paramsOrig[i] != null)
                    {
                        _params[i] = _paramsOrig[i].GetSingleValue(relInfo);
                    }
                }
            }
        }

        public override bool SetParam(int index, IFormulaCalcNode p)
        {
            _paramsUsed[index] = p;
            return false;
        }
    }
}
