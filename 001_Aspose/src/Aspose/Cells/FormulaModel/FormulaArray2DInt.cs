/*
 * Wraps a jagged array of ints as a two-dimensional formula array. Cells become double-valued calc
 * nodes or tree nodes, boxed ints or integer text when asked. Null rows read as length 0 with no
 * row wrapper, and array equality means the same instance.
 */
using System.Text;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
    internal class FormulaArray2DInt : IFormulaArray2DWrapper
    {
        private readonly int[][] _arr;

        public FormulaArray2DInt(int[][] arr)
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
            return _arr[row] == null ? null : new FormulaArray1DInt(_arr[row]);
        }

        public FormulaArrayDataType GetDataType(int row)
        {
            return FormulaArrayDataType.Int;
        }

        public bool EqualsArray(IFormulaArray2DWrapper another)
        {
            return another is FormulaArray2DInt && ((FormulaArray2DInt)another)._arr == _arr;
        }

        public bool EqualsValue(int row, int col, IFormulaCalcNode value)
        {
            // The int is widened to double before comparing, so a node holding 3.0 matches a
            // stored 3, while 3.5 matches no cell.
            return value.IsNumericNode && ((FormulaCalcNodeDouble)value).DoubleValue == _arr[row][col];
        }

        public IFormulaCalcNode ToCalcNode(int row, int col)
        {
            // The int becomes a double-valued node, and a new one is created on every read.
            return new FormulaCalcNodeDouble(_arr[row][col]);
        }

        public IFormulaTreeNode ToTreeNode(int row, int col, FormulaBaseRelInfo relInfo)
        {
            return FormulaTreeNodeDouble.CreateInstance(_arr[row][col]);
        }

        public object ToCustomFunctionParam(int row, int col, FormulaCalcRelInfo relInfo)
        {
            // Custom functions receive a boxed int, not a double.
            return _arr[row][col];
        }

        public void ToString(int row, int col, StringBuilder sb, FormulaBuildRelInfo relInfo)
        {
            sb.Append(PalFormatter.IntToStr(_arr[row][col]));
        }
    }
}
