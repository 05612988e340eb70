/*
 * Hands out calculation relative info and declares Dispose without extending IDisposable, so a
 * using block cannot wrap it.
 */
namespace Aspose.Cells.FormulaModel
{
	internal interface IFormulaCalcRelInfoProvider
	{
		FormulaCalcRelInfo GetRelInfo();

		void Dispose();
	}
}
