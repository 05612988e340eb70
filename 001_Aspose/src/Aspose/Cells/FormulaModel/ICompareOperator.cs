/*
 * Declares a comparison operator that tests an integer comparison result and reports equality
 * kinds.
 */
namespace Aspose.Cells.FormulaModel
{
	internal interface ICompareOperator
	{
		bool Check(int compareResult);

		bool IsEQ { get; }

		bool IsNE { get; }

		bool IsExactMatch { get; }

		ICompareOperator DeriveSwitchInstance();
	}
}
