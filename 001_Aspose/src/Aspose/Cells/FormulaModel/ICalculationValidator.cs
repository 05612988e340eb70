/*
 * Declares a public check given an original and a new cell value, each with its raw type.
 */
using Aspose.Cells.CellsSs;
namespace Aspose.Cells.FormulaModel
{
	public interface ICalculationValidator
	{
		bool Fail(RawCellValueType tOrig, object vOrig, RawCellValueType tNew, object vNew);
	}
}
