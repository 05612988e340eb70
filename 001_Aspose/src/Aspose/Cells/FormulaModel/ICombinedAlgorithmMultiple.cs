/*
 * Extends the plural algorithm with a reset per item and parameter setting by index.
 */
namespace Aspose.Cells.FormulaModel
{
	internal interface ICombinedAlgorithmMultiple : ICombinedAlgorithmPlural {
		void ResetForItem();

		bool SetParam(int index, IFormulaCalcNode p);
	}
}
