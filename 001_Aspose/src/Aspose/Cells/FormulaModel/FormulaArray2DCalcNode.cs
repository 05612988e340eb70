/*
 * Wraps a jagged array of calculation nodes as a two-dimensional formula array. Each cell read
 * returns the stored node or delegates to it, and null rows read as length 0 with no row wrapper.
 */
using System.Text;

namespace Aspose.Cells.FormulaModel
{
    internal class FormulaArray2DCalcNode : IFormulaArray2DWrapper
    {
        private readonly IFormulaCalcNode[][] _arr;

        /// <summary>
        /// Keeps the caller's array itself, so later changes to it show through.
        /// </summary>
        public FormulaArray2DCalcNode(IFormulaCalcNode[][] arr)
        {
            this._arr = arr;
        }

        public int RowCount
        {
            get
            {
                return _arr.Length;
            }
        }

        public int GetMaxRowLength()
        {
            int len = 0;
            foreach (var ar in _arr)
            {
                if (ar != null && ar.Length > len)
                {
                    len = ar.Length;
                }
            }
            return len;
        }

        public int GetRowLength(int row)
        {
            return _arr[row] == null ? 0 : _arr[row].Length;
        }

        public IFormulaArray1DWrapper GetRow(int row)
        {
            return _arr[row] == null ? null : new FormulaArray1DCalcNode(_arr[row]);
        }

        public FormulaArrayDataType GetDataType(int row)
        {
            return FormulaArrayDataType.CalcNode;
        }

        public bool EqualsArray(IFormulaArray2DWrapper another)
        {
            // Matches only another node-array wrapper over the same array instance; equal contents
            // are not enough.
            return another is FormulaArray2DCalcNode && ((FormulaArray2DCalcNode)another)._arr == _arr;
        }

        public bool EqualsValue(int row, int col, IFormulaCalcNode value)
        {
            // The comparison rules are those of the passed value's EqualsValue, applied to the
            // stored node.
            return value.EqualsValue(_arr[row][col]);
        }

        public IFormulaCalcNode ToCalcNode(int row, int col)
        {
            // Returns the stored node instance itself, without conversion.
            return _arr[row][col];
        }

        public IFormulaTreeNode ToTreeNode(int row, int col, FormulaBaseRelInfo relInfo)
        {
            return _arr[row][col].ToFormulaTreeNode(relInfo);
        }

        public object ToCustomFunctionParam(int row, int col, FormulaCalcRelInfo relInfo)
        {
            return _arr[row][col].ToCustomFunctionParam(relInfo);
        }

        public void ToString(int row, int col, StringBuilder sb, FormulaBuildRelInfo relInfo)
        {
            _arr[row][col].ToString(sb, relInfo);
        }
    }
}
