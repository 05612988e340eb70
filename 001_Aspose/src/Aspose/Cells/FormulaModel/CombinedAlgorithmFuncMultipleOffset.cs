/*
 * A function-based algorithm whose varying parameters form one block of _wCount positions starting
 * at _offset. SetParam(index, p) writes at _offset + index, and Shift re-evaluates the original
 * parameters before and after the block at the new position. With offset 1, wCount 2 and five
 * parameters, SetParam(0, p) fills position 1 and Shift refreshes positions 0, 3 and 4.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    class CombinedAlgorithmFuncMultipleOffset : CombinedAlgorithmFuncMultiple
    {
        private readonly int _offset;
        private readonly int _wCount;

        public CombinedAlgorithmFuncMultipleOffset(FormulaCalcRelInfo relInfo, FormulaCalcNodeFunction funcNode, IFormulaCalcNode[] ps, int baseRow, int baseCol, int offset, int wCount)
            : base(relInfo, funcNode, ps, baseRow, baseCol)
        {
            _offset = offset;
            _wCount = wCount;
        }

        /// <summary>
        /// The copy starts from the current _params and shares the function node.
        /// </summary>
        public override ICombinedAlgorithm GetCopy(FormulaCalcRelInfo relInfo)
        {
            var ps = new IFormulaCalcNode[_paramsOrig.Length];
            Array.Copy(_params, 0, ps, 0, ps.Length);
            return new CombinedAlgorithmFuncMultipleOffset(
                relInfo == null ? _relInfo : relInfo,
                _funcNode,
                ps,
                _baseRow,
                _baseCol,
                _offset,
                _wCount);
        }

        public override void Shift(FormulaCalcRelInfo relInfo)
        {
            base.Shift(relInfo);
            for (int i = 0; i < _offset; ++i)
            {
                if (_paramsOrig[i] != null)
                {
                    _params[i] = _paramsOrig[i].GetSingleValue(relInfo);
                }
            }
            // The part after the block exists only when the parameters extend past it; null
            // originals are skipped in both loops.
            if (_paramsOrig.Length > _offset + _wCount)
            {
                for (int i = _offset + _wCount; i < _paramsOrig.Length; ++i)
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
            _paramsUsed[(_offset + index)] = p;
            return false;
        }
    }
}
