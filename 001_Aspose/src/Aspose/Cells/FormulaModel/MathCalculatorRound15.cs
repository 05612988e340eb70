/*
 * Performs each of the four operations in double and passes every result through
 * PalDouble.ToExcelValue, so any adjustment of the raw result comes from that helper. The class
 * holds no state and is shared through Instance.
 */
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
    class MathCalculatorRound15 : IMathCalculator
    {
        public double Add(double v1, double v2)
        {
            double v = v1 + v2;
            return PalDouble.ToExcelValue(v);
        }

        public double Subtract(double v1, double v2)
        {
            double v = v1 - v2;
            return PalDouble.ToExcelValue(v);
        }

        public double Multiply(double v1, double v2)
        {
            double v = v1 * v2;
            return PalDouble.ToExcelValue(v);
        }

        public double Divide(double v1, double v2)
        {
            // A zero divisor gives an infinity or NaN under double rules before the helper sees
            // it; nothing here throws.
            double v = v1 / v2;
            return PalDouble.ToExcelValue(v);
        }

        internal static readonly MathCalculatorRound15 Instance = new MathCalculatorRound15();
    }

}
