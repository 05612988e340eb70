/*
 * Declares a builder for array results: it is given a row count, then column counts per row and
 * items or default values by column, and FinishProcess returns the built object.
 */
namespace Aspose.Cells.FormulaModel
{
	internal interface IArrayOutputBuilder
	{
		void InitProcess(int rowCount);

		bool InitRowProcess(int row, int colCount);

		bool ProcessItem(int col, IFormulaCalcNode item);
		bool ProcessItem(int col, int sourceRow, int sourceCol);
		bool ProcessDefault(int startCol, int endCol);
		bool ProcessDefaultRow(int row, int colCount);
		bool ProcessDefaultRow(int startRow, int endRow, int colCount);

		object FinishProcess();
	}
}
