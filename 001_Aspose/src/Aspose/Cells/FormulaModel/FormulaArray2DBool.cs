/*
 * Holds a jagged two-dimensional formula array of booleans as one BoolArray per row, and any row
 * may be null. Cell reads index straight into the row and turn the bit into the shared TRUE or
 * FALSE node, a plain bool or the literal text. Null rows report length 0 and give no row wrapper.
 */
using System.Text;
using Aspose.Cells.Collections;

namespace Aspose.Cells.FormulaModel
{
    internal class FormulaArray2DBool : IFormulaArray2DWrapper
    {
        private readonly BoolArray[] _arr;

        public FormulaArray2DBool(BoolArray[] arr)
        {
            this._arr = arr;
        }

        /// <summary>
        /// Each non-null row is turned into a BoolArray; null rows stay null.
        /// </summary>
        public FormulaArray2DBool(bool[][] arr)
        {
            this._arr = new BoolArray[arr.Length];
            for (int i = 0; i < arr.Length; i++)
            {
                if (arr[i] != null)
                {
                    this._arr[i] = BoolArray.CreateBoolArray(arr[i]);
                }
            }
        }

        /// <summary>
        /// Exposes the backing row array itself.
        /// </summary>
        internal BoolArray[] Array
        {
            get
            {
                return _arr;
            }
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
            return _arr[row] == null ? null : new FormulaArray1DBool(_arr[row]);
        }

        public FormulaArrayDataType GetDataType(int row)
        {
            return FormulaArrayDataType.Bool;
        }

        public bool EqualsArray(IFormulaArray2DWrapper another)
        {
            // An identity test: true only when both wrappers hold the same row array instance, not
            // just equal contents.
            return another is FormulaArray2DBool && ((FormulaArray2DBool)another)._arr == _arr;
        }

        public bool EqualsValue(int row, int col, IFormulaCalcNode value)
        {
            // Only boolean nodes match, so a numeric 1 never equals TRUE here.
            return value.IsBooleanNode && ((FormulaNodeBoolean)value).BooleanValue == _arr[row][col];
        }

        public IFormulaCalcNode ToCalcNode(int row, int col)
        {
            // Returns the shared singleton nodes, so a read allocates no node.
            return _arr[row][col] ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance;
        }

        public IFormulaTreeNode ToTreeNode(int row, int col, FormulaBaseRelInfo relInfo)
        {
            return _arr[row][col] ? FormulaNodeBoolean.TrueInstance : FormulaNodeBoolean.FalseInstance;
        }

        public object ToCustomFunctionParam(int row, int col, FormulaCalcRelInfo relInfo)
        {
            return _arr[row][col];
        }

        public void ToString(int row, int col, StringBuilder sb, FormulaBuildRelInfo relInfo)
        {
            sb.Append(_arr[row][col] ? "TRUE" : "FALSE");
        }
    }
}
