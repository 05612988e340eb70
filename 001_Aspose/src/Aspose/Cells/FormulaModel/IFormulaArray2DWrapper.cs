/*
 * Declares a two-dimensional array of formula values made of rows of one-dimensional wrappers.
 * Each row has its own length and data type, and GetMaxRowLength gives the widest row. Items at a
 * row and column convert to calc nodes, tree nodes, text or custom-function parameters.
 */
using System.Text;
using Aspose.Cells.Internal.Porting;
namespace Aspose.Cells.FormulaModel
{
	[CXXCovariantInterface]
	internal interface IFormulaArray2DWrapper
	{
		int RowCount { get; }

		int GetMaxRowLength();

		int GetRowLength(int row);

		IFormulaArray1DWrapper GetRow(int row);

		FormulaArrayDataType GetDataType(int row);

		bool EqualsArray(IFormulaArray2DWrapper another);

		bool EqualsValue(int row, int col, IFormulaCalcNode value);

		IFormulaCalcNode ToCalcNode(int row, int col);

		IFormulaTreeNode ToTreeNode(int row, int col, FormulaBaseRelInfo relInfo);

		object ToCustomFunctionParam(int row, int col, FormulaCalcRelInfo relInfo);

		void ToString(int row, int col, StringBuilder sb, FormulaBuildRelInfo relInfo);
	}
}
