/*
 * Two-parameter plural variant, fed through separate setters for its first and second parameter.
 */
namespace Aspose.Cells.FormulaModel
{
	internal interface ICombinedAlgorithmTwo : ICombinedAlgorithmPlural {
		bool SetParam1(IFormulaCalcNode p1);

		bool SetParam2(IFormulaCalcNode p2);
	}
}
