/*
 * Declares a cache that can be shifted by relative info and marked idle.
 */
namespace Aspose.Cells.FormulaModel
{
	internal interface ICalculationDataCache
	{
		void Shift(FormulaCalcRelInfo relInfo);

		bool IsIdle { get; set; }
	}
}
