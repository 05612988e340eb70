/*
 * Validator variant that replaces the exact Excel-value comparison with an absolute tolerance:
 * with precision 0.001, 1.0 against 1.0005 passes, and a null against 0.002 fails.
 */
using System;

namespace Aspose.Cells.FormulaModel
{
    internal class CalculationValidatorPrecision : CalculationValidatorDefault
    {
        private readonly double precision;

        public CalculationValidatorPrecision(double precision)
        {
            this.precision = precision;
        }

        override protected bool Fail(double v1, double v2)
        {
            return Math.Abs(v1 - v2) > precision;
        }

        override protected bool FailZero(double v)
        {
            return Math.Abs(v) > precision;
        }
    }
}
