/*
 * Adds item building with no argument, a default calculation and an interrupted value to the base
 * algorithm.
 */
namespace Aspose.Cells.FormulaModel
{
	internal interface ICombinedAlgorithmPlural : ICombinedAlgorithm {
		IFormulaCalcNode BuildItem();

		IFormulaCalcNode CalcDefault(bool denyRecursion);
		IFormulaCalcNode InterruptedValue { get; }

		bool InterruptedAlways { get; }
	}
}
