/*
 * Presents another two-dimensional formula array turned end for end: row r maps to RowCount - 1 -
 * r, and column c maps to the widest row length - 1 - c. Each cell read is forwarded to the source
 * at the mirrored position. Whole rows come back wrapped in a one-dimensional reversed view.
 */
using System.Text;

namespace Aspose.Cells.FormulaModel
{
    internal class FormulaArray2DReversed : IFormulaArray2DWrapper
    {
        private readonly IFormulaArray2DWrapper _source;
        private readonly int _maxRow;
        private readonly int _maxCol;

        internal FormulaArray2DReversed(IFormulaArray2DWrapper source)
        {
            _source = source;
            _maxRow = _source.RowCount - 1;
            // Both bounds are read once from the source's row count and widest row, so later
            // changes to the source's shape are not seen. Example: 2 rows with a widest row of 3
            // make cell (0,0) read source (1,2).
            _maxCol = _source.GetMaxRowLength() - 1;
        }

        public int RowCount
        {
            get
            {
                return _maxRow + 1;
            }
        }

        public int GetMaxRowLength()
        {
            return _maxCol + 1;
        }

        public int GetRowLength(int row)
        {
            // The length comes from the mirrored source row.
            return _source.GetRowLength(_maxRow - row);
        }

        public IFormulaArray1DWrapper GetRow(int row)
        {
            // Wraps the mirrored source row so that its columns also run backwards.
            return new FormulaArray1DReversed(_source.GetRow(_maxRow - row));
        }

        public FormulaArrayDataType GetDataType(int row)
        {
            return _source.GetDataType(_maxRow - row);
        }

        public bool EqualsArray(IFormulaArray2DWrapper another)
        {
            // Equal only to another reversed wrapper whose source is equal by the source's own
            // EqualsArray.
            return another is FormulaArray2DReversed && _source.EqualsArray(((FormulaArray2DReversed)another)._source);
        }

        public bool EqualsValue(int row, int col, IFormulaCalcNode value)
        {
            return _source.EqualsValue(_maxRow - row, _maxCol - col, value);
        }

        public IFormulaCalcNode ToCalcNode(int row, int col)
        {
            return _source.ToCalcNode(_maxRow - row, _maxCol - col);
        }

        public IFormulaTreeNode ToTreeNode(int row, int col, FormulaBaseRelInfo relInfo)
        {
            return _source.ToTreeNode(_maxRow - row, _maxCol - col, relInfo);
        }

        public object ToCustomFunctionParam(int row, int col, FormulaCalcRelInfo relInfo)
        {
            return _source.ToCustomFunctionParam(_maxRow - row, _maxCol - col, relInfo);
        }

        public void ToString(int row, int col, StringBuilder sb, FormulaBuildRelInfo relInfo)
        {
            _source.ToString(_maxRow - row, _maxCol - col, sb, relInfo);
        }
    }
}
