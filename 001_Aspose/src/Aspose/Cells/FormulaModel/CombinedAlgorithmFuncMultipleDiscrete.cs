/*
 * A function-based algorithm whose varying parameters sit at any positions listed in _indexes.
 * SetParam(index, p) writes p at position _indexes[index], and Shift re-evaluates every other
 * original parameter at the new position with GetSingleValue. With indexes {0, 2} and four
 * parameters, SetParam(1, p) fills position 2 and Shift refreshes positions 1 and 3.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    class CombinedAlgorithmFuncMultipleDiscrete : CombinedAlgorithmFuncMultiple
    {
        private readonly int[] _indexes;

        public CombinedAlgorithmFuncMultipleDiscrete(FormulaCalcRelInfo relInfo, FormulaCalcNodeFunction funcNode, IFormulaCalcNode[] ps, int baseRow, int baseCol, int[] pIndexes)
            : base(relInfo, funcNode, ps, baseRow, baseCol)
        {
            _indexes = pIndexes;
        }

        /// <summary>
        /// The copy starts from the current _params and shares the function node and the _indexes
        /// array.
        /// </summary>
        public override ICombinedAlgorithm GetCopy(FormulaCalcRelInfo relInfo)
        {
            var ps = new IFormulaCalcNode[_paramsOrig.Length];
            Array.Copy(_params, 0, ps, 0, ps.Length);
            return new CombinedAlgorithmFuncMultipleDiscrete(
                relInfo == null ? _relInfo : relInfo,
                _funcNode,
                ps,
                _baseRow,
                _baseCol,
                _indexes);
        }

        public override void Shift(FormulaCalcRelInfo relInfo)
        {
            base.Shift(relInfo);
            // If every position is listed there is nothing fixed to refresh; null original
            // parameters are skipped.
            if (_paramsOrig.Length > _indexes.Length)
            {
                for (int i = 0; i < _paramsOrig.Length; ++i)
                {
                    bool re = true;
                    for (int j = 0; j < _indexes.Length; ++j)
                    {
                        if (i == _indexes[j])
                        {
                            re = false;
                            break;
                        }
                    }
                    if (re && _paramsOrig[i] != null)
                    {
                        _params[i] = _paramsOrig[i].GetSingleValue(relInfo);
                    }
                }
            }
        }

        public override bool SetParam(int index, IFormulaCalcNode p)
        {
            _paramsUsed[_indexes[index]] = p;
            return false;
        }
    }
}
