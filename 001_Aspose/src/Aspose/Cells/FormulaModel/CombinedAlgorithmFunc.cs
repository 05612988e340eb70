/*
 * Holds the state shared by function-based combined algorithms: a relInfo, a function node rebuilt
 * over the working parameter array, the original parameters for later re-evaluation, a base
 * position and a raw mode flag. The main constructor builds _funcNode over ps, the same array
 * reference kept as _params, while _paramsOrig keeps funcNode's original Params for subclasses'
 * Shift. Shift copies the new base row and column into the relInfo object already held rather than
 * replacing it.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    abstract class CombinedAlgorithmFunc : ICombinedAlgorithm
    {
        protected readonly FormulaCalcRelInfo _relInfo;
        protected readonly FormulaCalcNodeFunction _funcNode;
        protected readonly IFormulaCalcNode[] _paramsOrig;
        protected readonly IFormulaCalcNode[] _params;
        protected readonly int _baseRow;
        protected readonly int _baseCol;
        protected bool _rawMode;

        public abstract ICombinedAlgorithm GetCopy(FormulaCalcRelInfo relInfo);

        public CombinedAlgorithmFunc(FormulaCalcRelInfo relInfo, FormulaCalcNodeFunction funcNode, IFormulaCalcNode[] ps, int baseRow, int baseCol)
        {
            _relInfo = relInfo;
            _funcNode = new FormulaCalcNodeFunction(funcNode.RetMode, funcNode.Function, ps);
            _paramsOrig = funcNode.Params;
            _params = ps;
            _baseRow = baseRow;
            _baseCol = baseCol;
            _rawMode = false;
        }

        /// <summary>
        /// In this copy constructor the parameter array is copied and a new node is built over the
        /// copy. relInfo and _paramsOrig stay the source's own objects, so a later Shift on either
        /// instance moves both.
        /// </summary>
        protected CombinedAlgorithmFunc(CombinedAlgorithmFuncTwo source)
        {
            _relInfo = source._relInfo;
            _params = new IFormulaCalcNode[source._params.Length];
            Array.Copy(source._params, 0, _params, 0, _params.Length);
            _funcNode = new FormulaCalcNodeFunction(source._funcNode.RetMode, source._funcNode.Function, _params);
            _paramsOrig = source._paramsOrig;
            _baseRow = source._baseRow;
            _baseCol = source._baseCol;
            _rawMode = source._rawMode;
        }

        public virtual void Shift(FormulaCalcRelInfo relInfo)
        {
            // Passing the object already held skips the copy; otherwise its fields are written
            // into the held object.
            if (relInfo != _relInfo)
            {
                _relInfo.BaseRow = relInfo.BaseRow;
                _relInfo.BaseColumn = relInfo.BaseColumn;
            }
        }

        public virtual bool RawValueMode
        {
            get
            {
                return _rawMode;
            }
            set
            {
                _rawMode = value;
            }
        }

        public FormulaNodeType BaseType
        {
            get
            {
                return FormulaNodeType.Function;
            }
        }
    }
}
