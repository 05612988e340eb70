/*
 * Builds an array argument for a custom function as a jagged array, converting each element with
 * ToCustomFunctionParam against the shared relInfo. The caller drives it in order: InitProcess
 * sizes the outer array; then, for each row, either InitRowProcess followed by ProcessItem and
 * ProcessDefault calls, or a ProcessDefaultRow call; finally FinishProcess returns the object[][].
 * Elements come from a given node or from the parent's source cell, and gaps take the parent's
 * DefaultValue.
 */
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
    class ArrayOutputFunctionParam : IArrayOutputBuilder
    {
        [CXXRawPointerMember]
        readonly FormulaCalcNodeArray _parent;
        [CXXRawPointerMember]
        readonly FormulaCalcRelInfo _relInfo;
        object[][] _res;
        /// <summary>
        /// The row being filled. ProcessItem and ProcessDefault write into it, so InitRowProcess
        /// must run first for that row.
        /// </summary>
        object[] _cr;
        /// <summary>
        /// The converted default value, computed on first need and reused while it is non-null.
        /// </summary>
        object _dv;
        /// <summary>
        /// A row filled with the default value, sized by the colCount of the first call that builds
        /// it; every default row in the result refers to this one array.
        /// </summary>
        object[] _dr;
        public ArrayOutputFunctionParam(FormulaCalcNodeArray p, FormulaCalcRelInfo relInfo)
        {
            _parent = p;
            _relInfo = relInfo;
        }

        public void InitProcess(int rowCount)
        {
            _res = new object[rowCount][];
        }

        public bool InitRowProcess(int row, int colCount)
        {
            _cr = new object[colCount];
            _res[row] = _cr;
            return true;
        }

        public bool ProcessItem(int col, IFormulaCalcNode item)
        {
            _cr[col] = item.ToCustomFunctionParam(_relInfo);
            return true;
        }

        public bool ProcessItem(int col, int sourceRow, int sourceCol)
        {
            _cr[col] = _parent.ItemInSourceToCustomFunctionParam(sourceRow, sourceCol, _relInfo);
            return true;
        }

        public bool ProcessDefault(int startCol, int endCol)
        {
            if (_dv == null)
            {
                _dv = _parent.DefaultValue.ToCustomFunctionParam(_relInfo);
            }
            PalArrayUtil.Fill(_cr, startCol, endCol, _dv);
            return true;
        }

        public bool ProcessDefaultRow(int row, int colCount)
        {
            if (_dr == null)
            {
                if (_dv == null)
                {
                    _dv = _parent.DefaultValue.ToCustomFunctionParam(_relInfo);
                }
                _dr = new object[colCount];
                PalArrayUtil.Fill(_dr, 0, _dr.Length, _dv);
            }
            _res[row] = _dr;
            return true;
        }


        public bool ProcessDefaultRow(int startRow, int endRow, int colCount)
        {
            if (_dr == null)
            {
                if (_dv == null)
                {
                    _dv = _parent.DefaultValue.ToCustomFunctionParam(_relInfo);
                }
                _dr = new object[colCount];
                PalArrayUtil.Fill(_dr, 0, _dr.Length, _dv);
            }
            object[] rows = _res;
            // Stores the same _dr reference in each row slot of the range.
            PalArrayUtil.Fill(rows, startRow, endRow, (object)_dr);
            return true;
        }

        public object FinishProcess()
        {
            return _res;
        }
    }
}
