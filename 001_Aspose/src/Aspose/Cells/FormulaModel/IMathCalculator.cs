/*
 * Declares the four basic arithmetic operations on pairs of doubles behind an interface.
 */
namespace Aspose.Cells.FormulaModel
{
	internal interface IMathCalculator
	{
		double Add(double v1, double v2);

		double Subtract(double v1, double v2);

		double Multiply(double v1, double v2);

		double Divide(double v1, double v2);
	}
}
