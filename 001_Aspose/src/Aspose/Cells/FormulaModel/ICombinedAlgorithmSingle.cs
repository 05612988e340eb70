/*
 * Single-input variant: item building and default calculation both take the input node directly.
 */
namespace Aspose.Cells.FormulaModel
{
	internal interface ICombinedAlgorithmSingle : ICombinedAlgorithm {
		IFormulaCalcNode BuildItem(IFormulaCalcNode p);

		IFormulaCalcNode CalcDefault(IFormulaCalcNode p, bool denyRecursion);
	}
}
