/*
 * Performs the four operations as plain double arithmetic with no adjustment at all, keeping any
 * binary rounding error. Instance is one shared object, since the class holds no state.
 */
namespace Aspose.Cells.FormulaModel
{
    class MathCalculatorNone : IMathCalculator
    {
        public double Add(double v1, double v2)
        {
            return v1 + v2;
        }

        public double Subtract(double v1, double v2)
        {
            return v1 - v2;
        }

        public double Multiply(double v1, double v2)
        {
            return v1 * v2;
        }

        public double Divide(double v1, double v2)
        {
            return v1 / v2;
        }

        internal static readonly MathCalculatorNone Instance = new MathCalculatorNone();
    }

}
