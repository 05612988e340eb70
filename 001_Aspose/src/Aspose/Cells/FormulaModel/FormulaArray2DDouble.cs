/*
 * Wraps a jagged array of doubles as a two-dimensional formula array. It turns each cell into a
 * numeric calc node, a tree node, a boxed double or invariant text when asked. Null rows read as
 * length 0 and give no row wrapper.
 */
using System.Globalization;
using System.Text;

namespace Aspose.Cells.FormulaModel
{
    internal class FormulaArray2DDouble : IFormulaArray2DWrapper
    {
        private readonly double[][] _arr;

        public FormulaArray2DDouble(double[][] arr)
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
            return _arr[row] == null ? null : new FormulaArray1DDouble(_arr[row]);
        }

        public FormulaArrayDataType GetDataType(int row)
        {
            return FormulaArrayDataType.Double;
        }

        public bool EqualsArray(IFormulaArray2DWrapper another)
        {
            // Matches only another double wrapper over the same array instance, not just equal
            // values.
            return another is FormulaArray2DDouble && ((FormulaArray2DDouble)another)._arr == _arr;
        }

        public bool EqualsValue(int row, int col, IFormulaCalcNode value)
        {
            // Requires a numeric node and compares with exact floating-point equality, so a node
            // holding 0.1 + 0.2 does not match a stored 0.3.
            return value.IsNumericNode && ((FormulaCalcNodeDouble)value).DoubleValue == _arr[row][col];
        }

        public IFormulaCalcNode ToCalcNode(int row, int col)
        {
            // Allocates a new numeric node on every call.
            return new FormulaCalcNodeDouble(_arr[row][col]);
        }

        public IFormulaTreeNode ToTreeNode(int row, int col, FormulaBaseRelInfo relInfo)
        {
            return FormulaTreeNodeDouble.CreateInstance(_arr[row][col]);
        }

        public object ToCustomFunctionParam(int row, int col, FormulaCalcRelInfo relInfo)
        {
            // Passes the cell to custom functions as a boxed double.
            return _arr[row][col];
        }

        public void ToString(int row, int col, StringBuilder sb, FormulaBuildRelInfo relInfo)
        {
            // Formats with the invariant culture so the decimal mark is always a period.
            sb.Append(_arr[row][col].ToString(CultureInfo.InvariantCulture));
        }
    }
}
